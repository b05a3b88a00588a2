// Stand-in for the TouchKit plug-in: a screen rectangle.
using UnityEngine;

/// <summary>
/// A rectangle in screen pixels, x and y at its lower left corner.
/// </summary>
public struct TKRect
{
    public float x, y, width, height;

    public TKRect(float x, float y, float width, float height)
    {
        this.x = x;
        this.y = y;
        this.width = width;
        this.height = height;
    }

    public bool Contains(Vector2 point)
    {
        return point.x >= x && point.x <= x + width && point.y >= y && point.y <= y + height;
    }
}
