/*
 * Defines two model types: a set of flags for what a motor controller board supports, and a
 * bindable video resolution. The resolution keeps a frame size, a "WxH" display label and a
 * width-times-height sort key. It can be built from two integers or parsed from a "WxH" string.
 */
using FFmpeg.AutoGen;
using System;
using System.Collections.Concurrent;
using System.Windows;
using System.Drawing;
using static System.Net.Mime.MediaTypeNames;
using Image = System.Windows.Controls.Image;
using Rectangle = System.Drawing.Rectangle;
using DirectShowLib;
using Serilog;
using static System.Windows.Forms.VisualStyles.VisualStyleElement;

namespace oEdof.ModelType
{
    /// <summary>
    /// MCU具备的能力
    /// </summary>
    public class MCUCapabilities
    {
        /// <summary>
        /// 是否具备 AF 能力
        /// </summary>
        public bool AutoFocus { get; set; }

        /// <summary>
        /// 是否具备 LED灯控制功能
        /// </summary>
        public bool Lighting { get; set; }

        /// <summary>
        /// 是否具备 反转 电机控制 方向功能
        /// </summary>
        public bool Reverse { get; set; }

    }


/// <summary>
/// One selectable video frame size, with a text label for display and a pixel count for ordering.
/// </summary>
public class Resolution : Prism.Mvvm.BindableBase
{
    private System.Drawing.Size _videoSize;
    private string _displayText = string.Empty;
    public string DisplayText
    {
        get { return _displayText; }
        private set { _displayText = value; }
    }

    /// <summary>
    /// Setting VideoSize changes only the stored size. DisplayText and ResolutionSort keep the
    /// values the constructor computed.
    /// </summary>
    public System.Drawing.Size VideoSize {
        get
        {
            return _videoSize;
        }
        set
        {
            _videoSize = value;
            
        }
    }

    /// <summary>
    /// Pixel count of the frame, so larger frames sort higher; for example, 1920x1080 gives
    /// 2073600.
    /// </summary>
    private int _resolutionSort = 0;
    public int ResolutionSort
    {
        get { return _resolutionSort; }
        private set { _resolutionSort = value; }
    }

    public Resolution(int width,int height)
    {
            _videoSize = new System.Drawing.Size(width, height);
            _displayText = width+"x"+ height;
            _resolutionSort = width * height;
    }
        /// <summary>
        /// Splits on a lowercase 'x', so "1280x720" gives 1280 and 720. A part that fails to parse
        /// becomes 0. A string with no 'x' throws at options[1]. DisplayText keeps the input text
        /// unchanged.
        /// </summary>
        public Resolution(string option)
        {
            var options = option.Split('x');
            int.TryParse(options[0], out var width);
            int.TryParse(options[1], out var height);
            _videoSize = new System.Drawing.Size(width, height);
            _displayText = option;
            _resolutionSort = width * height;
        }
       
    }
}
