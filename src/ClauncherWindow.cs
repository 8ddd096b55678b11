/*
 * Runs the launcher loading screen. It shows overall progress, a tip line and a modal message box
 * with one or two buttons. Static methods store progress and text in static fields so any launch
 * step can set them, and Update copies them to the labels and slider each frame. Instance is set
 * in Awake and cleared in OnDestroy. Static calls that need the window do nothing, or return null,
 * when there is no instance.
 */
using UnityEngine;
using System;

public class ClauncherWindow : MonoBehaviour 
{
	public static ClauncherWindow Instance
	{
		get;
		private set;
	}
	/// <summary>
	/// Percent from 0 to 100; the slider receives it divided by 100.
	/// </summary>
	public static float global_progress = 0.0f;

	/// <summary>
	/// Needs an object named "UIRoot" with a child "Windows"; the created window survives scene
	/// loads but hides itself on the next one.
	/// </summary>
	public static void CreateLauncherUI()
	{
		GameObject ui_root = GameObject.Find("UIRoot");
		if (ui_root == null) {
			throw new Exception("UIRoot is null.please create it.");
		}

		UnityEngine.Object obj = UnityEngine.Resources.Load<UnityEngine.Object>("UI/Login/UIPrefab/launcherWindow");
		if (obj != null) {
			GameObject go = GameObject.Instantiate (obj) as GameObject;
			go.transform.SetParent(ui_root.transform.FindChild("Windows"), false);
			GameObject.DontDestroyOnLoad(go);
		} else {
			Debug.LogError("load 'launcherUI.prefab' failed.");
		}
	}

	public UILabel WarmPrompt;//警告提示
	public UILabel progress_label;
	public UILabel Tips;
	public UISlider ProgressBar;
	
	public GameObject ErroWindow;
	public UILabel title;
	public UILabel msg;
	public GameObject first_btn;
	public GameObject second_btn;

	public UITexture Bg;
	Vector3 first_btn_pos;
	Vector3 second_btn_pos;
	Vector3 middle_pos;

	/// <summary>
	/// The dialog currently shown; each MessageBox call replaces both, and the button handlers read
	/// them on click.
	/// </summary>
	Result result;
	Buttons Buttons_;
	bool first = true;
	/// <summary>
	/// Static so steps can set text before the window exists; Tips_text is cleared after it is
	/// copied, so each tip is applied once.
	/// </summary>
	private static string Progress_text;
	private static string Tips_text = string.Empty;

	void Awake()
	{
		ClauncherWindow.Instance = this;

		first_btn_pos = first_btn.transform.localPosition;
		LauncherTools.AddUIEvent(first_btn, UIEventType.Click, OnFirst);

		// Same height as the first button but at x 0, where a dialog with a single button places
		// it.
		middle_pos = first_btn_pos;
		middle_pos.x = 0;

		second_btn_pos = second_btn.transform.localPosition;
		LauncherTools.AddUIEvent(second_btn, UIEventType.Click, OnSecond);

		progress_label.text = "啟動中";

		// LoadImage resizes the texture to the image, so 1280x720 is only the starting size.
		byte[] bytes = CApplication.GetPlatformAssetFile ("image/zwwxloading.png");
		if (bytes != null) {
			Texture2D t2d = new Texture2D (1280, 720, TextureFormat.ARGB32, false);
			if (t2d.LoadImage (bytes)) {
				Bg.mainTexture = t2d;
			}
		}
	}

	/// <summary>
	/// After any scene load the dialog and the whole window are hidden.
	/// </summary>
	void OnLevelWasLoaded()
	{
		if (ErroWindow) {
			ErroWindow.SetActive(false);
		}
		this.gameObject.SetActive(false);
	}

	void Update()
	{
		if (!string.IsNullOrEmpty (Progress_text)) {
			// For example "text (30 %)", with the percent truncated to an integer.
			progress_label.text = string.Format("{0} ({1} %)", Progress_text, (int)global_progress);
		}
		if (!string.IsNullOrEmpty (Tips_text)) {
			Tips.text = Tips_text;
			Tips_text = string.Empty;
		}
		if (global_progress > 100.0f) {
			global_progress = 100.0f;
		}
		ProgressBar.value = global_progress / 100.0f;
	}

	void OnDestroy()
	{
		ClauncherWindow.Instance = null;
	}

	/// <summary>
	/// Each finished step counts 100, the current one its progress.
	/// Example: progress 100, total_steps 10, now_step 3 gives (100*2+100)/10 = 30.
	/// </summary>
	public static void ProcessingProgress(float progress, int total_steps, int now_step, string step_name, string progress_content)
	{
		float value = (100.0f * (now_step - 1) + progress) / total_steps;
		Tips_text = step_name;
		Progress_text = progress_content;

		// SetProgress drops values outside 0–100, so for example now_step 0 gives a negative value
		// and leaves the bar unchanged.
		SetProgress(value);
	}

	public static void SetWarmPrompt(string text)
	{
		if (!ClauncherWindow.Instance) {
			return;
		}

		ClauncherWindow.Instance.WarmPrompt.text = text;
	}

	public static void SetProgress(float value)
	{
		// Out-of-range values are ignored rather than clamped, and the previous value stays.
		if (value < 0 || value > 100.0f) {
			return;
		}

		global_progress = value;

		if (global_progress > 100.0f) {
			global_progress = 100.0f;
		}
	}

	public enum Buttons
	{
		OK,
		Cancel,
		OKCancel
	}
	public class Result
	{
		public Action onOK;
		public Action onCancel;
		public bool toggle;
	}

	/// <summary>
	/// Callbacks can be added to the returned Result after the call, since the window keeps the
	/// same object and reads it only on click.
	/// </summary>
	public static Result MessageBox(ClauncherWindow.Buttons buttons, string title, string msg)
	{
		if (ClauncherWindow.Instance) {
			Result result = new Result();
			ClauncherWindow.Instance.ShowErroWindow(buttons, title, msg, result);
			return result;
		}

		return null;
	}

	public void ShowBg()
	{
		Bg.gameObject.SetActive (true);
	}

	void ShowErroWindow(ClauncherWindow.Buttons buttons, string title, string msg, Result result)
	{
		this.title.text = title;
		this.msg.text = msg;
		
		this.ErroWindow.SetActive(true);
		
		this.result = result;
		Buttons_ = buttons;
		// A single button is moved to the centre; OKCancel restores both saved positions.
		switch (buttons) {
		case ClauncherWindow.Buttons.OK: {
			first_btn.transform.localPosition = middle_pos;
			
			first_btn.SetActive(true);
			second_btn.SetActive(false);
			break;
		}
		case ClauncherWindow.Buttons.Cancel: {
			second_btn.transform.localPosition = middle_pos;
			
			second_btn.SetActive(true);
			first_btn.SetActive(false);
			break;
		}
		case ClauncherWindow.Buttons.OKCancel: {
			first_btn.transform.localPosition = first_btn_pos;
			second_btn.transform.localPosition = second_btn_pos;
			
			first_btn.SetActive(true);
			second_btn.SetActive(true);
			break;
		}
		}
	}
	/// <summary>
	/// For OK and OKCancel this runs onOK; the callback runs before the dialog is hidden, so a
	/// dialog opened from it is hidden too.
	/// </summary>
	void OnFirst()
	{
		if (result != null) {
			Result r = result;
			switch (Buttons_) {
			case ClauncherWindow.Buttons.OK:
			case ClauncherWindow.Buttons.OKCancel:
				if (r.onOK != null) {
					r.onOK();
				}
				break;
			case ClauncherWindow.Buttons.Cancel:
				if (r.onCancel != null) {
					r.onCancel();
				}
				break;
			}
		}
		
		ErroWindow.SetActive(false);
	}
	/// <summary>
	/// A Cancel or OKCancel dialog runs onCancel from this button.
	/// </summary>
	void OnSecond()
	{
		if (result != null) {
			Result r = result;
			switch (Buttons_) {
			case ClauncherWindow.Buttons.Cancel:
			case ClauncherWindow.Buttons.OKCancel:
				if (r.onCancel != null) {
					r.onCancel();
				}
				break;
			}
		}
		
		ErroWindow.SetActive(false);
	}
}
