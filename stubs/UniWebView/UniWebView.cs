// Stand-in for the UniWebView plug-in, a native web view (a renderer, not rebuilt here). Load()
// reads the page over http(s) or from a file and raises OnLoadComplete with the outcome; nothing
// is drawn.
using System;
using System.IO;
using System.Net.Http;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
	public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);
	public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
	public delegate bool WebViewShouldCloseDelegate(UniWebView webView);
	public delegate void EvalJavaScriptFinishedDelegate(UniWebView webView, string result);

	public event ReceivedMessageDelegate OnReceivedMessage;
	public event LoadCompleteDelegate OnLoadComplete;
	public event WebViewShouldCloseDelegate OnWebViewShouldClose;
	public event EvalJavaScriptFinishedDelegate OnEvalJavaScriptFinished;

	public bool loadOnStart;
	public bool autoShowWhenLoadComplete;
	public bool toolBarShow;
	public string url;
	public UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets(0, 0, 0, 0);

	public void Load()
	{
		string error = null;
		try
		{
			Uri uri = new Uri(url);
			if (uri.IsFile)
			{
				File.ReadAllText(uri.LocalPath);
			}
			else
			{
				using (HttpClient client = new HttpClient())
				{
					client.GetStringAsync(uri).Wait();
				}
			}
		}
		catch (Exception e)
		{
			error = (e.InnerException ?? e).Message;
		}
		if (OnLoadComplete != null)
		{
			OnLoadComplete(this, error == null, error);
		}
	}

	/// <summary>
	/// Nothing is drawn here, so there is nothing to hide.
	/// </summary>
	public void Hide()
	{
	}

	public void CleanCache()
	{
	}
}

public class UniWebViewEdgeInsets
{
	public int top;
	public int left;
	public int bottom;
	public int right;

	public UniWebViewEdgeInsets(int top, int left, int bottom, int right)
	{
		this.top = top;
		this.left = left;
		this.bottom = bottom;
		this.right = right;
	}
}

public struct UniWebViewMessage
{
	public string rawMessage;

	public override string ToString()
	{
		return rawMessage;
	}
}
