/*
 * Reports a button click through UpsightController each time this GameObject's Toggle changes
 * value, whether it turns on or off.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpsightToggleLogger : MonoBehaviour {

	public string popUpName;
	public string buttonName;

	Toggle toggle;

	void Awake() {
		toggle = gameObject.GetComponent<Toggle>();
		toggle.onValueChanged.AddListener((value) => {
			ReportClick();
		});
	}

	void ReportClick() {
		UpsightController.instance.ReportButtonClick(popUpName, buttonName);
	}
}
