/*
 * Converts frames decoded by FFdcHelper into packed 24-bit pixel frames. It picks its path from
 * the static FFdcHelper.decode_format, so the decoder must be opened before this class is built.
 * For MJPEG, libswscale scales into one unmanaged buffer that every call reuses. Otherwise the Y
 * and interleaved UV planes are copied into one of three rotating staging buffers, and OpenCV
 * converts them from NV12 to BGR into one of five rotating output buffers. Returned AVFrames only
 * point into these buffers, which this object owns and frees on Dispose or finalization, so they
 * must not be used after that.
 */
using FFmpeg.AutoGen;
using oEdof.Helper;
using OpenCvSharp;
using System;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security.Policy;
using System.Threading.Tasks;
using Size = System.Drawing.Size;

namespace oEdof.Helper
{
    public sealed unsafe class FFCHelper : IDisposable
    {
        /// <summary>
        /// Set by the first ReleaseUnmanaged call, so repeated Dispose calls, or Dispose followed
        /// by the finalizer, free nothing twice.
        /// </summary>
        private bool _disposed;
        private nint _convertedFrameBufferPtr;
        private readonly Size _destinationSize;
        private readonly SwsContext* _pConvertContext;
        private byte_ptrArray4 _dstData;
        private int_array4 _dstLinesize;

        /// <summary>
        /// Three NV12 staging buffers of width*height*3/2 bytes each, filled in turn by the
        /// non-MJPEG path of Convert.
        /// </summary>
        IntPtr[] mYUVPtr = { IntPtr.Zero, IntPtr.Zero, IntPtr.Zero };

        const int mBgrBufCnt = 5;

        /// <summary>
        /// Five BGR output buffers of width*height*3 bytes. A frame returned by Convert stays
        /// intact through the next four conversions and is overwritten by the fifth.
        /// </summary>
        IntPtr[] mBGRPtr = new IntPtr[mBgrBufCnt];

        /// <summary>
        /// Index of the YUV buffer last written; starting at 2 makes the first Convert use buffer
        /// 0, then 1, 2, 0 and so on.
        /// </summary>
        int mYuvBufFullIndex = 2;

        /// <summary>
        /// Index of the BGR buffer last written; starting at mBgrBufCnt - 1 makes the first Convert
        /// use buffer 0.
        /// </summary>
        int mBgrBufFullIndex = 4;

        object mLockYUV = new object();

        Task mTaskYuv420ToBgr24;

        AVFrame mBgr24Frame;

        private edof.ModelType.Camera mCam;
        private edof.ModelType.YUV420PDecodeHelper mDecoder;
        public FFCHelper(Size sourceSize, AVPixelFormat sourcePixelFormat,
            Size destinationSize, AVPixelFormat destinationPixelFormat,
            edof.ModelType.Camera in_cam, edof.ModelType.YUV420PDecodeHelper in_decoder)
        {
            mCam = in_cam;
            mDecoder = in_decoder;

            for (int i = 0; i < mBGRPtr.Length; i++)
            {
                mBGRPtr[i] = IntPtr.Zero;
            }
            // Convert tests the same static value on every call, so it must not change after
            // construction. Otherwise Convert would use buffers that this branch never allocated.
            if (FFdcHelper.decode_format == "mjpeg")
            {
                _destinationSize = destinationSize;
                _pConvertContext = ffmpeg.sws_getContext(sourceSize.Width, sourceSize.Height, sourcePixelFormat,
                    destinationSize.Width, destinationSize.Height, destinationPixelFormat,
                    ffmpeg.SWS_FAST_BILINEAR, null, null, null);
                if (_pConvertContext == null) throw new ApplicationException("不能为空");

                // Alignment 1 gives tightly packed rows, so the size is exactly the pixel bytes,
                // e.g. 1920*1080*3 = 6,220,800 for a 24-bit packed format.
                int convertedFrameBufferSize =
                    ffmpeg.av_image_get_buffer_size(destinationPixelFormat, destinationSize.Width, destinationSize.Height, 1);
                _convertedFrameBufferPtr = Marshal.AllocHGlobal(convertedFrameBufferSize);
                _dstData = new byte_ptrArray4();
                _dstLinesize = new int_array4();

                // Points _dstData and _dstLinesize at the single buffer; every MJPEG conversion
                // writes there and overwrites the previous result.
                ffmpeg.av_image_fill_arrays(ref _dstData, ref _dstLinesize, (byte*)_convertedFrameBufferPtr,
                    destinationPixelFormat, destinationSize.Width, destinationSize.Height, 1);
            }
            else
            {
                _destinationSize = destinationSize;
                _pConvertContext = ffmpeg.sws_getContext(sourceSize.Width, sourceSize.Height, sourcePixelFormat,
                    destinationSize.Width, destinationSize.Height, destinationPixelFormat,
                    ffmpeg.SWS_POINT, null, null, null);
                if (_pConvertContext == null) throw new ApplicationException("不能为空");

                int convertedFrameBufferSize =
                    ffmpeg.av_image_get_buffer_size(destinationPixelFormat, destinationSize.Width, destinationSize.Height,
                        1);
                _convertedFrameBufferPtr = Marshal.AllocHGlobal(convertedFrameBufferSize);
                _dstData = new byte_ptrArray4();
                _dstLinesize = new int_array4();

                ffmpeg.av_image_fill_arrays(ref _dstData, ref _dstLinesize, (byte*)_convertedFrameBufferPtr,
                    destinationPixelFormat, destinationSize.Width, destinationSize.Height, 1);


                for (int i = 0; i < mYUVPtr.Length; i++)
                {
                    if (mYUVPtr[i] != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(mYUVPtr[i]);
                        mYUVPtr[i] = IntPtr.Zero;
                    }
                    // NV12 size is a full-resolution Y plane plus a half-height UV plane, e.g.
                    // 1920x1080 gives 2,073,600 + 1,036,800 = 3,110,400 bytes.
                    mYUVPtr[i] = Marshal.AllocHGlobal(((sourceSize.Height * sourceSize.Width * 3) / 2));
                }

                for (int i = 0; i < mBGRPtr.Length; i++)
                {
                    if (mBGRPtr[i] != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(mBGRPtr[i]);
                        mBGRPtr[i] = IntPtr.Zero;
                    }
                    // Three bytes per pixel for BGR, sized by the source size rather than the
                    // destination size.
                    mBGRPtr[i] = Marshal.AllocHGlobal(sourceSize.Height * sourceSize.Width * 3);
                }
            }
        }

        [HandleProcessCorruptedStateExceptions]
        public AVFrame Convert(AVFrame sourceFrame)
        {
            if (FFdcHelper.decode_format == "mjpeg")
            {
                // Scales every source row into the shared destination buffer.
                ffmpeg.sws_scale(_pConvertContext, sourceFrame.data, sourceFrame.linesize, 0, sourceFrame.height, _dstData,
                _dstLinesize);
                // AVFrame carries eight plane pointers and line sizes, so the four-entry arrays
                // filled by av_image_fill_arrays are copied into eight-entry ones.
                var data = new byte_ptrArray8();
                data.UpdateFrom(_dstData);
                var linesize = new int_array8();
                linesize.UpdateFrom(_dstLinesize);
                return new AVFrame
                {
                    data = data,
                    linesize = linesize,
                    width = _destinationSize.Width,
                    height = _destinationSize.Height//每帧的高度  
                };
            }
            else
            {
                // Precondition: rows are packed, i.e. linesize[0] and linesize[1] equal the width,
                // because each plane is copied below as one contiguous block.
                var w = sourceFrame.width;
                var h = sourceFrame.height;
                var uvheight = sourceFrame.height / 2;

                int yuvindex = 0;
                // Advances the three-buffer ring 2 -> 0 -> 1 -> 2; any other value leaves the
                // index unchanged.
                if (mYuvBufFullIndex == 2)
                {
                    mYuvBufFullIndex = 0;
                }
                else if (mYuvBufFullIndex == 0)
                {
                    mYuvBufFullIndex = 1;
                }
                else if (mYuvBufFullIndex == 1)
                {
                    mYuvBufFullIndex = 2;
                }
                yuvindex = mYuvBufFullIndex;

                Win32.CopyMemory(mYUVPtr[yuvindex], (IntPtr)sourceFrame.data[0], (UIntPtr)(w * h));

                // The interleaved UV plane has half the rows at full width, with U and V
                // alternating. Placing it directly after the Y plane forms the NV12 layout that
                // OpenCV expects.
                Win32.CopyMemory(mYUVPtr[yuvindex] + (w * h), (IntPtr)sourceFrame.data[1], (UIntPtr)(w * uvheight));

                // Wraps the staging buffer without copying as a single-channel image of height +
                // height/2 rows, e.g. 1620 rows of 1920 bytes for 1080p.
                Mat src = Mat.FromPixelData(h + uvheight, w, MatType.CV_8UC1, mYUVPtr[yuvindex], 0);
                int bgrindex = 0;
                // Advances the five-buffer ring 4 -> 0 -> 1 -> 2 -> 3 -> 4.
                if (mBgrBufFullIndex == mBgrBufCnt - 1)
                {
                    mBgrBufFullIndex = 0;
                }
                else
                    mBgrBufFullIndex++;

                bgrindex = mBgrBufFullIndex;
                // The output Mat wraps the chosen BGR buffer. Its size and type already match, so
                // CvtColor writes into that memory instead of allocating new storage.
                Mat dst = Mat.FromPixelData(sourceFrame.height, sourceFrame.width, MatType.CV_8UC3, mBGRPtr[bgrindex], 0);
                try
                {
                    Cv2.CvtColor(src, dst, ColorConversionCodes.YUV2BGR_NV12);
                }
                catch(Exception e)
                {
                    // A conversion failure is only printed; the frame below is still returned,
                    // holding whatever that buffer contained before.
                    Console.WriteLine("An error occurred: " + e.Message);
                }
                // Packed BGR rows take three bytes per pixel, e.g. 5760 for a 1920-wide frame. The
                // value is written into the shared _dstLinesize before being copied into the
                // frame.
                _dstLinesize[0] = sourceFrame.width * 3;
                var data = new byte_ptrArray8();
                data[0] = (byte*)dst.Data.ToPointer();
                var linesize = new int_array8();
                linesize.UpdateFrom(_dstLinesize);
                // The pixels are laid out at the source frame's size, while width and height
                // report _destinationSize.
                return new AVFrame
                {
                    data = data,
                    linesize = linesize,
                    width = _destinationSize.Width,
                    height = _destinationSize.Height//每帧的高度  
                };
            }
        }
        /// <summary>
        /// P/Invoke wrapper around the Windows memory-move routine, which copies length bytes and
        /// tolerates overlapping ranges.
        /// </summary>
        private class Win32
        {
            [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "RtlMoveMemory", CallingConvention = System.Runtime.InteropServices.CallingConvention.Winapi)]
            public static extern void CopyMemory(IntPtr destination, IntPtr source, UIntPtr length);

            public static void Copy<T>(IntPtr source, T[] destination, int startIndex, int length) where T : struct
            {
                var size = Marshal.SizeOf(typeof(T));
                GCHandle pinnedArray = GCHandle.Alloc(destination, GCHandleType.Pinned);
                try
                {
                    var pointer = Marshal.UnsafeAddrOfPinnedArrayElement(destination, startIndex);
                    var bytesToCopy = size * length;

                    CopyMemory(pointer, source, (UIntPtr)bytesToCopy);
                }
                finally
                {
                    pinnedArray.Free();
                }
            }
        }
        [HandleProcessCorruptedStateExceptions]
        public AVFrame Convert2(AVFrame sourceFrame)
        {
            return mBgr24Frame;
        }

        /// <summary>
        /// Frees the scaling context and all pixel buffers; frames previously returned by Convert
        /// point into them and become invalid.
        /// </summary>
        public void Dispose()
        {
            ReleaseUnmanaged();
            GC.SuppressFinalize(this);
        }

        ~FFCHelper()
        {
            ReleaseUnmanaged();
        }

        private void ReleaseUnmanaged()
        {
            if (_disposed) return;
            _disposed = true;
            // Each pointer is null-checked and zeroed after freeing, so state left by a
            // constructor that threw part-way can also be released.
            if (_pConvertContext != null) ffmpeg.sws_freeContext(_pConvertContext);
            if (_convertedFrameBufferPtr != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(_convertedFrameBufferPtr);
                _convertedFrameBufferPtr = IntPtr.Zero;
            }
            for (int i = 0; i < mYUVPtr.Length; i++)
            {
                if (mYUVPtr[i] != IntPtr.Zero) { Marshal.FreeHGlobal(mYUVPtr[i]); mYUVPtr[i] = IntPtr.Zero; }
            }
            for (int i = 0; i < mBGRPtr.Length; i++)
            {
                if (mBGRPtr[i] != IntPtr.Zero) { Marshal.FreeHGlobal(mBGRPtr[i]); mBGRPtr[i] = IntPtr.Zero; }
            }
        }
    }
}
