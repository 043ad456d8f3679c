// Stand-in for the EZ GUI kit: sprites and texts keep their colour, text, size and hidden state; nothing is drawn.
using UnityEngine;

public class SpriteBase : MonoBehaviour
{
	public Color color = Color.white;
	public float width, height;
	public string animName;
	bool hidden;
	public void SetColor(Color c) { color = c; }
	public void SetSize(float w, float h) { width = w; height = h; }
	public void Hide(bool tf) { hidden = tf; }
	public bool IsHidden() { return hidden; }
	public void PlayAnim(string name) { animName = name; }
}

public class Sprite : SpriteBase { }
public class PackedSprite : SpriteBase { }

public class SpriteText : MonoBehaviour
{
	public string Text = "";
	bool hidden;
	public void Hide(bool tf) { hidden = tf; }
	public bool IsHidden() { return hidden; }
}
