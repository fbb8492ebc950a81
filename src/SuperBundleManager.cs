/*
 * Lists four super bundles, one of them inactive, and gives the shop only the active ones.
 */
using System.Collections.Generic;

/// <summary>
/// The super bundles the shop can sell.
/// </summary>
public class SuperBundleManager
{
	public List<SuperBundlePackage> packages = new List<SuperBundlePackage>
	{
		new SuperBundlePackage { title = "BUNDLE/STARTER", coins = 5000, diamonds = 50, active = true },
		new SuperBundlePackage { title = "BUNDLE/DOCTOR", coins = 15000, diamonds = 150, active = true },
		new SuperBundlePackage { title = "BUNDLE/HOSPITAL", coins = 40000, diamonds = 400, active = true },
		new SuperBundlePackage { title = "BUNDLE/HOLIDAY", coins = 20000, diamonds = 250, active = false },
	};

	public List<SuperBundlePackage> GetActivePackages()
	{
		// FindAll builds a new list, so with the flags above it holds the three active bundles;
		// the holiday bundle stays out until its active flag is set.
		return packages.FindAll(p => p.active);
	}
}
