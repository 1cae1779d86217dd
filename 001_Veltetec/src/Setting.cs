using System;
using System.Windows.Forms;
using Veltetec.oComponent;

namespace Veltetec
{
    /// <summary>
    /// Reads the app's settings ini into the frame. The language stands in the section named after
    /// the product, the other settings in "AdsetForm" (where the settings form writes them); a
    /// missing key keeps the frame's default.
    /// </summary>
    public static class Setting
    {
        public static void ReadAppFrameSettingFile(FrameClass frame, string settingFilePath)
        {
            frame.AppProductName = Application.ProductName;
            Func<string, string, string> read = (key, def) =>
            {
                string value = oLang.oReadStringFromIni("AdsetForm", key, settingFilePath);
                return value == "" ? def : value;
            };
            frame.LangFileName = oLang.oReadStringFromIni(frame.AppProductName, "Language", settingFilePath);
            if (frame.LangFileName == "")
                frame.LangFileName = "0x0409.ini";
            frame.PictureSavePath = read("PictureSavePath", frame.PictureSavePath);
            frame.VideoSavePath = read("VideoSavePath", frame.PictureSavePath);
            frame.PDFSavePath = read("PDFSavePath", frame.PictureSavePath);
            frame.OCRSavePath = read("OCRSavePath", frame.PictureSavePath);
            frame.AutoTimeSet = read("AutoTimeSet", frame.AutoTimeSet);
            frame.SaveSelectKeMu = read("SaveSelectKeMu", frame.SaveSelectKeMu);
            frame.WifiMode = read("WifiMode", frame.WifiMode);
            frame.WifiAPcAutoConSSID = read("WifiAPcAutoConSSID", frame.WifiAPcAutoConSSID);
            frame.WebSite = read("WebSite", frame.WebSite);
            frame.DefaultCam1Path = read("DefaultCam1Path", frame.DefaultCam1Path);
            frame.DefaultCam2Path = read("DefaultCam2Path", frame.DefaultCam2Path);
            frame.AppMode = ReadEnum(read("AppMode", ""), frame.AppMode);
            frame.CamMode = ReadEnum(read("CamMode", ""), frame.CamMode);
            frame.DocMode = ReadEnum(read("DocMode", ""), frame.DocMode);
            frame.RecordScreenMode = ReadEnum(read("RecordScreenMode", ""), frame.RecordScreenMode);
        }

        /// <summary>An enum value written by name or number; def when neither.</summary>
        private static T ReadEnum<T>(string value, T def) where T : struct
        {
            T result;
            return Enum.TryParse(value, true, out result) ? result : def;
        }
    }
}
