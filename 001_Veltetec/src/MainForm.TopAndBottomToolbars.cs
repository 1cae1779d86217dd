/*
 * Builds and wires the main window's top and bottom toolbars and opens the child windows listed in
 * the menu. setObuttomImage places buttons into the two flow panels at fixed child indices, gives
 * them the menu button's 50x50 size and the form's colours, sizes the top panel from its control
 * count, and loads per-state icons from embedded resources. setObuttomVoid attaches the click and
 * zoom handlers. The handlers share the window fields: the two settings entries replace the single
 * AdtSettingform, the draw-tool and result entries bring back a live window, and the calibration
 * entry opens nothing while one is still live.
 */
using System;
using System.Linq;

using System.Windows.Forms;
using System.Drawing;

using Veltetec.oTool;
using OpenCvSharp;
using Veltetec.oComponent;


using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization.Json;//支持json
using System.Runtime.Serialization.Formatters.Binary;//支持二进制
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.ComponentModel.Design;
using Size = System.Drawing.Size;

namespace Veltetec
{
    public partial class MainForm
    {
        /// <summary>
        /// Each Add is followed by SetChildIndex because a FlowLayoutPanel lays children out in
        /// collection order, so this pins the top bar to a fixed left-to-right order, menu first
        /// (0) through btautoqiaozhinsheng last (15).
        /// </summary>
        private void setObuttomImage()
        {
            this.Controls.Add(UI_1_Top);
            this.Controls.Add(UI_1_bonttom);
            // These five buttons are forced visible here, so they show in the top bar however they
            // were set up before this call.
            btmnMenu.Visible = btMeasueLine.Visible = btMeasuePolygon.Visible = btautoqiaozhinsheng.Visible = btMeasuScale.Visible = true;

            UI_1_Top.Controls.Add(btmnMenu);
            UI_1_Top.Controls.SetChildIndex(btmnMenu, 0);

            UI_1_Top.Controls.Add(btsave);
            UI_1_Top.Controls.SetChildIndex(btsave, 1);

            UI_1_Top.Controls.Add(btReCamera);
            UI_1_Top.Controls.SetChildIndex(btReCamera, 2);

            UI_1_Top.Controls.Add(btOpenFile);
            UI_1_Top.Controls.SetChildIndex(btOpenFile, 3);

            UI_1_Top.Controls.Add(btUndo);
            UI_1_Top.Controls.SetChildIndex(btUndo, 4);

            UI_1_Top.Controls.Add(btRedo);
            UI_1_Top.Controls.SetChildIndex(btRedo, 5);

            UI_1_Top.Controls.Add(btDel);
            UI_1_Top.Controls.SetChildIndex(btDel, 6);

            UI_1_Top.Controls.Add(btinsterFont);
            UI_1_Top.Controls.SetChildIndex(btinsterFont, 7);

            UI_1_Top.Controls.Add(btTRetLine);
            UI_1_Top.Controls.SetChildIndex(btTRetLine, 8);

            UI_1_Top.Controls.Add(btMeasueLine);
            UI_1_Top.Controls.SetChildIndex(btMeasueLine, 9);

            UI_1_Top.Controls.Add(btMeasuePolygon);
            UI_1_Top.Controls.SetChildIndex(btMeasuePolygon, 10);

            UI_1_Top.Controls.Add(btMeasuScale);
            UI_1_Top.Controls.SetChildIndex(btMeasuScale, 11);

            UI_1_Top.Controls.Add(btqiaozhinsheng);
            UI_1_Top.Controls.SetChildIndex(btqiaozhinsheng, 12);

            UI_1_Top.Controls.Add(btDrag);
            UI_1_Top.Controls.SetChildIndex(btDrag, 13);

            UI_1_Top.Controls.Add(btefModifyReSize);
            UI_1_Top.Controls.SetChildIndex(btefModifyReSize, 14);

            UI_1_Top.Controls.Add(btautoqiaozhinsheng);
            UI_1_Top.Controls.SetChildIndex(btautoqiaozhinsheng, 15);

            // These bottom-bar buttons are hidden, while the separator line under the bottom bar
            // is shown.
            btFileManageForm.Visible = btDianPingNew.Visible =  btTabPicMes_2.Visible=btTabPicMes_1.Visible = false;
            UI_1_bonttom_line.Visible = true;
            
            // Only three buttons are placed in the bottom bar; index 5 for btqeiqi depends on how
            // many controls the panel already holds, so its slot shifts if earlier children are
            // added or removed.
            UI_1_bonttom.Controls.Add(btfitFilp);
            UI_1_bonttom.Controls.SetChildIndex(btfitFilp, 0);

            UI_1_bonttom.Controls.Add(btFitMirrow);
            UI_1_bonttom.Controls.SetChildIndex(btFitMirrow, 1);
            
            UI_1_bonttom.Controls.Add(btqeiqi); 
            UI_1_bonttom.Controls.SetChildIndex(btqeiqi, 5);

            // The menu button's size is the template: every top-bar control gets it, and the
            // panel's height and width below are derived from it.
            btmnMenu.Size = new Size(50, 50);
            foreach (Control cc in this.UI_1_Top.Controls)
            {
                cc.BackColor = this.BackColor;
                cc.ForeColor = Color.White;
                cc.Size = btmnMenu.Size;
                cc.Margin = new Padding(0,1,0,0);
            }

            // Height is one pixel less than a button and width allows 53 px per control; with 16
            // controls in the top bar that gives 16 * (50 + 3) = 848 px wide and 49 px high.
            this.UI_1_Top.Height = btmnMenu.Size.Height -1;
            UI_1_Top.Width = UI_1_Top.Controls.Count * (btmnMenu.Size.Width+3);

            // In the bottom bar every control takes the colours, but only TipButtons are resized,
            // so other controls there keep their own size.
            foreach (Control cc in this.UI_1_bonttom.Controls)
            {
                cc.BackColor = this.BackColor;
                cc.ForeColor = Color.White;
                if (cc is TipButton)
                {
                    cc.Size = btmnMenu.Size;
                    cc.Margin = new Padding(0, 1, 0, 0);
                }
            }

            // These five buttons get white text here directly, whichever panel holds them.
            btSnapshot.ForeColor=this.btSetting.ForeColor = btContinueSnap.ForeColor = btRecord.ForeColor = btRighTop_tList.ForeColor = Color.White;


            // Each button gets four images from the folders SetIcoPath returns for the normal,
            // hover (cursor), selected (ing) and disabled states, always with the same file name
            // so the four states of one button match.
            String path = this.SetIcoPath(opath.Index);
            this.btmnMenu.ImageDefault = Rs.GetEmbeddedResourceImage(path + "菜单.png");
            path = this.SetIcoPath(opath.Index_cursor);
            this.btmnMenu.ImageOver = Rs.GetEmbeddedResourceImage(path + "菜单.png");
            path = this.SetIcoPath(opath.Index_ing);
            this.btmnMenu.ImageSelect = Rs.GetEmbeddedResourceImage(path + "菜单.png");
            path = this.SetIcoPath(opath.Index_disable);
            this.btmnMenu.ImageDisable = Rs.GetEmbeddedResourceImage(path + "菜单.png");

            path = this.SetIcoPath(opath.Index);
            this.btMeasueLine.ImageDefault = Rs.GetEmbeddedResourceImage(path + "直线测量.png");
            path = this.SetIcoPath(opath.Index_cursor);
            this.btMeasueLine.ImageOver = Rs.GetEmbeddedResourceImage(path + "直线测量.png");
            path = this.SetIcoPath(opath.Index_ing);
            this.btMeasueLine.ImageSelect = Rs.GetEmbeddedResourceImage(path + "直线测量.png");
            path = this.SetIcoPath(opath.Index_disable);
            this.btMeasueLine.ImageDisable = Rs.GetEmbeddedResourceImage(path + "直线测量.png");

            path = this.SetIcoPath(opath.Index);
            this.btMeasuePolygon.ImageDefault = Rs.GetEmbeddedResourceImage(path + "多边形.png");
            path = this.SetIcoPath(opath.Index_cursor);
            this.btMeasuePolygon.ImageOver = Rs.GetEmbeddedResourceImage(path + "多边形.png");
            path = this.SetIcoPath(opath.Index_ing);
            this.btMeasuePolygon.ImageSelect = Rs.GetEmbeddedResourceImage(path + "多边形.png");
            path = this.SetIcoPath(opath.Index_disable);
            this.btMeasuePolygon.ImageDisable = Rs.GetEmbeddedResourceImage(path + "多边形.png");


            path = this.SetIcoPath(opath.Index);
            this.btMeasuScale.ImageDefault = Rs.GetEmbeddedResourceImage(path + "比例尺.png");
            path = this.SetIcoPath(opath.Index_cursor);
            this.btMeasuScale.ImageOver = Rs.GetEmbeddedResourceImage(path + "比例尺.png");
            path = this.SetIcoPath(opath.Index_ing);
            this.btMeasuScale.ImageSelect = Rs.GetEmbeddedResourceImage(path + "比例尺.png");
            path = this.SetIcoPath(opath.Index_disable);
            this.btMeasuScale.ImageDisable = Rs.GetEmbeddedResourceImage(path + "比例尺.png");

            // The split-screen buttons use the normal-state image for all four states, so
            // hovering, selecting or disabling them does not change their icon.
            path = this.SetIcoPath(opath.Index);
            this.btnOneScreen.ImageDefault = this.btnOneScreen.ImageOver = this.btnOneScreen.ImageSelect = this.btnOneScreen.ImageDisable = Rs.GetEmbeddedResourceImage(path + "一分屏.png");
            path = this.SetIcoPath(opath.Index);
            this.btnTwoScreen.ImageDefault = this.btnTwoScreen.ImageOver = this.btnTwoScreen.ImageSelect = this.btnTwoScreen.ImageDisable = Rs.GetEmbeddedResourceImage(path + "二分屏.png");
            path = this.SetIcoPath(opath.Index);
            this.btnFourScreen.ImageDefault = this.btnFourScreen.ImageOver = this.btnFourScreen.ImageSelect = this.btnFourScreen.ImageDisable = Rs.GetEmbeddedResourceImage(path + "四分屏.png");

            // Actual size and fit to screen follow the same four-state pattern as the measuring
            // buttons above.
            path = this.SetIcoPath(opath.Index);
            this.btnActualSize.ImageDefault = Rs.GetEmbeddedResourceImage(path + "实际大小.png");
            path = this.SetIcoPath(opath.Index_cursor);
            this.btnActualSize.ImageOver = Rs.GetEmbeddedResourceImage(path + "实际大小.png");
            path = this.SetIcoPath(opath.Index_ing);
            this.btnActualSize.ImageSelect = Rs.GetEmbeddedResourceImage(path + "实际大小.png");
            path = this.SetIcoPath(opath.Index_disable);
            this.btnActualSize.ImageDisable = Rs.GetEmbeddedResourceImage(path + "实际大小.png");

            path = this.SetIcoPath(opath.Index);
            this.btnAdaptSize.ImageDefault = Rs.GetEmbeddedResourceImage(path + "适应屏幕.png");
            path = this.SetIcoPath(opath.Index_cursor);
            this.btnAdaptSize.ImageOver = Rs.GetEmbeddedResourceImage(path + "适应屏幕.png");
            path = this.SetIcoPath(opath.Index_ing);
            this.btnAdaptSize.ImageSelect  = Rs.GetEmbeddedResourceImage(path + "适应屏幕.png");
            path = this.SetIcoPath(opath.Index_disable);
            this.btnAdaptSize.ImageDisable = Rs.GetEmbeddedResourceImage(path + "适应屏幕.png");

        }

        /// <summary>
        /// Every handler is removed before it is added; removing a delegate that is not subscribed
        /// does nothing, so however many times this runs each event ends up with exactly one
        /// subscription and a click fires its handler once.
        /// </summary>
        private void setObuttomVoid()
        {
            this.btmnMenu.Click -= new System.EventHandler(this.btmnMenu_Click);
            this.btmnMenu.Click += new System.EventHandler(this.btmnMenu_Click);

            this.btMeasueLine.Click -= new System.EventHandler(this.btMeasueLine_Click);
            this.btMeasueLine.Click += new System.EventHandler(this.btMeasueLine_Click);

            this.btMeasuePolygon.Click -= new System.EventHandler(this.btMeasuePolygon_Click);
            this.btMeasuePolygon.Click += new System.EventHandler(this.btMeasuePolygon_Click);

            this.btMeasuScale.Click -= new System.EventHandler(this.btMeasuScale_Click);
            this.btMeasuScale.Click += new System.EventHandler(this.btMeasuScale_Click);

            // The size and split-screen buttons are wired to the handlers named for the
            // mnRight1Screen and mn1/2/4Screen menu items rather than to handlers of their own.
            this.btnActualSize.Click -= new System.EventHandler(this.mnRight1ScreenActual_Click);
            this.btnActualSize.Click += new System.EventHandler(this.mnRight1ScreenActual_Click);

            this.btnAdaptSize.Click -= new System.EventHandler(this.mnRight1ScreenFitSizeScale_Click);
            this.btnAdaptSize.Click += new System.EventHandler(this.mnRight1ScreenFitSizeScale_Click);

            this.btnOneScreen.Click -= new System.EventHandler(this.mn1Screen_Click);
            this.btnOneScreen.Click += new System.EventHandler(this.mn1Screen_Click);

            this.btnTwoScreen.Click -= new System.EventHandler(this.mn2Screen_Click);
            this.btnTwoScreen.Click += new System.EventHandler(this.mn2Screen_Click);

            this.btnFourScreen.Click -= new System.EventHandler(this.mn4Screen_Click);
            this.btnFourScreen.Click += new System.EventHandler(this.mn4Screen_Click);

            // The zoom track bar raises its custom TrackValueChaned event, which is handled by
            // trackZoom_TrackValueChaned further down.
            this.trackZoom.TrackValueChaned -= new System.EventHandler(this.trackZoom_TrackValueChaned);
            this.trackZoom.TrackValueChaned += new System.EventHandler(this.trackZoom_TrackValueChaned);

            // These five entries are ToolStripMenuItems in the menu opened by btmnMenu, not
            // toolbar buttons.
            this.btDiaoDinSetUp.Click -= new System.EventHandler(this.btDiaoDinSetUp_Click);
            this.btDiaoDinSetUp.Click += new System.EventHandler(this.btDiaoDinSetUp_Click);
            this.btTestReault.Click -= new System.EventHandler(this.btTestReault_Click);
            this.btTestReault.Click += new System.EventHandler(this.btTestReault_Click);

            this.btDrawToolSetUp.Click -= new System.EventHandler(this.btDrawToolSetUp_Click);
            this.btDrawToolSetUp.Click += new System.EventHandler(this.btDrawToolSetUp_Click);

            this.btSavePathSetup.Click -= new System.EventHandler(this.btSavePathSetup_Click);
            this.btSavePathSetup.Click += new System.EventHandler(this.btSavePathSetup_Click);

            this.btSavePictureFromat.Click -= new System.EventHandler(this.btSavePictureFromat_Click);
            this.btSavePictureFromat.Click += new System.EventHandler(this.btSavePictureFromat_Click);
          
        }
        /// <summary>
        /// Any live settings window is closed and replaced, so format and path settings never
        /// appear at the same time; the init call runs between construction and Show so the new
        /// form is configured before it appears.
        /// </summary>
        private void btSavePictureFromat_Click(object sender, EventArgs e)
        {
            if (AdtSettingform != null) if (!AdtSettingform.IsDisposed) AdtSettingform.Close();
            AdtSettingform = new AdtSettingForm();
            AdtSettingform_onlySetSnapFromtInit();

            AdtSettingform.Show(this);
        }
        /// <summary>
        /// Same replace-then-init sequence as the format entry, differing only in the init call, so
        /// the shared window shows only the save-path settings.
        /// </summary>
        private void btSavePathSetup_Click(object sender, EventArgs e)
        {
            if (AdtSettingform != null) if (!AdtSettingform.IsDisposed) AdtSettingform.Close();
            AdtSettingform = new AdtSettingForm();
            AdtSettingform_onlySetPicturePathInit();
            
            AdtSettingform.Show(this);
        }

        /// <summary>
        /// A live draw-tool window is reused: it is made visible, topmost and activated, and the
        /// method returns; only a null or disposed field leads to a new form, DrawToolSetformInit
        /// and Show.
        /// </summary>
        private void btDrawToolSetUp_Click(object sender, EventArgs e)
        {
            if (DarwToolSetform != null)if (!DarwToolSetform.IsDisposed){
                    DarwToolSetform.TopMost = true;
                    DarwToolSetform.Visible = true;
                    DarwToolSetform.Activate();
                    return;
                }
            DarwToolSetform = new DrawToolSetForm();
            DrawToolSetformInit();
            DarwToolSetform.Show(this);
        }

        /// <summary>
        /// Same reuse rule as the draw-tool window, applied to the floating result window and
        /// FloatResultFormInit.
        /// </summary>
        private void btTestReault_Click(object sender, EventArgs e)
        {
            if (floatResultForm != null) if (!floatResultForm.IsDisposed){
                    floatResultForm.TopMost = true;
                    floatResultForm.Visible = true;
                    floatResultForm.Activate();
                    return;
                }
            floatResultForm = new FloatResultForm();
            FloatResultFormInit();
            floatResultForm.Show(this);
        }

        /// <summary>
        /// Unlike the draw-tool and result windows, a live calibration window is neither replaced
        /// nor brought to the front; the click simply returns.
        /// </summary>
        private void btDiaoDinSetUp_Click(object sender, EventArgs e)
        {
            if (cf != null) if (!cf.IsDisposed) return;
            cf = new CalibrationForm();
            CalibrationSetting();
            cf.Show(this);
        }

        /// <summary>
        /// The track bar is disabled while the zoom is applied, so it takes no user input until the
        /// work below is done and it is re-enabled at the end.
        /// </summary>
        private void trackZoom_TrackValueChaned(object sender, EventArgs e)
        {
            this.trackZoom.Enabled = false;
            // The value is copied into the lower toolbar's Tezoom and that control's change
            // handler is called directly with null event args, so this slider and Tezoom share the
            // zoom logic in DocTezoom_ValueChaned.
            this.DoctheLowerToolbar.Tezoom.Value = trackZoom.Value;
            DocTezoom_ValueChaned(this.DoctheLowerToolbar.Tezoom, null);
            this.spEx3.Refresh();
            
           // The one-screen size is recalculated only when a single screen is shown; in the two-
           // and four-screen layouts only the refresh above happens.
           if(this.wnds.ScreenNumber==1)
            {
                IPCam_MultipleScreen_OneScreen_Size();
            }
            this.trackZoom.Enabled = true;
        }
        /// <summary>
        /// The menu is shown at the right edge of the menu button, at x = panel X + button X +
        /// button width and y = panel Y + button Y; with the panel at (0, 0) and the button at (0,
        /// 1), 50 wide, it opens at (50, 1).
        /// </summary>
        private void btmnMenu_Click(object sender, EventArgs e)
        {
            mnbtmnMenu1.ForeColor = this.ForeColor;
            mnbtmnMenu1.Show(UI_1_Top.Location.X + btmnMenu.Location.X + btmnMenu.Width, UI_1_Top.Location.Y + this.btmnMenu.Location.Y);
        }

        private void setObuutomLange()
        {
        }
    }
}
