/*
 * Builds the settings dialog's controls in code: each public field gets a control made under its
 * own name, the Settings-page controls are handed to Stack in one list, and the About page is a
 * separate top-down panel that starts hidden. The fields are public, so the code that fills, wires
 * and reads the dialog reaches each control directly. The constructor sets no texts, handlers or
 * values except the fixed combo-box items.
 */
using System.Windows.Forms;
using Veltetec.oComponent;
using Veltetec.oComponent.FormEx;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>
    /// The system settings dialog with its Settings and About pages (MainForm_AdtSettingform.cs,
    /// MainForm.SingleSettingDialogs.cs and MainForm.Function.cs fill, wire and read it).
    /// </summary>
    public class AdtSettingForm : BaseForm
    {
        public TipButton btPage_Setting, btPage_About, btAdSnapPicDirBrowse, btAdSnapPdfDirBrowse, btAdSnapOcrDirBrowse, btAdRecordDirBrowse;
        public Label lbAdSnapPicPath, lbAdSnapPdfPath, lbAdSnapOcrPath, lbAdRecordPath, lbSanpShotFormat, lbLanguage, lbRecordTime,
            lbDefaultSystemSetUp, lbSN, lbMCUVersion, about_FWver, about_Puc1, about_Puc2, about_Puc3, about_Puc4, about_Puc5;
        public TextBox txtAdSnapPicDir, txtAdSnapPdfDir, txtAdSnapOcrDir, txtAdRecordFileDir, autoTimeSet;
        public ComboBox cbSanpShotFromat, cbLanguage, cbRecordTime, cbSnapShotAudio, cbMsgSave, cb1920_30And60, combox_auido_input_devices;
        public CheckBox ckSetupMode, ckCloseApp_ClearFile, ck_Show_Studit_auto;
        public RadioButton rdWifiAp;
        public Button btNetWorkTest, btAdvancedSetting, btDefaultSystemSetUp, btRePic_Def_path, btSetMotorPos, btAdSetOK, btAdSetCancel, btAdSetApply;
        public FlowLayoutPanel fp_About;
        public PictureBox about_Logo;
        public LinkLabel about_Puc6;

        public AdtSettingForm()
        {
            btPage_Setting = Make<TipButton>("btPage_Setting");
            btPage_About = Make<TipButton>("btPage_About");
            lbAdSnapPicPath = Make<Label>("lbAdSnapPicPath");
            txtAdSnapPicDir = Make<TextBox>("txtAdSnapPicDir");
            btAdSnapPicDirBrowse = Make<TipButton>("btAdSnapPicDirBrowse");
            btRePic_Def_path = Make<Button>("btRePic_Def_path");
            lbAdSnapPdfPath = Make<Label>("lbAdSnapPdfPath");
            txtAdSnapPdfDir = Make<TextBox>("txtAdSnapPdfDir");
            btAdSnapPdfDirBrowse = Make<TipButton>("btAdSnapPdfDirBrowse");
            lbAdSnapOcrPath = Make<Label>("lbAdSnapOcrPath");
            txtAdSnapOcrDir = Make<TextBox>("txtAdSnapOcrDir");
            btAdSnapOcrDirBrowse = Make<TipButton>("btAdSnapOcrDirBrowse");
            lbAdRecordPath = Make<Label>("lbAdRecordPath");
            txtAdRecordFileDir = Make<TextBox>("txtAdRecordFileDir");
            btAdRecordDirBrowse = Make<TipButton>("btAdRecordDirBrowse");
            lbSanpShotFormat = Make<Label>("lbSanpShotFormat");
            // The items are strings, so SelectedItem holds the text shown, and a format is read as
            // its extension with the leading dot, for example ".png".
            cbSanpShotFromat = List("cbSanpShotFromat", ".jpg", ".bmp", ".png", ".tiff");
            cbSnapShotAudio = List("cbSnapShotAudio", "On", "Off");
            lbLanguage = Make<Label>("lbLanguage");
            // There are seven language names, each written in its own script. Anything that maps
            // the choice by SelectedIndex depends on this order: 0 is 简体中文, 1 is English, and so
            // on.
            cbLanguage = List("cbLanguage", "简体中文", "English", "繁體中文", "日本語", "Русский", "Português", "Español");
            lbRecordTime = Make<Label>("lbRecordTime");
            // The record-time choices are the strings "0" to "2", not numbers. A reader must parse
            // SelectedItem or use SelectedIndex, which for these items equals the number shown.
            cbRecordTime = List("cbRecordTime", "0", "1", "2");
            autoTimeSet = Make<TextBox>("autoTimeSet");
            cbMsgSave = List("cbMsgSave", "0", "1", "2", "3");
            cb1920_30And60 = List("cb1920_30And60", "16:9", "1920*1080");
            // No items are passed, so the audio input device list starts empty for other code to
            // fill.
            combox_auido_input_devices = List("combox_auido_input_devices");
            ckSetupMode = Make<CheckBox>("ckSetupMode");
            ckCloseApp_ClearFile = Make<CheckBox>("ckCloseApp_ClearFile");
            ck_Show_Studit_auto = Make<CheckBox>("ck_Show_Studit_auto");
            rdWifiAp = Make<RadioButton>("rdWifiAp");
            btNetWorkTest = Make<Button>("btNetWorkTest");
            btAdvancedSetting = Make<Button>("btAdvancedSetting");
            lbDefaultSystemSetUp = Make<Label>("lbDefaultSystemSetUp");
            btDefaultSystemSetUp = Make<Button>("btDefaultSystemSetUp");
            btSetMotorPos = Make<Button>("btSetMotorPos");
            lbSN = Make<Label>("lbSN");
            lbMCUVersion = Make<Label>("lbMCUVersion");
            btAdSetOK = Make<Button>("btAdSetOK");
            btAdSetCancel = Make<Button>("btAdSetCancel");
            btAdSetApply = Make<Button>("btAdSetApply");
            // Only the Settings-page controls go to Stack, in this order. fp_About and its
            // children stay out of it and are added to Controls on their own below.
            Stack(this, btPage_Setting, btPage_About, lbAdSnapPicPath, txtAdSnapPicDir, btAdSnapPicDirBrowse, btRePic_Def_path,
                lbAdSnapPdfPath, txtAdSnapPdfDir, btAdSnapPdfDirBrowse, lbAdSnapOcrPath, txtAdSnapOcrDir, btAdSnapOcrDirBrowse,
                lbAdRecordPath, txtAdRecordFileDir, btAdRecordDirBrowse, lbSanpShotFormat, cbSanpShotFromat, cbSnapShotAudio, lbLanguage,
                cbLanguage, lbRecordTime, cbRecordTime, autoTimeSet, cbMsgSave, cb1920_30And60, combox_auido_input_devices, ckSetupMode,
                ckCloseApp_ClearFile, ck_Show_Studit_auto, rdWifiAp, btNetWorkTest, btAdvancedSetting, lbDefaultSystemSetUp,
                btDefaultSystemSetUp, btSetMotorPos, lbSN, lbMCUVersion, btAdSetOK, btAdSetCancel, btAdSetApply);

            fp_About = Make<FlowLayoutPanel>("fp_About");
            // Top-down flow with no wrapping keeps the About entries in one column, in the order
            // of the array below.
            fp_About.FlowDirection = FlowDirection.TopDown;
            fp_About.WrapContents = false;
            // The About page starts hidden until other code shows it.
            fp_About.Visible = false;
            // The About fields are assigned inside the array initializer, so about_Logo and
            // about_Puc6 already hold their controls when the lines below configure them.
            fp_About.Controls.AddRange(new Control[] {
                about_Logo = Make<PictureBox>("about_Logo"), about_Puc1 = About("about_Puc1"), about_Puc2 = About("about_Puc2"),
                about_FWver = About("about_FWver"), about_Puc3 = About("about_Puc3"), about_Puc4 = About("about_Puc4"),
                about_Puc5 = About("about_Puc5"), about_Puc6 = Make<LinkLabel>("about_Puc6") });
            // Zoom scales the logo to fit the box while keeping its aspect ratio.
            about_Logo.SizeMode = PictureBoxSizeMode.Zoom;
            about_Puc6.AutoSize = true;
            Controls.Add(fp_About);
            // With AutoScroll on, scroll bars appear when the stacked controls extend past the 560
            // by 720 client area.
            AutoScroll = true;
            ClientSize = new System.Drawing.Size(560, 720);
        }

        /// <summary>
        /// Auto-sized, so each About line grows to fit whatever text other code puts in it.
        /// </summary>
        private static Label About(string name)
        {
            Label l = Make<Label>(name);
            l.AutoSize = true;
            return l;
        }

        /// <summary>
        /// DropDownList lets the user pick only one of the given items and not type a value. When
        /// no items are given, the box stays empty.
        /// </summary>
        private static ComboBox List(string name, params object[] items)
        {
            ComboBox cb = Make<ComboBox>(name);
            cb.DropDownStyle = ComboBoxStyle.DropDownList;
            cb.Items.AddRange(items);
            return cb;
        }
    }
}
