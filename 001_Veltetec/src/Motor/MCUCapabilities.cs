/*
 * Three independent settable flags with no logic; each stays false until a caller sets it.
 */
using Microsoft.Win32;
using Veltetec.HttpClinet;
using Veltetec.Motor.Enums;
using System.IO.Ports;
using System.Net.Http;
using System.Timers;
using Veltetec.tools;

namespace Veltetec.Motor
{
    public class MCUCapabilities
    {
        public bool AutoFocus { get; set; }
        public bool Lighting { get; set; }
        public bool Reverse { get; set; }
    }
}
