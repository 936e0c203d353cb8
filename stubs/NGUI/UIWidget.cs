// Stand-in for NGUI's UIWidget, UILabel and UISprite: records colour/alpha, text and sprite name; no rendering.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	public float alpha
	{
		get
		{
			return color.a;
		}
		set
		{
			Color lColor = color;
			lColor.a = value;
			color = lColor;
		}
	}
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UISprite : UIWidget
{
	public string spriteName = string.Empty;
}
