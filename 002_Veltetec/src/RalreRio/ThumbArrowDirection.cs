namespace RalreRio {
    /// <summary>
    /// Direction of the arrow on a track bar thumb (GraphicsPathHelper.CreateTrackBarThumbPath).
    /// </summary>
    public enum ThumbArrowDirection {
        None,
        Left,
        Right,
        Up,
        Down,
        LeftRight,
        UpDown
    }
}
