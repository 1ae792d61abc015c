// Stand-in for VectorDraw Professional (not the real library): the document's drawing settings (kept and saved, few of them act), written from the program's calls.
using System.Collections.Generic;
using System.Drawing;

namespace VectorDraw.Professional.vdObjects
{
    public class vdGroupsSettings { public bool IgnoreGroups { get; set; } }

    /// <summary>A counter of nested "freeze modify events" requests.</summary>
    public class vdFreezeStack
    {
        readonly Stack<bool> s = new Stack<bool>();
        public void Push(bool freeze) => s.Push(freeze);
        public void Pop() { if (s.Count > 0) s.Pop(); }
        public bool Frozen => s.Count > 0 && s.Peek();
    }

    public partial class vdDocument
    {
        /// <summary>What may be done with figures on locked layers.</summary>
        [System.Flags] public enum LockLayerMethodEnum { DisableAll = 0, Add = 1, EnableGetObjects = 2, EnableModify = 4, EnableAll = 7 }
        public enum ProjectionTrimExtendEnum { None = 0, ExtendAndTrim = 1 }
        public enum VdConstGripBlock { AlwaysBlock = 0, NoBlockIfSelected = 1, NoBlockIfSelected2 = 2 }

        /// <summary>A working setting, kept out of the undo history (the Undo button sets it just before it undoes).</summary>
        public LockLayerMethodEnum LockLayerMethod { get => G(LockLayerMethodEnum.Add); set => Restore(nameof(LockLayerMethod), value); }
        public ProjectionTrimExtendEnum ProjectionTrimExtend { get => G(ProjectionTrimExtendEnum.None); set => S(value); }
        public VdConstGripBlock GripBlock { get => G(VdConstGripBlock.AlwaysBlock); set => S(value); }
        public bool EnableActiveLayerFrozen { get => G(false); set => S(value); }
        public bool LineWeightDisplay { get => G(false); set => S(value); }
        public bool DisableZoomOnResize { get => G(false); set => S(value); }
        public bool EdgeExtendTrim { get => G(false); set => S(value); }
        public bool EnableFullCircleArc { get => G(false); set => S(value); }
        public bool EnableUrls { get => G(false); set => S(value); }
        public bool PenCapsSquare { get => G(false); set => S(value); }
        public bool IgnoreLockLayers { get => G(false); set => S(value); }
        public int ExtraGrips { get => G(0); set => S(value); }
        public double GridSpaceX { get => G(1.0); set => S(value); }
        public double GridSpaceY { get => G(1.0); set => S(value); }
        public double SnapSpaceX { get => G(1.0); set => S(value); }
        public double SnapSpaceY { get => G(1.0); set => S(value); }
        public byte LockLayerFadeEffect { get => G((byte)0); set => S(value); }
        public byte XrefFadeEffect { get => G((byte)0); set => S(value); }
        public Font AltTTFFont { get; set; }
        public vdGroupsSettings Groups { get; } = new vdGroupsSettings();
        public vdFreezeStack FreezeModifyEvents { get; } = new vdFreezeStack();
    }
}
