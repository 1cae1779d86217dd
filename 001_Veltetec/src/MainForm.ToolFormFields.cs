namespace Veltetec
{
	using AForge.Controls;
	using AxKoDrawLib;
	using Veltetec.oComponent;
	using oPhotoAlbum2;
	using oTool;
	using OpenCvSharp;
	using OpenCvSharp.Extensions;
	using System.Collections.Generic;
	using System.IO.Ports;
	using System.Linq;
	using System.Management;
	using System.Net.Sockets;
	using System.Text;
	using System.Threading;
	using System.Timers;
	using System.Windows.Forms;
	using ThoughtWorks.QRCode.Codec; //QrCodeEncoder
	using Microsoft.Win32;

	/// <summary>
	/// Preview and capture image from Digital Camara (Input Device).
	/// </summary>
	public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
	{
		#region Common
		/// <summary>
		/// Also used as the Wi-Fi setup HTTP timeout in milliseconds.
		/// </summary>
		public const int MAX_SIZE_DEVICE_DESCRIPTION = 1000;
		#endregion Common
		#region 
		/// <summary>
		/// When the program closes, this is disposed without a null check.
		/// </summary>
		public oPhotoAlbum2.oListView olv;//媒體匣縮圖
		public KoPaVideoFormMenu FormMenu; //啟動相機表單
		public KoPavideoQScan Qscan;
		public ColorForm colorform;
		public ShapeForm shapeform;
		public FullToolForm fulltoolform;
		/// <summary>
		/// Dialog for the camera's Wi-Fi name and password. OK ends the program.
		/// </summary>
		public ModifyWifiNameForm modifyWifiNameform;
        /// <summary>
        /// Dialog for renaming a camera's display name. The old name is in oldUserDispName.
        /// </summary>
        public MJ_ModifyWifiSSIDForm MJ_ModifyWifiSSIDform;
        #endregion
        #region Field

		public AxKoDrawLib.AxKoDraw MultipleScreen;  //device 1
		public AxKoDrawLib.AxKoDraw VideoDraw;       //view device 1
		/// <summary>
		/// Student cameras are searched before teacher cameras when renaming.
		/// </summary>
		/// <summary>
		/// Address for the UDP LED-off message on shutdown. It must parse as an IP address.
		/// </summary>
		public string ConnectedWifi_Ip;
		public Thread oThread;
		/// <summary>
		/// Open pop-ups. The count decides where a new one stacks, and each pop-up removes itself
		/// when it closes.
		/// </summary>
		private List<MsgeeForm> mNotifyIcon;
		#endregion Field
		#region Constructor
		#endregion Constructor
		#region Function
		/// <summary>
		/// The display name being renamed. Labels are compared against its ToString() text.
		/// </summary>
		private StringBuilder oldUserDispName;
		#endregion
	}
}
