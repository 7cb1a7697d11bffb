// Stand-in for the outside ContinuousLine library, written from its caller (UserInput): a line
// of points in screen pixels with a colour and a width, drawn as segments through GL.
using System.Collections.Generic;
using UnityEngine;

namespace ContinuousLine
{
    public class Line
    {
        readonly List<Vector3> points = new List<Vector3>();

        public Line(Color color, int width, Vector3 start)
        {
            Color = color;
            Width = width;
            points.Add(start);
        }

        public Color Color { get; private set; }
        public int Width { get; private set; }

        public void ClearPoints() { points.Clear(); }

        public void AddPoint(Vector3 point) { points.Add(point); }

        public void Draw()
        {
            GL.Begin(GL.LINES);
            GL.Color(Color);
            for (int i = 1; i < points.Count; i++)
            {
                GL.Vertex(points[i - 1]);
                GL.Vertex(points[i]);
            }
            GL.End();
        }

        /// <summary>Makes the material once.</summary>
        public static void AssignLineMaterial(ref Material material)
        {
            if (material == null) material = new Material("LineMaterial");
        }
    }
}
