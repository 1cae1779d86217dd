using Veltetec.Motor.Enums;
using System.Drawing;

namespace Veltetec.Motor
{
    /// <summary>
    /// Describes one light zone, with its images and resource paths for the selected and disabled
    /// states.
    /// </summary>
    public class LEDInfo
    {
        /// <summary>
        /// 当前是否选择
        /// </summary>
        public bool IsSelected { get; set; }

        /// <summary>
        /// 不可用的图片
        /// </summary>
        public Image DisableImage { get; set; }

        /// <summary>
        /// 选择中的图片
        /// </summary>
        public Image SelectedImage { get; set; }

        /// <summary>
        /// 不可用状态的图片资源路径
        /// </summary>
        public string DisableResourcePath { get; set; }

        /// <summary>
        /// 选择状态的图片资源路径
        /// </summary>
        public string SelectedResourcePath { get; set; }

        /// <summary>
        /// 光源区域位置
        /// </summary>
        public LEDZone Zone { get; set; }
    }
}
