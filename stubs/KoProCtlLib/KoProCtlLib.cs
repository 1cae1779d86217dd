// Stand-in for the KoDraw control type library (KoProCtlLib): the option codes the program passes to the canvas as ints.
namespace KoProCtlLib
{
    public enum KD_MODE { KD_MODE_EDIT = 1 }
    public enum KD_OPTION { KD_OPT_NEWDOCTYPE = 72 }
    public enum KD_ENTITYOP { KD_ENTITY_CUT = 2, KD_ENTITY_PASTE = 3, KD_ENTITY_COPY = 5 }
    public enum KD_CANVAS_MS { KD_CANVAS_MS_PENCIL = 1 }
}
