/*
 * Builds Android Path shapes for PancakeView: a rectangle with a radius per corner, or a regular
 * polygon with optionally rounded corners that fits inside the view. RoundedCornerOutlineProvider
 * picks the rectangle for four sides and the polygon otherwise, and sets the result as the view
 * outline, which Android uses for elevation shadows and outline clipping. A path that is not
 * convex leaves the outline untouched.
 */
using Android.Graphics;
using Dralevik.Mobile.Controls;

namespace Dralevik.Mobile.Droid.Renderers
{
    /// <summary>
    /// Utility for getting path for rendering shapes
    /// </summary>
    public static class ShapeUtils
    {
        /// <summary>
        /// Creates the ror rounded rectangle path.
        /// </summary>
        /// <returns>The ror rounded rectangle path.</returns>
        /// <param name="rectWidth">Rect width.</param>
        /// <param name="rectHeight">Rect height.</param>
        /// <param name="topLeft">Top left.</param>
        /// <param name="topRight">Top right.</param>
        /// <param name="bottomRight">Bottom right.</param>
        /// <param name="bottomLeft">Bottom left.</param>
        public static Path CreateRoundedRectPath(float rectWidth, float rectHeight, float topLeft,
                                                        float topRight, float bottomRight, float bottomLeft)
        {
            var path = new Android.Graphics.Path();
            // AddRoundRect takes an x,y radius pair per corner in the order top-left, top-right,
            // bottom-right, bottom-left, so each corner gets a circular arc. Example:
            // (4,4,0,0,8,8,0,0) rounds top-left by 4 and bottom-right by 8.
            float[] radiis = new float[8] { topLeft, topLeft, topRight, topRight, bottomRight, bottomRight, bottomLeft, bottomLeft };
            path.AddRoundRect(new RectF(0, 0, rectWidth, rectHeight), radiis, Path.Direction.Ccw);
            path.Close();
            return path;
        }



        /// <summary>
        /// Creates the polygon path.
        /// </summary>
        /// <returns>The polygon path.</returns>
        /// <param name="rectWidth">Rect width.</param>
        /// <param name="rectHeight">Rect height.</param>
        /// <param name="sides">Sides.</param>
        /// <param name="cornerRadius">Corner radius.</param>
        /// <param name="rotationOffset">Rotation offset.</param>
        public static Path CreatePolygonPath(double rectWidth, double rectHeight, int sides, double cornerRadius = 0, double rotationOffset = 0)
        {
            // Degrees to radians, e.g. 90 becomes π/2.
            var offsetAngle = rotationOffset * System.Math.PI / 180;

            var path = new Android.Graphics.Path();
            // This is the central angle between neighbouring vertices in radians, e.g. 2π/6 ≈
            // 1.047 for a hexagon.
            var interiorAngleDegrees = (2 * System.Math.PI) / sides;
            // Example: a 100×80 view with cornerRadius 10 gives (80 - 10) / 2 = 35.
            var radius = (-cornerRadius + System.Math.Min(rectWidth, rectHeight)) / 2; // Minus cornerRadius because BezierTo will cut it

            var p = new Point(rectWidth / 2, rectHeight / 2);

            var cornerRotationOffset = interiorAngleDegrees;

            // a is the distance from the centre to each vertex, which serves as the curve control
            // point. Example: radius 35, cornerRadius 10, hexagon with cos 60° = 0.5 gives a = 35
            // + 10 - 2.5 = 42.5.
            var a = radius + cornerRadius - (System.Math.Cos(interiorAngleDegrees) * cornerRadius / 2);
            var r1 = offsetAngle; // Rotation offset
            // b lies on the ray towards the vertex, cornerRadius short of it.
            var b = new Point(p.X + (a - cornerRadius) * System.Math.Cos(r1), p.Y + (a - cornerRadius) * System.Math.Sin(r1));

            var rotationOffsetMinusCornerOffset = r1 + cornerRotationOffset;

            // The start point uses the same angle the final loop pass reaches for c2 after r1 has
            // turned a full 2π, so the outline closes where it began.
            var c = new Point(b.X + cornerRadius * System.Math.Cos(rotationOffsetMinusCornerOffset), b.Y + cornerRadius * System.Math.Sin(rotationOffsetMinusCornerOffset));

            path.MoveTo((float)c.X, (float)c.Y);
            // For each vertex, r1 advances first, so the first vertex sits one step past the
            // offset angle. The path runs straight to c1 just before the corner, then curves
            // through the vertex to c2 just after it. With cornerRadius 0, c1, c2 and the vertex
            // coincide, giving sharp corners.
            for (var i = 0; i < sides; ++i)
            {
                r1 += interiorAngleDegrees;

                b = new Point(p.X + (a - cornerRadius) * System.Math.Cos(r1), p.Y + (a - cornerRadius) * System.Math.Sin(r1));

                var center = new Point(p.X + a * System.Math.Cos(r1), p.Y + a * System.Math.Sin(r1));

                rotationOffsetMinusCornerOffset = r1 - cornerRotationOffset;
                var c1 = new Point(b.X + cornerRadius * System.Math.Cos(rotationOffsetMinusCornerOffset),
                                    b.Y + cornerRadius * System.Math.Sin(rotationOffsetMinusCornerOffset));

                var rotationOffsetPlusCornerOffset = r1 + cornerRotationOffset;
                var c2 = new Point(b.X + cornerRadius * System.Math.Cos(rotationOffsetPlusCornerOffset),
                                    b.Y + cornerRadius * System.Math.Sin(rotationOffsetPlusCornerOffset));

                path.LineTo((float)c1.X, (float)c1.Y);
                path.QuadTo((float)center.X, (float)center.Y, (float)c2.X, (float)c2.Y);
            }
            path.Close();

            return path;
        }

        /// <summary>
        /// Holds coordinates as floats for Path calls, narrowing the double inputs.
        /// </summary>
        public class Point
        {
            public float X { get; set; }
            public float Y { get; set; }
            public Point(double X, double Y)
            {
                this.X = (float)X;
                this.Y = (float)Y;
            }
        }

        /// <summary>
        /// Rounded corner outline provider.
        /// </summary>
        public class RoundedCornerOutlineProvider : Android.Views.ViewOutlineProvider
        {
            readonly PancakeView _pancake;
            readonly System.Func<double, float> _convertToPixels;

            /// <summary>
            /// Initializes a new instance of the <see cref="RoundedCornerOutlineProvider"/> class.
            /// </summary>
            /// <param name="pancake">Pancake.</param>
            /// <param name="convertToPixels">Convert to pixels.</param>
            public RoundedCornerOutlineProvider(PancakeView pancake, System.Func<double, float> convertToPixels)
            {
                _pancake = pancake;
                _convertToPixels = convertToPixels;
            }

            /// <summary>
            /// Polygons use only the TopLeft radius, as given, and use 0 when HasShadow is set;
            /// rectangles convert each corner through _convertToPixels.
            /// </summary>
            public override void GetOutline(Android.Views.View view, Outline outline)
            {
                if (_pancake.Sides != 4)
                {
                    var polygonPath =
                    ShapeUtils.CreatePolygonPath(
                        view.Width,
                        view.Height,
                        _pancake.Sides,
                        _pancake.HasShadow ? 0 : _pancake.CornerRadius.TopLeft,
                        _pancake.OffsetAngle);

                    // SetConvexPath accepts only convex paths, so other shapes keep the outline
                    // the system supplied.
                    if (polygonPath.IsConvex)
                    {
                        outline.SetConvexPath(polygonPath);
                    }
                }
                else
                {
                    var roundedRectPath =
                    ShapeUtils.CreateRoundedRectPath(
                        view.Width,
                        view.Height,
                        _convertToPixels.Invoke(_pancake.CornerRadius.TopLeft),
                        _convertToPixels.Invoke(_pancake.CornerRadius.TopRight),
                        _convertToPixels.Invoke(_pancake.CornerRadius.BottomRight),
                        _convertToPixels.Invoke(_pancake.CornerRadius.BottomLeft));

                    if (roundedRectPath.IsConvex)
                    {
                        outline.SetConvexPath(roundedRectPath);
                    }
                }
            }
        }
    }
}
