// Stand-in for NGUI's widgets (UIWidget, UILabel, UISprite, UI2DSprite): components holding what
// they would draw (text, sprite, colour, size); nothing is drawn.
using UnityEngine;

/// <summary>
/// The base of the drawn widgets: colour, alpha and size.
/// </summary>
public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }
}

/// <summary>
/// A text label; its natural size counts every character half the font size wide.
/// </summary>
public class UILabel : UIWidget
{
    public string text = string.Empty;
    public int fontSize = 16;

    /// <summary>
    /// Makes the widget as large as the text it prints.
    /// </summary>
    public void AssumeNaturalSize()
    {
        width = Mathf.Max(2, (text ?? string.Empty).Length * fontSize / 2);
        height = fontSize;
    }
}

/// <summary>
/// A sprite of the atlas, by name, showing only its drawRegion (x0, y0, x1, y1 in 0..1).
/// </summary>
public class UISprite : UIWidget
{
    public string spriteName = string.Empty;
    public Vector4 drawRegion = new Vector4(0.0f, 0.0f, 1.0f, 1.0f);
}

/// <summary>
/// A widget showing a Unity Sprite.
/// </summary>
public class UI2DSprite : UIWidget
{
    public Sprite sprite2D;
}
