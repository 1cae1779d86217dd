using System;
using System.IO.Ports;

namespace Veltetec
{
    /// <summary>
    /// One camera property (exposure, gain, pan, ...) read and written on the device through the
    /// driver layer: Val is the value, Flag 1 automatic / 2 manual, Support 1 when the device has
    /// the property, Min/Max/DefalutVal its range and default.
    /// </summary>
    public class Prop
    {
        private readonly IntPtr devPtr;
        private readonly int group;
        private readonly int property;
        private int flag = 2;

        public Prop()
        {
        }

        public Prop(IntPtr devPtr, int group, int property)
        {
            this.devPtr = devPtr;
            this.group = group;
            this.property = property;
            int min = 0, max = 0, def = 0, flags = 2;
            Support = oDshowEx.GetDeviceStandardDefaultPropty(devPtr, group, property, ref min, ref max, ref def, ref flags, "");
            Min = min;
            Max = max;
            DefalutVal = def;
        }

        public int Support { get; set; }
        public int Min { get; set; }
        public int Max { get; set; }
        public int DefalutVal { get; set; }

        public int Val
        {
            get
            {
                int value = 0, flags = flag;
                oDshowEx.GetDeviceProperty(devPtr, group, property, ref value, ref flags, "");
                return value;
            }
            set
            {
                oDshowEx.SetDeviceProperty(devPtr, group, property, value, flag, "");
            }
        }

        public int Flag
        {
            get
            {
                int value = 0, flags = flag;
                if (oDshowEx.GetDeviceProperty(devPtr, group, property, ref value, ref flags, "") == 1)
                    flag = flags;
                return flag;
            }
            set
            {
                flag = value;
                oDshowEx.SetDeviceProperty(devPtr, group, property, Val, flag, "");
            }
        }

        /// <summary>
        /// Writes a value as the request of a register read (the reply is then read from Val).
        /// </summary>
        public void setCom1(int value)
        {
            Val = value;
        }

        /// <summary>
        /// Asks the camera over its serial port for the pan/tilt register selected by iris;
        /// -1 when the port is closed or the reply is not a hex number.
        /// </summary>
        public int GetIrisToPanTiltVal(SerialPort com, int iris, string direction)
        {
            if (com == null || !com.IsOpen)
                return -1;
            try
            {
                com.DiscardInBuffer();
                com.Write("0x" + iris.ToString("x") + " " + direction + "\r");
                return Convert.ToInt32(com.ReadLine().Trim(), 16);
            }
            catch (Exception)
            {
                return -1;
            }
        }
    }
}
