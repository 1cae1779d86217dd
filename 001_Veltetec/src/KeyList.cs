/*
 * Holds fixed lookup tables for camera handling. KeyList pairs two key strings with a display
 * name, and two static KeyList arrays list the known pairs. Three string arrays name image
 * adjustment properties, camera control properties and the fields kept for each property. All
 * tables are public static arrays built once when the class is first used, so any code can replace
 * or change their entries. Nothing in the class searches them; matching is left to callers.
 */
using AForge.Controls;
using AForge.Video;
using OpenCvSharp;
using OpenCvSharp.Extensions;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Net.Http;
using System.Windows.Forms;
using ThoughtWorks.QRCode.Codec;

namespace Veltetec
{
    public class KeyList
    {
    	/// <summary>
    	/// These start as empty strings, but the only constructor assigns all three, so passing
    	/// null stores null; the setters also accept any value without checks.
    	/// </summary>
    	string key1 = string.Empty;
    	string key2 = string.Empty;
    	string name = string.Empty;
    	
    	public KeyList(string key1, string key2, string name)
    	{
    		this.key1 = key1;
    		this.key2 = key2;
    		this.name = name;
    	}
    	
    	public string Key1
    	{
    		get{ return key1; }
    		set{ key1 = value; }
    	}
    	
    	public string Key2
    	{
    		get{ return key2; }
    		set{ key2 = value; }
    	}
    	
    	public string Name
    	{
    		get{ return name; }
    		set{ name = value; }
    	}
    	
        /// <summary>
        /// Most keys are four lowercase hex-like characters, but "474E" is uppercase and "4754D"
        /// has five, so a case-sensitive ordinal comparison only matches them when the other text
        /// is written exactly alike. Some pairs appear twice with different names: "04f2"/"a00f" as
        /// "USB Camera" and "USBcamera", and "wireless"/"cam2" as Device2 and Device3. The name a
        /// caller gets therefore depends on which match it takes.
        /// </summary>
        public static KeyList[] camKeyList =
        {		new KeyList("0c45", "6366", "USB Camera"),
    			//PCVGA-U5
        		new KeyList("04f2", "a00f", "USB Camera"),
				new KeyList("0ac8", "c453", "USB Camera"),
				new KeyList("04f2", "3002", "A99"),
				new KeyList("04f2", "a0ec", "M101"),
				new KeyList("04f2", "3005", "A99"),
				new KeyList("04f2", "3006", "A99"),
				new KeyList("04f2", "4001", "A100"),
				new KeyList("04f2", "4002", "A100"),
				new KeyList("04f2", "4003", "A100"),
				new KeyList("04f2", "4004", "A100"),
				new KeyList("04f2", "a002", "S6"),
				new KeyList("04f2", "a003", "F1"),
				new KeyList("04f2", "a004", "MC500-W"),
				new KeyList("04f2", "a007", "MC500_HD51"),
				new KeyList("04f2", "a008", "MC500"),
				new KeyList("04f2", "a009", "HD51"),
				new KeyList("04f2", "a00a", "MC500-W"),
				new KeyList("04f2", "a00b", "HD51-W"),
				
				new KeyList("1bcf", "8101", "PAO22Z"),
				new KeyList("1bcf", "d74e", "PAO22Z"),
				new KeyList("1bcf", "474d", "PAO22Z"),
				new KeyList("04f2", "3000", "KP01U0"),
				new KeyList("04f2", "3008", "W5"),
				new KeyList("04f2", "300b", "W5"),
  				new KeyList("04f2", "300c", "DM500-W"),
				new KeyList("04f2", "300d", "DM500"),
				new KeyList("04f2", "300e", "KP01T0"),
				new KeyList("04f2", "a00e", "MC500W"),
				new KeyList("04f2", "a00c", "MC500W"),
				new KeyList("04f2", "a00d", "MC500W"),
				new KeyList("04f2", "300a", "Scanner"),
				new KeyList("04f2", "3004", "Scanner"),
				new KeyList("0c45", "64ab", "AA10"),
				new KeyList("04f2", "4754", "KP01N5"),
  				new KeyList("04f2", "4754D", "HM02CE"),
  				new KeyList("04f2", "474E", "HM02CE"),
				//PCVGA-U5
        		new KeyList("04f2", "a00f", "USBcamera"),
				new KeyList("04f2", "a010", "KP01N0"),
				new KeyList("04f2", "300f", "USB Camera"),
				new KeyList("1bcf", "2cc2", "USB Camera"),
				
			// 전용 디바이스
  				new KeyList("wireless", "cam", "Wireless Device"),
  				new KeyList("wireless", "cam1", "Wireless Device1"),
  				new KeyList("wireless", "cam2", "Wireless Device2"),
  				new KeyList("wireless", "cam2", "Wireless Device3"),
  				new KeyList("wireless", "cam3", "Wireless Device3"),
  				new KeyList("wireless", "cam4", "Wireless Device4"),
  				new KeyList("wireless", "cam5", "Wireless Device5"),
  				new KeyList("wireless", "cam6", "Wireless Device6"),
  				new KeyList("wireless", "cam7", "Wireless Device7"),
  				new KeyList("wireless", "cam8", "Wireless Device8"),
  				new KeyList("wireless", "cam9", "Wireless Device9"),
        };
        
        /// <summary>
        /// Overlaps camKeyList but is not a subset of it: "1bcf"/"1529" appears only here. Some
        /// shared pairs carry other names, for example "300e" is "KPT0" here but "KP01T0" in
        /// camKeyList. "04f2"/"a010" is listed twice with the same name.
        /// </summary>
        public static KeyList[] MyViewcamKeyList =
        {
				new KeyList("04f2", "3002", "A99"),
				new KeyList("04f2", "a0ec", "M101"),
				new KeyList("04f2", "3005", "A99"),
				new KeyList("04f2", "3006", "A99"),
				new KeyList("04f2", "4001", "A100"),
				new KeyList("04f2", "a002", "S6"),
				new KeyList("04f2", "a003", "F1"),
				new KeyList("04f2", "a007", "MC500_HD51"),
				
				new KeyList("1bcf", "8101", "PAO22Z"),
				new KeyList("04f2", "3008", "W5"),
				new KeyList("04f2", "300b", "W5"),
				new KeyList("04f2", "300d", "DM500"),
				new KeyList("04f2", "a00e", "MC500W"),
				new KeyList("04f2", "a00c", "MC500W"),
				new KeyList("04f2", "a00d", "MC500W"),
				new KeyList("04f2", "300a", "Scanner"),
				new KeyList("04f2", "300e", "KPT0"),
				new KeyList("04f2", "3004", "Scanner"),
				new KeyList("0c45", "64ab", "AA10"),
				new KeyList("04f2", "4754", "KP01N5"),
  				new KeyList("04f2", "4754D", "HM02CE"),
  				new KeyList("04f2", "474E", "HM02CE"),
				//PCVGA-U5
        		new KeyList("04f2", "a00f", "KP01N0"),
				new KeyList("04f2", "a010", "KP01N0"),
				new KeyList("04f2", "a010", "KP01N0"),
				new KeyList("1bcf", "1529", "KP01N0"),
				new KeyList("04f2", "300f", "USB Camera"),
				
			// 전용 디바이스
  				new KeyList("wireless", "cam", "Wireless Device"),
        };
			        
        /// <summary>
        /// A name's position in the array is its index: Brightness is 0, Gain is 9, the three
        /// Reserved slots take 10 to 12 and Powerline is 13. Inserting or reordering entries shifts
        /// every later index.
        /// </summary>
        public static string[] procAmpList =
			{
				"Brightness",
				"Contrast",
				"Hue",
				"Saturation",
				"Sharpness",
				"Gamma",
				"Colorenable",
				"WhiteBalance",
				"BacklightCompensation",
				"Gain",
				"Reserved1",
				"Reserved2",
				"Reserved3",
				"Powerline"
			};

        /// <summary>
        /// Seven names, from Pan at index 0 to Focus at index 6, in this fixed order.
        /// </summary>
        public static string[] camCtlList =
		{
		    "Pan",
		    "Tilt",
		    "Roll",
		    "Zoom",
		    "Exposure",
		    "Aperture",
		    "Focus",
		};
        /// <summary>
        /// Eight field names for each property, from Supported at index 0 to Flag at index 7.
        /// </summary>
        public static string[] propList =
		{
		    "Supported",
		    "Min",
		    "Max",
		    "AutoSupported",
		    "DefaultVal",
		    "DefaultFlag",
		    "Val",
		    "Flag"
		};
		
	}
}
