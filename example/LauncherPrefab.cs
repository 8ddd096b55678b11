using UnityEngine;

/// <summary>
/// The scene objects the launcher looks up, and the launcher window prefab ClauncherWindow binds,
/// registered under the path CreateLauncherUI loads (an engine asset, so it is built here rather
/// than written as a file).
/// </summary>
public static class LauncherPrefab
{
	public const string PATH = "UI/Login/UIPrefab/launcherWindow";

	public static GameObject Build()
	{
		GameObject ui_root = new GameObject("UIRoot");
		Child(ui_root, "Windows");

		// A prefab is inactive until instantiated, so the window's Awake runs only then.
		GameObject window = new GameObject("launcherWindow");
		window.SetActive(false);
		ClauncherWindow w = window.AddComponent<ClauncherWindow>();
		w.WarmPrompt = Child(window, "WarmPrompt").AddComponent<UILabel>();
		w.progress_label = Child(window, "progress_label").AddComponent<UILabel>();
		w.Tips = Child(window, "Tips").AddComponent<UILabel>();
		w.ProgressBar = Child(window, "ProgressBar").AddComponent<UISlider>();
		w.Bg = Child(window, "Bg").AddComponent<UITexture>();
		w.ErroWindow = Child(window, "ErroWindow");
		w.ErroWindow.SetActive(false);
		w.title = Child(w.ErroWindow, "title").AddComponent<UILabel>();
		w.msg = Child(w.ErroWindow, "msg").AddComponent<UILabel>();
		w.first_btn = Child(w.ErroWindow, "first_btn");
		w.first_btn.transform.localPosition = new Vector3(-100, -80, 0);
		w.second_btn = Child(w.ErroWindow, "second_btn");
		w.second_btn.transform.localPosition = new Vector3(100, -80, 0);
		Resources.RegisterPrefab(PATH, window);
		return window;
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		return go;
	}
}
