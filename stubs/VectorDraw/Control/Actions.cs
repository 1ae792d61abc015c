// Stand-in for VectorDraw Professional (not the real library): interactive actions that wait for typed or clicked input, written from the program's calls.
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using VectorDraw.Geometry;
using VectorDraw.Professional.Actions;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

namespace VectorDraw.Actions
{
    /// <summary>How an action or prompt ended. Success, TRUE and Done are the same answer.</summary>
    public enum StatusCode { Cancel = 0, Success = 1, TRUE = 1, Done = 1, Error = 2 }

    /// <summary>Coordinate system of ActionGetPoint.Value: the user's (UCS) or the world's.</summary>
    public enum ValuePointCoordinateSystem { ucs, world }

    /// <summary>
    /// An action waits, pumping window messages, for one answer: a point (a left click on the drawing
    /// control or typed "x,y[,z]" / "@dx,dy[,dz]"), a typed text, Enter ("") or Escape (a posted "\u001b").
    /// Positions given to the action are in user coordinates (UCS).
    /// </summary>
    public class BaseAction
    {
        internal enum Reply { None, Point, Text, Enter, Cancel }

        public static bool DoEventsWithWin32API { get; set; }
        public static OsnapPoints.OsnapCrossPointsAddenum OsnapCrossPointsAddvalue { get; set; }

        public BaseAction() { }
        public BaseAction(gPoint reference, vdLayout layout) { ReferencePoint = reference == null ? null : new gPoint(reference); Layout = layout; }

        public vdLayout Layout { get; internal set; }
        public vdDocument Document => doc ?? Layout?.Document;
        internal vdDocument doc;
        /// <summary>The point the rubber line starts from and "@dx,dy" refers to (world).</summary>
        public gPoint ReferencePoint { get; set; }
        /// <summary>The cursor position in user coordinates; null before the first move.</summary>
        public gPoint MouseLocation { get; private set; }
        /// <summary>The cursor position in pixels of the drawing control.</summary>
        public Point GdiMousePos { get; private set; }
        internal string name;
        /// <summary>The name given to the ActionStart/ActionEnd events, "BaseAction_" and the action's name.</summary>
        public string ActionName => "BaseAction_" + (name ?? GetType().Name);

        internal Reply Result;
        internal gPoint ResultPoint;
        internal string ResultText;
        internal bool Started, Ended;
        /// <summary>Keywords for this answer: "Word;alias;alias" entries; a typed alias answers Word.</summary>
        internal string[] Keywords;
        /// <summary>Typed numbers are answers (as text) rather than distances along the cursor direction.</summary>
        internal bool WantsNumber;
        /// <summary>Any typed text is the answer.</summary>
        internal bool WantsText;
        internal bool KeywordAnswer;
        /// <summary>The cursor moved since the document's wait loop last looked.</summary>
        internal bool Moved;

        public bool IsFinished => Result != Reply.None;
        /// <summary>Success for a point or a text; Enter too for an entity action that has a position (it ends there).</summary>
        public StatusCode Status => Result == Reply.Point || Result == Reply.Text || Result == Reply.Enter && this is ActionEntity && MouseLocation != null ? StatusCode.Success : StatusCode.Cancel;

        /// <summary>Runs the action (when not yet added) and waits for its answer.</summary>
        public StatusCode WaitToFinish()
        {
            vdDocument d = Document;
            if (d == null) return StatusCode.Cancel;
            d.RunAction(this);
            return Status;
        }

        /// <summary>Ends the action with its current position as the answer.</summary>
        public void FinishAction(BaseAction action)
        {
            if (action == null || action.IsFinished) return;
            gPoint p = action.MouseLocation ?? action.ResultPoint;
            if (p == null) { action.Result = Reply.Enter; return; }
            action.ResultPoint = new gPoint(p);
            action.Result = Reply.Point;
        }

        public void CancelAction() { if (!IsFinished) Result = Reply.Cancel; }

        /// <summary>Escape cancels; Enter answers Enter.</summary>
        public virtual void KeyDown(KeyEventArgs e)
        {
            if (e == null || IsFinished) return;
            if (e.KeyCode == Keys.Escape) Result = Reply.Cancel;
            else if (e.KeyCode == Keys.Return) Result = Reply.Enter;
        }

        /// <summary>A typed answer the action handles itself (true) before the common handling.</summary>
        public virtual bool Parse(string value, Matrix user2world, LUnits lunits, AUnits aunits) => false;
        public virtual void MouseUp(MouseEventArgs e) { }
        public virtual void Hide() { }
        protected virtual void OnMyPositionChanged(gPoint newPosition) { }
        /// <summary>Drawing of the action's rubber objects; rendering is inert here.</summary>
        protected virtual void PureDraw() { }
        public virtual vdFigure Entity => null;
        public virtual bool HideRubberLine => false;
        public virtual bool needUpdate => false;
        protected void DrawAxis() { }
        protected void DrawPick() { }
        protected void DrawEntity(vdFigure figure) { }

        internal void Draw() => PureDraw();

        /// <summary>The cursor moved to a user-coordinate point.</summary>
        internal void MoveTo(gPoint user, Point pixel)
        {
            GdiMousePos = pixel;
            Moved = true;
            SetPosition(user);
        }

        internal void SetPosition(gPoint user)
        {
            MouseLocation = new gPoint(user);
            OnMyPositionChanged(new gPoint(user));
        }

        /// <summary>A left click at a user-coordinate point.</summary>
        internal virtual void Click(gPoint user, Point pixel)
        {
            if (IsFinished) return;
            GdiMousePos = pixel;
            SetPosition(user);
            if (IsFinished) return;
            ResultPoint = new gPoint(user);
            Result = Reply.Point;
        }

        internal void Release(MouseEventArgs e) { if (!IsFinished) MouseUp(e); }

        /// <summary>A typed answer. Words that are no keyword (and numbers where no number is wanted) are refused: the action keeps waiting.</summary>
        internal virtual void Input(string s)
        {
            if (IsFinished) return;
            if (s == "\u001b") { Result = Reply.Cancel; return; }
            if (WantsText && s.Length > 0) { ResultText = s; Result = Reply.Text; return; }
            vdDocument d = Document;
            if (s != "" && Parse(s, d.User2WorldMatrix, d.lunits, d.aunits)) return;
            string word = MatchKeyword(s);
            if (word != null) { ResultText = word; KeywordAnswer = true; Result = Reply.Text; return; }
            if (s.Trim().Length == 0) { Result = Reply.Enter; return; }
            double num;
            if (WantsNumber && TryNumber(s, out num)) { ResultText = s.Trim(); Result = Reply.Text; return; }
            gPoint p = ParsePoint(s);
            if (p == null) return;
            SetPosition(p);
            if (IsFinished) return;
            ResultPoint = p;
            Result = Reply.Point;
        }

        string MatchKeyword(string s)
        {
            if (Keywords == null) return null;
            foreach (string k in Keywords)
            {
                if (k == null) continue;
                string[] parts = k.Split(';');
                foreach (string a in parts) if (a == s) return parts[0];
            }
            foreach (string k in Keywords)
            {
                if (k == null) continue;
                string[] parts = k.Split(';');
                if (s.Trim().Length > 0 && string.Equals(parts[0].Trim(), s.Trim(), StringComparison.OrdinalIgnoreCase)) return parts[0];
            }
            return null;
        }

        internal static bool TryNumber(string s, out double v) =>
            double.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out v);

        /// <summary>The reference point in user coordinates, or the document's last point.</summary>
        internal gPoint BaseUserPoint
        {
            get
            {
                vdDocument d = Document;
                if (ReferencePoint != null) return d.World2UserMatrix.Transform(ReferencePoint);
                return d.LastUserPoint;
            }
        }

        /// <summary>"x,y[,z]" absolute or "@dx,dy[,dz]" relative (user coordinates); with a reference point a lone number is a distance towards the cursor.</summary>
        internal gPoint ParsePoint(string s)
        {
            s = s.Trim();
            bool rel = s.StartsWith("@");
            if (rel) s = s.Substring(1);
            string[] parts = s.Split(',');
            gPoint basep = BaseUserPoint;
            if (parts.Length == 1)
            {
                double dist;
                if (rel && s.Length == 0) return basep == null ? null : new gPoint(basep);
                if (basep == null || !TryNumber(parts[0], out dist)) return null;
                double ang = 0.0;
                if (MouseLocation != null && MouseLocation.Distance2D(basep) > 1e-12) ang = basep.GetAngle(MouseLocation);
                return new gPoint(basep.x + dist * Math.Cos(ang), basep.y + dist * Math.Sin(ang), basep.z);
            }
            if (parts.Length > 3) return null;
            double[] v = new double[3];
            for (int i = 0; i < parts.Length; i++) if (!TryNumber(parts[i], out v[i])) return null;
            if (parts.Length == 2) v[2] = rel ? 0.0 : (basep != null ? basep.z : 0.0);
            if (rel)
            {
                gPoint b = basep ?? new gPoint();
                return new gPoint(b.x + v[0], b.y + v[1], b.z + v[2]);
            }
            return new gPoint(v[0], v[1], v[2]);
        }
    }

    /// <summary>Asks for one point; Value is the answer (user coordinates unless ValuePointCS is world).</summary>
    public class ActionGetPoint : BaseAction
    {
        public ActionGetPoint() { }
        public ActionGetPoint(gPoint reference, vdLayout layout) : base(reference, layout) { }
        public ValuePointCoordinateSystem ValuePointCS { get; set; }
        public gPoint Value
        {
            get
            {
                if (Result != Reply.Point || ResultPoint == null) return null;
                return ValuePointCS == ValuePointCoordinateSystem.world && Document != null ? Document.User2WorldMatrix.Transform(ResultPoint) : new gPoint(ResultPoint);
            }
        }
    }

    /// <summary>Moves the view: a base point and a second point; the view centre shifts by their difference.</summary>
    public class ActionPan : ActionGetPoint
    {
        public ActionPan() { }
        public ActionPan(gPoint reference, vdLayout layout) : base(reference, layout) { }
    }
}

namespace VectorDraw.Professional.Actions
{
    using VectorDraw.Actions;

    [Flags] public enum TouchGestureActions { None = 0, Pan = 1, Zoom = 2, Rotate = 4 }

    /// <summary>An action that shows an entity following the cursor; its answer is the last position.</summary>
    public class ActionEntity : BaseAction
    {
        public ActionEntity() { }
        public ActionEntity(gPoint reference, vdLayout layout) : base(reference, layout) { }
        public gPoint Value => Result == Reply.Point && ResultPoint != null ? new gPoint(ResultPoint) : null;
    }
}
