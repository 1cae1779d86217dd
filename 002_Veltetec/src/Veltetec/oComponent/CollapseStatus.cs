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
        /// <summary>Panel1 pushed together (the splitter at its start).</summary>
        ForwardCollapse,
        /// <summary>Panel2 pushed together (the splitter at its end).</summary>
        Right
    }
}
