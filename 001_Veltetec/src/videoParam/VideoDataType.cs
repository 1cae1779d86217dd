namespace Veltetec.videoParam
{
    /// <summary>
    /// One value a camera answered (as number and text), and the camera facts the work-mode
    /// checks share: its type, firmware version and pre-saved data.
    /// </summary>
    public class VideoDataType
    {
        public int intData;
        public string stringData;

        public static CamParams.DVS_MACHINE_TYPE_TOTAL campType;
        public static int FirmwareVersion;
        public static int panorama6Data;

        /// <summary>
        /// The work-mode table's camera type for a machine type; names that match keep their
        /// value, any other type counts as IMX412_1.
        /// </summary>
        public static CamParams.DVS_MACHINE_TYPE_TOTAL DVS_MACHINE_TYPE_Change(Veltetec.oComponent.TrackEditBarEx.DVS_MACHINE_TYPE type)
        {
            CamParams.DVS_MACHINE_TYPE_TOTAL total;
            return System.Enum.TryParse(type.ToString(), out total) ? total : CamParams.DVS_MACHINE_TYPE_TOTAL.IMX412_1;
        }
    }
}
