/*
 * Builds the document view's lower toolbar from a fixed set of public controls. Each control is
 * made by its field initializer and then placed, in one pass, into a scrolling FlowLayoutPanel
 * that fills the bar. Every button comes from PanelLayout.Button, so each one is a 32x32 TipButton
 * named after its field. The grouped bars are ToolButtonBar subclasses, which select one of their
 * own buttons and raise SelectedIndexChanged. The toolbar wires no events itself: its owner
 * subscribes to the public fields.
 */
using System.Drawing;
using System.Windows.Forms;
using Veltetec.oComponent;

namespace Veltetec.oTool
{
    /// <summary>
    /// The lower toolbar of the document view: screen layout and split, zoom and rotation,
    /// fit/mirror and flip, snapshot, recording, the IP camera modes and the teaching buttons.
    /// </summary>
    public class DoctheLowerToolbar : UserControl
    {
        /// <summary>
        /// ChangeScreen and SplitDocScreen are three-button bars. A click sets SelectedIndex to 0,
        /// 1 or 2 and raises SelectedIndexChanged, and a repeat click on the same button raises it
        /// again.
        /// </summary>
        public ChangeScreen ChangeScreen = new ChangeScreen { Name = "ChangeScreen" };
        public SplitDocScreen SplitDocScreen = new SplitDocScreen { Name = "SplitDocScreen" };
        /// <summary>
        /// DropDownList blocks typed text, so a user can only pick one of the Items that a caller
        /// adds.
        /// </summary>
        public ComboBox tsComboBox_changeScreen = new ComboBox { Name = "tsComboBox_changeScreen", DropDownStyle = ComboBoxStyle.DropDownList, Width = 80 };
        public FitMirror FitMirror = new FitMirror { Name = "FitMirror" };
        public Flip Flip = new Flip { Name = "Flip" };
        public ZoomControl ZoomControl = new ZoomControl { Name = "ZoomControl" };
        /// <summary>
        /// Fifteen buttons at 34 px each make this bar 510 px wide, about half of the toolbar's
        /// starting width.
        /// </summary>
        public TheUpperToolbar.ToolEdit DoctoolEdit = new TheUpperToolbar.ToolEdit { Name = "DoctoolEdit" };
        /// <summary>
        /// Both sliders start at 200x28 from PanelLayout.Track; the constructor sets their ranges.
        /// </summary>
        public TrackEditBarEx Tezoom = PanelLayout.Track("Tezoom");
        public TrackEditBarEx TeRotate = PanelLayout.Track("TeRotate");
        public VideoTeRotate VideoTeRotate1 = new VideoTeRotate { Name = "VideoTeRotate1" };
        /// <summary>
        /// AutoSize lets the check box fit its own text instead of the fixed 32x32 button size.
        /// </summary>
        public CheckBoxEx ckHeightSnapShot = new CheckBoxEx { Name = "ckHeightSnapShot", AutoSize = true };
        public TipButton bt1Screen = PanelLayout.Button("bt1Screen");
        public TipButton bt2Screen = PanelLayout.Button("bt2Screen");
        public TipButton Bt4Screen = PanelLayout.Button("Bt4Screen");
        public TipButton bt35Screen = PanelLayout.Button("bt35Screen");
        public TipButton Bt6Screen = PanelLayout.Button("Bt6Screen");
        public TipButton Bt9Screen = PanelLayout.Button("Bt9Screen");
        public TipButton BtSplitScreen = PanelLayout.Button("BtSplitScreen");
        public TipButton btScreenSyn = PanelLayout.Button("btScreenSyn");
        public TipButton BtFullsen = PanelLayout.Button("BtFullsen");
        public TipButton btFitScreenForm = PanelLayout.Button("btFitScreenForm");
        public TipButton btSelectScreenTo = PanelLayout.Button("btSelectScreenTo");
        public TipButton BtThumbnails = PanelLayout.Button("BtThumbnails");
        public TipButton bt180 = PanelLayout.Button("bt180");
        public TipButton btOpenFile = PanelLayout.Button("btOpenFile");
        public TipButton btSnapShot = PanelLayout.Button("btSnapShot");
        public TipButton btRecord = PanelLayout.Button("btRecord");
        public TipButton btAPC = PanelLayout.Button("btAPC");
        public TipButton IPCam_BtHeightMode = PanelLayout.Button("IPCam_BtHeightMode");
        public TipButton IPCam_BtSpeedMode = PanelLayout.Button("IPCam_BtSpeedMode");
        public TipButton Bttec = PanelLayout.Button("Bttec");
        public TipButton BtGroupTeaching = PanelLayout.Button("BtGroupTeaching");
        public TipButton BtBooth = PanelLayout.Button("BtBooth");
        public TipButton BtTraf = PanelLayout.Button("BtTraf");
        public TipButton BtSoftExit = PanelLayout.Button("BtSoftExit");

        public DoctheLowerToolbar()
        {
            // This 1000x40 size only sets the first layout; the fill-docked flow panel follows
            // whatever size the host gives.
            Size = new Size(1000, 40);
            // The ranges every caller sets or steps through: zoom 5 to 200 percent, rotation -180 to 180 degrees.
            Tezoom.Min = 5;
            Tezoom.Max = 200;
            TeRotate.Min = -180;
            TeRotate.Max = 180;
            // The argument order is the left-to-right order on screen. Controls that pass the
            // bar's width wrap onto further rows, and AutoScroll lets the user reach them.
            PanelLayout.Fill(this, ChangeScreen, SplitDocScreen, tsComboBox_changeScreen,
                bt1Screen, bt2Screen, Bt4Screen, bt35Screen, Bt6Screen, Bt9Screen, BtSplitScreen, btScreenSyn,
                BtFullsen, btFitScreenForm, btSelectScreenTo, BtThumbnails, FitMirror, Flip, ZoomControl, bt180,
                Tezoom, TeRotate, VideoTeRotate1, DoctoolEdit, btOpenFile, btSnapShot, ckHeightSnapShot, btRecord,
                btAPC, IPCam_BtHeightMode, IPCam_BtSpeedMode, Bttec, BtGroupTeaching, BtBooth, BtTraf, BtSoftExit);
        }

        /// <summary>The same buttons as bt1Screen, bt2Screen, bt35Screen and btScreenSyn.</summary>
        public TipButton Bt1Screen { get { return bt1Screen; } }
        public TipButton Bt2Screen { get { return bt2Screen; } }
        public TipButton Bt35Screen { get { return bt35Screen; } }
        public TipButton BtScreenSyn { get { return btScreenSyn; } }
    }
}
