// Stand-in for NGUI's widgets (UIWidget, UILabel, UISprite, UITexture, UI2DSprite) and the
// UIAtlas/UIFont assets they point to. Nothing is drawn: each widget keeps the state the game sets.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int depth;
    public int width = 100;
    public int height = 100;
    public float aspectRatio = 1f;

    public void SetDimensions(int w, int h)
    {
        width = w;
        height = h;
    }
}

public class UILabel : UIWidget
{
    public enum Crispness { Never, OnDesktop, Always }

    string mText = "";
    public string text { get { return mText; } set { mText = value ?? ""; } }
    public Object ambigiousFont;
    public int fontSize = 16;
    public int spacingX;
    public int spacingY;
    public Crispness keepCrispWhenShrunk = Crispness.OnDesktop;
    public bool applyGradient;
    public Color gradientTop = Color.white;
    public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f, 1f);
}

public class UISprite : UIWidget
{
    public UIAtlas atlas;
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
