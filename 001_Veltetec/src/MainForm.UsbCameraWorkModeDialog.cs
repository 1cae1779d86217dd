/*
 * Builds and runs the work-mode dialog for the teacher camera. It fills the camera combo box,
 * reads the camera's current work mode and presave data, and shows one radio button per work mode
 * defined in a table, checking the one that matches. USB1200CameraWorkModeSetFormInit prepares the
 * dialog and wires its handlers. Changing the combo selection runs camSelectBoxChange, which
 * queries the chosen USB or network camera and calls setAllCamWorkMode to rebuild the buttons. A
 * button's TabIndex holds a work mode number and its Tag a work mode type; the dialog type's
 * AllButtonArray holds the buttons that init, the change handler and FixWorkMode search.
 */
using System;
using System.Collections.Generic; // List
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO.Ports;

using System.Windows.Forms;
using

 System.Runtime.InteropServices;
using Veltetec.tools;
using AForge.Video;
using ThoughtWorks.QRCode.Codec;

using Microsoft.Win32;
using Newtonsoft.Json;
using System.Linq;
using Veltetec.videoParam;
using AForge.Controls;
using OpenCvSharp;
using KoDrawLib;
using Point = System.Drawing.Point;

namespace Veltetec
{
    partial class MainForm
    {
        /// <summary>
        /// Prepares the dialog before it is shown: fills camSelectBox, decides the teacher camera
        /// type, checks the radio button for the stored work mode and attaches the event handlers.
        /// For a USB camera the work mode type comes from its presave data. Without a selected USB
        /// camera it comes from the first teacher IP camera.
        /// </summary>
        public void USB1200CameraWorkModeSetFormInit()
        {

            // Stays 0 when neither a USB camera nor a teacher IP camera supplies presave data, and
            // is then compared against each button's Tag as a type code.
            int workModeType = 0;
            if (selectedCam != null)
            {
                // Both sides are lowered before comparing, so "FL_Camera" or "BF_CAMERA" also take
                // this branch. Only these two device names list every open USB camera for
                // switching.
                if(selectedCam.ComReadDeviceName.ToLower() == "fl_camera" || selectedCam.ComReadDeviceName.ToLower() == "bf_camera")
                {
                    // Items are appended in mListOpenCams order, so an item's position in the box
                    // equals i when the box starts empty.
                    for (int i = 0; i < mListOpenCams.Count; i++)
                    {
                        USB120CameraWorkModeSetform.camSelectBox.Items.Add(mListOpenCams[i].ComReadDeviceName);
                        if (selectedCam.ComReadDeviceName == mListOpenCams[i].ComReadDeviceName)
                        {
                            USB120CameraWorkModeSetform.camSelectBox.SelectedIndex = i;
                        }
                    }

                }
                else
                {
                    // Any other USB device is offered alone, so the box is emptied and then holds
                    // a single item at index 0.
                    USB120CameraWorkModeSetform.camSelectBox.Items.Clear();
                    USB120CameraWorkModeSetform.camSelectBox.Items.Add(selectedCam.ComReadDeviceName);
                    USB120CameraWorkModeSetform.camSelectBox.SelectedIndex = 0;
                }
                // The presave value is obtained by first writing the GET_PRESAVE_DATA command code
                // to Aperture and then reading Pan. Get_SN uses the same write-then-read pattern,
                // so the two steps must stay in this order.
                selectedCam.Aperture.Val = IrisCMDExtensions.UsbValue(CAMERA_IRIS_CMD.GET_PRESAVE_DATA);
                int presaveData = selectedCam.Pan.Val;
                // Converts the raw presave value into the work mode type that the radio buttons
                // carry in their Tag.
                workModeType = CamParams.getWorkModeTypeFromPresave(presaveData);
            }
            else
            {
                // With no USB camera selected, the dialog needs at least one teacher IP camera.
                // Otherwise the method returns, leaving the dialog unstyled and with no handlers
                // attached.
                if (mTeacherIPCam == null || mTeacherIPCam.Count == 0)
                    return;
                if (mTeacherIPCam.Count > 0)
                {
                    // The teacher camera is listed first and the APC camera second, so index 0
                    // selects the teacher camera. camSelectBoxChange later tells the two apart by
                    // DisplayUserName.
                    USB120CameraWorkModeSetform.camSelectBox.Items.Add(mTeacherIPCam[0].DisplayUserName);
                }
                if (mIPCamApc.Count > 0)
                {
                    USB120CameraWorkModeSetform.camSelectBox.Items.Add(mIPCamApc[0].DisplayUserName);
                }
                USB120CameraWorkModeSetform.camSelectBox.SelectedIndex = 0;
            }
            USB120CameraWorkModeSetform.ForeColor = ForeColor;
            USB120CameraWorkModeSetform.BackColor = BackColor;
            currentCount = 0;
            USB120CameraWorkModeSetform.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            // Copies the main form's current font and colours onto each direct child of the
            // dialog. Controls enumerates only top-level children, so the radio buttons inside
            // flowLayoutPanel1 are not restyled by this loop.
            foreach (Control oControl in USB120CameraWorkModeSetform.Controls)
            {
                oControl.Font = frame.CurFont;
                oControl.BackColor = BackColor;
                oControl.ForeColor = ForeColor;
            }

            if(IsImageMode == 2)
            {
                // In image mode 2 the dialog uses its alternate title-bar layout with a 50-pixel
                // title bar.
                USB120CameraWorkModeSetform.IsMaxMinBoxMode = 2;
                USB120CameraWorkModeSetform.TitleBarHeight = 50;
            }

            // Button and label captions come from the language ini file. The label text is looked
            // up in the MainForm section, not in the dialog's own section.
            USB120CameraWorkModeSetform.btAdSetOK.Text = oLang.oReadLangFromIni("USB120CameraWorkModeSetform", "Text_btAdSetOK");
            USB120CameraWorkModeSetform.btAdSetCancel.Text = oLang.oReadLangFromIni("USB120CameraWorkModeSetform", "Text_btAdSetCancel");
            USB120CameraWorkModeSetform.label1.Text = oLang.oReadLangFromIni("MainForm", "Text_USB1200CameraWorkModeTelt");
            // The flag stays false from here until the dialog's FormClosing handler sets it to
            // true.
            IsCheckUSBCamera1200_ImageOK = false;

            // A selected USB camera always means the USB1200 type. Otherwise the type, and the
            // presave-based work mode type, come from the first teacher IP camera, replacing the 0
            // default.
            if (selectedCam != null)
                TeacherCameraType = DVS_MACHINE_TYPE.TeacherCameraUSB1200;
            else if (mTeacherIPCam.Count > 0)
            {
                TeacherCameraType = mTeacherIPCam[0].DeviceType;
                workModeType = CamParams.getWorkModeTypeFromPresave(mTeacherIPCam[0].presaveData);
            }

            // Set when a button matches both the stored work mode number (TabIndex) and the work
            // mode type (Tag). If none matches, FixWorkMode searches lower numbers of the same
            // type.
            bool isCheckWorkMode = false;
            // USB cameras are compared against USBCamera1200WorkMode, and every other camera type
            // against NetWorkCamera1200WorkMode.
            if (TeacherCameraType == DVS_MACHINE_TYPE.TeacherCameraUSB1200)
            {
                // AllButtonArray is filled by setAllCamWorkMode. Until that has run there are no
                // buttons to check here.
                if (USB120CameraWorkModeSetForm.AllButtonArray != null)
                {
                    foreach (RadioButton tempRadioButton in USB120CameraWorkModeSetForm.AllButtonArray)
                    {
                        // Example: with USBCamera1200WorkMode 12 and workModeType 1, only a button
                        // whose TabIndex is 12 and whose Tag is 1 gets checked. A button numbered
                        // 12 with Tag 2 is left unchecked.
                        if (USBCamera1200WorkMode == tempRadioButton.TabIndex && (int)tempRadioButton.Tag == workModeType)
                        {
                            tempRadioButton.Checked = true;
                            isCheckWorkMode = true;
                        }
                    }
                    if (isCheckWorkMode == false)
                    {
                        FixWorkMode(USBCamera1200WorkMode, workModeType, USB120CameraWorkModeSetForm.AllButtonArray);
                    }
                }
            }
            else
            {
                foreach (RadioButton tempRadioButton in USB120CameraWorkModeSetForm.AllButtonArray)
                {
                    if (NetWorkCamera1200WorkMode == tempRadioButton.TabIndex && (int)tempRadioButton.Tag == workModeType)
                    {
                        tempRadioButton.Checked = true;
                        isCheckWorkMode = true;
                    }
                }
                if (isCheckWorkMode == false)
                {
                    FixWorkMode(NetWorkCamera1200WorkMode, workModeType, USB120CameraWorkModeSetForm.AllButtonArray);
                }
            }
            // With wrapping off and scrolling on, the panel lays the buttons out in one scrollable
            // line along its flow direction instead of wrapping them.
            USB120CameraWorkModeSetform.flowLayoutPanel1.WrapContents = false;
            USB120CameraWorkModeSetform.flowLayoutPanel1.AutoScroll = true;
            USB120CameraWorkModeSetform.lbMessage.ForeColor = Color.Red;
            // Each handler is removed before it is added, so calling this method again on the same
            // dialog leaves one subscription, not two. Removing with a new delegate works because
            // delegates with the same target and method compare equal.
            USB120CameraWorkModeSetform.btAdSetOK.Click -= new EventHandler(USB120CameraWorkModeSetform_btAdSetOK_Click);
            USB120CameraWorkModeSetform.btAdSetOK.Click += new EventHandler(USB120CameraWorkModeSetform_btAdSetOK_Click);

            USB120CameraWorkModeSetform.btAdSetCancel.Click -= new EventHandler(USB120CameraWorkModeSetform_btAdSetCancel_Click);
            USB120CameraWorkModeSetform.btAdSetCancel.Click += new EventHandler(USB120CameraWorkModeSetform_btAdSetCancel_Click);

            USB120CameraWorkModeSetform.FormClosing -= new FormClosingEventHandler(USB120CameraWorkModeSetform_FormClosing);
            USB120CameraWorkModeSetform.FormClosing += new FormClosingEventHandler(USB120CameraWorkModeSetform_FormClosing);

            USB120CameraWorkModeSetform.camSelectBox.SelectedValueChanged -= new EventHandler(this.camSelectBoxChange);
            USB120CameraWorkModeSetform.camSelectBox.SelectedValueChanged += new EventHandler(this.camSelectBoxChange);


            // Places the combo box 20 pixels right of label1's right edge and keeps its vertical
            // position, so it follows the label after the localized text is set above.
            USB120CameraWorkModeSetform.camSelectBox.Location = new Point(USB120CameraWorkModeSetform.label1.Right + 20, USB120CameraWorkModeSetform.camSelectBox.Location.Y);

            // panel1 becomes a 1-pixel-high white line, as wide as flowLayoutPanel1, drawn at that
            // panel's top-left corner.
            USB120CameraWorkModeSetform.panel1.BackColor = Color.White;
            USB120CameraWorkModeSetform.panel1.Height = 1;
            USB120CameraWorkModeSetform.panel1.Width = USB120CameraWorkModeSetform.flowLayoutPanel1.Width;
            USB120CameraWorkModeSetform.panel1.Location = new Point(USB120CameraWorkModeSetform.flowLayoutPanel1.Location.X, USB120CameraWorkModeSetform.flowLayoutPanel1.Location.Y);
            USB120CameraWorkModeSetform.panel1.Visible = true;
        }
        /// <summary>
        /// Marks the dialog as finished and disposes it. A disposed form cannot be shown again,
        /// which is why the cancel handler checks IsDisposed.
        /// </summary>
        private void USB120CameraWorkModeSetform_FormClosing(object sender, FormClosingEventArgs e)
        {
            IsCheckUSBCamera1200_ImageOK = true;
            USB120CameraWorkModeSetform.Dispose();
        }

        private bool CheckValidWorkMode(int workmode, int workmodeType)
        {
            return USB120CameraWorkModeSetForm.AllButtonArray.Any(x => x.TabIndex == workmode && (int)x.Tag == CamParams.getWorkModeTypeFromPresave(workmodeType));
        }

        /// <summary>
        /// Closes the dialog only when it exists and is not yet disposed. Close raises FormClosing,
        /// which sets the flag and disposes the form.
        /// </summary>
        public void USB120CameraWorkModeSetform_btAdSetCancel_Click(object sender, System.EventArgs e)
        {
            if (USB120CameraWorkModeSetform != null)
                if (!USB120CameraWorkModeSetform.IsDisposed)
                    USB120CameraWorkModeSetform.Close();
        }

        /// <summary>
        /// Rebuilds the work-mode buttons for the camera chosen in camSelectBox. A USB camera in
        /// mListOpenCams is found by ComReadDeviceName and queried through its comport. Any other
        /// name is handled as the APC or teacher IP camera and queried over HTTP. If mIPCamApc is
        /// empty and the name matches no USB camera, nothing changes.
        /// </summary>
        public void camSelectBoxChange(object sender, System.EventArgs e)
        {
            System.Windows.Forms.ComboBox temmComBox = (System.Windows.Forms.ComboBox)sender;
            string strSelectedCamName = temmComBox.SelectedItem.ToString();
            for (int i = 0; i < mListOpenCams.Count; i++)
            {
                oUvc tempUvc = mListOpenCams[i];
                if (tempUvc.ComReadDeviceName == strSelectedCamName)
                {
                    // The old buttons and the spacer panels from AddBlankRow are removed before
                    // the new set is built, so buttons from two cameras never mix.
                    foreach (RadioButton tempRadioButton in USB120CameraWorkModeSetForm.AllButtonArray)
                    {
                        flowLayoutPanel1.Controls.Remove(tempRadioButton);
                    }
                    // The ToList snapshot is needed because removing items from a
                    // ControlCollection while enumerating it directly throws
                    // InvalidOperationException.
                    foreach (var control in flowLayoutPanel1.Controls.Cast<Control>().ToList())
                    {
                        Panel tempPanel = control as Panel;
                        if (tempPanel != null)
                        {
                            flowLayoutPanel1.Controls.Remove(tempPanel);
                        }
                    }
                    // Both values are read through the camera's comport with the "pan" selector.
                    // The first is the current work mode number; the second is the presave data,
                    // which is then turned into a work mode type.
                    int inputWorkMode = new Prop().GetIrisToPanTiltVal(tempUvc.comport, IrisCMDExtensions.UsbValue(CAMERA_IRIS_CMD.GET_WORK_MODE), "pan");
                    int presaveData = new Prop().GetIrisToPanTiltVal(tempUvc.comport, IrisCMDExtensions.UsbValue(CAMERA_IRIS_CMD.GET_PRESAVE_DATA), "pan");
                    int camWorkModeType = CamParams.getWorkModeTypeFromPresave(presaveData);
                    // Only the first six characters of ExpType's text name the table row. A name
                    // shorter than six characters makes Substring throw
                    // ArgumentOutOfRangeException.
                    setAllCamWorkMode(tempUvc.ExpType.ToString().Substring(0, 6), inputWorkMode, camWorkModeType, flowLayoutPanel1);
                    // The field is set only after the buttons are rebuilt, and the return skips
                    // the IP camera branch below.
                    this.tempUvc = tempUvc;
                    return;
                }
            }
            if (mIPCamApc.Count > 0)
            {
                // The new IPCam receives only the address, type and connection fields of the
                // matching camera. Its presaveData is not copied, so the -1 check below sees
                // whatever value a new IPCam starts with.
                tempIPCam = new IPCam();
                // The APC camera is chosen only on an exact DisplayUserName match. Any other name
                // falls back to the first teacher camera.
                if (mIPCamApc[0].DisplayUserName == strSelectedCamName)
                {
                    tempIPCam.szIp = mIPCamApc[0].szIp;
                    tempIPCam.ExpType = mIPCamApc[0].ExpType;
                    tempIPCam.DirectConnect = mIPCamApc[0].DirectConnect;
                    tempIPCam.Wan_CameraIP = mIPCamApc[0].Wan_CameraIP;
                    tempIPCam.FWSN = mIPCamApc[0].FWSN;

                }
                else
                {
                    tempIPCam.szIp = mTeacherIPCam[0].szIp;
                    tempIPCam.ExpType = mTeacherIPCam[0].ExpType;
                    tempIPCam.DirectConnect = mTeacherIPCam[0].DirectConnect;
                    tempIPCam.Wan_CameraIP = mTeacherIPCam[0].Wan_CameraIP;
                    tempIPCam.FWSN = mTeacherIPCam[0].FWSN;
                }

                foreach (RadioButton tempRadioButton in USB120CameraWorkModeSetForm.AllButtonArray)
                {
                    flowLayoutPanel1.Controls.Remove(tempRadioButton);
                }
                foreach (var control in flowLayoutPanel1.Controls.Cast<Control>().ToList())
                {
                    Panel tempPanel = control as Panel;
                    if (tempPanel != null)
                    {
                        flowLayoutPanel1.Controls.Remove(tempPanel);
                    }
                }
                // The GET_WORK_MODE command is sent as an Iris parameter value through the HTTP
                // call for the Pttp_DVS_MACHINE_TYPE_select type. Other machine types send nothing
                // here.
                int inputWorkMode = IrisCMDExtensions.RtspValue(CAMERA_IRIS_CMD.GET_WORK_MODE);
                if (Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.USBCamer1200APP)
                {
                    bool retVal = HttpSetVideoParameter(tempIPCam.szIp, Adjvideoparameter.Iris, inputWorkMode);
                    // A failed request is repeated once, and the result of that second attempt is
                    // not checked.
                    if (retVal == false)
                        HttpSetVideoParameter(tempIPCam.szIp, Adjvideoparameter.Iris, inputWorkMode);
                }
                else if (Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.USBCamer1200Network)
                {
                    bool retVal = HttpGet1200NetworkVideoParameter(tempIPCam.szIp, Adjvideoparameter.Iris, inputWorkMode, tempIPCam.DirectConnect, tempIPCam.Wan_CameraIP);
                    if (retVal == false)
                        HttpGet1200NetworkVideoParameter(tempIPCam.szIp, Adjvideoparameter.Iris, inputWorkMode, tempIPCam.DirectConnect, tempIPCam.Wan_CameraIP);
                }
                // The HTTP calls return only a bool, so the value used as the work mode is taken
                // from NetWorkPan. It is passed as the inputWorkMode argument of setAllCamWorkMode
                // below.
                int camWorkModeType = NetWorkPan;
                // When presaveData is -1, the presave query is sent the same way and retried once,
                // then NetWorkPan is stored as presaveData. Otherwise the existing presaveData is
                // used unchanged.
                if (tempIPCam.presaveData == -1)
                {
                    bool retVal = HttpGet1200NetworkVideoParameter(
                        tempIPCam.szIp,
                        Adjvideoparameter.Iris,
                        IrisCMDExtensions.RtspValue(CAMERA_IRIS_CMD.GET_PRESAVE_DATA),
                        tempIPCam.DirectConnect,
                        tempIPCam.Wan_CameraIP
                        );
                    if (retVal == false)
                        HttpGet1200NetworkVideoParameter(
                        tempIPCam.szIp,
                        Adjvideoparameter.Iris,
                        IrisCMDExtensions.RtspValue(CAMERA_IRIS_CMD.GET_PRESAVE_DATA),
                        tempIPCam.DirectConnect,
                        tempIPCam.Wan_CameraIP
                        );
                    tempIPCam.presaveData = NetWorkPan;
                }
                // Argument order matters: the work mode number is second and the type derived from
                // presaveData is third, the same order as the USB branch.
                setAllCamWorkMode(tempIPCam.ExpType.ToString().Substring(0, 6), camWorkModeType, CamParams.getWorkModeTypeFromPresave(tempIPCam.presaveData), flowLayoutPanel1);
            }
        }

        /// <summary>
        /// Creates one radio button for each non-empty cell of every table row whose first cell
        /// equals campType. It checks the button matching both inputWorkMode and camWorkModeType,
        /// then adds the buttons to flowLayoutPanel1 grouped by brand. Each matching row replaces
        /// AllButtonArray with its own buttons.
        /// </summary>
        public void setAllCamWorkMode(string campType, int inputWorkMode, int camWorkModeType, System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1)
        {
            // Row 0 holds the column names used for the work-mode type, the localized label and
            // the brand prefix. Each later row starts with a camera type followed by work mode
            // numbers; null or empty cells are skipped.
            string[][] TableNameData = CamParams.GetWorkModeData("");
            string[] tmpTableName = TableNameData[0];
            for (int X = 1; X < TableNameData.Length; X++)
            {
                string[] values = TableNameData[X];
                if (campType == values[0])
                {
                    // The first pass only counts cells per brand so that each brand's array can be
                    // sized exactly. The second pass must classify with identical tests, or the
                    // indexes k to o would run past their arrays.
                    int LeicaButtonCount = 0;
                    int NikonButtonCount = 0;
                    int OlympusButtonCount = 0;
                    int ZeissButtonCount = 0;
                    int OtherButtonCount = 0;

                    for (int i = 1; i < values.Length; i++)
                    {
                        if (values[i] != null && values[i].Length > 0)
                        {
                            // A column counts as Leica when its name is longer than five
                            // characters and starts with "Leica" in any letter case, e.g.
                            // "leicaX". A name of exactly "Leica" fails the length test and is
                            // counted under Other. Nikon and Zeiss follow the same rule, and
                            // Olympus uses seven characters.
                            if (TableNameData[0][i].Length > 5 && string.Compare(TableNameData[0][i].Substring(0, 5), "Leica", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                LeicaButtonCount++;
                            }
                            else if (TableNameData[0][i].Length > 5 && string.Compare(TableNameData[0][i].Substring(0, 5), "Nikon", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                NikonButtonCount++;
                            }
                            else if (TableNameData[0][i].Length > 7 && string.Compare(TableNameData[0][i].Substring(0, 7), "Olympus", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                OlympusButtonCount++;
                            }
                            else if (TableNameData[0][i].Length > 5 && string.Compare(TableNameData[0][i].Substring(0, 5), "Zeiss", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                ZeissButtonCount++;
                            }

                            else
                            {
                                OtherButtonCount++;
                            }
                        }
                    }

                    RadioButton[] LeicaradioButtonArray = new RadioButton[LeicaButtonCount];
                    int k = 0;
                    RadioButton[] NikonradioButtonArray = new RadioButton[NikonButtonCount];
                    int l = 0;
                    RadioButton[] OlympusradioButtonArray = new RadioButton[OlympusButtonCount];
                    int m = 0;
                    RadioButton[] ZeissradioButtonArray = new RadioButton[ZeissButtonCount];
                    int n = 0;
                    RadioButton[] otherButtonArry = new RadioButton[OtherButtonCount];
                    int o = 0;
                    // AllButtonArray keeps the table's column order, while the panel shows the
                    // same buttons grouped by brand.
                    USB120CameraWorkModeSetForm.AllButtonArray = new RadioButton[LeicaButtonCount + NikonButtonCount + OlympusButtonCount + ZeissButtonCount + OtherButtonCount];

                    int p = 0;
                    bool isCheckWorkMode = false;
                    for (int i = 1; i < values.Length; i++)
                    {
                        if (values[i] != null && values[i].Length > 0)
                        {
                            string MValue = values[i];
                            RadioButton tmpRadionButton = new System.Windows.Forms.RadioButton();

                            tmpRadionButton.AutoSize = true;
                            tmpRadionButton.Name = TableNameData[0][i];
                            tmpRadionButton.Size = new System.Drawing.Size(209, 16);
                            // The cell text becomes the button's work mode number. int.Parse
                            // throws FormatException if a non-empty cell is not an integer.
                            tmpRadionButton.TabIndex = int.Parse(MValue);
                            // Tag holds the work mode type derived from the column name, and is
                            // unboxed with (int) in every later comparison.
                            tmpRadionButton.Tag = CamParams.getWorkModeType(TableNameData[0][i]);
                            tmpRadionButton.TabStop = true;
                            // The caption is the work mode number padded by padRightLength to six
                            // characters, followed by the localized text for the key "Text_" plus
                            // the column name.
                            tmpRadionButton.Text = Veltetec.tools.DataTools.padRightLength(MValue, 6) + oLang.oReadLangFromIni("MainForm", "Text_" + TableNameData[0][i]);
                            tmpRadionButton.UseVisualStyleBackColor = true;
                            tmpRadionButton.Visible = true;

                            if (TableNameData[0][i].Length > 5 && string.Compare(TableNameData[0][i].Substring(0, 5), "Leica", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                LeicaradioButtonArray[k] = tmpRadionButton;
                                k++;
                            }
                            else if (TableNameData[0][i].Length > 5 && string.Compare(TableNameData[0][i].Substring(0, 5), "Nikon", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                NikonradioButtonArray[l] = tmpRadionButton;
                                l++;
                            }
                            else if (TableNameData[0][i].Length > 7 && string.Compare(TableNameData[0][i].Substring(0, 7), "Olympus", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                OlympusradioButtonArray[m] = tmpRadionButton;
                                m++;
                            }
                            else if (TableNameData[0][i].Length > 5 && string.Compare(TableNameData[0][i].Substring(0, 5), "Zeiss", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                ZeissradioButtonArray[n] = tmpRadionButton;
                                n++;
                            }
                            else
                            {
                                otherButtonArry[o] = tmpRadionButton;
                                o++;
                            }
                            // Compared as strings: inputWorkMode 5 matches only the cell text "5",
                            // so a cell written "05" would not match.
                            if (MValue == inputWorkMode.ToString() && camWorkModeType == (int)tmpRadionButton.Tag)
                            {
                                tmpRadionButton.Checked = true;
                                isCheckWorkMode = true;
                            }
                            USB120CameraWorkModeSetForm.AllButtonArray[p] = tmpRadionButton;
                            p++;
                        }
                    }
                    // Example: with inputWorkMode 7 and no button numbered 7 of that type,
                    // FixWorkMode checks a 6, or failing that a 5, of the same type.
                    if (isCheckWorkMode == false)
                    {
                        FixWorkMode(inputWorkMode, camWorkModeType, USB120CameraWorkModeSetForm.AllButtonArray);
                    }
                    // Buttons appear as Leica, Nikon, Olympus, Zeiss, then all others. A 5-pixel
                    // spacer follows each of the first four groups, even when a group is empty.
                    foreach (var tempRadioButton in LeicaradioButtonArray)
                    {
                        flowLayoutPanel1.Controls.Add(tempRadioButton);
                    }
                    AddBlankRow(flowLayoutPanel1);
                    foreach (var tempRadioButton in NikonradioButtonArray)
                    {
                        flowLayoutPanel1.Controls.Add(tempRadioButton);
                    }
                    AddBlankRow(flowLayoutPanel1);
                    foreach (var tempRadioButton in OlympusradioButtonArray)
                    {
                        flowLayoutPanel1.Controls.Add(tempRadioButton);
                    }
                    AddBlankRow(flowLayoutPanel1);
                    foreach (var tempRadioButton in ZeissradioButtonArray)
                    {
                        flowLayoutPanel1.Controls.Add(tempRadioButton);
                    }
                    AddBlankRow(flowLayoutPanel1);
                    foreach (var tempRadioButton in otherButtonArry)
                    {
                        flowLayoutPanel1.Controls.Add(tempRadioButton);
                    }
                }
            }
        }

        /// <summary>
        ///RadioButton数组里没有选中的相匹配工作模式，把工作模式调整减一或减2后，计算是否有相匹配工作模式
        /// </summary>
        /// <param name="inputWorkMode">输入工作模式</param>
        /// <param name="camWorkModeType">预存工作模式</param>
        /// <param name="radioButtons">相对应的RadioButton数组</param>
        private void FixWorkMode(int inputWorkMode, int camWorkModeType, RadioButton[] radioButtons)
        {
            // Each pass checks every button that matches both the lowered number and
            // camWorkModeType. The second pass runs only when the first found none. If neither
            // pass matches, no button is checked and nothing is reported.
            bool isCheckWorkMode = false;
            int tempWorkMode = inputWorkMode - 1;
            foreach (RadioButton tempRadioButton in radioButtons)
            {
                if (tempRadioButton.TabIndex == tempWorkMode && camWorkModeType == (int)tempRadioButton.Tag)
                {
                    tempRadioButton.Checked = true;
                    isCheckWorkMode = true;
                }
            }
            if (isCheckWorkMode == false)
            {
                tempWorkMode = inputWorkMode - 2;
                foreach (RadioButton tempRadioButton in radioButtons)
                {
                    if (tempRadioButton.TabIndex == tempWorkMode && camWorkModeType == (int)tempRadioButton.Tag)
                    {
                        tempRadioButton.Checked = true;
                        isCheckWorkMode = true;
                    }
                }
            }
        }
        /// <summary>
        /// Adds an empty 5-pixel-high panel as a gap between groups. camSelectBoxChange removes
        /// every Panel child of the flow panel when it rebuilds.
        /// </summary>
        private void AddBlankRow(System.Windows.Forms.FlowLayoutPanel oneflowLayoutPanel1)
        {
            Panel panel = new Panel();
            panel.Height = 5;
            oneflowLayoutPanel1.Controls.Add(panel);
        }
        /// <summary>
        /// Reads a serial string from the selected USB camera. If its comport is open,
        /// GetDataReceivedSN does the work. Otherwise eight pairs of Pan and Tilt values are read
        /// after writing 160, 170 and so on up to 230 to Aperture, and each pair adds four
        /// characters. Returns "" when no camera is selected.
        /// </summary>
        private string Get_SN()
        {
            oUvc oneCam = selectedCam;
            if (oneCam == null) return "";
            string strRecv = "";
            if (oneCam.comport != null && oneCam.comport.IsOpen)
            {
                strRecv = GetDataReceivedSN(oneCam.comport);
            }
            else
            {
                int getPan, getTile;
                // Each Aperture write is followed by reading Pan and Tilt, the same
                // write-then-read pattern as the presave query.
                oneCam.Aperture.Val = 160;
                getPan = 0; getTile = 0;
                // A zero reading is retried. The loop reads, calls Delay(10), and stops after the
                // fourth read (counter 4 > 3) or as soon as a non-zero value arrives, so a value
                // that really is 0 costs four delays.
                int PanGetCounter = 0;
                do
                {
                    getPan = oneCam.Pan.Val;
                    Delay(10);
                    PanGetCounter++;
                    if (PanGetCounter > 3)
                    {
                        break;
                    }
                } while (getPan == 0);

                int TileGetCounter = 0;
                do
                {
                    getTile = oneCam.Tilt.Val;
                    Delay(10);
                    TileGetCounter++;
                    if (TileGetCounter > 3)
                    {
                        break;
                    }
                } while (getTile == 0);

                // Each 16-bit value yields two characters, high byte first. Shift binds tighter
                // than &, so getPan >> 8 & 0xFF is (getPan >> 8) & 0xFF; e.g. getPan 0x4142 gives
                // 'A' then 'B'. The leading ToString makes the whole expression string
                // concatenation; without it char + char would add as numbers.
                strRecv += (Convert.ToChar(getPan >> 8 & 0xFF).ToString() +
                         Convert.ToChar(getPan & 0xFF) +
                       Convert.ToChar(getTile >> 8 & 0xFF) +
                       Convert.ToChar(getTile & 0xFF));

                /////////////////////////////////////////////////read 170

                if (oneCam.IsDevice("wireless", "cam")) Delay(500);

                oneCam.Aperture.Val = 170;
                PanGetCounter = 0;
                do
                {
                    getPan = oneCam.Pan.Val;
                    Delay(10);
                    PanGetCounter++;
                    if (PanGetCounter > 3)
                    {
                        break;
                    }
                } while (getPan == 0);

                TileGetCounter = 0;
                do
                {
                    getTile = oneCam.Tilt.Val;
                    Delay(10);
                    TileGetCounter++;
                    if (TileGetCounter > 3)
                    {
                        break;
                    }
                } while (getTile == 0);
                strRecv += (Convert.ToChar(getPan >> 8 & 0xFF).ToString() +
                         Convert.ToChar(getPan & 0xFF) +
                       Convert.ToChar(getTile >> 8 & 0xFF) +
                       Convert.ToChar(getTile & 0xFF));

                /////////////////////////////////////////////////read 180

                oneCam.Aperture.Val = 180;
                // From this group on, Pan is read at most three times and Tilt at most four, with
                // no delay between retries. From the 200 group onward each value is read only
                // once, so a zero there is kept and later stripped.
                getPan = oneCam.Pan.Val;
                if (getPan == 0) getPan = oneCam.Pan.Val;
                if (getPan == 0) getPan = oneCam.Pan.Val;

                if (oneCam.IsDevice("wireless", "cam")) Delay(500);

                getTile = oneCam.Tilt.Val;
                if (getTile == 0) getTile = oneCam.Tilt.Val;
                if (getTile == 0) getTile = oneCam.Tilt.Val;
                if (getTile == 0) getTile = oneCam.Tilt.Val;

                strRecv += (Convert.ToChar(getPan >> 8 & 0xFF).ToString() +
                       Convert.ToChar(getPan & 0xFF) +
                     Convert.ToChar(getTile >> 8 & 0xFF) +
                     Convert.ToChar(getTile & 0xFF));
                /////////////////////////////////////////////////read 190

                oneCam.Aperture.Val = 190;
                getPan = oneCam.Pan.Val;
                if (getPan == 0) getPan = oneCam.Pan.Val;
                if (getPan == 0) getPan = oneCam.Pan.Val;

                if (oneCam.IsDevice("wireless", "cam")) Delay(500);

                getTile = oneCam.Tilt.Val;
                if (getTile == 0) getTile = oneCam.Tilt.Val;
                if (getTile == 0) getTile = oneCam.Tilt.Val;
                if (getTile == 0) getTile = oneCam.Tilt.Val;

                strRecv += (Convert.ToChar(getPan >> 8 & 0xFF).ToString() +
                       Convert.ToChar(getPan & 0xFF) +
                     Convert.ToChar(getTile >> 8 & 0xFF) +
                     Convert.ToChar(getTile & 0xFF));
                /////////////////////////////////////////////////read 200

                oneCam.Aperture.Val = 200;
                getPan = oneCam.Pan.Val;

                if (oneCam.IsDevice("wireless", "cam")) Delay(500);

                getTile = oneCam.Tilt.Val;

                strRecv += (Convert.ToChar(getPan >> 8 & 0xFF).ToString() +
                       Convert.ToChar(getPan & 0xFF) +
                     Convert.ToChar(getTile >> 8 & 0xFF) +
                     Convert.ToChar(getTile & 0xFF));
                /////////////////////////////////////////////////read 210

                oneCam.Aperture.Val = 210;
                getPan = oneCam.Pan.Val;

                getTile = oneCam.Tilt.Val;

                strRecv += (Convert.ToChar(getPan >> 8 & 0xFF).ToString() +
                       Convert.ToChar(getPan & 0xFF) +
                     Convert.ToChar(getTile >> 8 & 0xFF) +
                     Convert.ToChar(getTile & 0xFF));
                /////////////////////////////////////////////////read 220

                oneCam.Aperture.Val = 220;
                getPan = oneCam.Pan.Val;

                getTile = oneCam.Tilt.Val;

                strRecv += (Convert.ToChar(getPan >> 8 & 0xFF).ToString() +
                       Convert.ToChar(getPan & 0xFF) +
                     Convert.ToChar(getTile >> 8 & 0xFF) +
                     Convert.ToChar(getTile & 0xFF));
                /////////////////////////////////////////////////read 230

                oneCam.Aperture.Val = 230;
                getPan = oneCam.Pan.Val;

                getTile = oneCam.Tilt.Val;

                strRecv += (Convert.ToChar(getPan >> 8 & 0xFF).ToString() +
                       Convert.ToChar(getPan & 0xFF) +
                     Convert.ToChar(getTile >> 8 & 0xFF) +
                     Convert.ToChar(getTile & 0xFF));

                // Removes every NUL character, so each zero byte disappears, whether from a value
                // that stayed 0 or from a high byte of 0. The result can therefore be shorter than
                // the 32 characters that eight groups produce; e.g. getPan 0x0041 contributes only
                // "A".
                strRecv = strRecv.Replace("\x0", "");
            }
            return strRecv;
        }

        /// <summary>
        /// Returns the ASCII code of a one-character string, e.g. "A" gives 65. Any other length
        /// throws. ASCIIEncoding encodes a character outside ASCII as '?', so such a character
        /// yields 63.
        /// </summary>
        public static int Asc(string character)
        {
            if (character.Length == 1)
            {
                System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();
                int intAsciiCode = (int)asciiEncoding.GetBytes(character)[0];
                return (intAsciiCode);
            }
            else
            {
                throw new System.Exception("Character is not valid.");
            }

        }
    }
}
