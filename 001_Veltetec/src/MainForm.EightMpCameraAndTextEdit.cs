/*
 * Drives a UVC camera through Uvc8M.M8 and lets the user type overlay text on its preview.
 * M8InitDevice reopens the device, and M8InitDeviceParams configures preview, snapshot and
 * recording from the chosen resolution before preview starts. KoWnd_OnShowTextEdit shows a
 * floating text box when the drawing control asks for text input, and on a later call commits the
 * text to the selected camera's KoWnd. It converts positions between screen, openCams and
 * video-window coordinates. m_bEdit and txtInsertText.Tag carry edit state from the call that
 * opens the box to the call that commits it.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using Veltetec.oTool;
using Newtonsoft.Json.Linq;
using OpenCvSharp;
using System.Drawing.Printing;
using Exception = System.Exception;
using System.Media;
using System.Text;
using System.Threading;
using AppSetZentatoId;
using Point = System.Drawing.Point;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
#region  M8  
       
        private void M8InitDevice()
        {
            // Preview is stopped and the device closed before reopening, and the panel is
            // invalidated so the previous frame is repainted away.
            Uvc8M.M8.StopPrevew();
            Uvc8M.M8.CloseDevice();
            this.spEx3.Panel1.Invalidate();
          
            Uvc8M.M8.OpenDeviceByID(1266, 16385, 0);
            // Parameters are set after opening and before StartPreview, because preview uses the
            // media type and window set there.
            M8InitDeviceParams();
            Uvc8M.M8.StartPreview();
        }
       
        private void M8InitDeviceParams()
        {
            // Without a selected camera nothing is configured, but M8InitDevice still calls
            // StartPreview afterwards.
            if (frame.SelectedCam == null)
                return;

            string _resolu = videoParam.CbPreviewRes.SelectedItem as string;
            // For an item such as "1280×720", the text before the sign gives _w = 1280 and the
            // text after it gives _h = 720; an item without the sign throws here.
            int _w = int.Parse(_resolu.Substring(0, _resolu.IndexOf("×")));  //实际上这里偷用了一个乘号“×”而非x的符号
            int _h = int.Parse(_resolu.Substring(_resolu.IndexOf("×") + 1));

            Uvc8M.M8.InitPreviewMediaType(1, _w, _h);
            Uvc8M.M8.InitVideoWindow(this.spEx3.Panel1.Handle, Uvc8M.M8.VIEW_MODE.ViewImageMode_Adapt, this.spEx3.Panel1.ClientRectangle);
            Uvc8M.M8.InitSnapMediaType(1, 3200, 2400);

            Uvc8M.M8.InitSnapFileParams(m8SnapFormat, 75, frame.PictureSavePath, "", this.Handle);
            Uvc8M.M8.InitRecordParam();
            Uvc8M.M8.InitFrameParam(false, 0);
        }
#endregion
        public void ReadResToInt(string res, ref int w, ref int h)
        {

            try
            {
                
                // A multi-part label such as "3840×2160 3860×2180 (16:9)" splits into several
                // pieces, so only the first piece, "3840×2160", is kept; "1920X1080P" splits into
                // "1920X1080" and an empty string.
                string[] ss = res.Split(new char[] {'P',' '}); //主要应对8M多一个正常分辨率：3860*2180 (16:9)，格式：3840×2160 3860×2180 (16:9)
                if (ss.Length >= 2 )
                {
                   res = ss[0];
                }


                // Any of these separators works, so "1920X1080", "1920*1080" and "1920:1080" all
                // give w = 1920 and h = 1080.
                string[] res2wh = res.Split(new char[] { '*', 'X', '×', 'x', ':' });

                // If parsing fails, the exception is swallowed and w and h keep their earlier
                // values; if only the height fails, w is already updated.
                w = int.Parse(res2wh[0]);
                h = int.Parse(res2wh[1]);
                
            }
            catch
            {
            }
        }




        /// <summary>
        /// Sequential layout gives the two ints the point layout that ScreenToClient and
        /// ClientToScreen fill by reference.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct POINTAPI
        {
            public int x;
            public int y;
        }



        /// <summary>
        /// Polls in 1 ms sleeps until at least delayTime milliseconds have passed, so zero or a
        /// negative value makes one pass; it always returns true.
        /// </summary>
        public bool Delay(int delayTime)
        {
            DateTime now = DateTime.Now; //过去的时间

            int time;

            do
            {

                TimeSpan spand = DateTime.Now - now;
                time = (int)spand.TotalMilliseconds;
                // Only the window's own thread pumps its messages; the background threads that wait here just wait.
                if (!InvokeRequired) Application.DoEvents();



                Thread.Sleep(1);

            } while (time < delayTime);

            return true;
        }


        private void KoWnd_OnShowTextEdit(object sender, AxKoDrawLib._DKoDrawEvents_OnShowTextEditEvent e)//显示输入文字框的事件
        {
            string text = txtInsertText.Text;
            Rectangle bounds = txtInsertText.Bounds;

            txtInsertText.BackColor = Color.White;

  
            POINTAPI pAPI;
            pAPI.x = e.x;
            pAPI.y = e.y;


            #region 转换为前览控件面板的坐标:转换为容器frame.openCams的坐标

            // e.x and e.y are treated as screen coordinates and become the box's new top-left
            // within openCams when adding new text.
            ScreenToClient((int)frame.openCams.Handle, ref pAPI);
            Point point = new Point();
            point.X = pAPI.x;
            point.Y = pAPI.y;
            #endregion 转换为前览控件panel的坐标

            //转换输入文本框的位置坐标
            #region 转换为输入文本框的位置坐标：转换为输入框的相对相机控件的坐标
            //转换点前览面板控件左上点的坐标
            Point pPicb = new Point(bounds.Left, bounds.Top);
            // The box's current top-left goes from openCams coordinates to screen and then to the
            // video window, which is where KoAddText places text.
            pPicb = frame.openCams.PointToScreen(pPicb);
            pAPI.x = pPicb.X;
            pAPI.y = pPicb.Y;
            ScreenToClient((int)frame.SelectedCam.HwndVideo, ref pAPI);

            pPicb.X = pAPI.x;
            pPicb.Y = pAPI.y;
            #endregion
            // While editing, Tag holds the entity id stored when the box was shown, and that value
            // is passed as the last KoAddText argument; otherwise 0 is passed.
            int textColor = m_bEdit ? (int)txtInsertText.Tag : 0;
            if (e.bShow == 0)//hide
            {
                if (!text.Equals(""))
                    frame.SelectedCam.KoWnd.KoAddText(text, pPicb.X, pPicb.Y, textColor);
                txtInsertText.Text = "";
                txtInsertText.Visible = false;
                m_bEdit = false;
            }
            else
            {
                // If the box still holds text when a new show request arrives, that text is
                // committed and the box closed instead of opening a new one.
                if (!text.Equals(""))//add the text entity
                {
                    frame.SelectedCam.KoWnd.KoAddText(text, pPicb.X, pPicb.Y, textColor);
                    txtInsertText.Visible = false;
                    txtInsertText.Text = "";
                    m_bEdit = false;
                }
                else//edit or add
                {
                    if (e.bEdit == 1)
                    {
                        pAPI.x = e.editX;
                        pAPI.y = e.editY;
                        // The stored position of the edited entity is relative to the video
                        // window, so it goes to screen and then to openCams to place the box over
                        // it.
                        ClientToScreen(frame.SelectedCam.HwndVideo, ref pAPI);
                        pAPI.x = pAPI.x;
                        pAPI.y = pAPI.y;
                        ScreenToClient((int)frame.openCams.Handle, ref pAPI);
                        bounds.Offset(pAPI.x - bounds.Left, pAPI.y - bounds.Top);
                        txtInsertText.Text = e.orgText;
                    }
                    else
                    {
                        txtInsertText.Text = "";
                        bounds.Offset(point.X - bounds.Left, point.Y - bounds.Top);
                        bounds.Width = 400;
                    }

                    txtInsertText.Bounds = bounds;
                    StringBuilder sb = new StringBuilder();
                    sb.AppendFormat("#{0:X6}", e.textColor);
                    txtInsertText.ForeColor = frame.BoothColorValue[0];
                    LOGFONT lf = new LOGFONT();
                    // KoGetFont fills an unmanaged LOGFONT buffer; it is copied back into lf and
                    // freed before the managed Font is built.
                    IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(lf));
                    Marshal.StructureToPtr(lf, p, false);
                    frame.SelectedCam.KoWnd.KoGetFont(6, (int)p);
                    Marshal.PtrToStructure(p, lf);
                    Marshal.FreeHGlobal(p);
                    Font font = Font.FromLogFont(lf);
                    txtInsertText.Font = font;
                    txtInsertText.Visible = true;
                    txtInsertText.Focus();
                    m_bEdit = e.bEdit == 1 ? true : false;
                    txtInsertText.Tag = e.nEntityId;

                }
            }
        }

        private void OnSnapShot()
        {

           if(File.Exists(".\\Res\\SnapVoice.wav"))
            {
                if (Variables.IsSanpShotAudio)
                {
                    SoundPlayer simpleSound = new SoundPlayer(Application.StartupPath + @"\Res\SnapVoice.wav");
                    // PlaySync blocks, so the snapshot is taken only after the sound finishes, and
                    // only when the file exists and the audio setting is on.
                    simpleSound.PlaySync();
                }

            }
           

           if(!frame.SelectedCam.SnapShot())
            {
            }
        }


        private void OnSetSnapShotRegion(SnapShotRegion region)
        {
            oUvc cam = frame.SelectedCam;
            // Only the clip-style preview types listed take a new region; any other type leaves
            // SnapShotRegion unchanged.
            switch (cam.PreGraphType)
            {
                case PreGraphType.Clip:
                case PreGraphType.DynamicEditClip:
                case PreGraphType.RotateClip:
                case PreGraphType.Test:
                case PreGraphType.FrameDynamicEditClip:
                case PreGraphType.DynamicEditClip_F1:
                    if (cam.SnapShotRegion != region)
                    {
                        cam.SnapShotRegion = region;
                    }
                    break;
            }
        }



       
        private void SetFontSizeAndLineWidth()
        {
        }



 
      }

}
