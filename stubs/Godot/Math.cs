// Stands in for Godot 3's C# API: Vector2, Color and the named Colors, and the Export attribute.
using System;

namespace Godot
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 Zero => new Vector2(0, 0);

        public static Vector2 operator +(Vector2 left, Vector2 right) => new Vector2(left.x + right.x, left.y + right.y);

        public float DistanceTo(Vector2 to) => (float)Math.Sqrt((x - to.x) * (x - to.x) + (y - to.y) * (y - to.y));

        public override string ToString() => "(" + x + ", " + y + ")";
    }

    /// <summary>
    /// Godot's Color also has an alpha component a; this stub has only r, g and b.
    /// </summary>
    public struct Color
    {
        public float r;
        public float g;
        public float b;

        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
        }
    }

    public static class Colors
    {
        public static Color Blue => new Color(0, 0, 1);
        public static Color Green => new Color(0, 1, 0);
        public static Color Red => new Color(1, 0, 0);
        public static Color Purple => new Color(0.63f, 0.13f, 0.94f);
        public static Color Yellow => new Color(1, 1, 0);
        public static Color Orange => new Color(1, 0.65f, 0);
    }

    public enum PropertyHint
    {
        None,
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class ExportAttribute : Attribute
    {
        public ExportAttribute(PropertyHint hint = PropertyHint.None, string hintString = "")
        {
        }
    }
}
