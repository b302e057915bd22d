// Stands in for NGUI's widgets (UIWidget, UILabel, UISprite, UITexture, ...): they hold the values the game sets; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public Color color = Color.white;
	public Pivot pivot = Pivot.Center;
	public int depth;

	public float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}

	public Transform cachedTransform { get { return transform; } }

	// No art to match: the widget keeps its size.
	public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
	public string text = "";
	public UIFont font;
	public Color effectColor = Color.black;

	// Nothing is clipped without a renderer.
	public string processedText { get { return text; } }

	// Printed size in font-size units; with no font metrics a glyph counts half the font size wide.
	public Vector2 relativeSize
	{
		get
		{
			string[] lines = (text ?? "").Split('\n');
			int longest = 0;
			foreach (string line in lines) longest = System.Math.Max(longest, line.Length);
			return new Vector2(longest * 0.5f, lines.Length);
		}
	}
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName = "";
	public float fillAmount = 1f;

	public Rect outerUV
	{
		get { return atlas != null ? atlas.GetSprite(spriteName).outer : new Rect(0, 0, 0, 0); }
	}
}

public class UISlicedSprite : UISprite { }

public class UIFilledSprite : UISprite { }

public class UITexture : UIWidget
{
	public Material material;
}
