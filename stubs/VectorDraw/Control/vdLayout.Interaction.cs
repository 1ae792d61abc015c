// Stand-in for VectorDraw Professional (not the real library): a layout's view state, running actions and picking, written from the program's calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using VectorDraw.Actions;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Render;

namespace VectorDraw.Professional.vdPrimaries
{
    public partial class vdLayout
    {
        /// <summary>The actions waiting for input in this layout; the top one gets the input.</summary>
        public Stack<BaseAction> Actions => actions ?? (actions = new Stack<BaseAction>());
        Stack<BaseAction> actions;
        static readonly BaseAction idle = new BaseAction();
        /// <summary>The action that receives keys (Escape cancels it); an idle action when none waits.</summary>
        public BaseAction OverAllActiveAction => Actions.Count > 0 ? Actions.Peek() : idle;

        /// <summary>The view centre in view coordinates (kept with undo, under the name ViewCenter).</summary>
        public gPoint ViewCenter { get => new gPoint(G<gPoint>(new gPoint())); set => S(value == null ? new gPoint() : new gPoint(value)); }
        /// <summary>The view height in drawing units.</summary>
        public double ViewSize { get => G(100.0); set => S(value > 0 ? value : 1.0); }
        /// <summary>The user coordinate system to world.</summary>
        internal Matrix UCSMatrix { get => G<Matrix>(null, "User2WorldMatrix") ?? new Matrix(); set => S(value, "User2WorldMatrix"); }

        vdRender render;
        /// <summary>The layout's render settings (inert).</summary>
        public vdRender Render => render ?? (render = new vdRender { GlobalProperties = Document != null ? Document.GlobalRenderProperties : new vdRenderGlobalProperties() });

        double PickTolerance(int pickSize) => Document == null ? pickSize : pickSize * Document.PixelSize;

        /// <summary>The entity under a pixel of the drawing control, or null.</summary>
        public vdFigure GetEntityFromPoint(Point pixel, int pickSize, bool onlyVisible)
        {
            if (Document == null || Document.ActiveLayOut != this) return null;
            return Document.PickEntity(Document.PixelToWorld(pixel), PickTolerance(pickSize));
        }
        /// <summary>The entity under a pixel; lockMethod without EnableGetObjects passes over figures on locked layers.</summary>
        public vdFigure GetEntityFromPoint(Point pixel, int pickSize, bool onlyVisible, VectorDraw.Professional.vdObjects.vdDocument.LockLayerMethodEnum lockMethod)
        {
            if (Document == null || Document.ActiveLayOut != this) return null;
            return Document.PickEntity(Document.PixelToWorld(pixel), PickTolerance(pickSize), (lockMethod & VectorDraw.Professional.vdObjects.vdDocument.LockLayerMethodEnum.EnableGetObjects) != 0);
        }

        /// <summary>The layout's print settings.</summary>
        public VectorDraw.Professional.vdObjects.vdPrint Printer
        {
            get { var p = G<VectorDraw.Professional.vdObjects.vdPrint>(); if (p == null) { p = new VectorDraw.Professional.vdObjects.vdPrint(); P["Printer"] = p; p.owner = this; } return p; }
            set => S(value);
        }

        /// <summary>The entity inside a block insert under a pixel: the insert's figure and its transform; null when none.</summary>
        public vdFigure GetInnerEntityFromPoint(out Matrix matrix, out vdFigure outer, Point pixel, int pickSize, bool onlyVisible)
        {
            matrix = new Matrix();
            outer = GetEntityFromPoint(pixel, pickSize, onlyVisible);
            var ins = outer as vdInsert;
            if (ins == null || ins.Block == null) return outer;
            matrix = ins.ECSMatrix;
            Matrix w2v = Document.World2ViewMatrix * matrix;
            gPoint pv = Document.World2ViewMatrix.Transform(Document.PixelToWorld(pixel));
            double tol = PickTolerance(pickSize), bestd = double.MaxValue;
            vdFigure best = null;
            foreach (vdFigure f in ins.Block.Entities)
            {
                if (f == null || f.Deleted) continue;
                double d = VectorDraw.Professional.vdObjects.vdDocument.FigureDistance(f, pv, w2v);
                if (d <= tol && d < bestd) { best = f; bestd = d; }
            }
            return best;
        }

        /// <summary>Draws the user axes on a render: inert.</summary>
        public void DrawCCSAxis(vdRender render, bool x, bool y, bool z, bool labels, Color xColor, Color yColor, Color zColor, bool box, bool grid) { }
    }
}
