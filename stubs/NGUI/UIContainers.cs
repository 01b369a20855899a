// Stand-in for NGUI's non-drawing parts (UIRoot, UIPanel, UIProgressBar, UIInput, UIGrid): each
// holds its value; UIGrid.Reposition really lays its active children out in cells.
using UnityEngine;

/// <summary>
/// The root of an NGUI hierarchy.
/// </summary>
public class UIRoot : MonoBehaviour
{
}

/// <summary>
/// A panel whose alpha fades every widget under it.
/// </summary>
public class UIPanel : MonoBehaviour
{
    private float _alpha = 1.0f;

    public float alpha
    {
        get { return _alpha; }
        set { _alpha = Mathf.Clamp01(value); }
    }
}

/// <summary>
/// A progress bar filled to value (0..1).
/// </summary>
public class UIProgressBar : MonoBehaviour
{
    private float _value = 1.0f;

    public float value
    {
        get { return _value; }
        set { _value = Mathf.Clamp01(value); }
    }
}

/// <summary>
/// A text input field; value is what was typed.
/// </summary>
public class UIInput : MonoBehaviour
{
    public string value = string.Empty;
}

/// <summary>
/// Lays its active children out in cells, in child order, maxPerLine a line (0: one line).
/// </summary>
public class UIGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine = 0;
    public float cellWidth = 200.0f;
    public float cellHeight = 200.0f;

    /// <summary>
    /// Places each active child in its cell: rows go right then down, columns down then right.
    /// </summary>
    public void Reposition()
    {
        int index = 0;
        foreach (Transform child in transform)
        {
            if (child.gameObject.activeSelf == false)
                continue;

            int inLine = maxPerLine > 0 ? index % maxPerLine : index;
            int line = maxPerLine > 0 ? index / maxPerLine : 0;
            float z = child.localPosition.z;

            child.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * inLine, 0.0f - cellHeight * line, z)
                : new Vector3(cellWidth * line, 0.0f - cellHeight * inLine, z);
            index++;
        }
    }
}
