using Veltetec.oComponent;
using Veltetec.oTool;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Net.Sockets;
using System.Windows.Forms;
using ThoughtWorks.QRCode.Codec;
using System.Security.Cryptography;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter,IMyParentForm
    {
        /// <summary>
        /// Resource keys follow control names, so renaming a control breaks its image and OcxState
        /// lookups.
        /// </summary>
        private void InitializeComponentPart4()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));

            this.btnFourScreen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnFourScreen.ExclusionContainer = this.UI_1_bonttom;
            this.btnFourScreen.ImageCur = ((System.Drawing.Image)(
                resources.GetObject("btnFourScreen.ImageCur")));
            this.btnFourScreen.ImageDefault = ((System.Drawing.Image)(
                resources.GetObject("btnFourScreen.ImageDefault")));
            this.btnFourScreen.ImageDisable = ((System.Drawing.Image)(
                resources.GetObject("btnFourScreen.ImageDisable")));
            this.btnFourScreen.ImageOver = ((System.Drawing.Image)(
                resources.GetObject("btnFourScreen.ImageOver")));
            this.btnFourScreen.ImageRect
                = new System.Drawing.Rectangle(0, 0, 50, 50);
            this.btnFourScreen.ImageSelect
                = ((System.Drawing.Image)(
                resources.GetObject("btnFourScreen.ImageSelect")));
            this.btnFourScreen.Location = new System.Drawing.Point(470, 2);
            this.btnFourScreen.Margin
                = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.btnFourScreen.Name = "btnFourScreen";
            this.btnFourScreen.Size = new System.Drawing.Size(50, 50);
            this.btnFourScreen.TabIndex = 124;

            this.btnFourScreen.Text = "设置";
            // 
            // UI_1_Top
            // 
            this.UI_1_Top.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.UI_1_Top.Location = new System.Drawing.Point(59, WM_LBUTTONDBLCLK);
            this.UI_1_Top.Name = "UI_1_Top";
            this.UI_1_Top.Size = new System.Drawing.Size(500, 53);
            this.UI_1_Top.TabIndex = 168;
            this.UI_1_Top.Visible = false; 
            // 
            // videoSourcePlayer1
            // 
            this.videoSourcePlayer1.Location = new System.Drawing.Point(565, CSIDL_COMMON_DOCUMENTS);
            this.videoSourcePlayer1.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.videoSourcePlayer1.Name = "videoSourcePlayer1";
            this.videoSourcePlayer1.Size = new System.Drawing.Size(141, 92);
            this.videoSourcePlayer1.TabIndex = 167;
            this.videoSourcePlayer1.Text = "videoSourcePlayer1";
            this.videoSourcePlayer1.VideoSource = null;
            this.videoSourcePlayer1.Visible = false;
            this.videoSourcePlayer1.NewFrame += new AForge.Controls.VideoSourcePlayer.NewFrameHandler(
                this.videoSourcePlayer1_NewFrame_1);
            // 
            // MultipleScreen
            // 
            this.MultipleScreen.Enabled = true;
            this.MultipleScreen.Location = new System.Drawing.Point(191, 375);
            this.MultipleScreen.Name = "MultipleScreen";
            this.MultipleScreen.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("MultipleScreen.OcxState")));
            this.MultipleScreen.Size = new System.Drawing.Size(360, 184);
            this.MultipleScreen.TabIndex = 166;
            this.MultipleScreen.Visible = false;
            // 
            // VideoDraw
            // 
            this.VideoDraw.Enabled = true;
            this.VideoDraw.Location = new System.Drawing.Point(DESKTOPHORZRES, 375);
            this.VideoDraw.Name = "VideoDraw";
            this.VideoDraw.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("VideoDraw.OcxState")));
            this.VideoDraw.Size = new System.Drawing.Size(360, 184);
            this.VideoDraw.TabIndex = 166;
            this.VideoDraw.Visible = false;
            // 
            // pnDoc9
            // 
            this.pnDoc9.Enabled = true;
            this.pnDoc9.Location = new System.Drawing.Point(53, 375);
            this.pnDoc9.Name = "pnDoc9";
            this.pnDoc9.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("pnDoc9.OcxState")));
            this.pnDoc9.Size = new System.Drawing.Size(360, 184);
            this.pnDoc9.TabIndex = 166;
            this.pnDoc9.Visible = false;
            this.pnDoc9.OnAddCalcEntity += new AxKoDrawLib._DKoDrawEvents_OnAddCalcEntityEventHandler(this.pnDoc9_OnAddCalcEntity);
            this.pnDoc9.OnCalcEntityChanged += new AxKoDrawLib._DKoDrawEvents_OnCalcEntityChangedEventHandler(this.pnDoc9_OnCalcEntityChanged);
            this.pnDoc9.OnZoomChanged += new AxKoDrawLib._DKoDrawEvents_OnZoomChangedEventHandler(this.pnDoc9_OnZoomChanged);
            // 
            // pnDoc8
            // 
            this.pnDoc8.Enabled = true;
            this.pnDoc8.Location = new System.Drawing.Point(WM_KEYDOWN, 330);
            this.pnDoc8.Name = "pnDoc8";
            this.pnDoc8.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("pnDoc8.OcxState")));
            this.pnDoc8.Size = new System.Drawing.Size(360, 184);
            this.pnDoc8.TabIndex = 166;
            this.pnDoc8.Visible = false;
            this.pnDoc8.OnAddCalcEntity += new AxKoDrawLib._DKoDrawEvents_OnAddCalcEntityEventHandler(this.pnDoc8_OnAddCalcEntity);
            this.pnDoc8.OnCalcEntityChanged += new AxKoDrawLib._DKoDrawEvents_OnCalcEntityChangedEventHandler(this.pnDoc8_OnCalcEntityChanged);
            this.pnDoc8.OnZoomChanged += new AxKoDrawLib._DKoDrawEvents_OnZoomChangedEventHandler(this.pnDoc8_OnZoomChanged);
            // 
            // pnDoc7
            // 
            this.pnDoc7.Enabled = true;
            this.pnDoc7.Location = new System.Drawing.Point(191, 330);
            this.pnDoc7.Name = "pnDoc7";
            this.pnDoc7.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("pnDoc7.OcxState")));
            this.pnDoc7.Size = new System.Drawing.Size(360, 184);
            this.pnDoc7.TabIndex = 166;
            this.pnDoc7.Visible = false;
            this.pnDoc7.OnAddCalcEntity += new AxKoDrawLib._DKoDrawEvents_OnAddCalcEntityEventHandler(this.pnDoc7_OnAddCalcEntity);
            this.pnDoc7.OnCalcEntityChanged += new AxKoDrawLib._DKoDrawEvents_OnCalcEntityChangedEventHandler(this.pnDoc7_OnCalcEntityChanged);
            this.pnDoc7.OnZoomChanged += new AxKoDrawLib._DKoDrawEvents_OnZoomChangedEventHandler(this.pnDoc7_OnZoomChanged);
            // 
            // pnDoc4
            // 
            this.pnDoc4.Enabled = true;
            this.pnDoc4.Location = new System.Drawing.Point(WM_KEYDOWN, 291);
            this.pnDoc4.Name = "pnDoc4";
            this.pnDoc4.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("pnDoc4.OcxState")));
            this.pnDoc4.Size = new System.Drawing.Size(360, 184);
            this.pnDoc4.TabIndex = 166;
            this.pnDoc4.Visible = false;
            this.pnDoc4.OnAddCalcEntity += new AxKoDrawLib._DKoDrawEvents_OnAddCalcEntityEventHandler(this.pnDoc4_OnAddCalcEntity);
            this.pnDoc4.OnCalcEntityChanged += new AxKoDrawLib._DKoDrawEvents_OnCalcEntityChangedEventHandler(this.pnDoc4_OnCalcEntityChanged);
            this.pnDoc4.OnZoomChanged += new AxKoDrawLib._DKoDrawEvents_OnZoomChangedEventHandler(this.pnDoc4_OnZoomChanged);
            this.pnDoc4.OnCreateDemarcate += new AxKoDrawLib._DKoDrawEvents_OnCreateDemarcateEventHandler(this.pnDoc4_OnCreateDemarcate);
            // 
            // pnDoc6
            // 
            this.pnDoc6.Enabled = true;
            this.pnDoc6.Location = new System.Drawing.Point(DESKTOPHORZRES, 330);
            this.pnDoc6.Name = "pnDoc6";
            this.pnDoc6.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("pnDoc6.OcxState")));
            this.pnDoc6.Size = new System.Drawing.Size(360, 184);
            this.pnDoc6.TabIndex = 166;
            this.pnDoc6.Visible = false;
            this.pnDoc6.OnAddCalcEntity += new AxKoDrawLib._DKoDrawEvents_OnAddCalcEntityEventHandler(this.pnDoc6_OnAddCalcEntity);
            this.pnDoc6.OnCalcEntityChanged += new AxKoDrawLib._DKoDrawEvents_OnCalcEntityChangedEventHandler(this.pnDoc6_OnCalcEntityChanged);
            this.pnDoc6.OnZoomChanged += new AxKoDrawLib._DKoDrawEvents_OnZoomChangedEventHandler(this.pnDoc6_OnZoomChanged);
            // 
            // pnDoc3
            // 
            this.pnDoc3.Enabled = true;
            this.pnDoc3.Location = new System.Drawing.Point(191, 291);
            this.pnDoc3.Name = "pnDoc3";
            this.pnDoc3.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("pnDoc3.OcxState")));
            this.pnDoc3.Size = new System.Drawing.Size(360, 184);
            this.pnDoc3.TabIndex = 166;
            this.pnDoc3.Visible = false;
            this.pnDoc3.OnAddCalcEntity += new AxKoDrawLib._DKoDrawEvents_OnAddCalcEntityEventHandler(this.pnDoc3_OnAddCalcEntity);
            this.pnDoc3.OnCalcEntityChanged += new AxKoDrawLib._DKoDrawEvents_OnCalcEntityChangedEventHandler(this.pnDoc3_OnCalcEntityChanged);
            this.pnDoc3.OnZoomChanged += new AxKoDrawLib._DKoDrawEvents_OnZoomChangedEventHandler(this.pnDoc3_OnZoomChanged);
            this.pnDoc3.OnCreateDemarcate += new AxKoDrawLib._DKoDrawEvents_OnCreateDemarcateEventHandler(this.pnDoc3_OnCreateDemarcate);
            // 
            // pnDoc5
            // 
            this.pnDoc5.Enabled = true;
            this.pnDoc5.Location = new System.Drawing.Point(53, 330);
            this.pnDoc5.Name = "pnDoc5";
            this.pnDoc5.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("pnDoc5.OcxState")));
            this.pnDoc5.Size = new System.Drawing.Size(360, 184);
            this.pnDoc5.TabIndex = 166;
            this.pnDoc5.Visible = false;
            this.pnDoc5.OnAddCalcEntity += new AxKoDrawLib._DKoDrawEvents_OnAddCalcEntityEventHandler(this.pnDoc5_OnAddCalcEntity);
            this.pnDoc5.OnCalcEntityChanged += new AxKoDrawLib._DKoDrawEvents_OnCalcEntityChangedEventHandler(this.pnDoc5_OnCalcEntityChanged);
            this.pnDoc5.OnZoomChanged += new AxKoDrawLib._DKoDrawEvents_OnZoomChangedEventHandler(this.pnDoc5_OnZoomChanged);
            // 
            // pnDoc2
            // 
            this.pnDoc2.Enabled = true;
            this.pnDoc2.Location = new System.Drawing.Point(DESKTOPHORZRES, 291);
            this.pnDoc2.Name = "pnDoc2";
            this.pnDoc2.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("pnDoc2.OcxState")));
            this.pnDoc2.Size = new System.Drawing.Size(360, 184);
            this.pnDoc2.TabIndex = 166;
            this.pnDoc2.Visible = false;
            this.pnDoc2.OnAddCalcEntity += new AxKoDrawLib._DKoDrawEvents_OnAddCalcEntityEventHandler(this.pnDoc2_OnAddCalcEntity);
            this.pnDoc2.OnCalcEntityChanged += new AxKoDrawLib._DKoDrawEvents_OnCalcEntityChangedEventHandler(this.pnDoc2_OnCalcEntityChanged);
            this.pnDoc2.OnZoomChanged += new AxKoDrawLib._DKoDrawEvents_OnZoomChangedEventHandler(this.pnDoc2_OnZoomChanged);
            this.pnDoc2.OnCreateDemarcate += new AxKoDrawLib._DKoDrawEvents_OnCreateDemarcateEventHandler(this.pnDoc2_OnCreateDemarcate);
            // 
            // pnDoc1
            // 
            this.pnDoc1.Enabled = true;
            this.pnDoc1.Location = new System.Drawing.Point(53, 291);
            this.pnDoc1.Name = "pnDoc1";
            this.pnDoc1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("pnDoc1.OcxState")));
            this.pnDoc1.Size = new System.Drawing.Size(360, 184);
            this.pnDoc1.TabIndex = 166;
            this.pnDoc1.Visible = false;
            this.pnDoc1.OnAddCalcEntity += new AxKoDrawLib._DKoDrawEvents_OnAddCalcEntityEventHandler(this.pnDoc1_OnAddCalcEntity);
            this.pnDoc1.OnCalcEntityChanged += new AxKoDrawLib._DKoDrawEvents_OnCalcEntityChangedEventHandler(this.pnDoc1_OnCalcEntityChanged);
            this.pnDoc1.OnZoomChanged += new AxKoDrawLib._DKoDrawEvents_OnZoomChangedEventHandler(this.pnDoc1_OnZoomChanged);
            this.pnDoc1.OnCreateDemarcate += new AxKoDrawLib._DKoDrawEvents_OnCreateDemarcateEventHandler(this.pnDoc1_OnCreateDemarcate);
            // 
            // pb_SSKDK0
            // 
            this.pb_SSKDK0.BackColor = System.Drawing.Color.Transparent;
            this.pb_SSKDK0.Controls.Add(this.btMeasuScale);
            this.pb_SSKDK0.Controls.Add(this.btMeasuePolygon);
            this.pb_SSKDK0.Controls.Add(this.btMeasueLine);
            this.pb_SSKDK0.Controls.Add(this.btmnMenu);
            this.pb_SSKDK0.Location = new System.Drawing.Point(59, 97);
            this.pb_SSKDK0.Name = "pb_SSKDK0";
            this.pb_SSKDK0.Size = new System.Drawing.Size(445, 110);
            this.pb_SSKDK0.TabIndex = 165;
            this.pb_SSKDK0.Visible = false;
            this.pb_SSKDK0.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pb_SSKDK0_MouseDown);
            this.pb_SSKDK0.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pb_SSKDK0_MouseMove);
            this.pb_SSKDK0.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pb_SSKDK0_MouseUp);
            // 
            // btMeasuScale
            // 
            this.btMeasuScale.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btMeasuScale.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.btMeasuScale.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btMeasuScale.ExclusionContainer = this.pb_SSKDK0;
            this.btMeasuScale.ImageCur = ((System.Drawing.Image)(resources.GetObject("btMeasuScale.ImageCur")));
            this.btMeasuScale.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btMeasuScale.ImageDefault")));
            this.btMeasuScale.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btMeasuScale.ImageDisable")));
            this.btMeasuScale.ImageOver = ((System.Drawing.Image)(resources.GetObject("btMeasuScale.ImageOver")));
            this.btMeasuScale.ImageRect = new System.Drawing.Rectangle(0, 0, 50, 50);
            this.btMeasuScale.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btMeasuScale.ImageSelect")));
            this.btMeasuScale.Location = new System.Drawing.Point(178, 2);
            this.btMeasuScale.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.btMeasuScale.Name = "btMeasuScale";
            this.btMeasuScale.Size = new System.Drawing.Size(50, 50);
            this.btMeasuScale.TabIndex = 119;
            this.btMeasuScale.Text = "设置";
            this.btMeasuScale.Visible = false;
            // 
            // btMeasuePolygon
            // 
            this.btMeasuePolygon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btMeasuePolygon.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.btMeasuePolygon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btMeasuePolygon.ExclusionContainer = this.pb_SSKDK0;
            this.btMeasuePolygon.ImageCur = ((System.Drawing.Image)(resources.GetObject("btMeasuePolygon.ImageCur")));
            this.btMeasuePolygon.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btMeasuePolygon.ImageDefault")));
            this.btMeasuePolygon.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btMeasuePolygon.ImageDisable")));
            this.btMeasuePolygon.ImageOver = ((System.Drawing.Image)(resources.GetObject("btMeasuePolygon.ImageOver")));
            this.btMeasuePolygon.ImageRect = new System.Drawing.Rectangle(0, 0, 50, 50);
            this.btMeasuePolygon.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btMeasuePolygon.ImageSelect")));
            this.btMeasuePolygon.Location = new System.Drawing.Point(122, 2);
            this.btMeasuePolygon.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.btMeasuePolygon.Name = "btMeasuePolygon";
            this.btMeasuePolygon.Size = new System.Drawing.Size(50, 50);
            this.btMeasuePolygon.TabIndex = 118;
            this.btMeasuePolygon.Text = "设置";
            this.btMeasuePolygon.Visible = false;
            // 
            // btMeasueLine
            // 
            this.btMeasueLine.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btMeasueLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.btMeasueLine.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btMeasueLine.ExclusionContainer = this.pb_SSKDK0;
            this.btMeasueLine.ImageCur = ((System.Drawing.Image)(resources.GetObject("btMeasueLine.ImageCur")));
            this.btMeasueLine.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btMeasueLine.ImageDefault")));
            this.btMeasueLine.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btMeasueLine.ImageDisable")));
            this.btMeasueLine.ImageOver = ((System.Drawing.Image)(resources.GetObject("btMeasueLine.ImageOver")));
            this.btMeasueLine.ImageRect = new System.Drawing.Rectangle(0, 0, 50, 50);
            this.btMeasueLine.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btMeasueLine.ImageSelect")));
            this.btMeasueLine.Location = new System.Drawing.Point(66, 2);
            this.btMeasueLine.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.btMeasueLine.Name = "btMeasueLine";
            this.btMeasueLine.Size = new System.Drawing.Size(50, 50);
            this.btMeasueLine.TabIndex = 117;
            this.btMeasueLine.Text = "设置";
            this.btMeasueLine.Visible = false;
            // 
            // btmnMenu
            // 
            this.btmnMenu.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btmnMenu.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.btmnMenu.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btmnMenu.ExclusionContainer = this.pb_SSKDK0;
            this.btmnMenu.ImageCur = ((System.Drawing.Image)(resources.GetObject("btmnMenu.ImageCur")));
            this.btmnMenu.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btmnMenu.ImageDefault")));
            this.btmnMenu.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btmnMenu.ImageDisable")));
            this.btmnMenu.ImageOver = ((System.Drawing.Image)(resources.GetObject("btmnMenu.ImageOver")));
            this.btmnMenu.ImageRect = new System.Drawing.Rectangle(0, 0, 50, 50);
            this.btmnMenu.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btmnMenu.ImageSelect")));
            this.btmnMenu.Location = new System.Drawing.Point(3, 2);
            this.btmnMenu.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.btmnMenu.Name = "btmnMenu";
            this.btmnMenu.Size = new System.Drawing.Size(50, 50);
            this.btmnMenu.TabIndex = 116;
            this.btmnMenu.Text = "设置";
            this.btmnMenu.Visible = false;
            // 
            // lbZoom_Display
            // 
            this.lbZoom_Display.AutoSize = true;
            this.lbZoom_Display.BackColor = System.Drawing.Color.Transparent;
            this.lbZoom_Display.Location = new System.Drawing.Point(573, 499);
            this.lbZoom_Display.Name = "lbZoom_Display";
            this.lbZoom_Display.Size = new System.Drawing.Size(44, 18);
            this.lbZoom_Display.TabIndex = 164;
            this.lbZoom_Display.Text = "zoom";
            this.lbZoom_Display.Visible = false;
            this.lbZoom_Display.VisibleChanged += new System.EventHandler(this.lbZoom_Display_VisibleChanged);
            // 
            // tabMacpic
            // 
            this.tabMacpic.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.tabMacpic.Location = new System.Drawing.Point(32743, 32767);
            this.tabMacpic.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tabMacpic.Name = "tabMacpic";
            this.tabMacpic.Size = new System.Drawing.Size(188, CSIDL_COMMON_DESKTOPDIRECTORY);
            this.tabMacpic.TabIndex = 1;
            // 
            // isBlack_peanl
            // 
            this.isBlack_peanl.BackColor = System.Drawing.Color.Black;
            this.isBlack_peanl.Controls.Add(this.PrintStarting);
            this.isBlack_peanl.Location = new System.Drawing.Point(465, 341);
            this.isBlack_peanl.Name = "isBlack_peanl";
            this.isBlack_peanl.Size = new System.Drawing.Size(94, 59);
            this.isBlack_peanl.TabIndex = 162;
            this.isBlack_peanl.Visible = false;
            // 
            // PrintStarting
            // 
            this.PrintStarting.AutoSize = true;
            this.PrintStarting.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
            this.PrintStarting.Location = new System.Drawing.Point(26, 19);
            this.PrintStarting.Name = "PrintStarting";
            this.PrintStarting.Size = new System.Drawing.Size(53, 18);
            this.PrintStarting.TabIndex = 0;
            this.PrintStarting.Text = "     ";
            this.PrintStarting.Visible = false;
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(403, 262);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(101, 23);
            this.button5.TabIndex = 104;
            this.button5.Text = "test";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Visible = false;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // btlayoutForm
            // 
            this.btlayoutForm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btlayoutForm.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
            this.btlayoutForm.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btlayoutForm.ExclusionContainer = this.spEx1.Panel1;
            this.btlayoutForm.ImageCur = ((System.Drawing.Image)(resources.GetObject("btlayoutForm.ImageCur")));
            this.btlayoutForm.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btlayoutForm.ImageDefault")));
            this.btlayoutForm.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btlayoutForm.ImageDisable")));
            this.btlayoutForm.ImageOver = ((System.Drawing.Image)(resources.GetObject("btlayoutForm.ImageOver")));
            this.btlayoutForm.ImageRect = new System.Drawing.Rectangle(0, 0, MAX_PUSH_NUM, 22);
            this.btlayoutForm.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btlayoutForm.ImageSelect")));
            this.btlayoutForm.Location = new System.Drawing.Point(152, 32767);
            this.btlayoutForm.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.btlayoutForm.Name = "btlayoutForm";
            this.btlayoutForm.Size = new System.Drawing.Size(MAX_PUSH_NUM, 22);
            this.btlayoutForm.TabIndex = 115;
            this.btlayoutForm.Text = "布局图1";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(42, 518);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(76, 28);
            this.textBox1.TabIndex = 105;
            this.textBox1.Text = "1";
            this.textBox1.Visible = false;
            this.textBox1.WordWrap = false;
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(326, 545); 
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(97, 28);
            this.textBox2.TabIndex = 106;
            this.textBox2.Visible = false;
            // 
            // button3
            // 
            this.button3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.button3.Location = new System.Drawing.Point(143, WM_LBUTTONDOWN);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(105, 26);
            this.button3.TabIndex = 19;
            this.button3.Text = "内部测试按钮";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Visible = false;
            this.button3.Click += new EventHandler(this.button3_Click);
            // 
            // cbVideoDevice
            // 
            this.cbVideoDevice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbVideoDevice.BackColor = System.Drawing.Color.FromArgb(22, 22, 22);
            this.cbVideoDevice.BellSizeF = new SizeF(0, 0);
            this.cbVideoDevice.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbVideoDevice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVideoDevice.ForeColor = System.Drawing.Color.White;
            this.cbVideoDevice.FormattingEnabled = true;
            this.cbVideoDevice.ImageList = null;
            this.cbVideoDevice.Location = new System.Drawing.Point(32670, 547);
            this.cbVideoDevice.Name = "cbVideoDevice";
            this.cbVideoDevice.Size = new System.Drawing.Size(151, 29);
            this.cbVideoDevice.TabIndex = 96;
            // 
            // TopMsgText
            // 
            this.TopMsgText.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.TopMsgText.AutoSize = true;
            this.TopMsgText.Location = new System.Drawing.Point(32719, 32740);
            this.TopMsgText.Name = "TopMsgText";
            this.TopMsgText.Size = new System.Drawing.Size(143, 18);
            this.TopMsgText.TabIndex = 158;
            this.TopMsgText.Text = "点击恢复默认值.";
            this.TopMsgText.Visible = false;
            this.TopMsgText.VisibleChanged += new System.EventHandler(this.TopMsgText_VisibleChanged);
            // 
            // audiopanel
            // 
            this.audiopanel.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
            this.audiopanel.Location = new System.Drawing.Point(482, 127);
            this.audiopanel.Name = "audiopanel";
            this.audiopanel.Size = new System.Drawing.Size(65, 28);
            this.audiopanel.TabIndex = 157;
            this.audiopanel.Visible = false;
            // 
            // combox_auido_input_devices_
            // 
            this.combox_auido_input_devices_.FormattingEnabled = true;
            this.combox_auido_input_devices_.Location = new System.Drawing.Point(403, 35);
            this.combox_auido_input_devices_.Name = "combox_auido_input_devices_";
            this.combox_auido_input_devices_.Size = new System.Drawing.Size(135, 26);
            this.combox_auido_input_devices_.TabIndex = 156;
            this.combox_auido_input_devices_.Visible = false;
            this.combox_auido_input_devices_.SelectedIndexChanged += new System.EventHandler(this.combox_auido_input_devices__SelectedIndexChanged);
            // 
            // listStudentURL
            // 
            this.listStudentURL.FormattingEnabled = true;
            this.listStudentURL.HorizontalScrollbar = true;
            this.listStudentURL.ItemHeight = 18;
            this.listStudentURL.Location = new System.Drawing.Point(403, 405);
            this.listStudentURL.Margin = new System.Windows.Forms.Padding(2);
            this.listStudentURL.Name = "listStudentURL";
            this.listStudentURL.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listStudentURL.Size = new System.Drawing.Size(DESKTOPVERTRES, 58);
            this.listStudentURL.TabIndex = 154;
            this.listStudentURL.Visible = false;
            // 
            // ckSetupMode
            // 
            this.ckSetupMode.AutoSize = true;
            this.ckSetupMode.Location = new System.Drawing.Point(416, 106);
            this.ckSetupMode.Name = "ckSetupMode";
            this.ckSetupMode.Size = new System.Drawing.Size(124, 22);
            this.ckSetupMode.TabIndex = 156;
            this.ckSetupMode.Text = "Setup Mode";
            this.ckSetupMode.UseVisualStyleBackColor = true;
            this.ckSetupMode.Visible = false;
            // 
            // listStudentName
            // 
            this.listStudentName.FormattingEnabled = true;
            this.listStudentName.HorizontalScrollbar = true;
            this.listStudentName.ItemHeight = 18;
            this.listStudentName.Location = new System.Drawing.Point(292, 405);
            this.listStudentName.Margin = new System.Windows.Forms.Padding(2);
            this.listStudentName.Name = "listStudentName";
            this.listStudentName.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listStudentName.Size = new System.Drawing.Size(68, 58);
            this.listStudentName.TabIndex = 155;
            this.listStudentName.Visible = false;
            // 
            // txtInsertText
            // 
            this.txtInsertText.ForeColor = System.Drawing.Color.Black;
            this.txtInsertText.Location = new System.Drawing.Point(VERTRES, 22);
            this.txtInsertText.Multiline = true;
            this.txtInsertText.Name = "txtInsertText";
            this.txtInsertText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtInsertText.Size = new System.Drawing.Size(211, 63);
            this.txtInsertText.TabIndex = 150;
            this.txtInsertText.Visible = false;
            // 
            // btShow
            // 
            this.btShow.BackColor = System.Drawing.Color.Gray;
            this.btShow.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btShow.Exclusion = true;
            this.btShow.ExclusionContainer = this.tabVideoPage.Panel2;
            this.btShow.ImageCur = ((System.Drawing.Image)(resources.GetObject("btShow.ImageCur")));
            this.btShow.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btShow.ImageDefault")));
            this.btShow.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btShow.ImageDisable")));
            this.btShow.ImageOver = ((System.Drawing.Image)(resources.GetObject("btShow.ImageOver")));
            this.btShow.ImageRect = new System.Drawing.Rectangle(0, 0, 65, VK_ESCAPE);
            this.btShow.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btShow.ImageSelect")));
            this.btShow.Location = new System.Drawing.Point(403, 71);
            this.btShow.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.btShow.Name = "btShow";
            this.btShow.SelfLocking = true;
            this.btShow.Size = new System.Drawing.Size(65, VK_ESCAPE);
            this.btShow.TabIndex = 116;
            this.btShow.Text = "演示";
            this.btShow.Visible = false;
            // 
            // tabUpperToolbar1
            // 
            this.tabUpperToolbar1.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabUpperToolbar1.Controls.Add(this.tabPage26);
            this.tabUpperToolbar1.Controls.Add(this.tabPage27);
            this.tabUpperToolbar1.ItemSize = new System.Drawing.Size(0, 1);
            this.tabUpperToolbar1.Location = new System.Drawing.Point(288, 64);
            this.tabUpperToolbar1.Margin = new System.Windows.Forms.Padding(0);
            this.tabUpperToolbar1.Multiline = true;
            this.tabUpperToolbar1.Name = "tabUpperToolbar1";
            this.tabUpperToolbar1.Padding = new System.Drawing.Point(0, 0);
            this.tabUpperToolbar1.SelectedIndex = 0;
            this.tabUpperToolbar1.Size = new System.Drawing.Size(570, 30);
            this.tabUpperToolbar1.TabIndex = 0;
            // 
            // tabPage26
            // 
            this.tabPage26.Controls.Add(this.ToolEdit);
            this.tabPage26.Location = new System.Drawing.Point(4, 5);
            this.tabPage26.Name = "tabPage26";
            this.tabPage26.Size = new System.Drawing.Size(562, 21);
            this.tabPage26.TabIndex = 0;
            this.tabPage26.Text = "tabPage0";
            this.tabPage26.UseVisualStyleBackColor = true;
            // 
            // ToolEdit
            // 
            this.ToolEdit.Location = new System.Drawing.Point(2, -8);
            this.ToolEdit.Name = "ToolEdit";
            this.ToolEdit.Size = new System.Drawing.Size(577, 33);
            this.ToolEdit.TabIndex = 98;
            // 
            // tabPage27
            // 
            this.tabPage27.Controls.Add(this.DoctoolEdit);
            this.tabPage27.Location = new System.Drawing.Point(4, 5);
            this.tabPage27.Name = "tabPage27";
            this.tabPage27.Size = new System.Drawing.Size(562, 21);
            this.tabPage27.TabIndex = 1;
            this.tabPage27.Text = "tabPage1";
            this.tabPage27.UseVisualStyleBackColor = true;
            // 
            // DoctoolEdit
            //
            this.DoctoolEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.DoctoolEdit.BackColor = System.Drawing.SystemColors.Control;
            this.DoctoolEdit.Location = new System.Drawing.Point(2, -8);
            this.DoctoolEdit.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.DoctoolEdit.Name = "DoctoolEdit";
            this.DoctoolEdit.Size = new System.Drawing.Size(578, 33);
            this.DoctoolEdit.TabIndex = 3;
            this.DoctoolEdit.SelectedIndexChanged += new System.EventHandler(this.DoctoolEdit_SelectedIndexChanged);
            // 
            // mnGlobaSet
            // 
            this.mnGlobaSet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.mnGlobaSet.BackColor = System.Drawing.Color.Transparent;
            this.mnGlobaSet.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.mnGlobaSet.Dock = System.Windows.Forms.DockStyle.None;
            this.mnGlobaSet.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.mnGlobaSet.GripMargin = new System.Windows.Forms.Padding(2, 2, 0, 2);
            this.mnGlobaSet.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.mnGlobaSet.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnAdVancedSetting});
            this.mnGlobaSet.Location = new System.Drawing.Point(1518, 6);
            this.mnGlobaSet.Name = "mnGlobaSet";
            this.mnGlobaSet.Padding = new System.Windows.Forms.Padding(6, 3, 0, 3);
            this.mnGlobaSet.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.mnGlobaSet.Size = new System.Drawing.Size(202, 24);
            this.mnGlobaSet.TabIndex = 77;
            this.mnGlobaSet.Text = "mnGlobaSet";
            // 
            // mnAdVancedSetting
            // 
            this.mnAdVancedSetting.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("mnAdVancedSetting.BackgroundImage")));
            this.mnAdVancedSetting.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.mnAdVancedSetting.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mnAdVancedSetting.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnSetting,
            this.mnLanguage,
            this.tsmnHelp,
            this.tsmnAbout});
            this.mnAdVancedSetting.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.mnAdVancedSetting.Image = ((System.Drawing.Image)(resources.GetObject("mnAdVancedSetting.Image")));
            this.mnAdVancedSetting.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnAdVancedSetting.Name = "mnAdVancedSetting";
            this.mnAdVancedSetting.Size = new System.Drawing.Size(39, 19);
            this.mnAdVancedSetting.Tag = "";
            this.mnAdVancedSetting.Text = "高级选项";
            this.mnAdVancedSetting.Visible = false;
            // 
            // mnSetting
            // 
            this.mnSetting.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.mnSetting.Name = "mnSetting";
            this.mnSetting.Size = new System.Drawing.Size(142, 34);
            this.mnSetting.Text = "设置";
            // 
            // mnLanguage
            // 
            this.mnLanguage.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmnChinesePRC,
            this.tsmnChineseTai,
            this.tsmnEgnlish,
            this.tsmnJapanese,
            this.tsmnSweden,
            this.tsmnDeutsch,
            this.tsmnRussian,
            this.tsmnPortuguese,
            this.tsmnSpanish});
            this.mnLanguage.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.mnLanguage.Name = "mnLanguage";
            this.mnLanguage.Size = new System.Drawing.Size(142, 34);
            this.mnLanguage.Text = "语言";
            // 
            // tsmnChinesePRC
            // 
            this.tsmnChinesePRC.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.tsmnChinesePRC.Name = "tsmnChinesePRC";
            this.tsmnChinesePRC.Size = new System.Drawing.Size(178, 34);
            this.tsmnChinesePRC.Text = "中文简体";
            // 
            // tsmnChineseTai
            // 
            this.tsmnChineseTai.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.tsmnChineseTai.Name = "tsmnChineseTai";
            this.tsmnChineseTai.Size = new System.Drawing.Size(178, 34);
            this.tsmnChineseTai.Text = "中文繁体";
            this.tsmnChineseTai.Visible = false;
            // 
            // tsmnEgnlish
            // 
            this.tsmnEgnlish.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.tsmnEgnlish.Name = "tsmnEgnlish";
            this.tsmnEgnlish.Size = new System.Drawing.Size(178, 34);
            this.tsmnEgnlish.Text = "英语";
            // 
            // tsmnJapanese
            // 
            this.tsmnJapanese.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.tsmnJapanese.Name = "tsmnJapanese";
            this.tsmnJapanese.Size = new System.Drawing.Size(178, 34);
            this.tsmnJapanese.Text = "日语";
            // 
            // tsmnSweden
            // 
            this.tsmnSweden.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.tsmnSweden.Name = "tsmnSweden";
            this.tsmnSweden.Size = new System.Drawing.Size(178, 34);
            this.tsmnSweden.Text = "svenska";
            this.tsmnSweden.Visible = false;
            // 
            // tsmnDeutsch
            // 
            this.tsmnDeutsch.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.tsmnDeutsch.Name = "tsmnDeutsch";
            this.tsmnDeutsch.Size = new System.Drawing.Size(178, 34);
            this.tsmnDeutsch.Text = "Deutsch";
            this.tsmnDeutsch.Visible = false;
            // 
            // tsmnRussian
            // 
            this.tsmnRussian.Font = new System.Drawing.Font("Arial", 9F);
            this.tsmnRussian.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.tsmnRussian.Name = "tsmnRussian";
            this.tsmnRussian.Size = new System.Drawing.Size(178, 34);
            this.tsmnRussian.Text = "русский";
            this.tsmnRussian.Visible = false;
            // 
            // tsmnPortuguese
            // 
            this.tsmnPortuguese.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.tsmnPortuguese.Name = "tsmnPortuguese";
            this.tsmnPortuguese.Size = new System.Drawing.Size(178, 34);
            this.tsmnPortuguese.Text = "Português";
            this.tsmnPortuguese.Visible = false;
            // 
            // tsmnSpanish
            // 
            this.tsmnSpanish.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.tsmnSpanish.Name = "tsmnSpanish";
            this.tsmnSpanish.Size = new System.Drawing.Size(178, 34);
            this.tsmnSpanish.Text = "Español";
            this.tsmnSpanish.Visible = false;
            // 
            // tsmnHelp
            // 
            this.tsmnHelp.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.tsmnHelp.Name = "tsmnHelp";
            this.tsmnHelp.Size = new System.Drawing.Size(142, 34);
            this.tsmnHelp.Text = "帮助";
            this.tsmnHelp.Visible = false;
            // 
            // tsmnAbout
            // 
            this.tsmnAbout.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.tsmnAbout.Name = "tsmnAbout";
            this.tsmnAbout.Size = new System.Drawing.Size(142, 34);
            this.tsmnAbout.Text = "关于";
            // 
            // trmAFtrue
            // 
            this.trmAFtrue.Interval = 10000;
            // 
            // mnlinewidth
            // 
            this.mnlinewidth.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.mnlinewidth.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.mnlinewidth.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.linewidth1,
            this.linewidth2,
            this.linewidth3,
            this.linewidth4,
            this.linewidth5,
            this.linewidth6,
            this.linewidth7,
            this.linewidth8});
            this.mnlinewidth.Name = "contextMenuStrip4";
            this.mnlinewidth.ShowCheckMargin = true;
            this.mnlinewidth.ShowImageMargin = false;
            this.mnlinewidth.Size = new System.Drawing.Size(191, 292);
            // 
            // linewidth1
            // 
            this.linewidth1.CheckOnClick = true;
            this.linewidth1.Name = "linewidth1";
            this.linewidth1.Size = new System.Drawing.Size(190, 36);
            this.linewidth1.Text = "0.75 磅";
            // 
            // linewidth2
            // 
            this.linewidth2.CheckOnClick = true;
            this.linewidth2.Name = "linewidth2";
            this.linewidth2.Size = new System.Drawing.Size(190, 36);
            this.linewidth2.Text = "1.5 磅";
            // 
            // linewidth3
            // 
            this.linewidth3.CheckOnClick = true;
            this.linewidth3.Name = "linewidth3";
            this.linewidth3.Size = new System.Drawing.Size(190, 36);
            this.linewidth3.Text = "2.25 磅";
            this.linewidth3.Visible = false;
            // 
            // linewidth4
            // 
            this.linewidth4.CheckOnClick = true;
            this.linewidth4.Name = "linewidth4";
            this.linewidth4.Size = new System.Drawing.Size(190, 36);
            this.linewidth4.Text = "3 磅";
            // 
            // linewidth5
            // 
            this.linewidth5.CheckOnClick = true;
            this.linewidth5.Name = "linewidth5";
            this.linewidth5.Size = new System.Drawing.Size(190, 36);
            this.linewidth5.Text = "3.75 磅";
            // 
            // linewidth6
            // 
            this.linewidth6.CheckOnClick = true;
            this.linewidth6.Name = "linewidth6";
            this.linewidth6.Size = new System.Drawing.Size(190, 36);
            this.linewidth6.Text = "4.5 磅";
            // 
            // linewidth7
            // 
            this.linewidth7.CheckOnClick = true;
            this.linewidth7.Name = "linewidth7";
            this.linewidth7.Size = new System.Drawing.Size(190, 36);
            this.linewidth7.Text = "5.25 磅";
            // 
            // linewidth8
            // 
            this.linewidth8.Checked = true;
            this.linewidth8.CheckOnClick = true;
            this.linewidth8.CheckState = System.Windows.Forms.CheckState.Checked;
            this.linewidth8.Name = "linewidth8";
            this.linewidth8.Size = new System.Drawing.Size(190, 36);
            this.linewidth8.Text = "6 磅";
            // 
            // dlg
            // 
            this.dlg.UseEXDialog = true;
            // 
            // tabPage21
            // 
            this.tabPage21.Controls.Add(this.DoctheLowerToolbar);
            this.tabPage21.Location = new System.Drawing.Point(4, 5);
            this.tabPage21.Name = "tabPage21";
            this.tabPage21.Size = new System.Drawing.Size(950, CR_INVALID_DATA);
            this.tabPage21.TabIndex = 1;
            this.tabPage21.Text = "tabPage1";
            this.tabPage21.UseVisualStyleBackColor = true;
            // 
            // DoctheLowerToolbar
            // 
            this.DoctheLowerToolbar.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.DoctheLowerToolbar.BackColor = System.Drawing.SystemColors.Control;
            this.DoctheLowerToolbar.ForeColor = System.Drawing.Color.Yellow;
            this.DoctheLowerToolbar.Location = new System.Drawing.Point(-332, -3);
            this.DoctheLowerToolbar.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.DoctheLowerToolbar.Name = "DoctheLowerToolbar";
            this.DoctheLowerToolbar.Size = new System.Drawing.Size(1100, 35);
            this.DoctheLowerToolbar.TabIndex = 0;
            // 
            // tabPage12
            // 
            this.tabPage12.Controls.Add(this.theLowerToolbar);
            this.tabPage12.Location = new System.Drawing.Point(4, 5);
            this.tabPage12.Name = "tabPage12";
            this.tabPage12.Size = new System.Drawing.Size(950, CR_INVALID_DATA);
            this.tabPage12.TabIndex = 0;
            this.tabPage12.Text = "tabPage0";
            this.tabPage12.UseVisualStyleBackColor = true;
            // 
            // theLowerToolbar
            // 
            this.theLowerToolbar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.theLowerToolbar.BackColor = System.Drawing.SystemColors.Control;
            this.theLowerToolbar.ForeColor = System.Drawing.Color.Yellow;
            this.theLowerToolbar.Location = new System.Drawing.Point(-202, -177);
            this.theLowerToolbar.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.theLowerToolbar.Name = "theLowerToolbar";
            this.theLowerToolbar.Size = new System.Drawing.Size(WM_USER, 35);
            this.theLowerToolbar.TabIndex = 0;
            // 
            // tabLowerToolbar
            // 
            this.tabLowerToolbar.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabLowerToolbar.Controls.Add(this.tabPage12);
            this.tabLowerToolbar.Controls.Add(this.tabPage21);
            this.tabLowerToolbar.ItemSize = new System.Drawing.Size(0, 1);
            this.tabLowerToolbar.Location = new System.Drawing.Point(0, 0);
            this.tabLowerToolbar.Margin = new System.Windows.Forms.Padding(0);
            this.tabLowerToolbar.Multiline = true;
            this.tabLowerToolbar.Name = "tabLowerToolbar";
            this.tabLowerToolbar.Padding = new System.Drawing.Point(0, 0);
            this.tabLowerToolbar.SelectedIndex = 0;
            this.tabLowerToolbar.Size = new System.Drawing.Size(958, MAX_PUSH_NUM);
            this.tabLowerToolbar.TabIndex = 0;
            this.tabLowerToolbar.SelectedIndexChanged += new System.EventHandler(this.tabLowerToolbar_SelectedIndexChanged);
            // 
            // mnFullScreenRight
            // 
            this.mnFullScreenRight.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.mnFullScreenRight.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnRightFullScreenFitWidthScale,
            this.mnRightFullScreenActual,
            this.mnRightFullScreenFitSizeScale,
            this.mnRightFullScreenQuit});
            this.mnFullScreenRight.Name = "mnRightExAdaptSize";
            this.mnFullScreenRight.ShowImageMargin = false;
            this.mnFullScreenRight.Size = new System.Drawing.Size(128, 124);
            // 
            // mnRightFullScreenFitWidthScale
            // 
            this.mnRightFullScreenFitWidthScale.Name = "mnRightFullScreenFitWidthScale";
            this.mnRightFullScreenFitWidthScale.Size = new System.Drawing.Size(127, 30);
            this.mnRightFullScreenFitWidthScale.Text = "适应宽度";
            // 
            // mnRightFullScreenActual
            // 
            this.mnRightFullScreenActual.Name = "mnRightFullScreenActual";
            this.mnRightFullScreenActual.Size = new System.Drawing.Size(127, 30);
            this.mnRightFullScreenActual.Text = "实际大小";
            // 
            // mnRightFullScreenFitSizeScale
            // 
            this.mnRightFullScreenFitSizeScale.Name = "mnRightFullScreenFitSizeScale";
            this.mnRightFullScreenFitSizeScale.Size = new System.Drawing.Size(127, 30);
            this.mnRightFullScreenFitSizeScale.Text = "适合大小";
            // 
            // mnRightFullScreenQuit
            // 
            this.mnRightFullScreenQuit.Name = "mnRightFullScreenQuit";
            this.mnRightFullScreenQuit.Size = new System.Drawing.Size(127, 30);
            this.mnRightFullScreenQuit.Text = "退出";
            // 
            // CheckMp4IsExists
            // 
            this.CheckMp4IsExists.Interval = MAX_SIZE_DEVICE_DESCRIPTION;
            // 
            // mainformIsshow
            // 
            this.mainformIsshow.Interval = 200;
            this.mainformIsshow.Tick += new System.EventHandler(this.mainformIsshow_Tick);
            // 
            // AllVideolistCombox
            // 
            this.AllVideolistCombox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.AllVideolistCombox.BackColor = System.Drawing.Color.FromArgb(22, 22, 22);
            this.AllVideolistCombox.BellSizeF = new SizeF(0, 0);
            this.AllVideolistCombox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.AllVideolistCombox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.AllVideolistCombox.ForeColor = System.Drawing.Color.White;
            this.AllVideolistCombox.FormattingEnabled = true;
            this.AllVideolistCombox.ImageList = null;
            this.AllVideolistCombox.Location = new System.Drawing.Point(1059, 6);
            this.AllVideolistCombox.Name = "AllVideolistCombox";
            this.AllVideolistCombox.Size = new System.Drawing.Size(208, 29);
            this.AllVideolistCombox.TabIndex = 96;
            this.AllVideolistCombox.Visible = false;
            this.AllVideolistCombox.SelectedIndexChanged += new System.EventHandler(this.AllVideolistCombox_SelectedIndexChanged);
            // 
            // btPush
            // 
            this.btPush.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
            this.btPush.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btPush.ExclusionContainer = this.pl4gonggu;
            this.btPush.ImageCur = ((System.Drawing.Image)(resources.GetObject("btPush.ImageCur")));
            this.btPush.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btPush.ImageDefault")));
            this.btPush.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btPush.ImageDisable")));
            this.btPush.ImageOver = ((System.Drawing.Image)(resources.GetObject("btPush.ImageOver")));
            this.btPush.ImageRect = new System.Drawing.Rectangle(0, 0, 65, VK_ESCAPE);
            this.btPush.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btPush.ImageSelect")));
            this.btPush.Location = new System.Drawing.Point(65, 2);
            this.btPush.Margin = new System.Windows.Forms.Padding(0, 2, 0, 3);
            this.btPush.Name = "btPush";
            this.btPush.Size = new System.Drawing.Size(65, VK_ESCAPE);
            this.btPush.TabIndex = 116;
            this.btPush.Text = "推送";
            this.btPush.Visible = false;
            // 
            // pl4gonggu
            //
            this.pl4gonggu.Controls.Add(this.btCamera);
            this.pl4gonggu.Controls.Add(this.btPush);
            this.pl4gonggu.Controls.Add(this.btPull);
            this.pl4gonggu.Location = new System.Drawing.Point(500, CR_INVALID_DATA);
            this.pl4gonggu.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.pl4gonggu.Name = "pl4gonggu";
            this.pl4gonggu.Size = new System.Drawing.Size(266, 28);
            this.pl4gonggu.TabIndex = 160;
            // 
            // btCamera
            // 
            this.btCamera.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
            this.btCamera.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btCamera.Exclusion = true;
            this.btCamera.ExclusionContainer = this.pl4gonggu;
            this.btCamera.ImageCur = ((System.Drawing.Image)(resources.GetObject("btCamera.ImageCur")));
            this.btCamera.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btCamera.ImageDefault")));
            this.btCamera.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btCamera.ImageDisable")));
            this.btCamera.ImageOver = ((System.Drawing.Image)(resources.GetObject("btCamera.ImageOver")));
            this.btCamera.ImageRect = new System.Drawing.Rectangle(0, 0, 65, VK_ESCAPE);
            this.btCamera.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btCamera.ImageSelect")));
            this.btCamera.Location = new System.Drawing.Point(0, 2);
            this.btCamera.Margin = new System.Windows.Forms.Padding(0, 2, 0, 3);
            this.btCamera.Name = "btCamera";
            this.btCamera.SelfLocking = true;
            this.btCamera.Size = new System.Drawing.Size(65, VK_ESCAPE);
            this.btCamera.TabIndex = 116;
            this.btCamera.Text = "监控摄像头";
            this.btCamera.Visible = false;
            // 
            // btPull
            // 
            this.btPull.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
            this.btPull.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btPull.Exclusion = true;
            this.btPull.ExclusionContainer = this.pl4gonggu;
            this.btPull.ImageCur = ((System.Drawing.Image)(resources.GetObject("btPull.ImageCur")));
            this.btPull.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btPull.ImageDefault")));
            this.btPull.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btPull.ImageDisable")));
            this.btPull.ImageOver = ((System.Drawing.Image)(resources.GetObject("btPull.ImageOver")));
            this.btPull.ImageRect = new System.Drawing.Rectangle(0, 0, 65, VK_ESCAPE);
            this.btPull.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btPull.ImageSelect")));
            this.btPull.Location = new System.Drawing.Point(130, 2);
            this.btPull.Margin = new System.Windows.Forms.Padding(0, 2, 0, 3);
            this.btPull.Name = "btPull";
            this.btPull.SelfLocking = true;
            this.btPull.Size = new System.Drawing.Size(65, VK_ESCAPE);
            this.btPull.TabIndex = 116;
            this.btPull.Text = "监控";
            this.btPull.Visible = false;
           // 
            // btHelp
            // 
            this.btHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btHelp.BackColor = System.Drawing.Color.Gray;
            this.btHelp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btHelp.ExclusionContainer = this;
            this.btHelp.ImageCur = ((System.Drawing.Image)(resources.GetObject("btHelp.ImageCur")));
            this.btHelp.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btHelp.ImageDefault")));
            this.btHelp.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btHelp.ImageDisable")));
            this.btHelp.ImageOver = ((System.Drawing.Image)(resources.GetObject("btHelp.ImageOver")));
            this.btHelp.ImageRect = new System.Drawing.Rectangle(0, 0, MAX_PUSH_NUM, 22);
            this.btHelp.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btHelp.ImageSelect")));
            this.btHelp.Location = new System.Drawing.Point(1356, 35);
            this.btHelp.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.btHelp.Name = "btHelp";
            this.btHelp.Size = new System.Drawing.Size(MAX_PUSH_NUM, 22);
            this.btHelp.TabIndex = 116;
            this.btHelp.Text = "帮助";
            // 
            // btSetting
            // 
            this.btSetting.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btSetting.BackColor = System.Drawing.Color.Gray;
            this.btSetting.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btSetting.ExclusionContainer = this;
            this.btSetting.ImageCur = ((System.Drawing.Image)(resources.GetObject("btSetting.ImageCur")));
            this.btSetting.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btSetting.ImageDefault")));
            this.btSetting.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btSetting.ImageDisable")));
            this.btSetting.ImageOver = ((System.Drawing.Image)(resources.GetObject("btSetting.ImageOver")));
            this.btSetting.ImageRect = new System.Drawing.Rectangle(0, 0, MAX_PUSH_NUM, 22);
            this.btSetting.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btSetting.ImageSelect")));
            this.btSetting.Location = new System.Drawing.Point(1311, 35);
            this.btSetting.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.btSetting.Name = "btSetting";
            this.btSetting.Size = new System.Drawing.Size(MAX_PUSH_NUM, 22);
            this.btSetting.TabIndex = 116;
            this.btSetting.Text = "设置";
            // 
            // btDownloadHelp
            // 
            this.btDownloadHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btDownloadHelp.BackColor = System.Drawing.Color.Gray;
            this.btDownloadHelp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btDownloadHelp.ExclusionContainer = this;
            this.btDownloadHelp.ImageCur = null;
            this.btDownloadHelp.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btDownloadHelp.ImageDefault")));
            this.btDownloadHelp.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btDownloadHelp.ImageDisable")));
            this.btDownloadHelp.ImageOver = ((System.Drawing.Image)(resources.GetObject("btDownloadHelp.ImageOver")));
            this.btDownloadHelp.ImageRect = new System.Drawing.Rectangle(0, 0, MAX_PUSH_NUM, 22);
            this.btDownloadHelp.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btDownloadHelp.ImageSelect")));
            this.btDownloadHelp.Location = new System.Drawing.Point(1311, 35);
            this.btDownloadHelp.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.btDownloadHelp.Name = "btDownloadHelp";
            this.btDownloadHelp.Size = new System.Drawing.Size(MAX_PUSH_NUM, 22);
            this.btDownloadHelp.TabIndex = 116;
            this.btDownloadHelp.Text = "用户指引";
            // 
            // DocdrawTool
            // 
            this.DocdrawTool.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.DocdrawTool.Location = new System.Drawing.Point(-87, 132);
            this.DocdrawTool.Name = "DocdrawTool";
            this.DocdrawTool.Size = new System.Drawing.Size(140, 284);
            this.DocdrawTool.TabIndex = 97;
            this.DocdrawTool.Visible = false;
            this.DocdrawTool.SelectedIndexChanged += new System.EventHandler(this.DocDrawTool_SelectedIndexChanged);
            // 
            // btPrePictrue
            // 
            this.btPrePictrue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.btPrePictrue.BackColor = System.Drawing.Color.Transparent;
            this.btPrePictrue.Location = new System.Drawing.Point(2, 339);
            this.btPrePictrue.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
            this.btPrePictrue.Name = "btPrePictrue";
            this.btPrePictrue.Size = new System.Drawing.Size(38, 55);
            this.btPrePictrue.TabIndex = 97;
            this.btPrePictrue.Visible = false;           
        }

    }
}
