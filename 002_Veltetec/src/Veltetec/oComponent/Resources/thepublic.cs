namespace Veltetec.oComponent.Resources
{
    /// <summary>
    /// The controls' shared resources. 001 names it (MainForm.AppInitAndDocOpen.cs's ComponentResources alias)
    /// but reads nothing from it.
    /// </summary>
    public static class thepublic
    {
    }
}
