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
	public string value = string.Empty;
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
