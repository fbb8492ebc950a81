using UnityEngine;

namespace Hospital
{
	/// <summary>
	/// The arrow pointing at the hint button, shown while the button is.
	/// </summary>
	public class HintTutorialArrow : MonoBehaviour
	{
		public void SetArrow()
		{
			gameObject.SetActive(HintsController.Get().hintButton.GetComponent<Animator>().GetBool("IsVisible"));
		}
	}
}
