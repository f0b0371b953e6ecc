// A stand-in for Dynamo's libraries: the colour, the coloured geometry and the point that
// the nodes make and take.
using Autodesk.DesignScript.Geometry;

namespace DSCore
{
    public class Color
    {
        readonly System.Drawing.Color color;

        Color(System.Drawing.Color color) { this.color = color; }

        // System.Drawing refuses a channel outside 0 to 255.
        public static Color ByARGB(int a, int r, int g, int b) => new Color(System.Drawing.Color.FromArgb(a, r, g, b));

        public int Alpha => color.A;
        public int Red => color.R;
        public int Green => color.G;
        public int Blue => color.B;

        public override string ToString() => $"Color(Alpha = {Alpha}, Red = {Red}, Green = {Green}, Blue = {Blue})";
    }
}

namespace Modifiers
{
    public class GeometryColor
    {
        GeometryColor(Geometry geometry, DSCore.Color color)
        {
            Geometry = geometry;
            Color = color;
        }

        public Geometry Geometry { get; }
        public DSCore.Color Color { get; }

        public static GeometryColor ByGeometryColor(Geometry geometry, DSCore.Color color) => new GeometryColor(geometry, color);

        public override string ToString() => $"GeometryColor({Geometry}, {Color})";
    }
}

namespace Autodesk.DesignScript.Geometry
{
    public abstract class Geometry { }

    public class Point : Geometry
    {
        /// <summary>
        /// This stub keeps the coordinates private, while Dynamo's Point exposes them as X, Y and
        /// Z.
        /// </summary>
        readonly double x, y, z;

        Point(double x, double y, double z) { this.x = x; this.y = y; this.z = z; }

        public static Point ByCoordinates(double x, double y, double z) => new Point(x, y, z);

        public override string ToString() => $"Point(X = {x}, Y = {y}, Z = {z})";
    }
}
