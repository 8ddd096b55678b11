/*
 * Opens URLs in web views and tears them down again. OpenUrl creates a persistent GameObject with
 * a UniWebView, wires four static handlers, starts loading and records the view in a static list.
 * Close undoes each of those steps and destroys the object; it also runs when the page asks to
 * close. The handlers otherwise only log.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

using UnityEngine.Networking;

public class UniWebViewSDK{

    /// <summary>
    /// Holds only the most recently opened view; earlier ones stay reachable through uniWebViews.
    /// </summary>
    private static UniWebView uniWebView = null;
    private static List<UniWebView> uniWebViews = new List<UniWebView>();

    public static UniWebView OpenUrl(string url, UniWebViewEdgeInsets insets){

        GameObject obj = new GameObject("UniWebView");
        // The object survives scene loads, so the view lives until Close destroys it.
        GameObject.DontDestroyOnLoad(obj);
        uniWebView = obj.AddComponent<UniWebView>();
        uniWebView.loadOnStart = true;
        uniWebView.autoShowWhenLoadComplete = true;
        uniWebView.toolBarShow = true;
        uniWebView.OnReceivedMessage += OnReceivedMessage;
        uniWebView.OnLoadComplete += OnLoadComplete;
        uniWebView.OnWebViewShouldClose += OnWebViewShouldClose;
        uniWebView.OnEvalJavaScriptFinished += OnEvalJavaScriptFinished;
        uniWebView.url = url;

        uniWebView.insets = insets;
        uniWebView.Load();
        uniWebViews.Add(uniWebView);
        return uniWebView;
    }

    public static void Close(UniWebView webView){

        if (webView == null)
            return;
        webView.Hide();
        webView.OnReceivedMessage -= OnReceivedMessage;
        webView.OnLoadComplete -= OnLoadComplete;
        webView.OnWebViewShouldClose -= OnWebViewShouldClose;
        webView.OnEvalJavaScriptFinished -= OnEvalJavaScriptFinished;
        // The handlers are detached before destruction so that no static callback fires for a
        // destroyed view.
        webView.CleanCache();

        uniWebViews.Remove(webView);
        UnityEngine.Object.Destroy(webView.gameObject);
    }

    private static UniWebViewEdgeInsets InsetsForScreenOreitation(UniWebView webView, UniWebViewOrientation orientation){

        if (orientation== UniWebViewOrientation.Portrait){
            return new UniWebViewEdgeInsets(70, 70, 70, 70);
        }
        // Both branches give 70 on every edge, so orientation does not change the result.
        return new UniWebViewEdgeInsets(70, 70, 70, 70);
    }

    private static bool OnWebViewShouldClose(UniWebView webView) {

        Close(webView);
        // Close has already hidden the view, dropped it from the list and destroyed its object
        // before true is returned.
        return true;
    }

    private static void OnEvalJavaScriptFinished(UniWebView webView, string result) {
        UnityEngine.Debug.Log("js result: "+ result);
    }

    private static void OnLoadComplete(UniWebView webView, bool success, string errorMessage) {
        if (!success) {
            UnityEngine.Debug.Log("UniWebView加载失败: " + errorMessage);
        }
    }

    private static void OnReceivedMessage(UniWebView webView, UniWebViewMessage message) {

        UnityEngine.Debug.Log("UniWebView OnReceivedMessage: " + message);
    }

}
