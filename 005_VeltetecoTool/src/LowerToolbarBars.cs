using System.Windows.Forms;
using Veltetec.oComponent;

namespace Veltetec.oTool
{
    /// <summary>The screen layouts of the lower toolbars: one, two or four screens.</summary>
    public class ChangeScreen : ToolButtonBar
    {
        public ChangeScreen() : base(3)
        {
        }

        public TipButton Bt0 { get { return Buttons[0]; } }
        public TipButton Bt1 { get { return Buttons[1]; } }
        public TipButton Bt2 { get { return Buttons[2]; } }
    }

    /// <summary>The document split: one, two or four windows.</summary>
    public class SplitDocScreen : ToolButtonBar
    {
        public SplitDocScreen() : base(3)
        {
        }

        public TipButton Bt1 { get { return Buttons[1]; } }
    }

    /// <summary>The video split; the selected index is the camera's SplitMode.</summary>
    public class SplitVideoScreen : ToolButtonBar
    {
        public SplitVideoScreen() : base(3)
        {
        }

        public TipButton Bt1 { get { return Buttons[1]; } }
    }

    /// <summary>Fit to the window (0) or mirror (1).</summary>
    public class FitMirror : ToolButtonBar
    {
        public FitMirror() : base(2)
        {
        }
    }

    /// <summary>Flip vertically (0) or horizontally (1).</summary>
    public class Flip : ToolButtonBar
    {
        public Flip() : base(2)
        {
        }
    }

    /// <summary>Zoom in (0) or out (1).</summary>
    public class ZoomControl : ToolButtonBar
    {
        public ZoomControl() : base(2)
        {
        }
    }

    /// <summary>Record (0) or stop (1).</summary>
    public class Record : ToolButtonBar
    {
        public Record() : base(2)
        {
        }
    }

    /// <summary>The OCR scan: bt0 scans, Bt2 starts or pauses the preview.</summary>
    public class ScanOcr : ToolButtonBar
    {
        public ScanOcr() : base(3)
        {
        }

        public TipButton bt0 { get { return Buttons[0]; } }
        public TipButton Bt2 { get { return Buttons[2]; } }
    }

    /// <summary>The LED brightness: the value and a button to raise and to lower it.</summary>
    public class LedUser : UserControl
    {
        public TextBox Ledtxt = new TextBox { Name = "Ledtxt", Width = 40 };
        public TipButton BtLedAdd = PanelLayout.Button("BtLedAdd");
        public TipButton BtLedLoss = PanelLayout.Button("BtLedLoss");

        public LedUser()
        {
            Size = new System.Drawing.Size(120, 32);
            PanelLayout.Fill(this, BtLedLoss, Ledtxt, BtLedAdd);
        }
    }

    /// <summary>The rotation slider of the video view.</summary>
    public class VideoTeRotate : UserControl
    {
        public TrackEditBarEx TrackEditBarEx1 = PanelLayout.Track("TrackEditBarEx1");

        public VideoTeRotate()
        {
            Size = TrackEditBarEx1.Size;
            TrackEditBarEx1.Dock = DockStyle.Fill;
            Controls.Add(TrackEditBarEx1);
        }
    }
}
