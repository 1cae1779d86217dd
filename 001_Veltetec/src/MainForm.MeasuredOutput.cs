/*
 * Keeps per-document lists of measurement results and redraws the shared result box tbResult as
 * measurements are added, hidden or restored. Add events on documents 33 to 35 translate the raw
 * entity text through oLang and store each entry as a string array: element 2 holds the tool name,
 * element 3 the bare index, and element 4 onward the value lines. bClearResult records which of
 * those three documents last filled the box, so switching documents rebuilds it from that
 * document's list. Change events on documents 1 to 6 blank an entry into a backup list or copy it
 * back, bump a per-document counter, and start a single background thread if none is running. That
 * thread waits until the counter stops moving across a DelaySeconds(1) pause, redraws the box on
 * the UI thread, and clears the shared thread field so a later change can start another.
 */
using AxKoDrawLib;
using OpenCvSharp;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, System.Windows.Forms.IMessageFilter, IMyParentForm
    {
        #region DEL_20191029_Mark All

        //添加設計圖紙時，會隨著測量結果，改變測量內容結果
        /// <summary>
        /// bClearResult holds the last document whose list was redrawn: 0x20 (32) for document 33,
        /// 33 for document 34 and 34 for document 35. Each add handler compares it with its own
        /// tag.
        /// </summary>
        const int VK_SPACE = 0x0020;    // SPACE key


        //存放所有測量資訊文件1
        /// <summary>
        /// Holds copies of document 1 entries taken before they were blanked. A restore event looks
        /// up its copy here by the bare index in element 3.
        /// </summary>
        private List<string[]> Measured_delSave1 = new List<string[]>();

        //存放所有測量資訊文件2
        private List<string[]> Measured_delSave2 = new List<string[]>();

        //存放所有測量資訊文件3
        private List<string[]> Measured_delSave3 = new List<string[]>();

        //存放所有測量資訊文件4
        private List<string[]> Measured_output4 = new List<string[]>();
        /// <summary>
        /// Backup copies for document 4, filled and searched by pnDoc4_OnCalcEntityChanged in the
        /// same way as the document 1 backups.
        /// </summary>
        private List<string[]> Measured_delSave4 = new List<string[]>();

        //存放所有測量資訊文件5
        private List<string[]> Measured_output5 = new List<string[]>();
        /// <summary>
        /// Backup copies for document 5; an entry stays here from a hide event until a restore with
        /// the same bare index removes it.
        /// </summary>
        private List<string[]> Measured_delSave5 = new List<string[]>();

        //存放所有測量資訊文件6
        private List<string[]> Measured_output6 = new List<string[]>();
        /// <summary>
        /// Backup copies for document 6; each restore removes the copy it used, so the list only
        /// holds entries still hidden.
        /// </summary>
        private List<string[]> Measured_delSave6 = new List<string[]>();

        //存放所有測量資訊文件7

        //存放所有測量資訊文件33
        private List<string[]> Measured_output33 = new List<string[]>();


        //存放所有測量資訊文件34
        private List<string[]> Measured_output34 = new List<string[]>();

        //存放所有測量資訊文件35
        private List<string[]> Measured_output35 = new List<string[]>();

        /// <summary>
        /// Counts change events on document 1. pnDoc1_count_void reads it before and after its
        /// pause and redraws only when both readings match, so the value is only ever compared,
        /// never shown.
        /// </summary>
        private int pnDoc1_count;
        /// <summary>
        /// Counter of change events on document 2, compared the same way by pnDoc2_count_void.
        /// </summary>
        private int pnDoc2_count;
        /// <summary>
        /// Counter of change events on document 3, compared by pnDoc3_count_void.
        /// </summary>
        private int pnDoc3_count;
        /// <summary>
        /// Counter of change events on document 4, compared by pnDoc4_count_void.
        /// </summary>
        private int pnDoc4_count;
        /// <summary>
        /// Counter of change events on document 5, compared by pnDoc5_count_void.
        /// </summary>
        private int pnDoc5_count;
        /// <summary>
        /// Counter of change events on document 6, compared by pnDoc6_count_void.
        /// </summary>
        private int pnDoc6_count;

        /// <summary>
        /// Any value other than the calling document's tag makes the next add on that document
        /// clear the box and rebuild it from the stored list first.
        /// </summary>
        /// <summary>
        /// Handles a new measurement on document 33. The first add after another document was shown
        /// rebuilds the box from Measured_output33. Then the new entry is translated, stored and
        /// appended.
        /// </summary>
        private void pnDoc33_OnAddCalcEntity(object sender, _DKoDrawEvents_OnAddCalcEntityEvent e)
        {
            // VK_SPACE (0x20) is document 33's tag here. When another document last filled
            // tbResult, the box is wiped and refilled from Measured_output33 before the new entry
            // goes in, so results of different documents never mix.
            if (bClearResult != VK_SPACE)
            {
                tbResult.Text = "";
                // The tag is set before the rebuild, so every later add on this document skips
                // straight to appending until another document takes the box.
                bClearResult = VK_SPACE;

                // With an empty list the box is simply left cleared and only the new entry will
                // appear.
                if (Measured_output33.Count > 0)
                {
                    for (int i = 0; i < Measured_output33.Count; i++)
                    {
                        // The rebuilt header is the bare index followed by the tool name and a
                        // colon; for example, index 3 with a translated name gives "3<name>:".
                        // Elements 0 and 1 are never displayed.
                        tbResult.AppendText(Measured_output33[i][3] + Measured_output33[i][2] + ":");
                        tbResult.AppendText("\r\n");
                        // Value lines start at element 4, one per line, and a blank line then
                        // separates entries.
                        for (int k = 4; k < Measured_output33[i].Length; k++)
                        {
                            tbResult.AppendText(Measured_output33[i][k]);
                            tbResult.AppendText("\r\n");
                        }
                        tbResult.AppendText("\r\n");
                    }
                }
            }
            // The raw content arrives as CRLF-separated lines that still carry English keywords
            // and the type= and index= prefixes.
            string sConent = e.sContent;

            // Translation runs on the whole text before splitting. Ordinal, case-sensitive
            // String.Replace swaps every occurrence of each English key, even inside longer words,
            // for the text oLang reads from the CalcEntity section.
            sConent = sConent.Replace("length", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            sConent = sConent.Replace("perimeter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Perimeter"));
            // calcCircumference is camel-case, so the lowercase circumference key below can never
            // match inside it; both keys get their own texts.
            sConent = sConent.Replace("calcCircumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_calcCircumference"));
            sConent = sConent.Replace("circumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_circumference"));
            sConent = sConent.Replace("radius", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Radius"));
            sConent = sConent.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            sConent = sConent.Replace("width", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Width"));
            sConent = sConent.Replace("height", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Height"));
            // The long and short diameter keys each have their own text; no bare "diameter" key is
            // replaced.
            sConent = sConent.Replace("l_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_LongDiameter"));
            sConent = sConent.Replace("s_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_ShortDiameter"));
            // angle was already replaced above, so this pass only affects occurrences that an
            // earlier translated text brought in.
            sConent = sConent.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            // size is shown with the area text, and distance below with the same text as length.
            sConent = sConent.Replace("size", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Area"));
            sConent = sConent.Replace("distance", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));


            // RemoveEmptyEntries drops blank lines, so positions count only non-empty lines:
            // element 2 must be the type= line and element 3 the index= line. Content with fewer
            // than three non-empty lines throws IndexOutOfRangeException at the switch, and this
            // handler does not catch it.
            string[] All_Text_Temp = sConent.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            // Replaces the raw type=NN line with the tooltip text of the matching measure button
            // read from the ini. A code not listed keeps its raw type=NN text. type=57 and type=91
            // both read ToolTipText_bt9.
            switch (All_Text_Temp[2])
            {
                case "type=48":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt1");
                    break;
                case "type=49":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt5");
                    break;
                case "type=50":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt12");
                    break;
                case "type=51":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt13");
                    break;
                case "type=52":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt7");
                    break;
                case "type=53":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt6");
                    break;
                case "type=54":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt4");
                    break;
                case "type=55":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt0");
                    break;
                case "type=56":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt10");
                    break;
                case "type=57":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    break;
                case "type=58":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt16");
                    break;
                case "type=59":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt2");
                    break;
                case "type=83":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt8");
                    break;
                case "type=85":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt15");
                    break;
                case "type=86":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt14");
                    break;
                case "type=87":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt19");
                    break;
                case "type=88":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt18");
                    break;
                case "type=89":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt17");
                    break;
                case "type=90":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt3");
                    break;
                case "type=91":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    break;
            }
            // Strips the prefix so element 3 holds only the index; for example, "index=7" becomes
            // "7", the form the rebuild above prints before the tool name.
            All_Text_Temp[3] = All_Text_Temp[3].Replace("index=", "");
            // The translated array itself is stored, so a later rebuild prints it without reading
            // the ini again.
            Measured_output33.Add(All_Text_Temp);
            // The live header has no colon, unlike the rebuilt one, so the same entry looks
            // slightly different after a document switch.
            tbResult.AppendText(All_Text_Temp[3] + All_Text_Temp[2]);
            tbResult.AppendText("\r\n");
            // Value lines from element 4 on are appended exactly as translated, including any that
            // begin with an untranslated key.
            for (int i = 4; i < All_Text_Temp.Length; i++)
            {
                tbResult.AppendText(All_Text_Temp[i]);
                tbResult.AppendText("\r\n");
            };
            tbResult.AppendText("\r\n");
        }
        /// <summary>
        /// Handles an add on document 34 with tag 33 and Measured_output34. The first add after
        /// another document filled the box rebuilds it from the list, then the new entry is
        /// translated, stored and appended like the document 33 entries.
        /// </summary>
        private void pnDoc34_OnAddCalcEntity(object sender, _DKoDrawEvents_OnAddCalcEntityEvent e)
        {
            // If documents 33 and 34 alternate, every add flips the tag and rebuilds the whole
            // box, so the work grows with the stored list.
            if (bClearResult != 33)
            {
                tbResult.Text = "";
                // Setting the tag first means the rebuild below and the append that follows count
                // as one drawing of document 34.
                bClearResult = 33;

                // An empty list leaves the box blank apart from the entry appended below.
                if (Measured_output34.Count > 0)
                {
                    for (int i = 0; i < Measured_output34.Count; i++)
                    {
                        // Same header format as the document 33 rebuild: bare index, tool name,
                        // colon.
                        tbResult.AppendText(Measured_output34[i][3] + Measured_output34[i][2] + ":");
                        tbResult.AppendText("\r\n");
                        for (int k = 4; k < Measured_output34[i].Length; k++)
                        {
                            tbResult.AppendText(Measured_output34[i][k]);
                            tbResult.AppendText("\r\n");
                        }
                        tbResult.AppendText("\r\n");
                    }
                }
            }
            // The same keyword table as document 33 is applied, so both documents show the same
            // words for the same measurement kinds.
            string sConent = e.sContent;

            sConent = sConent.Replace("length", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            sConent = sConent.Replace("perimeter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Perimeter"));
            sConent = sConent.Replace("calcCircumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_calcCircumference"));
            sConent = sConent.Replace("circumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_circumference"));
            sConent = sConent.Replace("radius", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Radius"));
            sConent = sConent.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            sConent = sConent.Replace("width", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Width"));
            sConent = sConent.Replace("height", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Height"));
            sConent = sConent.Replace("l_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_LongDiameter"));
            sConent = sConent.Replace("s_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_ShortDiameter"));
            sConent = sConent.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            sConent = sConent.Replace("size", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Area"));
            sConent = sConent.Replace("distance", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));

            // Needs at least four non-empty lines after splitting. Shorter content throws before
            // anything is stored, and nothing is appended.
            string[] All_Text_Temp = sConent.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            // Unlisted type codes stay as raw "type=NN" text in both the stored array and the box.
            switch (All_Text_Temp[2])
            {
                case "type=48":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt1");
                    break;
                case "type=49":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt5");
                    break;
                case "type=50":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt12");
                    break;
                case "type=51":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt13");
                    break;
                case "type=52":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt7");
                    break;
                case "type=53":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt6");
                    break;
                case "type=54":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt4");
                    break;
                case "type=55":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt0");
                    break;
                case "type=56":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt10");
                    break;
                case "type=57":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    break;
                case "type=58":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt16");
                    break;
                case "type=59":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt2");
                    break;
                case "type=83":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt8");
                    break;
                case "type=85":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt15");
                    break;
                case "type=86":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt14");
                    break;
                case "type=87":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt19");
                    break;
                case "type=88":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt18");
                    break;
                case "type=89":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt17");
                    break;
                case "type=90":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt3");
                    break;
                case "type=91":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    break;
            }
            // After this line the entry is in the same form as the document 33 entries, with a
            // bare index in element 3.
            All_Text_Temp[3] = All_Text_Temp[3].Replace("index=", "");
            // Appended in arrival order, and the rebuild replays them in this order.
            Measured_output34.Add(All_Text_Temp);
            // The header is written without a colon, as in the document 33 handler.
            tbResult.AppendText(All_Text_Temp[3] + All_Text_Temp[2]);
            tbResult.AppendText("\r\n");
            for (int i = 4; i < All_Text_Temp.Length; i++)
            {
                tbResult.AppendText(All_Text_Temp[i]);
                tbResult.AppendText("\r\n");
            };
            tbResult.AppendText("\r\n");
        }
        /// <summary>
        /// Handles an add on document 35 with tag 34 and Measured_output35, following the same
        /// rebuild, translate, store and append steps as the two handlers above.
        /// </summary>
        private void pnDoc35_OnAddCalcEntity(object sender, _DKoDrawEvents_OnAddCalcEntityEvent e)
        {
            // 34 marks document 35 as the last one drawn; any other tag value, including those of
            // documents 33 and 34, forces a rebuild here.
            if (bClearResult != 34)
            {
                tbResult.Text = "";
                bClearResult = 34;

                if (Measured_output35.Count > 0)
                {
                    for (int i = 0; i < Measured_output35.Count; i++)
                    {
                        // Each stored entry gets its header line and its value lines, then a blank
                        // separator line.
                        tbResult.AppendText(Measured_output35[i][3] + Measured_output35[i][2] + ":");
                        tbResult.AppendText("\r\n");
                        for (int k = 4; k < Measured_output35[i].Length; k++)
                        {
                            tbResult.AppendText(Measured_output35[i][k]);
                            tbResult.AppendText("\r\n");
                        }
                        tbResult.AppendText("\r\n");
                    }
                }
            }
            // Translation and splitting below match the other two add handlers word for word, so a
            // change to the keyword table has to be made in all three.
            string sConent = e.sContent;

            sConent = sConent.Replace("length", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            sConent = sConent.Replace("perimeter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Perimeter"));
            sConent = sConent.Replace("calcCircumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_calcCircumference"));
            sConent = sConent.Replace("circumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_circumference"));
            sConent = sConent.Replace("radius", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Radius"));
            sConent = sConent.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            sConent = sConent.Replace("width", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Width"));
            sConent = sConent.Replace("height", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Height"));
            sConent = sConent.Replace("l_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_LongDiameter"));
            sConent = sConent.Replace("s_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_ShortDiameter"));
            sConent = sConent.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            sConent = sConent.Replace("size", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Area"));
            sConent = sConent.Replace("distance", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));

            // Splitting on CRLF with empty entries removed keeps positions stable only if the
            // type= and index= lines come third and fourth.
            string[] All_Text_Temp = sConent.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            // A code matching no case passes through unchanged; the stored array still gets added.
            switch (All_Text_Temp[2])
            {
                case "type=48":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt1");
                    break;
                case "type=49":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt5");
                    break;
                case "type=50":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt12");
                    break;
                case "type=51":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt13");
                    break;
                case "type=52":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt7");
                    break;
                case "type=53":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt6");
                    break;
                case "type=54":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt4");
                    break;
                case "type=55":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt0");
                    break;
                case "type=56":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt10");
                    break;
                case "type=57":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    break;
                case "type=58":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt16");
                    break;
                case "type=59":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt2");
                    break;
                case "type=83":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt8");
                    break;
                case "type=85":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt15");
                    break;
                case "type=86":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt14");
                    break;
                case "type=87":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt19");
                    break;
                case "type=88":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt18");
                    break;
                case "type=89":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt17");
                    break;
                case "type=90":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt3");
                    break;
                case "type=91":
                    All_Text_Temp[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    break;
            }
            // Element 3 becomes the bare index, e.g. "index=12" gives "12".
            All_Text_Temp[3] = All_Text_Temp[3].Replace("index=", "");
            // Stored before display, so if appending fails the entry still shows up on the next
            // rebuild.
            Measured_output35.Add(All_Text_Temp);
            // The header is index then tool name, with no colon, followed by the value lines.
            tbResult.AppendText(All_Text_Temp[3] + All_Text_Temp[2]);
            tbResult.AppendText("\r\n");
            for (int i = 4; i < All_Text_Temp.Length; i++)
            {
                tbResult.AppendText(All_Text_Temp[i]);
                tbResult.AppendText("\r\n");
            };
            tbResult.AppendText("\r\n");
        }
        #endregion
        /// <summary>
        /// Runs on the background thread started by a document 1 change event and redraws tbResult
        /// once changes stop. Each pass samples pnDoc1_count, waits through DelaySeconds(1) and
        /// compares the two readings. Example: the first change raises the count to 1 and starts
        /// the thread; two more during the pause raise it to 3, so the pass sees 1 against 3 and
        /// loops; the next pass sees 3 and 3 and redraws once.
        /// </summary>
        public void pnDoc1_count_void()
        {
            // The loop has no increment, so it repeats until the break that follows a redraw.
            for (int i = 0; i < 1;)
            {
                // Read on this thread while the change handler writes it elsewhere; only equality
                // between two reads matters here.
                int nListCount = pnDoc1_count;
                DelaySeconds(1);
                if (nListCount == this.pnDoc1_count)
                {
                    // Invoke runs the redraw on the thread that owns tbResult and blocks until it
                    // finishes, so the break below only follows a finished redraw.
                    tbResult.Invoke((System.Windows.Forms.MethodInvoker)delegate
                    {
                    // The box is rebuilt from scratch each time, so hidden entries disappear and
                    // restored ones come back in list order.
                    tbResult.Text = "";
                    for (int i1 = 0; i1 < Measured_output1.Count; i1++)
                    {
                        // A hidden entry has an empty element 3 and is skipped whole. It still
                        // stays in the list, so list positions keep lining up with nCalcIndex - 1.
                        if (!string.IsNullOrEmpty(Measured_output1[i1][3]))
                        {
                            // When Application.ProductName equals the literal checked here, the
                            // header shows only the tool name, without the index.
                            if (System.Windows.Forms.Application.ProductName == "TalmeLix")
                            {
                                tbResult.AppendText(Measured_output1[i1][2]);
                            }
                            else
                            {
                                tbResult.AppendText(Measured_output1[i1][3] + Measured_output1[i1][2]);
                            }
                            tbResult.AppendText("\r\n");
                            // Value lines start at element 4, as in the add handlers.
                            for (int k = 4; k < Measured_output1[i1].Length; k++)
                            {
                                // Empty value lines are skipped too, so leftover blanked elements
                                // never add empty rows.
                                if (!string.IsNullOrEmpty(Measured_output1[i1][k]))
                                {
                                    tbResult.AppendText(Measured_output1[i1][k]);
                                    tbResult.AppendText("\r\n");
                                }
                            }
                            // A blank line separates entries, as in the other redraws.
                            tbResult.AppendText("\r\n");
                        }
                    }
                    // Clearing the shared field inside the invoked block lets the next change
                    // event on any document start a new thread. Each redraw method clears it only
                    // here, after drawing.
                    OnCalcEntityChanged_count_oThread = null;
                    });
                    // Ends the thread; a change arriving after this starts a new one through its
                    // handler.
                    break;
                }
            }
        }
        /// <summary>
        /// Applies a change event on document 1 to Measured_output1 and schedules a delayed redraw.
        /// Change types 0, 2 and 3 hide entry nCalcIndex - 1 after saving a copy, and types 1 and 4
        /// restore it from that copy; any other type only bumps the counter. Exceptions are
        /// swallowed, so nCalcIndex 0 or beyond the list end leaves the list untouched and starts
        /// no thread, though the counter was already raised.
        /// </summary>
        private void pnDoc1_OnCalcEntityChanged(object sender, _DKoDrawEvents_OnCalcEntityChangedEvent e)
        {
            try
            {
                // The counter rises before any list work, so even an event that fails below makes
                // a waiting thread hold off for another pause.
                pnDoc1_count++; int nDel;
                switch (e.nChangeType)
                {
                    case 0:
                    case 2:
                    case 3:
                        // Saves a copy of the whole array, then blanks elements 2 onward in place,
                        // leaving elements 0 and 1. Example: nCalcIndex 3 copies
                        // Measured_output1[2], whose element 3 holds "3", into the backup list,
                        // then empties the live type, index and value lines. Hiding the same entry
                        // twice stores a second copy whose element 3 is already empty, which no
                        // restore can match.
                        Measured_delSave1.Add((string[])Measured_output1[e.nCalcIndex - 1].Clone());
                        for (int k = 2; k < Measured_output1[e.nCalcIndex - 1].Length; k++)
                            Measured_output1[e.nCalcIndex - 1][k] = "";
                        break;
                    case 1:
                    case 4:
                        // -1 means no backup with this index was found.
                        nDel = -1;

                        // The first backup whose element 3 equals the event index as text wins, so
                        // with duplicates the earliest backup is restored first.
                        for (int k = 0; k < Measured_delSave1.Count; k++)
                            if (Measured_delSave1[k][3].Clone().ToString() == e.nCalcIndex.ToString())
                            {
                                nDel = k;
                                break;
                            }

                        // Without a matching backup the restore changes nothing, but the redraw
                        // thread below still starts.
                        if (nDel != -1)
                        {
                            // Copies elements 2 onward back into the same live array, so the entry
                            // keeps its list position. The backup's length matches because it was
                            // cloned from this array.
                            for (int k = 2; k < Measured_output1[e.nCalcIndex - 1].Length; k++)
                                Measured_output1[e.nCalcIndex - 1][k] = (string)Measured_delSave1[nDel][k].Clone();
                            // Dropping the used backup means a later hide of this entry saves a
                            // fresh copy.
                            Measured_delSave1.RemoveAt(nDel);
                        }
                        break;
                }

                // Only one redraw thread exists at a time across all documents. While one runs, no
                // new thread is started here, and the running thread watches only its own
                // document's counter.
                if (this.OnCalcEntityChanged_count_oThread == null)
                {
                    this.OnCalcEntityChanged_count_oThread = new Thread(new ThreadStart(this.pnDoc1_count_void));
                    // A background thread does not keep the process alive after the form closes.
                    this.OnCalcEntityChanged_count_oThread.IsBackground = true;
                    this.OnCalcEntityChanged_count_oThread.Start();
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Same wait-and-redraw loop as pnDoc1_count_void, over pnDoc2_count and Measured_output2;
        /// the header is always the index followed by the tool name, with no product check.
        /// </summary>
        public void pnDoc2_count_void()
        {
            for (int i = 0; i < 1; )
            {
                int nListCount = pnDoc2_count;
                DelaySeconds(1);
                // Equal readings mean no document 2 change arrived during the pause.
                if (nListCount == this.pnDoc2_count)
                {
                    tbResult.Invoke((System.Windows.Forms.MethodInvoker)delegate
                    {
                    tbResult.Text = "";
                    for (int i1 = 0; i1 < Measured_output2.Count; i1++)
                    {
                        // Hidden entries, whose element 3 is empty, are left out of the redraw.
                        if (!string.IsNullOrEmpty(Measured_output2[i1][3]))
                        {
                            tbResult.AppendText(Measured_output2[i1][3] + Measured_output2[i1][2]);
                            tbResult.AppendText("\r\n");
                            for (int k = 4; k < Measured_output2[i1].Length; k++)
                            {
                                if (!string.IsNullOrEmpty(Measured_output2[i1][k]))
                                {
                                    tbResult.AppendText(Measured_output2[i1][k]);
                                    tbResult.AppendText("\r\n");
                                }
                            }
                            tbResult.AppendText("\r\n");
                        }
                    }
                    // Released inside the invoked block so the next change event on any document
                    // can start a thread.
                    OnCalcEntityChanged_count_oThread = null;
                    });
                    break;
                }
            }
        }
        /// <summary>
        /// Change handler for document 2. It hides or restores entries of Measured_output2 through
        /// Measured_delSave2 like the document 1 handler, and starts pnDoc2_count_void when no
        /// redraw thread is running.
        /// </summary>
        private void pnDoc2_OnCalcEntityChanged(object sender, _DKoDrawEvents_OnCalcEntityChangedEvent e)
        {
            try
            {
                // Counted before the list work, so a failing event still postpones a pending
                // redraw.
                pnDoc2_count++; int nDel;
                switch (e.nChangeType)
                {
                    case 0:
                    case 2:
                    case 3:
                        // Position nCalcIndex - 1 is used directly; an index outside the list
                        // throws and the catch below ends the handler before the thread check.
                        Measured_delSave2.Add((string[])Measured_output2[e.nCalcIndex - 1].Clone());
                        for (int k = 2; k < Measured_output2[e.nCalcIndex - 1].Length; k++)
                            Measured_output2[e.nCalcIndex - 1][k] = "";
                        break;
                    case 1:
                    case 4:
                        nDel = -1;

                        for (int k = 0; k < Measured_delSave2.Count; k++)
                            if (Measured_delSave2[k][3].Clone().ToString() == e.nCalcIndex.ToString())
                            {
                                nDel = k;
                                break;
                            }

                        // The restore only acts when a backup whose element 3 equals the event
                        // index was found.
                        if (nDel != -1)
                        {
                            for (int k = 2; k < Measured_output2[e.nCalcIndex - 1].Length; k++)
                                Measured_output2[e.nCalcIndex - 1][k] = (string)Measured_delSave2[nDel][k].Clone();
                            Measured_delSave2.RemoveAt(nDel);
                        }
                        break;
                }
                // While another document's redraw thread is running, this change starts none and
                // is not drawn by that thread.
                if (this.OnCalcEntityChanged_count_oThread == null)
                {
                    this.OnCalcEntityChanged_count_oThread = new Thread(new ThreadStart(this.pnDoc2_count_void));
                    this.OnCalcEntityChanged_count_oThread.IsBackground = true;
                    this.OnCalcEntityChanged_count_oThread.Start();
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Wait-and-redraw loop for document 3, over pnDoc3_count and Measured_output3, with the
        /// same one-pause settle rule as document 1.
        /// </summary>
        public void pnDoc3_count_void()
        {
            for (int i = 0; i < 1;)
            {
                int nListCount = pnDoc3_count;
                DelaySeconds(1);
                // A mismatch sends the loop round for another sample and pause.
                if (nListCount == this.pnDoc3_count)
                {
                    tbResult.Invoke((System.Windows.Forms.MethodInvoker)delegate
                    {
                    tbResult.Text = "";
                    for (int i1 = 0; i1 < Measured_output3.Count; i1++)
                    {
                        // Entries blanked by a hide event are skipped until a restore refills
                        // them.
                        if (!string.IsNullOrEmpty(Measured_output3[i1][3]))
                        {
                            tbResult.AppendText(Measured_output3[i1][3] + Measured_output3[i1][2]);
                            tbResult.AppendText("\r\n");
                            for (int k = 4; k < Measured_output3[i1].Length; k++)
                            {
                                if (!string.IsNullOrEmpty(Measured_output3[i1][k]))
                                {
                                    tbResult.AppendText(Measured_output3[i1][k]);
                                    tbResult.AppendText("\r\n");
                                }
                            }
                            tbResult.AppendText("\r\n");
                        }
                    }
                    // Each redraw method sets the shared field to null only after drawing.
                    OnCalcEntityChanged_count_oThread = null;
                    });
                    break;
                }
            }
        }
        /// <summary>
        /// Change handler for document 3, working on Measured_output3 and Measured_delSave3 with
        /// the same hide and restore rules as document 1.
        /// </summary>
        private void pnDoc3_OnCalcEntityChanged(object sender, _DKoDrawEvents_OnCalcEntityChangedEvent e)
        {
            try
            {
                // Any change type raises the counter, including types the switch ignores.
                pnDoc3_count++; int nDel;
                switch (e.nChangeType)
                {
                    case 0:
                    case 2:
                    case 3:
                        // The backup keeps the index in element 3, which is what the restore
                        // search compares against.
                        Measured_delSave3.Add((string[])Measured_output3[e.nCalcIndex - 1].Clone());
                        for (int k = 2; k < Measured_output3[e.nCalcIndex - 1].Length; k++)
                            Measured_output3[e.nCalcIndex - 1][k] = "";
                        break;
                    case 1:
                    case 4:
                        nDel = -1;

                        for (int k = 0; k < Measured_delSave3.Count; k++)
                            if (Measured_delSave3[k][3].Clone().ToString() == e.nCalcIndex.ToString())
                            {
                                nDel = k;
                                break;
                            }

                        // If no backup was found, the live entry stays blank and is still skipped
                        // by the redraw.
                        if (nDel != -1)
                        {
                            for (int k = 2; k < Measured_output3[e.nCalcIndex - 1].Length; k++)
                                Measured_output3[e.nCalcIndex - 1][k] = (string)Measured_delSave3[nDel][k].Clone();
                            Measured_delSave3.RemoveAt(nDel);
                        }
                        break;
                }
                // The thread is started only after the switch succeeds, because an exception jumps
                // past this check.
                if (this.OnCalcEntityChanged_count_oThread == null)
                {
                    this.OnCalcEntityChanged_count_oThread = new Thread(new ThreadStart(this.pnDoc3_count_void));
                    this.OnCalcEntityChanged_count_oThread.IsBackground = true;
                    this.OnCalcEntityChanged_count_oThread.Start();
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Wait-and-redraw loop for document 4, over pnDoc4_count and Measured_output4.
        /// </summary>
        public void pnDoc4_count_void()
        {
            for (int i = 0; i < 1;)
            {
                int nListCount = pnDoc4_count;
                DelaySeconds(1);
                // Unchanged readings across the pause trigger a single redraw on the UI thread.
                if (nListCount == this.pnDoc4_count)
                {
                    tbResult.Invoke((System.Windows.Forms.MethodInvoker)delegate
                    {
                    tbResult.Text = "";
                    for (int i1 = 0; i1 < Measured_output4.Count; i1++)
                    {
                        // An entry is drawn only while its element 3 holds an index.
                        if (!string.IsNullOrEmpty(Measured_output4[i1][3]))
                        {
                            tbResult.AppendText(Measured_output4[i1][3] + Measured_output4[i1][2]);
                            tbResult.AppendText("\r\n");
                            for (int k = 4; k < Measured_output4[i1].Length; k++)
                            {
                                if (!string.IsNullOrEmpty(Measured_output4[i1][k]))
                                {
                                    tbResult.AppendText(Measured_output4[i1][k]);
                                    tbResult.AppendText("\r\n");
                                }
                            }
                            tbResult.AppendText("\r\n");
                        }
                    }
                    // Lets a later change on any document start a fresh redraw thread.
                    OnCalcEntityChanged_count_oThread = null;
                    });
                    break;
                }
            }
        }
        /// <summary>
        /// Change handler for document 4 with Measured_output4 and Measured_delSave4; it hides,
        /// restores and schedules the redraw like the other document handlers.
        /// </summary>
        private void pnDoc4_OnCalcEntityChanged(object sender, _DKoDrawEvents_OnCalcEntityChangedEvent e)
        {
            try
            {
                // The redraw thread compares this value across its pause.
                pnDoc4_count++;
                int nDel;
                switch (e.nChangeType)
                {
                    case 0:
                    case 2:
                    case 3:
                        // The array is cloned before blanking, so the backup keeps the original
                        // text while the live entry is emptied.
                        Measured_delSave4.Add((string[])Measured_output4[e.nCalcIndex - 1].Clone());
                        for (int k = 2; k < Measured_output4[e.nCalcIndex - 1].Length; k++)
                            Measured_output4[e.nCalcIndex - 1][k] = "";
                        break;
                    case 1:
                    case 4:
                        nDel = -1;
                        // The search stops at the first backup whose index text matches
                        // nCalcIndex.
                        for (int k = 0; k < Measured_delSave4.Count; k++)
                            if (Measured_delSave4[k][3].Clone().ToString() == e.nCalcIndex.ToString())
                            {
                                nDel = k;
                                break;
                            }

                        // Restoring copies elements 2 onward back and removes that one backup.
                        if (nDel != -1)
                        {
                            for (int k = 2; k < Measured_output4[e.nCalcIndex - 1].Length; k++)
                                Measured_output4[e.nCalcIndex - 1][k] = (string)Measured_delSave4[nDel][k].Clone();
                            Measured_delSave4.RemoveAt(nDel);
                        }
                        break;
                }
                // Starts pnDoc4_count_void only when no redraw thread of any document is running.
                if (this.OnCalcEntityChanged_count_oThread == null)
                {
                    this.OnCalcEntityChanged_count_oThread = new Thread(new ThreadStart(this.pnDoc4_count_void));
                    this.OnCalcEntityChanged_count_oThread.IsBackground = true;
                    this.OnCalcEntityChanged_count_oThread.Start();
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Wait-and-redraw loop for document 5, over pnDoc5_count and Measured_output5.
        /// </summary>
        public void pnDoc5_count_void()
        {
            for (int i = 0; i < 1;)
            {
                int nListCount = pnDoc5_count;
                DelaySeconds(1);
                // A match means the last document 5 change is at least one pause old.
                if (nListCount == this.pnDoc5_count)
                {
                    tbResult.Invoke((System.Windows.Forms.MethodInvoker)delegate
                    {
                    tbResult.Text = "";
                    for (int i1 = 0; i1 < Measured_output5.Count; i1++)
                    {
                        // Hidden entries, with an empty element 3, are not drawn.
                        if (!string.IsNullOrEmpty(Measured_output5[i1][3]))
                        {
                            tbResult.AppendText(Measured_output5[i1][3] + Measured_output5[i1][2]);
                            tbResult.AppendText("\r\n");
                            for (int k = 4; k < Measured_output5[i1].Length; k++)
                            {
                                if (!string.IsNullOrEmpty(Measured_output5[i1][k]))
                                {
                                    tbResult.AppendText(Measured_output5[i1][k]);
                                    tbResult.AppendText("\r\n");
                                }
                            }
                            tbResult.AppendText("\r\n");
                        }
                    }
                    // The shared field is cleared after drawing, inside the invoked block.
                    OnCalcEntityChanged_count_oThread = null;
                    });
                    break;
                }
            }
        }
        /// <summary>
        /// Change handler for document 5 with Measured_output5 and Measured_delSave5, applying the
        /// same hide and restore rules.
        /// </summary>
        private void pnDoc5_OnCalcEntityChanged(object sender, _DKoDrawEvents_OnCalcEntityChangedEvent e)
        {
            try
            {
                // The counter is raised first, so the waiting thread sees every event, including
                // failing ones.
                pnDoc5_count++; int nDel;
                switch (e.nChangeType)
                {
                    case 0:
                    case 2:
                    case 3:
                        // Hide event: the copy goes to the backup list, then elements 2 onward of
                        // the live entry become empty strings.
                        Measured_delSave5.Add((string[])Measured_output5[e.nCalcIndex - 1].Clone());
                        for (int m = 2; m < Measured_output5[e.nCalcIndex - 1].Length; m++)
                            Measured_output5[e.nCalcIndex - 1][m] = "";
                        break;
                    case 1:
                    case 4:
                        nDel = -1;

                        // Looks for the first backup whose element 3 matches the event index as
                        // text.
                        for (int m = 0; m < Measured_delSave5.Count; m++)
                            if (Measured_delSave5[m][3].Clone().ToString() == e.nCalcIndex.ToString())
                            {
                                nDel = m;
                                break;
                            }

                        // With no match the entry stays hidden.
                        if (nDel != -1)
                        {
                            for (int k = 2; k < Measured_output5[e.nCalcIndex - 1].Length; k++)
                                Measured_output5[e.nCalcIndex - 1][k] = (string)Measured_delSave5[nDel][k].Clone();
                            Measured_delSave5.RemoveAt(nDel);
                        }
                        break;
                }
                // A redraw thread already running for any document blocks a new one here.
                if (this.OnCalcEntityChanged_count_oThread == null)
                {
                    this.OnCalcEntityChanged_count_oThread = new Thread(new ThreadStart(this.pnDoc5_count_void));
                    this.OnCalcEntityChanged_count_oThread.IsBackground = true;
                    this.OnCalcEntityChanged_count_oThread.Start();
                }
            }
            catch (Exception) { }
        }


        /// <summary>
        /// Wait-and-redraw loop for document 6, over pnDoc6_count and Measured_output6.
        /// </summary>
        public void pnDoc6_count_void()
        {
            for (int i = 0; i < 1;)
            {
                int nListCount = pnDoc6_count;
                DelaySeconds(1);
                // If the counter moved during the pause, the loop samples again instead of
                // drawing.
                if (nListCount == this.pnDoc6_count)
                {
                    tbResult.Invoke((System.Windows.Forms.MethodInvoker)delegate
                    {
                    tbResult.Text = "";
                    for (int i1 = 0; i1 < Measured_output6.Count; i1++)
                    {
                        // Entries whose element 3 was blanked by a hide event are skipped.
                        if (!string.IsNullOrEmpty(Measured_output6[i1][3]))
                        {
                            tbResult.AppendText(Measured_output6[i1][3] + Measured_output6[i1][2]);
                            tbResult.AppendText("\r\n");
                            for (int k = 4; k < Measured_output6[i1].Length; k++)
                            {
                                if (!string.IsNullOrEmpty(Measured_output6[i1][k]))
                                {
                                    tbResult.AppendText(Measured_output6[i1][k]);
                                    tbResult.AppendText("\r\n");
                                }
                            }
                            tbResult.AppendText("\r\n");
                        }
                    }
                    // Cleared only after drawing, so no second thread can start while this redraw
                    // is pending.
                    OnCalcEntityChanged_count_oThread = null;
                    });
                    break;
                }
            }
        }
        /// <summary>
        /// Change handler for document 6 with Measured_output6 and Measured_delSave6, following the
        /// same hide, restore and schedule steps as documents 1 to 5.
        /// </summary>
        private void pnDoc6_OnCalcEntityChanged(object sender, _DKoDrawEvents_OnCalcEntityChangedEvent e)
        {
            try
            {
                // Raised before the switch, so a pending redraw waits for another pause.
                pnDoc6_count++; int nDel;
                switch (e.nChangeType)
                {
                    case 0:
                    case 2:
                    case 3:
                        // Entry nCalcIndex - 1 is saved whole, then blanked from element 2 onward.
                        Measured_delSave6.Add((string[])Measured_output6[e.nCalcIndex - 1].Clone());
                        for (int j = 2; j < Measured_output6[e.nCalcIndex - 1].Length; j++)
                            Measured_output6[e.nCalcIndex - 1][j] = "";
                        break;
                    case 1:
                    case 4:
                        nDel = -1;

                        // The first backup with matching index text is chosen.
                        for (int j = 0; j < Measured_delSave6.Count; j++)
                            if (Measured_delSave6[j][3].Clone().ToString() == e.nCalcIndex.ToString())
                            {
                                nDel = j;
                                break;
                            }

                        // The restore writes the backup back into the live array and removes the
                        // backup.
                        if (nDel != -1)
                        {
                            for (int k = 2; k < Measured_output6[e.nCalcIndex - 1].Length; k++)
                                Measured_output6[e.nCalcIndex - 1][k] = (string)Measured_delSave6[nDel][k].Clone();
                            Measured_delSave6.RemoveAt(nDel);
                        }
                        break;
                }
                // Starts pnDoc6_count_void only when the shared thread field is null.
                if (this.OnCalcEntityChanged_count_oThread == null)
                {
                    this.OnCalcEntityChanged_count_oThread = new Thread(new ThreadStart(this.pnDoc6_count_void));
                    this.OnCalcEntityChanged_count_oThread.IsBackground = true;
                    this.OnCalcEntityChanged_count_oThread.Start();
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Wait-and-redraw loop for document 7, over pnDoc7_count and Measured_output7, following
        /// the same settle-then-redraw rule as the loops above.
        /// </summary>
        public void pnDoc7_count_void()
        {
            for (int i = 0; i < 1;)
            {
                int nListCount = pnDoc7_count;
                DelaySeconds(1);
                // Equal readings before and after DelaySeconds(1) mean document 7 has stopped
                // changing.
                if (nListCount == this.pnDoc7_count)
                {
                    tbResult.Invoke((System.Windows.Forms.MethodInvoker)delegate
                    {
                    tbResult.Text = "";
                    for (int i1 = 0; i1 < Measured_output7.Count; i1++)
                    {
                        // As in the other redraws, entries with an empty element 3 are left out.
                        if (!string.IsNullOrEmpty(Measured_output7[i1][3]))
                        {
                            tbResult.AppendText(Measured_output7[i1][3] + Measured_output7[i1][2]);
                            tbResult.AppendText("\r\n");
                            for (int k = 4; k < Measured_output7[i1].Length; k++)
                            {
                                if (!string.IsNullOrEmpty(Measured_output7[i1][k]))
                                {
                                    tbResult.AppendText(Measured_output7[i1][k]);
                                    tbResult.AppendText("\r\n");
                                }
                            }
                            tbResult.AppendText("\r\n");
                        }
                    }
                    // Releasing the shared field lets the next change event on any document start
                    // a new redraw thread.
                    OnCalcEntityChanged_count_oThread = null;
                    });
                    break;
                }
            }
        }
    }
}
