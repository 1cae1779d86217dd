namespace Veltetec.oComponent
{
    /// <summary>
    /// State of a BaseForm window (BaseForm.WindowStage); several names stand for one state.
    /// </summary>
    public enum WindowStage
    {
        None,
        Normal,
        normal = Normal,
        NORMAL = Normal,
        WindowNormal = Normal,
        普通 = Normal,
        Minisize,
        min = Minisize,
        minimize = Minisize,
        Maximized,
        /// <summary>Full screen.</summary>
        Full,
        WindowHiden,
        /// <summary>Shown and brought to the front.</summary>
        Desktop,
        /// <summary>Pinned: kept above other windows.</summary>
        图钉,
        SELECTED,
        /// <summary>The program's booth mode.</summary>
        Boorh,
        /// <summary>The program's window mode.</summary>
        win,
        /// <summary>Closing.</summary>
        ToClose
    }
}
