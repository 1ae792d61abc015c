// Stand-in for VectorDraw Professional (not the real library): the built-in commands, driven by the document's prompts, written from the program's calls.
using System;
using System.Collections.Generic;
using System.IO;
using VectorDraw.Actions;
using VectorDraw.Generics;
using VectorDraw.Geometry;
using VectorDraw.Professional.ActionUtilities;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Render;

namespace VectorDraw.Professional.CommandActions
{
    public enum FollowMode { Normal, None }

    /// <summary>The transform-a-selection action; ScaleModeFlag is how its scale is asked.</summary>
    public class ActionGetTranfromSelection : BaseAction
    {
        public enum ScaleModeFlag { NormalScale, NoScale, GetTranfromGetDistance, AsIsWithFormulaSupport }
    }

    /// <summary>
    /// The built-in commands. Points are in user coordinates (UCS); a null argument is asked for with a
    /// prompt (a typed answer or a click, see vdActionUtility). Commands that draw add their figures to the
    /// active layout; those that edit change the given selection.
    /// </summary>
    public class vdCommandAction
    {
        readonly vdDocument d;
        internal vdCommandAction(vdDocument document) { d = document; }

        int running;
        /// <summary>How many commands or prompts are waiting for input.</summary>
        public int OpenLoops => Math.Max(running, d.ActiveLayOut.Actions.Count);

        vdActionUtility U => d.ActionUtility;
        static string Tr(string text) => GlobalizedDictionary.Dictionary != null ? GlobalizedDictionary.Dictionary[text] : text;
        gPoint W(gPoint user) => d.User2WorldMatrix.Transform(user);

        /// <summary>Runs a command body: counts the open loop and at the end clears the prompt, or shows again the one that was waiting when it ran inside another.</summary>
        T Run<T>(Func<T> body)
        {
            string waiting = d.PromptText;
            running++;
            try { return body(); }
            finally { running--; d.Prompt(OpenLoops > 0 ? waiting : null); }
        }
        void Run(Action body) => Run(() => { body(); return 0; });

        gPoint AskPoint(string prompt, gPoint reference = null, string[] keywords = null)
        {
            d.Prompt(Tr(prompt));
            if (keywords != null) U.SetAcceptedStringValues(keywords, null);
            return (reference == null ? U.getUserPoint() : U.getUserRefPoint(reference)) as gPoint;
        }
        object AskPointOrWord(string prompt, gPoint reference, string[] keywords)
        {
            d.Prompt(Tr(prompt));
            U.SetAcceptedStringValues(keywords, null);
            return reference == null ? U.getUserPoint() : U.getUserRefPoint(reference);
        }
        /// <summary>A number typed, or a distance from reference to a given point; Enter gives def (null: cancel).</summary>
        double? AskDistance(string prompt, gPoint reference, double? def = null)
        {
            d.Prompt(Tr(prompt));
            if (def.HasValue) U.SetAcceptedStringValues(null, def.Value);
            object o = U.getUserDist(reference);
            return o is double v ? v : (double?)null;
        }
        /// <summary>An angle in degrees typed, or the direction from reference to a given point (radians); Enter gives def.</summary>
        double? AskAngle(string prompt, gPoint reference, double? defRadians = null)
        {
            d.Prompt(Tr(prompt));
            U.SetAcceptedStringValues(null, null);
            object o = AskAngleAnswer(reference);
            if (o is gPoint p) return reference.GetAngle(p);
            if (o is string s && BaseAction.TryNumber(s, out double deg)) return Globals.DegreesToRadians(deg);
            if (o == null) return null;
            return defRadians;
        }
        object AskAngleAnswer(gPoint reference)
        {
            var a = new UserAction("ActionGetAngle", W(reference), d.ActiveLayOut) { WantsNumber = true };
            d.RunAction(a);
            switch (a.Result)
            {
                case BaseAction.Reply.Point: return new gPoint(a.ResultPoint);
                case BaseAction.Reply.Text: return a.ResultText;
                case BaseAction.Reply.Enter: return "";
                default: return null;
            }
        }

        /// <summary>Adds a new figure to the active layout with the document's defaults.</summary>
        internal void Add(vdFigure f)
        {
            f.SetUnRegisterDocument(d);
            f.setDocumentDefaults();
            d.AddFigure(f);
        }

        /// <summary>The figures to edit: the given selection, or figures picked one by one until Enter.</summary>
        List<vdFigure> Figures(vdSelection sel)
        {
            var list = new List<vdFigure>();
            if (sel != null) foreach (vdFigure f in sel) if (f != null && !f.Deleted) list.Add(f);
            if (list.Count > 0 || sel == null) return list;
            while (true)
            {
                d.Prompt(Tr("Select objects:"));
                vdFigure f; gPoint p;
                if (U.getUserEntity(out f, out p) != StatusCode.Success) break;
                if (f != null && !list.Contains(f)) { list.Add(f); sel.AddItem(f); }
            }
            return list;
        }

        /// <summary>A transform given in user coordinates as a world transform.</summary>
        Matrix InWorld(Matrix user) => d.User2WorldMatrix * user * d.World2UserMatrix;
        static void Apply(IEnumerable<vdFigure> figures, Matrix world)
        {
            foreach (vdFigure f in figures) { f.Transformby(world); f.Update(); }
        }
        static Matrix Move(gPoint from, gPoint to) { var m = new Matrix(); m.TranslateMatrix(to.x - from.x, to.y - from.y, to.z - from.z); return m; }
        static Matrix Rotate(gPoint at, double angle) { var m = new Matrix(); m.TranslateMatrix(-at.x, -at.y, -at.z); m.RotateZMatrix(angle); m.TranslateMatrix(at.x, at.y, at.z); return m; }
        static Matrix Scale(gPoint at, double k) { var m = new Matrix(); m.TranslateMatrix(-at.x, -at.y, -at.z); m.ScaleMatrix(k, k, k); m.TranslateMatrix(at.x, at.y, at.z); return m; }

        // ---- drawing ----

        /// <summary>Lines from point to point until Enter or Escape.</summary>
        public void CmdLine() => Run(() =>
        {
            gPoint p = AskPoint("Start point:");
            while (p != null)
            {
                gPoint q = AskPoint("Next point:", p);
                if (q == null) break;
                Add(new vdLine(W(p), W(q)));
                p = q;
            }
        });

        /// <summary>A polyline through the given points; "C" (Close) closes it, Enter ends.</summary>
        public void CmdPolyLine() => CmdPolyLine(null);
        public void CmdPolyLine(object points) => Run(() =>
        {
            var verts = new Vertexes();
            bool closed = false;
            if (points is IEnumerable<gPoint> given) foreach (gPoint g in given) verts.Add(new Vertex(W(g)));
            else
            {
                gPoint last = AskPoint("Start point:");
                if (last != null) verts.Add(new Vertex(W(last)));
                while (last != null)
                {
                    object o = AskPointOrWord("Next point or Close:", last, verts.Count > 2 ? new[] { "Close;C;c" } : null);
                    if (o is string) { closed = true; break; }
                    last = o as gPoint;
                    if (last != null) verts.Add(new Vertex(W(last)));
                }
            }
            if (verts.Count < 2) return;
            var pl = new vdPolyline(d) { VertexList = verts };
            if (closed) pl.Flag = VdConstPlineFlag.PlFlagCLOSE;
            Add(pl);
        });

        /// <summary>Centre and radius; "2P": two ends of a diameter; "3P": three points on the circle.</summary>
        public void CmdCircle() => CmdCircle(null);
        public void CmdCircle(string mode) => Run(() =>
        {
            string m = (mode ?? "").ToUpperInvariant();
            gPoint c; double r;
            if (m == "2P")
            {
                gPoint a = AskPoint("First end of diameter:"); if (a == null) return;
                gPoint b = AskPoint("Second end of diameter:", a); if (b == null) return;
                c = gPoint.MidPoint(a, b); r = a.Distance3D(b) / 2;
            }
            else if (m == "3P")
            {
                gPoint a = AskPoint("First point:"); if (a == null) return;
                gPoint b = AskPoint("Second point:", a); if (b == null) return;
                gPoint e = AskPoint("Third point:", b); if (e == null) return;
                if (!Circle3P(a, b, e, out c, out r)) return;
            }
            else
            {
                c = AskPoint("Center point:"); if (c == null) return;
                double? rr = AskDistance("Radius:", c); if (!rr.HasValue || rr.Value <= 0) return;
                r = rr.Value;
            }
            Add(new vdCircle { Center = W(c), Radius = r });
        });

        static bool Circle3P(gPoint a, gPoint b, gPoint c, out gPoint center, out double r)
        {
            center = null; r = 0;
            double d = 2 * (a.x * (b.y - c.y) + b.x * (c.y - a.y) + c.x * (a.y - b.y));
            if (Math.Abs(d) < 1e-12) return false;
            double a2 = a.x * a.x + a.y * a.y, b2 = b.x * b.x + b.y * b.y, c2 = c.x * c.x + c.y * c.y;
            center = new gPoint((a2 * (b.y - c.y) + b2 * (c.y - a.y) + c2 * (a.y - b.y)) / d, (a2 * (c.x - b.x) + b2 * (a.x - c.x) + c2 * (b.x - a.x)) / d, a.z);
            r = center.Distance2D(a);
            return true;
        }

        /// <summary>Centre, start point and end point (counter-clockwise); "3P": start, a point on the arc, end.</summary>
        public void CmdArc() => CmdArc(null);
        public void CmdArc(string mode) => Run(() =>
        {
            gPoint c; double r, sa, ea;
            if ((mode ?? "").ToUpperInvariant() == "3P")
            {
                gPoint a = AskPoint("Start point:"); if (a == null) return;
                gPoint b = AskPoint("Second point:", a); if (b == null) return;
                gPoint e = AskPoint("End point:", b); if (e == null) return;
                if (!Circle3P(a, b, e, out c, out r)) return;
                sa = c.GetAngle(a); ea = c.GetAngle(e);
                double sb = c.GetAngle(b);
                // Counter-clockwise from start to end must pass the second point; else the arc runs the other way.
                if (Sweep(sa, sb) > Sweep(sa, ea)) { double t = sa; sa = ea; ea = t; }
            }
            else
            {
                c = AskPoint("Center point:"); if (c == null) return;
                gPoint a = AskPoint("Start point:", c); if (a == null) return;
                gPoint e = AskPoint("End point:", c); if (e == null) return;
                r = c.Distance2D(a); sa = c.GetAngle(a); ea = c.GetAngle(e);
            }
            if (r <= 0) return;
            Add(new vdArc { Center = W(c), Radius = r, StartAngle = sa, EndAngle = ea });
        });
        static double Sweep(double from, double to) { double s = to - from; while (s < 0) s += 2 * Math.PI; return s; }

        /// <summary>Centre, end of the major axis, length of the minor half axis.</summary>
        public void CmdEllipse() => Run(() =>
        {
            gPoint c = AskPoint("Center point:"); if (c == null) return;
            gPoint a = AskPoint("Axis end point:", c); if (a == null) return;
            double? b = AskDistance("Other axis distance:", c); if (!b.HasValue || b.Value <= 0) return;
            double major = c.Distance2D(a);
            if (major <= 0) return;
            var el = new vdEllipse { Center = W(c), MajorLength = Math.Max(major, b.Value), MinorLength = Math.Min(major, b.Value), MajorAngle = c.GetAngle(a) + (b.Value > major ? Math.PI / 2 : 0) };
            Add(el);
        });

        /// <summary>Two opposite corners.</summary>
        public void CmdRect() => Run(() =>
        {
            gPoint a = AskPoint("First corner:"); if (a == null) return;
            gPoint b = AskPoint("Other corner:", a); if (b == null) return;
            var box = new Box(a, b);
            if (box.Width <= 0 || box.Height <= 0) return;
            Add(new vdRect { InsertionPoint = W(box.Min), Width = box.Width, Height = box.Height });
        });

        /// <summary>One point; true when one was added (the program repeats it until false).</summary>
        public bool CmdPoint() => Run(() =>
        {
            gPoint p = AskPoint("Point:");
            if (p == null) return false;
            Add(new vdPoint { InsertionPoint = W(p) });
            return true;
        });

        /// <summary>Construction lines through a point, towards given points, until Enter.</summary>
        public void CmdXLine() => CmdXLine(null);
        public void CmdXLine(object basePoint) => Run(() => { InfinityLines(basePoint as gPoint, vdInfinityLine.InfinityTypes.XLine); });
        /// <summary>Rays from a point; true when at least one was added.</summary>
        public bool CmdRay() => Run(() => InfinityLines(null, vdInfinityLine.InfinityTypes.Ray) > 0);
        int InfinityLines(gPoint basePoint, vdInfinityLine.InfinityTypes type)
        {
            gPoint b = basePoint ?? AskPoint("Base point:");
            int n = 0;
            while (b != null)
            {
                gPoint t = AskPoint("Through point:", b);
                if (t == null || t.AreEqual(b)) break;
                gPoint bw = W(b), tw = W(t);
                var dir = new Vector(tw.x - bw.x, tw.y - bw.y, tw.z - bw.z);
                dir.Normalize();
                Add(new vdInfinityLine { BasePoint = bw, Direction = dir, InfinityType = type });
                n++;
            }
            return n;
        }

        /// <summary>A one-line text: insertion point, then the text (typed); height from the active text style.</summary>
        public void CmdText(object text, object insertion, double rotation) => Run(() =>
        {
            gPoint p = insertion as gPoint ?? AskPoint("Text insertion point:");
            if (p == null) return;
            string s = text as string;
            if (s == null) { d.Prompt(Tr("Text:")); s = U.getUserString(); }
            if (string.IsNullOrEmpty(s)) return;
            var t = new vdText { TextString = s, InsertionPoint = W(p), Rotation = rotation };
            t.SetUnRegisterDocument(d); t.setDocumentDefaults();
            t.InsertionPoint = W(p); t.Rotation = rotation;
            d.AddFigure(t);
        });

        /// <summary>A multi-line text at a point (asked when null), the text typed ("\P" or "|" start new lines).</summary>
        public void CmdMText(object text, double rotation, object insertion) => CmdMText(text, rotation, insertion, 0, 0, 0);
        public void CmdMText(object text, double rotation, gPoint insertion, double height, int width, int lines) => CmdMText(text, rotation, (object)insertion, height, width, lines);
        void CmdMText(object text, double rotation, object insertion, double height, int width, int lines) => Run(() =>
        {
            gPoint p = insertion as gPoint ?? AskPoint("Text insertion point:");
            if (p == null) return;
            string s = text as string;
            if (s == null) { d.Prompt(Tr("Text:")); s = U.getUserString(); }
            if (string.IsNullOrEmpty(s)) return;
            var t = new vdMText();
            t.SetUnRegisterDocument(d); t.setDocumentDefaults();
            t.TextString = s.Replace("|", "\\P"); t.InsertionPoint = W(p); t.Rotation = rotation;
            if (height > 0) t.Height = height;
            d.AddFigure(t);
        });

        /// <summary>Replaces a text's string with a typed one (Enter keeps it).</summary>
        public void CmdEditTxT(vdFigure figure) => Run(() =>
        {
            if (!(figure is vdText) && !(figure is vdMText)) return;
            d.Prompt(Tr("Text:"));
            U.SetAcceptedStringValues(null, figure.TextString);
            string s = U.getUserString();
            if (s != null && s != figure.TextString) { figure.TextString = s; figure.Update(); }
        });

        // ---- blocks, images, references ----

        vdBlock FindBlock(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            vdBlock b = d.Blocks.FindName(name);
            if (b == null && File.Exists(name)) b = d.Blocks.AddFromFile(name, true);
            return b;
        }

        bool Insert(vdBlock block, gPoint at, double xs, double ys, double zs, double rot)
        {
            if (block == null || at == null) return false;
            var ins = new vdInsert();
            ins.SetUnRegisterDocument(d); ins.setDocumentDefaults();
            ins.Block = block; ins.InsertionPoint = W(at); ins.Xscale = xs; ins.Yscale = ys; ins.Zscale = zs; ins.Rotation = rot;
            d.AddFigure(ins);
            return true;
        }

        /// <summary>Inserts a block: insertion point, scale (Enter: 1) and rotation in degrees (Enter: 0) are asked.</summary>
        public bool CmdInsert(string blockName) => CmdInsert(blockName, null, FollowMode.Normal, null, null, null, null, null);
        /// <summary>Inserts a block at a point (asked when null) with the given scales and rotation (radians).</summary>
        public bool CmdInsert(string blockName, object insertion, double xscale, double yscale, double rotation) =>
            CmdInsert(blockName, insertion, FollowMode.Normal, null, xscale, yscale, 1.0, rotation);
        /// <summary>Inserts a block; each null value is asked for (point, scale, rotation in degrees).</summary>
        public bool CmdInsert(object blockName, object insertion, FollowMode follow, object attributes, object xscale, object yscale, object zscale, object rotation) => Run(() =>
        {
            vdBlock b = FindBlock(blockName as string);
            if (b == null) return false;
            gPoint p = insertion as gPoint ?? AskPoint("Insertion point:");
            if (p == null) return false;
            double xs, ys, zs, rot;
            if (xscale == null && yscale == null)
            {
                d.Prompt(Tr("Scale factor:"));
                U.SetAcceptedStringValues(null, 1.0);
                if (U.getUserDouble(out xs) != StatusCode.Success) return false;
                ys = zs = xs;
            }
            else { xs = Num(xscale, 1); ys = Num(yscale, xs); zs = Num(zscale, 1); }
            if (rotation == null)
            {
                d.Prompt(Tr("Rotation angle:"));
                U.SetAcceptedStringValues(null, 0.0);
                if (U.getUserDouble(out rot) != StatusCode.Success) return false;
                rot = Globals.DegreesToRadians(rot);
            }
            else rot = Num(rotation, 0);
            return Insert(b, p, xs, ys, zs, rot);
        });
        static double Num(object o, double def) => o is double v ? v : o is int i ? i : o is float f ? f : o is string s && BaseAction.TryNumber(s, out double x) ? x : def;

        /// <summary>An image: the file (typed when empty), then the insertion point; true when added.</summary>
        public bool CmdImage(string fileName) => Run(() =>
        {
            string file = fileName;
            if (string.IsNullOrEmpty(file)) { d.Prompt(Tr("Image file:")); file = U.getUserString(); }
            if (string.IsNullOrEmpty(file) || !File.Exists(file)) return false;
            System.Drawing.Size size;
            try { using (var img = System.Drawing.Image.FromFile(file)) size = img.Size; } catch (Exception) { return false; }
            gPoint p = AskPoint("Insertion point:");
            if (p == null) return false;
            string name = Path.GetFileNameWithoutExtension(file);
            vdImageDef def = d.Images.FindName(name) ?? d.Images.Add(name);
            def.FileName = file;
            var im = new vdImage();
            im.SetUnRegisterDocument(d); im.setDocumentDefaults();
            im.ImageDefinition = def; im.InsertionPoint = W(p);
            im.Width = size.Width; im.Height = size.Height;
            d.AddFigure(im);
            return true;
        });

        /// <summary>PDF pages can't be read here: false.</summary>
        public bool cmdAttachAllPDFPages(string fileName, gPoint insertion, double scale, bool a, bool b, string pages) => false;

        /// <summary>External references: "B" binds (the drawing's figures become a normal block), "D" detaches (the block is deleted).</summary>
        public bool CmdXref(string mode, string fileName, object insertion, object scale, object rotation, int flags) => Run(() =>
        {
            vdBlock blk = null;
            foreach (vdBlock b in d.Blocks)
                if (b.IsXref && string.Equals(Path.GetFullPath(b.ExternalReferencePath ?? "x"), Path.GetFullPath(fileName ?? "y"), StringComparison.OrdinalIgnoreCase)) { blk = b; break; }
            if (blk == null)
                foreach (vdBlock b in d.Blocks)
                    if (b.IsXref && string.Equals(Path.GetFileName(b.ExternalReferencePath), Path.GetFileName(fileName ?? ""), StringComparison.OrdinalIgnoreCase)) { blk = b; break; }
            if (blk == null) return false;
            string m = (mode ?? "").ToUpperInvariant();
            if (m == "D") { blk.Deleted = true; return true; }
            if (m == "B")
            {
                vdDocument x = blk.ExternalReference;
                if (x == null) return false;
                var ents = new vdEntities();
                foreach (vdFigure f in x.Model.Entities) if (!f.Deleted) ents.Add(f);
                vdClipboard.Copy(ents);
                vdEntities copies = vdClipboard.Paste(d);
                blk.ExternalReferencePath = null;
                blk.ExternalReference = null;
                blk.Entities.RemoveAll();
                foreach (vdFigure f in copies) blk.Entities.AddItem(f);
                return true;
            }
            return false;
        });

        // ---- editing ----

        /// <summary>Base point and destination.</summary>
        public void CmdMove(vdSelection selection) => Run(() =>
        {
            var figs = Figures(selection); if (figs.Count == 0) return;
            gPoint a = AskPoint("Base point:"); if (a == null) return;
            gPoint b = AskPoint("Second point:", a); if (b == null) return;
            Apply(figs, InWorld(Move(a, b)));
        });
        public void CmdMove(vdSelection selection, gPoint from, gPoint to) => Run(() =>
        {
            var figs = Figures(selection);
            gPoint a = from ?? AskPoint("Base point:"); if (a == null) return;
            gPoint b = to ?? AskPoint("Second point:", a); if (b == null) return;
            Apply(figs, InWorld(Move(a, b)));
        });

        /// <summary>One copy moved from the base point to a destination; true when one was made.</summary>
        public bool CmdCopy(vdSelection selection, gPoint basePoint) => Run(() =>
        {
            var figs = Figures(selection); if (figs.Count == 0) return false;
            gPoint a = basePoint ?? AskPoint("Base point:"); if (a == null) return false;
            gPoint b = AskPoint("Second point:", a); if (b == null) return false;
            Matrix m = InWorld(Move(a, b));
            foreach (vdFigure f in figs)
            {
                var c = (vdFigure)f.Clone(d);
                c.Transformby(m);
                d.AddFigure(c);
            }
            return true;
        });

        /// <summary>Base point, then the angle (degrees typed, or towards a point).</summary>
        public void CmdRotate(vdSelection selection) => Run(() =>
        {
            var figs = Figures(selection); if (figs.Count == 0) return;
            gPoint a = AskPoint("Base point:"); if (a == null) return;
            double? ang = AskAngle("Rotation angle:", a); if (!ang.HasValue) return;
            Apply(figs, InWorld(Rotate(a, ang.Value)));
        });
        /// <summary>Rotates about a point (user coordinates) by an angle in radians.</summary>
        public void CmdRotate(vdSelection selection, gPoint origin, double angle) => Run(() =>
        {
            var figs = Figures(selection);
            Apply(figs, InWorld(Rotate(origin ?? new gPoint(), angle)));
        });

        /// <summary>The scale factor is asked (typed, or the distance to a point); true when scaled.</summary>
        public bool CmdScale(vdSelection selection, gPoint basePoint) => Run(() =>
        {
            var figs = Figures(selection); if (figs.Count == 0) return false;
            gPoint a = basePoint ?? AskPoint("Base point:"); if (a == null) return false;
            double? k = AskDistance("Scale factor:", a);
            if (!k.HasValue || k.Value <= 0) return false;
            Apply(figs, InWorld(Scale(a, k.Value)));
            return true;
        });
        public void CmdScale(vdSelection selection, gPoint basePoint, double factor) => CmdScale(selection, basePoint, factor, false);
        public void CmdScale(vdSelection selection, gPoint basePoint, double factor, bool scaleTexts) => Run(() =>
        {
            if (factor <= 0) return;
            var figs = Figures(selection);
            Apply(figs, InWorld(Scale(basePoint ?? new gPoint(), factor)));
        });

        /// <summary>Mirrors about the line p1-p2 (asked when null); copy "YES" keeps the originals and adds mirrored copies, "NO" mirrors them.</summary>
        public void CmdMirror(vdSelection selection, object p1, object p2, string copy) => Run(() =>
        {
            var figs = Figures(selection); if (figs.Count == 0) return;
            gPoint a = p1 as gPoint ?? AskPoint("First point of mirror line:"); if (a == null) return;
            gPoint b = p2 as gPoint ?? AskPoint("Second point of mirror line:", a); if (b == null || a.Distance2D(b) <= 0) return;
            double ang = a.GetAngle(b);
            var m = new Matrix();
            m.TranslateMatrix(-a.x, -a.y, 0); m.RotateZMatrix(-ang); m.ScaleMatrix(1, -1, 1); m.RotateZMatrix(ang); m.TranslateMatrix(a.x, a.y, 0);
            Matrix w = InWorld(m);
            bool keep = string.Equals(copy, "YES", StringComparison.OrdinalIgnoreCase) || string.Equals(copy, "Y", StringComparison.OrdinalIgnoreCase);
            foreach (vdFigure f in figs)
            {
                vdFigure t = f;
                if (keep) { t = (vdFigure)f.Clone(d); d.AddFigure(t); }
                t.Transformby(w); t.Update();
            }
        });

        /// <summary>Marks the figures deleted.</summary>
        public void CmdErase(vdSelection selection) => Run(() =>
        {
            foreach (vdFigure f in Figures(selection)) { f.Deleted = true; f.Update(); }
        });

        /// <summary>Replaces each figure that can be exploded by its parts (added to the same list).</summary>
        public void CmdExplode(vdSelection selection) => Run(() =>
        {
            foreach (vdFigure f in Figures(selection))
            {
                vdEntities parts = f.Explode();
                if (parts == null || parts.Count == 0) continue;
                vdEntities owner = (f.Owner as vdLayout)?.Entities ?? (f.Owner as vdBlock)?.Entities ?? d.ActiveLayOut.Entities;
                foreach (vdFigure p in parts)
                {
                    p.SetUnRegisterDocument(d);
                    d.AddFigure(p, owner);
                }
                f.Deleted = true;
                f.Update();
            }
        });

        /// <summary>Copies the figure to the in-process clipboard; the system clipboard gets a VDML marker.</summary>
        public void CmdClipCopy(vdFigure figure, gPoint basePoint)
        {
            var e = new vdEntities();
            if (figure != null) e.Add(figure);
            ClipCopy(e);
        }
        public void CmdClipCopy(vdSelection selection, gPoint basePoint) { var e = new vdEntities(); if (selection != null) foreach (vdFigure f in selection) e.Add(f); ClipCopy(e); }
        static void ClipCopy(vdEntities e)
        {
            vdClipboard.Copy(e);
            System.Windows.Forms.Clipboard.SetData(vdDocument.ClipboardVDMLFormat, "VDML");
        }
        /// <summary>Pastes the clipboard's figures as one insert, at basePoint (user coordinates), of a new block that holds them; returns the insert.</summary>
        public vdEntities CmdClipPaste(gPoint basePoint) => Run(() =>
        {
            string name;
            int n = 0;
            do name = "CLIPBOARD" + ++n; while (d.Blocks.FindName(name) != null);
            var block = new vdBlock(d, name);
            foreach (vdFigure f in vdClipboard.Paste(d)) block.Entities.AddItem(f);
            d.Blocks.AddItem(block);
            var ins = new vdInsert();
            ins.SetUnRegisterDocument(d); ins.setDocumentDefaults();
            ins.Block = block; ins.InsertionPoint = basePoint == null ? new gPoint() : W(basePoint);
            d.AddFigure(ins);
            var items = new vdEntities();
            items.Add(ins);
            return items;
        });

        /// <summary>Cuts a polyface with a plane (world) and keeps the part behind the normal; false when nothing is left.</summary>
        public bool CmdSlice(vdPolyface polyface, gPoint origin, gPoint normal, bool cap)
        {
            if (polyface == null || origin == null || normal == null) return false;
            gPoints v = polyface.VertexList;
            Int32Array faces = polyface.FaceList;
            var nv = new gPoints();
            var nf = new Int32Array();
            Func<gPoint, double> side = p => (p.x - origin.x) * normal.x + (p.y - origin.y) * normal.y + (p.z - origin.z) * normal.z;
            for (int i = 0; i + 4 < faces.Count; i += 5)
            {
                var poly = new List<gPoint>();
                for (int k = 0; k < 4; k++)
                {
                    int idx = Math.Abs(faces[i + k]) - 1;
                    if (idx < 0 || idx >= v.Count) continue;
                    gPoint p = v[idx];
                    if (poly.Count == 0 || !ReferenceEquals(poly[poly.Count - 1], p) && !(k == 3 && ReferenceEquals(poly[0], p))) poly.Add(p);
                }
                if (poly.Count < 3) continue;
                var kept = new List<gPoint>();
                for (int k = 0; k < poly.Count; k++)
                {
                    gPoint a = poly[k], b = poly[(k + 1) % poly.Count];
                    double sa = side(a), sb = side(b);
                    if (sa <= 0) kept.Add(a);
                    if (sa < 0 && sb > 0 || sa > 0 && sb < 0)
                    {
                        double t = sa / (sa - sb);
                        kept.Add(new gPoint(a.x + t * (b.x - a.x), a.y + t * (b.y - a.y), a.z + t * (b.z - a.z)));
                    }
                }
                if (kept.Count < 3) continue;
                int color = faces[i + 4];
                for (int k = 1; k + 1 < kept.Count; k++)
                {
                    int b0 = nv.Count;
                    nv.Add(new gPoint(kept[0])); nv.Add(new gPoint(kept[k])); nv.Add(new gPoint(kept[k + 1]));
                    nf.Add(b0 + 1); nf.Add(b0 + 2); nf.Add(b0 + 3); nf.Add(b0 + 3); nf.Add(color);
                }
            }
            polyface.VertexList = nv;
            polyface.FaceList = nf;
            polyface.Update();
            return nf.Count > 0;
        }

        /// <summary>Points until Enter: the area of the polygon they bound and the length of the path; false when fewer than two.</summary>
        public bool CmdArea(string mode, object figure, out double area, out double length)
        {
            double a = 0, l = 0;
            bool any = Run(() =>
            {
                var pts = new List<gPoint>();
                gPoint p = AskPoint("First point:");
                while (p != null)
                {
                    pts.Add(p);
                    p = AskPoint("Next point:", p);
                }
                if (pts.Count < 2) return false;
                for (int i = 0; i < pts.Count; i++)
                {
                    gPoint u = pts[i], w = pts[(i + 1) % pts.Count];
                    a += u.x * w.y - w.x * u.y;
                    if (i + 1 < pts.Count) l += u.Distance3D(w);
                }
                a /= 2;
                return true;
            });
            area = a; length = l;
            return any;
        }

        // ---- dimensions ----

        /// <summary>Two points and the dimension line's position; rotation in radians (auto: horizontal or vertical by the position).</summary>
        vdDimension Dimension(VdConstDimType type, gPoint p1, gPoint p2, double? rotation)
        {
            gPoint a = p1 ?? AskPoint("First extension line origin:"); if (a == null) return null;
            gPoint b = p2 ?? AskPoint("Second extension line origin:", a); if (b == null) return null;
            var dim = new vdDimension();
            dim.SetUnRegisterDocument(d); dim.setDocumentDefaults();
            dim.dimType = type; dim.DefPoint1 = W(a); dim.DefPoint2 = W(b);
            Action<vdDimension, gPoint> follow = (x, pos) =>
            {
                x.LinePosition = new gPoint(pos);
                if (type == VdConstDimType.dim_Aligned) x.Rotation = x.DefPoint1.GetAngle(x.DefPoint2);
                else if (rotation.HasValue) x.Rotation = rotation.Value;
                else
                {
                    // Automatic: a position beside the points' box gives a vertical dimension, else horizontal.
                    double minx = Math.Min(x.DefPoint1.x, x.DefPoint2.x), maxx = Math.Max(x.DefPoint1.x, x.DefPoint2.x);
                    double miny = Math.Min(x.DefPoint1.y, x.DefPoint2.y), maxy = Math.Max(x.DefPoint1.y, x.DefPoint2.y);
                    x.Rotation = (pos.x < minx || pos.x > maxx) && pos.y >= miny && pos.y <= maxy ? Math.PI / 2 : 0.0;
                }
            };
            var act = new ActionDimension(dim, W(b), d.ActiveLayOut, follow);
            d.Prompt(Tr("Dimension line location:"));
            object o = U.getUserActionEntity(act);
            if (!(o is gPoint pos0)) return null;
            follow(dim, W(pos0));
            d.AddFigure(dim);
            return dim;
        }

        public void CmdDim(VdConstDimType type, object p1, object p2, double rotation) => Run(() => { Dimension(type, p1 as gPoint, p2 as gPoint, rotation); });
        /// <summary>A rotated dimension that is horizontal or vertical by where its line is placed.</summary>
        public void CmdDimAR(object p1) => Run(() => { Dimension(VdConstDimType.dim_Rotated, p1 as gPoint, null, null); });
        public static void DimAligned(vdDocument document) => document.CommandAction.Run(() => { document.CommandAction.Dimension(VdConstDimType.dim_Aligned, null, null, null); });
        public static void DimRotatedAuto(vdDocument document) => document.CommandAction.CmdDimAR(null);
        public static void DimRotatedHor(vdDocument document) => document.CommandAction.CmdDim(VdConstDimType.dim_Rotated, null, null, 0.0);
        public static void DimRotatedVer(vdDocument document) => document.CommandAction.CmdDim(VdConstDimType.dim_Rotated, null, null, Math.PI / 2);
        public static void DimRadial(vdDocument document) => document.CommandAction.CircleDim(VdConstDimType.dim_Radial);
        public static void DimDiameter(vdDocument document) => document.CommandAction.CircleDim(VdConstDimType.dim_Diameter);
        /// <summary>Angle: vertex, two points on the legs, then the arc's position.</summary>
        public static void DimAngular(vdDocument document) => document.CommandAction.Run(() =>
        {
            vdCommandAction c = document.CommandAction;
            gPoint v = c.AskPoint("Angle vertex:"); if (v == null) return;
            gPoint a = c.AskPoint("First angle endpoint:", v); if (a == null) return;
            gPoint b = c.AskPoint("Second angle endpoint:", v); if (b == null) return;
            gPoint pos = c.AskPoint("Dimension arc line location:", v); if (pos == null) return;
            var dim = new vdDimension();
            dim.SetUnRegisterDocument(document); dim.setDocumentDefaults();
            dim.dimType = VdConstDimType.dimAngular3P;
            dim.DefPoint1 = c.W(a); dim.DefPoint2 = c.W(b); dim.DefPoint3 = c.W(v); dim.LinePosition = c.W(pos);
            document.AddFigure(dim);
        });
        void CircleDim(VdConstDimType type) => Run(() =>
        {
            d.Prompt(Tr("Select arc or circle:"));
            vdFigure f; gPoint p;
            if (U.getUserEntity(out f, out p) != StatusCode.Success) return;
            var c = f as vdCircle; if (c == null) return;
            gPoint pos = AskPoint("Dimension line location:"); if (pos == null) return;
            gPoint pw = W(pos);
            double ang = c.Center.GetAngle(pw);
            gPoint on = new gPoint(c.Center.x + c.Radius * Math.Cos(ang), c.Center.y + c.Radius * Math.Sin(ang), c.Center.z);
            var dim = new vdDimension();
            dim.SetUnRegisterDocument(d); dim.setDocumentDefaults();
            dim.dimType = type;
            dim.DefPoint1 = type == VdConstDimType.dim_Diameter ? new gPoint(2 * c.Center.x - on.x, 2 * c.Center.y - on.y, on.z) : new gPoint(c.Center);
            dim.DefPoint2 = on; dim.LinePosition = pw;
            d.AddFigure(dim);
        });

        // ---- edits; trim, extend, fillet, break and stretch are plain here: they take their input and leave the drawing unchanged ----

        /// <summary>Trim: asks for the figures to trim until Enter; the drawing is left unchanged (not done by this stand-in).</summary>
        public void CmdTrim(vdSelection edges, object figures, bool projection) => PlainEdit("ActionTrim", "Select object to trim:");
        /// <summary>Extend: asks for the figures until Enter; the drawing is left unchanged (not done by this stand-in).</summary>
        public void CmdExtend(vdSelection edges, object figures, bool projection) => PlainEdit("ActionExtend", "Select object to extend:");
        /// <summary>Fillet: the drawing is left unchanged (not done by this stand-in).</summary>
        public void CmdFilletRadius(object[] first, object[] second) => Run(() => { PlainEdit("ActionFillet", null); });
        /// <summary>Break: asks for the two break points; the drawing is left unchanged (not done by this stand-in).</summary>
        public void CmdBreak(vdFigure figure) => Run(() =>
        {
            StartEnd("ActionBreak", () => { gPoint a = AskPoint("First break point:"); if (a != null) AskPoint("Second break point:", a); });
        });
        /// <summary>Offset: the distance, then a point on the side; adds the offset copy of a line, circle, arc or polyline.</summary>
        public void CmdOffset(vdFigure figure) => Run(() =>
        {
            StartEnd("ActionOffset", () =>
            {
                double? dist = AskDistance("Offset distance:", null); if (!dist.HasValue || dist.Value <= 0) return;
                gPoint side = AskPoint("Side to offset:"); if (side == null) return;
                vdFigure r = OffsetCopy(figure as vdCurve, dist.Value, W(side));
                if (r != null) d.AddFigure(r);
            });
        });
        vdFigure OffsetCopy(vdCurve c, double dist, gPoint side)
        {
            if (c is vdCircle ci)
            {
                var o = (vdCircle)ci.Clone(d);
                o.Radius += ci.Center.Distance2D(side) < ci.Radius ? -dist : dist;
                return o.Radius > 0 ? o : null;
            }
            var line = c as vdLine;
            var pl = line != null ? new vdPolyline(d, new Vertexes { new Vertex(line.StartPoint), new Vertex(line.EndPoint) }) : c as vdPolyline;
            if (pl == null || pl.VertexList.Count < 2) return null;
            // the side is taken from the segment nearest to the point: left of its direction is a positive offset
            Vertexes v = pl.VertexList; double best = double.MaxValue, cross = 0;
            for (int i = 0; i + 1 < v.Count; i++)
            {
                gPoint a = v[i], b = v[i + 1];
                double dx = b.x - a.x, dy = b.y - a.y, l2 = dx * dx + dy * dy;
                double t = l2 > 0 ? Math.Max(0, Math.Min(1, ((side.x - a.x) * dx + (side.y - a.y) * dy) / l2)) : 0;
                double dd = side.Distance2D(new gPoint(a.x + t * dx, a.y + t * dy));
                if (dd < best) { best = dd; cross = dx * (side.y - a.y) - dy * (side.x - a.x); }
            }
            vdCurves res = pl.getOffsetCurve(cross >= 0 ? dist : -dist);
            if (res.Count == 0) return null;
            var np = (vdPolyline)res[0];
            if (line == null) { var o = (vdPolyline)pl.Clone(d); o.VertexList = np.VertexList; return o; }
            var ol = (vdLine)line.Clone(d);
            ol.StartPoint = new gPoint(np.VertexList[0]); ol.EndPoint = new gPoint(np.VertexList[np.VertexList.Count - 1]);
            return ol;
        }
        /// <summary>Stretch: asks for the base and second point; the drawing is left unchanged (not done by this stand-in).</summary>
        public void CmdStretch(vdSelection selection) => Run(() =>
        {
            gPoint a = AskPoint("Base point:"); if (a != null) AskPoint("Second point:", a);
        });

        void PlainEdit(string action, string prompt) => Run(() =>
        {
            StartEnd(action, () =>
            {
                if (prompt == null) return;
                while (true)
                {
                    d.Prompt(Tr(prompt));
                    vdFigure f; gPoint p;
                    if (U.getUserEntity(out f, out p) != StatusCode.Success) break;
                }
            });
        });
        /// <summary>Raises ActionStart/ActionEnd around a plain edit under the edit's action name.</summary>
        void StartEnd(string action, Action body)
        {
            var a = new UserAction(action, null, d.ActiveLayOut);
            d.ActionAdd(a);
            if (a.IsFinished) return;
            try { body(); }
            finally { a.Result = BaseAction.Reply.Enter; d.EndAction(a); }
        }

        // ---- view ----

        /// <summary>"E" extents, "A" limits and extents, "W" window (two corners, asked when null), "S" scale by a factor, "P" previous.</summary>
        public void Zoom(string mode) => Zoom(mode, null, null);
        public void Zoom(string mode, object value1, object value2) => Run(() =>
        {
            string m = (mode ?? "E").Trim().ToUpperInvariant();
            d.UndoHistory.GroupBegin("Zoom");
            try
            {
                if (m == "P") { d.PopView(); return; }
                d.PushView();
                switch (m)
                {
                    case "E":
                        d.ZoomToBox(d.ExtentsForView());
                        break;
                    case "A":
                        Box b = new Box();
                        b.AddBox(d.ExtentsForView());
                        if (d.Limits != null && !d.Limits.IsEmpty) b.AddBox(d.Limits);
                        d.ZoomToBox(b);
                        break;
                    case "W":
                        gPoint a = value1 as gPoint ?? AskPoint("First corner:"); if (a == null) return;
                        gPoint c = value2 as gPoint ?? AskPoint("Other corner:", a); if (c == null) return;
                        d.ZoomToBox(new Box(W(a), W(c)));
                        break;
                    case "S":
                        double k = Num(value1, 0);
                        if (k <= 0) { double? kk = AskDistance("Scale factor:", null); if (!kk.HasValue || kk.Value <= 0) return; k = kk.Value; }
                        d.ViewSize = d.ViewSize / k;
                        break;
                }
            }
            finally { d.UndoHistory.GroupEnd(); d.Redraw(true); }
        });

        /// <summary>Moves the view: a base point and a second point (the drawing follows the cursor).</summary>
        public void Pan() => Run(() =>
        {
            var pan = new ActionPan(null, d.ActiveLayOut);
            d.Prompt(Tr("Base point:"));
            d.RunAction(pan);
            gPoint a = pan.Value;
            if (a == null) return;
            var second = new ActionPan(W(a), d.ActiveLayOut);
            d.Prompt(Tr("Second point:"));
            d.RunAction(second, false);
            gPoint b = second.Value;
            if (b != null)
            {
                // The view centre moves while the pan action is still the layout's action (the program looks for it).
                Matrix w2v = d.World2ViewMatrix;
                gPoint va = w2v.Transform(W(a)), vb = w2v.Transform(W(b));
                gPoint c = d.ViewCenter;
                d.ViewCenter = new gPoint(c.x - (vb.x - va.x), c.y - (vb.y - va.y), c.z);
            }
            d.EndAction(second);
        });

        /// <summary>Views: VTOP, VBOTTOM, VFRONT, VBACK, VLEFT, VRIGHT, VISE, VISW, VINE, VINW, VWORLD (plan); shading: WIRE2D, WIRE, HIDE, SHADE, SHADEON, RENDER.</summary>
        public void View3D(string mode)
        {
            string m = (mode ?? "").Trim().ToUpperInvariant();
            Vector dir = null;
            switch (m)
            {
                case "VTOP": case "VWORLD": dir = new Vector(0, 0, 1); break;
                case "VBOTTOM": dir = new Vector(0, 0, -1); break;
                case "VFRONT": dir = new Vector(0, -1, 0); break;
                case "VBACK": dir = new Vector(0, 1, 0); break;
                case "VLEFT": dir = new Vector(-1, 0, 0); break;
                case "VRIGHT": dir = new Vector(1, 0, 0); break;
                case "VISE": dir = new Vector(1, -1, 1); break;
                case "VISW": dir = new Vector(-1, -1, 1); break;
                case "VINE": dir = new Vector(1, 1, 1); break;
                case "VINW": dir = new Vector(-1, 1, 1); break;
                case "WIRE2D": d.RenderMode = vdRender.Mode.Wire2d; break;
                case "WIRE": d.RenderMode = vdRender.Mode.Wireframe; break;
                case "HIDE": d.RenderMode = vdRender.Mode.Hide; break;
                case "SHADE": d.RenderMode = vdRender.Mode.Shade; break;
                case "SHADEON": d.RenderMode = vdRender.Mode.ShadeOn; break;
                case "RENDER": d.RenderMode = vdRender.Mode.Render; break;
            }
            if (dir != null)
            {
                // The world point at the view centre stays at the centre.
                gPoint centre = d.View2WorldMatrix.Transform(d.ViewCenter);
                d.World2ViewMatrix = vdDocument.ViewMatrixFor(dir);
                gPoint c = d.World2ViewMatrix.Transform(centre);
                c.z = 0;
                d.ViewCenter = c;
            }
            d.Redraw(true);
        }

        public void RegenAll() => d.Redraw(true);

        /// <summary>"BEGIN" opens an undo group, "END" closes it; null or "" undoes the latest step.</summary>
        public void Undo(string mode)
        {
            string m = (mode ?? "").Trim().ToUpperInvariant();
            if (m == "BEGIN") d.UndoHistory.GroupBegin("");
            else if (m == "END") d.UndoHistory.GroupEnd();
            else d.UndoHistory.Undo();
        }
        public void Redo() => d.UndoHistory.Redo();

        /// <summary>Cancels the command that waits for input.</summary>
        public void Cancel1()
        {
            vdLayout l = d.ActiveLayOut;
            if (l != null) foreach (BaseAction a in l.Actions) a.CancelAction();
        }
    }
}
