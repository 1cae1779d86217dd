/*
 * Connects to an FTP server, lists the current directory, and downloads chat-record and picture
 * files from it into local folders. It also replays saved chat messages (text plus inline
 * pictures) into the student question window, supports withdrawing the last message, and turns
 * emoji tags such as "[e]1f600[/e]" into UTF-16 text. LoginFtp must run first. It sets
 * ftpUriString and networkCredential, which CreateFtpWebRequest and GetUriString read, and it
 * fills ftpDir, which both download methods search before requesting a file. Progress and errors
 * are written to the lstbxFtpStats list box, and Camera_User_Info.DonwingFileName is cleared when
 * a download finishes or fails.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Veltetec.oComponent;
using System.IO;
using System.Text;
using System.Linq;
using System.Drawing;
using System.Net;//FTP请求
using NPOI.XSSF.UserModel;
using System.Data.OleDb;
using System.Data;
using Framework.UI.WinForm.Controls.RTF;
using Veltetec.Properties;
using System.IO.Ports;
using static AppSetZentatoId.Variables;

namespace Veltetec
{    
    public partial class MainForm : KoPaLayoutForm, System.Windows.Forms.IMessageFilter, IMyParentForm
    {
        #region qq表情
        /// <summary>
        /// Builds a request for one FTP operation. It uses the shared networkCredential, so
        /// LoginFtp must have assigned credentials before any request is made. KeepAlive reuses the
        /// control connection between requests, and binary mode transfers file bytes unchanged.
        /// </summary>
        private System.Net.FtpWebRequest CreateFtpWebRequest(string uri, string requestMethod)
        {

            System.Net.FtpWebRequest ftpWebRequest = (System.Net.FtpWebRequest)System.Net.FtpWebRequest.Create(uri);
            ftpWebRequest.Credentials = networkCredential;
            ftpWebRequest.KeepAlive = true;
            ftpWebRequest.UseBinary = true;
            ftpWebRequest.Method = requestMethod;
            return ftpWebRequest;
        }
        private System.Net.FtpWebResponse GetFtpResponse(System.Net.FtpWebRequest request)
        {

            // Sends the request and returns the response, or null when a WebException occurs.
            // Callers use the null to detect failure instead of catching. Other exception types
            // are not caught here and reach the caller.
            System.Net.FtpWebResponse ftpWebResponse = null;
            try
            {
                ftpWebResponse = (System.Net.FtpWebResponse)request.GetResponse();
                lstbxFtpStats.Items.Add("验证完毕,服务端应答:[" + ftpWebResponse.WelcomeMessage + "]");
                lstbxFtpStats.Items.Add("正在连接:[" + ftpWebResponse.BannerMessage + "]...");
                // Scrolls the status list so the newest line is visible.
                lstbxFtpStats.TopIndex = lstbxFtpStats.Items.Count - 1;
                return ftpWebResponse;
            }
            catch (System.Net.WebException ex)
            {
                lstbxFtpStats.Items.Add("发生错误,返回状态:[" + ex.Status.ToString() + "]");
                lstbxFtpStats.TopIndex = lstbxFtpStats.Items.Count - 1;
                return null;
            }
        }
        private String GetSelectedFile()
        {
            string fileName = "";

            return fileName;
        }

        private string GetUriString(string fileName)
        {

            string uriString = string.Empty;
            if (currentDir.EndsWith("/"))//如果当前目录以"/"结束
            {
                uriString = ftpUriString + currentDir + fileName;
            }
            else//如果没有如果当前目录以"/"结束
            {
                uriString = ftpUriString + currentDir + "/" + fileName;
            }

            return uriString;
        }

        //判断文件路径是否位于指定目录之内
        private static bool IsPathInFolder(string folder, string filePath)
        {
            // Resolves both paths to absolute form and tests whether the file lies strictly below
            // the folder, ignoring case. With folder "C:\app", "C:\app\x.txt" gives true,
            // "C:\app\..\x.txt" resolves to "C:\x.txt" and gives false, and "C:\app2\x.txt" gives
            // false because a separator is appended to the root before the prefix test.
            try
            {
                string root = Path.GetFullPath(folder);
                if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    root += Path.DirectorySeparatorChar;
                string full = Path.GetFullPath(filePath);
                // The length test makes a path equal to the folder itself return false.
                return full.Length > root.Length && full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                // Any path that GetFullPath rejects, such as one with invalid characters, counts
                // as outside the folder.
                return false;
            }
        }
        //提交FTP客户端参数,登录FTP并列出当前文件
        private bool LoginFtp()
        {
            //获取服务器地址,获取用户名,获取密码,
            ftpUriString = "ftp://" + Camera_User_Info.serverIP + ":" + "2356";

            // Rebuilds the server URI on port 2356 and the credentials on every login, so later
            // requests use whatever the server IP and the values returned by Login hold at that
            // moment. The listing box is cleared before the directory is read again.
            networkCredential = new System.Net.NetworkCredential(Login("FtpUser"), Login("FtpPassword"));
            lstbxFtpResrcs.Clear();
            string uriString = string.Empty;
            if (currentDir == "/")
                uriString = ftpUriString;
            else
                uriString = ftpUriString + currentDir;
            //去除最后的空格         
            string[] curUriString = uriString.Split(' ');
            // Keeps only the text before the first space of the URI.
            uriString = curUriString[0];
            //验证FTP
            System.Net.FtpWebRequest ftpWebRequest = CreateFtpWebRequest(uriString, System.Net.WebRequestMethods.Ftp.ListDirectoryDetails);
            //获取FTP服务器反馈
            System.Net.FtpWebResponse ftpWebResponse = GetFtpResponse(ftpWebRequest);
            // A failed connection leaves ftpDir holding its previous listing, because ftpDir is
            // only replaced after a successful read below.
            if (ftpWebResponse == null)
            {
                writeLog("test11-10=FTP login NG");
                return false;
            }
            lstbxFtpStats.Items.Add("连接成功,FTP返回:[" + ftpWebResponse.StatusCode.ToString() + "];[" + ftpWebResponse.StatusDescription + "]");
            Console.WriteLine("连接成功,FTP返回:[" + ftpWebResponse.StatusCode.ToString() + "];[" + ftpWebResponse.StatusDescription + "]");
            //获取响应流
            System.IO.Stream responseStream = ftpWebResponse.GetResponseStream();
            //读取FTP返回的文件和文件夹
            System.IO.StreamReader streamReader = new System.IO.StreamReader(responseStream, Encoding.Default);
            lstbxFtpStats.Items.Add("获取响应流,开始传输...");
            Console.WriteLine("获取响应流,开始传输...");
            //读取全部目录数据
            string ftpDirData = streamReader.ReadToEnd();
            //关闭读取流
            streamReader.Close();
            //关闭响应流
            responseStream.Close();
            //关闭FTP响应
            ftpWebResponse.Close();

            // The status code and description are read after Close. They were already received
            // with the response, so this still works.
            lstbxFtpStats.Items.Add("传输完成,FTP返回:[" + ftpWebResponse.StatusCode.ToString() + "];[" + ftpWebResponse.StatusDescription + "]");
            Console.WriteLine("传输完成,FTP返回:[" + ftpWebResponse.StatusCode.ToString() + "];[" + ftpWebResponse.StatusDescription + "]");
            lstbxFtpStats.TopIndex = lstbxFtpStats.Items.Count - 1;
            //清除文件夹
            ftpDir = null;
            //查询FTP第一级内容
            ftpDir = ftpDirData.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            //添加调出上层目录项
            lstbxFtpResrcs.Add("↑返回上层目录");
            #region


            //解析服务端列表格式,缩进号'\t'之后为服务器资源名,缩进号之前为资源描述信息,用以区分是文件概念还是文件夹概念

            //获取文件名所在列的起始位置
            int _tabIndex = 0;
            // Finds the column where names start, using the first listing line that ends in "."
            // (the "." or ".." entry). For a 50-character line ending " .", _tabIndex is 48, so
            // names are taken from index 49. If no line ends in ".", _tabIndex stays 0.
            for (int i = 0; i < ftpDir.Length; i++)
            {
                if (ftpDir[i].EndsWith("."))
                {
                    _tabIndex = ftpDir[i].Length - 2;
                    break;
                }
            }

            // First pass: adds only directory entries, so all directories appear before files in
            // lstbxFtpResrcs.
            for (int i = 0; i < ftpDir.Length; i++)
            {
                // Lines with a tab are split at the last tab. Other lines are split at the column
                // found above, and lines too short to reach that column are skipped.
                ftpDirData = ftpDir[i];
                //查找最后一个缩进号
                int _index = ftpDirData.LastIndexOf('\t');
                if (_index == -1)
                {
                    if (_tabIndex < ftpDirData.Length) //防止超出字符串长度                
                        _index = _tabIndex;
                    else
                        continue;
                }

                string fileName = ftpDirData.Substring(_index + 1);
                //跳过系统定义目录
                if (fileName == "." || fileName == "..")
                    continue;

                // A leading 'd' matches Unix-style listings, and "<dir>" matches DOS-style
                // listings.
                if (ftpDirData[0] == 'd' || ftpDirData.ToLower().Contains("<dir>"))
                {
                    // Only the last space-separated token of the name column is shown. It is
                    // padded to 34 characters and prefixed with the directory label.
                    string[] dirName = fileName.Split(' ');
                    int z = dirName.Length;
                    string _dirName = dirName[z - 1];
                    _dirName = _dirName.PadRight(34, ' ');
                    fileName = _dirName;

                    lstbxFtpResrcs.Add(@"[目录]" + fileName);

                }

            }


            // Second pass: adds every remaining entry that is not a directory, using the same name
            // extraction as the first pass.
            for (int i = 0; i < ftpDir.Length; i++)
            {
                ftpDirData = ftpDir[i];
                //查找最后一个缩进号
                int _index = ftpDirData.LastIndexOf('\t');
                if (_index == -1)
                {
                    if (_tabIndex < ftpDirData.Length) //防止超出字符串长度                
                        _index = _tabIndex;
                    else
                        continue;
                }

                string fileName = ftpDirData.Substring(_index + 1);
                //跳过系统定义目录
                if (fileName == "." || fileName == "..")
                    continue;

                if (ftpDirData[0] != 'd' && !ftpDirData.ToLower().Contains("<dir>"))
                {
                    string[] dirName = fileName.Split(' ');
                    int z = dirName.Length;
                    string _dirName = dirName[z - 1];
                    _dirName = _dirName.PadRight(34, ' ');
                    fileName = _dirName;
                    lstbxFtpResrcs.Add(@"" + fileName);
                }
            }


            #endregion
            // Returns true once the listing has been parsed, even when the directory was empty.
            return true;
        }
        /// <summary>
        /// 下载文件：渲染Str_StudentAskform：消息记录
        /// </summary>
        /// <param name="rand_fileName">默认的随机文件名。获取文件的【文件名】+【文件类型】</param>
        /// <param name="ss_fileName">替换后的文件名。获取文件的【学生姓名】+【消息发送次数】</param>
        private void Download_NoMsgList(string rand_fileName, string ss_fileName)
        {
            // Downloads a chat-record file into the app settings folder and then decides whether
            // the question window should be enabled. An empty source name only clears the
            // pending-download name.
            if (rand_fileName.Length == 0)
            {
                Camera_User_Info.DonwingFileName = "";
                return;
            }

            //写入下载文件的路径
            string saveFolder = AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\";
            // The target name ss_fileName is rejected if it would resolve outside saveFolder.
            // DonwingFileName is cleared so the caller does not wait on this download.
            if (!IsPathInFolder(saveFolder, saveFolder + ss_fileName))
            {
                Camera_User_Info.DonwingFileName = "";
                return;
            }
            this.DownLoadFilePath = saveFolder + ss_fileName;

            try
            {
                //获取文件的短文件名                
                string fileMidName = Path.GetFileNameWithoutExtension(rand_fileName);

                // A name that is only an extension, such as ".txt", returns here without any
                // request.
                if (fileMidName == "") //空文件
                    return;

                //通过短文件名查找对应server文件
                bool findIs_exist = false;
                // Looks for the short name anywhere in any listing line from the last LoginFtp
                // call, so a partial match also counts as found. ftpDir must already hold a
                // listing from LoginFtp.
                for (int i = 0; i < ftpDir.Length; i++)
                {
                    //查找包含短文件名的服务器文件,找到则设定标识为真
                    if (ftpDir[i].Contains(fileMidName))
                        findIs_exist = true;
                }

                //如果没有找到文件则返回
                if (!findIs_exist)
                {
                    // Nothing matched on the server, so the flag that disables the question window
                    // is cleared.
                    AppSetZentatoId.Variables.IsNoMsgLsitStat = false;
                    return;
                }

                //获取文件后缀
                string fileExt = Path.GetExtension(rand_fileName);
                //通过短文件名+文件后缀拼接文件URI
                string uriString = GetUriString(fileMidName + fileExt);

                //创建FTP
                System.Net.FtpWebRequest ftpWebRequest = CreateFtpWebRequest(uriString, System.Net.WebRequestMethods.Ftp.DownloadFile);
                //获取FTP的反馈信息
                System.Net.FtpWebResponse ftpWebResponse = GetFtpResponse(ftpWebRequest);
                // The request failed. GetFtpResponse has already logged the WebException status.
                if (ftpWebResponse == null)
                {
                    lstbxFtpStats.Items.Add("...服务端未响应! 下载失败");
                    lstbxFtpStats.TopIndex = lstbxFtpStats.Items.Count - 1;
                    Camera_User_Info.DonwingFileName = "";
                    return;

                }

                System.IO.Stream responseStream = ftpWebResponse.GetResponseStream();
                System.IO.FileStream fileStream = System.IO.File.Create(this.DownLoadFilePath);
                // Copies the response in 8196-byte chunks. readCount starts at 1 so the loop body
                // runs at least once. The last Read returns 0, and the Write of zero bytes that
                // follows is harmless.
                int bufferLength = 8196;
                byte[] buffer = new byte[bufferLength];
                int readCount = 1;
                lstbxFtpStats.Items.Add("打开通道,文件下载中...");
                while (readCount != 0)
                {
                    readCount = responseStream.Read(buffer, 0, buffer.Length);
                    fileStream.Write(buffer, 0, readCount);
                }
                responseStream.Close();
                fileStream.Close();
                lstbxFtpStats.Items.Add("下载完毕!服务器返回:[" + ftpWebResponse.StatusCode.ToString() + "];[" + ftpWebResponse.StatusDescription + "]");
                lstbxFtpStats.TopIndex = lstbxFtpStats.Items.Count - 1;

                bool bool2 = false;

                //判断文件中是否有我的名字
                bool2 = Is_ConMyName(DownLoadFilePath);


                if (Str_StudentAskform != null)
                {
                    if (!Str_StudentAskform.IsDisposed)
                    {
                        
                            //根据消息记录设置提问窗口的可用状态
                            this.SetStr_StudentAskform_Enabled(!AppSetZentatoId.Variables.IsNoMsgLsitStat);
                        

                    }
                }

                Camera_User_Info.DonwingFileName = "";
            }
            catch (System.Net.WebException ex)
            {
                lstbxFtpStats.Items.Add("发生错误,返回状态:[" + ex.Status.ToString() + "]");
                lstbxFtpStats.TopIndex = lstbxFtpStats.Items.Count - 1;
                Camera_User_Info.DonwingFileName = "";
                return;
            }

        }


        /// <summary>
        /// 设置表单的布局状态
        /// </summary>
        /// <param name="sEnabled"></param>
        private void SetStr_StudentAskform_Enabled(bool sEnabled)
        {
            // Applies one enabled state to the input box, the ask button and both flow panels. The
            // chained assignments pass sEnabled to every control in turn.
            FlowLayoutPanel FLP1 = Str_StudentAskform.flowLayoutPanel3;
            FlowLayoutPanel FLP2 = Str_StudentAskform.flowLayoutPanel4;
            bool bool1, bool2;

            Str_StudentAskform.textBox2.Enabled = bool2 = Str_StudentAskform.btStuditAsk.Enabled = sEnabled;
            FLP2.Enabled = bool1 = bool2;

            FLP1.Enabled = bool1;
        }



        //判断下载的消息记录中是否包含本人姓名
        private bool Is_ConMyName(string Path_DownLoadFilePath)
        {
            // Resets the flag first, so a missing file or a record without the name both leave it
            // false.
            AppSetZentatoId.Variables.IsNoMsgLsitStat = false;

            //如果本地不存在文件
            if (!File.Exists(Path_DownLoadFilePath.Trim())) return false;


            // Reads the file line by line and sets the flag if any trimmed line contains the
            // student name. The method returns true whenever the file exists, so the return value
            // tells whether the file was found, not whether the name matched.
            StreamReader sr = new StreamReader(Path_DownLoadFilePath);
            string sLine = "";
            while (!sr.EndOfStream)
            {
                sLine = sr.ReadLine().ToString().Trim(); //读取文件的每一行                                                  
                if (sLine.ToString().Contains(Camera_User_Info.StudentName))
                {
                    AppSetZentatoId.Variables.IsNoMsgLsitStat = true;
                }

            }

            sr.Close();
            return true;


        }




        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="rand_fileName">默认的随机文件名。获取文件的【文件名】+【文件类型】</param>
        /// <param name="ss_fileName">替换后的文件名。获取文件的【学生姓名】+【消息发送次数】</param>
        private void btDownload(string rand_fileName, string ss_fileName)
        {
            // Works like Download_NoMsgList, but saves into the picture folder from
            // frame.PictureSavePath and does not check the contents afterwards. A file missing
            // from the listing is only logged.
            if (rand_fileName.Length == 0)
            {
                Camera_User_Info.DonwingFileName = "";
                return;
            }

            //写入下载文件的路径
            string saveFolder = frame.PictureSavePath + "\\";
            // Same containment check as in Download_NoMsgList, applied to the picture folder.
            if (!IsPathInFolder(saveFolder, saveFolder + ss_fileName))
            {
                Camera_User_Info.DonwingFileName = "";
                return;
            }
            this.DownLoadFilePath = saveFolder + ss_fileName;

            try
            {
                //获取文件的短文件名                
                string fileMidName = Path.GetFileNameWithoutExtension(rand_fileName);

                if (fileMidName == "") //空文件
                    return;

                //通过短文件名查找对应server文件
                bool findIs_exist = false;
                // The same substring search over the cached listing. ftpDir must be non-null, and
                // a failure there is not a WebException, so the catch below does not handle it.
                for (int i = 0; i < ftpDir.Length; i++)
                {
                    //查找包含短文件名的服务器文件,找到则设定标识为真
                    if (ftpDir[i].Contains(fileMidName))
                        findIs_exist = true;
                }

                //如果没有找到文件则返回
                if (!findIs_exist)
                {
                    writeLog("服务器上没有文件:" + fileMidName);
                    return;
                }

                //获取文件后缀
                string fileExt = Path.GetExtension(rand_fileName);
                //通过短文件名+文件后缀拼接文件URI
                string uriString = GetUriString(fileMidName + fileExt);

                //创建FTP
                System.Net.FtpWebRequest ftpWebRequest = CreateFtpWebRequest(uriString, System.Net.WebRequestMethods.Ftp.DownloadFile);
                //获取FTP的反馈信息
                System.Net.FtpWebResponse ftpWebResponse = GetFtpResponse(ftpWebRequest);
                if (ftpWebResponse == null)
                {
                    lstbxFtpStats.Items.Add("...服务端未响应! 下载失败");
                    lstbxFtpStats.TopIndex = lstbxFtpStats.Items.Count - 1;
                    Camera_User_Info.DonwingFileName = "";
                    return;

                }

                System.IO.Stream responseStream = ftpWebResponse.GetResponseStream();
                System.IO.FileStream fileStream = System.IO.File.Create(this.DownLoadFilePath);
                int bufferLength = 8196;
                byte[] buffer = new byte[bufferLength];
                int readCount = 1;
                lstbxFtpStats.Items.Add("打开通道,文件下载中...");
                while (readCount != 0)
                {
                    readCount = responseStream.Read(buffer, 0, buffer.Length);
                    fileStream.Write(buffer, 0, readCount);
                }
                responseStream.Close();
                fileStream.Close();
                lstbxFtpStats.Items.Add("下载完毕!服务器返回:[" + ftpWebResponse.StatusCode.ToString() + "];[" + ftpWebResponse.StatusDescription + "]");
                lstbxFtpStats.TopIndex = lstbxFtpStats.Items.Count - 1;

                // Clears the pending name before notifying the form, so the handler for the
                // message sees the download as finished.
                Camera_User_Info.DonwingFileName = "";

                // Queues WM_snedformsnedformShow to this form's own handle through PostMessage, so
                // the handler runs later from the message loop rather than inside this method.
                PostMessage(this.Handle, MainForm.WM_snedformsnedformShow, 0, "0");
            }
            catch (System.Net.WebException ex)
            {
                lstbxFtpStats.Items.Add("发生错误,返回状态:[" + ex.Status.ToString() + "]");
                lstbxFtpStats.TopIndex = lstbxFtpStats.Items.Count - 1;
                Camera_User_Info.DonwingFileName = "";
                return;
            }

        }

        #endregion


        private void Download_Ftp_void()
        {
        }





        #region 提问窗口




        /// <summary>
        /// When the picture appears, places the name label 2 pixels to its right at the ask
        /// button's height. The label is widened to the input layout width minus the send button
        /// width, the label's X position and VERTRES, and given the button's height. The label's
        /// visibility always follows the picture's, and any exception, such as a null form, is
        /// ignored.
        /// </summary>
        public void Str_StudentAskform_StuditAskPic_VisibleChanged(object sender, EventArgs e)
        {
            try
            {
                if (Str_StudentAskform.StuditAskPic.Visible)
                {
                    Str_StudentAskform.StuditAskNane.Location = new System.Drawing.Point(Str_StudentAskform.StuditAskPic.Location.X + Str_StudentAskform.StuditAskPic.Width + 2, Str_StudentAskform.btStuditAsk.Location.Y);
                    Str_StudentAskform.StuditAskNane.AutoSize = false;
                    Str_StudentAskform.StuditAskNane.TextAlign = ContentAlignment.MiddleLeft;
                    Str_StudentAskform.StuditAskNane.Width = Str_StudentAskform.flInpulayout.Width - Str_StudentAskform.btnSend.Width - Str_StudentAskform.StuditAskNane.Location.X - VERTRES;
                    Str_StudentAskform.StuditAskNane.Height = Str_StudentAskform.btStuditAsk.Height;
                }

                Str_StudentAskform.StuditAskNane.Visible = Str_StudentAskform.StuditAskPic.Visible;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Leaving the history box gives focus back to the input box, which its MouseEnter
        /// counterpart below takes away.
        /// </summary>
        private void Str_StudentAskform_textBox3_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                Str_StudentAskform.textBox2.Focus();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Hovering over the history box gives it focus.
        /// </summary>
        private void Str_StudentAskform_textBox3_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                Str_StudentAskform.textBox3.Focus();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// 刷新表单中的信息
        /// </summary>
        private void SaveMsg_formNoOpen_Refresh()
        {

            // Replays every saved message into the history box textBox3, in order. The form must
            // exist and not be disposed. An exception stops the replay for the remaining entries
            // without any report.
            try
            {
                if (Str_StudentAskform != null)
                {
                    if (!Str_StudentAskform.IsDisposed)
                    {
                        if (SaveMsg_formNoOpen.Count > 0)
                        {
                            for (int j = 0; j < SaveMsg_formNoOpen.Count; j++)
                            {
                                //如果是图片标识码
                                if (SaveMsg_formNoOpen[j].ToString().Contains(@"$65#"))
                                {
                                    // Image entries are split on '#', and field index 2 is taken
                                    // as the local path of the picture.
                                    string[] arrayStrings2 = SaveMsg_formNoOpen[j].ToString().Split('#'); //分割字符串数组
                                    //取得图片的文件名中，获得归档目录                                    
                                    string[] arrayStrings3 = arrayStrings2[1].ToString().Split('/'); //分割字符串数组
                                    //获取文件全路径
                                    PictureBox bk = new System.Windows.Forms.PictureBox();
                                    bk.Text = arrayStrings2[2].ToString(); //保存路径  
                                    if (File.Exists(arrayStrings2[2].ToString().Trim()))
                                    {
                                        // The file image is copied into a new Bitmap and the
                                        // loaded image is disposed. Image.FromFile keeps the file
                                        // open until it is disposed.
                                        Image image = Image.FromFile(arrayStrings2[2].ToString());
                                        Bitmap bit = new Bitmap(image); //原图
                                        image.Dispose();
                                        // Scales every picture to 100 pixels wide, keeping the
                                        // aspect ratio. For example, 400x300 gives a factor of
                                        // 0.25 and a 100x75 thumbnail.
                                        float _tmpP = 100.0f / bit.Width;
                                        bit = KiResizeImage(bit, (int)(bit.Width * _tmpP), (int)(bit.Height * _tmpP), 0);
                                        bk.Width = bit.Width;
                                        bk.Height = bit.Height;
                                        bk.Image = bit;

                                        // bt_MouseDown is attached to the embedded picture box so
                                        // clicks on the thumbnail can be handled.
                                        bk.MouseDown += new System.Windows.Forms.MouseEventHandler(this.bt_MouseDown);//鼠标点击事件                       

                                        Str_StudentAskform.textBox3.InsertControl(bk);

                                        Str_StudentAskform.textBox3.AppendText("\r\n");
                                        Str_StudentAskform.textBox3.Focus();
                                        // Moves the caret to the end and scrolls there, so the
                                        // newest picture is visible.
                                        Str_StudentAskform.textBox3.Select(Str_StudentAskform.textBox3.TextLength, 0);
                                        Str_StudentAskform.textBox3.ScrollToCaret();
                                    }
                                    else
                                        Str_StudentAskform.textBox3.AppendText(oLang.oReadLangFromIni("MainForm",
                                                                 "Text_PictureMsg_"));
                                }

                                else if (SaveMsg_formNoOpen[j].ToString().Contains(@"$66#"))
                                {
                                    string[] arrayStrings2 = SaveMsg_formNoOpen[j].ToString().Split('#'); //分割字符串数组                                    
                                    //获取文件全路径
                                    PictureBox bk = new System.Windows.Forms.PictureBox();
                                    bk.Text = arrayStrings2[2].ToString(); //保存路径  
                                    if (File.Exists(arrayStrings2[2].ToString().Trim()))
                                    {
                                        Image image = Image.FromFile(arrayStrings2[2].ToString());
                                        Bitmap bit = new Bitmap(image); //原图
                                        image.Dispose();
                                        float _tmpP = 100.0f / bit.Width;
                                        bit = KiResizeImage(bit, (int)(bit.Width * _tmpP), (int)(bit.Height * _tmpP), 0);
                                        bk.Width = bit.Width;
                                        bk.Height = bit.Height;
                                        bk.Image = bit;

                                        bk.MouseDown += new System.Windows.Forms.MouseEventHandler(this.bt_MouseDown);//鼠标点击事件                       

                                        Str_StudentAskform.textBox3.InsertControl(bk);

                                        Str_StudentAskform.textBox3.AppendText("\r\n");
                                        Str_StudentAskform.textBox3.Focus();
                                        Str_StudentAskform.textBox3.Select(Str_StudentAskform.textBox3.TextLength, 0);
                                        Str_StudentAskform.textBox3.ScrollToCaret();
                                    }
                                    else
                                        Str_StudentAskform.textBox3.AppendText(oLang.oReadLangFromIni("MainForm",
                                                                 "Text_PictureMsg_"));
                                }

                                else if (SaveMsg_formNoOpen[j].ToString() == "\r\n")
                                {
                                    // A lone line-break entry adds a blank line, except when it is
                                    // the first entry.
                                    if (j != 0) Str_StudentAskform.textBox3.AppendText("\r\n");
                                }


                                else Str_StudentAskform.textBox3.AppendText(SaveMsg_formNoOpen[j].ToString() + "\r\n");
                            }

                        }
                    }
                }
            }
            catch (Exception) { }



        }

        #endregion

        /// <summary>
        /// 读取图文混合传输的图片组
        /// </summary>
        /// <param name="_ImageList"></param>
        private void ReadImg(ref List<string> _ImageList)
        {
            // Collects the hex data of every picture embedded in the input box's RTF. The list is
            // cleared first. For each "pichgoal" keyword (8 characters long), the text up to the
            // next line break is skipped, and everything up to the next "}" is added with line
            // breaks removed. The loop ends when no "pichgoal" remains.
            _ImageList.Clear();
            string rtf = Str_StudentAskform.textBox2.Rtf;
            while (true)
            {
                int i = rtf.IndexOf("pichgoal");
                if (i == -1)
                    return;
                rtf = rtf.Remove(0, i + 8);
                i = rtf.IndexOf("\r\n");
                rtf = rtf.Remove(0, i);
                i = rtf.IndexOf("}");
                _ImageList.Add(rtf.Substring(0, i).Replace("\r\n", ""));
                rtf = rtf.Remove(0, i);
            }


        }

        private void richtBox_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // The send button is enabled only while the input box has text.
                if (Str_StudentAskform.textBox2.Text == "")
                    Str_StudentAskform.btnSend.Enabled = false; else Str_StudentAskform.btnSend.Enabled = true;
            }
            catch (Exception) { }

        }

        /// <summary>
        /// Withdraws the last sent message. At least two saved entries are required, otherwise
        /// nothing happens.
        /// </summary>
        private void Str_StudentAskform_btRedo_Click(object sender, EventArgs e)
        {
            try
            {
                if (SaveMsg_formNoOpen.Count < 2)
                    return;
                //获取上次发送的消息信息
                string _beforeMsg = SaveMsg_formNoOpen[SaveMsg_formNoOpen.Count - 2];
                //获取短文件名
                string _beforeMsgSelfTest = System.IO.Path.GetFileNameWithoutExtension(SaveMsg_formNoOpen[SaveMsg_formNoOpen.Count - 1]);
                //获取文件后缀（.png）
                string _extname = System.IO.Path.GetExtension(SaveMsg_formNoOpen[SaveMsg_formNoOpen.Count - 1]);
                //发送服务端撤回指令
                ClientSendMsg(0, "$99#" + Camera_User_Info.StudentName + "#" + _beforeMsgSelfTest + _extname);

                //Redo按钮和状态            
                Str_StudentAskform.btRedo.Enabled = Is_Msg_Redo = false; //禁用Redo按钮和状态            
                // Disables Redo and clears Is_Msg_Redo right away, so only one withdrawal happens
                // per sent message.
                Str_StudentAskform.btRedo.Refresh();

                //将撤回的文本放回输入框
                if (Str_StudentAskform != null)
                {
                    if (!Str_StudentAskform.IsDisposed)
                    {
                        //如果是图片，标识码从这开始判断
                        if (!SaveMsg_formNoOpen[SaveMsg_formNoOpen.Count - 1].Contains(@"$65") && !SaveMsg_formNoOpen[SaveMsg_formNoOpen.Count - 1].Contains(@"$66"))
                        {
                            // Text messages are put back into the input box. Entries with the $65
                            // or $66 picture markers are not. This has to happen before the entry
                            // is overwritten below.
                            Str_StudentAskform.textBox2.AppendText(SaveMsg_formNoOpen[SaveMsg_formNoOpen.Count - 1]);                            
                        }
                    }
                }
                //替换集合里的内容
                SaveMsg_formNoOpen[SaveMsg_formNoOpen.Count - 1] = oLang.oReadLangFromIni("MainForm", "Text_RedoMsg_"); //替换成 "您撤回了一条消息"

                //刷新如窗体

                if (Str_StudentAskform != null)
                {
                    if (!Str_StudentAskform.IsDisposed)
                    {
                        // The history is cleared and rebuilt from the list, so the withdrawn entry
                        // now shows as the localized withdrawal text.
                        Str_StudentAskform.textBox3.Text = ""; //重构信息，因为信息中删除了包含了文本信息，所以说需要上一次消息记录
                        SaveMsg_formNoOpen_Refresh();
                    }
                }
            }
            catch (Exception ex)
            {
                writeLog("error-012");
                writeLog(ex.ToString());
            }
        }




        /// <summary>
        /// 表情窗体
        /// </summary>
        public ImagePopup FaceForm
        {
            // Creates the face picker once, when first read, and returns the same instance after
            // that. Images load from "Face\" and custom ones from "Face\Custom\". Selecting a face
            // calls _faceForm_AddFace.
            get
            {
                if (_faceForm == null)
                {
                    _faceForm = new ImagePopup();
                    _faceForm.ImagePath = @"Face\";
                    _faceForm.CustomImagePath = @"Face\Custom\";
                    _faceForm.CanManage = true;
                    _faceForm.ShowDemo = true;
                    _faceForm.Init(24, 24, 8, 8, 12, 8);
                    _faceForm.Selected += new SelectFaceHnadler(_faceForm_AddFace);
                }
                return _faceForm;
            }
        }

        /// <summary>
        /// 添加表情
        /// </summary>
        private void _faceForm_AddFace(object sender, SelectFaceArgs e)
        {

            // Stores the chosen image path relative to the application folder. For example, with
            // StartupPath "C:\App", "C:\App\Face\1.gif" becomes "Face\1.gif".
            imgName = e.Img.FullName.Replace(Application.StartupPath + @"\", "");

            // Images larger than pictureBox1 in either dimension are zoomed to fit. Smaller ones
            // are shown centred at their own size.
            if (e.Img.Image.Width > this.pictureBox1.Width || e.Img.Image.Height > this.pictureBox1.Height)
            {
                this.pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            }
            else
            {
                this.pictureBox1.SizeMode = PictureBoxSizeMode.CenterImage;
            }
            this.pictureBox1.Image = e.Img.Image;
        }
        /// <summary>
        /// 生成表情
        /// </summary>
        private void AddFaceGif()
        {
            // Adds the two faces to the emotion container, or does nothing if _emotion is null.
            // The names "Face_0" and "Face_1" must match the ones checked in
            // _emotion_EmotionContainer_ItemClick.
            if (_emotion == null)
                return;
            _emotion.emotionContainer1.Items.AddRange(new RalreRio.EmotionItem[] {
                new RalreRio.EmotionItem("Face_0", Resources.Face_0),
                new RalreRio.EmotionItem("Face_1", Resources.Face_1)
            });
        }

        private void Str_StudentAskform_btQQFace_Click(object sender, EventArgs e)
        {
            // The face dialog does not open while SendFile_oThread is set.
            if (SendFile_oThread != null)
                return;

            hhQQFaceform = new hhQQFaceForm();

            hhQQfaceformInit();
            // ShowDialog blocks until the dialog closes, and then the reference is dropped and
            // focus returns to the input box.
            hhQQFaceform.ShowDialog();
            hhQQFaceform = null;

            if (Str_StudentAskform != null)
                if (!Str_StudentAskform.IsDisposed)
                    Str_StudentAskform.textBox2.Focus();
        }

        /// <summary>
        /// 将emoji编码字符串进行Convert to utf-16 string的编码转换
        /// </summary>
        /// <param name="emoji">emoji编码文本
        /// <para>如果是4位编码，自动补充0而成为5位编码</para>
        /// </param>
        /// <returns></returns>
        public static string ConvertEmoji2UnicodeHex(string emoji)
        {
            // Decodes the UTF-8 bytes of one character back to its code point and returns it in
            // lowercase hex, at least 4 digits. Null or blank input is returned unchanged.
            if (string.IsNullOrWhiteSpace(emoji))
                return emoji;

            byte[] bytes = Encoding.UTF8.GetBytes(emoji);

            string firstBitStr = Convert.ToString(bytes[0], 2);

            int num;
            // A single byte is ASCII, so its value is the code point. For example, "A" gives 65,
            // which returns "0041".
            if (bytes.Length == 1)
            {
                num = Convert.ToInt32(firstBitStr, 2);
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                // For a multi-byte sequence, the lead byte's prefix length equals bytes.Length
                // plus 1, so those bits are dropped. Each continuation byte then contributes its
                // low 6 bits. For example, with F0 9F 98 80 the lead byte gives nothing, and
                // 011111, 011000 and 000000 join to 0x1F600, which returns "1f600".
                sb.Append(firstBitStr.Substring(bytes.Length + 1).TrimStart('0'));
                for (int i = 1; i < bytes.Length; i++)
                {
                    string tmpStr = Convert.ToString(bytes[i], 2);
                    tmpStr = tmpStr.Substring(2);
                    sb.Append(tmpStr);
                }
                num = Convert.ToInt32(sb.ToString(), 2);
            }
            return Convert.ToString(num, 16).PadLeft(4, '0');
        }


        /// <summary>
        /// Maps the clicked face to its emoji tag: Face_0 to U+1F600 and Face_1 to U+1F601. Any
        /// other item inserts an empty string.
        /// </summary>
        private void _emotion_EmotionContainer_ItemClick(object sender, RalreRio.EmotionItemMouseClickEventArgs e)
        {
            string str = "";
            if (e.Item.Text.ToString() == "Face_0")
            {
                str = "[e]1f600[/e]";

            }
            else if (e.Item.Text.ToString() == "Face_1")
            {
                str = "[e]1f601[/e]";
            }
            if (Str_StudentAskform.textBox2.SelectionLength > 0)
            {
                // With text selected, the start is moved past the selection before inserting.
                Str_StudentAskform.textBox2.SelectionStart = Str_StudentAskform.textBox2.SelectionStart + Str_StudentAskform.textBox2.SelectionLength;
            }
            str = this.GetEmoji(str);
            Str_StudentAskform.textBox2.SelectedText = str; //插入文本
        }

        /// <summary>
        /// Replaces each "[e]hex[/e]" or "[e]hex-hex[/e]" tag with the UTF-16 characters for those
        /// code points, and copies all other characters unchanged. For example, "[e]1f600[/e]" is
        /// 12 characters. The hex digits run from index 3 until the "[" at index 8, the closing tag
        /// ends at index 11, and the output is the single emoji.
        /// </summary>
        public string GetEmoji(string paramContent)
        {
            string _comm1 = paramContent.Replace("[e]", "\\u").Replace("[/e]", "");
            char[] arr = new char[] { '0', '0', '0', '0', '0', '0' };
            StringBuilder tempSB = new StringBuilder(2000); //未处理提醒信息
            StringBuilder tmps = new StringBuilder(20); //
            StringBuilder tmpsFinish = new StringBuilder(5); //
            int len = paramContent.Length;
            for (int i = 0; i < len; i++)
            {
                int tempIndex = i;
                try
                {
                    //替换图片
                    if (paramContent[tempIndex] == '[')
                    {
                        if (paramContent[tempIndex + 1] == 'e')
                        {
                            if (paramContent[tempIndex + 2] == ']')
                            {
                                tempIndex = tempIndex + 3;
                                // The arguments are passed so that the converted characters
                                // collect in tmps and the raw hex digits in tmpsFinish, following
                                // the parameter order of ChangUnicodeToUTF16.
                                tempIndex = ChangUnicodeToUTF16(paramContent, tmps, tmpsFinish, tempIndex);
                                if (paramContent[tempIndex] == '-')
                                {
                                    tempIndex++;
                                    tempIndex = ChangUnicodeToUTF16(paramContent, tmps, tmpsFinish, tempIndex);
                                }

                                //找到[/e]的索引
                                if (paramContent[tempIndex] == '[')
                                {
                                    if (paramContent[tempIndex + 1] == '/')
                                    {
                                        if (paramContent[tempIndex + 2] == 'e')
                                        {
                                            if (paramContent[tempIndex + 3] == ']')
                                            {
                                                tempIndex = tempIndex + 3;
                                                // After a complete tag, i points at the closing "]",
                                                // and the loop increment moves past it.
                                                i = tempIndex;
                                                tempSB.Append(tmps.ToString());
                                                tmps.Clear();
                                                continue;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    i = tempIndex;
                }
                catch (Exception) { }
                tempSB.Append(paramContent[i]);
            }
            return tempSB.ToString();
        }

        /// <summary>
        /// Reads up to 20 hex characters from index i, stopping at "-" or "[". It converts them and
        /// appends the result to tempSB, then returns the index of the stopping character. The
        /// digit buffer tmps is cleared for the next code.
        /// </summary>
        public int ChangUnicodeToUTF16(string paramContent, StringBuilder tempSB, StringBuilder tmps, int i)
        {
            for (int j = 0; j < 20; j++)
            {
                if (paramContent[i] != '-' && paramContent[i] != '[')
                {
                    tmps.Append(paramContent[i]);
                    i++;
                }
                else
                {
                    break;
                }
            }

            tempSB.Append(this.EmojiCodeToUTF16String(tmps.ToString()));
            tmps.Clear();
            return i;
        }

        /// <summary>
        /// Emoji码转换为UTF16码(2个uint16，4个byte)
        /// </summary>
        /// <param name="V">Emoji的16进制数</param>
        /// <param name="LowHeight">是否将低位写在前面，true为低位在前</param>
        /// <returns></returns>
        public int EmojiToUTF16(int V, bool LowHeight = true)
        {
            // Splits a supplementary code point into a surrogate pair. dot is the offset above
            // 0x10000, and its low 10 bits go into the low surrogate. For U+1F600, dot is 0xF600,
            // x is 0x200 and L is 0xDE00. The high part, shifted down by VERTRES, is OR'd into
            // 0xD800.
            int dot = V - 0x10000;
            int y = dot >> VERTRES;
            int x = dot & 0x3FF;
            int H = 0xD800;
            int L = 0xDC00;

            H |= y;
            L |= x;

            if (LowHeight)
            {
                // With LowHeight true, H stays in the low-order bits and L is shifted up by
                // WM_CLOSE. These are the bytes that BitConverter.GetBytes puts first on a
                // little-endian machine.
                return (L << WM_CLOSE) | H;
            }
            else
            {
                return (H << WM_CLOSE) | L;
            }
        }

        /// <summary>
        /// 将0xD83D格式的编码文本转换为UTF16String
        /// </summary>
        /// <param name="EmojiCode">emoji表情的16进制编码文本文本</param>
        public string EmojiCodeToUTF16String(string EmojiCode)
        {
            // Accepts only 4 or 5 hex digits and throws ArgumentException for any other length.
            // int.Parse throws on non-hex text.
            if (EmojiCode.Length != 4 && EmojiCode.Length != 5)
            {
                throw new ArgumentException("错误的 EmojiCode 16进制数据长度.一般为4位或5位");
            }
            int V = int.Parse(EmojiCode, System.Globalization.NumberStyles.HexNumber);
            int emo = EmojiToUTF16(V);

            byte[] bytes = BitConverter.GetBytes(emo);

            // Encoding.Unicode reads the bytes as UTF-16 little-endian, so the first two bytes
            // become the first code unit of the returned string.
            return Encoding.Unicode.GetString(bytes);
        }

        private void btStuditAsk_MouseEnter(object sender, EventArgs e)
        {
            // Hovering over the ask button activates the question form when it exists and is not
            // disposed.
            if (Str_StudentAskform != null) if (!Str_StudentAskform.IsDisposed) Str_StudentAskform.Focus();
        }

        /// <summary>
        /// Counts the checked items by testing each index, and returns 0 for an empty list.
        /// </summary>
        public int Is_Str_StudentAskform_ItemChecked_Count(CusCheckedListBox.CoolCheckedListBox listBoxCompute)
        {
            int _itemCheckedCont = 0;
            for (int i = 0; i < listBoxCompute.Items.Count; i++)
            {
                if (listBoxCompute.GetItemChecked(i))
                {
                    _itemCheckedCont++; //选择了就增加1
                }

            }
            return _itemCheckedCont;
        }


    }



}
