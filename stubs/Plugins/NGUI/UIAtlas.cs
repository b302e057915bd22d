// Stands in for NGUI's UIAtlas and UIFont: the atlas's sprites by name and the font's settings; no art is loaded.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	public class Sprite
	{
		public string name;
		public Rect outer = new Rect(0, 0, 0, 0);
	}

	public List<Sprite> spriteList = new List<Sprite>();

	// A name the atlas lacks gets a blank sprite (missing art is a blank placeholder).
	public Sprite GetSprite(string name)
	{
		Sprite sprite = spriteList.Find(s => s.name == name);
		if (sprite == null)
		{
			sprite = new Sprite { name = name };
			spriteList.Add(sprite);
		}
		return sprite;
	}
}

public class UIFont : MonoBehaviour
{
	public int size = 32;
	public Font dynamicFont;
}
