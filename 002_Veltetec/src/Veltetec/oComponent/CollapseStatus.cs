namespace Veltetec.oComponent
{
    /// <summary>
    /// Collapse state of a SplitContainerEx.
    /// </summary>
    public enum CollapseStatus
    {
        /// <summary>Both panels open.</summary>
        Normal,
        NoCollapse = Normal,
        Openning = Normal,
        /// <summary>Panel2 pushed together, the splitter pushed forward to its end (the preview page: the picture takes the width).</summary>
        ForwardCollapse,
        /// <summary>Panel2 pushed together (the splitter at its end).</summary>
        Right
    }
}
