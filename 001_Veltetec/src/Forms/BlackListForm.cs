/*
 * Builds the Wi-Fi list dialog. It has an SSID box with an Add button, then a white list and a
 * black list, each with four buttons, and a Close button, all passed to Stack in that order on a
 * 300x720 client area. Every control is a public field and no handler or text is set here, so the
 * form does nothing until its owner wires it.
 */
using System.Windows.Forms;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>The Wi-Fi black and white lists; MainForm.Function.cs fills and wires them.</summary>
    public class BlackListForm : Form
    {
        /// <summary>
        /// Both lists start with no items; their contents come from whoever holds the form.
        /// </summary>
        public ListBox WhiteList, BlackList;
        public Label lbWiFiSSID, lbWhiteList, lbBlackList;
        public TextBox inputSSID;
        public Button btAdd, btAddWhiteList, btAddBlackList, btWhiteToBlack, btBlackToWhite, bt_del_SelectWhite,
            bt_del_SelectBlack, btAllWhiteList_DEL, btAllBlackList_DEL, btClose;

        public BlackListForm()
        {
            lbWiFiSSID = Make<Label>("lbWiFiSSID");
            inputSSID = Make<TextBox>("inputSSID");
            btAdd = Make<Button>("btAdd");
            lbWhiteList = Make<Label>("lbWhiteList");
            WhiteList = Make<ListBox>("WhiteList");
            btAddWhiteList = Make<Button>("btAddWhiteList");
            btWhiteToBlack = Make<Button>("btWhiteToBlack");
            bt_del_SelectWhite = Make<Button>("bt_del_SelectWhite");
            btAllWhiteList_DEL = Make<Button>("btAllWhiteList_DEL");
            lbBlackList = Make<Label>("lbBlackList");
            BlackList = Make<ListBox>("BlackList");
            btAddBlackList = Make<Button>("btAddBlackList");
            btBlackToWhite = Make<Button>("btBlackToWhite");
            bt_del_SelectBlack = Make<Button>("bt_del_SelectBlack");
            btAllBlackList_DEL = Make<Button>("btAllBlackList_DEL");
            btClose = Make<Button>("btClose");
            Stack(this, lbWiFiSSID, inputSSID, btAdd, lbWhiteList, WhiteList, btAddWhiteList, btWhiteToBlack, bt_del_SelectWhite,
                btAllWhiteList_DEL, lbBlackList, BlackList, btAddBlackList, btBlackToWhite, bt_del_SelectBlack, btAllBlackList_DEL, btClose);
            ClientSize = new System.Drawing.Size(300, 720);
        }
    }
}
