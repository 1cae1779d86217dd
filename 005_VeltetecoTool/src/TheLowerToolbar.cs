/*
 * Builds the video view's lower toolbar from public controls made by their field initializers.
 * They are laid out once, in argument order, in a scrolling flow panel that fills the bar. The
 * multi-button parts are ToolButtonBar subclasses that report clicks through SelectedIndexChanged.
 * LedUser places a text box between the buttons that lower and raise the value. The toolbar wires
 * no events itself, so the owning form attaches its handlers to these fields.
 */
using System.Drawing;
using System.Windows.Forms;
using Veltetec.oComponent;

namespace Veltetec.oTool
{
    /// <summary>
    /// The lower toolbar of the video view: screen layout and split, zoom and rotation sliders,
    /// recording, OCR, LED and the teaching buttons.
    /// </summary>
    public class TheLowerToolbar : UserControl
    {
        public ChangeScreen ChangeScreen = new ChangeScreen { Name = "ChangeScreen" };
        public SplitVideoScreen SplitVideoScreen = new SplitVideoScreen { Name = "SplitVideoScreen" };
        public ComboBox tsComboBox_changeScreen = new ComboBox { Name = "tsComboBox_changeScreen", DropDownStyle = ComboBoxStyle.DropDownList, Width = 80 };
        public Flip Flip = new Flip { Name = "Flip" };
        public ZoomControl ZoomControl = new ZoomControl { Name = "ZoomControl" };
        public Record Record = new Record { Name = "Record" };
        public ScanOcr ScanOcr = new ScanOcr { Name = "ScanOcr" };
        public LedUser LedUser1 = new LedUser { Name = "LedUser1" };
        public TrackEditBarEx Tezoom = PanelLayout.Track("Tezoom");
        public TrackEditBarEx TeRotate = PanelLayout.Track("TeRotate");
        /// <summary>
        /// These are two more 200x28 sliders. Unlike the document toolbar, nothing here sets Min or
        /// Max on any slider.
        /// </summary>
        public TrackEditBarEx KoPaVideoTeZoom = PanelLayout.Track("KoPaVideoTeZoom");
        public TrackEditBarEx SelneZoVideoTeZoom = PanelLayout.Track("SelneZoVideoTeZoom");
        public TipButton Bttec = PanelLayout.Button("Bttec");
        public TipButton BtGroupTeaching = PanelLayout.Button("BtGroupTeaching");
        public TipButton BtBooth = PanelLayout.Button("BtBooth");
        public TipButton BtTraf = PanelLayout.Button("BtTraf");
        public TipButton BtSoftExit = PanelLayout.Button("BtSoftExit");

        public TheLowerToolbar()
        {
            Size = new Size(1000, 40);
            // Controls that pass the 1000 px width wrap onto new rows of the flow panel, and
            // AutoScroll lets the user reach them.
            PanelLayout.Fill(this, ChangeScreen, SplitVideoScreen, tsComboBox_changeScreen, Flip, ZoomControl,
                Tezoom, TeRotate, KoPaVideoTeZoom, SelneZoVideoTeZoom, Record, ScanOcr, LedUser1,
                Bttec, BtGroupTeaching, BtBooth, BtTraf, BtSoftExit);
        }

        /// <summary>The same control as LedUser1.</summary>
        public LedUser ledUser1 { get { return LedUser1; } }
    }
}
