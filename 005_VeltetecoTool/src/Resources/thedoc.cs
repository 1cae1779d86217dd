namespace Veltetec.oTool.Resources
{
    /// <summary>
    /// Resources of the document tools; MainForm only names the class (ResDoc).
    /// </summary>
    public static class thedoc
    {
    }
}
