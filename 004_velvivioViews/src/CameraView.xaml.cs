/*
 * Drives the camera stitching screen: it merges screen-size and language resource dictionaries,
 * switches among auto, manual and static stitch modes, and turns each user action into button
 * enable and icon changes plus calls on CameraViewModel, whose CaptureToStitch flag starts and
 * stops stitching. Callbacks from the view model place the detected stitch region over the
 * displayed result. Mouse handlers zoom and pan that result, drag a crop box over it and a capture
 * box over the live video, and turn both boxes into fractions of their image. Mode, crop and DPI
 * state live in static fields, so they persist across instances, and is_croping blocks zoom and
 * pan.
 */
using velvivio.Helper;
using velvivio.Implement;
using velvivio.ModelType;
using oEdof.Helper;
using velvivio.Utils;
using velvivio.ViewModels;
using DirectShowLib;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using Microsoft.Win32;
using OpenCvSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Shapes;
using System.Windows.Threading;
using WF = System.Windows.Forms;
using WPoint = System.Windows.Point;
using WSize = System.Windows.Size;
using WRect = System.Windows.Rect;
using System.Threading;
using System.Windows.Input;
using Cursors = System.Windows.Input.Cursors;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using MessageBox = System.Windows.MessageBox;
using Image = System.Windows.Controls.Image;
using VerticalAlignment = System.Windows.VerticalAlignment;

namespace velvivio.Views
{
    /// <summary>
    /// 相机视图
    /// </summary>
    public partial class CameraView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// DPI视图类型
        /// </summary>
        enum DPI_Type
        {
            /// <summary>
            /// SystemEvents_DisplaySettingsChanged picks only DPI_1440p or DPI_2160p; DPI_1080p is
            /// reached only by calling ChangeDpiType with it directly.
            /// </summary>
            DPI_1080p = 0,
            DPI_1440p = 1,
            DPI_2160p = 2
        };

        /// <summary>
        /// 语言视图类型
        /// </summary>
        enum LangueType
        {
            /// <summary>
            /// LoadLanguageMode maps the configured language file name to one of these values, and
            /// LoadTips maps each value to a resource dictionary URI and a bottom bar height.
            /// </summary>
            SimplifiedChinese = 0,
            TraditionalChinese = 1,
            English = 2,
            Japanese = 3,
            Russian = 4,
            Spanish = 5,
            Portuguese = 6
        };

        /// <summary>
        /// 拼接模式
        /// </summary>
        public enum StitchMode
        {
            /// <summary>
            /// Each mode button handler copies the chosen value into VM.stitch_mode, and the Snap,
            /// Refresh, Cut and Save handlers branch on it.
            /// </summary>
            AutoStitch = 0,
            ManualStitch = 1,
            StaticStitch = 2
        }

        /// <summary>
        /// 鼠标事件
        /// </summary>
        enum MouseActionEx
        {
            /// <summary>
            /// Drag is set on mouse down over a resize handle and cleared on mouse up or leave; the
            /// move handlers resize a box only while it is set.
            /// </summary>
            None,
            Drag//拖选大小
        };

        /// <summary>
        /// 鼠标事件
        /// </summary>
        enum MouseLocationEnum
        {
            /// <summary>
            /// Identifies which of the eight named resize handles was pressed; None makes the area
            /// calculators return null, so a move does nothing.
            /// </summary>
            None,
            Left,
            LeftUp,
            Up,
            RightUp,
            Right,
            RightDown,
            Down,
            LeftDown
        };

        // DPI视图状态
        static private DPI_Type dpi_type = DPI_Type.DPI_1440p;

        // 语言视图状态
        static private LangueType langue_type = LangueType.SimplifiedChinese;

        // 拼接模式
        static private StitchMode stitch_mode = StitchMode.AutoStitch;

        // 上一次的拼接模式
        static private StitchMode last_stitch_mode = StitchMode.AutoStitch;

        // 上次拼接灵敏度
        static private int previous_stitch_sensitivity = 0;

        // 是否正在裁剪
        static private bool is_croping = false;

        // 是否需要重置裁剪区域
        static private bool need_reset_crop_rect = true;

        // 版本控件视图资源
        static private readonly string uri_DPI_Base = "pack://application:,,,/velvivio;component/Resources/stitch_imgs/";
        /// <summary>
        /// These strings are compared with Source.OriginalString of the application's merged
        /// dictionaries, so each must match exactly the URI used when that style dictionary was
        /// merged, or the switch leaves the styles unchanged.
        /// </summary>
        static private readonly string uri_1080p = uri_DPI_Base + "ControlStyle1080p.xaml";
        static private readonly string uri_1440p = uri_DPI_Base + "ControlStyle1440p.xaml";
        static private readonly string uri_2160p = uri_DPI_Base + "ControlStyle2160p.xaml";

        // 语言控件视图资源
        static private readonly string uri_LanguageBase = "pack://application:,,,/velvivio;component/Resources/Languages/";
        /// <summary>
        /// Matched the same way in LoadTips; a language dictionary that is not already among the
        /// merged dictionaries is not loaded by this code.
        /// </summary>
        static private readonly string uri_SimplifiedChinese = uri_LanguageBase + "SimplifiedChinese.xaml";
        static private readonly string uri_TraditionalChinese = uri_LanguageBase + "TraditionalChinese.xaml";
        static private readonly string uri_English = uri_LanguageBase + "English.xaml";
        static private readonly string uri_Japanese = uri_LanguageBase + "Japanese.xaml";
        static private readonly string uri_Russian = uri_LanguageBase + "Russian.xaml";
        static private readonly string uri_Spanish = uri_LanguageBase + "Spanish.xaml";
        static private readonly string uri_Portuguese = uri_LanguageBase + "Portuguese.xaml";
        // UI专用调整参数==================================================

        static private Color cropAeraColor = Color.FromArgb(0xFF, 0, 0, 0);
        /// <summary>
        /// Only the alpha channel matters once these colors become an opacity mask: 0xFF keeps the
        /// crop area fully visible and 0x80 leaves the rest of the image half transparent, so it
        /// looks dimmed.
        /// </summary>
        static private Color cropOtherAeraColor = Color.FromArgb(0x80, 0, 0, 0);

        // 绘制裁剪矩形的 GeometryDrawing
        static private GeometryDrawing cropAeraDrawing = new GeometryDrawing();
        // 绘制其他区域的 GeometryDrawing
        static private GeometryDrawing otherAeraDrawing = new GeometryDrawing();
        // 叠加两个 GeometryDrawing 的 DrawingBrush
        static private DrawingBrush cropDrawingBrush = new DrawingBrush();

        // View对应的ViewModel
        private readonly CameraViewModel _vm = new CameraViewModel();
        /// <summary>
        /// Recomputed on every access: if the ini PictureSavePath equals the default Documents
        /// folder, a subfolder named by today's date in yyyyMMdd form is used, any other value is
        /// used as is, and a missing folder is created, so each read can touch the disk.
        /// </summary>
        public string FilePath
        {
            get
            {
                //默认路径 
                string path = ReadIniFile("AdsetForm", "PictureSavePath", $@"C:\Users\Public\Documents\setting\app\{ModelType.Camera.projectName}.ini");
                string DefaultPath = $@"C:\Users\Public\Documents\{ModelType.Camera.pathName}";

                // Only an exact string match adds the dated subfolder; the same folder written
                // with a trailing backslash or different letter case is used unchanged.
                if (DefaultPath == path)
                {
                    path = System.IO.Path.Combine($@"C:\Users\Public\Documents\{ModelType.Camera.pathName}", DateTime.Now.ToString("yyyyMMdd"));
                }
                else
                {
                    path = ReadIniFile("AdsetForm", "PictureSavePath", $@"C:\Users\Public\Documents\setting\app\{ModelType.Camera.projectName}.ini");
                }

                // A missing key makes ReadIniFile return an empty string, which skips folder
                // creation and is returned as is; Btn_ScreenRecord_Checked treats that as no save
                // path.
                if (!string.IsNullOrEmpty(path) && !Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                return path;
            }

        }

        // Timer
        DispatcherTimer dispatcherTimer = new DispatcherTimer();
        /// <summary>
        /// The recording time shown comes from this stopwatch rather than from counting ticks, so a
        /// late DispatcherTimer tick does not skew the displayed time.
        /// </summary>
        System.Diagnostics.Stopwatch stopTimer = new System.Diagnostics.Stopwatch();

        // 是否开始录屏
        bool IsRecording = false;

        //load界面
        LoadingControl load_control = null;

        //鼠标位置
        private MouseLocationEnum MouseLocation = MouseLocationEnum.None;

        public double CropMaxMargin = 1;

        /// <summary>
        /// Order matters: the DPI and language dictionaries are merged before any FindResource call
        /// below, and LoadTips runs after the DPI step, so its BottomGrid.Height is the one in
        /// effect at startup.
        /// </summary>
        public CameraView()
        {
            InitializeComponent();
            // Without a selected camera the main window is closed and the constructor returns
            // before DataContext and the event handlers are set up.
            if (VM.SelCamera == null)
            {
                System.Windows.Application.Current.MainWindow.Close();
                return;
            }

            //初始化DPI相关数据
            this.SystemEvents_DisplaySettingsChanged(null, null);

            //初始化语言设置
            this.LoadLanguageMode();

            //加载语言提示
            this.LoadTips();

            // 初始化定时器
            this.InitTimer();

            // 初始化裁剪数据
            this.InitCropData();

            // 设置按钮状态
            this.Btn_ImportImg.IsEnabled = false;
            this.Btn_Refresh.IsEnabled = false;
            this.Btn_CutImg.IsEnabled = false;
            this.Btn_Save.IsEnabled = false;
            this.CropAera.Visibility = Visibility.Hidden;
            // The stitch region overlay starts hidden with zero size; OnStitchAeraInfoReceived
            // gives it a size and position later.
            this.StitchAera.Width = 0;
            this.StitchAera.Height = 0;
            this.StitchAera.Visibility = Visibility.Hidden;
            this.Stitch_Grid_Preview.Visibility = Visibility.Hidden;

            this.Btn_Revoke.IsEnabled = false;
            this.Btn_Revoke.Visibility = Visibility.Collapsed;

            // The title and the three mode button icons are set directly for auto stitch as the
            // starting mode.
            this.cameraTitle.Text = (String)this.FindResource("UiName.AutoStitch");
            this.Btn_AutoStitch.Background = (Brush)this.FindResource("AutoStitch_Pressed");
            this.Btn_ManualStitch.Background = (Brush)this.FindResource("ManualStitch_Enable");
            this.Btn_StaticStitch.Background = (Brush)this.FindResource("StaticStitch_Enable");

            // 初始化UI
            this.UpdateUiByStitchMode();

            //DataContext
            this.DataContext = this.VM;

            //DPI变化事件
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged += SystemEvents_DisplaySettingsChanged;
            // View model callbacks fill the maximum and current resolution texts and move the
            // stitch region overlay.
            this.VM.UpdateStitchMaxImgSizeInfo += OnStitchMaxImgSizeInfoReceived;
            this.VM.UpdateCurrentImgSizeInfo += OnCurrentImgSizeInfoReceived;
            this.VM.UpdateStitchAeraInfo += this.OnStitchAeraInfoReceived;
            // When Image_Stitch is laid out again, the overlay is rebuilt from the last fractions
            // received, so it keeps tracking the image when the window is resized.
            this.Image_Stitch.SizeChanged += this.OnImageStitchSizeChanged;
        }

        /// <summary>
        /// 监听DPI变化的改变
        /// </summary>
        private void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e) 
        {
            // The primary screen size in device-independent units is compared exactly: only
            // 3840x2160 selects the 2160p styles, and every other size, including 1920x1080, falls
            // back to 1440p. A 3840x2160 screen at 150% scaling reports 2560x1440 and so gets
            // 1440p.
            var width = SystemParameters.PrimaryScreenWidth;
            var height = SystemParameters.PrimaryScreenHeight;
            if (width == 2560 && height == 1440)
            {
                ChangeDpiType(DPI_Type.DPI_1440p);
            }
            else if (width == 3840 && height == 2160)
            {
                ChangeDpiType(DPI_Type.DPI_2160p);
            }
            else
            {
                //默认1440p
                ChangeDpiType(DPI_Type.DPI_1440p);
            }
        }

        /// <summary>
        /// 切换DPI对应的控件样式资源
        /// </summary>
        private void ChangeDpiType(DPI_Type type)
        {
            // dpi_type is static and starts as DPI_1440p, so a first call asking for 1440p returns
            // here without reordering dictionaries or touching BottomGrid.Height.
            if (dpi_type == type)
            {
                return;
            }

            string styleUri = null;
            switch (type)
            {
                case DPI_Type.DPI_1080p:
                    styleUri = uri_1080p;
                    // Each style also fixes BottomGrid.Height at 35, 50 or 80, but at startup
                    // LoadTips runs afterwards and sets the height from the language instead.
                    this.BottomGrid.Height = 35;
                    break;
                case DPI_Type.DPI_1440p:
                    styleUri = uri_1440p;
                    this.BottomGrid.Height = 50;
                    break;
                case DPI_Type.DPI_2160p:
                    styleUri = uri_2160p;
                    this.BottomGrid.Height = 80;
                    break;
                default:
                    break;
            }

            // WPF searches merged dictionaries from last to first, so moving the matching
            // dictionary to the end lets its keys override the same keys in the other style
            // dictionaries.
            var mergedDictionaries = System.Windows.Application.Current.Resources.MergedDictionaries;
            // ToList takes a snapshot to search, so the live collection can be changed afterwards;
            // the first dictionary whose Source string equals styleUri is used.
            ResourceDictionary styleDictionary = mergedDictionaries.ToList()
                .FirstOrDefault(dictionary => dictionary.Source.OriginalString.Equals(styleUri));
            if (styleDictionary != null)
            {
                // 重新加入使其优先生效
                mergedDictionaries.Remove(styleDictionary);
                mergedDictionaries.Add(styleDictionary);
            }

            // The type is recorded even when no matching dictionary was found, so a later call
            // with the same type returns early.
            dpi_type = type;
        }

        /// <summary>
        /// 读取配置中的语言设置
        /// </summary>
        private void LoadLanguageMode()
        {
            // The language value is read from a section named after the project; it is a language
            // file name, and the switch below maps each known name to an enum value.
            string language = ReadIniFile(ModelType.Camera.projectName, "language", $@"C:\Users\Public\Documents\setting\app\{ModelType.Camera.projectName}.ini");
            switch (language)
            {
                case "0x0804.ini":
                    langue_type = LangueType.SimplifiedChinese;
                    break;
                case "0x0404.ini":
                    langue_type = LangueType.TraditionalChinese;
                    break;
                case "0x0409.ini":
                    langue_type = LangueType.English;
                    break;
                case "0x0411.ini":
                    langue_type = LangueType.Japanese;
                    break;
                case "0x0419.ini":
                    langue_type = LangueType.Russian;
                    break;
                case "0x040A.ini":
                    langue_type = LangueType.Spanish;
                    break;
                case "0x0416.ini":
                    langue_type = LangueType.Portuguese;
                    break;
                // An unknown or empty value leaves langue_type as it was; being static, that is
                // the language last loaded by any instance, or SimplifiedChinese the first time.
                default:
                    break;
            }
        }

        /// <summary>
        /// 加载语言资源
        /// </summary>
        private void LoadTips()
        {
            string languageUri = null;
            switch (langue_type)
            {
                case LangueType.SimplifiedChinese:
                    languageUri = uri_SimplifiedChinese;
                    // The height set here replaces the one set by ChangeDpiType: 35 for the two
                    // Chinese variants and 50 for every other language.
                    this.BottomGrid.Height = 35;
                    break;
                case LangueType.TraditionalChinese:
                    languageUri = uri_TraditionalChinese;
                    this.BottomGrid.Height = 35;
                    break;
                case LangueType.English:
                    languageUri = uri_English;
                    this.BottomGrid.Height = 50;
                    break;
                case LangueType.Japanese:
                    languageUri = uri_Japanese;
                    this.BottomGrid.Height = 50;
                    break;
                case LangueType.Russian:
                    languageUri = uri_Russian;
                    this.BottomGrid.Height = 50;
                    break;
                case LangueType.Spanish:
                    languageUri = uri_Spanish;
                    this.BottomGrid.Height = 50;
                    break;
                case LangueType.Portuguese:
                    languageUri = uri_Portuguese;
                    this.BottomGrid.Height = 50;
                    break;
                default:
                    break;
            }

            // Same move-to-the-end step as ChangeDpiType, so the chosen language's strings
            // override those of other merged language dictionaries in every later FindResource
            // call.
            var mergedDictionaries = System.Windows.Application.Current.Resources.MergedDictionaries;
            ResourceDictionary languageDictionary = mergedDictionaries.ToList()
                .FirstOrDefault(dictionary => dictionary.Source.OriginalString.Equals(languageUri));
            if (languageDictionary != null)
            {
                // 重新加入使其优先生效
                mergedDictionaries.Remove(languageDictionary);
                mergedDictionaries.Add(languageDictionary);
            }
        }

        /// <summary>
        /// 根据按钮可用状态更新按钮图标
        /// </summary>
        private void UpdateUiByStitchMode()
        {
            // Snap and Cut only get their disabled icon here, because they also have a pressed
            // look that callers set themselves; the other four buttons get their enabled or
            // disabled icon straight from IsEnabled.
            if (!this.Btn_Snap.IsEnabled)
            {
                this.Btn_Snap.Background = (Brush)this.FindResource("Snap_UnEnable");
            }
            if (!this.Btn_CutImg.IsEnabled)
            {
                this.Btn_CutImg.Background = (Brush)this.FindResource("CutImg_UnEnable");
            }
            this.Btn_Refresh.Background = (Brush)this.FindResource(this.Btn_Refresh.IsEnabled ? "Refresh_Enable" : "Refresh_UnEnable");
            this.Btn_ImportImg.Background = (Brush)this.FindResource(this.Btn_ImportImg.IsEnabled ? "ImportImg_Enable" : "ImportImg_UnEnable");
            this.Btn_Revoke.Background = (Brush)this.FindResource(this.Btn_Revoke.IsEnabled ? "Revoke_Enable" : "Revoke_UnEnable");
            this.Btn_Save.Background = (Brush)this.FindResource(this.Btn_Save.IsEnabled ? "Save_Enable" : "Save_UnEnable");
        }

        /// <summary>
        /// 初始化录屏计时器
        /// </summary>
        private void InitTimer()
        {
            // The one-second tick only blinks the record dot and refreshes the timer text; the
            // timer runs only between starting and stopping a recording.
            this.dispatcherTimer.Tick += DispatcherTimer_Tick;
            this.dispatcherTimer.Interval = TimeSpan.FromSeconds(1);
        }

        /// <summary>
        /// 初始化裁剪遮罩画刷
        /// </summary>
        private void InitCropData()
        {
            // Only the brush colors are set here; UpdateCropMask later replaces the geometry of
            // these two static drawings on every crop change.
            cropAeraDrawing.Brush = new SolidColorBrush(cropAeraColor);
            otherAeraDrawing.Brush = new SolidColorBrush(cropOtherAeraColor);
        }

        /// <summary>
        /// Click重载鼠标按键事件,可拖动大小
        /// </summary>
        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Lets the user move the main window by dragging this border.
            Application.Current.MainWindow.DragMove();
        }

        /// <summary>
        /// 拼接图像的大小信息
        /// </summary>
        private void OnStitchMaxImgSizeInfoReceived(int width = 0, int height = 0)
        {
            // Dispatcher.Invoke runs the update on the UI thread and blocks the caller until the
            // text is set; when Application.Current is null the update is skipped. Example: 4000
            // and 1500 append "4000x1500" to the MaximumResolution text, while a zero in either
            // dimension appends the Loading text.
            System.Windows.Application.Current?.Dispatcher.Invoke(() =>
            {
                String str = (String)this.FindResource("UiName.MaximumResolution");
                if (width > 0 && height > 0)
                {
                    str += width.ToString() + "x" + height.ToString();
                }
                else
                {
                    str += (String)this.FindResource("UiName.Loading");
                }
                this.TextBlock_MaxStitchSize.Text = str;
            });
        }

        /// <summary>
        /// 更新当前图像的拼接大小信息
        /// </summary>
        private void OnCurrentImgSizeInfoReceived(int width = 0, int height = 0)
        {
            // Like the maximum-size handler, but a non-positive size leaves only the label with
            // nothing after it.
            System.Windows.Application.Current?.Dispatcher.Invoke(() =>
            {
                String str = (String)this.FindResource("UiName.CurrentResolution");
                if (width > 0 && height > 0)
                {
                    str += width.ToString() + "x" + height.ToString();
                }
                this.TextBlock_CurrentStitchSize.Text = str;
            });
        }

        /// <summary>
        /// 拼接中的错误信息更新
        /// </summary>
        private void OnStitchErrInfoReceived(string message)
        {
            // Shows the message in TextBlock_RunTips on the UI thread.
            System.Windows.Application.Current?.Dispatcher.Invoke(() =>
            {
                TextBlock_RunTips.Text = message;
            });
        }

        /// <summary>
        /// Last stitch region as fractions of the displayed image, kept so OnImageStitchSizeChanged
        /// can reposition the overlay without waiting for a new callback.
        /// </summary>
        double stitchAeraXScale;
        double stitchAeraYScale;
        double stitchAeraWidthScale;
        double stitchAeraHeightScale;

        /// <summary>
        /// 更新拼接主界面中识别区域
        /// </summary>
        private void OnStitchAeraInfoReceived(double xScale, double yScale, double widthScale, double heightScale)
        {
            // The fractions are stored before dispatching, so a resize handled after this point
            // already uses the new values.
            this.stitchAeraXScale = xScale;
            this.stitchAeraYScale = yScale;
            this.stitchAeraWidthScale = widthScale;
            this.stitchAeraHeightScale = heightScale;

            System.Windows.Application.Current?.Dispatcher.Invoke(() =>
            {
                // gridStart is where the unzoomed image begins when centered inside Stitch_Grid;
                // the fractions are scaled by image size and zoom, then shifted by the pan offset.
                // Example: grid 1000 wide, image 800, zoom 1, no pan, xScale 0.25 and widthScale
                // 0.5 give a left margin of 100 + 200 = 300 and a width of 400.
                var gridStartX = 0.5 * (this.Stitch_Grid.ActualWidth - this.Image_Stitch.ActualWidth);
                var gridStartY = 0.5 * (this.Stitch_Grid.ActualHeight - this.Image_Stitch.ActualHeight);
                // The border is 0.5% of the image's shorter side, e.g. 3 for an 800x600 image.
                this.StitchAera.BorderThickness = new Thickness(0.005 * Math.Min(this.Image_Stitch.ActualWidth, this.Image_Stitch.ActualHeight));
                this.StitchAera.Width = widthScale * this.Image_Stitch.ActualWidth * this.StitchImageScaleform.ScaleX;
                this.StitchAera.Height = heightScale * this.Image_Stitch.ActualHeight * this.StitchImageScaleform.ScaleY;
                this.StitchAera.SetValue(MarginProperty, new Thickness(gridStartX + xScale * this.Image_Stitch.ActualWidth * this.StitchImageScaleform.ScaleX + this.StitchImageTransform.X,
                                                                       gridStartY + yScale * this.Image_Stitch.ActualHeight * this.StitchImageScaleform.ScaleY + this.StitchImageTransform.Y,
                                                                       0, 0));
            });
        }

        /// <summary>
        /// Same placement as OnStitchAeraInfoReceived but from the stored fractions; before the
        /// first callback they are all 0, so the overlay stays at zero size in the top-left corner
        /// of the image.
        /// </summary>
        private void OnImageStitchSizeChanged(object sender, EventArgs e)
        {
            var gridStartX = 0.5 * (this.Stitch_Grid.ActualWidth - this.Image_Stitch.ActualWidth);
            var gridStartY = 0.5 * (this.Stitch_Grid.ActualHeight - this.Image_Stitch.ActualHeight);
            this.StitchAera.BorderThickness = new Thickness(0.005 * Math.Min(this.Image_Stitch.ActualWidth, this.Image_Stitch.ActualHeight));
            this.StitchAera.Width = this.stitchAeraWidthScale * this.Image_Stitch.ActualWidth * this.StitchImageScaleform.ScaleX;
            this.StitchAera.Height = this.stitchAeraHeightScale * this.Image_Stitch.ActualHeight * this.StitchImageScaleform.ScaleY;
            this.StitchAera.SetValue(MarginProperty, new Thickness(gridStartX + this.stitchAeraXScale * this.Image_Stitch.ActualWidth * this.StitchImageScaleform.ScaleX + this.StitchImageTransform.X,
                                                                    gridStartY + this.stitchAeraYScale * this.Image_Stitch.ActualHeight * this.StitchImageScaleform.ScaleY + this.StitchImageTransform.Y,
                                                                    0,
                                                                    0));
        }


        /// <summary>
        /// 定时显示录屏状态
        /// </summary>
        private void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                // Ticks while not recording change nothing.
                if (IsRecording)
                {
                    // 切换录制状态提示的显示和隐藏
                    ellipseRecord.Visibility = ellipseRecord.Visibility == Visibility.Hidden ? Visibility.Visible : Visibility.Hidden;

                    // 更新计时器显示 (小时、分钟、秒)
                    string hoursString = stopTimer.Elapsed.Hours.ToString().PadLeft(2, '0');
                    string minutesString = stopTimer.Elapsed.Minutes.ToString().PadLeft(2, '0');
                    string secondsString = stopTimer.Elapsed.Seconds.ToString().PadLeft(2, '0');

                    // Hours is the hours part of the elapsed TimeSpan, so it wraps to 00 after a
                    // full day; each part is padded to two digits, e.g. 1 h 5 min 9 s shows
                    // 01:05:09.
                    TextBlock_Timer.Text = $"{hoursString}:{minutesString}:{secondsString}";
                }
            });
        }

        /// <summary>
        /// 自动拼接模式的Click事件
        /// </summary>
        private void Btn_AutoStitch_Click(object sender, RoutedEventArgs e)
        {
            // Clicking the mode that is already active returns at once, leaving capture, crop and
            // buttons untouched.
            if (last_stitch_mode == StitchMode.AutoStitch)
            {
                return;
            }

            //取消预览
            PreviewUniGrid.Columns = 2;
            // Two columns with Image_Grid visible show the live video beside the stitch result;
            // static mode instead collapses the video and uses one column.
            Image_Grid.Visibility = Visibility.Visible;
            this.StitchAera.Width = 0;
            this.StitchAera.Height = 0;
            this.StitchAera.Visibility = Visibility.Hidden;
            
            // 设置拼接模式
            stitch_mode = StitchMode.AutoStitch;
            last_stitch_mode = stitch_mode;
            // Clearing CaptureToStitch stops any capture run by the previous mode before the new
            // mode is handed to the view model.
            this.VM.CaptureToStitch = false;
            this.VM.stitch_mode = stitch_mode;

            // 设置按钮状态
            this.Btn_Refresh.IsEnabled = false;
            this.Btn_Save.IsEnabled = false;
            this.Btn_AutoStitch.IsEnabled = false;
            this.Btn_ManualStitch.IsEnabled = true;
            this.Btn_StaticStitch.IsEnabled = true;
            this.Btn_ImportImg.IsEnabled = false;
            this.Btn_Snap.IsEnabled = true;

            this.cameraTitle.Text = (String)this.FindResource("UiName.AutoStitch");
            this.Btn_AutoStitch.Background = (Brush)this.FindResource("AutoStitch_Pressed");
            this.Btn_ManualStitch.Background = (Brush)this.FindResource("ManualStitch_Enable");
            this.Btn_StaticStitch.Background = (Brush)this.FindResource("StaticStitch_Enable");
            this.Btn_Snap.Background = (Brush)this.FindResource("Snap_Enable");

            // 初始化UI
            this.UpdateUiByStitchMode();

            // 设置其他状态
            if (is_croping)
            {
                // Leaving crop mode on a mode switch hides the crop box and restores the Cut
                // button's normal icon while keeping it enabled; with no crop active, Cut is
                // disabled and stays so until a stopped capture in Btn_Snap_Click enables it.
                this.Btn_CutImg.Background = (Brush)this.FindResource("CutImg_Enable");
                this.CropAera.Visibility = Visibility.Hidden;
                is_croping = false;
            }
            else
            {
                this.Btn_CutImg.IsEnabled = false;
                this.Btn_CutImg.Background = (Brush)this.FindResource("CutImg_UnEnable");
            }
            // The next crop starts from a fresh centered box, since the stitched image will
            // change.
            need_reset_crop_rect = true;
        }

        /// <summary>
        /// 手动拼接模式的Click事件
        /// </summary>
        private void Btn_ManualStitch_Click(object sender, RoutedEventArgs e)
        {
            if (last_stitch_mode == StitchMode.ManualStitch)
            {
                return;
            }

            //取消预览
            PreviewUniGrid.Columns = 2;
            Image_Grid.Visibility = Visibility.Visible;

            this.StitchAera.Width = 0;
            this.StitchAera.Height = 0;
            this.StitchAera.Visibility = Visibility.Hidden;


            // 设置拼接模式
            stitch_mode = StitchMode.ManualStitch;
            last_stitch_mode = stitch_mode;
            this.VM.CaptureToStitch = false;
            this.VM.stitch_mode = stitch_mode;

            // In manual mode Cut, Save, Refresh and Revoke all start disabled, and only Snap can
            // start work.
            this.Btn_Refresh.IsEnabled = false;
            this.Btn_Revoke.IsEnabled = false;
            this.Btn_CutImg.IsEnabled = false;
            this.Btn_Save.IsEnabled = false;
            this.Btn_AutoStitch.IsEnabled = true;
            this.Btn_ManualStitch.IsEnabled = false;
            this.Btn_StaticStitch.IsEnabled = true;
            this.Btn_ImportImg.IsEnabled = false;
            this.Btn_Snap.IsEnabled = true;

            this.cameraTitle.Text = (String)this.FindResource("UiName.ManualStitch");
            this.Btn_AutoStitch.Background = (Brush)this.FindResource("AutoStitch_Enable");
            this.Btn_ManualStitch.Background = (Brush)this.FindResource("ManualStitch_Pressed");
            this.Btn_StaticStitch.Background = (Brush)this.FindResource("StaticStitch_Enable");
            this.Btn_Snap.Background = (Brush)this.FindResource("Snap_Enable");

            // 初始化UI
            this.UpdateUiByStitchMode();

            // 设置其他状态
            if (is_croping)
            {
                this.Btn_CutImg.Background = (Brush)this.FindResource("CutImg_Enable");
                this.CropAera.Visibility = Visibility.Hidden;
                is_croping = false;
            }
            need_reset_crop_rect = true;
        }

        /// <summary>
        /// 静态图拼接模式的Click事件
        /// </summary>
        private void Btn_StaticStitch_Click(object sender, RoutedEventArgs e)
        {
            if (last_stitch_mode == StitchMode.StaticStitch)
            {
                return;
            }

            // Static mode stitches imported files rather than live frames: the video panel is
            // collapsed, Import is enabled and Snap disabled.
            Image_Grid.Visibility = Visibility.Collapsed;
            PreviewUniGrid.Columns = 1;

            this.StitchAera.Width = 0;
            this.StitchAera.Height = 0;
            this.StitchAera.Visibility = Visibility.Hidden;
            this.Stitch_Grid_Preview.Visibility = Visibility.Hidden;

            // 设置拼接模式
            stitch_mode = StitchMode.StaticStitch;
            last_stitch_mode = stitch_mode;
            this.VM.CaptureToStitch = false;
            this.VM.stitch_mode = stitch_mode;

            this.Btn_Save.IsEnabled = false;
            this.Btn_Refresh.IsEnabled = false;
            this.Btn_AutoStitch.IsEnabled = true;
            this.Btn_ManualStitch.IsEnabled = true;
            this.Btn_StaticStitch.IsEnabled = false;
            // Import is the only way to feed images in this mode.
            this.Btn_ImportImg.IsEnabled = true;
            this.Btn_Snap.IsEnabled = false;

            this.cameraTitle.Text = (String)this.FindResource("UiName.StaticStitch");
            this.Btn_AutoStitch.Background = (Brush)this.FindResource("AutoStitch_Enable");
            this.Btn_ManualStitch.Background = (Brush)this.FindResource("ManualStitch_Enable");
            this.Btn_StaticStitch.Background = (Brush)this.FindResource("StaticStitch_Pressed");

            // 初始化UI
            this.UpdateUiByStitchMode();

            // 设置其他状态
            if (is_croping)
            {
                this.Btn_CutImg.Background = (Brush)this.FindResource("CutImg_Enable");
                this.CropAera.Visibility = Visibility.Hidden;
                is_croping = false;
            }
            need_reset_crop_rect = true;
        }

        /// <summary>
        /// 导入图片
        /// </summary>
        private void Btn_ImportImg_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog file = new OpenFileDialog();
            file.InitialDirectory = this.FilePath;
            file.Multiselect = true;    // 可同时选择多个图像
            file.Filter = "图像文件|*.jpg;*.jpeg;*.png;*.bmp;*.tiff";  // 设置图像文件的过滤条件

            // Every selected file is read before anything reaches the view model; the first
            // unreadable file or unsupported channel count aborts the whole import with a message.
            if (file.ShowDialog() == true)
            {
                List<Mat> imgList = new List<Mat>();

                foreach (var name in file.FileNames)
                {
                    // 判断图像
                    var img = Cv2.ImRead(name, ImreadModes.Unchanged);
                    // ImreadModes.Unchanged keeps alpha and single-channel data as stored, so
                    // grayscale files fail the channel check below; an unreadable path gives an
                    // empty Mat.
                    if (img.Empty())
                    {
                        MessageBox.Show("图像不能为空图像！");
                        return;
                    }
                    if (img.Channels() != 3 && img.Channels() != 4)
                    {
                        MessageBox.Show("图像颜色通道必须为3通道或4通道！");
                        return;
                    }
                    if (img.Channels() == 4)
                    {
                        // Four-channel images are converted in place to three-channel BGR, so
                        // every Mat passed on has three channels.
                        Cv2.CvtColor(img, img, ColorConversionCodes.BGRA2BGR);
                    }

                    imgList.Add(img);
                }

                // At least two images are needed; a single selected file is rejected here after
                // being read.
                if (imgList.Count() < 2)
                {
                    MessageBox.Show("拼接图像至少需要2张！");
                    return;
                }

                // The images are handed over before CaptureToStitch is set; the watcher thread
                // below treats the flag turning false as the end of stitching.
                this.VM.SetStitchImgList(imgList);
                this.VM.CaptureToStitch = true;

                // 创建新线程来监控拼接结果
                Thread result_thread = new Thread(() =>
                {
                    // Polls the flag every 10 ms on its own thread so the UI thread stays free
                    // while stitching runs; the loop ends only when the flag is cleared.
                    while (this.VM.CaptureToStitch)
                    {
                        Thread.Sleep(10);
                    }

                    // The result is applied through Dispatcher.Invoke because the buttons belong
                    // to the UI thread; the loading window is closed whether or not stitching
                    // succeeded.
                    this.Dispatcher.Invoke(() =>
                    {
                        this.load_control.Close();
                        // Cut and Save are enabled only when GetStitchRestultMark reports a usable
                        // result.
                        if (this.VM.GetStitchRestultMark())
                        {
                            this.Btn_CutImg.IsEnabled = true;
                            this.Btn_Save.IsEnabled = true;
                            this.Btn_CutImg.Background = (Brush)this.FindResource("CutImg_Enable");
                            this.Btn_Save.Background = (Brush)this.FindResource("Save_Enable");
                        }
                    });
                });

                // The thread starts before load_control is created, but its closing delegate runs
                // on the UI thread, which is still inside this handler until the loading window
                // has been created and shown.
                result_thread.Start();

                // The loading window is modeless, so Show returns at once and the handler finishes
                // while stitching continues.
                load_control = new LoadingControl();
                load_control.Owner = System.Windows.Application.Current.MainWindow;
                load_control.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                load_control.LoadingText.Text = "拼接中...";
                load_control.Show();
            }
        }

        /// <summary>
        /// 清空拼接的背景，为新一轮的拼接做准备
        /// </summary>
        private void Btn_Refresh_Click(object sender, RoutedEventArgs e)
        {
            // Read before the switch so the auto-mode branch can tell whether a capture is
            // running; while one runs the overlay and buttons are left alone, but the view model
            // is still reset below.
            bool isCapturing = this.VM.CaptureToStitch;

            switch (stitch_mode)
            {
                case StitchMode.AutoStitch:
                    if (!isCapturing)
                    {
                        this.StitchAera.Width = 0;
                        this.StitchAera.Height = 0;
                        this.StitchAera.Visibility = Visibility.Hidden;
                        this.Btn_Snap.Background = (Brush)this.FindResource("Snap_Enable");

                        this.Btn_Refresh.IsEnabled = false;
                        this.Btn_CutImg.IsEnabled = false;
                        this.Btn_Save.IsEnabled = false;
                        this.Btn_Refresh.Background = (Brush)this.FindResource("Refresh_UnEnable");
                        this.Btn_CutImg.Background = (Brush)this.FindResource("CutImg_UnEnable");
                        this.Btn_Save.Background = (Brush)this.FindResource("Save_UnEnable");
                    }
                    break;
                case StitchMode.ManualStitch:
                    this.Btn_Refresh.IsEnabled = false;
                    this.Btn_CutImg.IsEnabled = false;
                    this.Btn_Save.IsEnabled = false;
                    this.Btn_Refresh.Background = (Brush)this.FindResource("Refresh_UnEnable");
                    this.Btn_CutImg.Background = (Brush)this.FindResource("CutImg_UnEnable");
                    this.Btn_Save.Background = (Brush)this.FindResource("Save_UnEnable");
                    break;
                case StitchMode.StaticStitch:
                    this.Btn_Refresh.IsEnabled = false;
                    this.Btn_CutImg.IsEnabled = false;
                    this.Btn_Save.IsEnabled = false;
                    this.Btn_Refresh.Background = (Brush)this.FindResource("Refresh_UnEnable");
                    this.Btn_CutImg.Background = (Brush)this.FindResource("CutImg_UnEnable");
                    this.Btn_Save.Background = (Brush)this.FindResource("Save_UnEnable");
                    break;
                default:
                    break;
            }

            // Every path marks the crop box for re-centering and calls ResetStitch, whatever the
            // mode and capture state.
            need_reset_crop_rect = true;
            this.VM.ResetStitch();
        }

        /// <summary>
        /// 开始拼接
        /// </summary>
        private void Btn_Snap_Click(object sender, RoutedEventArgs e)
        {
            // In auto mode each click toggles capture by writing the negation of the flag read
            // here after updating the UI; in manual mode every click sets it to true; in static
            // mode the handler does nothing.
            bool isCapturing = this.VM.CaptureToStitch;

            if (stitch_mode == StitchMode.AutoStitch)
            {
                // Stopping: the mode buttons, Refresh, Cut and Save become usable and the
                // cylindrical checkbox and sensitivity list unlock; the capture box returns only
                // if cylindrical stitching is still checked.
                if (isCapturing)
                {
                    this.StitchAera.Visibility = Visibility.Hidden;
                    this.Btn_AutoStitch.IsEnabled = true;
                    this.Btn_ManualStitch.IsEnabled = true;
                    this.Btn_StaticStitch.IsEnabled = true;
                    this.Btn_ManualStitch.Background = (Brush)this.FindResource("ManualStitch_Enable");
                    this.Btn_StaticStitch.Background = (Brush)this.FindResource("StaticStitch_Enable");
                    this.Btn_Snap.Background = (Brush)this.FindResource("Snap_Enable");
                    this.Btn_ImportImg.IsEnabled = false;
                    this.Btn_Refresh.IsEnabled = true;
                    this.Btn_Revoke.IsEnabled = false;
                    this.Btn_CutImg.IsEnabled = true;
                    this.Btn_CutImg.Background = (Brush)this.FindResource("CutImg_Enable");
                    this.Btn_Save.IsEnabled = true;
                    this.Chk_CylindricalStitch.IsEnabled = true;
                    this.Cb_StitchSensitivity.IsEnabled = true;
                    if(this.Chk_CylindricalStitch.IsChecked == true)
                    {
                        this.CaptureArea.Visibility = Visibility.Visible;
                    }
                    this.UpdateUiByStitchMode();

                    this.VM.CaptureToStitch = !isCapturing;
                }
                else
                {
                    // Starting: zoom and pan are reset, the other two modes, Cut and the
                    // cylindrical and sensitivity controls are locked, the capture box is hidden,
                    // and Save and Refresh stay usable.
                    this.ResetStitchImageRenderTransform();
                    this.Btn_AutoStitch.IsEnabled = true;
                    this.Btn_ManualStitch.IsEnabled = false;
                    this.Btn_StaticStitch.IsEnabled = false;
                    this.Btn_ManualStitch.Background = (Brush)this.FindResource("ManualStitch_UnEnable");
                    this.Btn_StaticStitch.Background = (Brush)this.FindResource("StaticStitch_UnEnable");
                    this.Btn_Snap.Background = (Brush)this.FindResource("Snap_Pressed");
                    this.Btn_ImportImg.IsEnabled = false;
                    this.Btn_Refresh.IsEnabled = true;
                    this.Btn_Revoke.IsEnabled = false;
                    this.Btn_CutImg.IsEnabled = false;
                    this.Btn_CutImg.Background = (Brush)this.FindResource("CutImg_UnEnable");
                    this.Btn_Save.IsEnabled = true;
                    this.Chk_CylindricalStitch.IsEnabled = false;
                    this.Cb_StitchSensitivity.IsEnabled = false;
                    this.CaptureArea.Visibility = Visibility.Hidden;
                    this.UpdateUiByStitchMode();

                    // The stitch region starts at zero size but visible, so it appears as soon as
                    // OnStitchAeraInfoReceived supplies fractions.
                    need_reset_crop_rect = true;
                    this.StitchAera.Width = 0;
                    this.StitchAera.Height = 0;
                    this.StitchAera.Visibility = Visibility.Visible;

                    this.VM.CaptureToStitch = !isCapturing;
                }

            }
            else if (stitch_mode == StitchMode.ManualStitch)
            {
                // Manual mode resets zoom on every click; when no capture is running yet it also
                // unlocks the modes, Refresh, Cut and Save and shows the zero-size stitch region.
                this.ResetStitchImageRenderTransform();

                if (!isCapturing)
                {
                    this.Btn_AutoStitch.IsEnabled = true;
                    this.Btn_ManualStitch.IsEnabled = true;
                    this.Btn_StaticStitch.IsEnabled = true;
                    this.Btn_ImportImg.IsEnabled = false;
                    this.Btn_Revoke.IsEnabled = false;
                    this.Btn_Refresh.IsEnabled = true;
                    this.Btn_CutImg.IsEnabled = true;
                    this.Btn_CutImg.Background = (Brush)this.FindResource("CutImg_Enable");
                    this.Btn_Save.IsEnabled = true;
                    this.StitchAera.Width = 0;
                    this.StitchAera.Height = 0;
                    this.StitchAera.Visibility = Visibility.Visible;
                }

                this.UpdateUiByStitchMode();
                // Set to true on every click, so repeated clicks never turn capture off as they do
                // in auto mode.
                this.VM.CaptureToStitch = true;
            }
        }

        /// <summary>
        /// 开始录屏
        /// </summary>
        private void Btn_ScreenRecord_Checked(object sender, RoutedEventArgs e)
        {
            StackPanel_RecordTimer.Visibility = Visibility.Visible;

            //开始录屏
            var screenWidth = WF.Screen.PrimaryScreen.Bounds.Width;
            // The primary screen bounds from Windows Forms give the size text passed to the
            // recorder, e.g. "1920x1080".
            var screenHeight = WF.Screen.PrimaryScreen.Bounds.Height;
            var screenInfo = $"{screenWidth}x{screenHeight}";
            // The file name is the start time as yyyyMMddHHmmss plus .mp4, so two recordings
            // started within the same second get the same name.
            string fileName = DateTime.Now.ToString("yyyyMMddHHmmss") + ".mp4";
            string curPath = Environment.CurrentDirectory;
            string edofPath = "edof";
            // ffmpeg.exe is looked up in an edof folder under the current working directory, which
            // depends on how the process was started.
            string ffmpegPath = System.IO.Path.Combine(curPath, edofPath, "ffmpeg.exe");

            // On a missing executable or save path the toggle is unchecked again; that raises the
            // Unchecked handler, which does nothing because IsRecording is still false.
            if (!File.Exists(ffmpegPath))
            {
                DialogManager.ShowMessageAsync(Application.Current.MainWindow as MetroWindow, "", "没有找到录屏路径");
                Btn_ScreenRecord.IsChecked = false;
                return;
            }

            // Each use of FilePath here and below re-reads the ini file and may create the folder.
            if (string.IsNullOrEmpty(FilePath))
            {
                DialogManager.ShowMessageAsync(Application.Current.MainWindow as MetroWindow, "", "没有找到录屏路径");
                Btn_ScreenRecord.IsChecked = false;
                return;
            }

            var video_output_path = System.IO.Path.Combine(FilePath, fileName);

            //开始计数
            this.dispatcherTimer.Start();
            // The stopwatch and the display timer start before the recorder, so the shown time
            // includes any time spent inside RecordHelper.Instance.Start.
            this.stopTimer.Start();

            //开启状态
            IsRecording = true;

            //开始视频录制
            RecordHelper.Instance.Start(video_output_path, 15, ffmpegPath, FilePath, screenInfo);
        }

        /// <summary>
        /// 停止录屏
        /// </summary>
        private void Btn_ScreenRecord_UnChecked(object sender, RoutedEventArgs e)
        {
            // Only acts while recording, so an uncheck after a failed start, or the call from
            // Button_CloseShell_Click with nothing recording, does not call Stop.
            if (IsRecording)
            {

                // 停止计数
                stopTimer.Stop();
                // Reset zeroes the stopwatch so the next recording's time starts from 00:00:00.
                stopTimer.Reset();
                dispatcherTimer.Stop();

                //开启状态
                IsRecording = false;

                //停止录屏
                RecordHelper.Instance.Stop();
                this.TextBlock_Timer.Text = "";

                StackPanel_RecordTimer.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 撤销页面
        /// </summary>
        private void Btn_Revoke_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// 裁剪图像
        /// </summary>
        private void Btn_CutImg_Click(object sender, RoutedEventArgs e)
        {
            // Toggles crop mode. Entering locks all three mode buttons and greys the two inactive
            // ones; leaving unlocks them, restores the icons for the current mode and removes the
            // mask.
            if (!is_croping)
            {
                this.Btn_AutoStitch.IsEnabled = false;
                this.Btn_ManualStitch.IsEnabled = false;
                this.Btn_StaticStitch.IsEnabled = false;
                switch (stitch_mode)
                {
                    case StitchMode.AutoStitch:
                        this.Btn_ManualStitch.Background = (Brush)this.FindResource("ManualStitch_UnEnable");
                        this.Btn_StaticStitch.Background = (Brush)this.FindResource("StaticStitch_UnEnable");
                        break;
                    case StitchMode.ManualStitch:
                        this.Btn_AutoStitch.Background = (Brush)this.FindResource("AutoStitch_UnEnable");
                        this.Btn_StaticStitch.Background = (Brush)this.FindResource("StaticStitch_UnEnable");
                        break;
                    case StitchMode.StaticStitch:
                        this.Btn_AutoStitch.Background = (Brush)this.FindResource("AutoStitch_UnEnable");
                        this.Btn_ManualStitch.Background = (Brush)this.FindResource("ManualStitch_UnEnable");
                        break;
                    default:
                        break;
                }
                this.Btn_CutImg.Background = (Brush)this.FindResource("CutImg_Pressed");


                // The box is rebuilt only when need_reset_crop_rect was set by a mode change,
                // refresh, new auto capture, save or leaving crop; with no stitched image the flag
                // is still cleared and the old box is shown.
                if (need_reset_crop_rect)
                {
                    need_reset_crop_rect = false;

                    if (this.VM.StitchImageSource != null)
                    {
                        // The new box is half the image size and centered on Stitch_Grid. Example:
                        // grid 1000x800 and image 800x600 give a 400x300 box with margin (300,
                        // 250).
                        var gridStartX = 0.5 * this.Stitch_Grid.ActualWidth;
                        var gridStartY = 0.5 * this.Stitch_Grid.ActualHeight;

                        this.CropAera.Width = 0.5 * this.Image_Stitch.ActualWidth;
                        this.CropAera.Height = 0.5 * this.Image_Stitch.ActualHeight;

                        // Left and Top alignment make the margin an absolute offset from the
                        // grid's top-left corner, which the move, mask and save code all rely on.
                        this.CropAera.SetValue(HorizontalAlignmentProperty, HorizontalAlignment.Left);
                        this.CropAera.SetValue(VerticalAlignmentProperty, VerticalAlignment.Top);
                        this.CropAera.SetValue(MarginProperty, new Thickness(gridStartX - 0.5 * this.CropAera.Width,
                                                                             gridStartY - 0.5 * this.CropAera.Height,
                                                                             0,
                                                                             0));

                        // Dims everything outside the new box at once.
                        this.UpdateCropMask();
                    }
                }

                this.CropAera.Visibility = Visibility.Visible;
                // The stitch region overlay is hidden while cropping; on leaving it reappears in
                // manual mode, and in auto mode only while a capture is still running.
                this.StitchAera.Visibility = Visibility.Hidden;

                is_croping = true;
            }
            else
            {
                this.Btn_AutoStitch.IsEnabled = true;
                this.Btn_ManualStitch.IsEnabled = true;
                this.Btn_StaticStitch.IsEnabled = true;
                switch (stitch_mode)
                {
                    case StitchMode.AutoStitch:
                        this.Btn_AutoStitch.Background = (Brush)this.FindResource("AutoStitch_Pressed");
                        this.Btn_ManualStitch.Background = (Brush)this.FindResource("ManualStitch_Enable");
                        this.Btn_StaticStitch.Background = (Brush)this.FindResource("StaticStitch_Enable");
                        // In auto mode the stitch region comes back only while a capture is still
                        // running.
                        if (this.VM.CaptureToStitch)
                        {
                            this.StitchAera.Visibility = Visibility.Visible;
                        }
                        break;
                    case StitchMode.ManualStitch:
                        this.Btn_AutoStitch.Background = (Brush)this.FindResource("AutoStitch_Enable");
                        this.Btn_ManualStitch.Background = (Brush)this.FindResource("ManualStitch_Pressed");
                        this.Btn_StaticStitch.Background = (Brush)this.FindResource("StaticStitch_Enable");
                        this.StitchAera.Visibility = Visibility.Visible;
                        break;
                    case StitchMode.StaticStitch:
                        this.Btn_AutoStitch.Background = (Brush)this.FindResource("AutoStitch_Enable");
                        this.Btn_StaticStitch.Background = (Brush)this.FindResource("StaticStitch_Enable");
                        this.Btn_StaticStitch.Background = (Brush)this.FindResource("StaticStitch_Pressed");
                        break;
                    default:
                        break;
                }
                this.Btn_CutImg.Background = (Brush)this.FindResource("CutImg_Enable");
                // Removing the mask restores the image to full opacity.
                this.Image_Stitch.OpacityMask = null;
                this.CropAera.Visibility = Visibility.Hidden;
                need_reset_crop_rect = true;

                is_croping = false;
            }
        }

        /// <summary>
        /// 保存图像
        /// </summary>
        private void Btn_Save_Click(object sender, RoutedEventArgs e)
        {
            // 设置裁剪区域信息
            var cropRect = new WRect(0, 0, 1, 1);
            // Without a crop the whole image is requested as the unit rectangle (0, 0, 1, 1); with
            // one, the box is converted to fractions of the zoomed and panned image. Example: grid
            // 1000, image 800, zoom 1, no pan, box left 300 and width 400 give X = (300 - 100) /
            // 800 = 0.25 and Width = 0.5.
            if (is_croping)
            {
                var imgStartX = 0.5 * (this.Stitch_Grid.ActualWidth - this.Image_Stitch.ActualWidth);
                var imgStartY = 0.5 * (this.Stitch_Grid.ActualHeight - this.Image_Stitch.ActualHeight);
                cropRect.X = (this.CropAera.Margin.Left - imgStartX - this.StitchImageTransform.X) / (this.Image_Stitch.ActualWidth * this.StitchImageScaleform.ScaleX);
                cropRect.Y = (this.CropAera.Margin.Top - imgStartY - this.StitchImageTransform.Y) / (this.Image_Stitch.ActualHeight * this.StitchImageScaleform.ScaleY);
                cropRect.Width = this.CropAera.Width / (this.Image_Stitch.ActualWidth * this.StitchImageScaleform.ScaleX);
                cropRect.Height = this.CropAera.Height / (this.Image_Stitch.ActualHeight * this.StitchImageScaleform.ScaleY);
            }

            // After SavePhoto the UI thread is held here, polling IsImgCanBeSave every 100 ms
            // until the view model sets it; nothing else in this view runs meanwhile.
            this.VM.SavePhoto(cropRect);
            // 开始监测裁剪图像信息
            var previousCursor = this.Cursor;
            // The wait cursor is set on this control for the length of the loop and the earlier
            // cursor is put back afterwards.
            this.Cursor = Cursors.Wait;
            while (!this.VM.IsImgCanBeSave)
            {
                System.Threading.Thread.Sleep(100);
            }
            this.Cursor = previousCursor;

            // 设置界面
            System.Threading.Thread.Sleep(200);
            // After saving from crop mode the mode buttons are unlocked again; in auto and manual
            // modes the static mode button stays disabled.
            if (is_croping)
            {
                switch (stitch_mode)
                {
                    case StitchMode.AutoStitch:
                        this.Btn_AutoStitch.IsEnabled = true;
                        this.Btn_ManualStitch.IsEnabled = true;
                        this.Btn_StaticStitch.IsEnabled = false;
                        this.Btn_AutoStitch.Background = (Brush)this.FindResource("AutoStitch_Pressed");
                        this.Btn_ManualStitch.Background = (Brush)this.FindResource("ManualStitch_Enable");
                        this.Btn_StaticStitch.Background = (Brush)this.FindResource("StaticStitch_UnEnable");
                        break;
                    case StitchMode.ManualStitch:
                        this.Btn_AutoStitch.IsEnabled = true;
                        this.Btn_ManualStitch.IsEnabled = true;
                        this.Btn_StaticStitch.IsEnabled = false;
                        this.Btn_AutoStitch.Background = (Brush)this.FindResource("AutoStitch_Enable");
                        this.Btn_ManualStitch.Background = (Brush)this.FindResource("ManualStitch_Pressed");
                        this.Btn_StaticStitch.Background = (Brush)this.FindResource("StaticStitch_UnEnable");
                        break;
                    case StitchMode.StaticStitch:
                        this.Btn_AutoStitch.IsEnabled = true;
                        this.Btn_ManualStitch.IsEnabled = true;
                        this.Btn_StaticStitch.IsEnabled = true;
                        this.Btn_AutoStitch.Background = (Brush)this.FindResource("AutoStitch_Enable");
                        this.Btn_ManualStitch.Background = (Brush)this.FindResource("ManualStitch_Enable");
                        this.Btn_StaticStitch.Background = (Brush)this.FindResource("StaticStitch_Pressed");
                        break;
                    default:
                        break;
                }
            }
            // Saving always ends crop mode: zoom, pan, mask and box are reset, and the next crop
            // starts centered.
            this.ResetStitchImageRenderTransform();
            this.Btn_CutImg.Background = (Brush)this.FindResource("CutImg_Enable");
            this.CropAera.Visibility = Visibility.Hidden;
            this.Image_Stitch.OpacityMask = null;
            is_croping = false;
            need_reset_crop_rect = true;
        }

        /// <summary>
        /// 关闭摄像头页面
        /// </summary>
        private void Button_CloseShell_Click(object sender, RoutedEventArgs e)
        {
            // The window is closed first and recording stopped afterwards; the Unchecked handler
            // ignores the call when nothing is being recorded.
            System.Windows.Application.Current.MainWindow.Close();
            this.Btn_ScreenRecord_UnChecked(null, null);
        }

        /// <summary>
        /// 录屏
        /// </summary>
        public System.Drawing.Bitmap CaptureScreen(int x, int y, int width, int height)
        {
            // 创建一个与目标区域大小相同的位图
            System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(width, height);

            // 使用Graphics类从屏幕中复制数据到位图中
            using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
            {
                // Copies screen pixels starting at (x, y) into the bitmap's top-left corner; the
                // caller owns the returned bitmap and must dispose it, and a zero or negative size
                // makes the Bitmap constructor throw.
                graphics.CopyFromScreen(x, y, 0, 0, new System.Drawing.Size(width, height));
            }

            return bitmap;
        }

        /// <summary>
        /// 获取配置文件
        /// </summary>
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key,
            string defaultValue, System.Text.StringBuilder value, int size, string filePath);

        /// <summary>
        /// Reads one value through the Win32 GetPrivateProfileString with a 255-character buffer,
        /// so longer values are cut to 254 characters; a missing file, section or key yields the
        /// empty default.
        /// </summary>
        public string ReadIniFile(string section, string key, string filePath)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(255);
            GetPrivateProfileString(section, key, "", sb, 255, filePath);
            return sb.ToString();
        }


        /// <summary>
        /// The one view model created with this view; the constructor makes it the DataContext, so
        /// XAML bindings and every handler here share it.
        /// </summary>
        public CameraViewModel VM
        {
            get { return _vm; }
        }

        /// <summary>
        /// Drag state for the capture box over the live video, kept apart from the crop box's state
        /// so one drag does not drive the other box.
        /// </summary>
        MouseActionEx CaptureMouseAction
        {
            get;
            set;
        }

        /// <summary>
        /// Drag state for the crop box over the stitched result.
        /// </summary>
        MouseActionEx CropMouseAction
        {
            get;
            set;
        }

        /// <summary>
        /// Any Rectangle under the pointer starts a drag with the mouse captured, but one that is
        /// not a named handle leaves MouseLocation at None, so moves do nothing until release;
        /// presses on other elements start no drag.
        /// </summary>
        private void CropPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            MouseLocation = MouseLocationEnum.None;
            if (e.OriginalSource.GetType() == typeof(System.Windows.Shapes.Rectangle))
            {
                System.Windows.Shapes.Rectangle rectangle = (System.Windows.Shapes.Rectangle)e.OriginalSource;

                // Handle names must match the Rectangle names in the XAML exactly; any other name
                // falls to None.
                switch (rectangle.Name)
                {
                    case "Crop_Left":
                        MouseLocation = MouseLocationEnum.Left;
                        break;
                    case "Crop_LeftUp":
                        MouseLocation = MouseLocationEnum.LeftUp;
                        break;
                    case "Crop_Up":
                        MouseLocation = MouseLocationEnum.Up;
                        break;
                    case "Crop_RightUp":
                        MouseLocation = MouseLocationEnum.RightUp;
                        break;
                    case "Crop_Right":
                        MouseLocation = MouseLocationEnum.Right;
                        break;
                    case "Crop_RightDown":
                        MouseLocation = MouseLocationEnum.RightDown;
                        break;
                    case "Crop_Down":
                        MouseLocation = MouseLocationEnum.Down;
                        break;
                    case "Crop_LeftDown":
                        MouseLocation = MouseLocationEnum.LeftDown;
                        break;
                    default:
                        MouseLocation = MouseLocationEnum.None;
                        break;
                }
                // Capturing the mouse keeps move and up events coming to the crop box even when
                // the pointer runs ahead of the handle.
                this.CropAera.CaptureMouse();
                CropMouseAction = MouseActionEx.Drag;
            }
        }

        /// <summary>
        /// Ends the drag, restores the arrow cursor set during resizing and releases the capture.
        /// </summary>
        private void CropPreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            CropMouseAction = MouseActionEx.None;
            this.Cursor = Cursors.Arrow;
            this.CropAera.ReleaseMouseCapture();
        }

        /// <summary>
        /// Leaving also ends the drag; the cursor is put back on the next move instead.
        /// </summary>
        private void CropMouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            CropMouseAction = MouseActionEx.None;
            this.CropAera.ReleaseMouseCapture();
        }

        /// <summary>
        /// Both points are in Stitch_Grid coordinates: the pointer and the crop box's current
        /// top-left corner.
        /// </summary>
        private void CropPreviewMouseMove(object sender, MouseEventArgs e)
        {
            System.Windows.Point nowLocation = e.GetPosition(this.Stitch_Grid);
            System.Windows.Point Locate = this.CropAera.TransformToAncestor(this.Stitch_Grid)
                                                        .Transform(new System.Windows.Point(0, 0));

            var gridStartX = 0.5 * (this.Stitch_Grid.ActualWidth - this.Image_Stitch.ActualWidth);
            var gridStartY = 0.5 * (this.Stitch_Grid.ActualHeight - this.Image_Stitch.ActualHeight);

            if (CropMouseAction == MouseActionEx.Drag)
            {
                // A proposed box that breaks any limit is dropped whole rather than clamped, so
                // the box halts at the edge and follows again once the pointer comes back in
                // range.
                Area area = CalculatedCropAera(nowLocation, Locate);
                if (area != null)
                {
                    //调整后的拉高和宽度不能为负,不能超出边框
                    double limitStartX = Math.Max(0, gridStartX + this.StitchImageTransform.X);
                    // The limits are the displayed image's extent clipped to the grid. Example:
                    // grid 1000 wide, image 800, zoom 1, no pan, so the box may span x from 100 to
                    // 900.
                    double limitEndX = Math.Min(0.5 * this.Stitch_Grid.ActualWidth + 0.5 * this.Image_Stitch.ActualWidth * this.StitchImageScaleform.ScaleX, this.Stitch_Grid.ActualWidth);
                    double limitStartY = Math.Max(0, gridStartY + this.StitchImageTransform.Y);
                    double limitEndY = Math.Min(0.5 * this.Stitch_Grid.ActualHeight + 0.5 * this.Image_Stitch.ActualHeight * this.StitchImageScaleform.ScaleY, this.Stitch_Grid.ActualHeight);

                    if (area.X < limitStartX || area.X + area.Width > limitEndX)
                    {
                        return;
                    }
                    if (area.Y < limitStartY || area.Y + area.Height > limitEndY)
                    {
                        return;
                    }
                    // The minimum size is 30 units or 10% of the image side, whichever is smaller,
                    // e.g. 30 for an 800-wide image and 20 for a 200-wide one.
                    if (area.Width < Math.Min(30, 0.1 * this.Image_Stitch.ActualWidth) ||
                        area.Height < Math.Min(30, 0.1 * this.Image_Stitch.ActualHeight))
                    {
                        return;
                    }
                    // Size and position are written explicitly and the mask is rebuilt after each
                    // accepted step.
                    CropAera.Width = area.Width;
                    CropAera.Height = area.Height;
                    CropAera.SetValue(HorizontalAlignmentProperty, HorizontalAlignment.Left);
                    CropAera.SetValue(VerticalAlignmentProperty, VerticalAlignment.Top);
                    CropAera.SetValue(MarginProperty, new System.Windows.Thickness(area.X, area.Y, 0, 0));
                    this.UpdateCropMask();
                }
            }
            else
            {
                //默认状态
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Same handle detection as for the crop box, for the Capture_ rectangles on the live
        /// video.
        /// </summary>
        private void CapturePreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            MouseLocation = MouseLocationEnum.None;
            if (e.OriginalSource.GetType() == typeof(System.Windows.Shapes.Rectangle))
            {
                System.Windows.Shapes.Rectangle rectangle = (System.Windows.Shapes.Rectangle)e.OriginalSource;


                switch (rectangle.Name)
                {
                    case "Capture_Left":
                        MouseLocation = MouseLocationEnum.Left;
                        break;
                    case "Capture_LeftUp":
                        MouseLocation = MouseLocationEnum.LeftUp;
                        break;
                    case "Capture_Up":
                        MouseLocation = MouseLocationEnum.Up;
                        break;
                    case "Capture_RightUp":
                        MouseLocation = MouseLocationEnum.RightUp;
                        break;
                    case "Capture_Right":
                        MouseLocation = MouseLocationEnum.Right;
                        break;
                    case "Capture_RightDown":
                        MouseLocation = MouseLocationEnum.RightDown;
                        break;
                    case "Capture_Down":
                        MouseLocation = MouseLocationEnum.Down;
                        break;
                    case "Capture_LeftDown":
                        MouseLocation = MouseLocationEnum.LeftDown;
                        break;
                    default:
                        MouseLocation = MouseLocationEnum.None;
                        break;
                }
                this.CaptureArea.CaptureMouse();
                CaptureMouseAction = MouseActionEx.Drag;
            }
        }

        private void CapturePreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            CaptureMouseAction = MouseActionEx.None;
            this.Cursor = Cursors.Arrow;
            this.CaptureArea.ReleaseMouseCapture();
        }

        private void CaptureMouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            CaptureMouseAction = MouseActionEx.None;
            this.CaptureArea.ReleaseMouseCapture();
        }

        /// <summary>
        /// Same resize rules as CropPreviewMouseMove, but in Image_Grid coordinates and with no
        /// zoom or pan terms.
        /// </summary>
        private void CapturePreviewMouseMove(object sender, MouseEventArgs e)
        {
            System.Windows.Point nowLocation = e.GetPosition(this.Image_Grid);
            System.Windows.Point Locate = this.CaptureArea.TransformToAncestor(this.Image_Grid)
                                                          .Transform(new System.Windows.Point(0, 0));

            var gridStartX = 0.5 * (this.Image_Grid.ActualWidth - this.Image_Video.ActualWidth);
            var gridStartY = 0.5 * (this.Image_Grid.ActualHeight - this.Image_Video.ActualHeight);

            if (CaptureMouseAction == MouseActionEx.Drag)
            {
                Area area = CalculatedCaptureAera(nowLocation, Locate);
                if (area != null)
                {
                    //调整后的拉高和宽度不能为负,不能超出边框
                    double limitStartX = Math.Max(0, gridStartX);
                    // The limits are the video image's extent inside Image_Grid, clipped to the
                    // grid.
                    double limitEndX = Math.Min(0.5 * this.Image_Grid.ActualWidth + 0.5 * this.Image_Video.ActualWidth, this.Image_Grid.ActualWidth);
                    double limitStartY = Math.Max(0, gridStartY);
                    double limitEndY = Math.Min(0.5 * this.Image_Grid.ActualHeight + 0.5 * this.Image_Video.ActualHeight, this.Image_Grid.ActualHeight);

                    if (area.X < limitStartX || area.X + area.Width > limitEndX)
                    {
                        return;
                    }
                    if (area.Y < limitStartY || area.Y + area.Height > limitEndY)
                    {
                        return;
                    }
                    // Same minimum size rule as the crop box, based on the video image size.
                    if (area.Width < Math.Min(30, 0.1 * this.Image_Video.ActualWidth) ||
                        area.Height < Math.Min(30, 0.1 * this.Image_Video.ActualHeight))
                    {
                        return;
                    }
                    CaptureArea.Width = area.Width;
                    CaptureArea.Height = area.Height;
                    CaptureArea.SetValue(HorizontalAlignmentProperty, HorizontalAlignment.Left);
                    CaptureArea.SetValue(VerticalAlignmentProperty, VerticalAlignment.Top);
                    CaptureArea.SetValue(MarginProperty, new System.Windows.Thickness(area.X, area.Y, 0, 0));

                    // The accepted box is sent to the view model as fractions of the video image.
                    // Example: Image_Grid 1000 wide and video 800 give gridStartX 100, so a box at
                    // x 260 with width 480 becomes X 0.2 and Width 0.6.
                    WRect wrect = new WRect()
                    {
                        X = (area.X - gridStartX) / this.Image_Video.ActualWidth,
                        Y = (area.Y - gridStartY) / this.Image_Video.ActualHeight,
                        Width = area.Width / this.Image_Video.ActualWidth,
                        Height = area.Height / this.Image_Video.ActualHeight
                    };

                    this.VM.SetCaptureAreaScale(wrect);
                }
            }
            else
            {
                //默认状态
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Builds the proposed box from the pointer and the box's current top-left, keeping the
        /// edges opposite the dragged handle fixed, and sets the matching resize cursor as a side
        /// effect. Example, left handle: box at x 300 with width 400 and pointer at 280 give x 280
        /// and width 420, so the right edge stays at 700.
        /// </summary>
        private Area CalculatedCropAera(System.Windows.Point MouseButtonLocate, System.Windows.Point Locate)
        {
            // ActualWidth and ActualHeight come from the last layout pass, so they can trail the
            // Width and Height written by the previous move.
            double width = this.CropAera.ActualWidth;
            double height = this.CropAera.ActualHeight;
            System.Windows.Point newMouseButtonLocate = new System.Windows.Point(0, 0);
            double newWidth = 0;
            double newHeight = 0;
            switch (MouseLocation)
            {
                case MouseLocationEnum.Left:
                    this.Cursor = Cursors.SizeWE;
                    newWidth = width + (Locate.X - MouseButtonLocate.X);
                    newHeight = height;
                    newMouseButtonLocate = new System.Windows.Point(MouseButtonLocate.X, Locate.Y);
                    break;
                case MouseLocationEnum.LeftUp:
                    this.Cursor = Cursors.SizeNWSE;
                    newWidth = width + (Locate.X - MouseButtonLocate.X);
                    newHeight = height + (Locate.Y - MouseButtonLocate.Y);
                    newMouseButtonLocate = new System.Windows.Point(MouseButtonLocate.X, MouseButtonLocate.Y);
                    break;
                case MouseLocationEnum.Up:
                    this.Cursor = Cursors.SizeNS;
                    newWidth = width;
                    newHeight = height + (Locate.Y - MouseButtonLocate.Y);
                    newMouseButtonLocate = new System.Windows.Point(Locate.X, MouseButtonLocate.Y);
                    break;
                case MouseLocationEnum.RightUp:
                    this.Cursor = Cursors.SizeNESW;
                    // For handles on the right the left edge stays put and the width is just the
                    // pointer's distance from it.
                    newWidth = MouseButtonLocate.X - Locate.X;
                    newHeight = height + (Locate.Y - MouseButtonLocate.Y);
                    newMouseButtonLocate = new System.Windows.Point(Locate.X, MouseButtonLocate.Y);
                    break;
                case MouseLocationEnum.Right:
                    this.Cursor = Cursors.SizeWE;
                    newWidth = MouseButtonLocate.X - Locate.X;
                    newHeight = height;
                    newMouseButtonLocate = new System.Windows.Point(Locate.X, Locate.Y);
                    break;
                case MouseLocationEnum.RightDown:
                    this.Cursor = Cursors.SizeNWSE;
                    newHeight = MouseButtonLocate.Y - Locate.Y;
                    newWidth = MouseButtonLocate.X - Locate.X;
                    newMouseButtonLocate = new System.Windows.Point(Locate.X, Locate.Y);
                    break;
                case MouseLocationEnum.Down:
                    this.Cursor = Cursors.SizeNS;
                    newHeight = MouseButtonLocate.Y - Locate.Y;
                    newWidth = width;
                    newMouseButtonLocate = new System.Windows.Point(Locate.X, Locate.Y);
                    break;
                case MouseLocationEnum.LeftDown:
                    this.Cursor = Cursors.SizeNESW;
                    newWidth = width + (Locate.X - MouseButtonLocate.X);
                    newHeight = MouseButtonLocate.Y - Locate.Y;
                    newMouseButtonLocate = new System.Windows.Point(MouseButtonLocate.X, Locate.Y);
                    break;
                default:
                    // No handle selected: null tells the caller to ignore the move.
                    return null;
            }
            return new Area()
            {
                X = newMouseButtonLocate.X,
                Y = newMouseButtonLocate.Y,
                Width = newWidth,
                Height = newHeight
            };
        }

        /// <summary>
        /// Builds an opacity mask for Image_Stitch in the image's own coordinates: the crop
        /// rectangle is drawn opaque and the rest of the zoomed image rectangle, with the crop cut
        /// out by Exclude, half transparent.
        /// </summary>
        private void UpdateCropMask()
        {
            var gridXStart = 0.5 * (this.Stitch_Grid.ActualWidth - this.Image_Stitch.ActualWidth);
            var gridYStart = 0.5 * (this.Stitch_Grid.ActualHeight - this.Image_Stitch.ActualHeight);
            // The crop margin is relative to Stitch_Grid, so the image's centering offset is
            // subtracted. Example: grid 1000, image 800 and margin 300 place the crop at x 200
            // inside the image.
            WRect cropGeo = new WRect(
                this.CropAera.Margin.Left - gridXStart,
                this.CropAera.Margin.Top - gridYStart,
                this.CropAera.Width,
                this.CropAera.Height);
            RectangleGeometry imgGeo = new RectangleGeometry(
                new WRect(
                    this.StitchImageTransform.X, this.StitchImageTransform.Y,
                    this.StitchImageScaleform.ScaleX * this.Image_Stitch.ActualWidth,
                    this.StitchImageScaleform.ScaleY * this.Image_Stitch.ActualHeight));
            RectangleGeometry cropRectGeo = new RectangleGeometry(cropGeo);
            CombinedGeometry otherAeraGeo = new CombinedGeometry(GeometryCombineMode.Exclude, imgGeo, cropRectGeo);

            cropAeraDrawing.Geometry = cropRectGeo;
            otherAeraDrawing.Geometry = otherAeraGeo;

            // A new DrawingGroup is made on each call, while the two GeometryDrawings and the
            // brush are the shared static instances.
            DrawingGroup drawingGroup = new DrawingGroup();
            drawingGroup.Children.Add(otherAeraDrawing);
            drawingGroup.Children.Add(cropAeraDrawing);

            cropDrawingBrush.Drawing = drawingGroup;

            // Setting the static brush again also reapplies the mask after Cut or Save cleared it
            // to null.
            this.Image_Stitch.OpacityMask = cropDrawingBrush;
        }

        /// <summary>
        /// Mirrors CalculatedCropAera for the capture box, reading its size and setting the same
        /// cursors.
        /// </summary>
        private Area CalculatedCaptureAera(System.Windows.Point MouseButtonLocate, System.Windows.Point Locate)
        {
            double width = this.CaptureArea.ActualWidth;
            double height = this.CaptureArea.ActualHeight;
            System.Windows.Point newMouseButtonLocate = new System.Windows.Point(0, 0);
            double newWidth = 0;
            double newHeight = 0;
            switch (MouseLocation)
            {
                case MouseLocationEnum.Left:
                    this.Cursor = Cursors.SizeWE;
                    newWidth = width + (Locate.X - MouseButtonLocate.X);
                    newHeight = height;
                    newMouseButtonLocate = new System.Windows.Point(MouseButtonLocate.X, Locate.Y);
                    break;
                case MouseLocationEnum.LeftUp:
                    this.Cursor = Cursors.SizeNWSE;
                    newWidth = width + (Locate.X - MouseButtonLocate.X);
                    newHeight = height + (Locate.Y - MouseButtonLocate.Y);
                    newMouseButtonLocate = new System.Windows.Point(MouseButtonLocate.X, MouseButtonLocate.Y);
                    break;
                case MouseLocationEnum.Up:
                    this.Cursor = Cursors.SizeNS;
                    newWidth = width;
                    newHeight = height + (Locate.Y - MouseButtonLocate.Y);
                    newMouseButtonLocate = new System.Windows.Point(Locate.X, MouseButtonLocate.Y);
                    break;
                case MouseLocationEnum.RightUp:
                    this.Cursor = Cursors.SizeNESW;
                    newWidth = MouseButtonLocate.X - Locate.X;
                    newHeight = height + (Locate.Y - MouseButtonLocate.Y);
                    newMouseButtonLocate = new System.Windows.Point(Locate.X, MouseButtonLocate.Y);
                    break;
                case MouseLocationEnum.Right:
                    this.Cursor = Cursors.SizeWE;
                    newWidth = MouseButtonLocate.X - Locate.X;
                    newHeight = height;
                    newMouseButtonLocate = new System.Windows.Point(Locate.X, Locate.Y);
                    break;
                case MouseLocationEnum.RightDown:
                    this.Cursor = Cursors.SizeNWSE;
                    newHeight = MouseButtonLocate.Y - Locate.Y;
                    newWidth = MouseButtonLocate.X - Locate.X;
                    newMouseButtonLocate = new System.Windows.Point(Locate.X, Locate.Y);
                    break;
                case MouseLocationEnum.Down:
                    this.Cursor = Cursors.SizeNS;
                    newHeight = MouseButtonLocate.Y - Locate.Y;
                    newWidth = width;
                    newMouseButtonLocate = new System.Windows.Point(Locate.X, Locate.Y);
                    break;
                case MouseLocationEnum.LeftDown:
                    this.Cursor = Cursors.SizeNESW;
                    newWidth = width + (Locate.X - MouseButtonLocate.X);
                    newHeight = MouseButtonLocate.Y - Locate.Y;
                    newMouseButtonLocate = new System.Windows.Point(MouseButtonLocate.X, Locate.Y);
                    break;
                default:
                    return null;
            }
            return new Area()
            {
                X = newMouseButtonLocate.X,
                Y = newMouseButtonLocate.Y,
                Width = newWidth,
                Height = newHeight
            };
        }

        /// <summary>
        /// Returns the stitched result to zoom 1 with no pan, ends any pan drag and hides the zoom
        /// preview; it runs before captures, on a double-click and after saving.
        /// </summary>
        private void ResetStitchImageRenderTransform()
        {
            this.StitchImageScaleform.ScaleX = 1;
            this.StitchImageScaleform.ScaleY = 1;
            this.StitchImageTransform.X = 0;
            this.StitchImageTransform.Y = 0;
            this.isStitchImageLeftButtonPressed = false;
            this.Stitch_Grid_Preview.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Each wheel event changes the zoom by exactly 0.1 whatever the size of Delta, and zoom
        /// never goes below 1; the wheel is ignored while cropping.
        /// </summary>
        private void StitchImageMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if(is_croping)
            {
                return;
            }

            double deltaScale = e.Delta > 0 ? 0.1 : -0.1;
            double newScale = this.StitchImageScaleform.ScaleX + deltaScale;
            
            System.Windows.Point mousePosition = e.GetPosition(this.Image_Stitch);
            // The pointer is mapped back through the current render transform to the untransformed
            // image point under it, so the new translation can keep that point under the pointer.
            System.Windows.Point transOriginPosition = this.Image_Stitch.RenderTransform.Inverse.Transform(mousePosition);

            // A step that would go below 1 is refused and the current transform kept.
            if (newScale < 1)
            {
                this.Stitch_Grid_Preview.Visibility = Visibility.Hidden;
                return;
            }

            // Keeping the point fixed means newX = pointer - point * newScale. Example: zoom 1 to
            // 1.1, no pan, pointer at 400, so the point is 400 and newX = 400 - 440 = -40.
            double newX = -1 * (transOriginPosition.X * newScale - mousePosition.X);
            double newY = -1 * (transOriginPosition.Y * newScale - mousePosition.Y);

            // The first test is newX >= 0, which would leave a gap on the left, so it snaps to 0;
            // the second catches a right edge falling short of the image width. Example: width 800
            // at zoom 1.1 with newX -100 gives 880 - 100 = 780 < 800, so newX becomes -80.
            if (this.Image_Stitch.ActualWidth - newX <= this.Image_Stitch.ActualWidth)
            {
                newX = 0;
            }
            else if (newScale * this.Image_Stitch.ActualWidth + newX < this.Image_Stitch.ActualWidth)
            {
                newX = this.Image_Stitch.ActualWidth - newScale * this.Image_Stitch.ActualWidth;
            }

            // Vertical clamping follows the same two rules.
            if (this.Image_Stitch.ActualHeight - newY <= this.Image_Stitch.ActualHeight)
            {
                newY = 0;
            }
            else if (newScale * this.Image_Stitch.ActualHeight + newY < this.Image_Stitch.ActualHeight)
            {
                newY = this.Image_Stitch.ActualHeight - newScale * this.Image_Stitch.ActualHeight;
            }

            // At exactly zoom 1 the pan is cleared.
            if (newScale == 1)
            {
                newX = 0;
                newY = 0;
                this.Stitch_Grid_Preview.Visibility = Visibility.Hidden;
            }

            this.StitchImageScaleform.ScaleX = newScale;
            this.StitchImageScaleform.ScaleY = newScale;
            this.StitchImageTransform.X = newX;
            this.StitchImageTransform.Y = newY;

            // The preview map is shown only while zoomed in and is refreshed for the new view.
            if (newScale <= 1)
            {
                this.Stitch_Grid_Preview.Visibility = Visibility.Hidden;
            }
            else
            {
                this.Stitch_Grid_Preview.Visibility = Visibility.Visible;
                this.UpdatePreviewImage();
            }
        }

        /// <summary>
        /// Draws, on the small preview image, a rectangle marking which part of the zoomed result
        /// is visible in Stitch_Grid: the visible extent is clipped to the grid, expressed as
        /// fractions of the zoomed image, then scaled to the preview image and offset by its
        /// centering in Stitch_Grid_Preview.
        /// </summary>
        private void UpdatePreviewImage()
        {
            var gridStartX = 0.5 * (this.Stitch_Grid.ActualWidth - this.Image_Stitch.ActualWidth);
            var gridStartY = 0.5 * (this.Stitch_Grid.ActualHeight - this.Image_Stitch.ActualHeight);

            var imageWidth = this.Image_Stitch.ActualWidth * this.StitchImageScaleform.ScaleX;
            var imageHeight = this.Image_Stitch.ActualHeight * this.StitchImageScaleform.ScaleY;

            var imageStartX = gridStartX + this.StitchImageTransform.X;
            var imageStartY = gridStartY + this.StitchImageTransform.Y;
            var imageEndX = imageStartX + imageWidth;
            var imageEndY = imageStartY + imageHeight;

            //截断界面显示区域内显示区域
            var actStartX = Math.Max(imageStartX, 0);
            var actStartY = Math.Max(imageStartY, 0);
            var actEndX = Math.Min(imageEndX, this.Stitch_Grid.ActualWidth);
            var actEndY = Math.Min(imageEndY, this.Stitch_Grid.ActualHeight);

            // Example: grid 1000, image 800 at zoom 2 with pan -400 spans -300 to 1300; the
            // visible part 0 to 1000 gives fractions 0.1875 to 0.8125 of the width.
            var originalImageStartX = (actStartX - imageStartX) / imageWidth;
            var originalImageStartY = (actStartY - imageStartY) / imageHeight;
            var originalImageEndX = (actEndX - imageStartX) / imageWidth;
            var originalImageEndY = (actEndY - imageStartY) / imageHeight;

            var originalImageWidth = originalImageEndX - originalImageStartX;
            var originalImageHeight = originalImageEndY - originalImageStartY;

            // Continuing the example, a 200-wide preview image gets a 125-wide rectangle starting
            // 37.5 in, plus the preview's centering offset.
            this.StitchPreviewBorderRect.Width = this.StitchPreviewImage.ActualWidth * originalImageWidth;
            this.StitchPreviewBorderRect.Height = this.StitchPreviewImage.ActualHeight * originalImageHeight;

            this.StitchPreviewBorderRect.SetValue(HorizontalAlignmentProperty, HorizontalAlignment.Left);
            this.StitchPreviewBorderRect.SetValue(VerticalAlignmentProperty, VerticalAlignment.Top);

            this.StitchPreviewBorderRect.SetValue(MarginProperty, new Thickness(
                this.StitchPreviewImage.ActualWidth * originalImageStartX + 0.5 * (this.Stitch_Grid_Preview.ActualWidth - this.StitchPreviewImage.ActualWidth),
                this.StitchPreviewImage.ActualHeight * originalImageStartY + 0.5 * (this.Stitch_Grid_Preview.ActualHeight - this.StitchPreviewImage.ActualHeight),
                0, 0));
        }

        /// <summary>
        /// True from a single left click on the result until the button is released or the pointer
        /// leaves; StitchImageMouseMove pans only while it is set.
        /// </summary>
        private Boolean isStitchImageLeftButtonPressed = false;

        /// <summary>
        /// Pointer position in Image_Stitch coordinates when the pan started; moves measure their
        /// offset from it.
        /// </summary>
        private WPoint lastStitchImageMousePosition;

        /// <summary>
        /// A single click starts a pan and a double click resets zoom and pan, both ignored while
        /// cropping; marking the event handled keeps it from reaching parent elements.
        /// </summary>
        private void StitchImageMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (is_croping)
            {
                return;
            }

            if (e.ClickCount == 1)
            {
                this.lastStitchImageMousePosition = e.GetPosition(this.Image_Stitch);
                isStitchImageLeftButtonPressed = true;
            }
            else if (e.ClickCount == 2)
            {
                this.ResetStitchImageRenderTransform();
            }

            e.Handled = true;
        }

        /// <summary>
        /// The preview area is a fifth of Stitch_Grid on each side and its outline is a tenth of
        /// its shorter side, capped at 1. Example: a 1000x800 grid gives a 200x160 preview and
        /// thickness 1; only a preview under 10 units on its short side gets a thinner line.
        /// </summary>
        private void OnStitchGridSizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.Stitch_Grid_Preview.Width = 0.2 * this.Stitch_Grid.ActualWidth;
            this.Stitch_Grid_Preview.Height = 0.2 * this.Stitch_Grid.ActualHeight;

            double minSize = Math.Min(this.Stitch_Grid_Preview.Width, this.Stitch_Grid_Preview.Height);
            minSize = Math.Min(1.0, 0.1 * minSize);
            this.StitchPreviewRect.StrokeThickness = minSize;
        }

        /// <summary>
        /// Reads IsChecked rather than assuming which event fired, so one handler serves both
        /// states: checking sets a centered capture box, cylindrical mode and sensitivity 0 and
        /// shows instructions; unchecking restores the wider capture area and the saved
        /// sensitivity.
        /// </summary>
        private void Chk_CylindricalStitch_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            if(checkBox == null)
            {
                return;
            }

            if (checkBox.IsChecked == true)
            {
                // 设置捕获区域为图像中间5:3区域
                var gridStartX = 0.5 * (this.Image_Grid.ActualWidth - this.Image_Video.ActualWidth);
                var gridStartY = 0.5 * (this.Image_Grid.ActualHeight - this.Image_Video.ActualHeight);
                
                // The box covers the middle 60% of the width and 40% of the height, starting 20%
                // and 30% in, plus the video's centering offset; the same fractions go to the view
                // model.
                this.CaptureArea.Width = 0.6 * this.Image_Video.ActualWidth;
                this.CaptureArea.Height = 0.4 * this.Image_Video.ActualHeight;
                this.CaptureArea.Margin = new Thickness(
                    0.2 * this.Image_Video.ActualWidth + gridStartX,
                    0.3 * this.Image_Video.ActualHeight + gridStartY,
                0, 0);

                this.CaptureArea.Visibility = Visibility.Visible;

                WRect wrect = new WRect()
                {
                    X = 0.2,
                    Y = 0.3,
                    Width = 0.6,
                    Height = 0.4
                };

                this.VM.SetCaptureAreaScale(wrect);
                this.VM.IsCylindricalStitch = true;
                // The sensitivity in force before checking is saved so unchecking can restore it,
                // and the combo box is set to index 0 to match the forced value.
                previous_stitch_sensitivity = this.VM.StitchSensitivity;
                this.VM.StitchSensitivity = 0;
                Cb_StitchSensitivity.SelectedIndex = 0;

                // 重设拼接状态
                this.VM.ResetStitch();

                String cylindrical_stitch_message = (String)this.FindResource("CylindricalStitchMessage");
                //由于多语言文本编辑时将“\n”替换为“\\n”导致C#无法正确解析，此处只能再替换回去
                String cylindrical_stitch_message_2 = cylindrical_stitch_message.Replace("\\n", Environment.NewLine);

                //分割字符串，并拼接
                String[] message_list = cylindrical_stitch_message_2.Split('\n');
                String message_1 = "";
                String message_2 = "";
                String message_3 = "";
                int message_mark = 0;
                // Splits the instructions into three parts: the first ends with the first line
                // holding a "1、" or "1." marker, the second ends with the next line holding a "3、"
                // or "3." marker, and the third holds the rest. Example: Title, 1. A, 2. B, 3. C,
                // Note give "Title, 1. A", then "2. B, 3. C", then "Note"; text with no 1 marker
                // all lands in the first part.
                foreach (var message in message_list)
                {
                    if (message_mark == 0 && (message.Contains("1、") || message.Contains("1.")))
                    {
                        message_1 = message_1 + message + '\n';
                        message_mark = 1;
                    }
                    else if (message_mark == 1 && (message.Contains("3、") || message.Contains("3.")))
                    {
                        message_2 = message_2 + message + '\n';
                        message_mark = 2;
                    }
                    else if (message_mark == 0)
                    {
                        message_1 = message_1 + message + '\n';
                    }
                    else if (message_mark == 1)
                    {
                        message_2 = message_2 + message + '\n';
                    }
                    else
                    {
                        message_3 = message_3 + message + '\n';
                    }
                }

                // The dialog is owned by the window holding this view and shows the two diagram
                // images from application resources beside the text.
                System.Windows.Window parentWindow = System.Windows.Window.GetWindow(this);
                // 显示自定义对话框，左右为图像
                CustomMessageDialog.ShowDialogWithTwoImages(
                    parentWindow,
                    message_1.Trim(),
                    message_2.Trim(),
                    message_3.Trim(),
                    "pack://application:,,,/Resources/images/cylindrical_diagram.png",
                    "pack://application:,,,/Resources/images/Upward.png"
                );
            }
            else
            {
                // Unchecking hides the box and sends a capture area covering the central 80%, from
                // 0.1 to 0.9 on each axis; the saved sensitivity value is also used directly as
                // the combo box index.
                this.CaptureArea.Visibility = Visibility.Hidden;
                this.VM.SetCaptureAreaScale(new WRect(0.1, 0.1, 0.8, 0.8));
                this.VM.IsCylindricalStitch = false;
                this.VM.StitchSensitivity = previous_stitch_sensitivity;
                Cb_StitchSensitivity.SelectedIndex = previous_stitch_sensitivity;
            }
        }

        /// <summary>
        /// Pans the zoomed result by the pointer's offset from where the press began, applies the
        /// same edge snapping as the wheel handler, and refreshes the preview map; ignored while
        /// cropping.
        /// </summary>
        private void StitchImageMouseMove(object sender, MouseEventArgs e)
        {
            if (is_croping)
            {
                return;
            }
            // Both the flag and the physical button state are checked, so a release that happened
            // outside the control does not leave panning on.
            if (this.isStitchImageLeftButtonPressed && e.LeftButton == MouseButtonState.Pressed)
            {
                System.Windows.Point currentMousePosition = e.GetPosition(this.Image_Stitch);
                double deltaX = currentMousePosition.X - this.lastStitchImageMousePosition.X;
                double deltaY = currentMousePosition.Y - this.lastStitchImageMousePosition.Y;

                double newX = this.StitchImageTransform.X + deltaX;
                double newY = this.StitchImageTransform.Y + deltaY;

                // The same two clamps as the wheel: no positive offset, and the right edge may not
                // come inside the image width. Example: at zoom 2 and width 800, offsets stay
                // between -800 and 0.
                if (this.Image_Stitch.ActualWidth - newX <= this.Image_Stitch.ActualWidth)
                {
                    newX = 0;
                }
                else if (this.StitchImageScaleform.ScaleX * this.Image_Stitch.ActualWidth + newX < this.Image_Stitch.ActualWidth)
                {
                    newX = this.Image_Stitch.ActualWidth - this.StitchImageScaleform.ScaleX * this.Image_Stitch.ActualWidth;
                }

                if (this.Image_Stitch.ActualHeight - newY <= this.Image_Stitch.ActualHeight)
                {
                    newY = 0;
                }
                else if (this.StitchImageScaleform.ScaleY * this.Image_Stitch.ActualHeight + newY < this.Image_Stitch.ActualHeight)
                {
                    newY = this.Image_Stitch.ActualHeight - this.StitchImageScaleform.ScaleY * this.Image_Stitch.ActualHeight;
                }

                this.StitchImageTransform.X = newX;
                this.StitchImageTransform.Y = newY;

                this.UpdatePreviewImage();
            }
        }

        /// <summary>
        /// Leaving the result or releasing the button ends the pan.
        /// </summary>
        private void StitchImageMouseLeave(object sender, MouseEventArgs e)
        {
            this.isStitchImageLeftButtonPressed = false;
        }
        private void StitchImageMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.isStitchImageLeftButtonPressed = false;
        }
    }
}
