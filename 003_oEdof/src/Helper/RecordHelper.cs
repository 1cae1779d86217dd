using System.Diagnostics;
using System.IO;

namespace oEdof.Helper
{
    /// <summary>
    /// Screen recording: runs the ffmpeg.exe found beside the program, grabbing the desktop
    /// (gdigrab) into an MP4 until Stop sends it "q".
    /// </summary>
    public class RecordHelper
    {
        public static RecordHelper Instance { get; } = new RecordHelper();

        private Process _process;

        /// <summary>
        /// fileName may be a bare name (placed in folder) or a full path; size is "WxH".
        /// </summary>
        public void Start(string fileName, int frameRate, string ffmpegPath, string folder, string size)
        {
            Stop();
            string output = Path.Combine(folder, fileName);
            _process = Process.Start(new ProcessStartInfo
            {
                FileName = ffmpegPath,
                Arguments = $"-f gdigrab -framerate {frameRate} -video_size {size} -i desktop -c:v libx264 -pix_fmt yuv420p -y \"{output}\"",
                UseShellExecute = false,
                RedirectStandardInput = true,
                CreateNoWindow = true
            });
        }

        public void Stop()
        {
            if (_process == null)
            {
                return;
            }
            if (!_process.HasExited)
            {
                _process.StandardInput.Write("q");
                _process.StandardInput.Flush();
                _process.WaitForExit(5000);
            }
            _process.Dispose();
            _process = null;
        }
    }
}
