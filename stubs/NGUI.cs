// Stand-in for NGUI, the UI toolkit, which cannot be had here: labels, buttons, textures, click
// listeners (UIEventListener.Click is the host's click), tweens that leave their target at once, and
// Localization read from Resources/Localization.txt ("KEY,text" lines).
using System.Collections.Generic;
using UnityEngine;

public class UILabel : Component {
	public string text = "";
}

public class UIButton : Component {
	public bool isEnabled = true;
}

public class UITexture : Component {
	public Texture mainTexture;
}

public class UIEventListener : Component {
	public delegate void VoidDelegate(GameObject go);
	public VoidDelegate onClick;

	public static UIEventListener Get(GameObject go) {
		return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
	}

	/// <summary>The host's click: taken by an active object whose button, if it has one, is enabled.</summary>
	public static void Click(GameObject go) {
		UIButton button = go.GetComponent<UIButton>();
		if (go.activeInHierarchy && (button == null || button.isEnabled)) {
			go.GetComponent<UIEventListener>()?.onClick?.Invoke(go);
		}
	}
}

public class UITweener {
	public enum Method {
		BounceIn
	}

	public enum Style {
		Once
	}

	public Method method;
	public Style style;
	public float delay;

	public void Play(bool forward) {
	}
}

public class TweenScale : UITweener {
	public static TweenScale Begin(GameObject go, float duration, Vector3 scale) {
		go.transform.localScale = scale;
		return new TweenScale();
	}
}

public class TweenTransform : UITweener {
	public static TweenTransform Begin(GameObject go, float duration, Transform to) {
		return Begin(go, duration, go.transform, to);
	}

	public static TweenTransform Begin(GameObject go, float duration, Transform from, Transform to) {
		go.transform.position = to.position;
		return new TweenTransform();
	}
}

public static class Localization {
	private static Dictionary<string, string> values;

	/// <summary>The text for key, or the key itself where there is none.</summary>
	public static string Get(string key) {
		if (values == null) {
			values = new Dictionary<string, string>();
			foreach (string line in ((TextAsset)Resources.Load("Localization")).text.Split('\n')) {
				string[] pair = line.TrimEnd('\r').Split(',', 2);
				if (pair.Length == 2) {
					values[pair[0]] = pair[1];
				}
			}
		}
		return values.TryGetValue(key, out string value) ? value : key;
	}
}
