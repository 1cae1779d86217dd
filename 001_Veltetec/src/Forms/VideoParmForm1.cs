/*
 * Creates the video parameter controls: check boxes for exposure, white balance and a
 * colour-to-black option, eleven TrackEditBarEx sliders, and a defaults button and one plain
 * button. Most sliders follow a label, but the white-balance group has labels only for R and B, so
 * teWBG sits between teWBR and lbB with no label of its own. Everything goes into one Stack call
 * in a 350×800 window, and ranges, values and handlers are left to the caller.
 */
using System.Windows.Forms;
using Veltetec.oComponent;
using Veltetec.oComponent.FormEx;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>
    /// The floating video-parameter window: its own sliders (MainForm.VideoParmFormDialog.cs) and the host for the
    /// videoParam panel (MainForm.WorkModeApplyAndSerialWrite.cs); MainForm wires every control.
    /// </summary>
    public class VideoParmForm1 : BaseForm
    {
        public CheckBox ckExposure, ckWb, CK_ColorToBlack;
        public Label label1, lbteBrightness, lbteContrast, lbteSaturation, lbSHARPNESS, lbGamma, lbHUE, lbR, lbB;
        public TrackEditBarEx teExposure, TeUVCGain, teBrightness, teContrast, teSaturation, teSHARPNESS, teGamma, teHUE, teWBR, teWBG, teWBB;
        public TipButton DefaultVideoParam;
        public Button button1;

        public VideoParmForm1()
        {
            ckExposure = Make<CheckBox>("ckExposure");
            // ckExposure, not a label, comes right before teExposure; label1 then heads TeUVCGain.
            teExposure = Make<TrackEditBarEx>("teExposure");
            label1 = Make<Label>("label1");
            TeUVCGain = Make<TrackEditBarEx>("TeUVCGain");
            lbteBrightness = Make<Label>("lbteBrightness");
            teBrightness = Make<TrackEditBarEx>("teBrightness");
            lbteContrast = Make<Label>("lbteContrast");
            teContrast = Make<TrackEditBarEx>("teContrast");
            lbteSaturation = Make<Label>("lbteSaturation");
            teSaturation = Make<TrackEditBarEx>("teSaturation");
            lbSHARPNESS = Make<Label>("lbSHARPNESS");
            teSHARPNESS = Make<TrackEditBarEx>("teSHARPNESS");
            lbGamma = Make<Label>("lbGamma");
            teGamma = Make<TrackEditBarEx>("teGamma");
            lbHUE = Make<Label>("lbHUE");
            teHUE = Make<TrackEditBarEx>("teHUE");
            ckWb = Make<CheckBox>("ckWb");
            lbR = Make<Label>("lbR");
            teWBR = Make<TrackEditBarEx>("teWBR");
            teWBG = Make<TrackEditBarEx>("teWBG");
            lbB = Make<Label>("lbB");
            teWBB = Make<TrackEditBarEx>("teWBB");
            CK_ColorToBlack = Make<CheckBox>("CK_ColorToBlack");
            DefaultVideoParam = Make<TipButton>("DefaultVideoParam");
            button1 = Make<Button>("button1");
            // The Stack arguments follow the creation order above, which keeps each label next to
            // its slider; reordering one without the other splits those pairs.
            Stack(this, ckExposure, teExposure, label1, TeUVCGain, lbteBrightness, teBrightness, lbteContrast, teContrast, lbteSaturation,
                teSaturation, lbSHARPNESS, teSHARPNESS, lbGamma, teGamma, lbHUE, teHUE, ckWb, lbR, teWBR, teWBG, lbB, teWBB,
                CK_ColorToBlack, DefaultVideoParam, button1);
            ClientSize = new System.Drawing.Size(350, 800);
        }
    }
}
