/*
 * Data holder for one wireless camera, with ApCam and ApcCam fixing DeviceType to WirelessAp or
 * WirelessApc. ConfigWifi writes these objects to config sections and reads them back, skipping
 * DevPtr. Wifi matches them by Mac when it refreshes its lists. The parameterless constructor
 * empties most strings and sets status to UnConnected and type to WirelessAp. The other
 * constructors chain to it and then set the name or handle and the type.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Veltetec
{
    //这个类只存储相机的基本信息
    public class WifiCam
    {
        #region 成员变量
        /// <summary>
        /// Public as well as wrapped by ConnetedStatus, so code can assign the field directly and
        /// bypass the property setter.
        /// </summary>
        public WifiStatus mConnetedStatus;

        private string mSSID;
        private string mDeviceName;
        private string mMac;
        private string mRouterSSID;
        #endregion

        private int xx = 0;

        public WifiCam()
        {
            // IntPtr.Zero marks a camera with no live device handle, which is the state of every
            // object ConfigWifi.Read rebuilds from the config.
            DevPtr = IntPtr.Zero;
            DeviceType = DeviceType.WirelessAp;
            mConnetedStatus = WifiStatus.UnConnected;
            mSSID = "";
            mDeviceName = "";
            mMac = "";
            Password = "";
            mRouterSSID = "";
            RouterSSID = "";
            RouterPassword = "";
            Selected = false;
        }
        /// <summary>
        /// Only the alias and type are set; SSID and Mac stay empty until assigned.
        /// </summary>
        public WifiCam(string deviceName, DeviceType type)
            : this()
        {
            mDeviceName = deviceName;
            DeviceType = type;
        }
        /// <summary>
        /// Used by the ApCam and ApcCam constructors; the type given here replaces the WirelessAp
        /// default set by this().
        /// </summary>
        public WifiCam(IntPtr wifiDev, DeviceType type)
            : this()
        {
            DevPtr = wifiDev;
            DeviceType = type;
        }

        #region 属性
        public IntPtr DevPtr { get; set; }
        public ButtonAttribute DisButton { get; set; }
        public DeviceType DeviceType { get; set; }
        public string SSID
        {
            get
            {
                if (DevPtr != IntPtr.Zero)
                {
                    System.Text.StringBuilder str = new System.Text.StringBuilder(260);
                    mSSID = str.ToString();
                    str.Remove(0, str.Length);
                }
                return mSSID;
            }
            set
            {
                mSSID = value;
            }
        }

        /// <summary>
        /// 程序可以给相机取别名，以彰显其他相机之间的差别
        /// </summary>
        public string DeviceName
        {
            get
            {
                // IsNullOrEmpty makes null and "" both fall back to SSID, so setting DeviceName to
                // "" clears the alias rather than storing a blank name.
                if (String.IsNullOrEmpty(mDeviceName))
                    return SSID;
                else
                    return mDeviceName;
            }
            set
            {
                mDeviceName = value;
            }
        }
        public string RouterSSID { get; set; }
        public string RouterPassword { get; set; }
        public int ScreenNo { get; set; }
        public bool IsConnect { get; set; }

        public string DisplayUserName { get; set; }
        public string Mac
        {
            get
            {
                if (DevPtr != IntPtr.Zero)
                {
                    System.Text.StringBuilder str = new System.Text.StringBuilder(260);
                    mMac = str.ToString();
                    str.Remove(0, str.Length);
                }
                return mMac;
            }
            set
            {
                mMac = value;
            }
        }
        public string Ip
        {
            get
            {
                return "";
            }
            set
            {
            }
        }
        /// <summary>
        /// The getter depends only on DeviceType, so an ApcCam reports true and an ApCam false.
        /// </summary>
        public bool ApcMode
        {
            get
            {
                if (DeviceType == DeviceType.WirelessApc)
                {
                    return true;
                }
                return false;
            }
            set
            {
                if (DevPtr != IntPtr.Zero)
                {
                    if (DeviceType == DeviceType.WirelessApc)
                    {
                        string ip = "10.10.1.1";
                    }
                    else
                    {
                        bool mode = ApcMode;
                        if (mode != value)
                        {
                            string ip = "";
                            string routerSSID = "";
                            string routerPassword = "";
                            if (mode)
                            {
                                ip = "10.10.1.1";
                            }
                            else
                            {
                                ip = Ip;
                                routerSSID = RouterSSID;
                                routerPassword = RouterPassword;
                            }
                        }
                    }
                }
            }
        }
        public bool ProfileExist
        {
            get
            {
                return true;
            }
        }

        public WifiStatus ConnetedStatus
        {
            get { return mConnetedStatus; }
            set
            {
                if (DevPtr != IntPtr.Zero)
                {
                    mConnetedStatus = value;
                    bool isConn = value == WifiStatus.Connected ? true : false;
                }
                else
                {
                    mConnetedStatus = value;
                }
            }
        }
        public bool Selected { get; set; }
        public string Password { get; set; }
        public bool IsDisplay
        {
            get
            {
                bool isd = false;
                if (mConnetedStatus != WifiStatus.Connected)
                    return false;
                else
                    return isd;
            }
        }
        #endregion
    }

    //Ap相机
    public class ApCam : WifiCam
    {
        /// <summary>
        /// ConfigWifi.Read creates cameras through this constructor and then fills them from their
        /// section.
        /// </summary>
        public ApCam()
            : base(IntPtr.Zero, DeviceType.WirelessAp)
        {
        }
        public ApCam(IntPtr wifiDev)
            : base(wifiDev, DeviceType.WirelessAp)
        {
        }
        /// <summary>
        /// This copy constructor chains to the parameterless WifiCam constructor, so the copy
        /// starts as WirelessAp with a zero handle and takes only SSID and Password from cam. Mac,
        /// DeviceName and status keep their defaults, and a null cam throws on the first access.
        /// </summary>
        public ApCam(ApCam cam)
        {
            this.SSID = cam.SSID;
            this.Password = cam.Password;
        }
    }
    //Apc相机，以等通AP无线网络服务模式工作的相机
    public class ApcCam : WifiCam
    {
        /// <summary>
        /// Same zero-handle path as ApCam, but typed WirelessApc, which is what ApcMode and
        /// ConfigWifi.Write's Client- tag depend on.
        /// </summary>
        public ApcCam()
            : base(IntPtr.Zero, DeviceType.WirelessApc)
        {
        }
        public ApcCam(IntPtr wifiDev)
            : base(wifiDev, DeviceType.WirelessApc)
        {
        }
    }
}
