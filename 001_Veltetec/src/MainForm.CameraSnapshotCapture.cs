/*
 * Captures a still image from one of three camera sources, blends it with a drawing overlay, saves
 * it and adds the file to the olv list view. The sources are a WiFi MJPG frame held in the
 * WifiCamera_Shanshotimage field, a DirectShow USB camera read through oDshowEx, and an IP camera
 * image fetched over HTTP. Each capture method follows the same path. It asks MultipleScreen to
 * export its drawing layer as a2.png in frame.PictureSavePath. It may record pixel brightness with
 * GetPixBrightness. It paints the camera frame and then the overlay onto a white 24-bit canvas,
 * upscales two known sizes, and encodes the result by file extension at quality 100. The USB
 * method also drives IsCheckUSBCamera1200_ImageOK and a background thread for H264 cameras, and
 * FindPhone_sdutName maps a display name to a student name through the locked PhoneList.
 */
using AForge.Video;
using Newtonsoft.Json;
using oPhotoAlbum2;
using log4net;
using Microsoft.VisualBasic;
using Microsoft.Win32;
using NPOI.SS.Formula.Functions;
using OpenCvSharp;
using System;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Ports;
using System.IO.Pipes;
using System.Management;
using System.Media;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Security.Policy;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using AppSetZentatoId;
using AxKoDrawLib;
using ThoughtWorks.QRCode.Codec;
using System.Dynamic;
using AForge;
using AForge.Controls;
using Point = System.Drawing.Point;
using Newtonsoft.Json.Linq;

namespace Veltetec
{
  public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
  {
    // BYTE TO IMAGE
    private Bitmap BytesToImage32(int width, int height, byte[] bgr32Data)
    {
      // Builds a 32bppArgb bitmap from a raw buffer of width*height*4 bytes, for example 1920x1080
      // needs 8,294,400 bytes; GDI+ stores this format as B,G,R,A in memory, so BGR32 bytes land
      // in the right channels and the fourth byte becomes alpha as-is.
      Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
      BitmapData bmpData = bitmap.LockBits(
          new Rectangle(Point.Empty, bitmap.Size),
          ImageLockMode.WriteOnly,
          PixelFormat.Format32bppArgb
      );
      // One contiguous copy is enough because a 32-bit row is already 4-byte aligned, so the
      // stride equals width*4 with no padding; a shorter buffer makes Marshal.Copy throw.
      Marshal.Copy(bgr32Data, 0, bmpData.Scan0, width * height * 4);
      bitmap.UnlockBits(bmpData);
      // Rotate180FlipX amounts to a vertical flip: it reverses the row order so the first row of
      // the buffer ends up at the bottom of the image.
      bitmap.RotateFlip(RotateFlipType.Rotate180FlipX);
      return bitmap;
    }

    /// <summary>
    /// Saves the WiFi camera frame with the overlay under a timestamp name in frame.PictureSavePath
    /// and returns that path, or "" when the overlay export fails or any exception occurs.
    /// </summary>
    private string WiFiCameraMJPG_SanpShot(string USBCamera_snapshot_path)
    {
      try
      {
        // MAX_PATH is only the initial capacity; a StringBuilder grows past it, so it does not
        // limit path length.
        StringBuilder StringBuilder_SanpShotPath = new StringBuilder(MAX_PATH);
        StringBuilder StringBuilder_SanpShotPath_Path = new StringBuilder(MAX_PATH);
        StringBuilder StringBuilder_SanpShotPath_FileName = new StringBuilder(MAX_PATH);
        StringBuilder StringBuilder_SanpShotPath_Extend = new StringBuilder(MAX_PATH);
        StringBuilder StringBuilder_ImageStreamTmpFile = new StringBuilder(MAX_PATH);
        StringBuilder StringBuilder_ImageStreamPtz = new StringBuilder(MAX_PATH);
        StringBuilder StringBuilder_ImageStreamPtzSaveFile = new StringBuilder(MAX_PATH);
        
        StringBuilder_SanpShotPath_Path.Append(frame.PictureSavePath);
        //檢查存檔位置是否存在
        if (!Directory.Exists(StringBuilder_SanpShotPath_Path.ToString()))
          Directory.CreateDirectory(StringBuilder_SanpShotPath_Path.ToString());
        StringBuilder_SanpShotPath_FileName.Append("a1");
        StringBuilder_SanpShotPath_Extend.Append(".jpg");
        if (StringBuilder_SanpShotPath_Extend.ToString() == "")
        {
          StringBuilder_SanpShotPath_Extend.Length = 0;
          StringBuilder_SanpShotPath_Extend.Append(".jpg");
        }
        // The temporary file is PictureSavePath\a1.jpg, and it is deleted at the end if it exists.
        StringBuilder_ImageStreamTmpFile.Append(StringBuilder_SanpShotPath_Path.ToString() + @"\" + StringBuilder_SanpShotPath_FileName.ToString() + StringBuilder_SanpShotPath_Extend.ToString());
        StringBuilder_ImageStreamPtz.Length = 0;
       
        StringBuilder_ImageStreamPtz.Append(StringBuilder_SanpShotPath_Path.ToString() + @"\" + "a2.png");
        // The overlay must exist on disk before compositing; if the export leaves no a2.png, the
        // method returns "" before it touches any bitmap.
        MultipleScreen.KoSaveAnyVideoDrawImage(StringBuilder_ImageStreamPtz.ToString(), 0);
        if (!File.Exists(StringBuilder_ImageStreamPtz.ToString()))
        {
          return "";
        }

        // captureImage is the same object as the field, so the Dispose in the release region
        // disposes the field's bitmap as well.
        Bitmap captureImage = WifiCamera_Shanshotimage;
        if (AppSetZentatoId.Variables.Is_ettag_GetShanpSphotBrightness)
        {
          GetPixBrightness(captureImage, etTagDataM);
        }
        // Bitmap.FromFile keeps a2.png locked until ptz_Image is disposed, which is why the file
        // is deleted only after the release region.
        Bitmap ptz_Image = (Bitmap)Bitmap.FromFile(StringBuilder_ImageStreamPtz.ToString());
        Rectangle ExtractRect = new Rectangle(0, 0, 0, 0);
        ExtractRect.X = 0;
        ExtractRect.Y = 0;
        ExtractRect.Width = captureImage.Width;
        ExtractRect.Height = captureImage.Height;
        // A 24bppRgb canvas has no alpha, so transparent parts of the frame come out white rather
        // than black, and the canvas can go to the JPEG encoder; the overlay is then stretched to
        // the frame's size whatever its own size is.
        Bitmap DesImage = new Bitmap(captureImage.Width, captureImage.Height, PixelFormat.Format24bppRgb);
        Graphics g = Graphics.FromImage(DesImage);
        SolidBrush sb = new SolidBrush(Color.White);
        g.FillRectangle(sb, ExtractRect);
        g.DrawImage(captureImage, 0, 0, captureImage.Width, captureImage.Height);
        if (ptz_Image != null) g.DrawImage(ptz_Image, 0, 0, captureImage.Width, captureImage.Height);

        StringBuilder_SanpShotPath_FileName.Length = 0;
        // The name is a 14-digit local timestamp to the second, so two captures within the same
        // second produce the same path.
        StringBuilder_SanpShotPath_FileName.Append(DateTime.Now.ToString("yyyyMMddHHmmss"));
        StringBuilder_SanpShotPath_Extend.Length = 0;
        // SanpShotFormat is appended straight after the name, so it must include the leading dot,
        // such as ".png"; an empty value falls back to ".jpg".
        StringBuilder_SanpShotPath_Extend.Append(AppSetZentatoId.Variables.SanpShotFormat.ToString());
        if (StringBuilder_SanpShotPath_Extend.ToString() == "")
        {
          StringBuilder_SanpShotPath_Extend.Length = 0;
          StringBuilder_SanpShotPath_Extend.Append(".jpg");
        }
        StringBuilder_SanpShotPath.Length = 0;
        StringBuilder_SanpShotPath.Append(StringBuilder_SanpShotPath_Path.ToString() + @"\" + StringBuilder_SanpShotPath_FileName.ToString() + StringBuilder_SanpShotPath_Extend.ToString());
        if (AppSetZentatoId.Variables.IsSanpShotAudio)
        {
          // PlaySync blocks the calling thread until the sound ends, so the save below waits for
          // it.
          SoundPlayer simpleSound = new SoundPlayer(Application.StartupPath + @"\Res\SnapVoice.wav");
          simpleSound.PlaySync();
        }

        // Before encoding, a 2400x1800 canvas is resampled to 4000x3000 (4:3) and 2400x1350 to
        // 3840x2160 (16:9); any other size is saved unchanged.
        string CameraExtend = Path.GetExtension(StringBuilder_SanpShotPath.ToString());
        //4K輸出
        if (DesImage.Width == 2400 && DesImage.Height == 1800)
          DesImage = new Bitmap(DesImage, 4000, 3000);
        else if (DesImage.Width == 2400 && DesImage.Height == 1350)
          DesImage = new Bitmap(DesImage, 3840, 2160);

        // The extension is compared in lower case, so ".PNG" matches ".png"; an extension other
        // than .bmp, .tiff, .jpg or .png, such as ".tif", keeps the JPEG encoder chosen first
        // while the file keeps its own extension.
        if (CameraExtend.ToLower() != ".bmp")
        {
          ImageCodecInfo info = GetEncoder(ImageFormat.Jpeg);
          if (CameraExtend.ToLower() == ".tiff")
            info = GetEncoder(ImageFormat.Tiff);
          else if (CameraExtend.ToLower() == ".jpg")
            info = GetEncoder(ImageFormat.Jpeg);
          else if (CameraExtend.ToLower() == ".png")
            info = GetEncoder(ImageFormat.Png);
          System.Drawing.Imaging.Encoder myEncoder = System.Drawing.Imaging.Encoder.Quality;
          EncoderParameters myEncoderParameters = new EncoderParameters(1);
          // Quality is passed as the long 100L because the quality parameter must be a 64-bit
          // value; it only changes lossy JPEG output.
          EncoderParameter myEncoderParameter = new EncoderParameter(myEncoder, 100L);
          myEncoderParameters.Param[0] = myEncoderParameter;
          DesImage.Save(StringBuilder_SanpShotPath.ToString(), info, myEncoderParameters);
        }
        else {
          DesImage.Save(StringBuilder_SanpShotPath.ToString(), System.Drawing.Imaging.ImageFormat.Bmp);
        }
        // The list view is updated only when the save actually produced a file.
        if (File.Exists(StringBuilder_SanpShotPath.ToString()))
          olv.LoadDoc2ListView(StringBuilder_SanpShotPath.ToString(), IntPtr.Zero);

        #region 釋放Bitmap
        captureImage.Dispose();
        captureImage = null;
        ptz_Image.Dispose();
        ptz_Image = null;
        DesImage.Dispose();
        DesImage = null;
        #endregion

        // Both temporary files are removed, a1.jpg and the exported overlay a2.png.
        if (File.Exists(StringBuilder_ImageStreamTmpFile.ToString()))
          File.Delete(StringBuilder_ImageStreamTmpFile.ToString());
        if (File.Exists(StringBuilder_ImageStreamPtz.ToString()))
          File.Delete(StringBuilder_ImageStreamPtz.ToString());
        return StringBuilder_SanpShotPath.ToString();
      }
      catch (Exception Ex)
      {
        // Failures are logged with a fixed tag followed by the full exception text, and the caller
        // gets "" as the failure signal.
        writeLog("error_W1111");
        writeLog(Ex.ToString());
        return "";
      }
    }

    /// <summary>
    /// Grabs a frame from selectedCam and either saves it raw, in multi-screen mode, or composites
    /// it with the overlay; the destination is always the caller's USBCamera_snapshot_path, which
    /// is returned, and "" means no image was saved.
    /// </summary>
    private string USB_SanpShot(string USBCamera_snapshot_path)
    {
      try
      {
        StringBuilder StringBuilder_SanpShotPath = new StringBuilder(MAX_PATH);
        StringBuilder StringBuilder_SanpShotPath_Ext = new StringBuilder(MAX_PATH);
        StringBuilder StringBuilder_SanpShotPath_FileName = new StringBuilder(MAX_PATH);
        StringBuilder StringBuilder_ImageStreamPtz = new StringBuilder(MAX_PATH);
        StringBuilder StringBuilder_ImageStreamPtzSaveFile = new StringBuilder(MAX_PATH);

        // Here PictureSavePath is only the folder for the temporary a2.png; it is created when
        // missing.
        StringBuilder_SanpShotPath.Append(frame.PictureSavePath);
        //檢查存檔位置是否存在
        if (!Directory.Exists(StringBuilder_SanpShotPath.ToString()))
          Directory.CreateDirectory(StringBuilder_SanpShotPath.ToString());

        // Without a selected camera the method returns before changing
        // IsCheckUSBCamera1200_ImageOK.
        if (selectedCam == null)
          return "";
        // The flag stays false while grabbing and is set back to true on the multi-screen exit, the
        // overlay-missing exit and the normal exit.
        IsCheckUSBCamera1200_ImageOK = false;
        Bitmap Tmepbitmap;
        // H264 on a 1200 camera: the earlier check thread is aborted first, then H264DestScreen
        // runs and raw BGR32 data is grabbed at the preview resolution; other cameras go through a
        // GDI bitmap handle instead.
        if (is_1200USBCamera && selectedCam.PreviewFormat == "H264")
        {
          if (USBCamera1200_ImageOK_oThread != null)
            USBCamera1200_ImageOK_oThread.Abort();
          H264DestScreen();
          int Width = 0;
          int Height = 0;
          // ReadResToInt fills Width and Height by reference from PreviewRes, and these sizes set
          // the buffer, for example 1280x720 gives 1280*720*4 = 3,686,400 bytes.
          ReadResToInt(selectedCam.PreviewRes, ref Width, ref Height);
          int BPP = 4;
          int dataSize = Width * Height * BPP;
          byte[] dataBuffer = new byte[dataSize];
          oDshowEx.GrabberBGR32ImageData(selectedCam.DevPtr, dataBuffer, Width, Height);
          Tmepbitmap =BytesToImage32(Width, Height,  dataBuffer);
        }else {
          // FromHbitmap makes a managed copy, so the GDI handle can be released with DeleteObject
          // straight away without affecting Tmepbitmap.
          IntPtr bitmapData = oDshowEx.GrabberImageToHbitmap(selectedCam.DevPtr, "");

          Tmepbitmap = Bitmap.FromHbitmap(bitmapData);
          DeleteObject(bitmapData);
        }

        if (AppSetZentatoId.Variables.Is_ettag_GetShanpSphotBrightness)
        {
          GetPixBrightness(Tmepbitmap, etTagDataM);
        }
        // With more than one screen the raw frame is saved without an overlay; the format comes
        // from a substring test on the whole lowercased path in the order png, jpg, bmp, tiff, so
        // "D:\png\a.jpg" is written as PNG because folder names count too.
        if (wnds.ScreenNumber != 1)
        {
          // On 1200 cameras H264Picbox is hidden on every exit that saves an image.
          if (is_1200USBCamera)
            H264Picbox.Visible = false;

          if (Tmepbitmap != null)
          {
            if (USBCamera_snapshot_path.ToLower().Contains("png"))
            {
              Tmepbitmap.Save(USBCamera_snapshot_path.ToString(), System.Drawing.Imaging.ImageFormat.Png);
            }
            else if (USBCamera_snapshot_path.ToLower().Contains("jpg"))
            {
              Tmepbitmap.Save(USBCamera_snapshot_path.ToString(), System.Drawing.Imaging.ImageFormat.Jpeg);
            }
            else if (USBCamera_snapshot_path.ToLower().Contains("bmp"))
            {
              Tmepbitmap.Save(USBCamera_snapshot_path.ToString(), System.Drawing.Imaging.ImageFormat.Bmp);
            }
            else if (USBCamera_snapshot_path.ToLower().Contains("tiff"))
            {
              Tmepbitmap.Save(USBCamera_snapshot_path.ToString(), System.Drawing.Imaging.ImageFormat.Tiff);
            }
            else
              Tmepbitmap.Save(USBCamera_snapshot_path.ToString());
          }
          if (AppSetZentatoId.Variables.IsSanpShotAudio)
          {
            SoundPlayer simpleSound = new SoundPlayer(Application.StartupPath + @"\Res\SnapVoice.wav");
            simpleSound.PlaySync();
          }

          if (File.Exists(USBCamera_snapshot_path.ToString()))
            olv.LoadDoc2ListView(USBCamera_snapshot_path.ToString(), IntPtr.Zero);
          // The returned value is the caller's path, copied into the builder before the bitmap is
          // released.
          StringBuilder_SanpShotPath_Ext.Length = 0;
          StringBuilder_SanpShotPath_Ext.Append(USBCamera_snapshot_path.ToString());
          Tmepbitmap.Dispose();
          Tmepbitmap = null;

          // Resets the frame counter and raises the ready flag before the H264 check thread is
          // restarted, so the new thread starts from a zero count.
          old_FrameIndexChanged_conut = 0;
          IsCheckUSBCamera1200_ImageOK = true;
          if (is_1200USBCamera && selectedCam.PreviewFormat == "H264")
          {
            // IsBackground lets the process exit without waiting for this thread.
            USBCamera1200_ImageOK_oThread = new Thread(USBCamera1200_ImageOK_void);
            USBCamera1200_ImageOK_oThread.IsBackground = true;
            USBCamera1200_ImageOK_oThread.Start();
          }

          return StringBuilder_SanpShotPath_Ext.ToString();
        }

        // Single-screen path: the overlay exported by MultipleScreen is required before the frame
        // is blended with it.
        StringBuilder_ImageStreamPtz.Length = 0;
        
        StringBuilder_ImageStreamPtz.Append(StringBuilder_SanpShotPath.ToString() + @"\" + "a2.png");
        MultipleScreen.KoSaveAnyVideoDrawImage(StringBuilder_ImageStreamPtz.ToString(), 0);
        // When no overlay was exported, the picture box is hidden, the ready flag is raised again
        // and file watcher events are switched back on before "" is returned.
        if (!File.Exists(StringBuilder_ImageStreamPtz.ToString()))
        {
          if (is_1200USBCamera)
            H264Picbox.Visible = false;
          IsCheckUSBCamera1200_ImageOK = true;
          watcher.EnableRaisingEvents = true;
          return "";
        }
        // FromFile locks a2.png until ptz_Image is disposed in the release region.
        Bitmap ptz_Image = (Bitmap)Bitmap.FromFile(StringBuilder_ImageStreamPtz.ToString());
        Rectangle ExtractRect = new Rectangle(0, 0, 0, 0);
        ExtractRect.X = 0;
        ExtractRect.Y = 0;
        ExtractRect.Width = Tmepbitmap.Width;
        ExtractRect.Height = Tmepbitmap.Height;
        // Same white 24-bit canvas as the WiFi path; here the overlay is drawn with no null check.
        Bitmap DesImage = new Bitmap(Tmepbitmap.Width, Tmepbitmap.Height, PixelFormat.Format24bppRgb);

        Graphics g = Graphics.FromImage(DesImage);
        SolidBrush sb = new SolidBrush(Color.White);
        g.FillRectangle(sb, ExtractRect);
        g.DrawImage(Tmepbitmap, 0, 0, Tmepbitmap.Width, Tmepbitmap.Height);
        g.DrawImage(ptz_Image, 0, 0, Tmepbitmap.Width, Tmepbitmap.Height);

        StringBuilder_SanpShotPath_FileName.Length = 0;
        // The timestamp name and SanpShotFormat fallback are built here, but the builder is reset
        // at the next assignment to the caller's path.
        StringBuilder_SanpShotPath_FileName.Append(DateTime.Now.ToString("yyyyMMddHHmmss"));
        StringBuilder_SanpShotPath_Ext.Length = 0;
        StringBuilder_SanpShotPath_Ext.Append(AppSetZentatoId.Variables.SanpShotFormat.ToString());
        if (StringBuilder_SanpShotPath_Ext.ToString() == "")
        {
          StringBuilder_SanpShotPath_Ext.Length = 0;
          StringBuilder_SanpShotPath_Ext.Append(".jpg");
        }

        // The snap sound plays synchronously, so the save waits until it has finished.
        if (AppSetZentatoId.Variables.IsSanpShotAudio)
        {
          SoundPlayer simpleSound = new SoundPlayer(Application.StartupPath + @"\Res\SnapVoice.wav");
          simpleSound.PlaySync();
        }
        if (is_1200USBCamera)
          H264Picbox.Visible = false;

        // The builder now holds USBCamera_snapshot_path, so both the save location and the
        // extension tested below come from the caller.
        StringBuilder_SanpShotPath_Ext.Length = 0;
        StringBuilder_SanpShotPath_Ext.Append(USBCamera_snapshot_path);

        // Path.GetExtension returns the extension with its dot, or "" for a path without one; ""
        // is not ".bmp", so such a file is written with the JPEG encoder.
        string CameraExtend = Path.GetExtension(StringBuilder_SanpShotPath_Ext.ToString());

        //4K輸出
        if (DesImage.Width == 2400 && DesImage.Height == 1800)
          DesImage = new Bitmap(DesImage, 4000, 3000);
        else if (DesImage.Width == 2400 && DesImage.Height == 1350)
          DesImage = new Bitmap(DesImage, 3840, 2160);

        // Encoder choice matches the WiFi path: .tiff, .jpg and .png each get their own encoder,
        // anything else except .bmp gets JPEG, all at quality 100.
        if (CameraExtend.ToLower() != ".bmp")
        {
          ImageCodecInfo info = GetEncoder(ImageFormat.Jpeg);
          if (CameraExtend.ToLower() == ".tiff")
            info = GetEncoder(ImageFormat.Tiff);
          else if (CameraExtend.ToLower() == ".jpg")
            info = GetEncoder(ImageFormat.Jpeg);
          else if (CameraExtend.ToLower() == ".png")
            info = GetEncoder(ImageFormat.Png);
          System.Drawing.Imaging.Encoder myEncoder = System.Drawing.Imaging.Encoder.Quality;
          EncoderParameters myEncoderParameters = new EncoderParameters(1);
          EncoderParameter myEncoderParameter = new EncoderParameter(myEncoder, 100L);
          myEncoderParameters.Param[0] = myEncoderParameter;
          DesImage.Save(StringBuilder_SanpShotPath_Ext.ToString(), info, myEncoderParameters);
        }
        else
        {
          DesImage.Save(StringBuilder_SanpShotPath_Ext.ToString(), System.Drawing.Imaging.ImageFormat.Bmp);
        }
        if (File.Exists(StringBuilder_SanpShotPath_Ext.ToString()))
          olv.LoadDoc2ListView(StringBuilder_SanpShotPath_Ext.ToString(), IntPtr.Zero);


        #region 釋放Bitmap
        Tmepbitmap.Dispose();
        Tmepbitmap = null;
        ptz_Image.Dispose();
        ptz_Image = null;
        DesImage.Dispose();
        DesImage = null;
        // The overlay file is deleted only after ptz_Image is disposed, because FromFile held it
        // open until then.
        if (File.Exists(StringBuilder_ImageStreamPtz.ToString()))
          File.Delete(StringBuilder_ImageStreamPtz.ToString());
        #endregion
        old_FrameIndexChanged_conut = 0;
        IsCheckUSBCamera1200_ImageOK = true;
        // The abort before the restart keeps at most one check thread alive per camera, even if
        // the thread was restarted after the abort near the top.
        if (is_1200USBCamera && selectedCam.PreviewFormat == "H264") {
          
          if (USBCamera1200_ImageOK_oThread != null)
            USBCamera1200_ImageOK_oThread.Abort();
          USBCamera1200_ImageOK_oThread = new Thread(USBCamera1200_ImageOK_void);
          USBCamera1200_ImageOK_oThread.IsBackground = true; //當作背景工作執行緒使用, 當Ostec關閉此執行緒不會佔連
          USBCamera1200_ImageOK_oThread.Start();
        }
        
        return StringBuilder_SanpShotPath_Ext.ToString();
      }
      catch (Exception ex)
      {
        // Logs with its own tag so USB failures can be told apart from the WiFi ones.
        writeLog("error_1111");
        writeLog(ex.ToString());
        return "";
      }
    }

    /// <summary>
    /// Downloads an IP camera image over HTTP into a1.jpg, blends it with the overlay and saves it
    /// to SnapPath, or under a timestamp name when SnapPath is empty. It returns nothing; any
    /// exception is caught and dropped without logging.
    /// </summary>
    private void IPCam_SanpShot(string selectIPCam_IP, string SnapPath, Boolean directConnect, string Wan_CameraIP)
    {
      try
      {
        StringBuilder StringBuilder_SanpShotPath_URL = new StringBuilder(MAX_PATH);
        StringBuilder StringBuilder_SanpShotPath_Path = new StringBuilder(MAX_PATH);
        StringBuilder StringBuilder_SanpShotPath_FileName = new StringBuilder(MAX_PATH);
        StringBuilder StringBuilder_SanpShotPath_Extend = new StringBuilder(MAX_PATH);
        StringBuilder StringBuilder_ImageTmpFile = new StringBuilder(MAX_PATH);
        StringBuilder StringBuilder_ImageStreamPtz = new StringBuilder(MAX_PATH);
        StringBuilder StringBuilder_ImageStreamPtzSaveFile = new StringBuilder(MAX_PATH);
        // The CGI URL carries user and password values from Login in its query string, starting
        // with the CameraPassword setting.
        StringBuilder_SanpShotPath_URL.Append("http://" + selectIPCam_IP + "/cgi-bin/images_cgi?channel=0&user=" + Login("CameraUser") + "&pwd=" + Login("CameraPassword"));
        //正常Image存檔位置path
        StringBuilder_SanpShotPath_Path.Append(frame.PictureSavePath);
        if (!Directory.Exists(StringBuilder_SanpShotPath_Path.ToString()))
          Directory.CreateDirectory(StringBuilder_SanpShotPath_Path.ToString());
        StringBuilder_SanpShotPath_FileName.Append("a1");
        StringBuilder_SanpShotPath_Extend.Append(".jpg");
        if (StringBuilder_SanpShotPath_Extend.ToString() == "")
        {
          StringBuilder_SanpShotPath_Extend.Length = 0;
          StringBuilder_SanpShotPath_Extend.Append(".jpg");
        }
        StringBuilder_ImageTmpFile.Append(StringBuilder_SanpShotPath_Path.ToString() + @"\" + StringBuilder_SanpShotPath_FileName.ToString() + StringBuilder_SanpShotPath_Extend.ToString());

        // DownloadPicture gets the target file, the value 12000 and the device type and IP of the
        // player in the currently selected window, so hw_Players must have an entry at
        // wnds.SelectedWindowIndex.
        bool IPcam_Image = DownloadPicture(StringBuilder_SanpShotPath_URL.ToString(), StringBuilder_ImageTmpFile.ToString(), 12000, hw_Players[wnds.SelectedWindowIndex].nDeviceType, hw_Players[wnds.SelectedWindowIndex].IP, directConnect, Wan_CameraIP);
        // If the first download reports failure, a second attempt uses the CameraOldPassword
        // setting; its result is not checked, and the file existence test below decides whether to
        // go on.
        if (!IPcam_Image)
        {
          StringBuilder_SanpShotPath_URL.Length = 0;
          StringBuilder_SanpShotPath_URL.Append("http://" + selectIPCam_IP + "/cgi-bin/images_cgi?channel=0&user=" + Login("CameraUser") + "&pwd=" + Login("CameraOldPassword"));
          DownloadPicture(StringBuilder_SanpShotPath_URL.ToString(), StringBuilder_ImageTmpFile.ToString(), 12000, hw_Players[wnds.SelectedWindowIndex].nDeviceType, hw_Players[wnds.SelectedWindowIndex].IP, directConnect, Wan_CameraIP);
        }

        StringBuilder_ImageStreamPtz.Length = 0;
        
        StringBuilder_ImageStreamPtz.Append(StringBuilder_SanpShotPath_Path.ToString() + @"\" + "a2.png");
        // The overlay is exported even before the download result is tested, and the method
        // returns quietly if either a1.jpg or a2.png is absent.
        MultipleScreen.KoSaveAnyVideoDrawImage(StringBuilder_ImageStreamPtz.ToString(), 0);
        if (!File.Exists(StringBuilder_ImageTmpFile.ToString()))
        {
          return;
        }
        if (!File.Exists(StringBuilder_ImageStreamPtz.ToString()))
        {
          return;
        }
        //讀取圖檔進來
        Bitmap IPcam_CurrentImage = (Bitmap)Bitmap.FromFile(StringBuilder_ImageTmpFile.ToString());
        //擷取影像亮度
        if (AppSetZentatoId.Variables.Is_ettag_GetShanpSphotBrightness)
        {
         
                // Brightness is read from the downloaded image before the overlay is drawn, so the
                // overlay does not affect the values passed to etTagDataM.
                GetPixBrightness(IPcam_CurrentImage, etTagDataM);
            
        }

        // ptz_Image comes from a file just confirmed to exist; FromFile throws rather than
        // returning null when it cannot load it.
        Bitmap ptz_Image = (Bitmap)Bitmap.FromFile(StringBuilder_ImageStreamPtz.ToString());
        Rectangle ExtractRect = new Rectangle(0, 0, 0, 0);
        ExtractRect.X = 0;
        ExtractRect.Y = 0;
        ExtractRect.Width = IPcam_CurrentImage.Width;
        ExtractRect.Height = IPcam_CurrentImage.Height;
        Bitmap DesImage = new Bitmap(IPcam_CurrentImage.Width, IPcam_CurrentImage.Height, PixelFormat.Format24bppRgb);
        Graphics g = Graphics.FromImage(DesImage);
        SolidBrush sb = new SolidBrush(Color.White);
        g.FillRectangle(sb, ExtractRect);
        g.DrawImage(IPcam_CurrentImage, 0, 0, IPcam_CurrentImage.Width, IPcam_CurrentImage.Height);
        if (ptz_Image != null)
          g.DrawImage(ptz_Image, 0, 0, IPcam_CurrentImage.Width, IPcam_CurrentImage.Height);

        StringBuilder_SanpShotPath_FileName.Length = 0;
        StringBuilder_SanpShotPath_FileName.Append(DateTime.Now.ToString("yyyyMMddHHmmss"));
        StringBuilder_SanpShotPath_Extend.Length = 0;
        StringBuilder_SanpShotPath_Extend.Append(AppSetZentatoId.Variables.SanpShotFormat.ToString());
        if (StringBuilder_SanpShotPath_Extend.ToString() == "")
        {
          StringBuilder_SanpShotPath_Extend.Length = 0;
          StringBuilder_SanpShotPath_Extend.Append(".jpg");
        }

        StringBuilder_ImageStreamPtzSaveFile.Length = 0;
        // Default destination is PictureSavePath\timestamp plus format, for example a name of 14
        // digits followed by ".png"; a non-empty SnapPath replaces it entirely.
        StringBuilder_ImageStreamPtzSaveFile.Append(StringBuilder_SanpShotPath_Path.ToString() + @"\" + StringBuilder_SanpShotPath_FileName.ToString() + StringBuilder_SanpShotPath_Extend.ToString());
        if (SnapPath.ToString() != "")
        {
          StringBuilder_ImageStreamPtzSaveFile.Length = 0;
          StringBuilder_ImageStreamPtzSaveFile.Append(SnapPath.ToString());
        }
        if (AppSetZentatoId.Variables.IsSanpShotAudio)
        {
          SoundPlayer simpleSound = new SoundPlayer(Application.StartupPath + @"\Res\SnapVoice.wav");
          simpleSound.PlaySync();
        }
        //4K輸出
        if (DesImage.Width == 2400 && DesImage.Height == 1800)
          DesImage = new Bitmap(DesImage, 4000, 3000);
        else if (DesImage.Width == 2400 && DesImage.Height == 1350)
          DesImage = new Bitmap(DesImage, 3840, 2160);

        // The extension is taken from the final destination, so a SnapPath ending in ".bmp" is
        // written as a BMP whatever SanpShotFormat says.
        string CameraExtend = Path.GetExtension(StringBuilder_ImageStreamPtzSaveFile.ToString());
        if (CameraExtend.ToLower() != ".bmp")
        {
          ImageCodecInfo info = GetEncoder(ImageFormat.Jpeg);
          if (CameraExtend.ToLower() == ".tiff")
            info = GetEncoder(ImageFormat.Tiff);
          else if (CameraExtend.ToLower() == ".jpg")
            info = GetEncoder(ImageFormat.Jpeg);
          else if (CameraExtend.ToLower() == ".png")
            info = GetEncoder(ImageFormat.Png);
          System.Drawing.Imaging.Encoder myEncoder = System.Drawing.Imaging.Encoder.Quality;
          EncoderParameters myEncoderParameters = new EncoderParameters(1);
          EncoderParameter myEncoderParameter = new EncoderParameter(myEncoder, 100L);
          myEncoderParameters.Param[0] = myEncoderParameter;
          DesImage.Save(StringBuilder_ImageStreamPtzSaveFile.ToString(), info, myEncoderParameters);
        }
        else
        {
          DesImage.Save(StringBuilder_ImageStreamPtzSaveFile.ToString(), System.Drawing.Imaging.ImageFormat.Bmp);
        }
        // Only an existing output file is added to the list view.
        if (File.Exists(StringBuilder_ImageStreamPtzSaveFile.ToString()))
          olv.LoadDoc2ListView(StringBuilder_ImageStreamPtzSaveFile.ToString(), IntPtr.Zero);

        #region 釋放Bitmap
        // Disposing the two loaded bitmaps releases the file locks that FromFile took, which the
        // deletes below need.
        IPcam_CurrentImage.Dispose();
        IPcam_CurrentImage = null;
        ptz_Image.Dispose();
        ptz_Image = null;
        DesImage.Dispose();
        DesImage = null;
        #endregion

        // Removes the downloaded a1.jpg and the overlay a2.png once they are no longer locked.
        if (File.Exists(StringBuilder_ImageTmpFile.ToString()))
          File.Delete(StringBuilder_ImageTmpFile.ToString());
        if (File.Exists(StringBuilder_ImageStreamPtz.ToString()))
          File.Delete(StringBuilder_ImageStreamPtz.ToString());
      }
      catch (Exception Ex)
      {
      }
    }

    /// <summary>
    /// Returns the StudentName of the first PhoneList entry whose DisplayUserName equals CameraName
    /// exactly (ordinal, case-sensitive), or "" when nothing matches or any exception occurs.
    /// </summary>
    private string FindPhone_sdutName(string CameraName)
    {
      StringBuilder StringBuilder_DisplayUserName = new StringBuilder(MAX_PATH);
      StringBuilder_DisplayUserName.Length = 0;
      try
      {
        // The lock only keeps out other code that locks the same PhoneList object while it changes
        // the list.
        lock (PhoneList)
        {
          for (var j = 0; j < PhoneList.Count; j++)
          {
            // Null slots in the list are skipped rather than ending the search.
            if (PhoneList[j] == null)
              continue;
            // A null CameraName, or a null DisplayUserName in an entry that is checked, throws
            // here and is turned into "" by the catch.
            if (PhoneList[j].DisplayUserName.ToString() == CameraName.ToString())
            {
              StringBuilder_DisplayUserName.Length = 0;
              // A null StudentName appends nothing, so a match with no student name also yields
              // "".
              StringBuilder_DisplayUserName.Append(PhoneList[j].StudentName);
              // With duplicate display names, the entry with the lowest index wins.
              break;
            }
          }
        }
        return StringBuilder_DisplayUserName.ToString();
      }
      catch (Exception Ex)
      {
        StringBuilder_DisplayUserName.Length = 0;
        StringBuilder_DisplayUserName.Append("");
        return StringBuilder_DisplayUserName.ToString();
      }
    }
  }
}
