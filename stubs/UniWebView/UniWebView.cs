// Stand-in for the UniWebView 2 plug-in (UniWebView, UniWebViewMessage): there is no native web
// view. Load() fetches url through the engine's WWW, then raises OnLoadComplete; each
// "uniwebview://path?key=value&..." address in the page's text is the page sending a message and
// raises OnReceivedMessage. Show/Hide only set the visible flag.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using UnityEngine;

public class UniWebViewMessage {
	public string path { get; private set; }
	public Dictionary<string, string> args { get; private set; }

	public UniWebViewMessage (string rawMessage) {
		args = new Dictionary<string, string> ();
		int s = rawMessage.IndexOf ("://", StringComparison.Ordinal);
		string rest = rawMessage.Substring (s + 3);
		int q = rest.IndexOf ('?');
		path = WebUtility.UrlDecode (q < 0 ? rest : rest.Substring (0, q));
		if (q < 0) return;
		foreach (var pair in rest.Substring (q + 1).Split ('&')) {
			if (pair.Length == 0) continue;
			int e = pair.IndexOf ('=');
			string key = WebUtility.UrlDecode (e < 0 ? pair : pair.Substring (0, e));
			args [key] = e < 0 ? "" : WebUtility.UrlDecode (pair.Substring (e + 1));
		}
	}
}

public class UniWebView : MonoBehaviour {
	public delegate void LoadCompleteDelegate (UniWebView webView, bool success, string errorMessage);
	public delegate void ReceivedMessageDelegate (UniWebView webView, UniWebViewMessage message);

	public event LoadCompleteDelegate OnLoadComplete;
	public event ReceivedMessageDelegate OnReceivedMessage;

	public string url;
	public bool toolBarShow;
	public bool visible { get; private set; }

	static readonly Regex messageUrl = new Regex ("uniwebview://[^\\s\"'<>]+");
	WWW loading;

	/// <summary>
	/// A later Load supersedes a page still loading: only the latest one reports.
	/// </summary>
	public void Load () {
		loading = new WWW (url);
		StartCoroutine (WaitPage (loading));
	}

	IEnumerator WaitPage (WWW www) {
		while (!www.isDone) yield return null;
		if (www != loading) yield break;
		loading = null;
		bool success = string.IsNullOrEmpty (www.error);
		if (OnLoadComplete != null) OnLoadComplete (this, success, www.error);
		if (!success) yield break;
		foreach (Match m in messageUrl.Matches (www.text ?? "")) {
			if (OnReceivedMessage != null) OnReceivedMessage (this, new UniWebViewMessage (WebUtility.HtmlDecode (m.Value)));
		}
	}

	public void Show (bool fade, UniWebViewTransitionEdge direction, float duration, Action finishAction) {
		visible = true;
		if (finishAction != null) finishAction ();
	}

	public void Hide (bool fade, UniWebViewTransitionEdge direction, float duration, Action finishAction) {
		visible = false;
		if (finishAction != null) finishAction ();
	}
}
