namespace Veltetec.Motor
{
    /// <summary>
    /// Switches for the four diffuse light sides, plus one brightness value shared by all of them.
    /// </summary>
    public class DiffuseLight
    {
        /// <summary>
        /// 上光源开关
        /// </summary>
        public bool TopSwitch { get; set; }

        /// <summary>
        /// 下光源开关
        /// </summary>
        public bool BottomSwitch { get; set; }

        /// <summary>
        /// 左光源开关
        /// </summary>
        public bool LeftSwitch { get; set; }

        /// <summary>
        /// 右光源开关
        /// </summary>
        public bool RightSwitch { get; set; }

        /// <summary>
        /// 亮度
        /// </summary>
        public int Brightness { get; set; }
    }
}
