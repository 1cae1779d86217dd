/*
 * Prepares the screen-recording settings dialog and reads the user's choice back.
 * RecordScreenSetFormInit applies the current font, colours and localized texts, checks the option
 * that matches frame.RecordScreenMode, and attaches btok_Click by removing and then re-adding it.
 * btok_Click stores the checked option in frame.RecordScreenMode and closes the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AxKoDrawLib;
using ResDoc = Veltetec.oTool.Resources.thedoc;
using static AppSetZentatoId.Variables;
using oPhotoAlbum2;
using System.Management;
using Veltetec.oComponent;



namespace Veltetec
{
    public partial class MainForm
    {

        public void RecordScreenSetFormInit()
        {
            RecordScreenSetform.Font = frame.CurFont;
            // The loop visits only the dialog's direct child controls. Controls nested inside
            // containers are not set here.
            foreach (Control con in RecordScreenSetform.Controls)
            {
                con.Font = frame.CurFont;
            }

            RecordScreenSetform.Text = oLang.oReadLangFromIni("RecordScreenSetForm", "Text_RecordScreenSetform");
            RecordScreenSetform.btFullScreen.Text = oLang.oReadLangFromIni("RecordScreenSetForm", "Text_btFullScreen");
            RecordScreenSetform.btok.Text = oLang.oReadLangFromIni("RecordScreenSetForm", "Text_btok");
            // A mode other than the four listed checks no option, so the dialog keeps its default
            // state.
            if (frame.RecordScreenMode == RecordScreenMode.FullScreen)
            {
                RecordScreenSetform.btFullScreen.Checked = true;
            }
            else if (frame.RecordScreenMode == RecordScreenMode.Screen1024)
            {
                RecordScreenSetform.btScreen1024.Checked = true;
            }
            else if (frame.RecordScreenMode == RecordScreenMode.Screen800)
            {
                RecordScreenSetform.btScreen800.Checked = true;
            }
            else if (frame.RecordScreenMode == RecordScreenMode.Screen640)
            {
                RecordScreenSetform.btScreen640.Checked = true;
            }
            RecordScreenSetform.btok.ForeColor = Color.White;
            RecordScreenSetform.btok.Click -= new System.EventHandler(btok_Click);
            RecordScreenSetform.btok.Click += new System.EventHandler(btok_Click);

            RecordScreenSetform.BackColor = this.BackColor;
            RecordScreenSetform.ForeColor = this.ForeColor;
        }
        /// <summary>
        /// Options are tested in order, so if several are checked the first one wins. If none is
        /// checked, the mode stays unchanged and the dialog still closes.
        /// </summary>
        public void btok_Click(object sender, EventArgs e)
        {
            if (RecordScreenSetform.btFullScreen.Checked)
            {
                frame.RecordScreenMode = RecordScreenMode.FullScreen;
            }
            else if (RecordScreenSetform.btScreen1024.Checked)
            {
                frame.RecordScreenMode = RecordScreenMode.Screen1024;
            }
            else if (RecordScreenSetform.btScreen800.Checked)
            {
                frame.RecordScreenMode = RecordScreenMode.Screen800;
            }
            else if (RecordScreenSetform.btScreen640.Checked)
            {
                frame.RecordScreenMode = RecordScreenMode.Screen640;
            }
            RecordScreenSetform.Close();

        }
    }
}
