/*
 * Drives a pair of motors over a MotorService link by packing command frames into byte arrays,
 * queuing them, and letting one background loop send them while it also polls for status. The
 * constructor builds a read-only map of frame heads for each command, subscribes the reply
 * handler, connects, and starts that loop on a task. Public command methods pack a frame with the
 * current speed byte and target-motor byte and enqueue it. Replies come back through
 * ParseCommandCalled, which unwraps the packet, recognizes either a version string or a status
 * frame, updates the shared MotorStatusInfos and raises the update events. Dispose empties the
 * queue, sets the flag that ends the loop, and detaches from the service.
 */
#pragma warning disable 414

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using System.Text;
using System.Diagnostics;

namespace oEdof.Helper
{
    /// <summary>
    /// Owns the MotorService and the send queue. The sending loop runs until exitMark is set, which
    /// only the disposing path does, so instances should be disposed.
    /// </summary>
    public class StereoEdofMotor : IDisposable
    {
        /// <summary>
        /// Keys into MoveStepValues. MoveStepLevelCount has no entry, so GetMoveStepValue falls
        /// back to level 0 for it.
        /// </summary>
        public enum MoveStepLevel
        {
            MoveStepLevel_0 = 0,
            MoveStepLevel_1,
            MoveStepLevel_2,
            MoveStepLevel_3,
            MoveStepLevel_4,
            MoveStepLevel_5,
            MoveStepLevelCount
        }

        /// <summary>
        /// The four-argument PackCommand writes this choice into byte 2 of every non-read frame:
        /// All becomes 0xC0, Left 0xA0 and Right 0xB0.
        /// </summary>
        public enum SelectedMotorEnum
        {
            SelectedAll = 0,
            SelectedLeft,
            SelectedRight
        }

        /// <summary>
        /// Values match the error byte at index 8 of a status reply, as mapped by
        /// ByteToMotorErrCode.
        /// </summary>
        public enum MotorErrCode
        {
            NoErr = 0,
            StepOutOfRange_L = 1,
            StepOutOfRange_R = 2,
            StepOutOfRange_LR = 3,
        };

        public enum MotorRunStatus
        {
            IsRunning = 0,
            IsStopped
        };

        /// <summary>
        /// Declaration order matters. Values up to ReadMotorStatus are treated as reads that carry
        /// no motor byte, and GetHeadCommand gives a four-byte head to every value from StopMoving
        /// up to CommandTypeNumber. The constructor loops over 0 to CommandTypeNumber-1, so every
        /// real command gets a map entry.
        /// </summary>
        private enum CommandType
        {
            ReadVersion = 0,
            ReadMotorOriginPos,
            ReadMotorCurrentPos,
            ReadMotorStatus,
            StopMoving,
            ResetToOriginPos,
            DownMoveByStep,
            DownMoveByStill,
            UpMoveByStep,
            UpMoveByStill,
            MoveToTargetPos,
            MoveToTargetPosBeforeReset,
            SaveOriginPos,
            MoveToOriginPosBeforeReset,
            CommandTypeNumber
        };

        /// <summary>
        /// Only one instance exists per motor object. The parser mutates it in place and passes
        /// that same reference to ActionStatusInfoUpdate and GetCurMtorStatusInfos, so holders see
        /// later changes.
        /// </summary>
        public class MotorStatusInfos
        {
            public int motorCurrentPos;
            public int motorOriginPos;
            public MotorRunStatus motorRunStatus = MotorRunStatus.IsStopped;
            public MotorErrCode motorErrCode;

            /// <summary>
            /// Any byte other than 1, 2 or 3, including unknown codes, maps to NoErr.
            /// </summary>
            public static MotorErrCode ByteToMotorErrCode(byte byteData)
            {
                switch (byteData)
                {
                    case 1:
                        return MotorErrCode.StepOutOfRange_L;
                    case 2:
                        return MotorErrCode.StepOutOfRange_R;
                    case 3:
                        return MotorErrCode.StepOutOfRange_LR;
                    default:
                        break;
                }

                return MotorErrCode.NoErr;
            }

            /// <summary>
            /// Only the value 1 counts as running; every other byte reads as stopped.
            /// </summary>
            public static MotorRunStatus ByteToRunStatus(byte byteData)
            {
                switch (byteData)
                {
                    case 1:
                        return MotorRunStatus.IsRunning;
                    default:
                        break;
                }

                return MotorRunStatus.IsStopped;
            }
        };

        /// <summary>
        /// GetSpeedLevel(ShowSpeedLevel) turns these three user-facing levels into SpeedLevel 0, 3
        /// and 6.
        /// </summary>
        public enum ShowSpeedLevel
        {
            ShowSpeedLevel_0 = 0,
            ShowSpeedLevel_1 = 1,
            ShowSpeedLevel_2 = 2,

            ShowSpeedLevelCount
        }

        /// <summary>
        /// PackCommand turns a level into a speed byte of 5 + SpeedStepValue * level. With the
        /// default of 14, level 3 gives 47, and level 6 would give 89 but is replaced with 90.
        /// </summary>
        public enum SpeedLevel
        {
            SpeedLevel_0 = 0,  //Reset or find in 1s
            SpeedLevel_1 = 1,
            SpeedLevel_2 = 2,
            SpeedLevel_3 = 3,
            SpeedLevel_4 = 4,
            SpeedLevel_5 = 5,
            SpeedLevel_6 = 6,
            SpeedLevelCount
        }

        public enum StepRangeType
        {
            StepRange_Full = 0,
            StepRange_One_Third = 1,
            StepRange_Two_Third = 2,
            StepRangeTypeNumber
        };

        /// <summary>
        /// The heartbeat keeps polling with the version frame until this is non-empty and an
        /// ActionVersionvUpdate handler is attached; only then does it switch to status reads.
        /// </summary>
        public string MCUVersion { get; set; } = string.Empty;

        /// <summary>
        /// LoadLocalConfig runs first, so the speed level is already SpeedLevel_6 before anything
        /// is packed. The head map is filled before the service exists, because PackCommand and the
        /// parsers read it. The reply handler is subscribed before Connect, so replies that arrive
        /// early are not lost.
        /// </summary>
        public StereoEdofMotor(IMotorClient client)
        {
            LoadLocalConfig();

            Dictionary<CommandType, byte[]> dicts = new Dictionary<CommandType, byte[]>();
            for (int i = 0; i < (int)CommandType.CommandTypeNumber; i++)
            {
                CommandType cmdType = (CommandType)i;
                dicts[cmdType] = GetHeadCommand(cmdType);
            }
            headCommandMap = new ReadOnlyDictionary<CommandType, byte[]>(dicts);

            motorService = new MotorService(client);
            motorService.ActionParseCommand += ParseCommandCalled;
            motorService.Connect();

            // The loop polls every 300 ms. The task is not kept; it ends only when exitMark
            // becomes true.
            Task.Factory.StartNew(() => { HeartBeatAskStatus(300); });
        }
        public bool IsConnected()
        {
            // motorService is set to null by Dispose, so a disposed instance reports not
            // connected.
            if (motorService == null)
            {
                return false;
            }
            return motorService.IsConnected();
        }

        /// <summary>
        /// Example: MoveStepLevel_2 gives 3*128 = 384. A level with no entry, such as
        /// MoveStepLevelCount, gives the level 0 value of 128.
        /// </summary>
        public int GetMoveStepValue(MoveStepLevel moveStepLevel)
        {
            int result;
            if (!this.MoveStepValues.TryGetValue(moveStepLevel, out result))
            {
                return this.MoveStepValues[MoveStepLevel.MoveStepLevel_0];
            }
            return result;
        }
        /// <summary>
        /// Picks a position limit from the fixed range 0..46720 given by GetPositionRange. With
        /// reverse set, it picks the upper limit of the band; without it, the mirrored lower one.
        /// An unknown range type returns 0.
        /// </summary>
        public static ushort GetMaxTopPosForMove(StepRangeType stepRangeType, bool reverse)
        {
            ushort result = 0;
            ushort maxPos = 0, minPos = 0;
            GetPositionRange(ref minPos, ref maxPos);

            switch (stepRangeType)
            {
                case StepRangeType.StepRange_Full:
                    result = reverse ? maxPos : minPos;
                    break;
                case StepRangeType.StepRange_One_Third:
                    // Integer division example: 46720/3 = 15573 and 46720*2/3 = 31146. The product
                    // is computed as int, so 93440 does not overflow before the division.
                    result = reverse ? (ushort)(maxPos / 3) : (ushort)(maxPos * 2 / 3);
                    break;
                case StepRangeType.StepRange_Two_Third:
                    result = reverse ? (ushort)(maxPos * 2 / 3) : (ushort)(maxPos / 3);
                    break;

                default:
                    break;
            }

            return result;
        }

        /// <summary>
        /// These events are raised from the reply parser, on whatever thread MotorService uses to
        /// deliver replies, not on the caller's thread.
        /// </summary>
        public event Action<string> ActionVersionvUpdate;
        public event Action<MotorStatusInfos> ActionStatusInfoUpdate;
        public event Action<UInt16> ActionMotorOriginPosUpdate;
        public event Action<UInt16> ActionMotorCurrentPosUpdate;
        public event Action<MotorErrCode> ActionMotorErrCodeUpdate;
        public bool Reversed { get; set; }

        //Low priority command, just can driver motor status flow setp by step
        public void SetCanHeartBeatRead(bool mark)
        {
            // When false, the loop still sends frames that are already queued but adds no polling
            // frames of its own.
            canHeartBeatReadMotorStatus = mark;
        }
        public void SetSpeedLevel(SpeedLevel speedLevel)
        {
            // Affects only frames packed after this call; frames already in the queue keep the
            // speed byte they were built with.
            selectedSpeedLevel = speedLevel;
        }
        public SpeedLevel GetSpeedLevel()
        {
            return selectedSpeedLevel;
        }
        /// <summary>
        /// Any unlisted value falls back to SpeedLevel_0.
        /// </summary>
        public static SpeedLevel GetSpeedLevel(ShowSpeedLevel showSpeedLevel)
        {
            switch (showSpeedLevel)
            {
                case ShowSpeedLevel.ShowSpeedLevel_0:
                    return SpeedLevel.SpeedLevel_0;
                case ShowSpeedLevel.ShowSpeedLevel_1:
                    return SpeedLevel.SpeedLevel_3;
                case ShowSpeedLevel.ShowSpeedLevel_2:
                    return SpeedLevel.SpeedLevel_6;
                default:
                    return SpeedLevel.SpeedLevel_0;
            }
        }
        public static void GetPositionRange(ref UInt16 minPos, ref UInt16 maxPos)
        {
            minPos = 0;
            maxPos = 46720;
        }
        public static int GetMinStep()
        {
            return 90;
        }
        /// <summary>
        /// Returns the live shared instance, not a snapshot, so its fields change as replies
        /// arrive.
        /// </summary>
        public MotorStatusInfos GetCurMtorStatusInfos()
        {
            return motorStatusInfos;
        }
        public void WaitForEmptySendQueue()
        {
            // Busy-waits in 1 ms steps. The queue is empty as soon as the loop has dequeued the
            // last frame, which can be before SendCommand for that frame returns, and heartbeat
            // frames enqueued meanwhile extend the wait.
            while (sendDatasQueue.Count > 0)
            {
                Thread.Sleep(1);
            }
        }

        public void ReadVersion()
        {
            byte[] datas = null;
            // Uses the three-argument overload, so the frame is the single-byte head from the map
            // with no motor byte.
            PackCommand(ref datas, CommandType.ReadVersion, 0);
            sendDatasQueue.Enqueue(datas);
        }

        public void ReadOriginPos()
        {
            byte[] datas = null;
            // Read frames skip the motor byte, so SelectedLeft has no effect here, and this frame
            // is the same two-byte head that ReadCurrentPos and ReadMotorStatus send.
            PackCommand(ref datas, SelectedMotorEnum.SelectedLeft, CommandType.ReadMotorOriginPos, 0);
            sendDatasQueue.Enqueue(datas);
        }
        public void ReadCurrentPos()
        {
            byte[] datas = null;
            PackCommand(ref datas, SelectedMotorEnum.SelectedLeft, CommandType.ReadMotorCurrentPos, 0);
            sendDatasQueue.Enqueue(datas);
        }
        public void ReadMotorStatus()
        {
            byte[] datas = null;
            PackCommand(ref datas, SelectedMotorEnum.SelectedLeft, CommandType.ReadMotorStatus, 0);
            sendDatasQueue.Enqueue(datas);
        }
        public void ResetToOriginPos(SelectedMotorEnum selectedMotorEnum)
        {
            byte[] datas = null;
            // PackCommand forces the speed byte to 0 for a reset and sends zero step bytes.
            PackCommand(ref datas, selectedMotorEnum, CommandType.ResetToOriginPos, 0);
            sendDatasQueue.Enqueue(datas);
        }
        public void MoveByStep(SelectedMotorEnum selectedMotorEnum, bool isUp, UInt16 step)
        {
            byte[] datas = null;
            // The step goes out big-endian in the last two bytes. Example: step 384 is packed as
            // 0x01, 0x80 after the speed byte.
            PackCommand(ref datas, selectedMotorEnum, isUp ? CommandType.UpMoveByStep : CommandType.DownMoveByStep, step);
            sendDatasQueue.Enqueue(datas);
        }
        public void SaveOriginPos_L(UInt16 pos)
        {
            byte[] datas = null;
            // SaveOriginPos frames carry speed byte 0 and the position big-endian in the last two
            // bytes.
            PackCommand(ref datas, SelectedMotorEnum.SelectedLeft, CommandType.SaveOriginPos, pos);
            sendDatasQueue.Enqueue(datas);
        }
        public void SaveOriginPos_R(UInt16 pos)
        {
            byte[] datas = null;
            PackCommand(ref datas, SelectedMotorEnum.SelectedRight, CommandType.SaveOriginPos, pos);
            sendDatasQueue.Enqueue(datas);
        }
        public void MoveToOriginFromCurrentPos(SelectedMotorEnum selectedMotorEnum)
        {
            byte[] datas = null;
            // Uses the origin last parsed from a reply. It stays 0 until a status reply of 13 or
            // more bytes has arrived.
            PackCommand(ref datas, selectedMotorEnum, CommandType.MoveToTargetPos, (UInt16)motorStatusInfos.motorOriginPos);
            sendDatasQueue.Enqueue(datas);
        }
        public void MoveToTargetPos(bool beforeReset, UInt16 targetPos)
        {
            byte[] datas = null;
            var commandType = beforeReset ? CommandType.MoveToTargetPosBeforeReset : CommandType.MoveToTargetPos;

            // This overload always targets the left motor.
            PackCommand(ref datas, SelectedMotorEnum.SelectedLeft, commandType, targetPos);
            sendDatasQueue.Enqueue(datas);
        }
        public void MoveToTargetPos(bool isLeft, bool beforeReset, UInt16 targetPos)
        {
            byte[] datas = null;
            var commandType = beforeReset ? CommandType.MoveToTargetPosBeforeReset : CommandType.MoveToTargetPos;
            var selectedMotorEnum = isLeft ? SelectedMotorEnum.SelectedLeft : SelectedMotorEnum.SelectedRight;

            PackCommand(ref datas, selectedMotorEnum, commandType, targetPos);
            sendDatasQueue.Enqueue(datas);
        }
        public void ForceStopMoving(SelectedMotorEnum selectedMotorEnum)
        {
            // The queue is emptied first so the stop frame is not stuck behind pending moves. Stop
            // frames carry speed byte 0 and zero steps.
            ClearSendQueue();

            byte[] datas = null;
            PackCommand(ref datas, selectedMotorEnum, CommandType.StopMoving, 0);
            sendDatasQueue.Enqueue(datas);
        }
        public void ClearSendQueue()
        {
            // Replaces the queue object instead of draining it. The send loop reads the field on
            // every pass, so later dequeues come from the new queue.
            sendDatasQueue = new ConcurrentQueue<byte[]>();
        }

        private void HeartBeatAskStatus(int sleepMs)
        {
            // sendCmd starts as the version frame and becomes the status-read frame once version
            // polling is done. It is reused for every poll, so each enqueue adds the same array
            // reference.
            byte[] sendCmd = null;
            PackCommand(ref sendCmd, SelectedMotorEnum.SelectedLeft, CommandType.ReadVersion, 0);
            Stopwatch watch = new Stopwatch();
            watch.Start();
            var isVerResSame = false;
            while (!exitMark)
            {
                // Polls only while at most one frame is pending, so status reads do not pile up
                // behind user commands.
                if (canHeartBeatReadMotorStatus && sendDatasQueue.Count <= 1)
                {
                    if (watch.ElapsedMilliseconds >= sleepMs)
                    {
                        watch.Restart();
                        // Version polling continues until a version handler exists and MCUVersion
                        // is non-empty; from then on, each poll asks for status.
                        if (this.ActionVersionvUpdate != null && !string.IsNullOrEmpty(this.MCUVersion))
                        {
                            PackCommand(ref sendCmd, SelectedMotorEnum.SelectedLeft, CommandType.ReadMotorStatus, 0);
                        }
                        sendDatasQueue.Enqueue(sendCmd);
                    }
                }

                byte[] datas;
                // Each pass sends at most one frame and then sleeps, so a burst of commands drains
                // one frame per pass.
                if (sendDatasQueue.TryDequeue(out datas))
                {
                    if (datas.SequenceEqual(sendCmd))
                    {
                        isVerResSame = true;
                    }
                    else
                    {
                        isVerResSame = false;
                    }
                    // The send runs on this loop's thread, so a slow send delays every later
                    // frame, including a stop.
                    motorService.SendCommand(datas);
                }

                Thread.Sleep(1);
            }
            watch.Stop();
        }

        /// <summary>
        /// ReadVersion gets the one-byte head 0x43, and the three read commands share the same
        /// two-byte head. Writing commands get 0x4D, 0x57, a placeholder 0x00 that later becomes
        /// the motor byte, and a flag from 0x00 to 0x09. Anything outside these cases returns null.
        /// </summary>
        private byte[] GetHeadCommand(CommandType cmdType)
        {
            byte[] headCommand = null;

            byte Header1 = 0x4D, Header2 = 0x52;
            byte Header3 = 0x4D, Header4 = 0x57;

            byte Flag = 0;
            byte[] readVersionCmd = new byte[] { 0x43 };
            switch (cmdType)
            {
                case CommandType.ReadVersion:
                    return readVersionCmd;
                case CommandType.ReadMotorOriginPos:
                case CommandType.ReadMotorCurrentPos:
                case CommandType.ReadMotorStatus:
                    return new byte[] { Header1, Header2 };
                case CommandType.StopMoving:
                    Flag = 0x00;
                    break;
                case CommandType.ResetToOriginPos:
                    Flag = 0x01;
                    break;
                case CommandType.DownMoveByStep:
                    Flag = 0x02;
                    break;
                case CommandType.DownMoveByStill:
                    Flag = 0x03;
                    break;
                case CommandType.UpMoveByStep:
                    Flag = 0x04;
                    break;
                case CommandType.UpMoveByStill:
                    Flag = 0x05;
                    break;
                case CommandType.MoveToTargetPos:
                    Flag = 0x06;
                    break;
                case CommandType.MoveToTargetPosBeforeReset:
                    Flag = 0x07;
                    break;
                case CommandType.SaveOriginPos:
                    Flag = 0x08;
                    break;
                case CommandType.MoveToOriginPosBeforeReset:
                    Flag = 0x09;
                    break;
                default:
                    break;
            }
            // Relies on enum order: StopMoving through MoveToOriginPosBeforeReset are the values
            // that receive a flag.
            if (cmdType >= CommandType.StopMoving && cmdType < CommandType.CommandTypeNumber)
            {
                headCommand = new byte[] { Header3, Header4, 0x00, Flag };
            }
            return headCommand;
        }

        /// <summary>
        /// Read commands return the map's own array rather than a new one. Every other command
        /// builds a 7-byte frame: a 4-byte head, a speed or zero byte, and two big-endian value
        /// bytes. CommandTypeNumber leaves datas unchanged.
        /// </summary>
        private void PackCommand(ref byte[] datas, CommandType cmdType, UInt16 moveSteps)
        {
            switch (cmdType)
            {
                case CommandType.ReadVersion:
                case CommandType.ReadMotorOriginPos:
                case CommandType.ReadMotorCurrentPos:
                case CommandType.ReadMotorStatus:
                    datas = headCommandMap[cmdType];
                    break;
                case CommandType.ResetToOriginPos:
                case CommandType.DownMoveByStill:
                case CommandType.UpMoveByStill:
                case CommandType.MoveToTargetPos:
                case CommandType.MoveToTargetPosBeforeReset:
                case CommandType.MoveToOriginPosBeforeReset:
                    {
                        List<byte> cmd = new List<byte>();
                        cmd.AddRange(headCommandMap[cmdType]);
                        // Example with SpeedStepValue 14: level 0 gives 5, level 5 gives 75, and
                        // level 6 gives 89 before the override that follows.
                        byte speedSetp = (byte)(5 + SpeedStepValue * (int)selectedSpeedLevel);
                        if (selectedSpeedLevel == SpeedLevel.SpeedLevel_6)
                        {
                            //300 step/ms, this step can make smooth move on rs201
                            speedSetp = 90;
                        }
                        // A reset always sends speed byte 0, whatever level is selected.
                        if (cmdType == CommandType.ResetToOriginPos)
                        {
                            speedSetp = 0;
                        }
                        // Only the target-position moves carry moveSteps; the continuous moves and
                        // the reset send two zero bytes.
                        if (cmdType == CommandType.MoveToTargetPos || cmdType == CommandType.MoveToTargetPosBeforeReset)
                        {
                            cmd.AddRange(new byte[] { speedSetp, (byte)(moveSteps >> 8), (byte)moveSteps });
                        }
                        else
                        {
                            cmd.AddRange(new byte[] { speedSetp, 0x00, 0x00 });
                        }
                        datas = cmd.ToArray();
                    }
                    break;
                case CommandType.DownMoveByStep:
                case CommandType.UpMoveByStep:
                    {
                        List<byte> cmd = new List<byte>();
                        cmd.AddRange(headCommandMap[cmdType]);

                        byte speedSetp = (byte)(5 + SpeedStepValue * (int)selectedSpeedLevel);
                        if (selectedSpeedLevel == SpeedLevel.SpeedLevel_6)
                        {
                            speedSetp = 90;
                        }

                        cmd.AddRange(new byte[] { speedSetp, (byte)(moveSteps >> 8), (byte)moveSteps });
                        datas = cmd.ToArray();
                    }
                    break;
                case CommandType.StopMoving:
                case CommandType.SaveOriginPos:
                    {
                        List<byte> cmd = new List<byte>();
                        cmd.AddRange(headCommandMap[cmdType]);
                        // Stop and save-origin frames send 0 in the speed slot and the value in
                        // the last two bytes.
                        cmd.AddRange(new byte[] { 0x00, (byte)(moveSteps >> 8), (byte)moveSteps });
                        datas = cmd.ToArray();
                    }
                    break;

                default:
                    break;
            }

        }

        /// <summary>
        /// Overwrites the 0x00 placeholder at index 2 with the motor byte. Read frames return early
        /// because they are 1 or 2 bytes long, and they are the shared map arrays, so writing index
        /// 2 would fail or would alter the map.
        /// </summary>
        private void PackCommand(ref byte[] datas, SelectedMotorEnum selectedMotorEnum, CommandType cmdType, UInt16 moveSteps)
        {
            PackCommand(ref datas, cmdType, moveSteps);

            if (cmdType <= CommandType.ReadMotorStatus)
            {
                return;
            }
            switch (selectedMotorEnum)
            {
                case SelectedMotorEnum.SelectedAll:
                    datas[2] = 0xC0;
                    break;
                case SelectedMotorEnum.SelectedLeft:
                    datas[2] = 0xA0;
                    break;
                case SelectedMotorEnum.SelectedRight:
                    datas[2] = 0xB0;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Matches the reply against each head with ContainsBytes, and the first head found
        /// anywhere in the reply decides how it is read. Positions are big-endian byte pairs; the
        /// version is bytes 3 to 7 joined with dots.
        /// </summary>
        private void ParseCommandCalledV1(byte[] datas)
        {
            if (datas == null)
            {
                return;
            }

            foreach (var cmd in headCommandMap)
            {
                if (ContainsBytes(datas, cmd.Value))
                {
                    switch (cmd.Key)
                    {
                        case CommandType.ReadVersion:

                            string verString = datas[3].ToString() + ".";
                            verString += datas[4].ToString() + ".";
                            verString += datas[5].ToString() + ".";
                            verString += datas[6].ToString() + ".";
                            verString += datas[7].ToString();

                            ActionVersionvUpdate?.Invoke(verString);
                            return;
                        case CommandType.ReadMotorOriginPos:
                            motorStatusInfos.motorOriginPos = (datas[3] << 8) + datas[4];
                            ActionMotorOriginPosUpdate?.Invoke((UInt16)motorStatusInfos.motorOriginPos);
                            return;
                        case CommandType.ReadMotorCurrentPos:
                            motorStatusInfos.motorCurrentPos = (datas[4] << 8) + datas[5];
                            ActionMotorCurrentPosUpdate?.Invoke((UInt16)motorStatusInfos.motorCurrentPos);
                            return;
                        case CommandType.ReadMotorStatus:
                            {
                                motorStatusInfos.motorRunStatus = MotorStatusInfos.ByteToRunStatus(datas[2]);
                                motorStatusInfos.motorCurrentPos = (datas[3] << 8) + datas[4];
                                motorStatusInfos.motorOriginPos = (datas[9] << 8) + datas[10];
                                motorStatusInfos.motorErrCode = MotorStatusInfos.ByteToMotorErrCode(datas[8]);

                                ActionMotorCurrentPosUpdate?.Invoke((UInt16)motorStatusInfos.motorCurrentPos);
                                ActionMotorOriginPosUpdate?.Invoke((UInt16)motorStatusInfos.motorOriginPos);
                                ActionMotorErrCodeUpdate?.Invoke(motorStatusInfos.motorErrCode);
                                ActionStatusInfoUpdate?.Invoke(motorStatusInfos);
                            }
                            return;
                        default:
                            break;
                    }
                }
            }
        }
        private void ParseCommandCalled(byte[] datas)
        {
            // Incoming replies are handled only by the V2 parser.
            ParseCommandCalledV2(datas);
        }
        private void ParseCommandCalledV2(byte[] datas)
        {
            // The raw bytes are unwrapped by BypassModel first. A packet that fails its validity
            // check is logged in hex and dropped without changing any state.
            var recPack = BypassModel.GetReceivePack(datas);
            if (!recPack.IsValidPacked())
            {
                var invalidDataString = $"MCU reply No valid! Data: ";
                for (int i = 0; i < datas.Length; i++)
                {
                    invalidDataString += datas[i].ToString("x2") + " ";
                }
                Console.WriteLine($"{DateTime.Now.ToString("HH:mm:ss.fff")} {invalidDataString}");
                return;
            }

            datas = recPack.Data;
            if (datas == null)
            {
                return;
            }

            var dataString = $"MCU source reply: ";
            for (int i = 0; i < datas.Length; i++)
            {
                dataString += datas[i].ToString("x2") + " ";
            }
            Console.WriteLine($"{DateTime.Now.ToString("HH:mm:ss.fff")} {dataString}");

            //Parse version data
            var verString = Encoding.UTF8.GetString(datas);
            // Replies that contain text with "Revision:" are treated as version answers. The text
            // left after the prefix is removed is logged and passed to ActionVersionvUpdate, and
            // the status parsing below is skipped.
            if (verString.Contains("Revision:"))
            {
                verString = verString.Replace("Revision:", "");
                var verDatas = verString.Split('.');
                if (verDatas.Length == 5 &&
                    Convert.ToInt32(verDatas[0]) >= 31 && Convert.ToInt32(verDatas[1]) >= 0 &&
                    Convert.ToInt32(verDatas[2]) >= 2 && Convert.ToInt32(verDatas[3]) >= 2 &&
                    Convert.ToInt32(verDatas[4]) >= 0)
                {
                }

                var revVersionString = $"MCU reply version: {verString}";
                Console.WriteLine($"{DateTime.Now.ToString("HH:mm:ss.fff")} {revVersionString}");
                ActionVersionvUpdate?.Invoke(verString);

                return;
            }
            // Too short to hold the two-byte head checked next.
            if (datas.Length < 2)
            {
                var invalidDataString = $"MCU reply data length is small than 2! Data: ";
                for (int i = 0; i < datas.Length; i++)
                {
                    invalidDataString += datas[i].ToString("x2") + " ";
                }
                Console.WriteLine($"{DateTime.Now.ToString("HH:mm:ss.fff")} {invalidDataString}");
                return;
            }

            // Status frames must start with 0x4D, 0x53. Anything else is logged and ignored.
            if (datas[0] != 0x4d || datas[1] != 0x53)
            {
                var invalidDataString = $"MCU reply data can no find command head! Data: ";
                for (int i = 0; i < datas.Length; i++)
                {
                    invalidDataString += datas[i].ToString("x2") + " ";
                }
                Console.WriteLine($"{DateTime.Now.ToString("HH:mm:ss.fff")} {invalidDataString}");
                return;
            }

            //NOTE， analysis data 
            if (datas.Length == 9 || datas.Length >= 13)
            {
                // Byte 2 is the run status, bytes 3-4 are the current position big-endian, and
                // byte 8 is the error code. Example: bytes 0x5B, 0x20 give 91*256 + 32 = 23328.
                // Frames of 2 to 8 or 10 to 12 bytes pass the head check but update nothing.
                motorStatusInfos.motorRunStatus = MotorStatusInfos.ByteToRunStatus(datas[2]);
                motorStatusInfos.motorCurrentPos = (datas[3] << 8) + datas[4];
                motorStatusInfos.motorErrCode = MotorStatusInfos.ByteToMotorErrCode(datas[8]);

                ActionMotorCurrentPosUpdate?.Invoke((ushort)motorStatusInfos.motorCurrentPos);
                ActionMotorErrCodeUpdate?.Invoke(motorStatusInfos.motorErrCode);
                ActionStatusInfoUpdate?.Invoke(motorStatusInfos);
            }

            if (datas.Length >= 13)
            {
                // Only frames of 13 or more bytes carry the origin in bytes 9-10, so
                // ActionStatusInfoUpdate fires twice for such frames: once before and once after
                // the origin changes.
                motorStatusInfos.motorOriginPos = (datas[9] << 8) + datas[10];
                ActionMotorOriginPosUpdate?.Invoke((ushort)motorStatusInfos.motorOriginPos);
                ActionStatusInfoUpdate?.Invoke(motorStatusInfos);
            }

        }

        //here is sble check method
        public bool ContainsBytes(byte[] sourceDatas, byte[] checkDatas)
        {
            // A null array on either side gives false, and an empty pattern always matches.
            // Otherwise a window slides over the source. Example: source {1,2,3} with pattern
            // {2,3} fails at i=0 and matches at i=1. A pattern longer than the source never enters
            // the loop and gives false.
            if (sourceDatas == null || checkDatas == null)
            {
                return false;
            }
            if (checkDatas.Length == 0)
            {
                return true;
            }

            for (int i = 0; i <= sourceDatas.Length - checkDatas.Length; i++)
            {
                if (sourceDatas.Skip(i).Take(checkDatas.Length).ToArray().SequenceEqual(checkDatas))
                {
                    return true;
                }
            }
            return false;
        }

        public void Dispose()
        {
            // Standard dispose pattern: the real work is in Dispose(bool), and finalization is
            // suppressed after it runs.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        public void LoadLocalConfig()
        {
            // Selects ShowSpeedLevel_2, which maps to SpeedLevel_6, so new instances pack frames
            // with speed byte 90.
            SetSpeedLevel(GetSpeedLevel(ShowSpeedLevel.ShowSpeedLevel_2));
        }


        /// <summary>
        /// This is static and writable, so changing it alters the speed byte for every instance.
        /// The byte cast wraps above 255; for example, 51 at level 5 gives 260, which becomes 4.
        /// </summary>
        public static int SpeedStepValue = 14;

        /// <summary>
        /// Multiples of 128 steps, from 128 at level 0 to 1024 at level 5.
        /// </summary>
        Dictionary<MoveStepLevel, int> MoveStepValues = new Dictionary<MoveStepLevel, int>()
        {
            {MoveStepLevel.MoveStepLevel_0,    1*128},
            {MoveStepLevel.MoveStepLevel_1,    2*128},
            {MoveStepLevel.MoveStepLevel_2,    3*128},
            {MoveStepLevel.MoveStepLevel_3,    4*128},
            {MoveStepLevel.MoveStepLevel_4,    5*128},
            {MoveStepLevel.MoveStepLevel_5,    8*128},
        };

        /// <summary>
        /// Written by the reply parser and read by MoveToOriginFromCurrentPos for the origin value.
        /// </summary>
        StereoEdofMotor.MotorStatusInfos motorStatusInfos = new MotorStatusInfos();

        //if NOT busy, emplace motor read operation
        bool canHeartBeatReadMotorStatus = true;

        //thread to send all command
        private ConcurrentQueue<byte[]> sendDatasQueue = new ConcurrentQueue<byte[]>();

        #region IDisposable Support
        protected virtual void Dispose(bool disposing)
        {
            // The disposed flag makes repeated calls do nothing.
            if (!disposed)
            {
                if (disposing)
                {
                    // The order matters. The queue is emptied and 1 s passes before exitMark is
                    // set, so the loop can finish a frame already in progress. The handler is
                    // removed before CloseClient so the parser no longer receives replies, and
                    // nulling motorService makes IsConnected return false. The thread is aborted
                    // only if it was set and is still alive.
                    ClearSendQueue();
                    Thread.Sleep(1000);
                    exitMark = true;
                    if (heartBeatAskThread != null && heartBeatAskThread.IsAlive)
                    {
                        heartBeatAskThread.Abort();
                    }

                    if (motorService != null)
                    {
                        motorService.ActionParseCommand -= ParseCommandCalled;
                        motorService.CloseClient();
                        motorService = null;
                    }
                }

                disposed = true;
            }
        }
        #endregion
        /// <summary>
        /// Read on every PackCommand call to compute the speed byte. It is set in the constructor
        /// through LoadLocalConfig.
        /// </summary>
        SpeedLevel selectedSpeedLevel;
        private MotorService motorService;
        private Thread heartBeatAskThread;
        /// <summary>
        /// Checked once per pass by the send loop; setting it to true ends that loop.
        /// </summary>
        bool exitMark = false;
        /// <summary>
        /// Filled once in the constructor and never changed. Read frames are these arrays
        /// themselves, so they must not be modified.
        /// </summary>
        private ReadOnlyDictionary<CommandType, byte[]> headCommandMap;

        private bool disposed = false;

        /// <summary>
        /// The finalizer path only marks the object as disposed. It does not touch the queue, the
        /// loop or the service.
        /// </summary>
        ~StereoEdofMotor()
        {
            Dispose(false);
        }
    }
}
