/*
 * Opens a capture device or network stream with FFmpeg, selects its best video stream and decodes
 * it one frame at a time through TryDecodeNextFrame. The constructor publishes the codec name in
 * the static decode_format, which FFCHelper reads to choose its conversion path. It also stores
 * the codec and format contexts in static fields, so the static closeStream can release the most
 * recently opened source. Each decoded frame is returned as a struct copy whose plane pointers
 * still belong to this object's reusable frames.
 */
using FFmpeg.AutoGen;
using MahApps.Metro.Controls;
using Serilog;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using FFAV = FFmpeg.AutoGen.ffmpeg;

namespace oEdof.Helper
{
    public sealed unsafe class FFdcHelper
    {
        private readonly AVCodecContext* _pCodecContext;
        private AVFormatContext* _pFormatContext;
        /// <summary>
        /// _pFrame receives decoder output, and _receivedFrame receives the system-memory copy when
        /// a hardware device is attached; both are reused on every decode.
        /// </summary>
        private readonly AVFrame* _pFrame;
        private readonly AVPacket* _pPacket;
        private readonly AVFrame* _receivedFrame;
        /// <summary>
        /// Index of the video stream chosen in the constructor; packets from other streams are
        /// skipped.
        /// </summary>
        private readonly int _streamIndex;
        /// <summary>
        /// Static and shared with FFCHelper. The value "mjpeg" selects the decode path; on both
        /// paths read, send and receive errors propagate to the caller.
        /// </summary>
        public static string decode_format;
        /// <summary>
        /// Static copies of the last constructed instance's contexts. A second FFdcHelper
        /// overwrites them, and closeStream then acts on that instance.
        /// </summary>
        public static AVCodecContext* temCodecContext;
        /// <summary>
        /// Held as a pointer-to-pointer in AllocHGlobal memory because avformat_close_input takes
        /// the address of the context pointer and sets it to null after closing.
        /// </summary>
        public static AVFormatContext** temFormatContext;
        private string fileName;
        /// <summary>
        /// Opens the source (a DirectShow device "video=name" with format "dshow", or a stream
        /// URL with format null), finds its video stream and opens its decoder; H.264 and other
        /// non-MJPEG streams decode on the GPU (DXVA2) where one is present.
        /// </summary>
        public FFdcHelper(string url, string format, Size size)
        {
            fileName = url;
            // Registers device input formats so that av_find_input_format can find "dshow".
            ffmpeg.avdevice_register_all();
            AVDictionary* options = null;
            // A size such as 1920x1080 becomes the option value "1920x1080"; a zero or negative
            // dimension leaves the device's default size.
            if (size.Width > 0 && size.Height > 0)
            {
                SetOption(&options, "video_size", size.Width + "x" + size.Height);
            }
            // Requests RTSP over TCP; an input format that does not know this option leaves it
            // unused in the dictionary.
            SetOption(&options, "rtsp_transport", "tcp");
            var pFormatContext = ffmpeg.avformat_alloc_context();
            ffmpeg.avformat_open_input(&pFormatContext, url, format == null ? null : ffmpeg.av_find_input_format(format), &options).ThrowExceptionIfError();
            // After opening, the dictionary holds only the entries the input did not consume; they
            // are freed here.
            ffmpeg.av_dict_free(&options);
            _pFormatContext = pFormatContext;
            // Probes packets so that stream parameters such as codec and frame size are known
            // before a decoder is chosen.
            ffmpeg.avformat_find_stream_info(_pFormatContext, null).ThrowExceptionIfError();
            AVCodec* codec = null;
            // Also fills codec with the decoder for the chosen stream; a negative result, such as
            // no video stream, throws.
            _streamIndex = ffmpeg.av_find_best_stream(_pFormatContext, AVMediaType.AVMEDIA_TYPE_VIDEO, -1, -1, &codec, 0).ThrowExceptionIfError();
            _pCodecContext = ffmpeg.avcodec_alloc_context3(codec);
            ffmpeg.avcodec_parameters_to_context(_pCodecContext, _pFormatContext->streams[_streamIndex]->codecpar).ThrowExceptionIfError();
            CodecName = ffmpeg.avcodec_get_name(codec->id);
            // Every constructor overwrites this value, so with several sources open, the last one
            // opened decides the path that all decoders and converters take.
            decode_format = CodecName;
            if (decode_format != "mjpeg")
            {
                // The return value is not checked; TryDecodeNextFrame tests hw_device_ctx for null
                // to decide whether frames need a transfer out of GPU memory.
                ffmpeg.av_hwdevice_ctx_create(&_pCodecContext->hw_device_ctx, AVHWDeviceType.AV_HWDEVICE_TYPE_DXVA2, null, null, 0);
            }
            ffmpeg.avcodec_open2(_pCodecContext, codec, null).ThrowExceptionIfError();
            // Read after avcodec_open2, so width, height and pixel format reflect the opened
            // decoder.
            FrameSize = new Size(_pCodecContext->width, _pCodecContext->height);
            PixelFormat = _pCodecContext->pix_fmt;
            _pPacket = ffmpeg.av_packet_alloc();
            _pFrame = ffmpeg.av_frame_alloc();
            _receivedFrame = ffmpeg.av_frame_alloc();
            temCodecContext = _pCodecContext;
            temFormatContext = (AVFormatContext**)Marshal.AllocHGlobal(IntPtr.Size);
            *temFormatContext = _pFormatContext;
        }
        /// <summary>
        /// Closes the codec and format context saved by the most recent constructor. The instance's
        /// own pointers are not cleared, so that instance must not decode afterwards.
        /// </summary>
        public static void closeStream()
        {
            FFAV.avcodec_close(temCodecContext);
            FFAV.avformat_close_input(temFormatContext);
        }
        private string getString( byte* pointer)
        {
            var i = 0;
            var str = "";

            int j = 0;
            while (true)
            {
                if (pointer[j] == 0)
                {
                    break;
                }
                i++;
                str += ((char)pointer[j]).ToString();
                j++;
            }
            return str;
        }
        /// <summary>
        /// Computed from the current date on each read, so the folder name changes when the day
        /// does.
        /// </summary>
        public string FilePath
        {
            get
            {
                var dirPath = Path.Combine("C:\\Users\\Public\\Documents\\" + edof.ModelType.Camera.pathName,
                    DateTime.Now.ToString("yyyyMMdd"));
                return dirPath;
            }
        }

        public string CodecName { get; }
        public Size FrameSize { get; }

        public AVPixelFormat PixelFormat { get; }

        public object AV_HWACCEL_FLAG_ALLOW_HIGH_DEPTH { get; }

        /// <summary>
        /// Returns false at end of input along with the emptied frame, returns true with a decoded
        /// frame, and throws on any other FFmpeg error. The returned struct shares plane buffers
        /// with _pFrame or _receivedFrame, and the next call unreferences them. The caller must
        /// therefore finish with, or convert, a frame before decoding the next one.
        /// </summary>
        public unsafe bool TryDecodeNextFrame(out AVFrame frame)
        {
            try
            {
                int e;
                if (decode_format == "mjpeg")
                {
                    // Unreferencing releases the previous frame's buffers so the decoder can fill
                    // the same AVFrame again.
                    ffmpeg.av_frame_unref(_pFrame);
                    ffmpeg.av_frame_unref(_receivedFrame);

                    int error;
                    do
                    {
                        try
                        {
                            // Reads packets until one belongs to the selected video stream;
                            // packets from other streams are released by the unref at the top of
                            // the loop.
                            do
                            {
                                ffmpeg.av_packet_unref(_pPacket);
                                error = ffmpeg.av_read_frame(_pFormatContext, _pPacket);
                                if (error == ffmpeg.AVERROR_EOF)
                                {
                                    frame = *_pFrame;
                                    return false;
                                }
                                error.ThrowExceptionIfError();
                            } while (_pPacket->stream_index != _streamIndex);
                            ffmpeg.avcodec_send_packet(_pCodecContext, _pPacket).ThrowExceptionIfError();
                        }
                        finally
                        {
                            // Runs even when sending throws, so the packet never holds its buffer
                            // beyond this iteration; the decoder keeps its own reference to data
                            // it accepted.
                            ffmpeg.av_packet_unref(_pPacket);
                        }

                        // EAGAIN means the decoder needs more input before it can output a frame,
                        // so the outer loop reads another packet. A decoder with frame delay may
                        // consume several packets before its first frame.
                        error = ffmpeg.avcodec_receive_frame(_pCodecContext, _pFrame);
                    } while (error == ffmpeg.AVERROR(ffmpeg.EAGAIN));

                    error.ThrowExceptionIfError();

                    // The constructor attaches a hardware device only for codecs other than MJPEG.
                    if (_pCodecContext->hw_device_ctx != null)
                    {
                        ffmpeg.av_hwframe_transfer_data(_receivedFrame, _pFrame, 0).ThrowExceptionIfError();
                        frame = *_receivedFrame;
                    }
                    else
                    {
                        frame = *_pFrame;
                    }

                    return true;
                }
                // Outside the mjpeg path, read, send and receive exceptions propagate to the
                // caller as well.
                ffmpeg.av_frame_unref(_pFrame);
                ffmpeg.av_frame_unref(_receivedFrame);

                do
                {
                    try
                    {
                        do
                        {
                            ffmpeg.av_packet_unref(_pPacket);
                            e = FFAV.av_read_frame(_pFormatContext, _pPacket);

                            if (e == FFAV.AVERROR_EOF)
                            {
                                frame = *_pFrame;
                                return false;
                            }
                            e.ThrowExceptionIfError();
                        } while (_pPacket->stream_index != _streamIndex);
                        FFAV.avcodec_send_packet(_pCodecContext, _pPacket).ThrowExceptionIfError();
                    }
                    catch(Exception ex)
                    {
                        throw;
                    }
                    finally
                    {
                        ffmpeg.av_packet_unref(_pPacket);
                    }

                    e = FFAV.avcodec_receive_frame(_pCodecContext, _pFrame);
                } while (e == FFAV.AVERROR(FFAV.EAGAIN)); //帧缓冲未绪

                e.ThrowExceptionIfError();
            }
            catch (Exception ex)
            {
                Console.WriteLine();
                throw;
            }

            // With a hardware device, the decoded frame is a GPU surface. av_hwframe_transfer_data
            // copies it into system memory in _receivedFrame, and FFCHelper then copies its first
            // two planes as NV12.
            if (_pCodecContext->hw_device_ctx != null)
            {
                try {
                    FFAV.av_hwframe_transfer_data(_receivedFrame, _pFrame, 0);

                }
                catch (Exception ex)
                {

                }
                frame = *_receivedFrame;
            }
            else
            {
                frame = *_pFrame;
                }

            return true;

        }

        private void saveAVFrame(AVFrame* frame)
        {
            var yuv420p_size = 2.88e+06;
            var pixelarray = new byte[int.Parse(yuv420p_size.ToString())];

            System.Runtime.InteropServices.Marshal.Copy((IntPtr)frame->data[0], pixelarray, 0, int.Parse(yuv420p_size.ToString()));
            var uvlen = 2400000;
            System.Runtime.InteropServices.Marshal.Copy((IntPtr)frame->data[1], pixelarray, int.Parse(yuv420p_size.ToString()), uvlen);

            var yuvPath = Path.Combine(FilePath,
                DateTime.Now.ToString("yyyyMMddHHmmss") + ".bin");
            using (var file = new FileStream(yuvPath, FileMode.Append))
            {
                file.Write(pixelarray, 0, pixelarray.Length);
            }
        }

        private void saveH264Data(AVPacket* _pPacket)
        {
            var dataArray = new byte[_pPacket->size];

            System.Runtime.InteropServices.Marshal.Copy((IntPtr)(_pPacket->data), dataArray, 0, _pPacket->size);

            var h264Path = Path.Combine(FilePath,
                         DateTime.Now.ToString("yyyyMMddHHmmss") + ".h264");
            using (var file = new FileStream(h264Path, FileMode.Append))
            {
                file.Write(dataArray, 0, dataArray.Length);
            }
        }

        /// <summary>
        /// Walks all container metadata entries: an empty key with AV_DICT_IGNORE_SUFFIX matches
        /// every entry, and passing the previous tag resumes after it. Dictionary.Add throws if a
        /// key appears twice.
        /// </summary>
        public IReadOnlyDictionary<string, string> GetContextInfo()
        {
            AVDictionaryEntry* tag = null;
            var result = new Dictionary<string, string>();
            while ((tag = ffmpeg.av_dict_get(_pFormatContext->metadata, "", tag, ffmpeg.AV_DICT_IGNORE_SUFFIX)) != null)
            {
                var key = Marshal.PtrToStringAnsi((IntPtr)tag->key);
                var value = Marshal.PtrToStringAnsi((IntPtr)tag->value);
                result.Add(key, value);
            }

            return result;
        }

        /// <summary>
        /// av_dict_set creates the dictionary when *cfg is null. A failure is only logged, and the
        /// option is then absent when the input is opened.
        /// </summary>
        internal static unsafe void SetOption(AVDictionary** cfg, string key, string value)
        {
            var rt = ffmpeg.av_dict_set(cfg, key, value, 0);
            if (rt < 0)
            {
                Log.Debug("Set " + key + " failed, ret:" + rt);
            };
        }
    }
}
