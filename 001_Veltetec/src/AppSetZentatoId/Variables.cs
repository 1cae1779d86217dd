using System;
using System.Drawing;
using System.Windows.Forms;
using OpenCvSharp;

namespace AppSetZentatoId
{
    /// <summary>
    /// Process-wide mutable settings and state held in static fields. Every form reads and writes
    /// them directly, and nothing here synchronizes access between threads.
    /// </summary>
    public class Variables
    {
        /// <summary>
        /// 选择的音频输入输出设备下标
        /// </summary>
        public static int combox_auido_input_devices_SelectedIndex;
        /// <summary>
        /// 选择字体名
        /// </summary>
        public static string st_FontName;
        /// <summary>
        /// 字体大小
        /// </summary>
        public static int st_FontSize;
        /// <summary>
        /// 形状编辑器文字样式
        /// </summary>
        public static Font st_Font;
        /// <summary>
        /// 预览插入文本样式
        /// </summary>
        public static Font etTag_Font;
        /// <summary>
        /// 初始化ID
        /// </summary>
        public static int ZentatoId = 0;
        /// <summary>
        /// 是否正在旋转画面
        /// </summary>
        public static bool IsTeRotateing = false;
        /// <summary>
        /// 是否正在热插拔摄像机
        /// </summary>
        public static bool IsHotPlug = false;
        /// <summary>
        /// 是否正在暂停预览画面
        /// </summary>
        public static bool IsPausing = false;
        /// <summary>
        /// 设置文件夹路径
        /// </summary>
        public static string SettingIniFilePath = @"C:\Users\Public\Documents";
        /// <summary>
        /// ftp设置文件路径
        /// </summary>
        public static string ftp_Configefile = @"C:\Users\Public\Documents\setting\app\ftp_Configefile.ini";
        /// <summary>
        /// APP生成的图片文件路径
        /// </summary>
        public static string ftp_Path = @"C:\Users\Public\Documents\setting\app\fptFile";
        /// <summary>
        /// 保存云台不显示IDlist文件路径
        /// </summary>
        public static string SaveNoMsgFilePath = @"C:\Users\Public\Documents\setting\app\SaveNoMsg";
        /// <summary>
        /// 没有消息的云台，串口名list文件路径
        /// </summary>
        public static string NoMsgLsitFilePath = @"C:\Users\Public\Documents\setting\app\NoMsgLsit";
        /// <summary>
        /// 查询缓存串口记录文件路径
        /// </summary>
        public static bool IsNoMsgLsitStat = false;
        /// <summary>
        /// 查询产品名
        /// </summary>
        public static string frame_AppProductName = "";
        /// <summary>
        /// 是否自动连接WIFI摄像头
        /// </summary>
        public static bool IsAutoConnetWifiCam = false;
        /// <summary>
        /// 是否正在拉流中
        /// </summary>
        public static bool ask_isPlaying = false;
        /// <summary>
        /// 拉流句柄
        /// </summary>
        public static IntPtr ask_pullhandle = IntPtr.Zero;
        /// <summary>
        /// 是否自动连接WIFI9宫格摄像头
        /// </summary>
        public static bool IsAutoConnet9ScreenWifiCam = false;
        /// <summary>
        /// 自动连接中搜索到的摄像头
        /// </summary>
        public static int AutoConnet9ScreenSearchApcCount= 0;
        /// <summary>
        /// 是否可以改变文件图片的文件名
        /// </summary>
        public static bool IsNetWork_DownLoadImag = false;
        /// <summary>
        /// 设置：摄像头编码参数，码率
        /// </summary>
        public static int edit_bit_rate_ = 2048;
        /// <summary>
        /// 设置：摄像头质量控制的平衡因子,摄像头编码参数
        /// </summary>
        public static int edit_video_quality_ = 10;
        /// <summary>
        /// 设置：摄像头编码参数，最大码率
        /// </summary>
        public static int edit_video_max_bitrate_ = 2048;
        /// <summary>
        /// 设置：摄像头编码参数，关键帧，隔几帧一个关键帧
        /// </summary>
        public static int edit_key_frame_ = 15;
        /// <summary>
        /// 设置：摄像头编码参数，关键帧，并且做设备保存
        /// </summary>
        public static int profile_sel = 0;
        /// <summary>
        /// 设置摄像头编码参数，摄像头编码速度空间换时间
        /// </summary>
        public static int edit_video_encode_speed_ = 6;
        /// <summary>
        /// 设置摄像头编码参数，帧率
        /// </summary>
        public static int edit_frame_rate_ = 15;
        /// <summary>
        /// 设置摄像头编码参数，编码算法
        /// </summary>
        public static bool IsAve_bit_rate_ = true;
        /// <summary>
        /// 是否要推送声音
        /// </summary>
        public static bool IsPush_audio = true;
        /// <summary>
        /// 输入回音消除多开关（推声音控制参数，回音消除）
        /// </summary>
        public static bool btn_check_echo_cancel_ = false;
        /// <summary>
        /// 设置自定义声音掩码值(延时)
        /// </summary>
        public static int edit_echo_delay_ = 100;
        /// <summary>
        /// 输入噪声抑制多开关（推声音控制参数，噪声抑制）
        /// </summary>
        public static bool btn_check_noise_suppression_ = true;
        /// <summary>
        /// 输入自动增益多开关（推声音控制参数，自动增益）
        /// </summary>
        public static bool btn_check_agc_ = false;
        /// <summary>
        /// 输入语音激活检测多开关（推声音控制参数，语音激活检测）
        /// </summary>
        public static bool btn_check_vad_ = false;
        /// <summary>
        /// 输入speex算法编码（推声音控制参数，speex算法编码）
        /// </summary>
        public static bool btn_check_speex_encoder_ = false;
        /// <summary>
        /// 推声音控制参数，speex算法编码质量 范围0-10
        /// </summary>
        public static int edit_speex_quality_ = 8;
        /// <summary>
        /// 在编码窗口中，输入参数按扭，是否生效
        /// </summary>
        public static bool IsVideoParamAdj = true;
        /// <summary>
        /// 是否开始了举手模式
        /// </summary>
        public static bool IsHandUpEnabled = false;
        /// <summary>
        /// 是否显示了音频操作面板
        /// </summary>
        public static bool Is_Show_Studit_Audio = true;
        /// <summary>
        /// 互联网操作是否正在处理中，防止重复操作
        /// </summary>
        public static bool IsStudit_Internet = false;
        /// <summary>
        /// 是外部软件否正在处理中，防止重复操作
        /// </summary>
        public static bool IsStudit_APPOtherSoftSetup = false;
        /// <summary>
        /// 手机链接题评讲在使用个数
        /// </summary>
        public static int PhontOnlineCount = 0;
        /// <summary>
        /// 学生向本机重做弹出的返回信息
        /// </summary>
        public static string msg_Redo_info="";
        /// <summary>
        /// 是否弹出了返回重做信息
        /// </summary>
        public static bool Is_Msg_Redo = false;
        /// <summary>
        /// 是否开启了矫正面板
        /// </summary>
        public static bool IsCorrosDisplay = false;
        /// <summary>
        /// 文件名
        /// </summary>
        public static string _fileName_re =  "";
        /// <summary>
        /// 文件类型
        /// </summary>
        public static string _filetype_re= "";
        /// <summary>
        /// 文件所属学生
        /// </summary>
        public static string _fileStudent_re = "";
        /// <summary>
        /// 文件路径
        /// </summary>
        public static string _filePath_re = "";
        /// <summary>
        /// 文件路径
        /// </summary>
        public static string _filePath = "";
        /// <summary>
        /// 学生或评讲说上传了一个图片
        /// </summary>
        public static string rrr_pictureSavePaht = "";
        /// <summary>
        /// 连上老师的设备的名称
        /// </summary>
        public static string Is_studer_name = "";
        /// <summary>
        /// 防止写入文件覆盖后，出现黑屏了。
        /// </summary>
        public static bool IsWirteOK = true;
        /// <summary>
        /// 要上传到老师处的一张快照截图
        /// </summary>
        public static string SendPicturePath = "";
        /// <summary>
        /// 向老师发送的图片路径
        /// </summary>
        public static string studer_UpPicture = "";
        /// <summary>
        /// 快照保存格式
        /// </summary>
        public static string SanpShotFormat = ".jpg";
        /// <summary>
        /// 截屏保存格式
        /// </summary>
        public static string ScreenShotFormat = ".png";
        /// <summary>
        /// 录像是否录制声音
        /// </summary>
        public static bool IsSanpShotAudio = true;
        /// <summary>
        /// 消息保存模式
        /// </summary>
        public static int MsgSaveMode = 0;
        /// <summary>
        /// 形状算法粗细
        /// </summary>
        public static int st_LineWidth = 4;
        /// <summary>
        /// 形状颜色
        /// </summary>
        public static Color st_LineColor  = Color.Blue;
        /// <summary>
        /// 形状绘制类型
        /// </summary>
        public static int st_cblineType = 0;
        /// <summary>
        /// 画笔算法模式
        /// </summary>
        public static int st_teLineParent = 0;
        /// <summary>
        /// 预览插入文本颜色
        /// </summary>
        public static Color etTagColor = Color.Blue;
        /// <summary>
        /// 自定义上限边界值
        /// </summary>
        public static int textPresson_Max = 0;
        /// <summary>
        /// 自定义下限边界值
        /// </summary>
        public static int textPresson_Min = 0;
        /// <summary>
        /// 自定义当前值
        /// </summary>
        public static int textPresson_Val = 0;
        /// <summary>
        /// 自定义是否可见
        /// </summary>
        public static bool textPresson_Visible = false;
        /// <summary>
        /// 是否正在玩高级功能单机版
        /// </summary>
        public static bool IsMainForm_Ex_Mas = false;
        /// <summary>
        /// Is_MuTiscale
        /// </summary>
        public static bool IsMu_Scale = false;
        /// <summary>
        /// 主窗体，高级控制窗体的句柄互传
        /// </summary>
        public static IntPtr MaFormHandle = IntPtr.Zero;
        /// <summary>
        /// 快照时，需要抓拍的摄像头设备名，WIFI模式
        /// </summary>
        public static string WIFImodeFW_SSID = "";
        /// <summary>
        /// 快照时，需要抓拍的摄像头设备IP,WIFI模式
        /// </summary>
        public static string WIFImodeFW_SSIP = "";
        /// <summary>
        /// 快照时，需要显示还是不显示色值, 色值需调用摄像头屏幕截屏抓取，较全屏的全屏截屏速度等待时间
        /// </summary>
        public static bool Is_ettag_GetShanpSphotBrightness = false;
        /// <summary>
        /// 摄像头支持的最大预览分辨率，宽
        /// </summary>
        public static int UsbMax_PreviewRes_Width = -1;
        /// <summary>
        /// 摄像头支持的最大预览分辨率，高
        /// </summary>
        public static int UsbMax_PreviewRes_Height = -1;
    
    }
}
