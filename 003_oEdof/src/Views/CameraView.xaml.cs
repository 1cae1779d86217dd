/*
 * Code-behind for the camera preview view, which connects its controls to the CameraViewModel and
 * to the EDOF motor events that model exposes. At construction it binds the motor callbacks and
 * fills tooltips from a language value in a per-project INI file. A non-empty motor version reply
 * sets the position slider's range and shows the motor controls. Status replies then keep the
 * slider in step with the motor, and the slider fades out after a few idle seconds. Play, pause
 * and stop drive the view model, and Play starts EDOF in whichever mode the mode buttons last
 * chose. A toggle records the screen through RecordHelper with an ffmpeg executable, while two
 * buttons switch the preview between one and two columns.
 */
using edof;
using edof.ModelType;
using oEdof.Helper;
using oEdof.ViewModels;
using MahApps.Metro.Controls.Dialogs;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace oEdof.Views
{
    /// <summary>
    /// Interaction logic for CameraView.xaml
    /// </summary>
    public partial class CameraView : UserControl
    {
        /// <summary>
        /// Created with the control and reused as the DataContext, so XAML bindings and every motor
        /// call here go through this same instance.
        /// </summary>
        private readonly CameraViewModel _vm = new();
        public CameraViewModel VM => _vm;
        /// <summary>
        /// 电机位置调整控件是否需要隐藏，调整时显示，然后3s后隐藏
        /// </summary>
        DispatcherTimer _motorPosTimer;
        /// <summary>
        /// Idle time before the position slider fades out, used as the hide timer's interval in
        /// InitializeHideTimer.
        /// </summary>
        private const int MotorPosHideSeconds = 3;
        DispatcherTimer dispatcherTimer;           //计时器对象
        Stopwatch stopTimer;                       //秒表对象
        /// <summary>
        /// Set only after the ffmpeg and save-path checks pass. When a check fails and the toggle
        /// is reset to unchecked, the Unchecked handler sees false and does nothing.
        /// </summary>
        private bool IsRecording = false; //判断结束录屏错误
        /// <summary>
        /// Defaults to manual, so mouse-wheel stepping works before any mode button is pressed. The
        /// mode is only acted on when Play passes it to DoEdof.
        /// </summary>
        private EdofTypeEnum _currentEdofType = EdofTypeEnum.Edof_Manual;
        /// <summary>
        /// InitializeComponent must run first because every named element used below is created by
        /// it. Each tooltip getter reads the INI file again on its own.
        /// </summary>
        public CameraView()
        {
            InitializeComponent();
            DataContext = VM;
            BindMotorMsg();

            //文字改变
            cameraTitle.Text = getLang();
            btnRefresh.ToolTip = getFreshName();
            btnPlay.ToolTip = getStartName();
            btnPause.ToolTip = getPauseName();
            btnStop.ToolTip = getStopName();
            Btn_takeapicture.ToolTip = getPhotoName();
            TgBtn_Record.ToolTip = getRecordName();
            btManualMotor.ToolTip = getManualModeName();
            btMotorOneThird.ToolTip = getOneThirdRangeName();
            btMotorTwoThird.ToolTip = getTwoThirdRangeName();
            btMotorFullRange.ToolTip = getFullRangeName();
            btnRestoreOrigin.ToolTip = getOriginName();
            btnConfig.ToolTip = getConfigName();
            // Pause and stop stay disabled until Play enables them, and the merge grid stays
            // hidden until Play shows it.
            btnPause.IsEnabled = false;
            btnStop.IsEnabled = false;
            Merge_Grid.Visibility = Visibility.Hidden;
            // Whole steps from 1 to 5. The range is set before Value, so the starting value 2
            // falls inside it, and the plus/minus buttons stop at these bounds.
            slMotorSpeed.Minimum = 1;
            slMotorSpeed.Maximum = 5;
            slMotorSpeed.Value = 2;
        }

        /// <summary>
        /// Detaches the three motor handlers, or returns early if no motor object exists. Removing
        /// a handler that was never attached leaves the event unchanged, so this is harmless on
        /// first use.
        /// </summary>
        private void UnBindMotorMsg()
        {
            if (VM.StereoEdofMotor == null)
            {
                return;
            }
            VM.StereoEdofMotor.ActionVersionvUpdate -= MotorVersionvUpdated;
            VM.StereoEdofMotor.ActionStatusInfoUpdate -= MotorStatusInfoUpdateUpdated;
            VM.StereoEdofMotor.ActionMotorErrCodeUpdate -= MotorErrCodeUpdated;
        }

        /// <summary>
        /// Unbinds first so calling this again does not attach each handler twice. It then asks the
        /// motor for its version, origin and current position, which come back through the
        /// subscribed events.
        /// </summary>
        void BindMotorMsg()
        {
            if (VM.StereoEdofMotor == null)
            {
                return;
            }
            UnBindMotorMsg();
            VM.StereoEdofMotor.ActionVersionvUpdate += MotorVersionvUpdated;
            VM.StereoEdofMotor.ActionStatusInfoUpdate += MotorStatusInfoUpdateUpdated;
            VM.StereoEdofMotor.ActionMotorErrCodeUpdate += MotorErrCodeUpdated;
            // Subscribing before these reads means replies raised through the events reach the
            // handlers above.
            VM.StereoEdofMotor.ReadVersion();
            VM.StereoEdofMotor.ReadOriginPos();
            VM.StereoEdofMotor.ReadCurrentPos();
        }

        /// <summary>
        /// An empty version is ignored, leaving the slider and motor panel hidden. Otherwise the
        /// static position range is read into the two ref variables, which start at 0. All UI work
        /// is queued through the Dispatcher, so it runs on the UI thread whichever thread raised
        /// the event.
        /// </summary>
        private void MotorVersionvUpdated(string version)
        {
            if (string.IsNullOrEmpty(version))
                return;
            VM.MotorVersionvUpdated(version);

            ushort minPos = 0;
            ushort maxPos = 0;
            StereoEdofMotor.GetPositionRange(ref minPos, ref maxPos);
            Dispatcher.BeginInvoke(new Action(() =>
            {
                slMotorPosition.Minimum = minPos;
                slMotorPosition.Maximum = maxPos;
                slMotorPosition.Visibility = Visibility.Visible;
                // The timer is created before the slider events are registered because
                // ResetHideTimer uses it.
                InitializeHideTimer();
                RegisterSliderEvents();
                plMotor.Visibility = Visibility.Visible;
            }));
        }

        /// <summary>
        /// The wheel moves the motor only in manual mode and only once a status reply has arrived.
        /// A positive Delta (wheel turned away from the user) steps up. The event is marked handled
        /// so parent elements do not also scroll.
        /// </summary>
        private void UserControl_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (VM.MotorStatusInfos != null && _currentEdofType == EdofTypeEnum.Edof_Manual)
            {
                bool up = e.Delta > 0;
                VM.MoveByStep(up);
                e.Handled = true;
            }
        }

        /// <summary>
        /// The timer ticks once after the idle interval, and that tick starts the fade-out.
        /// </summary>
        private void InitializeHideTimer()
        {
            _motorPosTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(MotorPosHideSeconds) };
            _motorPosTimer.Tick += (s, e) => FadeOutSlider();
        }

        /// <summary>
        /// Hovering, moving over and value changes all restart the countdown. The slider therefore
        /// stays visible while it is used or while motor status updates move its value.
        /// </summary>
        private void RegisterSliderEvents()
        {
            slMotorPosition.MouseEnter += ResetHideTimer;
            slMotorPosition.MouseMove += ResetHideTimer;
            slMotorPosition.ValueChanged += (s, e) => ResetHideTimer(s, e);
        }

        /// <summary>
        /// Passing null to BeginAnimation removes any running fade, so the local Opacity of 1 takes
        /// effect again. Stopping and then starting the timer restarts the full interval from zero.
        /// Nothing happens until a status reply exists.
        /// </summary>
        private void ResetHideTimer(object sender, EventArgs e)
        {
            if (VM.MotorStatusInfos != null)
            {
                slMotorPosition.BeginAnimation(OpacityProperty, null);
                slMotorPosition.Opacity = 1;
                slMotorPosition.Visibility = Visibility.Visible;

                _motorPosTimer.Stop();
                _motorPosTimer.Start();
            }
        }

        /// <summary>
        /// The timer is stopped so the fade runs once per idle period rather than on every
        /// interval. The storyboard is looked up by key in the slider's own resources.
        /// </summary>
        private void FadeOutSlider()
        {
            _motorPosTimer.Stop();
            var storyboard = (Storyboard)slMotorPosition.Resources["FadeOutAnimation"];
            storyboard.Begin(slMotorPosition);
        }

        /// <summary>
        /// Lets the user drag the whole main window by pressing on this border.
        /// </summary>
        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Application.Current.MainWindow.DragMove();
        }

        /// <summary>
        /// Before merging has started, the merge grid and the right-view button are hidden; once
        /// merging has started, the merge is reset instead. The button stays disabled for 400 ms so
        /// rapid clicks are ignored.
        /// </summary>
        private async void Btn_Refresh_Click(object sender, RoutedEventArgs e)
        {
            btnRefresh.IsEnabled = false;

            if (!VM.IsStartMerge)
            {
                Merge_Grid.Visibility = Visibility.Hidden;
                Btn_RightView.Visibility = Visibility.Hidden;
            }
            else
            {
                VM.ResetMerge();
            }

            await Task.Delay(400);
            btnRefresh.IsEnabled = true;
        }

        /// <summary>
        /// The photo button is held disabled for one second after SavePhoto so repeated clicks
        /// cannot queue several saves.
        /// </summary>
        private async void TakeaPicture_Click(object sender, RoutedEventArgs e)
        {
            Btn_takeapicture.IsEnabled = false;
            VM.SavePhoto();
            await Task.Delay(1000);
            Btn_takeapicture.IsEnabled = true;
        }

        /// <summary>
        /// DoEdof is async void, so it runs synchronously up to its first await before the next
        /// line runs. Its first IsPauseMerge check therefore sees the value from before this click
        /// (true when resuming from pause) and only then is the flag cleared.
        /// </summary>
        private void btnPlay_Click(object sender, RoutedEventArgs e)
        {
            btnPlay.IsEnabled = false;

            VM.Play();

            btnPause.IsEnabled = true;
            btnStop.IsEnabled = true;

            Merge_Grid.Visibility = Visibility.Visible;
            Btn_RightView.Visibility = Visibility.Visible;

            slMotorPosition.IsEnabled = true;

            DoEdof(_currentEdofType);

            VM.IsPauseMerge = false;
        }

        /// <summary>
        /// Play is re-enabled so the run can be resumed, and stop stays available.
        /// </summary>
        private void btnPause_Click(object sender, RoutedEventArgs e)
        {
            btnPause.IsEnabled = false;

            VM.PauseMerge();

            btnPlay.IsEnabled = true;
            btnStop.IsEnabled = true;
        }

        /// <summary>
        /// Re-enables the motor panel that DoEdof disabled while the run was active.
        /// </summary>
        private void btnStop_Click(object sender, RoutedEventArgs e)
        {
            btnStop.IsEnabled = false;
            VM.Stop();

            btnPlay.IsEnabled = true;
            btnPause.IsEnabled = false;
            plMotor.IsEnabled = true;
        }

        /// <summary>
        /// Reads PictureSavePath from the project's INI file on every get. If the stored value
        /// equals the default public documents folder for Camera.pathName, today's date is appended
        /// as an eight-digit yyyyMMdd subfolder. Otherwise the stored value is returned as is,
        /// which is empty when the key is missing.
        /// </summary>
        public string FilePath
        {
            get
            {
                string iniPath = "C:\\Users\\Public\\Documents\\setting\\app\\" + Camera.projectName + ".ini";
                string savePath = ReadIniFile("AdsetForm", "PictureSavePath", iniPath);
                if (savePath == "C:\\Users\\Public\\Documents\\" + Camera.pathName)
                {
                    return Path.Combine("C:\\Users\\Public\\Documents\\" + Camera.pathName,
                        DateTime.Now.ToString("yyyyMMdd"));
                }

                return ReadIniFile("AdsetForm", "PictureSavePath", iniPath);
            }
        }

        /// <summary>
        /// Creates a new one-second timer and stopwatch for each recording. The frame size comes
        /// from the primary screen, so 1920 by 1080 gives "1920x1080". The file name is a
        /// yyyyMMddHHmmss timestamp with an .mp4 extension. ffmpeg is expected in an "edof" folder
        /// under the current directory.
        /// </summary>
        private async void TgBtn_Record_Checked(object sender, RoutedEventArgs e)
        {
            dispatcherTimer = new DispatcherTimer();
            stopTimer = new Stopwatch();
            StackPanel_RecordTimer.Visibility = Visibility.Visible;
            dispatcherTimer.Tick += new EventHandler(DispatcherTimer_Tick);
            dispatcherTimer.Interval = TimeSpan.FromSeconds(1);
            int width = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
            int height = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
            string strSize = width + "x" + height;
            string FileName = DateTime.Now.ToString("yyyyMMddHHmmss") + ".mp4";
            string currentDirectory = Environment.CurrentDirectory;
            string edofFolder = "edof";
            string ffmpegPath = Path.Combine(currentDirectory, edofFolder, "ffmpeg.exe");
            // If ffmpeg is missing or no save path is set, a message is shown and the toggle is
            // cleared, which runs the Unchecked handler while IsRecording is still false.
            if (!System.IO.File.Exists(ffmpegPath))
            {
                await MahApps.Metro.Controls.Dialogs.DialogManager.ShowMessageAsync((MahApps.Metro.Controls.MetroWindow)Application.Current.MainWindow, "", "没有找到录屏路径");
                TgBtn_Record.IsChecked = false;
                return;
            }

            if (string.IsNullOrEmpty(FilePath))
            {
                await MahApps.Metro.Controls.Dialogs.DialogManager.ShowMessageAsync((MahApps.Metro.Controls.MetroWindow)Application.Current.MainWindow, "", "没有找到录屏路径");
                TgBtn_Record.IsChecked = false;
                return;
            }

            string outputPath = Path.Combine(FilePath, FileName);
            // The save folder is created on demand, so a date subfolder from FilePath exists
            // before recording starts.
            if (!Directory.Exists(FilePath))
            {
                Directory.CreateDirectory(FilePath);
            }

            // The timer and stopwatch start together so the displayed time follows the recording,
            // and IsRecording is set before RecordHelper starts.
            dispatcherTimer.Start();//开启计时
            stopTimer.Start();
            IsRecording = true;
            RecordHelper.Instance.Start(FileName, 15, ffmpegPath, FilePath, strSize);
        }

        /// <summary>
        /// Each one-second tick flips the red indicator, so it blinks with a two-second period.
        /// Elapsed time is shown as zero-padded hours, minutes and seconds: 3725 seconds shows as
        /// 01:02:05.
        /// </summary>
        private void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            if (ellipseRecord.Visibility == Visibility.Hidden)
            {
                ellipseRecord.Visibility = Visibility.Visible;
            }
            else
            {
                ellipseRecord.Visibility = Visibility.Hidden;
            }
            var hh = stopTimer.Elapsed.Hours.ToString().PadLeft(2, '0');
            var mm = stopTimer.Elapsed.Minutes.ToString().PadLeft(2, '0');
            var ss = stopTimer.Elapsed.Seconds.ToString().PadLeft(2, '0');
            TextBlock_Timer.Text = string.Format("{0}:{1}:{2}", hh, mm, ss);
        }

        /// <summary>
        /// Acts only if a recording was started. After RecordHelper.Stop it waits two seconds
        /// before clearing the time text and collapsing the timer panel. It is also called directly
        /// with null arguments when the window closes.
        /// </summary>
        private async void TgBtn_Record_Unchecked(object sender, RoutedEventArgs e)
        {
            if (IsRecording == true)
            {
                stopTimer.Stop();//秒表停止
                dispatcherTimer.Stop();//计时器停止
                IsRecording = false;
                RecordHelper.Instance.Stop();
                await Task.Delay(2000);
                TextBlock_Timer.Text = "";
                StackPanel_RecordTimer.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Holds the merge grid's visibility from just before the left-view button collapsed it, so
        /// the right-view button can restore that state (for example still hidden before Play).
        /// </summary>
        private Visibility _mergeGridVisibility = Visibility.Hidden;

        /// <summary>
        /// From two columns, switches to a single column showing only the image grid and hides this
        /// button. From one column, restores two columns with both views shown. Column counts other
        /// than 1 or 2 are left unchanged.
        /// </summary>
        private void LeftVideoView_Click(object sender, RoutedEventArgs e)
        {

            if (PreviewUniGrid.Columns == 2)
            {
                PreviewUniGrid.Columns = 1;
                Btn_LeftView.Visibility = Visibility.Collapsed;
                Btn_RightView.Visibility = Visibility.Visible;
                Image_Grid.Visibility = Visibility.Visible;
                _mergeGridVisibility = this.Merge_Grid.Visibility;
                Merge_Grid.Visibility = Visibility.Collapsed;
            }
            else if (PreviewUniGrid.Columns == 1)
            {
                PreviewUniGrid.Columns = 2;
                Btn_LeftView.Visibility = Visibility.Visible;
                Btn_RightView.Visibility = Visibility.Visible;
                Image_Grid.Visibility = Visibility.Visible;
                Merge_Grid.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// From two columns, switches to a single column showing only the merge grid. From one
        /// column, returns to two columns and gives the merge grid and this button the visibility
        /// saved in _mergeGridVisibility.
        /// </summary>
        private void RightVideoView_Click(object sender, RoutedEventArgs e)
        {

            if (PreviewUniGrid.Columns == 2)
            {
                PreviewUniGrid.Columns = 1;
                Btn_LeftView.Visibility = Visibility.Visible;
                Btn_RightView.Visibility = Visibility.Collapsed;
                Image_Grid.Visibility = Visibility.Collapsed;
                Merge_Grid.Visibility = Visibility.Visible;
            }
            else if (PreviewUniGrid.Columns == 1)
            {
                PreviewUniGrid.Columns = 2;
                Btn_LeftView.Visibility = Visibility.Visible;
                Btn_RightView.Visibility = _mergeGridVisibility;
                Image_Grid.Visibility = Visibility.Visible;
                Merge_Grid.Visibility = _mergeGridVisibility;
            }
        }

        /// <summary>
        /// Closes the main window, then stops any recording as if the toggle were unchecked, then
        /// closes the stream through FFdcHelper. Any exception's stack trace is written to the
        /// console.
        /// </summary>
        private void Button_CloseShell_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Application.Current.MainWindow.Close();//关闭程序
                TgBtn_Record_Unchecked(null, null);
                FFdcHelper.closeStream();
            }
            catch (Exception ex) { Console.WriteLine(ex.StackTrace); }
        }


        #region 语言
        /// <summary>
        /// Copies the screen rectangle starting at (x, y) into a new bitmap of the given size at
        /// its top-left corner. The caller owns the returned Bitmap.
        /// </summary>
        public Bitmap CaptureScreen(int x, int y, int width, int height)
        {
            Bitmap bitmap = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.CopyFromScreen(x, y, 0, 0, new System.Drawing.Size(width, height));
            }
            return bitmap;
        }
        /// <summary>
        /// Win32 INI reader: it copies the value of the key in the section into the buffer, or the
        /// default when the file, section or key is absent.
        /// </summary>
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, //段落
                                                          string key, //键
                                                          string defaultValue, //空值
                                                          StringBuilder value, //值
                                                          int size, //值的字节大小
                                                          string filePath);//INI文件路径

        /// <summary>
        /// The empty default means a missing file, section or key gives "". The 255-character
        /// buffer includes the terminator, so longer values are cut to 254 characters.
        /// </summary>
        public string ReadIniFile(string section, string key, string filePath)
        {
            StringBuilder stringBuilder = new StringBuilder(255);//创建对象，255字符
            GetPrivateProfileString(section, key, "", stringBuilder, 255, filePath);
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Reads the "language" key from a section named after the project and compares it with
        /// seven language file names. Any other value, including "", gets the fallback text, and
        /// every getter below follows this same pattern.
        /// </summary>
        public String getLang()
        {
            var selectFilePath = "C:\\Users\\Public\\Documents\\setting\\app\\" + Camera.projectName + ".ini";
            var Language = ReadIniFile(Camera.projectName, "language", selectFilePath);
            if (Language == "0x0804.ini")
                return "高内涵";
            else if (Language == "0x0409.ini")
                return "High-content mode";
            else if (Language == "0x0404.ini")
                return "高内涵";
            else if (Language == "0x0411.ini")
                return "ハーコノテーション";
            else if (Language == "0x0419.ini")
                return "высокое содержание";
            else if (Language == "0x040A.ini")
                return "Modo de alto contenido";
            else if (Language == "0x0416.ini")
                return "Modo de alto conteúdo";
            else
                return "高内涵";
        }

        public String getFreshName()
        {
            var selectFilePath = "C:\\Users\\Public\\Documents\\setting\\app\\" + Camera.projectName + ".ini";
            var Language = ReadIniFile(Camera.projectName, "language", selectFilePath);
            if (Language == "0x0804.ini")
                return "刷新";
            else if (Language == "0x0409.ini")
                return "Refresh";
            else if (Language == "0x0404.ini")
                return "刷新";
            else if (Language == "0x0411.ini")
                return "更新";
            else if (Language == "0x0419.ini")
                return "Обновить";
            else if (Language == "0x040A.ini")
                return "Actualizar";
            else if (Language == "0x0416.ini")
                return "Atualizar";
            else
                return "刷新";
        }
        public String getPhotoName()
        {
            var selectFilePath = "C:\\Users\\Public\\Documents\\setting\\app\\" + Camera.projectName + ".ini";
            var Language = ReadIniFile(Camera.projectName, "language", selectFilePath);
            if (Language == "0x0804.ini")
                return "拍照";
            else if (Language == "0x0409.ini")
                return "Take a picture";
            else if (Language == "0x0404.ini")
                return "拍照";
            else if (Language == "0x0411.ini")
                return "写真を撮る";
            else if (Language == "0x0419.ini")
                return "Снимок";
            else if (Language == "0x040A.ini")
                return "Tomar una foto";
            else if (Language == "0x0416.ini")
                return "Tirar uma foto";
            else
                return "拍照";
        }
        /// <summary>
        /// Here the fallback text differs from the text of the first branch, unlike the other
        /// getters.
        /// </summary>
        public String getRecordName()
        {
            var selectFilePath = "C:\\Users\\Public\\Documents\\setting\\app\\" + Camera.projectName + ".ini";
            var Language = ReadIniFile(Camera.projectName, "language", selectFilePath);
            if (Language == "0x0804.ini")
                return "宏观录像";
            else if (Language == "0x0409.ini")
                return "Screen record";
            else if (Language == "0x0404.ini")
                return "宏觀錄影";
            else if (Language == "0x0411.ini")
                return "画面録画";
            else if (Language == "0x0419.ini")
                return "Запись экрана";
            else if (Language == "0x040A.ini")
                return "Grabar pantalla";
            else if (Language == "0x0416.ini")
                return "Gravar tela";
            else
                return "录像";
        }


        public String getStartName()
        {
            var selectFilePath = "C:\\Users\\Public\\Documents\\setting\\app\\" + Camera.projectName + ".ini";
            var Language = ReadIniFile(Camera.projectName, "language", selectFilePath);
            if (Language == "0x0804.ini")
                return "开始";
            else if (Language == "0x0409.ini")
                return "Start";
            else if (Language == "0x0404.ini")
                return "開始";
            else if (Language == "0x0411.ini")
                return "開始";
            else if (Language == "0x0419.ini")
                return "Старт";
            else if (Language == "0x040A.ini")
                return "Iniciar";
            else if (Language == "0x0416.ini")
                return "Iniciar";
            else
                return "开始";
        }
        public String getPauseName()
        {
            var selectFilePath = "C:\\Users\\Public\\Documents\\setting\\app\\" + Camera.projectName + ".ini";
            var Language = ReadIniFile(Camera.projectName, "language", selectFilePath);
            if (Language == "0x0804.ini")
                return "暂停";
            else if (Language == "0x0409.ini")
                return "Pause";
            else if (Language == "0x0404.ini")
                return "暫停";
            else if (Language == "0x0411.ini")
                return "一時停止";
            else if (Language == "0x0419.ini")
                return "Пауза";
            else if (Language == "0x040A.ini")
                return "Pausar";
            else if (Language == "0x0416.ini")
                return "Pausar";
            else
                return "暂停";
        }
        public String getStopName()
        {
            var selectFilePath = "C:\\Users\\Public\\Documents\\setting\\app\\" + Camera.projectName + ".ini";
            var Language = ReadIniFile(Camera.projectName, "language", selectFilePath);
            if (Language == "0x0804.ini")
                return "停止";
            else if (Language == "0x0409.ini")
                return "Stop";
            else if (Language == "0x0404.ini")
                return "停止";
            else if (Language == "0x0411.ini")
                return "停止";
            else if (Language == "0x0419.ini")
                return "Стоп";
            else if (Language == "0x040A.ini")
                return "Detener";
            else if (Language == "0x0416.ini")
                return "Parar";
            else
                return "停止";
        }
        public String getManualModeName()
        {
            var selectFilePath = "C:\\Users\\Public\\Documents\\setting\\app\\" + Camera.projectName + ".ini";
            var Language = ReadIniFile(Camera.projectName, "language", selectFilePath);
            if (Language == "0x0804.ini")
                return "手动模式";
            else if (Language == "0x0409.ini")
                return "Manual Mode";
            else if (Language == "0x0404.ini")
                return "手動模式";
            else if (Language == "0x0411.ini")
                return "マニュアルモード";
            else if (Language == "0x0419.ini")
                return "Ручной режим";
            else if (Language == "0x040A.ini")
                return "Modo Manual";
            else if (Language == "0x0416.ini")
                return "Modo Manual";
            else
                return "手动模式";
        }
        public String getOneThirdRangeName()
        {
            var selectFilePath = "C:\\Users\\Public\\Documents\\setting\\app\\" + Camera.projectName + ".ini";
            var Language = ReadIniFile(Camera.projectName, "language", selectFilePath);
            if (Language == "0x0804.ini")
                return "三分一行程EDOF";
            else if (Language == "0x0409.ini")
                return "One-Third Range EDOF";
            else if (Language == "0x0404.ini")
                return "三分一行程EDOF";
            else if (Language == "0x0411.ini")
                return "1/3レンジEDOF";
            else if (Language == "0x0419.ini")
                return "1/3 диапазона EDOF";
            else if (Language == "0x040A.ini")
                return "EDOF Rango Un Tercio";
            else if (Language == "0x0416.ini")
                return "EDOF Alcance Um Terço";
            else
                return "三分一行程EDOF";
        }
        public String getTwoThirdRangeName()
        {
            var selectFilePath = "C:\\Users\\Public\\Documents\\setting\\app\\" + Camera.projectName + ".ini";
            var Language = ReadIniFile(Camera.projectName, "language", selectFilePath);
            if (Language == "0x0804.ini")
                return "三分二行程EDOF";
            else if (Language == "0x0409.ini")
                return "Two-Third Range EDOF";
            else if (Language == "0x0404.ini")
                return "三分二行程EDOF";
            else if (Language == "0x0411.ini")
                return "2/3レンジEDOF";
            else if (Language == "0x0419.ini")
                return "2/3 диапазона EDOF";
            else if (Language == "0x040A.ini")
                return "EDOF Rango Dos Tercios";
            else if (Language == "0x0416.ini")
                return "EDOF Alcance Dois Terços";
            else
                return "三分二行程EDOF";
        }
        public String getFullRangeName()
        {
            var selectFilePath = "C:\\Users\\Public\\Documents\\setting\\app\\" + Camera.projectName + ".ini";
            var Language = ReadIniFile(Camera.projectName, "language", selectFilePath);
            if (Language == "0x0804.ini")
                return "全程EDOF";
            else if (Language == "0x0409.ini")
                return "Full Range EDOF";
            else if (Language == "0x0404.ini")
                return "全程EDOF";
            else if (Language == "0x0411.ini")
                return "フルレンジEDOF";
            else if (Language == "0x0419.ini")
                return "Полный диапазон EDOF";
            else if (Language == "0x040A.ini")
                return "EDOF Rango Completo";
            else if (Language == "0x0416.ini")
                return "EDOF Alcance Completo";
            else
                return "全程EDOF";
        }
        public String getOriginName()
        {
            var selectFilePath = "C:\\Users\\Public\\Documents\\setting\\app\\" + Camera.projectName + ".ini";
            var Language = ReadIniFile(Camera.projectName, "language", selectFilePath);
            if (Language == "0x0804.ini")
                return "回到设定接口位置";
            else if (Language == "0x0409.ini")
                return "Return to Origin Position";
            else if (Language == "0x0404.ini")
                return "回到設定接口位置";
            else if (Language == "0x0411.ini")
                return "原点位置に戻る";
            else if (Language == "0x0419.ini")
                return "Вернуться в исходное положение";
            else if (Language == "0x040A.ini")
                return "Volver a Posición de Origen";
            else if (Language == "0x0416.ini")
                return "Voltar à Posição de Origem";
            else
                return "回到设定接口位置";
        }
        public String getConfigName()
        {
            var selectFilePath = "C:\\Users\\Public\\Documents\\setting\\app\\" + Camera.projectName + ".ini";
            var Language = ReadIniFile(Camera.projectName, "language", selectFilePath);
            if (Language == "0x0804.ini")
                return "设置调焦灵敏度";
            else if (Language == "0x0409.ini")
                return "Set Focus Sensitivity";
            else if (Language == "0x0404.ini")
                return "設置調焦靈敏度";
            else if (Language == "0x0411.ini")
                return "フォーカス感度設定";
            else if (Language == "0x0419.ini")
                return "Установить чувствительность фокуса";
            else if (Language == "0x040A.ini")
                return "Configurar Sensibilidad de Enfoque";
            else if (Language == "0x0416.ini")
                return "Configurar Sensibilidade de Foco";
            else
                return "设置调焦灵敏度";
        }
        #endregion
        #region TakeaPicture


        private void Btn_takeapicture_MouseOn(object sender, EventArgs e)
        {
            ToolTip tooltip = new ToolTip();
        }
        #endregion

        /// <summary>
        /// Does nothing until a motor status reply exists. The motor panel is disabled for the run.
        /// The three range modes and auto mode are handled together, and all other modes, manual
        /// included, go to the default branch.
        /// </summary>
        private async void DoEdof(EdofTypeEnum edofTypeEnum)
        {
            if (VM.MotorStatusInfos == null)
            {
                return;
            }

            plMotor.IsEnabled = false;
            switch (edofTypeEnum)
            {
                case EdofTypeEnum.Edof_Auto:
                case EdofTypeEnum.Edof_Full_Range:
                case EdofTypeEnum.Edof_One_Thrid_Range:
                case EdofTypeEnum.Edof_Two_Thrid_Range:
                    // This check runs before the first await, so it still sees the pause flag from
                    // before Play cleared it. A fresh start records the wanted mode in
                    // NextEdofTypeEnum and waits with the reset-for-start type, while a resume
                    // waits with the chosen mode directly.
                    if (!VM.IsPauseMerge)
                    {
                        VM.NextEdofTypeEnum = edofTypeEnum;
                        // The blocking wait runs on a worker thread so the UI stays responsive.
                        // The continuation comes back on the UI thread, where the control updates
                        // below run.
                        await Task.Run(() => VM.Thread_WaitForStopped(EdofTypeEnum.Edof_ResetForStart));
                    }
                    else
                    {
                        await Task.Run(() => VM.Thread_WaitForStopped(edofTypeEnum));
                    }

                    // This is read again after the wait. If no pause happened meanwhile, the run
                    // is treated as finished: the panel is re-enabled, the view model is stopped
                    // and the buttons return to their stopped state. A paused run keeps its state
                    // for resuming.
                    if (!VM.IsPauseMerge)
                    {
                        plMotor.IsEnabled = true;
                        VM.Stop();
                        btnStop.IsEnabled = false;
                        btnPlay.IsEnabled = true;
                        btnPause.IsEnabled = false;
                    }
                    break;
                // For manual and any other mode the wait runs with the given type, and the motor
                // panel stays disabled until Stop re-enables it.
                default:
                    await Task.Run(() => VM.Thread_WaitForStopped(edofTypeEnum));
                    break;
            }
        }

        /// <summary>
        /// The slider value is truncated to int and cast to the step-level enum, so 3.0 selects
        /// level 3.
        /// </summary>
        private void slMotorSpeed_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            Slider slider = sender as Slider;
            _vm.SetMoveStepLevel((StereoEdofMotor.MoveStepLevel)(int)slider.Value);
        }

        /// <summary>
        /// Steps down by one but never below the minimum of 1 set in the constructor.
        /// </summary>
        private void btnSpeedMinus_Click(object sender, RoutedEventArgs e)
        {
            if (slMotorSpeed.Value > slMotorSpeed.Minimum)
            {
                slMotorSpeed.Value -= 1;
            }
        }

        /// <summary>
        /// Steps up by one but never above the maximum of 5 set in the constructor.
        /// </summary>
        private void btnSpeedPlus_Click(object sender, RoutedEventArgs e)
        {
            if (slMotorSpeed.Value < slMotorSpeed.Maximum)
            {
                slMotorSpeed.Value += 1;
            }
        }

        /// <summary>
        /// The mode buttons only record the mode for the next Play. Manual mode also shows the
        /// position slider again.
        /// </summary>
        private void btManualMotor_Click(object sender, RoutedEventArgs e)
        {
            _currentEdofType = EdofTypeEnum.Edof_Manual;
            slMotorPosition.Visibility = Visibility.Visible;
        }

        private void btMotorFullRange_Click(object sender, RoutedEventArgs e)
        {
            _currentEdofType = EdofTypeEnum.Edof_Full_Range;
        }

        private void btMotorOneThird_Click(object sender, RoutedEventArgs e)
        {
            _currentEdofType = EdofTypeEnum.Edof_One_Thrid_Range;
        }

        private void btMotorTwoThird_Click(object sender, RoutedEventArgs e)
        {
            _currentEdofType = EdofTypeEnum.Edof_Two_Thrid_Range;
        }

        private void btnAutoEdof_Clicked(object sender, EventArgs e)
        {
            _currentEdofType = EdofTypeEnum.Edof_Auto;
        }

        /// <summary>
        /// Asks the view model to move the motor from its current position back to the stored
        /// origin.
        /// </summary>
        private void btnRestoreOrigin_Click(object sender, RoutedEventArgs e)
        {
            VM.MoveToOriginFromCurrentPos();
        }

        /// <summary>
        /// Passes the motor error code on to the view model unchanged.
        /// </summary>
        private void MotorErrCodeUpdated(StereoEdofMotor.MotorErrCode code)
        {
            VM.MotorErrCodeUpdated(code);
        }
        /// <summary>
        /// Forwards the status to the view model, then updates the slider on the UI thread. When
        /// the motor is not reversed the position is mirrored: with a maximum of 1000, a motor
        /// position of 300 shows as 700. The value is set only when it changes, and a change
        /// restarts the slider's hide timer.
        /// </summary>
        private void MotorStatusInfoUpdateUpdated(StereoEdofMotor.MotorStatusInfos infos)
        {
            VM.MotorStatusInfoUpdateUpdated(infos);
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                double current = VM.StereoEdofMotor.Reversed
                    ? infos.motorCurrentPos
                    : slMotorPosition.Maximum - infos.motorCurrentPos;
                if (slMotorPosition.Value != current)
                {
                    slMotorPosition.Value = current;
                }
            }));
        }

    }
}
