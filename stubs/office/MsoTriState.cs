// Stand-in for the Office core library: the tri-state flag that Excel's Shapes.AddPicture takes.
namespace Microsoft.Office.Core
{
    public enum MsoTriState { msoTrue = -1, msoFalse = 0 }
}
