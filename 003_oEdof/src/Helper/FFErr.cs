/*
 * Turns negative FFmpeg return codes into exceptions carrying FFmpeg's message text, which is also
 * logged at debug level.
 */
using FFmpeg.AutoGen;
using Serilog;
using System;
using System.Runtime.InteropServices;

namespace oEdof.Helper
{
    public static unsafe class FFErr
    {
        internal static string av_strerror(int error)
        {
            var bufferSize = 1024;
            var buffer = stackalloc byte[bufferSize];
            ffmpeg.av_strerror(error, buffer, (ulong)bufferSize);
            var message = Marshal.PtrToStringAnsi((IntPtr)buffer);
            Log.Debug(message);
            return message;
        }

        /// <summary>
        /// Returns non-negative values unchanged, so calls can be chained, e.g. to keep the stream
        /// index from av_find_best_stream.
        /// </summary>
        internal static int ThrowExceptionIfError(this int error)
        {
            if (error < 0) throw new ApplicationException(av_strerror(error));
            return error;
        }
    }
}
