// Stand-in for VectorDraw Professional (not the real library): engine constants, written from the program's calls.
namespace VectorDraw.Professional.Constants
{
    public enum VdConstPlineFlag { PlFlagOPEN = 0, PlFlagCLOSE = 1 }
    /// <summary>SFlagSTANDARD is the plain polyline, like SFlagNONE (the format toolbar toggles STANDARD and QUADRATIC).</summary>
    public enum VdConstSplineFlag { SFlagNONE = 0, SFlagSTANDARD = 0, SFlagQUADRATIC = 1 }
    /// <summary>Line weights in hundredths of a millimetre; the negative values are the special ones.</summary>
    public enum VdConstLineWeight
    {
        LW_BYLAYER = -1, LW_BYBLOCK = -2, LW_DEFAULT = -3, vdLnWtInvalid = -100,
        lw_000 = 0, lw_005 = 5, lw_009 = 9, lw_013 = 13, lw_015 = 15, lw_018 = 18, lw_020 = 20, lw_025 = 25, lw_030 = 30, lw_035 = 35,
        lw_040 = 40, lw_050 = 50, lw_053 = 53, lw_060 = 60, lw_070 = 70, lw_080 = 80, lw_090 = 90, lw_100 = 100, lw_106 = 106,
        lw_120 = 120, lw_140 = 140, lw_158 = 158, lw_200 = 200, lw_211 = 211
    }
    public enum VdConstHorJust { vdTextHorLeft = 0, vdTextHorCenter = 1, vdTextHorRight = 2, vdTextHorInvalid = -1 }
    public enum VdConstVerJust { vdTextVerBaseline = 0, VdTextVerBottom = 1, vdTextVerCen = 2, vdTextVerTop = 3 }
    public enum VdConstFill { VdFillModeSolid = 0, vdFillModeHatch = 1, VdFillModeBoth2 = 2, vdFillModeNone = 3 }
    public enum VdConstDimType { dim_Rotated = 0, dim_Aligned = 1, dimAngular3P = 2, dim_Radial = 3, dim_Diameter = 4 }
    public enum VdConstDimTextHorRot { TextHorizontal = 0, TextAligned = 1 }
    public enum VdConstDimTextVerJust { VdTextVerJustAbove = 0, VdTextVerJustCenter = 1 }
    public enum VdConstInters { VdIntOnBothOperands = 0, VdIntExtendThis = 1, VdIntExtendArgument = 2, VdIntExtendBoth = 3 }
}
