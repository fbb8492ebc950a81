using Hospital;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The tutorial's screens: the current step, the arrow pointing at a target, a blinking image
/// and the hint UI.
/// </summary>
public class TutorialUIController : MonoBehaviour
{
	public static TutorialUIController Instance;

	public TutorialStep currentStep;
	public GameObject tutorialScreen;
	public GameObject indicator;
	public GameObject hintUI;
	public TextMeshProUGUI hintUIText;

	public GameObject indicatorTarget { get; private set; }
	public Image blinkingImage { get; private set; }
	private float blinkScale;
	private bool blinkRepeat;
	private float blinkStart;

	void Awake()
	{
		Instance = this;
	}

	public bool IsIndicatorVisible
	{
		get { return indicator.activeSelf; }
	}

	/// <summary>
	/// True when no tutorial screen is open and the current step is free play.
	/// </summary>
	public bool IsAnyOfTutorialScreenClosedAndItsFreePlayStep()
	{
		return !tutorialScreen.activeSelf && currentStep != null && currentStep.tag == StepTag.FreePlay;
	}

	public bool isHintUILoadingORvisible()
	{
		return hintUI.activeSelf;
	}

	public void OpenHintUI(HintType hintType, string hintName)
	{
		hintUIText.text = hintName;
		hintUI.SetActive(true);
	}

	/// <summary>
	/// Points the arrow at the target; with moveCamera the camera goes there too.
	/// </summary>
	public void ShowHintIndictator(GameObject target, bool moveCamera = false)
	{
		indicatorTarget = target;
		indicator.transform.position = target.transform.position;
		indicator.SetActive(true);
		if (moveCamera)
		{
			IsoEngine.CameraController camera = ReferenceHolder.Get().engine.MainCamera;
			camera.SmoothMoveToPoint(target.transform.position, 1f, true, true, camera.padding);
		}
	}

	public void ShowHintIndictator(Component target, bool moveCamera = false)
	{
		ShowHintIndictator(target.gameObject, moveCamera);
	}

	public void HideIndicator()
	{
		indicator.SetActive(false);
		indicatorTarget = null;
	}

	/// <summary>
	/// The image grows to scale for half of each second, once or, with repeat, until StopBlinking.
	/// </summary>
	public void BlinkImage(Image image, float scale, bool repeat)
	{
		StopBlinking();
		blinkingImage = image;
		blinkScale = scale;
		blinkRepeat = repeat;
		blinkStart = Time.time;
	}

	public void StopBlinking()
	{
		if (blinkingImage != null)
			blinkingImage.transform.localScale = Vector3.one;
		blinkingImage = null;
	}

	void Update()
	{
		if (blinkingImage == null)
			return;
		float elapsed = Time.time - blinkStart;
		if (!blinkRepeat && elapsed >= 1f)
			StopBlinking();
		else
			blinkingImage.transform.localScale = elapsed % 1f < 0.5f ? Vector3.one * blinkScale : Vector3.one;
	}
}
