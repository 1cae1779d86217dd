/*
 * Plain settable properties for a lighting setup, with no checks; nothing here keeps
 * DefaultBrightness between MinBrightness and MaxBrightness.
 */
using Veltetec.Motor.Enums;

namespace Veltetec.Motor
{
    class LightingConfig
    {
        public int ID { get; set; }
        public int DefaultConfigID { get; set; }

        public int ConfigCount { get; set; }

        public int MinBrightness { get; set; }
        public int MaxBrightness { get; set; }
        public int DefaultBrightness { get; set; }
        public bool DiffuseLightDefaultSwitch { get; set; }
        public bool NearCoaxialLightDefaultSwitch { get; set; }
    }
}
