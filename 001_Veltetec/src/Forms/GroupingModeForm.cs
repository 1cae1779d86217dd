/*
 * Creates the grouping dialog's controls with fixed starting content: a check-box device tree
 * seeded with one root node, an empty group tree, a drop-down of group numbers 1 to 9, a flow
 * panel and four buttons. All of them are public fields, so other code fills and wires them.
 */
using System.Windows.Forms;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>The device grouping dialog; MainForm.CameraGroupingAndEmojiPicker.cs fills the trees and groups.</summary>
    public class GroupingModeForm : Form
    {
        public TreeView treeDevices, Grouptree;
        public ComboBox groupNo;
        public FlowLayoutPanel flPane1;
        public Button btNewNode, btOK, button1, button2;

        public GroupingModeForm()
        {
            treeDevices = Make<TreeView>("treeDevices");
            treeDevices.CheckBoxes = true;
            // The key "nodeNVS" lets code look up the root with Nodes["nodeNVS"], while "NVS" is
            // the text shown.
            treeDevices.Nodes.Add("nodeNVS", "NVS");
            Grouptree = Make<TreeView>("Grouptree");
            groupNo = Make<ComboBox>("groupNo");
            groupNo.DropDownStyle = ComboBoxStyle.DropDownList;
            // DropDownList limits the choice to these nine strings; nothing is selected at first,
            // so SelectedIndex starts at -1.
            for (int i = 1; i <= 9; i++) groupNo.Items.Add(i.ToString());
            flPane1 = Make<FlowLayoutPanel>("flPane1");
            btNewNode = Make<Button>("btNewNode");
            btOK = Make<Button>("btOK");
            button1 = Make<Button>("button1");
            button2 = Make<Button>("button2");
            Stack(this, treeDevices, Grouptree, groupNo, flPane1, btNewNode, button1, button2, btOK);
            ClientSize = new System.Drawing.Size(300, 560);
        }
    }
}
