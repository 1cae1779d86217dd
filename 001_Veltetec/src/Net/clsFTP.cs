using System;
using System.IO;
using System.Net;
using System.Reflection;

namespace Veltetec
{
    /// <summary>
    /// Uploads a file to an FTP folder in the background, reporting progress and completion.
    /// </summary>
    public class clsFTP
    {
        public delegate void De_UploadProgressChanged(object sender, UploadProgressChangedEventArgs e);
        public delegate void De_UploadFileCompleted(object sender, UploadFileCompletedEventArgs e);

        public event De_UploadProgressChanged UploadProgressChanged;
        public event De_UploadFileCompleted UploadFileCompleted;

        private readonly Uri folder;
        private readonly NetworkCredential credential;

        public clsFTP(Uri folder, string userName, string password)
        {
            this.folder = folder;
            credential = new NetworkCredential(userName, password);
        }

        /// <summary>The error of the last upload, "" when it succeeded.</summary>
        public string ErrorMsg { get; private set; } = "";

        /// <summary>
        /// Uploads the file under its own name into the folder: replacing a file of that name when
        /// overwrite is set (STOR), else appending to it (APPE).
        /// </summary>
        public void UploadFileAsync(string localFile, bool overwrite)
        {
            Uri target = new Uri(folder, Path.GetFileName(localFile));
            var client = new WebClient { Credentials = credential };
            long length = new FileInfo(localFile).Length;
            client.UploadProgressChanged += (s, e) => UploadProgressChanged?.Invoke(this, e.TotalBytesToSend > 0 ? e : WithTotal(e, length));
            client.UploadFileCompleted += (s, e) =>
            {
                ErrorMsg = e.Error == null ? "" : e.Error.Message;
                UploadFileCompleted?.Invoke(this, e);
                client.Dispose();
            };
            client.UploadFileAsync(target, overwrite ? WebRequestMethods.Ftp.UploadFile : WebRequestMethods.Ftp.AppendFile, localFile);
        }

        /// <summary>
        /// The same progress with the file's length as the total: Mono's WebClient reports an FTP
        /// upload's total as -1 (the event's arguments have no public constructor).
        /// </summary>
        private static UploadProgressChangedEventArgs WithTotal(UploadProgressChangedEventArgs e, long total)
        {
            object[] args = { (int)(e.BytesSent * 100 / Math.Max(total, 1)), e.UserState, e.BytesSent, total, e.BytesReceived, e.TotalBytesToReceive };
            return (UploadProgressChangedEventArgs)Activator.CreateInstance(typeof(UploadProgressChangedEventArgs), BindingFlags.Instance | BindingFlags.NonPublic, null, args, null);
        }
    }
}
