// Stand-in for the KoDraw canvas type library: the enums the program passes to the canvas as ints.
// Values the program also writes as plain numbers keep those numbers (argSetFont = 6, the scale position = 72).
using System.Runtime.InteropServices;

namespace KoDrawLib
{
    public enum EDrawArgument
    {
        argSetLineType = 1, argSetLineWidth = 2, argSetForeColor = 3, argSetBackColor = 4, argSetAlpha = 5, argSetFont = 6,
        argSetTextColor, argSetTextFont_WIDTH, argSetEditBoxFont, argSetEntryFont,
        argSetCalcLineType, argSetCalcLineWidth, argSetCalcAlphe, argSetCalcFontColor,
        argSetArrowLineWidth, argSetRectLineType, argSetRectLineWidth, argSetTextLineType, argSetTextLineWidth,
        argSetCurveLineType, argSetCurveLineWidth, argSetArrowLineType
    }

    // The measuring types keep the numbers the program also passes as plain numbers (48 line, 49 rectangle ... 90) and reads back
    // as "type=N"; the text and tag tools keep the draw panel's text (29) and the tag tool's number (97).
    public enum EEntityType
    {
        etNone, etLine, etConcentriCircles = 8, etEllipse, etIsosceles_tri = 13, etPencil, etHighlighter, etText = 29, etTag = 97,
        etPLine2Line = 28, etLineSeg = 48, etRectangle, etPtoLine, et3PArc, etCircleFix1Point, et3PCircle, etPara, etCalibration, etAngleDim,
        etCircle, etDimLength, etMPLine, etSector = 83, etDimPtos = 85, etFix1PArc, etDimDiameter, etDimRadius, etLinesToDist, etPara2Line
    }

    public enum EFunctionMode { fmNone, fmMouse, fmDraw, fmOp, fmLabel, fmExit }
    public enum EWorkingMode { wmDocment, ewmDrawDrag }
    public enum EDrawMode { dmPreview }
    public enum EKoParam { osOperation, kpUseTool }
    public enum EToolMode { tmNone, tmRuler, tmTag, tmWLoop }
    public enum EMouseState { msNormal, msDraw }
    public enum EDrawMouseState { msNone }
    public enum EDrawOperate { kofSelect, kofUndo, kofRedo, kofRemoveAll }
    public enum EDrawEntity { ket_Line, ket_BezArrow, ket_HighLightPen }
    public enum EDrawEntityType { etLine, etText }
    public enum EDrawFunction { kofMode_Select, kofMode_MouseDraw, kofMode_Erase }
    public enum EDrawFunctionMode { ofmModifying, ofmDrawEntity, ofmEraser }
    public enum EDrawEntityOperMode { OTK_KEY_DELETE_ALL, OTK_KEY_UNDO_Z, OTK_KEY_REDO_Y }
    public enum enumEntityOperate { KMO_DEL, KMO_UNDO, KMO_CUT, KMO_PASTE, KMO_SELALL }
    public enum EDrawAreaType { atNone }
    public enum EEarseType { earse_algin_obj }
    public enum ObjsType { UD_LINE, UD_REALITY_CURSOR }
    public enum KODataIndex { UK_OPTION, UKou_ELineType }
    public enum UOption { UO_SELECT }
    public enum KO_CM_UNIT { UM, MM, CM, INCH, MIL, THOU }
    public enum KO_FLOAT_TYPES { KP_CM_SCALE_LENGTH }
    public enum KO_INTEGER_TYPES { KP_CM_UNIT_NAME = 73, KP_CM_SCALE_LINEWIDTH, KP_CM_SCALE_LOGFONT, IVL_CM_SCALE_POSITION = 72 }
    public enum KO_SCALE_IN_DEVICE { SHOW_IN_DEVICE = 1 }
    public enum KO_SELECTED_STATE { FIT_OR_LOCKED }
    public enum WindowsFunction { UDOT_EDIT = 1 }
    public enum OperatePara { PARA_DELETE_ALL = 20 }
    public enum EChartletFrameOffsetMode { cfomMove }
    public enum EffectApplyType { EffectApplyType_Preview }

    // The canvas's working modes as the program compares them with KoGetWorkingMode (3: drawing over the screen).
    public static class IVD
    {
        public static class WorkingMode { public const int Draw = 3; }
    }

    // The colour-curve argument (effect 15) that KoApplyEffect reads from and writes nCalcValue back into.
    [StructLayout(LayoutKind.Sequential)]
    public class Effect_ColorCurvesArgInfo
    {
        public byte nInputB, nOutputB, nInputW, nOutputW, nWhitePrecent, nFlag;
        public bool bCalcEveryFrameInPreMode;
        public byte nChannel;
        public int nCalcValue;
    }
}
