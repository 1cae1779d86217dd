/*
 * Holds the in-memory lists of AP and APC cameras and ties them to the saved configuration. The
 * constructor builds a ConfigManager on Config\AppConfig.xml under the startup folder and reads
 * from it the relative path of the Wi-Fi config file. It then points the manager at that file,
 * wraps it in a ConfigWifi and loads sectionWifi. EnumDevices refreshes one list: it takes a
 * snapshot of the previous entries, merges in cameras saved in the config file by Mac, and copies
 * the router credentials from the config into every camera in both lists. DefaultConfigFilePath
 * switches the shared manager to the app config and back around each read or write.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;


namespace Veltetec
{
    public class Wifi
    {
        private ConfigWifi mConfig;
        private ConfigManager mConfigManager;
        /// <summary>
        /// The application config stores only the relative path of the Wi-Fi config file, under
        /// sectionWifi/ConfigFilePath.
        /// </summary>
        private string mAppConfigFilePath;
        /// <summary>
        /// Both lists are returned directly by ApCams and ApcCams, so callers see every change
        /// EnumDevices makes.
        /// </summary>
        private List<ApCam> mApCams = new List<ApCam>();
        private List<ApcCam> mApcCams = new List<ApcCam>();

        public Wifi()
        {
            mConfig = null;
            mConfigManager = null;
            mAppConfigFilePath = Application.StartupPath + @"\Config\AppConfig.xml";
            InitConfig();
        }

        #region 属性
        public ConfigWifi Config { get { return mConfig; } }

        /// <summary>
        /// 等通AP设备列表
        /// </summary>
        public List<ApCam> ApCams { get { return mApCams; } }
        /// <summary>
        /// 等通APC设备列表
        /// </summary>
        public List<ApcCam> ApcCams { get { return mApcCams; } }

        /// <summary>
        /// 默认的配置文件
        /// </summary>
        public string DefaultConfigFilePath
        {
            get
            {
                string filepath = "";
                // Returns an empty string while the manager has not yet been created.
                if (mConfigManager != null)
                {
                    // The current path is saved and restored because the same manager normally
                    // points at the Wi-Fi config file, and this read must not leave it on
                    // AppConfig.xml.
                    string lastFilePath = mConfigManager.FilePath;
                    mConfigManager.FilePath = mAppConfigFilePath;
                    // The stored value is appended with no separator, so it must start with a
                    // backslash: a stored \Config\Cams.xml yields the startup path followed by
                    // \Config\Cams.xml.
                    filepath = Application.StartupPath + mConfigManager.ReadKey("sectionWifi", "ConfigFilePath");
                    mConfigManager.FilePath = lastFilePath;
                }
                return filepath;
            }
            set
            {
                if (mConfigManager != null)
                {
                    string lastFilePath = mConfigManager.FilePath;
                    mConfigManager.FilePath = mAppConfigFilePath;
                    // value must begin with Application.StartupPath. The remainder keeps its
                    // leading backslash, which the getter relies on, and a value shorter than the
                    // startup path makes Remove throw.
                    string filepath = value.Remove(0, Application.StartupPath.Length);
                    mConfigManager.WriteKeyToSection("sectionWifi", "ConfigFilePath", filepath);
                    // Saved while the manager still points at AppConfig.xml, so the change lands
                    // in that file and not in the Wi-Fi config.
                    mConfigManager.Save();
                    mConfigManager.FilePath = lastFilePath;
                }
            }
        }
        #endregion

        /// <summary>
        /// 枚举指定类型的设备
        /// </summary>
        /// <param name="type">设备类型</param>
        /// <returns>设备个数）</returns>
        public int EnumDevices(DeviceType type)
        {
            int camNum = 0;
            //获取Ap和Apc设备
            ApCam[] oldApCams = null;
            ApcCam[] oldApcCams = null;
            // For AP the old list is snapshotted and emptied before rebuilding. For APC the
            // snapshot is taken but the list is kept, so repeated calls keep existing entries and
            // only add saved cameras whose Mac is not already present.
            if (type == DeviceType.WirelessAp)
            {
                oldApCams = mApCams.ToArray();
                mApCams.Clear();
            }
            else if (type == DeviceType.WirelessApc)
            {
                oldApcCams = mApcCams.ToArray();
            }

            //枚举
            for (int i = 0; i < camNum; ++i)
            {
                IntPtr wifiPtr = IntPtr.Zero;
                if (wifiPtr != IntPtr.Zero)
                {
                    WifiCam cam = null;
                    if (type == DeviceType.WirelessAp)
                    {
                        cam = new ApCam(wifiPtr);
                        foreach (var item in oldApCams)
                        {
                            if (cam.Mac == item.Mac)
                            {
                                cam.DeviceName = item.DeviceName;
                                cam.Selected = item.Selected;
                                break;
                            }
                        }
                        mApCams.Add(cam as ApCam);
                    }
                    else if (type == DeviceType.WirelessApc)
                    {
                        cam = new ApcCam(wifiPtr);
                        //添加重复设备时的处理（重连成功后再次枚举）
                        bool IsSame = false;
                        foreach (var item in oldApcCams)
                        {
                            if (cam.Mac == item.Mac)
                            {
                                IsSame = true;
                                break;
                            }
                        }
                        if (IsSame == false)
                        {
                            mApcCams.Add(cam as ApcCam);
                        }
                    }
                }
            }

            //加载预设置项
            WifiCam[] savedCams = Config.Read(type);

            if (type == DeviceType.WirelessAp)
            {
                ApCam[] apcams = mApCams.ToArray();
                // Names and Selected flags held in memory from the previous list overwrite those
                // just read from file, so they survive a refresh even if not yet saved.
                foreach (var savedCam in savedCams)
                {
                    foreach (var item in oldApCams)
                    {
                        if (savedCam.Mac == item.Mac)
                        {
                            savedCam.DeviceName = item.DeviceName;
                            savedCam.Selected = item.Selected;
                            break;
                        }
                    }
                    bool HaveCam = false;
                    // A camera already in the list only takes DeviceName from the saved entry;
                    // otherwise the saved object itself is added.
                    foreach (var item in apcams)
                    {
                        if (item.Mac == savedCam.Mac)
                        {
                            item.DeviceName = savedCam.DeviceName;
                            HaveCam = true;
                            break;
                        }
                    }
                    if (HaveCam == false)
                    {
                        // Saved AP cameras missing from the current list are marked NotInRegion;
                        // the APC branch adds them without touching their status.
                        savedCam.ConnetedStatus = WifiStatus.NotInRegion;
                        mApCams.Add(savedCam as ApCam);
                    }
                }
                // The count includes saved entries added above, not only cameras present before
                // the merge.
                camNum = mApCams.Count;
            }
            else
            {
                // Any type other than WirelessAp lands here. Read returns no cameras for such a
                // type, so nothing is merged, the null oldApcCams is never iterated, and the APC
                // count is returned.
                ApcCam[] apccams = mApcCams.ToArray();
                foreach (var savedCam in savedCams)
                {
                    foreach (var item in oldApcCams)
                    {
                        if (savedCam.Mac == item.Mac)
                        {
                            savedCam.DeviceName = item.DeviceName;
                            savedCam.Selected = item.Selected;
                            break;
                        }
                    }
                    bool HaveCam = false;
                    foreach (var item in apccams)
                    {
                        if (item.Mac == savedCam.Mac)
                        {
                            item.DeviceName = savedCam.DeviceName;
                            HaveCam = true;
                            break;
                        }
                    }
                    if (HaveCam == false)
                        mApcCams.Add(savedCam as ApcCam);
                }
                camNum = mApcCams.Count;
            }

            //读取有线路由器参数
            foreach (ApCam item in mApCams)
            {
                // Both lists are updated whatever type was enumerated, so the router settings
                // loaded from sectionWifi reach every camera held.
                item.RouterSSID = mConfig.RouterSSID;
                item.RouterPassword = mConfig.RouterPassword;
            }
            foreach (ApcCam item in mApcCams)
            {
                item.RouterSSID = mConfig.RouterSSID;
                item.RouterPassword = mConfig.RouterPassword;
            }
            return camNum;
        }

        /// <summary>
        /// 读取配置区段
        /// </summary>
        public void ReadSectionWifi()
        {
            // Loads sectionWifi of the file the manager currently points at into mConfig, which is
            // where EnumDevices takes RouterSSID and RouterPassword from.
            mConfigManager.ReadSectionToObject(mConfig, "sectionWifi");
        }

        #region 私有的方法
        /// <summary>
        /// A failed manager creation or path lookup is shown in a message box and then rethrown,
        /// so the config is never built with a missing or misdirected manager.
        /// </summary>
        private void InitConfig()
        {
            try
            {
                mConfigManager = new ConfigManager(mAppConfigFilePath);
                // DefaultConfigFilePath is usable only once mConfigManager exists, since its
                // getter returns an empty string otherwise. It restores the AppConfig.xml path
                // before returning, and this assignment then moves the manager onto the Wi-Fi
                // config file.
                mConfigManager.FilePath = DefaultConfigFilePath;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.ToString());
                throw;
            }
            mConfig = new ConfigWifi(mConfigManager);
            // Runs after the path switch, so the router settings come from the Wi-Fi config file
            // rather than AppConfig.xml.
            ReadSectionWifi();
        }
        #endregion
    }
}
