/*
 * Wraps a ConfigManager it is handed to persist Wi-Fi settings. General keys go into the
 * sectionWifi element, and each camera gets its own element named sectionMac-AP-<mac> or
 * sectionMac-Client-<mac>. Write(WifiCam) serialises a camera into its section. Read rebuilds
 * ApCam or ApcCam objects from matching elements under the root node, and ClearSavedCams drops one
 * family of camera sections. Changes stay in the manager's document until Save is called, and they
 * go to whatever file FilePath currently points at.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.IO;

namespace Veltetec
{
    /// <summary>
    /// Wifi配置管理器
    /// 负责管理有关Wifi模块的配置信息
    /// </summary>
    public class ConfigWifi
    {
        #region 私有成员变量
        /// <summary>
        /// The manager is passed in rather than created here, so setting FilePath through this
        /// class also changes the path seen by the caller's manager.
        /// </summary>
        private ConfigManager mConfigManager;
        #endregion

        public ConfigWifi(ConfigManager configManager)
        {
            mConfigManager = configManager;//在本类中需要处理区段[sectionWifi]和[sectionMac-xxxx]
        }

        #region 属性
        public string Folder { get { return Path.GetDirectoryName(FilePath); } }
        public string FilePath
        {
            get { return mConfigManager.FilePath; }
            set { mConfigManager.FilePath = value; }
        }
        public bool EnableRefreshApDevices { get; set; }
        public bool EnableRefreshApcDevices { get; set; }

        /// <summary>
        /// 演示系统所在局域网的路由器名
        /// </summary>
        public string RouterSSID { get; set; }
        /// <summary>
        /// 演示系统所在局域网的路由器登录密码
        /// </summary>
        public string RouterPassword { get; set; }
        #endregion

        #region 方法
        /// <summary>
        /// 清除AP或CLIENT相机列表
        /// </summary>
        public void ClearSavedCams(DeviceType type)
        {
            // These are the prefixes that Write builds for each type; any other type removes
            // nothing.
            if (type == DeviceType.WirelessAp)
                mConfigManager.RemoveSections("sectionMac-AP");
            else if (type == DeviceType.WirelessApc)
                mConfigManager.RemoveSections("sectionMac-Client");
        }

        public void Write(WifiCam cam)
        {
            // DevPtr is a runtime device handle, so it is left out of the stored section.
            string[] excludedKeys = new string[] { "DevPtr" };
            // Any type other than WirelessAp is tagged Client-: a WirelessApc camera with Mac "A1"
            // is written to sectionMac-Client-A1.
            string tag = (cam.DeviceType == DeviceType.WirelessAp) ? "AP-" : "Client-";
            string section = "sectionMac-" + tag + cam.Mac;
            mConfigManager.WriteObjectToSection(cam, section, excludedKeys);
        }
        public WifiCam[] Read(DeviceType type)
        {
            List<WifiCam> listCams = new List<WifiCam>();
            XmlNode root = mConfigManager.RootNode;
            foreach (XmlNode node in mConfigManager.RootNode.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Element)
                {
                    if (node.Name == "sectionWifi")
                        continue;
                    WifiCam cam = null;
                    // Matching uses a substring of the element name together with the requested
                    // type, so sections of the other camera family and unrelated elements produce
                    // no object and are skipped.
                    if (node.Name.Contains("Client") && type == DeviceType.WirelessApc)
                        cam = new ApcCam();
                    else if (node.Name.Contains("AP") && type == DeviceType.WirelessAp)
                        cam = new ApCam();
                    if (cam != null)
                    {
                        mConfigManager.ReadSectionToObject(cam, node.Name);
                        listCams.Add(cam);
                    }
                }
            }
            // The array is copied before the list is emptied, so clearing the list does not affect
            // the returned cameras.
            WifiCam[] cams = listCams.ToArray();
            listCams.RemoveRange(0, listCams.Count);
            return cams;
        }

        /// <summary>
        /// Keys written here go to sectionWifi, which Read skips, so they never turn into cameras.
        /// </summary>
        public void Write(string key, string value)
        {
            mConfigManager.WriteKeyToSection("sectionWifi", key, value);
        }
        public void Save()
        {
            mConfigManager.Save();
        }
        #endregion
    }
}
