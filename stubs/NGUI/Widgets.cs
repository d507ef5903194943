// Stand-in for NGUI's widgets (UIWidget, UILabel, UISprite, UITexture, UI2DSprite) and the
// UIAtlas/UIFont assets. Nothing is drawn: each widget keeps the state the game sets.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int depth;
    public int width = 100;
    public int height = 100;
    public float aspectRatio;

    public void SetDimensions(int w, int h)
    {
        width = w;
        height = h;
    }
}

public class UILabel : UIWidget
{
    public enum Crispness { Always }

    string mText = "";
    public string text { get { return mText; } set { mText = value ?? ""; } }
    public Object ambigiousFont;
    public int fontSize;
    public int spacingX;
    public int spacingY;
    public Crispness keepCrispWhenShrunk;
    public bool applyGradient;
    public Color gradientTop, gradientBottom;
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UI2DSprite : UIWidget
{
    public Sprite sprite2D;
}

public class UIAtlas : MonoBehaviour
{
    public UIAtlas replacement;
}

public class UIFont : MonoBehaviour
{
}
