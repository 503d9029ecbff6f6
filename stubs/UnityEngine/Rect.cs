// Stand-in for Unity's Rect: an x, y, width, height rectangle (GUI and screen areas).
namespace UnityEngine
{
    /// <summary>A rectangle from its corner (x, y) with a width and a height.</summary>
    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

        public bool Contains(Vector2 point)
        {
            return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
        }
    }
}
