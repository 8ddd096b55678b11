using UnityEngine;
using System;

public enum UIEventType
{
	Click,
}

public static class LauncherTools
{
	/// <summary>
	/// Hangs the action on the NGUI event of the widget, so a click on the button runs it.
	/// </summary>
	public static void AddUIEvent(GameObject go, UIEventType type, Action action)
	{
		switch (type)
		{
		case UIEventType.Click:
			UIEventListener.Get(go).onClick += (GameObject sender) => action();
			break;
		}
	}
}
