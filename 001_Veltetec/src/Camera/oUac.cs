using System;

namespace Veltetec
{
    /// <summary>
    /// An audio input device, by its index in the driver layer's audio list.
    /// </summary>
    public class oUac : IDisposable
    {
        public oUac(int index)
        {
            Index = index;
            DeviceName = "Audio " + index;
        }

        public int Index { get; private set; }
        public string DeviceName { get; set; }

        public void Dispose()
        {
        }
    }
}
