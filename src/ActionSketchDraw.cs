/*
 * Builds a freehand sketch as a polyline that starts at the reference point and grows as the
 * cursor moves. OnMyPositionChanged adds or drags vertices, PureDraw redraws the polyline, and a
 * left mouse release finishes the action with the polyline as its Entity.
 */
using VectorDraw.Actions;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdPrimaries;

namespace mm
{
    internal sealed class ActionSketchDraw : VectorDraw.Professional.Actions.ActionEntity
    {
        private double tolerance;
        private vdPolyline polyline;

        public ActionSketchDraw(double tolerance, gPoint reference, vdLayout layout) : base(reference, layout)
        {
            this.tolerance = tolerance;
            polyline = new vdPolyline();
            polyline.SetUnRegisterDocument(layout.Document);
            polyline.setDocumentDefaults();
            // The reference point is copied, so later in-place edits of the last vertex leave the
            // caller's point unchanged.
            polyline.VertexList.Add(new gPoint(reference));
        }

        protected override void OnMyPositionChanged(gPoint newPosition)
        {
            // A vertex is added only when the cursor is more than tolerance from the last vertex;
            // nearer moves drag that vertex. With tolerance 1 and last vertex (0,0), a move to
            // (0.6,0) shifts it, then (1.8,0), 1.2 away, is appended.
            if(newPosition.Distance2D((gPoint)polyline.VertexList.Last()) > tolerance)
            {
                polyline.VertexList.Add(newPosition);
            }
            else
            {
                ((gPoint)polyline.VertexList.Last()).CopyFrom(newPosition);
            }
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
        public override void MouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                FinishAction(this);
            }
        }

        public override bool Parse(string value, VectorDraw.Geometry.Matrix user2world, LUnits lunits, AUnits aunits)
        {
            return false;
        }

        public override vdFigure Entity => polyline;

        public override bool HideRubberLine => true;

        public override bool needUpdate => true;
    }
}
