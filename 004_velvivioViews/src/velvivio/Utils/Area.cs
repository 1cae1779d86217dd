namespace velvivio.Utils
{
    /// <summary>
    /// A box being dragged on the view: position and size in the view's units.
    /// </summary>
    public class Area
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
    }
}
