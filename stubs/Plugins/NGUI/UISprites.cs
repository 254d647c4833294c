// Stand-in for NGUI's sprite widgets: UIBasicSprite, UISprite (atlas + sprite name), UI2DSprite
// (Unity sprite + shader), UITexture (texture), and UIAtlas/UISpriteData (the sprite names an atlas holds).
using System.Collections.Generic;
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
    float mFillAmount = 1f;

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }
}

public class UISprite : UIBasicSprite
{
    UIAtlas mAtlas;
    string mSpriteName;

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { mAtlas = value; }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }
}

public class UI2DSprite : UIBasicSprite
{
    Sprite mSprite;
    Shader mShader;

    public Sprite sprite2D
    {
        get { return mSprite; }
        set { mSprite = value; }
    }

    public Shader shader
    {
        get { return mShader; }
        set { mShader = value; }
    }
}

public class UITexture : UIBasicSprite
{
    Texture mTexture;

    public Texture mainTexture
    {
        get { return mTexture; }
        set { mTexture = value; }
    }
}

public class UISpriteData
{
    public string name = "Sprite";
}

public class UIAtlas : MonoBehaviour
{
    // The sprite names, space-separated, as a placeholder prefab gives them ("set . UIAtlas.mSpriteNames A B"):
    // the sprite data of a real atlas (rects on its texture) is art, which isn't here.
    [SerializeField] string mSpriteNames;
    List<UISpriteData> mSprites;

    public List<UISpriteData> spriteList
    {
        get
        {
            if (mSprites == null)
            {
                mSprites = new List<UISpriteData>();
                foreach (string name in (mSpriteNames ?? string.Empty).Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries))
                    mSprites.Add(new UISpriteData { name = name });
            }
            return mSprites;
        }
        set { mSprites = value; }
    }
}
