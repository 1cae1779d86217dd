namespace Veltetec.Motor
{
    /// <summary>
    /// 近共轴光模块
    /// </summary>
    public class NearCoaxialLignt
    {
        /// <summary>近共轴光开关</summary>
        public bool Switch { get; set; }

        /// <summary>近共轴光亮度</summary>
        public int Brightness { get; set; }
    }
}
