// Stand-in for VectorDraw Professional (not the real library): axis-aligned bounding box, written from the program's calls.
using System;
using System.Collections.Generic;

namespace VectorDraw.Geometry
{
    /// <summary>An axis-aligned 3D box; a new box is empty (Min above Max) until a point is added.</summary>
    public partial class Box : IDisposable
    {
        public gPoint Min = new gPoint(double.MaxValue, double.MaxValue, double.MaxValue);
        public gPoint Max = new gPoint(double.MinValue, double.MinValue, double.MinValue);
        public Box() { }
        public Box(Box b) { if (b != null) { Min = new gPoint(b.Min); Max = new gPoint(b.Max); } }
        public Box(gPoint p1, gPoint p2) { AddPoint(p1); AddPoint(p2); }

        public bool IsEmpty => Min.x > Max.x || Min.y > Max.y || Min.z > Max.z;
        public double Left => Min.x;
        public double Right => Max.x;
        public double Bottom => Min.y;
        public double Top => Max.y;
        public double ZMin => Min.z;
        public double ZMax => Max.z;
        public double Width => IsEmpty ? 0 : Max.x - Min.x;
        public double Height => IsEmpty ? 0 : Max.y - Min.y;
        public double Thickness => IsEmpty ? 0 : Max.z - Min.z;
        public gPoint MidPoint => IsEmpty ? new gPoint() : gPoint.MidPoint(Min, Max);
        public gPoint UpperLeft => new gPoint(Min.x, Max.y, Max.z);
        public gPoint LowerRight => new gPoint(Max.x, Min.y, Min.z);
        public gPoint UpperRight => new gPoint(Max.x, Max.y, Max.z);
        public gPoint LowerLeft => new gPoint(Min.x, Min.y, Min.z);

        public void Empty() { Min = new gPoint(double.MaxValue, double.MaxValue, double.MaxValue); Max = new gPoint(double.MinValue, double.MinValue, double.MinValue); }
        public void AddPoint(gPoint p)
        {
            if (p == null) return;
            Min.SetValue(Math.Min(Min.x, p.x), Math.Min(Min.y, p.y), Math.Min(Min.z, p.z));
            Max.SetValue(Math.Max(Max.x, p.x), Math.Max(Max.y, p.y), Math.Max(Max.z, p.z));
        }
        public void AddPoints(IEnumerable<gPoint> pts) { if (pts != null) foreach (gPoint p in pts) AddPoint(p); }
        public void AddBox(Box b) { if (b != null && !b.IsEmpty) { AddPoint(b.Min); AddPoint(b.Max); } }
        /// <summary>Grows the box by w on every side (x, y and z).</summary>
        public void AddWidth(double w)
        {
            if (IsEmpty) return;
            Min.SetValue(Min.x - w, Min.y - w, Min.z - w); Max.SetValue(Max.x + w, Max.y + w, Max.z + w);
        }
        public bool PointInBox(gPoint p) => !IsEmpty && p.x >= Min.x && p.x <= Max.x && p.y >= Min.y && p.y <= Max.y && p.z >= Min.z && p.z <= Max.z;
        public bool PointInBox2D(gPoint p) => !IsEmpty && p.x >= Min.x && p.x <= Max.x && p.y >= Min.y && p.y <= Max.y;
        public bool Intersects(Box b) => !IsEmpty && !b.IsEmpty && b.Min.x <= Max.x && b.Max.x >= Min.x && b.Min.y <= Max.y && b.Max.y >= Min.y && b.Min.z <= Max.z && b.Max.z >= Min.z;
        /// <summary>Replaces the box by the box around its eight transformed corners.</summary>
        public void TransformBy(Matrix m)
        {
            if (IsEmpty || m == null) return;
            gPoint a = Min, b = Max; Empty();
            for (int i = 0; i < 8; i++)
                AddPoint(m.Transform((i & 1) == 0 ? a.x : b.x, (i & 2) == 0 ? a.y : b.y, (i & 4) == 0 ? a.z : b.z));
        }
        public Box Clone() => new Box(this);
        public void Dispose() { }
    }
}
