/*
 * Holds one SuperBundleManager, reachable through Instance once Awake has run.
 */
using UnityEngine;

public class BundleManager : MonoBehaviour
{
	public static BundleManager Instance;

	public SuperBundleManager superBundleManager = new SuperBundleManager();

	void Awake()
	{
		Instance = this;
	}
}
