/*
 * Adds a listener to the Button on this GameObject, and every click reports popUpName and
 * buttonName to UpsightController.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpsightButtonLogger : MonoBehaviour {

	public string popUpName;
	public string buttonName;

	private Button btn;

	void Awake(){
		btn = GetComponent<Button> ();
		btn.onClick.AddListener (() => {
			ReportClick();
		});
	}

	private void ReportClick(){
		UpsightController.instance.ReportButtonClick (popUpName, buttonName);
	}
}
