/*
 * Previews a wall while its next end point follows the cursor. Each move rebuilds a polyline from
 * the caller's vertex list plus an offset of it at the given width.
 */
using VectorDraw.Actions;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdPrimaries;

namespace mm
{
    internal sealed class ActionWall : VectorDraw.Professional.Actions.ActionEntity
    {
        private double width;
        private Vertexes vertexes;
        private vdPolyline polyline;

        public ActionWall(double width, Vertexes vertexes, vdLayout layout) : 
            base(layout.Document.User2WorldMatrix.Transform(vertexes.Last()), layout)
        {
            this.width = width;
            this.vertexes = vertexes;
            // Appends a copy of the last vertex to the caller's list; OnMyPositionChanged moves
            // this new entry, so the passed list is changed.
            this.vertexes.Add(vertexes.Last().AsgPoint());
            polyline = new vdPolyline();
            polyline.SetUnRegisterDocument(layout.Document);
            polyline.InitializeProperties();
            polyline.setDocumentDefaults();
        }

        protected override void OnMyPositionChanged(gPoint newPosition)
        {
            ((gPoint)vertexes.Last()).CopyFrom(newPosition);

            polyline.VertexList.RemoveAll();
            polyline.VertexList.AddRange(vertexes);

            vdCurves curves = polyline.getOffsetCurve(width);
            // The centreline is reversed before the offset samples are appended, so vertices A,B
            // give B,A and then the offset side. With no offset curve, only the reversed
            // centreline remains.
            polyline.VertexList.Reverse();
            if(curves.Count != 0)
            {
                polyline.VertexList.AddRange(curves[0].GetSamplePoints(0, 0d));
            }
        }

        public override void Hide()
        {
        }

        protected override void PureDraw()
        {
            if (MouseLocation != null)
            {
                DrawAxis();
                DrawPick();
            }
            DrawEntity(null);
        }

        public override vdFigure Entity => polyline;

        public override bool HideRubberLine => true;

        public override bool needUpdate => true;
    }
}
