/*
 * Imports a video-parameter .dat file that the user picks. Getdat_videoParm reads the file, and on
 * success a modal Dorbenix_HuDongForm is shown before SendToAPPReadVideoParm is called. A failed
 * read shows message 123 and returns without that call, while an exception still reaches it.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using Veltetec;
using log4net;
using System.Collections.Concurrent;
using log4net.Core;
using System.Net.Sockets;
using System.Data.SqlClient;
using ThoughtWorks.QRCode.Codec;
using System.Drawing.Imaging;
using Newtonsoft.Json;

using System.Collections.Concurrent;
using OpenCvSharp;

using OpenCvSharp.Extensions;

using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

using System.Collections.Concurrent;
using AForge;
using AForge.Video;
using System.Net.Http;
using System.Web;

namespace Veltetec
{
    /// <summary>
    /// 主窗体类
    /// </summary>
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm

    {

        private void btInPutToStudet_Click(object sender, EventArgs e)
        {
            try
            {
                openFileDialog1.Filter = "*.dat|*.dat";
                // Clearing the name stops an earlier selection from being preselected.
                openFileDialog1.FileName = "";
                openFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

                // Cancelling returns without reading the file, showing a message or calling
                // SendToAPPReadVideoParm.
                if ( openFileDialog1.ShowDialog() != DialogResult.OK)return;
                bool bl = Getdat_videoParm(openFileDialog1.FileName);
                if (bl == false)
                {
                    MsgFromIni2(123);
                    return;
                }
                dorbenix_HuDongform = new Dorbenix_HuDongForm();
                Str_HuDongFormInit(6);
                dorbenix_HuDongform.ShowDialog(this);
                // The field is cleared once the modal dialog closes, so it refers to the form only
                // while the form is open.
                dorbenix_HuDongform = null;
                SendToAPPReadVideoParm();
            }
            catch (Exception)
            {
                SendToAPPReadVideoParm();
            }
        }

        private void btTeacherCamera_MouseEnter(object sender, EventArgs e)
        {
        }



        private void btTeacherCamera_MouseLeave(object sender, EventArgs e)
        {
         
        }

    }
}
