/*
 * Prepares the scale-bar dialog held in SetScaleform and applies the scale it produces to the
 * view. SetScaleFormInit fits the selected view and restores the preset choice. It then
 * translates, colours and stacks the dialog's controls top to bottom, sizes the form to fit, and
 * re-attaches its event handlers. Set_SetScale (preset multiplier) and Set_Mu_SetScale (free
 * length) both parse the calibration text from KoGetDemarcate into the shared DiaoDing_* fields
 * and turn the DstLength/SrcLength ratio into a bar length. Both store that length and an alpha in
 * the ini, marshal the current font as a LOGFONT, and, in Doc mode only, push everything to
 * MultipleScreen or to the selected KoWindows entry. The multi-scale check box and the global
 * IsMu_Scale flag decide which input is live: the cblenght preset list or the txtLength text box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Veltetec.oComponent;

namespace Veltetec
{
    public partial class MainForm : Veltetec.KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        #region 라벨의 위치와 함수의 일부 코드이다
        /// <summary>
        /// Call before showing SetScaleform. The zoom refit and the restore of cblenght's index
        /// only happen when ScreenNumber is 1; otherwise cblenght keeps whatever index it had.
        /// </summary>
        public void SetScaleFormInit()
        {
            //라벨의 위치를 설정
            ((Control)this.SetScaleform).Font = frame.CurFont; 
            
            // Form의 언어 설정
            foreach (Control con in ((Control)this.SetScaleform).Controls) con.Font = frame.CurFont;

            // Inside this branch the visibility of the selected window's video player picks the
            // path: the video path above, or the document canvas path in the else block.
            if (wnds.ScreenNumber == 1)
            {
                if (((Control)wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]).Visible)
                {
                    // The video is refit only when its control is larger than Panel2 in either
                    // width or height. A view that already fits keeps its current zoom.
                    if (((Control)wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]).Width > this.tabVideoPage.Panel2.Width ||
                        ((Control)wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]).Height > this.tabVideoPage.Panel2.Height)
                    {
                        // IsOpenImage is held true only for the duration of the SetWindowMode call
                        // and is cleared right after it.
                        IsOpenImage = true;

                        Point refPoint = new Point(0, 0);
                        Size  refSize  = new Size(0, 0);

                        // SetWindowMode receives the zoom mode, the native video size and a
                        // 1-based window number (SelectedWindowIndex + 1). Its result becomes the
                        // stored ZoomValue that Set_SetScale later divides by. refPoint and
                        // refSize start at zero and are passed by ref.
                        videoInfo[wnds.SelectedWindowIndex].ZoomValue = SetWindowMode(videoInfo[wnds.SelectedWindowIndex].ZoomMode
                                                                  , videoInfo[wnds.SelectedWindowIndex].avInfo.nVideoWidth
                                                                  , videoInfo[wnds.SelectedWindowIndex].avInfo.nVideoHeight
                                                                  , wnds.SelectedWindowIndex + 1
                                                                  , ref refPoint
                                                                  , ref refSize);

                        IsOpenImage = false;

                        //DoctheLowerToolbar 의 배율 값 동시 적용
                        DoctheLowerToolbar.Tezoom.TrackValueChaned -= new EventHandler(DocTezoom_ValueChaned);
                        // The toolbar value is set while DocTezoom_ValueChaned is detached, so the
                        // lower toolbar follows the new zoom without re-running that handler. The
                        // handler is attached again right after.
                        DoctheLowerToolbar.Tezoom.Value = videoInfo[wnds.SelectedWindowIndex].ZoomValue;
                        DoctheLowerToolbar.Tezoom.TrackValueChaned += new EventHandler(DocTezoom_ValueChaned);
                    }

                    // When the scale is already shown in the device, the saved preset is restored.
                    // Save_Scale_lenght holds the 1-based multiplier that Set_SetScale stored, so
                    // 3 selects index 2, and 0 gives -1, which leaves no item selected. Otherwise
                    // the first preset is selected.
                    int IsShowScaleVideo = MultipleScreen.KoIsShowScale();
                    
                    if (IsShowScaleVideo == (int)KO_SCALE_IN_DEVICE.SHOW_IN_DEVICE){
                        SetScaleform.cblenght.SelectedIndex = Save_Scale_lenght - 1;
                    }
                    else{
                        SetScaleform.cblenght.SelectedIndex = 0;
                    }


                }
                else
                {
                    // On the document canvas path the canvas is zoomed and centred before its own
                    // scale state is queried with KoIsShowScale.
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoCanvasZoom( -1, 300 );
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoCenterCanvas(0);

                    int IsShowScaleDoc = wnds.KoWindows[wnds.SelectedWindowIndex].KoIsShowScale();

                    if (IsShowScaleDoc == (int)KO_SCALE_IN_DEVICE.SHOW_IN_DEVICE)
                    {
                        SetScaleform.cblenght.SelectedIndex = Save_Scale_lenght - 1;
                    }
                    else
                    {
                        SetScaleform.cblenght.SelectedIndex = 0;
                    }
                }
            }

            // Runs on every init whatever the screen count, and is called again from
            // SetScaleform_FormClosing, both times with btefModifyReSize and null event args.
            DocfulldrawTool2BtefModifyReSize_Click(btefModifyReSize, null);

            //Form와 컨트롤의 색 적용
            SetScaleform.BackColor = this.BackColor;
            // The dialog and each of its input controls copy MainForm's current BackColor and
            // ForeColor, so the dialog follows whatever colours the main window has now.
            SetScaleform.ForeColor = this.ForeColor;

            SetScaleform.cbScaleUnit.BackColor  = this.BackColor;
            SetScaleform.cbScaleUnit.ForeColor  = this.ForeColor;

            SetScaleform.lbScaleUnit.ForeColor = this.ForeColor;

            SetScaleform.panel1.BackColor = this.BackColor;

            SetScaleform.cblenght.BackColor = this.BackColor;
            SetScaleform.cblenght.ForeColor = this.ForeColor;

            SetScaleform.Ck_MuScale.ForeColor = this.ForeColor;
            SetScaleform.Ck_MuScale.BackColor = this.BackColor;

            SetScaleform.lbLength.ForeColor = this.ForeColor;
            SetScaleform.lbLength.BackColor = this.BackColor;

            SetScaleform.txtLength.ForeColor = this.ForeColor;
            SetScaleform.txtLength.BackColor = this.BackColor;

            SetScaleform.cbType.ForeColor = this.ForeColor;
            SetScaleform.cbType.BackColor = this.BackColor;

            // 영상 스케일 메뉴 색상 설정 Start

            SetScaleform.Ck_MuScale.Visible = true;
            // The chained assignment makes both length labels visible; lbLength is used for the
            // free-length field and lbLength1 for the preset list.
            SetScaleform.lbLength.Visible = SetScaleform.lbLength1.Visible = true;

            SetScaleform.txtLength.Visible = true;

            // Every caption is read from the language ini under the "SetScaleForm" section.
            // lbLength and lbLength1 share one caption, and lbColor and lbbackdropColor share
            // another.
            SetScaleform.Ck_MuScale.Text = oLang.oReadLangFromIni("SetScaleForm", "Text_Ck_MuScale");
            SetScaleform.lbLength.Text = SetScaleform.lbLength1.Text = oLang.oReadLangFromIni("SetScaleForm", "Text_lblength");   // 길이:
            SetScaleform.lbWidth.Text = oLang.oReadLangFromIni("SetScaleForm", "Text_lbWidth");    
            SetScaleform.lbColor.Text = SetScaleform.lbbackdropColor.Text = oLang.oReadLangFromIni("SetScaleForm", "Text_lbColor");   // 颜色
            SetScaleform.lbScaleUnit.Text = oLang.oReadLangFromIni("SetScaleForm", "Text_lbScaleUnit");   // 단위
            SetScaleform.ckbackdrop.Text = oLang.oReadLangFromIni("SetScaleForm", "Text_ckbackdrop");   // 배경색 활성화
            SetScaleform.btOK.Text = oLang.oReadLangFromIni("SetScaleForm", "Text_btOK");     // OK 버튼
            SetScaleform.btCancel.Text = oLang.oReadLangFromIni("SetScaleForm", "Text_btCancel");   // Cancle버튼

            //반환 모드 추가 Start
            SetScaleform.lbType.Text = oLang.oReadLangFromIni("SetScaleForm", "Text_lbType");

            // cbType is rebuilt on each init, so it always holds exactly two items and only
            // indices 0 and 1 are valid below.
            SetScaleform.cbType.Items.Clear();
            SetScaleform.cbType.Items.Add(oLang.oReadLangFromIni("SetScaleForm", "Text_lbType0"));
            SetScaleform.cbType.Items.Add(oLang.oReadLangFromIni("SetScaleForm", "Text_lbType1"));

            // SetScaleType is read from a per-product ini under SettingIniFilePath\setting\app\.
            // Only the exact text "1" selects item 1; any other value, including an empty or
            // missing one, selects item 0.
            string SetRText = oLang.oReadStringFromIni("AdsetForm", "SetScaleType", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");

            if(SetRText == "1")  SetScaleform.cbType.SelectedIndex = 1;
            else                 SetScaleform.cbType.SelectedIndex = 0;
            //반환 모드 추가 End

            SetScaleform.Text = "";
            // btRedo borrows its caption from the video-parameter default button rather than from
            // the SetScaleForm section.
            SetScaleform.btRedo.Text  = videoParam.btDefaultVideoParma.Text;

            // The width box is reset to "3" on every init, the same default that
            // SetScaleform_btRedo_Click writes back.
            SetScaleform.txtWidth.Text = "3";    // 바의 크기(滚动条大小)

            SetScaleform.btbiaoding.Visible = false;

            // Image mode gets a 350-pixel-wide form with a taller title bar and larger buttons.
            // Document mode gets the smaller sizes. Any other IsImageMode value leaves every size
            // as it was before this call.
            if ((IsImageMode == (int)IMG_VIEW_MOD_1.eKMODD_IU_IMAGE_READ_MODE_NORMAL)) //이미지일때
            {
                SetScaleform.IsMaxMinBoxMode = 2;
                SetScaleform.TitleBarHeight  = 50;

                SetScaleform.Width            = 350;

                SetScaleform.cbType.Size      = new System.Drawing.Size(225, 27);
                SetScaleform.btOK.Size        = SetScaleform.btRedo.Size = SetScaleform.btCancel.Size = new System.Drawing.Size(120, 50);

            }
            else if ((IsImageMode == (int)IMG_VIEW_MOD_1.eKMODD_IU_DOCUMENT_READ_MODE))  //문서일때
            {
                //원본 사이즈
                SetScaleform.cbType.Size      = new System.Drawing.Size(145, 27);
                SetScaleform.btOK.Size        = SetScaleform.btRedo.Size = SetScaleform.btCancel.Size = new System.Drawing.Size(75, 28);
            }

            //Type 위치 재조정 (+센터 위치 조정)
            SetScaleform.lbType.Location  = new Point((this.SetScaleform.Width / 2) - SetScaleform.lbType.Width / 2, SetScaleform.TitleBarHeight + 10);
            // Each control is centred as Width/2 minus its own Width/2 and stacked a few pixels
            // under the one above. For a 350-wide form and a 225-wide cbType, X is 175 - 112 = 63,
            // and Y is lbType's bottom plus 5.
            SetScaleform.cbType.Location  = new Point((this.SetScaleform.Width / 2) - SetScaleform.cbType.Width / 2, SetScaleform.lbType.Location.Y + SetScaleform.lbType.Height + 5);

            //lblength1 위치 재조정 (+센터 위치 조정)
            SetScaleform.lbLength1.Location = new Point((this.SetScaleform.Width / 2) - SetScaleform.lbLength1.Width / 2, SetScaleform.cbType.Location.Y + SetScaleform.cbType.Height + 10);
            // cblenght sits 5 pixels under lbLength1, which sits 10 pixels under cbType. The check
            // box and length field below are placed relative to this combo's bottom.
            SetScaleform.cblenght.Location  = new Point((this.SetScaleform.Width / 2) - SetScaleform.cblenght.Width / 2, SetScaleform.lbLength1.Location.Y + SetScaleform.lbLength1.Height + 5);

            System.Drawing.Graphics g = this.SetScaleform.CreateGraphics();
            // The OK caption is measured with the dialog's own Graphics, because translated
            // captions can be wider than the fixed button sizes set above.
            System.Drawing.SizeF strSize = g.MeasureString(SetScaleform.btOK.Text, SetScaleform.btOK.Font);  //font : 12



            // When the caption plus 10 pixels of padding doesn't fit, btOK and btRedo are both
            // widened to that size. A caption measuring 82.6 pixels gives (int)82.6 + 10 = 92.
            // btCancel keeps its size.
            if (SetScaleform.btOK.Width < (int)strSize.Width + 10) SetScaleform.btOK.Width = SetScaleform.btRedo.Width = (int)strSize.Width + 10;  //text length + 10 okcancel width 조절

            // The Graphics object comes from CreateGraphics and is disposed as soon as the
            // measurement is done.
            g.Dispose();
            g = null;

            //Mu_Scale 위치 재조정 (+센터 위치 조정)
            SetScaleform.Ck_MuScale.Location = new Point(this.SetScaleform.Width / 2 - SetScaleform.Ck_MuScale.Width / 2 + 10, SetScaleform.cblenght.Location.Y + SetScaleform.cblenght.Height + 20);
            // lbLength is aligned to cblenght's left edge instead of being centred, and sits 20
            // pixels under the multi-scale check box.
            SetScaleform.lbLength.Location = new Point(SetScaleform.cblenght.Location.X, SetScaleform.Ck_MuScale.Location.Y + SetScaleform.Ck_MuScale.Height + 20);
            // txtLength is centred 20 pixels below lbLength. lbScaleUnit is placed 2 pixels to its
            // right on the same Y, so the unit reads directly after the number.
            SetScaleform.txtLength.Location = new Point((this.SetScaleform.Width / 2) - SetScaleform.txtLength.Width / 2, SetScaleform.lbLength.Location.Y + SetScaleform.lbLength.Height + 20);
            SetScaleform.lbScaleUnit.Visible = true;

            string sw = "";
            // Only the four units listed here get a label. Any other unit value leaves the label
            // empty.
            switch (this.DiaoDing_UnitName)
            {
                case (int)KO_CM_UNIT.UM:
                    sw = "μm";
                    break;
                case (int)KO_CM_UNIT.MM:
                    sw = "mm";
                    break;
                case (int)KO_CM_UNIT.CM:
                    sw = "cm";
                    break;
                case (int)KO_CM_UNIT.INCH:
                    sw = "inch";
                    break;
            }
            // The unit label shows the unit of the calibration record last loaded into
            // DiaoDing_UnitName by one of the Set_*SetScale methods.
            SetScaleform.lbScaleUnit.Text = sw;
            SetScaleform.lbScaleUnit.Location = new Point(SetScaleform.txtLength.Location.X + SetScaleform.txtLength.Width + 2, SetScaleform.txtLength.Location.Y);
            ////////////
            SetScaleform.btOK.Location = new Point((SetScaleform.Width / 2) - SetScaleform.btOK.Width / 2, SetScaleform.txtLength.Location.Y + SetScaleform.txtLength.Height + 20);

            // The form height is derived from btOK's bottom plus a 15-pixel margin, so btOK must
            // be the last control laid out. With btOK at Y 300 and height 50, the height becomes
            // 365. Among the buttons, only btOK is positioned here.
            SetScaleform.Height = (SetScaleform.btOK.Location.Y + SetScaleform.btOK.Height) + 15;

            // The unit combo is reset to its first item on every init, matching the reset done by
            // btRedo.
            SetScaleform.cbScaleUnit.SelectedIndex = 0;
            // Each handler is detached before it is attached, so repeated calls to
            // SetScaleFormInit leave one subscription per event. Removing a delegate that was
            // never added does nothing.
            SetScaleform.btOK.Click -= new System.EventHandler(this.SetScaleformbtOK_Click);
            SetScaleform.btOK.Click += new System.EventHandler(this.SetScaleformbtOK_Click);

            SetScaleform.btCancel.Click -= new System.EventHandler(this.SetScaleformbtCancel_Click);
            SetScaleform.btCancel.Click += new System.EventHandler(this.SetScaleformbtCancel_Click);

            SetScaleform.txtLength.KeyPress -= new KeyPressEventHandler(this.txtLength_KeyPress);
            SetScaleform.txtLength.KeyPress += new KeyPressEventHandler(this.txtLength_KeyPress);

            SetScaleform.txtWidth.KeyPress -= new KeyPressEventHandler(this.txtWidth_KeyPress);
            SetScaleform.txtWidth.KeyPress += new KeyPressEventHandler(this.txtWidth_KeyPress);
            // 영상 스케일 메뉴 색상 설정 End
            SetScaleform.btRedo.Click -= new System.EventHandler(this.SetScaleform_btRedo_Click);
            SetScaleform.btRedo.Click += new System.EventHandler(this.SetScaleform_btRedo_Click);

            //Document /  Preview 스케일 메뉴  Form 종료시(alt + F4 강제 이벤트)
            SetScaleform.FormClosing -= new FormClosingEventHandler(this.SetScaleform_FormClosing);
            SetScaleform.FormClosing += new FormClosingEventHandler(this.SetScaleform_FormClosing);

            //멀티 스케일  Check Box 처리
            SetScaleform.Ck_MuScale.CheckedChanged -= new System.EventHandler(this.SetScaleform_Ck_MuScale_CheckedChanged);
            // Checked is set while CheckedChanged is detached, so
            // SetScaleform_Ck_MuScale_CheckedChanged doesn't run here. The branch below does the
            // same UI work directly.
            SetScaleform.Ck_MuScale.Checked         = AppSetZentatoId.Variables.IsMu_Scale; 

            // With multi-scale on, the preset list is disabled and the free length box is editable
            // in the form's colour. With it off, the preset list is enabled and the length box,
            // label and unit are grey (160,160,160) and read-only.
            if (AppSetZentatoId.Variables.IsMu_Scale)
            {
                SetScaleform.cblenght.Enabled    = false;
                SetScaleform.lbLength.ForeColor  = 
                                SetScaleform.lbScaleUnit.ForeColor = 
                                SetScaleform.txtLength.ForeColor = SetScaleform.ForeColor;

                SetScaleform.txtLength.ReadOnly = false;
            }
            else
            {
                SetScaleform.cblenght.Enabled    = true;
                SetScaleform.lbLength.ForeColor  = 
                                SetScaleform.lbScaleUnit.ForeColor = 
                                SetScaleform.txtLength.ForeColor = Color.FromArgb(160, 160, 160);

                SetScaleform.txtLength.ReadOnly = true;
            }

            SetScaleform.Ck_MuScale.CheckedChanged += new System.EventHandler(this.SetScaleform_Ck_MuScale_CheckedChanged);

            // CheckedChanged = 사용자가 체크 상태를 직접 변경했을 때 발생
            if (SetScaleform.ckbackdrop.Checked)
            {
                // colorControl2 is enabled only while ckbackdrop is checked, the same rule that
                // SetScaleformckbackdrop_CheckedChanged applies. Either branch leaves exactly one
                // subscription of that handler.
                SetScaleform.ckbackdrop.CheckedChanged -= new EventHandler(this.SetScaleformckbackdrop_CheckedChanged);
                SetScaleform.colorControl2.Enabled = true;
                SetScaleform.ckbackdrop.CheckedChanged += new EventHandler(this.SetScaleformckbackdrop_CheckedChanged);
            }
            else
            {
                SetScaleform.ckbackdrop.CheckedChanged -= new EventHandler(this.SetScaleformckbackdrop_CheckedChanged);
                SetScaleform.colorControl2.Enabled = false;
                SetScaleform.ckbackdrop.CheckedChanged += new EventHandler(this.SetScaleformckbackdrop_CheckedChanged);
            }
        }
        #endregion        

        /// <summary>
        /// Writes the global IsMu_Scale flag, which SetScaleFormInit reads to restore the check box
        /// the next time the dialog is prepared. The UI toggling mirrors the branch in
        /// SetScaleFormInit.
        /// </summary>
        private void SetScaleform_Ck_MuScale_CheckedChanged(object sender, System.EventArgs e)
        {
            AppSetZentatoId.Variables.IsMu_Scale = SetScaleform.Ck_MuScale.Checked;
            
            if (AppSetZentatoId.Variables.IsMu_Scale)
            {
                SetScaleform.txtLength.ForeColor = 
                            SetScaleform.lbScaleUnit.ForeColor = 
                            SetScaleform.lbLength.ForeColor = SetScaleform.ForeColor;
                
                SetScaleform.cblenght.Enabled = false;
                SetScaleform.txtLength.ReadOnly = false;
            }
            else
            {
                SetScaleform.cblenght.Enabled   = true;
                SetScaleform.lbLength.ForeColor = 
                            SetScaleform.lbScaleUnit.ForeColor = 
                            SetScaleform.txtLength.ForeColor = Color.FromArgb(160, 160, 160);

                SetScaleform.txtLength.ReadOnly = true;
            }
        }

        /// <summary>
        /// Applies a free length ss_lenght, already in real units. The length is refused when it
        /// exceeds the image or video width converted to those units. On success or on any
        /// exception the dialog is closed.
        /// </summary>
        private void Set_Mu_SetScale(float ss_lenght)
        {
            try
            {
                //단위에 따른 실물 크기 값 측정 코드
                strDemarcate = wnds.KoWindows[0].KoGetDemarcate();

                // The calibration text always comes from KoWindows[0], not from the selected
                // window. An empty string skips parsing and leaves the DiaoDing_* fields as the
                // previous call set them.
                if (strDemarcate != "")
                {
                    // Records are separated by '\n'. Index 0 is a header, and the loop stops
                    // before the last element, which is skipped. Each record needs at least nine
                    // comma fields: ID, source pixels, destination length, decimals, unit code,
                    // name, width, height and remark. Fewer fields or non-numeric values throw and
                    // are caught below.
                    string[] strArr = strDemarcate.Split('\n');
                    string[] strKeyVal = strArr[0].Split(',');

                    // Every record is copied into the DiaoDing_* fields until its ID equals
                    // DocIdflag. With records 1, 2 and 3 and DocIdflag 2, the loop stops with
                    // record 2 loaded. With no match, the last record parsed stays loaded.
                    for (int i = 1; i < strArr.Length - 1; i++)
                    {
                        string[] strElements = strArr[i].Split(',');
                        string ID                      = strElements[0];
                        string txtDiaoDingSource       = strElements[1];
                        // The destination length is normalised through StringToFloat and back to
                        // text, and parsed again for DiaoDing_DstLength.
                        string txtDiaoDingDest         = StringToFloat(strElements[2]).ToString();
                        string txtkedushu              = strElements[3];
                        string txtiskejian             = strElements[4];
                        // The unit code becomes display text. Besides the four units
                        // SetScaleFormInit labels, MIL and THOU are mapped here. An unlisted code
                        // keeps the raw number as text.
                        switch (int.Parse(strElements[4]))
                        {
                            case (int)KO_CM_UNIT.UM:
                                txtiskejian = "μm";
                                break;
                            case (int)KO_CM_UNIT.MM:
                                txtiskejian = "mm";
                                break;
                            case (int)KO_CM_UNIT.CM:
                                txtiskejian = "cm";
                                break;
                            case (int)KO_CM_UNIT.INCH:
                                txtiskejian = "inch";
                                break;

                            case (int)KO_CM_UNIT.MIL:
                                txtiskejian = "mil";
                                break;

                            case (int)KO_CM_UNIT.THOU:
                                txtiskejian = "thou";
                                break;
                        }
                        string textname                = strElements[5];
                        string addmark                 = strElements[8];
                        
                        object[] objArrayBound9 = new object[] { ID , textname , txtDiaoDingDest , txtDiaoDingSource , txtiskejian , null , null , addmark , txtkedushu };
                        DiaoDing_Id             = Convert.ToInt32(ID);
                        DiaoDing_Name           = textname;
                        DiaoDing_DstLength      = StringToFloat(txtDiaoDingDest);
                        DiaoDing_SrcLength      = Convert.ToInt32(txtDiaoDingSource);
                        DiaoDing_UnitName       = int.Parse(strElements[4]);
                        DiaoDing_Remark         = addmark;
                        DiaoDing_Decimal        = Convert.ToInt32(txtkedushu);
                        DiaoDing_Size_Width     = int.Parse(strElements[6]);
                        DiaoDing_Size_Height    = int.Parse(strElements[7]);

                        if (ID == DocIdflag.ToString()) break;  //여기 코드가 동일한 ID 값 찾는거 맞음. 수정 금
                    }
                }

                // rate is real length per source pixel: 100 pixels calibrated as 1 mm gives 0.01.
                // This is float division, so a SrcLength of 0 gives Infinity or NaN rather than an
                // exception.
                float rate = ((float)this.DiaoDing_DstLength / (float)this.DiaoDing_SrcLength);

                // -1 means no width is known, in which case the range check below is skipped.
                float num = -1.0F;
                        
                
                if (((Control)wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]).Visible)
                {
                    // The video width in pixels times rate gives the width in real units: 1920 ×
                    // 0.01 = 19.2 mm. A request of 25 would then be refused.
                    num = videoInfo[wnds.SelectedWindowIndex].avInfo.nVideoWidth * rate;
                }
                else
                {
                    // The window label's text is parsed as an index into frame.CurFilePath.
                    // SetKoaxMesure fills igeWidth and igeHeigh by ref from that file. With no
                    // file at that index, num stays -1.
                    int num5 = int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);
                    if (frame.CurFilePath[num5] != null)
                    {
                        SetKoaxMesure(frame.CurFilePath[num5], ref this.igeWidth, ref this.igeHeigh);
                        num = this.igeWidth * rate;
                    }
                }

                //刻度尺长度超出图像长度范围时无法调节
                if (num != -1)
                    if (ss_lenght > num)
                    {
                        // Returns before anything is stored or applied, and without closing the
                        // dialog, so the user can enter a shorter length.
                        MsgFromIni2(110);
                        return;
                    }

                LOGFONT lft = new LOGFONT();

                //LOGFONT
                m_localFont = AppSetZentatoId.Variables.st_Font;

                // The current font is converted to a LOGFONT and copied into unmanaged memory. Its
                // address is passed to KoSetParam as an int, so the buffer must stay allocated
                // until every Ko call below has run.
                m_localFont.ToLogFont(lft);
                IntPtr pStructBuffer = Marshal.AllocHGlobal(Marshal.SizeOf(lft));
                Marshal.StructureToPtr(lft, pStructBuffer, false);

                //刻度尺长度存储
                oLang.oWrite("ScaleParam", "ScaleLength", ss_lenght.ToString());

                //刻度条 和 字体颜色
                double Alpha = Docmeasureset.TeLineParent.Value;
                // TeLineParent is treated as a transparency percentage: 0 gives alpha 255, 40
                // gives 153, and 100 gives 0.
                Alpha = (1 - Alpha / 100) * 255;
                oLang.oWrite("ScaleParam", "ScaleColorA", ((int)Alpha).ToString());

                // Only Doc mode pushes the scale to the renderer. In other modes, only the ini
                // values are written before the buffer is freed and the dialog is closed.
                if (frame.AppMode == AppMode.Doc) //video模式不需要缩放
                {
                    if (((Control)wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]).Visible)
                    {

                        // The length, unit, line width, position and font are set first. Then
                        // KoUpdateAllEntity refreshes the entities and KoShowScale turns the bar
                        // on.
                        MultipleScreen.KoSetFloatParam((int)KO_FLOAT_TYPES.KP_CM_SCALE_LENGTH, (float)ss_lenght); //刻度长度

                        MultipleScreen.KoSetParam((int)KO_INTEGER_TYPES.KP_CM_UNIT_NAME, 0, DiaoDing_UnitName); //刻度单位

                        MultipleScreen.KoSetParam((int)KO_INTEGER_TYPES.KP_CM_SCALE_LINEWIDTH, 0, Docmeasureset.TeLineWidth.Value);

                        MultipleScreen.KoSetParam((int)KO_INTEGER_TYPES.IVL_CM_SCALE_POSITION, 0, defaultScalePosition); //刻度的位置右下角
                        MultipleScreen.KoSetParam((int)KO_INTEGER_TYPES.KP_CM_SCALE_LOGFONT, 0, (int)pStructBuffer); //刻度字体
                        MultipleScreen.KoUpdateAllEntity((int)KO_SELECTED_STATE.FIT_OR_LOCKED);
                        MultipleScreen.KoShowScale((int)KO_SCALE_IN_DEVICE.SHOW_IN_DEVICE);
                    }
                    else
                    {
                        wnds.KoWindows[wnds.SelectedWindowIndex].KoSetFloatParam((int)KO_FLOAT_TYPES.KP_CM_SCALE_LENGTH, (float)ss_lenght); //刻度长度

                        wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam((int)KO_INTEGER_TYPES.KP_CM_UNIT_NAME, 0, DiaoDing_UnitName); //刻度单位

                        wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam((int)KO_INTEGER_TYPES.KP_CM_SCALE_LINEWIDTH, 0, Docmeasureset.TeLineWidth.Value);

                        wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam((int)KO_INTEGER_TYPES.IVL_CM_SCALE_POSITION, 0, defaultScalePosition); //刻度的位置右下角
                        wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam((int)KO_INTEGER_TYPES.KP_CM_SCALE_LOGFONT, 0, (int)pStructBuffer); //刻度字体
                        wnds.KoWindows[wnds.SelectedWindowIndex].KoUpdateAllEntity((int)KO_SELECTED_STATE.FIT_OR_LOCKED);
                        wnds.KoWindows[wnds.SelectedWindowIndex].KoShowScale((int)KO_SCALE_IN_DEVICE.SHOW_IN_DEVICE);
                    }
                }

                // The font buffer is freed only after all renderer calls have taken the pointer.
                Marshal.FreeHGlobal(pStructBuffer);

                // Closed only if the dialog still exists and isn't disposed, since a closed
                // SetScaleform may already be gone.
                if (this.SetScaleform != null)
                    if (!this.SetScaleform.IsDisposed)
                        this.SetScaleform.Close();
            }
            catch (Exception ex)
            {
                // Any failure, whether in parsing, indexing or a renderer call, is logged under
                // "Error230" with the full exception, and the dialog is still closed.
                writeLog("Error230");
                writeLog(ex.ToString());

                if (this.SetScaleform != null)
                    if (!this.SetScaleform.IsDisposed)
                        this.SetScaleform.Close();
            }
        }

        /// <summary>
        /// Applies preset multiplier SetScale_lenght. The bar length is 100 on-screen pixels
        /// converted to real units, adjusted for the current zoom, multiplied by the preset and
        /// passed through eg. Unlike Set_Mu_SetScale, there's no width check and the dialog isn't
        /// closed.
        /// </summary>
        private void Set_SetScale(int SetScale_lenght)
        {
            try
            {
                //단위에 따른 실물 크기 값 측정 코드
                strDemarcate = wnds.KoWindows[0].KoGetDemarcate();
                
                // Parsing matches Set_Mu_SetScale: the text comes from KoWindows[0], records run
                // up to DocIdflag or to the last one, and an empty string keeps the previous
                // DiaoDing_* values.
                if ( strDemarcate != "")
                {
                    string[] strArr = strDemarcate.Split('\n');
                    string[] strKeyVal = strArr[0].Split(',');

                    for (int i = 1; i < strArr.Length - 1; i++)
                    {
                        string[] strElements = strArr[i].Split(',');
                        string ID                   = strElements[0];
                        string txtDiaoDingSource    = strElements[1];
                        string txtDiaoDingDest      = StringToFloat(strElements[2]).ToString();
                        string txtkedushu           = strElements[3];
                        string txtiskejian          = strElements[4];
                        switch (int.Parse(strElements[4]))
                        {
                            case (int)KO_CM_UNIT.UM:
                                txtiskejian = "μm";
                                break;
                            case (int)KO_CM_UNIT.MM:
                                txtiskejian = "mm";
                                break;
                            case (int)KO_CM_UNIT.CM:
                                txtiskejian = "cm";
                                break;
                            case (int)KO_CM_UNIT.INCH:
                                txtiskejian = "inch";
                                break;

                            case (int)KO_CM_UNIT.MIL:
                                txtiskejian = "mil";
                                break;

                            case (int)KO_CM_UNIT.THOU:
                                txtiskejian = "thou";
                                break;
                        }
                        string textname             = strElements[5];
                        string addmark              = strElements[8];
                        object[] objArrayBound9 = new object[] { ID , textname , txtDiaoDingDest , txtDiaoDingSource , txtiskejian , null , null , addmark , txtkedushu };
                        DiaoDing_Id                 = Convert.ToInt32(ID);
                        DiaoDing_Name               = textname;
                        DiaoDing_DstLength          = StringToFloat(txtDiaoDingDest);
                        DiaoDing_SrcLength          = Convert.ToInt32(txtDiaoDingSource);
                        DiaoDing_UnitName           = int.Parse(strElements[4]);
                        DiaoDing_Remark             = addmark;
                        DiaoDing_Decimal            = Convert.ToInt32(txtkedushu);
                        DiaoDing_Size_Width         = int.Parse(strElements[6]);
                        DiaoDing_Size_Height        = int.Parse(strElements[7]);

                        if (ID == DocIdflag.ToString()) break;  //여기 코드가 동일한 ID 값 찾는거 맞음. 수정 금
                    }
                }

                //设置比例发生改变时的长度变化
                Save_Scale_lenght = SetScale_lenght;

                float rate = ((float)DiaoDing_DstLength / (float)DiaoDing_SrcLength);

                // The base length is 100 pixels in real units: with rate 0.01, Scale_lenght is
                // 1.0.
                float Scale_lenght = 100 * rate;
                float zoom = 1;

                if (((Control)wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]).Visible)
                {
                    // The video zoom is a percentage: 200 becomes 2.0, halving 1.0 to 0.5, so the
                    // bar keeps the same on-screen pixel length at any zoom.
                    float zoomrate = videoInfo[wnds.SelectedWindowIndex].ZoomValue / 100f;
                    Scale_lenght /=  zoomrate ;
                }
                else
                {
                    // In the document view, the window label's number indexes frame.DocZoomValue
                    // and frame.CurFilePath, and the zoom percentage divides the length the same
                    // way as for video.
                    int num = int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);
                    float num2 = frame.DocZoomValue[num] / 100f;
                    Scale_lenght /= num2;

                    if (frame.CurFilePath[num] != null) 
                    {
                        SetKoaxMesure(frame.CurFilePath[num], ref this.igeWidth, ref this.igeHeigh);
                    }
                }

                // The zoom-adjusted length is multiplied by the preset: 0.5 × 3 = 1.5. issuan is
                // true only when DiaoDing_DstLength has no fractional part, and it is passed to eg
                // with the length.
                Scale_lenght *= SetScale_lenght;
                bool issuan = (int)DiaoDing_DstLength == DiaoDing_DstLength;
                Scale_lenght = eg(Scale_lenght, issuan);

                //刻度尺长度存储
                oLang.oWrite("ScaleParam", "ScaleLength", Scale_lenght.ToString());

                //刻度条 和 字体颜色
                double Alpha = Docmeasureset.TeLineParent.Value;
                // Same transparency-to-alpha conversion as Set_Mu_SetScale: a value of 40 stores
                // 153.
                Alpha        = (1 - Alpha / 100) * 255;
                oLang.oWrite("ScaleParam", "ScaleColorA", ((int)Alpha).ToString());

                LOGFONT lft = new LOGFONT();

                //LOGFONT
                m_localFont = AppSetZentatoId.Variables.st_Font;
                m_localFont.ToLogFont(lft);
                // The LOGFONT buffer is allocated the same way as in Set_Mu_SetScale and must
                // outlive every KoSetParam call that receives its address.
                IntPtr pStructBuffer = Marshal.AllocHGlobal(Marshal.SizeOf(lft));
                Marshal.StructureToPtr(lft, pStructBuffer, false);

                // As in Set_Mu_SetScale, only Doc mode applies the bar. Other modes just store the
                // ini values.
                if (frame.AppMode == AppMode.Doc) //video模式不需要缩放
                {
                    if (((Control)wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]).Visible)
                    {
                        // The video branch sets the position before KoUpdateAllEntity, and the
                        // window branch sets it after. Both branches end with KoShowScale.
                        MultipleScreen.KoSetFloatParam((int)KO_FLOAT_TYPES.KP_CM_SCALE_LENGTH, (float)Scale_lenght); //刻度长度

                        MultipleScreen.KoSetParam((int)KO_INTEGER_TYPES.KP_CM_UNIT_NAME, 0, DiaoDing_UnitName); //刻度单位

                        MultipleScreen.KoSetParam((int)KO_INTEGER_TYPES.KP_CM_SCALE_LINEWIDTH, 0, Docmeasureset.TeLineWidth.Value);

                        MultipleScreen.KoSetParam((int)KO_INTEGER_TYPES.IVL_CM_SCALE_POSITION, 0, defaultScalePosition); //刻度的位置右下角
                        MultipleScreen.KoSetParam((int)KO_INTEGER_TYPES.KP_CM_SCALE_LOGFONT, 0, (int)pStructBuffer); //刻度字体
                        MultipleScreen.KoUpdateAllEntity((int)KO_SELECTED_STATE.FIT_OR_LOCKED);
                        MultipleScreen.KoShowScale((int)KO_SCALE_IN_DEVICE.SHOW_IN_DEVICE);
                    }
                    else
                    {
                        wnds.KoWindows[wnds.SelectedWindowIndex].KoSetFloatParam((int)KO_FLOAT_TYPES.KP_CM_SCALE_LENGTH, (float)Scale_lenght); //刻度长度

                        wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam((int)KO_INTEGER_TYPES.KP_CM_UNIT_NAME, 0, DiaoDing_UnitName); //刻度单位

                        wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam((int)KO_INTEGER_TYPES.KP_CM_SCALE_LINEWIDTH, 0, Docmeasureset.TeLineWidth.Value);
                        
                        wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam((int)KO_INTEGER_TYPES.KP_CM_SCALE_LOGFONT, 0, (int)pStructBuffer); //刻度字体
                        
                        wnds.KoWindows[wnds.SelectedWindowIndex].KoUpdateAllEntity((int)KO_SELECTED_STATE.FIT_OR_LOCKED);

                        wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam((int)KO_INTEGER_TYPES.IVL_CM_SCALE_POSITION, 0, defaultScalePosition); //刻度的位置右下角
                        wnds.KoWindows[wnds.SelectedWindowIndex].KoShowScale((int)KO_SCALE_IN_DEVICE.SHOW_IN_DEVICE);
                    }
                }

                // Freed after the last renderer call in either branch.
                Marshal.FreeHGlobal(pStructBuffer);
            }
            catch (Exception ex)
            {
                // Uses the same "Error230" tag as Set_Mu_SetScale, so only the logged stack trace
                // tells the two methods apart.
                writeLog("Error230");
                writeLog(ex.ToString());
            }
        }

        #region  【스케일 폼】 관련 함수 코드로 문서화 기능 추가
        //Document / Preview 스케일 메뉴 버튼 기능들	/* 文档/预览 标尺菜单按钮功能	 */
        private void SetScaleform_FormClosing(object sender, FormClosingEventArgs e)
        {
            //적용 누리지 않은 상태의 폼 Alt + F4로 닫은경우 이전 설정값으로 복구
            DocfulldrawTool2BtefModifyReSize_Click(btefModifyReSize, null);
        }

        /// <summary>
        /// Preview mode does nothing. Doc mode writes the defaults (length "100", width "3", first
        /// unit) and then runs the OK handler with btOK and null args, so the defaults are applied
        /// as if OK were pressed. Any other mode does nothing.
        /// </summary>
        private void SetScaleform_btRedo_Click(object sender, EventArgs e)
        {
            if (frame.AppMode == AppMode.Preview)
            {
            }
            else if (frame.AppMode == AppMode.Doc)
            {
                //도큐먼트 전용 파라미터
                this.SetScaleform.txtLength.Text        = "100";
                this.SetScaleform.txtWidth.Text         = "3";
                this.SetScaleform.cbScaleUnit.SelectedIndex = 0;

                //스케일 폼
                SetScaleformbtOK_Click(this.SetScaleform.btOK, null);
            }
        }

        /// <summary>
        /// Keeps colorControl2 usable only while the backdrop check box is checked, the same rule
        /// SetScaleFormInit applies when the dialog is prepared.
        /// </summary>
        private void SetScaleformckbackdrop_CheckedChanged(object sender, EventArgs e)
        {
            if (SetScaleform.ckbackdrop.Checked)    SetScaleform.colorControl2.Enabled = true;
            else                                    SetScaleform.colorControl2.Enabled = false;
        }
        #endregion

        /// <summary>
        /// 颜色格式转换为玻窗口接收的格式
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        private int GetCustomARGBColor(Color color)
        {
            // Moves the low byte of ToArgb (blue) into bits 16–23 and bits 16–23 (red) into the
            // low byte, keeping alpha and green in place. Color.FromArgb(255, 0x12, 0x34, 0x56)
            // gives 0xFF123456 and is returned as 0xFF563412.
            int CADcolor = color.ToArgb();
            int RR = CADcolor & 0x000000FF;
            int GG = (CADcolor >> 8) & 0x000000FF;
            int BB = (CADcolor >> 16) & 0x000000FF;
            Byte AA = (byte)((CADcolor >> 24) & 0x000000FF);

            // The alpha byte goes back to the top 8 bits. An alpha of 128 or more makes the
            // returned int negative.
            CADcolor = ((int)AA << 24) | (RR << 16) | (GG << 8) | BB;
            return CADcolor;
        }

        /// <summary>
        /// Control characters such as backspace pass through. Otherwise only digits whose code fits
        /// in one byte are accepted, which limits input to ASCII '0'–'9' because char.IsDigit also
        /// matches other scripts' digits. Everything else is swallowed by setting Handled.
        /// </summary>
        private void txtWidth_KeyPress(Object sender, KeyPressEventArgs e)
        {
            if (char.IsControl(e.KeyChar)) { return; }   //删除  回退 等 功能键 可使用
            if (!(char.IsDigit(e.KeyChar) && ((e.KeyChar & 0xFF) == e.KeyChar)))
                e.Handled = true;
        }

        /// <summary>
        /// Accepts control characters, ASCII digits and at most one decimal separator, either '.'
        /// or ','. Any other key is swallowed.
        /// </summary>
        private void txtLength_KeyPress(Object sender, KeyPressEventArgs e)
        {
            //小数点ASCII码为46

            if (char.IsControl(e.KeyChar)) return; //删除  回退 等 功能键 可使用

            // The same one-byte test as txtWidth_KeyPress keeps digits from other scripts out.
            if (char.IsDigit(e.KeyChar) && ((e.KeyChar & 0xFF) == e.KeyChar))
            {
                //num 영역   정상 조건
                return;
            }

            TextBox tBox = sender as TextBox;
            string textVal = tBox.Text;

            //.(점) , (쉼표) 는 한개만 입력 가능
            if (e.KeyChar == 0x2e || e.KeyChar == 0x2c) 
            {
                // The whole current text is checked, so once either '.' or ',' is present, neither
                // can be typed again, wherever the caret is.
                if (!textVal.Contains(".") && !textVal.Contains(","))
                {
                    return;
                }
            }

            //그 외 문자는 입력 불가
            e.Handled = true;
        }
    }
}
