// Stand-in for the KoDraw page view type library (KoPageView): the function modes the program passes to the canvas as ints.
namespace KoPageView
{
    public enum KOD_FUNCTIONMODE { KFM_LEFTTOPARROW = 1, KFM_DRAW = 2 }
}
