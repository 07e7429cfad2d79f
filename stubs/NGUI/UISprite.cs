// Stand-in for NGUI's sprite widgets (UIBasicSprite, UISprite, UITexture, UI2DSprite) and UIAtlas: names, textures, fill as state.
using UnityEngine;

public class UIBasicSprite : UIWidget
{
	public float fillAmount = 1f;
	public bool invert;
	public Color gradientTop = Color.white;
	public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);

	public virtual void MakePixelPerfect() { }
}

public class UISprite : UIBasicSprite
{
	public UIAtlas atlas;
	public string spriteName;
}

public class UITexture : UIBasicSprite
{
	public Texture mainTexture;

	public override void MakePixelPerfect()
	{
		if (mainTexture != null) SetDimensions(mainTexture.width, mainTexture.height);
	}
}

public class UI2DSprite : UIBasicSprite
{
	public Sprite sprite2D;
}

public class UIAtlas : MonoBehaviour
{
}
