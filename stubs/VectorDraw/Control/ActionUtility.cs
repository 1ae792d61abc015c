// Stand-in for VectorDraw Professional (not the real library): the getUser* prompts, each waiting for a typed answer or a click, written from the program's calls.
using System;
using System.Globalization;
using VectorDraw.Actions;
using VectorDraw.Geometry;
using VectorDraw.Professional.Actions;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

namespace VectorDraw.Professional.ActionUtilities
{
    /// <summary>A prompt's action: a point (with a rubber line from its reference point), a number, a keyword, Enter or Escape.</summary>
    internal class UserAction : ActionGetPoint
    {
        public UserAction(string name, gPoint referenceWorld, vdLayout layout) : base(referenceWorld, layout) { this.name = name; }
    }

    /// <summary>Shows a dimension following the cursor; ActionDraw is raised for it on every move.</summary>
    public class ActionDimension : ActionEntity
    {
        readonly vdDimension dim;
        readonly Action<vdDimension, gPoint> follow;
        internal ActionDimension(vdDimension dimension, gPoint referenceWorld, vdLayout layout, Action<vdDimension, gPoint> follow) : base(referenceWorld, layout)
        {
            dim = dimension; this.follow = follow;
        }
        public override vdFigure Entity => dim;
        protected override void OnMyPositionChanged(gPoint newPosition)
        {
            follow?.Invoke(dim, Document.User2WorldMatrix.Transform(newPosition));
            Document.ActionControl?.RaiseActionDraw(this, false);
        }
    }

    /// <summary>
    /// The document's prompts. Points are in user coordinates (UCS). Keywords and the default answer
    /// (SetAcceptedStringValues) hold for the next prompt only; Enter gives the default, Escape null/Cancel.
    /// </summary>
    public class vdActionUtility
    {
        readonly vdDocument doc;
        string[] keywords;
        object defaultValue;
        internal vdActionUtility(vdDocument document) { doc = document; }

        /// <summary>Keywords ("Word;alias;alias") the next prompt accepts.</summary>
        public void SetAcceptedStringValues(string[] values) => SetAcceptedStringValues(values, null);
        /// <summary>Keywords the next prompt accepts and its answer for Enter.</summary>
        public void SetAcceptedStringValues(string[] values, object defaultValue)
        {
            keywords = values;
            this.defaultValue = defaultValue;
        }

        /// <summary>Runs one prompt action with the pending keywords; returns the action when it has answered.</summary>
        BaseAction Ask(BaseAction a, bool number, out object def)
        {
            a.Keywords = keywords != null && keywords.Length > 0 ? keywords : null;
            a.WantsNumber = number;
            def = defaultValue;
            keywords = null; defaultValue = null;
            doc.RunAction(a);
            return a;
        }

        UserAction NewAction(string name, gPoint referenceUser) =>
            new UserAction(name, referenceUser == null ? null : doc.User2WorldMatrix.Transform(referenceUser), doc.ActiveLayOut);

        static bool Number(object o, out double v)
        {
            v = 0;
            if (o is double d) { v = d; return true; }
            if (o is int i) { v = i; return true; }
            if (o is float f) { v = f; return true; }
            if (o is string s) return BaseAction.TryNumber(s, out v) || double.TryParse(s, NumberStyles.Float, CultureInfo.CurrentCulture, out v);
            return false;
        }

        /// <summary>A point: gPoint, a keyword (string), the default for Enter, or null.</summary>
        object AskPoint(string name, gPoint referenceUser)
        {
            object def;
            BaseAction a = Ask(NewAction(name, referenceUser), false, out def);
            switch (a.Result)
            {
                case BaseAction.Reply.Point: return new gPoint(a.ResultPoint);
                case BaseAction.Reply.Text: return a.ResultText;
                case BaseAction.Reply.Enter: return def;
                default: return null;
            }
        }

        public object getUserPoint() => AskPoint("ActionGetPoint", null);
        public StatusCode getUserPoint(out gPoint point)
        {
            object o = getUserPoint();
            point = o as gPoint;
            return point != null || o is string ? StatusCode.Success : StatusCode.Cancel;
        }

        /// <summary>A point with a rubber line from reference (user coordinates); "@dx,dy" and a lone distance refer to it.</summary>
        public object getUserRefPoint(gPoint reference) => AskPoint("ActionGetRefPoint", reference);
        public StatusCode getUserRefPoint(gPoint reference, out gPoint point)
        {
            object o = getUserRefPoint(reference);
            point = o as gPoint;
            return point != null || o is string ? StatusCode.Success : StatusCode.Cancel;
        }

        /// <summary>The second corner of a rectangle from first (user coordinates).</summary>
        public object getUserRect(gPoint first) => AskPoint("ActionGetRect", first);

        /// <summary>A rectangle in view coordinates from a first corner in view coordinates.</summary>
        public StatusCode getUserRectViewCS(gPoint firstView, out Box box)
        {
            box = null;
            gPoint firstUser = doc.World2UserMatrix.Transform(doc.View2WorldMatrix.Transform(firstView));
            gPoint second = AskPoint("ActionGetRectViewCS", firstUser) as gPoint;
            if (second == null) return StatusCode.Cancel;
            gPoint sv = doc.World2ViewMatrix.Transform(doc.User2WorldMatrix.Transform(second));
            box = new Box(new gPoint(firstView), sv);
            return StatusCode.Success;
        }

        /// <summary>A distance: typed, or between two points (from basePoint when given). A keyword gives the string, Enter the default, Escape null.</summary>
        public object getUserDist() => getUserDist(null);
        public object getUserDist(gPoint basePoint)
        {
            object def;
            BaseAction a = Ask(NewAction("ActionGetDistance", basePoint), true, out def);
            double v;
            switch (a.Result)
            {
                case BaseAction.Reply.Text:
                    if (!a.KeywordAnswer && BaseAction.TryNumber(a.ResultText, out v)) return v;
                    return a.ResultText;
                case BaseAction.Reply.Enter:
                    return Number(def, out v) ? (object)v : def;
                case BaseAction.Reply.Point:
                    gPoint p1 = a.ResultPoint;
                    if (basePoint != null) return basePoint.Distance3D(p1);
                    object second = AskPoint("ActionGetDistance", p1);
                    if (second is gPoint p2) return p1.Distance3D(p2);
                    if (second is string s && BaseAction.TryNumber(s, out v)) return v;
                    return second;
                default: return null;
            }
        }

        /// <summary>A typed number; Enter gives the default. Clicks are not numbers and are passed over.</summary>
        public StatusCode getUserDouble(out double value)
        {
            value = 0;
            while (true)
            {
                string[] k = keywords; object d = defaultValue;    // kept for the next round when a click is passed over
                object def;
                BaseAction a = Ask(NewAction("ActionGetDouble", null), true, out def);
                if (a.Result == BaseAction.Reply.Text && BaseAction.TryNumber(a.ResultText, out value)) return StatusCode.Success;
                if (a.Result == BaseAction.Reply.Text) return StatusCode.Error;
                if (a.Result == BaseAction.Reply.Enter) return Number(def, out value) ? StatusCode.Success : StatusCode.Cancel;
                if (a.Result == BaseAction.Reply.Cancel) return StatusCode.Cancel;
                keywords = k; defaultValue = d;
            }
        }

        public StatusCode getUserInt(out int value)
        {
            value = 0;
            double v;
            StatusCode s = getUserDouble(out v);
            if (s != StatusCode.Success) return s;
            value = (int)Math.Round(v);
            return StatusCode.Success;
        }

        /// <summary>Picks a figure with a click or a typed point; Success with a null figure when nothing is there.</summary>
        public StatusCode getUserEntity(out vdFigure figure, out gPoint point) => getUserEntity(out figure, out point, doc.LockLayerMethod);
        public StatusCode getUserEntity(out vdFigure figure, out gPoint point, vdDocument.LockLayerMethodEnum lockMethod)
        {
            figure = null; point = null;
            object o = AskPoint("ActionGetEntity", null);
            point = o as gPoint;
            if (point == null) return StatusCode.Cancel;
            double tol = doc.GlobalRenderProperties.PickSize * doc.PixelSize;
            figure = doc.PickEntity(doc.User2WorldMatrix.Transform(point), tol, (lockMethod & vdDocument.LockLayerMethodEnum.EnableGetObjects) != 0);
            return StatusCode.Success;
        }

        /// <summary>Runs an entity action: its point (user coordinates), a keyword (string), or null for Enter or Escape.</summary>
        public object getUserActionEntity(ActionEntity action)
        {
            object def;
            BaseAction a = Ask(action, false, out def);
            if (a.Result == BaseAction.Reply.Point) return new gPoint(a.ResultPoint);
            if (a.Result == BaseAction.Reply.Text) return a.ResultText;
            return null;
        }

        /// <summary>Interactive orbit: waits until Enter, Escape or a click; the view is left as it was.</summary>
        public void getUserDynamicRotEx(bool useCube)
        {
            object def;
            Ask(NewAction("ActionUserDynamicRot", null), false, out def);
        }

        /// <summary>Interactive walk: waits until Enter, Escape or a click; the view is left as it was.</summary>
        public void getUserWalkThrough(int mode)
        {
            object def;
            Ask(NewAction("ActionWalkThrough", null), false, out def);
        }

        /// <summary>A typed text (CmdText): any text is the answer; Enter gives the default or "", Escape null.</summary>
        internal string getUserString()
        {
            object def;
            UserAction a = NewAction("ActionGetString", null);
            a.WantsText = true;
            Ask(a, false, out def);
            if (a.Result == BaseAction.Reply.Text) return a.ResultText;
            if (a.Result == BaseAction.Reply.Enter) return def as string ?? "";
            return null;
        }
    }
}
