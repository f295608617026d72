// Stand-in for the UniWebView in-app browser plug-in. There is no browser here: Load() does a
// real HTTP GET of the url and reports it through OnLoadComplete on a later frame; showing,
// hiding and scripts are printed.
using System;
using UnityEngine;

public enum UniWebViewOrientation
{
	Portrait,
	LandScape
}

public struct UniWebViewEdgeInsets
{
	public int top;
	public int left;
	public int bottom;
	public int right;

	public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight)
	{
		top = aTop;
		left = aLeft;
		bottom = aBottom;
		right = aRight;
	}
}

/// <summary>A message from a page: "uniwebview://path?args".</summary>
public class UniWebViewMessage
{
	public string rawMessage;
	public string path;

	public UniWebViewMessage(string rawMessage)
	{
		this.rawMessage = rawMessage;
		// Only the path is kept and everything after '?' is dropped, where the plug-in's message
		// also parses the query into arguments.
		string rest = rawMessage.StartsWith("uniwebview://") ? rawMessage.Substring("uniwebview://".Length) : rawMessage;
		int query = rest.IndexOf('?');
		path = query < 0 ? rest : rest.Substring(0, query);
	}
}

public static class UniWebViewHelper
{
	public static int screenWidth
	{
		get { return Screen.width; }
	}
}

public class UniWebView : MonoBehaviour
{
	public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
	public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);
	public delegate bool WebViewShouldCloseDelegate(UniWebView webView);
	public delegate void EvalJavaScriptFinishedDelegate(UniWebView webView, string result);
	public delegate UniWebViewEdgeInsets InsetsForScreenOreitationDelegate(UniWebView webView, UniWebViewOrientation orientation);

	public event LoadCompleteDelegate OnLoadComplete;
	public event ReceivedMessageDelegate OnReceivedMessage;
	public event WebViewShouldCloseDelegate OnWebViewShouldClose;
	public event EvalJavaScriptFinishedDelegate OnEvalJavaScriptFinished;
	public event InsetsForScreenOreitationDelegate InsetsForScreenOreitation;

	public string url;
	public bool autoShowWhenLoadComplete;
	public bool toolBarShow;
	public bool verticalScrollBarEnabled = true;
	public bool horizontalScrollBarEnabled = true;
	WWW loading;

	public void Load()
	{
		loading = new WWW(url);
	}

	public virtual void Update()
	{
		if (loading == null || !loading.isDone)
			return;
		WWW done = loading;
		loading = null;
		if (autoShowWhenLoadComplete && done.error == null)
			Show();
		if (OnLoadComplete != null)
			OnLoadComplete(this, done.error == null, done.error);
	}

	public void Show()
	{
		Console.WriteLine("web view shows " + url);
	}

	public void Hide()
	{
		Console.WriteLine("web view hidden");
	}

	public void HideToolBar(bool animate)
	{
		// The animate argument is ignored and only the flag changes, where the plug-in hides its
		// toolbar, animating when asked.
		toolBarShow = false;
	}

	/// <summary>There is no script engine: the script is printed.</summary>
	public void EvaluatingJavaScript(string javaScript)
	{
		Console.WriteLine("web view script: " + javaScript);
	}
}
