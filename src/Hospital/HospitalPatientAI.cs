using UnityEngine;

namespace Hospital
{
	/// <summary>
	/// Moves a patient about the hospital.
	/// </summary>
	public class HospitalPatientAI : MonoBehaviour
	{
	}
}
