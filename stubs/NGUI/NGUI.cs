/*
 * Stand-in for the NGUI plug-in (2D UI): the widgets, panel, slider, input field and anchor that
 * the scripts use, holding their state. Nothing is drawn.
 */
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public int width = 100;
	public int height = 100;
	public Color color = Color.white;

	public Vector3 worldCenter {
		get { return transform.position; }
	}
}

public class UILabel : UIWidget {
	public string text = string.Empty;
}

public class UITexture : UIWidget {
	public Texture mainTexture;
}

public class UISprite : UIWidget {
}

public class UIPanel : MonoBehaviour {
}

public class UISlider : MonoBehaviour {
	public float value = 1;
}

public class UIInput : MonoBehaviour {
	// With a key here the text is kept in PlayerPrefs: read from there the first time the value
	// is used, written there whenever it is set.
	public string savedAs = string.Empty;
	string text = string.Empty;
	bool loaded;

	public string value {
		get {
			if (!loaded && !string.IsNullOrEmpty (savedAs) && PlayerPrefs.values.ContainsKey (savedAs)) {
				text = PlayerPrefs.GetString (savedAs);
			}
			loaded = true;
			return text;
		}
		set {
			text = value;
			if (!string.IsNullOrEmpty (savedAs)) {
				PlayerPrefs.SetString (savedAs, value);
			}
		}
	}
}

public class UIAnchor : MonoBehaviour {
	public enum Side {
		BottomLeft,
		Left,
		TopLeft,
		Top,
		TopRight,
		Right,
		BottomRight,
		Bottom,
		Center
	}

	public Side side = Side.Center;
	public Vector2 relativeOffset;
}
