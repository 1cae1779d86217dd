/*
 * Builds command packets for the MCU from byte templates and sends them over the serial port taken
 * from the camera. Each packet is wrapped by BypassModel.GetSendPack before it is written. Setters
 * append their values to a template and write it without waiting. Queries go through ReadAsync,
 * which uses SendCommand to register one pending callback in _currentCallback, guarded by
 * _lockCallback, and starts a one-second timer. Whichever comes first completes that callback and
 * clears it: OnDataReceived with the unwrapped reply data, or a read error or OnTimeout with null.
 * Only one query is pending at a time, and starting a new one completes the older one with no
 * data.
 */
using Veltetec.Motor;
using Veltetec.Motor.Enums;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Veltetec.Motor
{
    /// <summary>
    /// MCUController 类封装了对 MCU 的各类控制命令与查询操作。
    /// </summary>
    internal class MCUController
    {
        /// <summary>
        /// Read once from the camera in the constructor. A null port makes ReadAsync throw, and a
        /// closed port makes SendCommand return false.
        /// </summary>
        private readonly SerialPort _serialPort;
        /// <summary>
        /// In the shown code the camera is used only for the null check and to get its port.
        /// </summary>
        private readonly oUvc _camera;

        // 存储当前命令的回调函数
        private Action<byte[]> _currentCallback = null;
        // 超时定时器
        private Timer _timeoutTimer = null;

        #region 报文头常量
        // 通用命令类型标识字节
        private const int COMMAND_READ = 0x52;     // 'R' 读取命令
        private const int COMMAND_WRITE = 0x57;    // 'W' 写入命令
        private const int COMMAND_RESPOND = 0x53;  // 'S' 响应命令

        // 各模块对应的报文头标识字节
        private const int HEADER_DIFFUSE_LIGHT = 0x77;    // 'w' 漫射光模块
        private const int HEADER_NEAR_COAXIAL_LIGHT = 0x84;  // 近共轴光模块
        private const int HEADER_LIGHTING_CONFIG = 0x44;	// 'D' 光源配置模块
        private const int HEADER_USB_MODE = 0x55;	// 'U' USB模式模块

        // 参数类型标识字节
        private const int PARAM_SWITCH = 0x41;       // 'A' 开关参数
        /// <summary>
        /// Within one module, the switch and brightness templates carry the same fixed fourth byte,
        /// and it is copied ahead of the appended values.
        /// </summary>
        private const int PARAM_BRIGHTNESS = 0x4C;   // 'L' 亮度参数

        // 回调访问锁
        private readonly object _lockCallback = new object();

        // 命令模板集合
        private static readonly Dictionary<MCUCommandType, byte[]> CommandHeaders = new Dictionary<MCUCommandType, byte[]>
        {
            // 读取漫射光状态 - 'w' 'R'
            { MCUCommandType.GetDiffuseLightStatus, new byte[] { HEADER_DIFFUSE_LIGHT, COMMAND_READ } },
            
            // 写入漫射光开关 - 'w' 'W' 'A'
            { MCUCommandType.SetDiffuseLightSwitch, new byte[] { HEADER_DIFFUSE_LIGHT, COMMAND_WRITE, PARAM_SWITCH, 0x04 } },
            
            // 写入漫射光亮度 - 'w' 'W' 'L'
            { MCUCommandType.SetDiffuseLightBrightness, new byte[] { HEADER_DIFFUSE_LIGHT, COMMAND_WRITE, PARAM_BRIGHTNESS, 0x04 } },
            
            // 读取近共轴光状态 - 0x84 'R'
            { MCUCommandType.GetNearCoaxialLightStatus, new byte[] { HEADER_NEAR_COAXIAL_LIGHT, COMMAND_READ } },
            
            // 写入近共轴光开关 - 0x84 'W' 'A'
            { MCUCommandType.SetNearCoaxialLightSwitch, new byte[] { HEADER_NEAR_COAXIAL_LIGHT, COMMAND_WRITE, PARAM_SWITCH, 0x01 } },
            
            // 写入近共轴光亮度 - 0x84 'W' 'L'
            { MCUCommandType.SetNearCoaxialLightBrightness, new byte[] { HEADER_NEAR_COAXIAL_LIGHT, COMMAND_WRITE, PARAM_BRIGHTNESS, 0x01 } },

            // 读取光源配置 - 'D' 'R' 'F'
            { MCUCommandType.GetLightingConfig, new byte[] { HEADER_LIGHTING_CONFIG,COMMAND_READ, 0x46 } },

            // 设置光源配置 - 'D' 'W'
            { MCUCommandType.SetLightingConfig, new byte[] { HEADER_LIGHTING_CONFIG,COMMAND_WRITE } },

            // 漫射光响应头
            { MCUCommandType.DiffuseLightResponse, new byte[] { HEADER_DIFFUSE_LIGHT, COMMAND_RESPOND } },

            // 近共轴光响应头
            { MCUCommandType.NearCoaxialLightResponse, new byte[] { HEADER_NEAR_COAXIAL_LIGHT, COMMAND_RESPOND } },

            // 光源配置响应头
            { MCUCommandType.LightingConfigResponse, new byte[] { HEADER_LIGHTING_CONFIG, COMMAND_RESPOND } },

            // 获取USB模式
            { MCUCommandType.GetUSBMode, new byte[] { HEADER_USB_MODE, COMMAND_READ } },

            // 设置USB模式
            { MCUCommandType.SetUSBMode, new byte[] { HEADER_USB_MODE,COMMAND_WRITE } },

            // USB模式响应 - 'U' 'S'
            { MCUCommandType.USBModeResponse, new byte[] { HEADER_USB_MODE, COMMAND_RESPOND } },

            // reboot命令 - "REBOOT"
            { MCUCommandType.Reboot, new byte[] { 0x52, 0x45, 0x42, 0x4F, 0x4F, 0x54 } }
        };

        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="camera">相机对象，使用其串口通信</param>
        public MCUController(oUvc camera)
        {
            _camera = camera ?? throw new ArgumentNullException(nameof(camera));
            // The port reference is read here once, and every later send and read uses this same
            // instance.
            _serialPort = camera.comport;
        }

        /// <summary>
        /// 获取漫射光状态
        /// </summary>
        public async Task<DiffuseLight> GetDiffuseLightStatus()
        {
            // The template goes out unchanged. A timeout, a failed send or a reply whose header is
            // not 'w' 'S' all end as null.
            var command = CommandHeaders[MCUCommandType.GetDiffuseLightStatus];
            var bypass = BypassModel.GetSendPack(command);

            return await ReadAsync<DiffuseLight>(bypass.ToByteArray(), ParseDiffuseLightResponse);
        }

        /// <summary>
        /// 获取近共轴光状态
        /// </summary>
        public async Task<NearCoaxialLignt> GetNearCoaxialLigntStatus()
        {
            // Same path as the diffuse query. A reply whose header does not match the near-coaxial
            // response header yields null.
            var command = CommandHeaders[MCUCommandType.GetNearCoaxialLightStatus];
            var bypass = BypassModel.GetSendPack(command);

            return await ReadAsync<NearCoaxialLignt>(bypass.ToByteArray(), ParseNearCoaxialLigntResponse);
        }

        /// <summary>
        /// 获取光源配置
        /// </summary>
        public async Task<LightingConfig> GetLightingConfig()
        {
            // The reply must carry the 'D' 'S' header and at least ten bytes, or the result is
            // null.
            var command = CommandHeaders[MCUCommandType.GetLightingConfig];
            var bypass = BypassModel.GetSendPack(command);

            return await ReadAsync<LightingConfig>(bypass.ToByteArray(), ParseLightingConfigResponse);
        }

        #region 写入命令

        /// <summary>
        /// 设置光源配置
        /// </summary>
        /// <param name="configID">配置ID</param>
        public void SetLightingConfig(int configID)
        {
            var baseCommand = CommandHeaders[MCUCommandType.SetLightingConfig];
            // The array is one byte longer than the template, so the config ID lands directly
            // after the template bytes.
            var param = new byte[baseCommand.Length + 1];
            Array.Copy(baseCommand, param, baseCommand.Length);
            // Only the low eight bits are sent, so a configID of 300 goes out as 44.
            param[baseCommand.Length] = (byte)configID;
            var bypass = BypassModel.GetSendPack(param);
            SendCommand(bypass.ToByteArray());
        }

        /// <summary>
        /// 设置漫射光开关  
        /// </summary>  
        /// <param name="left">左侧开关状态</param>  
        /// <param name="top">顶部开关状态</param>   
        /// <param name="right">右侧开关状态</param>   
        /// <param name="bottom">底部开关状态</param>
        public void SetDiffuseLightSwitch(bool left, bool top, bool right, bool bottom)
        {
            var baseCommand = CommandHeaders[MCUCommandType.SetDiffuseLightSwitch];
            // Four value bytes follow the template in the order left, top, right, bottom, each 1
            // or 0. For example, left and bottom on gives 01 00 00 01 after the four template
            // bytes.
            var param = new byte[baseCommand.Length + 4];
            Array.Copy(baseCommand, param, baseCommand.Length);
            param[baseCommand.Length] = (byte)(left ? 0x01 : 0x00);
            param[baseCommand.Length + 1] = (byte)(top ? 0x01 : 0x00);
            param[baseCommand.Length + 2] = (byte)(right ? 0x01 : 0x00);
            param[baseCommand.Length + 3] = (byte)(bottom ? 0x01 : 0x00);
            // No callback is passed, so the result of SendCommand is ignored and nothing waits for
            // a reply.
            var bypass = BypassModel.GetSendPack(param);
            SendCommand(bypass.ToByteArray());
        }

        /// <summary>
        /// 设置近共轴光开关  
        /// </summary>
        public void SetNearCoaxialLightSwitch(bool switchOn)
        {
            var baseCommand = CommandHeaders[MCUCommandType.SetNearCoaxialLightSwitch];
            var param = new byte[baseCommand.Length + 1];
            Array.Copy(baseCommand, param, baseCommand.Length);
            // One byte is appended, 1 for on and 0 for off.
            param[baseCommand.Length] = (byte)(switchOn ? 0x01 : 0x00);
            var bypass = BypassModel.GetSendPack(param);
            SendCommand(bypass.ToByteArray());
        }

        /// <summary>
        /// 设置漫射光亮度  
        /// </summary>  
        /// <param name="brightness">漫射光亮度</param>  
        public void SetDiffuseLightBrightness(int brightness)
        {
            var baseCommand = CommandHeaders[MCUCommandType.SetDiffuseLightBrightness];
            var param = new byte[baseCommand.Length + 1];
            Array.Copy(baseCommand, param, baseCommand.Length);
            // The cast keeps the low eight bits, so 255 sends 0xFF and 256 sends 0x00.
            param[baseCommand.Length] = (byte)brightness;
            var bypass = BypassModel.GetSendPack(param);
            SendCommand(bypass.ToByteArray());
        }

        /// <summary>
        /// 设置近共轴光亮度
        /// </summary>
        /// <param name="brightness">亮度</param>
        public void SetNearCoaxialLightBrightness(int brightness)
        {
            var baseCommand = CommandHeaders[MCUCommandType.SetNearCoaxialLightBrightness];
            var param = new byte[baseCommand.Length + 1];
            Array.Copy(baseCommand, param, baseCommand.Length);
            // Same truncation as the diffuse brightness: only the low byte of the int is sent.
            param[baseCommand.Length] = (byte)brightness;
            var bypass = BypassModel.GetSendPack(param);
            SendCommand(bypass.ToByteArray());
        }

        #endregion

        /// <summary>
        /// 获取USB模式
        /// </summary>
        public async Task<USBMode> GetUSBMode()
        {
            var command = CommandHeaders[MCUCommandType.GetUSBMode];
            var bypass = BypassModel.GetSendPack(command);

            // On a timeout or failed send the result is default(USBMode), the enum's zero value. A
            // reply with the wrong header is mapped to External by the parser instead.
            return await ReadAsync(bypass.ToByteArray(), ParseUSBModeResponse);
        }

        /// <summary>
        /// 设置USB模式
        /// </summary>
        /// <param name="mode">USB模式</param>
        public void SetUSBMode(USBMode mode)
        {
            var baseCommand = CommandHeaders[MCUCommandType.SetUSBMode];
            var param = new byte[baseCommand.Length + 1];
            Array.Copy(baseCommand, param, baseCommand.Length);
            // The enum's underlying value, truncated to one byte, is appended after 'U' 'W'.
            param[baseCommand.Length] = (byte)mode;
            var bypass = BypassModel.GetSendPack(param);
            SendCommand(bypass.ToByteArray()); // 发送设置命令
        }

        /// <summary>
        /// 重启MCU
        /// </summary>
        public void RebootMCU()
        {
            var command = CommandHeaders[MCUCommandType.Reboot];
            // The reboot template is wrapped as is, with no appended bytes and no reply awaited.
            var bypass = BypassModel.GetSendPack(command);
            SendCommand(bypass.ToByteArray()); // 发送重启命令
        }

        /// <summary>
        /// 发送命令
        /// </summary>
        private bool SendCommand(byte[] command, Action<byte[]> callback = null)
        {
            // A missing or closed port fails before any callback is registered, so no timer is
            // started in that case.
            if (_serialPort == null || !_serialPort.IsOpen)
            {
                return false; // 串口未打开，返回失败
            }

            try
            {
                Action<byte[]> previousCallback = null;
                // The swap happens under the same lock that OnDataReceived and OnTimeout use, so
                // at most one callback is current.
                lock (_lockCallback)
                {
                    // 如果存在回调函数，启动超时处理
                    if (callback != null)
                    {
                        previousCallback = _currentCallback;
                        _currentCallback = callback;

                        // Removing before adding keeps the handler attached just once; removing a
                        // handler that is not attached does nothing.
                        _serialPort.DataReceived -= OnDataReceived;
                        _serialPort.DataReceived += OnDataReceived;

                        _timeoutTimer?.Dispose();
                        // 创建超时定时器，1秒后触发超时处理
                        _timeoutTimer = new Timer(OnTimeout, callback, 1000, Timeout.Infinite);
                    }
                }

                // A query still waiting when a newer one starts is completed with no data.
                previousCallback?.Invoke(null);

                // 清空串口接收缓冲区，确保读取命令时不受残留数据影响
                if (_serialPort.BytesToRead > 0)
                {
                    // Buffered bytes are discarded before every send, including sends that do not
                    // wait for a reply.
                    _serialPort.ReadExisting(); // 读取并丢弃所有缓冲区中的数据
                }

                // If this write throws after a callback was registered, the method returns false,
                // but the timer stays armed and later completes that callback with null.
                _serialPort.Write(command, 0, command.Length); // 发送命令
                return true; // 发送成功
            }
            catch (Exception)
            {
                return false; // 发送失败
            }
        }

        /// <summary>
        /// 数据接收事件处理
        /// </summary>
        private void OnDataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                // Only the bytes available when the event fires are read. Each chunk is handled on
                // its own, with nothing kept between events.
                if (_serialPort.BytesToRead > 0)
                {
                    byte[] buffer = new byte[_serialPort.BytesToRead];
                    int bytesRead = _serialPort.Read(buffer, 0, buffer.Length);

                    if (bytesRead > 0)
                    {
                        // 只处理实际读取到的数据
                        byte[] receivedData = new byte[bytesRead];
                        Array.Copy(buffer, receivedData, bytesRead);

                        // The decoded text is used only for the test below; the parsed data comes
                        // from the raw bytes.
                        string receivedString = Encoding.UTF8.GetString(receivedData);

                        // A chunk ending in "OK!" and a newline is dropped, and the pending query
                        // keeps waiting.
                        if (receivedString.EndsWith("OK!\n"))
                            return;

                        // Only non-empty unwrapped data completes the query. Empty data leaves it
                        // pending until the timer fires.
                        BypassModel model = BypassModel.GetReceivePack(receivedData);

                        if (model.Data != null && model.Data.Length > 0)
                        {
                            // 获取并清除当前回调
                            Action<byte[]> callbackToInvoke = null;
                            lock (_lockCallback)
                            {
                                callbackToInvoke = _currentCallback;
                                _currentCallback = null;
                                // The handler detaches itself, so chunks that arrive before the
                                // next query subscribes again are not read here.
                                _serialPort.DataReceived -= OnDataReceived;
                                _timeoutTimer?.Dispose();
                                _timeoutTimer = null;
                            }

                            // 在锁外调用回调，避免死锁
                            callbackToInvoke?.Invoke(model.Data);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // On a read error the pending callback is taken and called with null, so the
                // awaiting task completes with default(T).
                Action<byte[]> failedCallback = null;
                lock (_lockCallback)
                {
                    // 清除回调，表示接收失败
                    failedCallback = _currentCallback;
                    _currentCallback = null;
                    _serialPort.DataReceived -= OnDataReceived;
                    _timeoutTimer?.Dispose();
                    _timeoutTimer = null;
                }

                failedCallback?.Invoke(null);
            }
        }

        /// <summary>
        /// 超时处理
        /// </summary>
        private void OnTimeout(object state)
        {
            // The timer's callback is taken under the lock and then called with null, which
            // completes the waiting task with default(T).
            Action<byte[]> callback = state as Action<byte[]>;

            lock (_lockCallback)
            {
                // The check skips cleanup when a reply, an error or a newer query already took
                // the callback.
                if (callback == null || _currentCallback != callback)
                    return;

                // Cleared here so a late reply finds no callback and the next query starts from an
                // empty slot.
                _currentCallback = null;
                _serialPort.DataReceived -= OnDataReceived;
                _timeoutTimer?.Dispose();
                _timeoutTimer = null;
            }

            callback(null);
        }

        /// <summary>
        /// 通用异步读取方法
        /// </summary>
        /// <typeparam name="T">返回类型</typeparam>
        /// <param name="command">命令</param>
        /// <param name="deserializeFunc">反序列化函数</param>
        /// <returns>查询结果，超时返回default(T)</returns>
        public async Task<T> ReadAsync<T>(byte[] command, Func<byte[], T> deserializeFunc)
        {
            // A missing port throws, but a closed port only returns default(T) through
            // SendCommand's false.
            if (_serialPort == null)
                throw new InvalidOperationException("USB device is not connected.");

            // The task is completed by whichever of reply, error, timeout or newer query comes
            // first. Because TrySetResult is used, any later completion is ignored.
            var tcs = new TaskCompletionSource<T>();

            // This passes the local function below, not the class's serial event handler of the
            // same name.
            if (!SendCommand(command, OnDataReceived))
                return default(T);
            // Without RunContinuationsAsynchronously, the code after this await can resume on the
            // serial event thread or the timer thread.
            return await tcs.Task;

            // 内部数据接收回调
            void OnDataReceived(byte[] data)
            {
                try
                {
                    // Null stands for timeout, read error or a newer query replacing this one.
                    if (data == null || data.Length == 0)
                        tcs.TrySetResult(default(T));
                    else
                    {
                        var result = deserializeFunc(data);
                        tcs.TrySetResult(result);
                    }
                }
                catch (Exception)
                {
                    // An exception from the parser becomes default(T) rather than a faulted task.
                    tcs.TrySetResult(default(T));
                }
            }
        }

        /// <summary>
        /// 解析漫射光状态响应
        /// </summary>
        private DiffuseLight ParseDiffuseLightResponse(byte[] data)
        {
            DiffuseLight status = null;

            var header = CommandHeaders[MCUCommandType.DiffuseLightResponse];
            // At least eight bytes are required. Byte 2 is not read, bytes 3 to 6 are the four
            // switches in the same order the setter sends them, and byte 7 is the brightness.
            if (data != null && data.Length >= 8 &&
                data[0] == header[0] &&
                data[1] == header[1])
            {
                status = new DiffuseLight
                {
                    LeftSwitch = data[3] == 0x01,
                    TopSwitch = data[4] == 0x01,
                    RightSwitch = data[5] == 0x01,
                    BottomSwitch = data[6] == 0x01,
                    Brightness = data[7]
                };
            }

            return status;
        }

        /// <summary>
        /// 解析近共轴光状态响应
        /// </summary>
        private NearCoaxialLignt ParseNearCoaxialLigntResponse(byte[] data)
        {
            NearCoaxialLignt status = null;

            var header = CommandHeaders[MCUCommandType.NearCoaxialLightResponse];
            // Length greater than 7 is the same eight-byte minimum as the diffuse parser. Only
            // byte 3 and byte 7 are read, and bytes 2 and 4 to 6 are ignored.
            if (data != null && data.Length > 7 &&
                data[0] == header[0] &&
                data[1] == header[1])
            {
                status = new NearCoaxialLignt
                {
                    Switch = data[3] == 0x01,
                    Brightness = data[7]
                };
            }

            return status;
        }

        /// <summary>
        /// 解析光源配置响应
        /// </summary>
        private LightingConfig ParseLightingConfigResponse(byte[] data)
        {
            LightingConfig status = null;

            var header = CommandHeaders[MCUCommandType.LightingConfigResponse];
            // Ten bytes are needed, and bytes 2 to 9 map in order onto the eight config fields.
            if (data != null && data.Length > 9 &&
                data[0] == header[0] && data[1] == header[1])
            {
                status = new LightingConfig
                {
                    DefaultConfigID = data[2],
                    ConfigCount = data[3],
                    ID = data[4],
                    MinBrightness = data[5],
                    MaxBrightness = data[6],
                    DefaultBrightness = data[7],
                    DiffuseLightDefaultSwitch = data[8] == 0x01,
                    NearCoaxialLightDefaultSwitch = data[9] == 0x01,
                };
            }

            return status;
        }

        /// <summary>
        /// 解析USB模式响应
        /// </summary>
        private USBMode ParseUSBModeResponse(byte[] data)
        {
            // External is the fallback when the data is too short or the header does not match.
            USBMode status = USBMode.External;

            var header = CommandHeaders[MCUCommandType.USBModeResponse];
            if (data != null && data.Length > 2 &&
                data[0] == header[0] && data[1] == header[1])
            {
                // The byte is cast without a range check, so a value with no named member still
                // becomes a USBMode.
                status = (USBMode)data[2];
            }

            return status;
        }
    }
}
