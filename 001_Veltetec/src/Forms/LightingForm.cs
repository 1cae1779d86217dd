/*
 * Builds the lighting panel for a camera's MCU and keeps its controls and the device in step. The
 * constructor creates one MCUController and the controls, and wires each control to one MCU write.
 * OnLoad then reads the configuration and both lights' states and copies them into the controls.
 * The shared loading flag stops those copies from being sent straight back to the MCU. Each zone
 * button's LEDInfo, kept in its Tag and in the zones array, holds the on/off state that every
 * diffuse switch command sends for all four zones together.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Veltetec.Motor;
using Veltetec.Motor.Enums;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>
    /// The lighting panel beside the video (MainForm.FileWatcherAndVideoMouse.cs opens it for the selected USB camera
    /// whose MCU drives the lights): the four diffuse-light zones and their brightness, the
    /// near-coaxial light and its brightness, and the lighting setup, all through MCUController.
    /// </summary>
    public class LightingForm : Form
    {
        /// <summary>
        /// The only link to the device: it is built once from the camera, and every read in OnLoad
        /// and every write from a handler goes through it.
        /// </summary>
        private readonly MCUController mcu;
        /// <summary>
        /// The four zones' LEDInfo in Left, Top, Right, Bottom order, the order in which
        /// SetDiffuseLightSwitch takes them.
        /// </summary>
        private readonly LEDInfo[] zones;
        /// <summary>
        /// True while OnLoad writes device state into the controls; every handler checks it, so
        /// those changes stay local.
        /// </summary>
        private bool loading;
        public CheckBox ckLeft, ckTop, ckRight, ckBottom, ckNearCoaxial;
        public TrackBar tbDiffuse, tbNearCoaxial;
        public ComboBox cbConfig;
        public Label lbDiffuse, lbNearCoaxial, lbConfig;

        public LightingForm(Form owner, oUvc camera)
        {
            Owner = owner;
            mcu = new MCUController(camera);
            ckLeft = Zone("ckLeft", LEDZone.Left);
            ckTop = Zone("ckTop", LEDZone.Top);
            ckRight = Zone("ckRight", LEDZone.Right);
            ckBottom = Zone("ckBottom", LEDZone.Bottom);
            // Filled after the four Zone calls; the zone handlers read it only when a button is
            // toggled later.
            zones = new[] { (LEDInfo)ckLeft.Tag, (LEDInfo)ckTop.Tag, (LEDInfo)ckRight.Tag, (LEDInfo)ckBottom.Tag };
            lbDiffuse = Make<Label>("lbDiffuse");
            tbDiffuse = Make<TrackBar>("tbDiffuse");
            ckNearCoaxial = Make<CheckBox>("ckNearCoaxial");
            lbNearCoaxial = Make<Label>("lbNearCoaxial");
            tbNearCoaxial = Make<TrackBar>("tbNearCoaxial");
            lbConfig = Make<Label>("lbConfig");
            cbConfig = Make<ComboBox>("cbConfig");
            cbConfig.DropDownStyle = ComboBoxStyle.DropDownList;
            // A 0 to 255 range is used until OnLoad replaces it with the MCU's brightness limits.
            tbDiffuse.Maximum = tbNearCoaxial.Maximum = 255;
            tbDiffuse.TickStyle = tbNearCoaxial.TickStyle = TickStyle.None;

            tbDiffuse.ValueChanged += (s, e) => { if (!loading) mcu.SetDiffuseLightBrightness(tbDiffuse.Value); };
            tbNearCoaxial.ValueChanged += (s, e) => { if (!loading) mcu.SetNearCoaxialLightBrightness(tbNearCoaxial.Value); };
            ckNearCoaxial.CheckedChanged += (s, e) => { if (!loading) mcu.SetNearCoaxialLightSwitch(ckNearCoaxial.Checked); };
            // Combo indexes start at 0 and configuration IDs at 1, so index 2 sends configuration
            // 3; an index of -1 means nothing is selected and sends nothing.
            cbConfig.SelectedIndexChanged += (s, e) => { if (!loading && cbConfig.SelectedIndex >= 0) mcu.SetLightingConfig(cbConfig.SelectedIndex + 1); };

            FlowLayoutPanel plZones = Make<FlowLayoutPanel>("plZones");
            // One row of the four zones: each 50 px with its margins of 3 on either side.
            plZones.Size = new Size(224, 34);
            plZones.Controls.AddRange(new Control[] { ckLeft, ckTop, ckRight, ckBottom });
            // Each control goes at x 8, the first at y 8 and each next one 4 px below the one
            // above.
            Stack(this, plZones, lbDiffuse, tbDiffuse, ckNearCoaxial, lbNearCoaxial, tbNearCoaxial, lbConfig, cbConfig);
            ClientSize = new Size(240, 300);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
        }

        /// <summary>
        /// Makes one diffuse-zone toggle: a push-style check box whose Tag carries the zone's
        /// LEDInfo.
        /// </summary>
        private CheckBox Zone(string name, LEDZone zone)
        {
            CheckBox ck = Make<CheckBox>(name, zone.ToString());
            ck.Appearance = Appearance.Button;
            ck.Size = new Size(50, 28);
            ck.Tag = new LEDInfo { Zone = zone, SelectedImage = new Bitmap(16, 16), DisableImage = new Bitmap(16, 16) };
            ck.CheckedChanged += (s, e) =>
            {
                ((LEDInfo)ck.Tag).IsSelected = ck.Checked;
                // IsSelected is updated even while loading, so the zones array matches the
                // buttons; only the command is held back. Any one toggle sends the state of all
                // four zones.
                if (!loading)
                    mcu.SetDiffuseLightSwitch(zones[0].IsSelected, zones[1].IsSelected, zones[2].IsSelected, zones[3].IsSelected);
            };
            return ck;
        }

        /// <summary>Reads the lighting setup and the state of both lights from the MCU.</summary>
        protected override async void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            try
            {
                // The three reads run one after another, and each awaits the previous one.
                LightingConfig config = await mcu.GetLightingConfig();
                DiffuseLight diffuse = await mcu.GetDiffuseLightStatus();
                NearCoaxialLignt near = await mcu.GetNearCoaxialLigntStatus();
                // The form can close during the awaits; its disposed controls are then left alone,
                // and finally still clears loading.
                if (IsDisposed) return;
                loading = true;
                if (config != null)
                {
                    tbDiffuse.Minimum = tbNearCoaxial.Minimum = config.MinBrightness;
                    // Keeps Maximum at least Minimum: limits of 10 and 5 give a range of 10 to 10.
                    tbDiffuse.Maximum = tbNearCoaxial.Maximum = Math.Max(config.MinBrightness, config.MaxBrightness);
                    cbConfig.Items.Clear();
                    // One entry per configuration: a ConfigCount of 3 gives "1", "2" and "3".
                    for (int i = 1; i <= config.ConfigCount; i++) cbConfig.Items.Add(i.ToString());
                    // An ID outside 1..ConfigCount leaves the freshly cleared list with no
                    // selection.
                    if (config.ID >= 1 && config.ID <= config.ConfigCount) cbConfig.SelectedIndex = config.ID - 1;
                }
                if (diffuse != null)
                {
                    ckLeft.Checked = diffuse.LeftSwitch;
                    ckTop.Checked = diffuse.TopSwitch;
                    ckRight.Checked = diffuse.RightSwitch;
                    ckBottom.Checked = diffuse.BottomSwitch;
                    // Clamped into the track bar's range, which rejects values outside it: with a
                    // range of 0 to 100, a reading of 180 shows as 100.
                    tbDiffuse.Value = Math.Max(tbDiffuse.Minimum, Math.Min(tbDiffuse.Maximum, diffuse.Brightness));
                }
                if (near != null)
                {
                    ckNearCoaxial.Checked = near.Switch;
                    tbNearCoaxial.Value = Math.Max(tbNearCoaxial.Minimum, Math.Min(tbNearCoaxial.Maximum, near.Brightness));
                }
            }
            catch (Exception ex)
            {
                // A failed read only goes to the console; the controls keep whatever was filled
                // before the failure.
                Console.WriteLine(ex);
            }
            finally
            {
                // Runs on success, on failure and on the disposed return, so user changes always
                // reach the MCU afterwards.
                loading = false;
            }
        }
    }
}
