/*
 * Builds a fixed tree of camera-parameter controls and exposes each one as a public field, so
 * other code can read, set and wire them. The field initializers run first and create every
 * control under its name, through the NewList, NewCheck and NewLabel helpers or the PanelLayout
 * factories. The constructor then nests them. The two small group panels get their children first.
 * Then everything goes into the scrolling flow panel in display order, and last that panel is
 * added to the control itself.
 */
using System.Drawing;
using System.Windows.Forms;
using Veltetec.oComponent;

namespace Veltetec.oTool
{
    /// <summary>
    /// The camera parameter panel: resolution and file type lists, the auto switches and the
    /// sliders of exposure, gain, white balance, colour and LED. MainForm reads and writes the
    /// controls and handles their events.
    /// </summary>
    public class VideoParam : UserControl
    {
        /// <summary>
        /// Fills the whole control and scrolls, because the long list of rows below is taller than
        /// the 600-pixel control it sits in.
        /// </summary>
        public FlowLayoutPanel fpnVideoParam = new FlowLayoutPanel { Name = "fpnVideoParam", Dock = DockStyle.Fill, AutoScroll = true };
        /// <summary>
        /// Starts at zero size, so it takes no room in the layout unless something resizes it.
        /// </summary>
        public Panel transparentPanel1 = new Panel { Name = "transparentPanel1", Size = new Size(0, 0) };
        /// <summary>
        /// A plain Panel does not arrange its children, so the places of the radio buttons and
        /// check box inside come only from their own Location values.
        /// </summary>
        public Panel Modebox = new Panel { Name = "Modebox", Size = new Size(260, 30) };
        public Panel PlChRd1_BF_RD_GD = new Panel { Name = "PlChRd1_BF_RD_GD", Size = new Size(260, 30) };

        /// <summary>
        /// All three lists come from NewList, so only listed items can be chosen and no text can be
        /// typed into them.
        /// </summary>
        public ComboBox CbPreviewRes = NewList("CbPreviewRes");
        public ComboBox CbSnapRes = NewList("CbSnapRes");
        public ComboBox CbSnapFileType = NewList("CbSnapFileType");

        /// <summary>
        /// Each check box sizes itself to its caption, so a longer caption widens its row in the
        /// flow panel.
        /// </summary>
        public CheckBoxEx CkExposure = NewCheck("CkExposure");
        public CheckBoxEx CkWb = NewCheck("CkWb");
        public CheckBoxEx Ckautoaf = NewCheck("Ckautoaf");
        public CheckBoxEx CkLed = NewCheck("CkLed");
        public CheckBoxEx CkANTIFOG = NewCheck("CkANTIFOG");
        public CheckBoxEx CK_ColorToBlack = NewCheck("CK_ColorToBlack");
        public CheckBoxEx CkVideoCrop = NewCheck("CkVideoCrop");
        public CheckBoxEx CkWirlessCam = NewCheck("CkWirlessCam");
        public CheckBoxEx CktextCorler = NewCheck("CktextCorler");
        public CheckBoxEx ckSaveVideoParam = NewCheck("ckSaveVideoParam");
        public CheckBoxEx ChRd1_BF_RD_GD = NewCheck("ChRd1_BF_RD_GD");
        public CheckBoxEx ChRd2_BF_GN = NewCheck("ChRd2_BF_GN");
        public CheckBoxEx ChRd3_DF = NewCheck("ChRd3_DF");
        /// <summary>
        /// Both radio buttons sit in Modebox, and WinForms makes radio buttons in one container
        /// exclude each other, so checking one clears the other but no radio button elsewhere.
        /// </summary>
        public RadioButton RdVideoCorpAuto = new RadioButton { Name = "RdVideoCorpAuto", AutoSize = true };
        public RadioButton RdVideoCorpMenu = new RadioButton { Name = "RdVideoCorpMenu", AutoSize = true };

        public TrackEditBarEx TeExposure = PanelLayout.Track("TeExposure");
        public TrackEditBarEx TeUVCGain = PanelLayout.Track("TeUVCGain");
        public TrackEditBarEx TeBrightness = PanelLayout.Track("TeBrightness");
        public TrackEditBarEx TeContrast = PanelLayout.Track("TeContrast");
        public TrackEditBarEx TeSaturation = PanelLayout.Track("TeSaturation");
        public TrackEditBarEx teHUE = PanelLayout.Track("teHUE");
        public TrackEditBarEx TeGamma = PanelLayout.Track("TeGamma");
        public TrackEditBarEx TeSHARPNESS = PanelLayout.Track("TeSHARPNESS");
        public TrackEditBarEx TeWb = PanelLayout.Track("TeWb");
        public TrackEditBarEx TeWBR = PanelLayout.Track("TeWBR");
        public TrackEditBarEx TeWBG = PanelLayout.Track("TeWBG");
        public TrackEditBarEx TeWBB = PanelLayout.Track("TeWBB");
        public TrackEditBarEx TeBacklightComp = PanelLayout.Track("TeBacklightComp");
        public TrackEditBarEx TeBLCLEVEL = PanelLayout.Track("TeBLCLEVEL");
        public TrackEditBarEx TzColorCurves = PanelLayout.Track("TzColorCurves");
        public TrackEditBarEx Teautoaf = PanelLayout.Track("Teautoaf");
        public TrackEditBarEx TeLed = PanelLayout.Track("TeLed");

        public Label lbUVCGain = NewLabel("lbUVCGain");
        public Label LbteBrightness = NewLabel("LbteBrightness");
        public Label LbteContrast = NewLabel("LbteContrast");
        public Label LbteSaturation = NewLabel("LbteSaturation");
        public Label lbHUE = NewLabel("lbHUE");
        public Label LbGamma = NewLabel("LbGamma");
        public Label LbSHARPNESS = NewLabel("LbSHARPNESS");
        public Label lbRBChannel = NewLabel("lbRBChannel");
        public Label LbR = NewLabel("LbR");
        public Label LbG = NewLabel("LbG");
        public Label LbB = NewLabel("LbB");
        public Label LbBLCLEVEL = NewLabel("LbBLCLEVEL");
        public Label LbtzColorCurves = NewLabel("LbtzColorCurves");
        public Label LbChRd1_BF_RD_GD = NewLabel("LbChRd1_BF_RD_GD");
        public Label Label2 = NewLabel("Label2");
        public Label Label3 = NewLabel("Label3");

        /// <summary>
        /// These three boxes are children of PlChRd1_BF_RD_GD, not of the flow panel, so they move
        /// with that group panel.
        /// </summary>
        public PictureBox pictureBox1 = new PictureBox { Name = "pictureBox1", Size = new Size(20, 20) };
        public PictureBox pictureBox2 = new PictureBox { Name = "pictureBox2", Size = new Size(20, 20) };
        public PictureBox pictureBox3 = new PictureBox { Name = "pictureBox3", Size = new Size(20, 20) };

        /// <summary>
        /// Added last to the flow panel, so these buttons come at the end of the list.
        /// </summary>
        public TipButton btDefaultVideoParma = PanelLayout.Button("btDefaultVideoParma");
        public TipButton btInputParm = PanelLayout.Button("btInputParm");
        public TipButton btOutPutPam = PanelLayout.Button("btOutPutPam");

        public VideoParam()
        {
            // A fixed default size; the flow panel fills it and scrolls for the rest.
            Size = new Size(280, 600);
            // The group panels are filled before they are put in the flow panel. AddRange keeps
            // the array order, so the label comes first in the z-order and is drawn over any
            // sibling it overlaps.
            PlChRd1_BF_RD_GD.Controls.AddRange(new Control[] { LbChRd1_BF_RD_GD, ChRd1_BF_RD_GD, ChRd2_BF_GN, ChRd3_DF, pictureBox1, pictureBox2, pictureBox3 });
            Modebox.Controls.AddRange(new Control[] { RdVideoCorpAuto, RdVideoCorpMenu, CkVideoCrop });
            // FlowLayoutPanel places its children in index order, so this array is the on-screen
            // order. Moving an entry moves its control, and a label must stay just before the
            // slider or list it names.
            fpnVideoParam.Controls.AddRange(new Control[] {
                Label2, CbPreviewRes, Label3, CbSnapRes, CbSnapFileType,
                CkExposure, TeExposure, lbUVCGain, TeUVCGain, LbteBrightness, TeBrightness,
                LbteContrast, TeContrast, LbteSaturation, TeSaturation, lbHUE, teHUE,
                LbGamma, TeGamma, LbSHARPNESS, TeSHARPNESS,
                CkWb, TeWb, lbRBChannel, LbR, TeWBR, LbG, TeWBG, LbB, TeWBB,
                TeBacklightComp, LbBLCLEVEL, TeBLCLEVEL, LbtzColorCurves, TzColorCurves,
                Ckautoaf, Teautoaf, CkLed, TeLed, CkANTIFOG, CK_ColorToBlack, CktextCorler, CkWirlessCam,
                PlChRd1_BF_RD_GD, Modebox, ckSaveVideoParam, btDefaultVideoParma, btInputParm, btOutPutPam });
            // The flow panel is added first, so it is in front in the z-order. transparentPanel1,
            // added after it, lies behind.
            Controls.Add(fpnVideoParam);
            Controls.Add(transparentPanel1);
        }

        /// <summary>The same box as CkWb.</summary>
        public CheckBoxEx ckWb { get { return CkWb; } }

        /// <summary>
        /// DropDownList lets the user pick only existing items, and SelectedIndex stays -1 until
        /// something is chosen or set.
        /// </summary>
        private static ComboBox NewList(string name)
        {
            return new ComboBox { Name = name, DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
        }

        private static CheckBoxEx NewCheck(string name)
        {
            // AutoSize makes the box as wide as its caption.
            return new CheckBoxEx { Name = name, AutoSize = true };
        }

        private static Label NewLabel(string name)
        {
            // AutoSize fits the label to its text, so the flow panel's rows follow the caption
            // lengths.
            return new Label { Name = name, AutoSize = true };
        }
    }
}
