/*
 * Six handlers, pnDoc9_OnAddCalcEntity to pnDoc14_OnAddCalcEntity, take the text of a calculation
 * event, turn it into a line array, and show it in the shared tbResult box. Each handler swaps
 * English keywords and a numeric type code for texts read through Veltetec.oLang, strips the
 * "index=" prefix, stores the array in that document's own Measured_output list, and appends it to
 * tbResult. The public bClearResult field records which document's entries tbResult currently
 * holds. When an event comes from a different document, the box is cleared and refilled from that
 * document's list before the new entry is added. Only the pnDoc9 handler skips an entry whose
 * index and type are already stored.
 */
using AForge.Controls;
using AxKoDrawLib;
using log4net;
using Newtonsoft.Json;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO.Ports;
using System.Net.Http;
using System.Windows.Forms;
using System.Xml.Serialization;
using Timer = System.Threading.Timer;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter,IMyParentForm
    {
        /// <summary>
        /// Parsed entries for pnDoc9_OnAddCalcEntity, one string array per accepted event, kept in
        /// arrival order. Each array keeps the layout produced by the split in the handler: slot 2
        /// holds the translated type name, slot 3 the index without its "index=" prefix, and slots
        /// 4 onward the result lines. The strings are stored after translation, so a replay shows
        /// them as they were translated when they arrived.
        /// </summary>
        private List<string[]> Measured_output9 = new List<string[]>();
        /// <summary>
        /// Measured_output10 to Measured_output14 hold the same array layout for the pnDoc10 to
        /// pnDoc14 handlers. None of them is searched for an existing index and type before a new
        /// array is added, so repeated events add repeated entries.
        /// </summary>
        private List<string[]> Measured_output10 = new List<string[]>();
        private List<string[]> Measured_output11 = new List<string[]>();
        private List<string[]> Measured_output12 = new List<string[]>();
        private List<string[]> Measured_output13 = new List<string[]>();
        private List<string[]> Measured_output14 = new List<string[]>();
        /// <summary>
        /// Records which handler last filled tbResult: 8 for pnDoc9 up to 13 for pnDoc14, one below
        /// the number in the handler's name. Each handler compares it with its own value to decide
        /// whether tbResult still shows its document. It starts at 0, so the first event from any
        /// of the six documents clears and replays. Because it is public, setting it to a value
        /// other than a handler's own makes that handler rebuild the box on its next event.
        /// </summary>
        public int bClearResult = 0;
        /// <summary>
        /// Handles a calculation result added in pnDoc9. It first makes sure tbResult shows
        /// pnDoc9's history, then splits e.sContent into lines and translates its keywords and type
        /// code. Unless an entry with the same index and type is already stored, it saves the array
        /// and prints it. The content needs at least four non-empty lines, because slots 2 and 3
        /// are read without a length check; with fewer lines an IndexOutOfRangeException is thrown.
        /// </summary>
        private void pnDoc9_OnAddCalcEntity(object sender, _DKoDrawEvents_OnAddCalcEntityEvent e)
        {
            // If tbResult last showed another document, or nothing yet, its text is replaced by
            // this document's stored entries. The replay runs before the new event is parsed, so
            // the new entry is printed only once, after the history.
            if (bClearResult != 8)
            {
                tbResult.Text = "";
                bClearResult = 8;
                if (Measured_output9.Count > 0)
                {
                    // Each stored entry prints as a header made of index then type name, then one
                    // line per result value, then a blank line. Replayed headers end with a colon;
                    // the header written for a newly added entry further down has none.
                    for (int i = 0; i < Measured_output9.Count; i++)
                    {
                        tbResult.AppendText(Measured_output9[i][3] + Measured_output9[i][2] + ":");
                        tbResult.AppendText("\r\n");
                        // Slots 0 and 1 are never printed; printing of values starts at slot 4.
                        for (int j = 4; j < Measured_output9[i].Length; j++)
                        {
                            tbResult.AppendText(Measured_output9[i][j]);
                            tbResult.AppendText("\r\n");
                        }
                        tbResult.AppendText("\r\n");
                    }
                }
            }
            // The raw content is a block of lines separated by CRLF. Each Replace below is ordinal
            // and case-sensitive and matches anywhere in the text, including inside longer words.
            // Each call works on the output of the previous one, so the order of the calls decides
            // what happens when one keyword or translated text contains another keyword.
            string str = e.sContent;
            str = str.Replace("length", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            str = str.Replace("perimeter", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Perimeter"));
            // The match is case-sensitive, so the lowercase "circumference" on the next line does
            // not match inside "calcCircumference", whose C is uppercase. Each of the two words
            // therefore gets its own translation key.
            str = str.Replace("calcCircumference", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_calcCircumference"));
            str = str.Replace("circumference", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_circumference"));
            str = str.Replace("radius", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Radius"));
            str = str.Replace("angle", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            str = str.Replace("width", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Width"));
            str = str.Replace("height", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Height"));
            // Only the prefixed forms l_diameter and s_diameter are translated; a bare "diameter"
            // passes through unchanged.
            str = str.Replace("l_diameter", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_LongDiameter"));
            str = str.Replace("s_diameter", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_ShortDiameter"));
            str = str.Replace("angle", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            // "size" is shown with the area label. On the next line "distance" is given the same
            // label key as "length".
            str = str.Replace("size", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Area"));
            str = str.Replace("distance", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            // RemoveEmptyEntries drops blank lines, including the empty piece after a trailing
            // CRLF, so slot numbers count only non-empty lines. For content
            // "A\r\nB\r\ntype=48\r\nindex=3\r\nV1\r\n\r\n" the array is [A, B, type=48, index=3,
            // V1].
            var arr = str.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            // Slot 2 carries the measurement type as "type=" plus a number, and a listed code is
            // replaced by the matching tooltip text from the "measure" section. There is no
            // default branch: an unlisted code, such as type=60 or type=84, keeps its raw
            // "type=NN" text, which then appears in the header and takes part in the duplicate
            // check.
            switch (arr[2])
            {
                case "type=48":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt1");
                    break;
                case "type=49":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt5");
                    break;
                case "type=50":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt12");
                    break;
                case "type=51":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt13");
                    break;
                case "type=52":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt7");
                    break;
                case "type=53":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt6");
                    break;
                case "type=54":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt4");
                    break;
                case "type=55":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt0");
                    break;
                case "type=56":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt10");
                    break;
                case "type=57":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    break;
                case "type=58":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt16");
                    break;
                case "type=59":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt2");
                    break;
                // The codes jump from 59 to 83 and skip 84. The numbers on the tooltip keys do not
                // follow the order of the type codes.
                case "type=83":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt8");
                    break;
                case "type=85":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt15");
                    break;
                case "type=86":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt14");
                    break;
                case "type=87":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt19");
                    break;
                case "type=88":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt18");
                    break;
                case "type=89":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt17");
                    break;
                case "type=90":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt3");
                    break;
                // Codes 57 and 91 both map to ToolTipText_bt9. The duplicate check below compares
                // the translated text, so an entry of type 57 and one of type 91 with the same
                // index count as duplicates.
                case "type=91":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    break;
            }

            // Only the index text is kept, e.g. "index=3" becomes "3". The stored array holds this
            // stripped form, and that is what the replay prints and the duplicate check compares.
            arr[3] = arr[3].Replace("index=", "");

            // Looks for a stored entry with the same index and translated type. A match ends the
            // handler without storing or printing anything.
            var iscontain = false;
            for (int i = 0; i < Measured_output9.Count; i++)
            {
                if (Measured_output9[i][3] == arr[3] && Measured_output9[i][2] == arr[2])
                {
                    iscontain = true;
                    break;
                }
            }
            // The clear-and-replay step has already run at this point. A duplicate that arrives
            // right after a switch of documents therefore still leaves tbResult showing pnDoc9's
            // full history.
            if (iscontain)
                return;
            // The list keeps a reference to this same array, so a later replay prints exactly the
            // strings shown now.
            Measured_output9.Add(arr);
            // Header of the new entry: index followed directly by type name. For index=3, type=48
            // it is "3" followed by the bt1 tooltip text, with no colon.
            tbResult.AppendText((arr[3] + arr[2]));
            tbResult.AppendText("\r\n");
            // Value lines start at slot 4, the same range the replay prints.
            for (int i = 4; i < arr.Length; i++)
            {
                tbResult.AppendText(arr[i]);
                tbResult.AppendText("\r\n");
            }
            // The trailing blank line separates this entry from the next one, matching the spacing
            // the replay uses.
            tbResult.AppendText("\r\n");
        }

        /// <summary>
        /// Handles a calculation result from pnDoc10 with the same steps as pnDoc9_OnAddCalcEntity,
        /// using Measured_output10 and marker value 9. It has no duplicate check, so every event is
        /// stored and printed, even one that repeats an earlier index and type.
        /// </summary>
        private void pnDoc10_OnAddCalcEntity(object sender, _DKoDrawEvents_OnAddCalcEntityEvent e)
        {
            // A value other than 9 means another document filled tbResult last. Its text is
            // discarded and rebuilt from Measured_output10 before the new event is handled.
            if (bClearResult != 9)
            {
                tbResult.Text = "";
                bClearResult = 9;
                if (Measured_output10.Count > 0)
                {
                    for (int i = 0; i < Measured_output10.Count; i++)
                    {
                        // Rebuilt headers carry a trailing colon, and the values from slot 4
                        // onward follow, one per line.
                        tbResult.AppendText(Measured_output10[i][3] + Measured_output10[i][2] + ":");
                        tbResult.AppendText("\r\n");
                        for (int j = 4; j < Measured_output10[i].Length; j++)
                        {
                            tbResult.AppendText(Measured_output10[i][j]);
                            tbResult.AppendText("\r\n");
                        }
                        tbResult.AppendText("\r\n");
                    }
                }
            }
            // The keyword translation runs in the same order as in the pnDoc9 handler. Each
            // document's entries are translated only by its own copy of this list, so a change
            // made to one handler must be repeated in all six to keep their output matching.
            string str = e.sContent;
            str = str.Replace("length", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            str = str.Replace("perimeter", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Perimeter"));
            str = str.Replace("calcCircumference", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_calcCircumference"));
            str = str.Replace("circumference", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_circumference"));
            str = str.Replace("radius", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Radius"));
            str = str.Replace("angle", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            str = str.Replace("width", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Width"));
            str = str.Replace("height", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Height"));
            str = str.Replace("l_diameter", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_LongDiameter"));
            str = str.Replace("s_diameter", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_ShortDiameter"));
            str = str.Replace("angle", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            str = str.Replace("size", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Area"));
            str = str.Replace("distance", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            // Slots 2 and 3 must exist after empty lines are dropped, or the indexing below
            // throws.
            var arr = str.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            // Same type-code lookup as in the pnDoc9 handler; an unlisted code stays as raw
            // "type=NN" text.
            switch (arr[2])
            {
                case "type=48":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt1");
                    break;
                case "type=49":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt5");
                    break;
                case "type=50":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt12");
                    break;
                case "type=51":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt13");
                    break;
                case "type=52":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt7");
                    break;
                case "type=53":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt6");
                    break;
                case "type=54":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt4");
                    break;
                case "type=55":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt0");
                    break;
                case "type=56":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt10");
                    break;
                case "type=57":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    break;
                case "type=58":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt16");
                    break;
                case "type=59":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt2");
                    break;
                case "type=83":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt8");
                    break;
                case "type=85":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt15");
                    break;
                case "type=86":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt14");
                    break;
                case "type=87":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt19");
                    break;
                case "type=88":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt18");
                    break;
                case "type=89":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt17");
                    break;
                case "type=90":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt3");
                    break;
                case "type=91":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    break;
            }

            // After the prefix is stripped ("index=7" becomes "7"), the array is stored at once,
            // without searching earlier entries.
            arr[3] = arr[3].Replace("index=", "");
            Measured_output10.Add(arr);
            // New headers are written without the colon that the replay adds.
            tbResult.AppendText((arr[3] + arr[2]));
            tbResult.AppendText("\r\n");
            for (int i = 4; i < arr.Length; i++)
            {
                tbResult.AppendText(arr[i]);
                tbResult.AppendText("\r\n");
            }
            tbResult.AppendText("\r\n");
        }

        /// <summary>
        /// Handles results from pnDoc11 in the same way, storing into Measured_output11 and using
        /// marker value 10. Like the pnDoc10 handler, it never skips repeated entries.
        /// </summary>
        private void pnDoc11_OnAddCalcEntity(object sender, _DKoDrawEvents_OnAddCalcEntityEvent e)
        {
            // If the marker is not 10, tbResult last showed a different document. The box is
            // cleared, the marker is set to 10, and every stored pnDoc11 entry is printed before
            // this event is handled.
            if (bClearResult != 10)
            {
                tbResult.Text = "";
                bClearResult = 10;
                if (Measured_output11.Count > 0)
                {
                    for (int i = 0; i < Measured_output11.Count; i++)
                    {
                        tbResult.AppendText(Measured_output11[i][3] + Measured_output11[i][2] + ":");
                        tbResult.AppendText("\r\n");
                        for (int j = 4; j < Measured_output11[i].Length; j++)
                        {
                            tbResult.AppendText(Measured_output11[i][j]);
                            tbResult.AppendText("\r\n");
                        }
                        tbResult.AppendText("\r\n");
                    }
                }
            }
            // Keywords are rewritten before splitting. An event whose text contains none of them
            // passes through unchanged, apart from the type and index lines handled after the
            // split.
            string str = e.sContent;
            str = str.Replace("length", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            str = str.Replace("perimeter", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Perimeter"));
            str = str.Replace("calcCircumference", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_calcCircumference"));
            str = str.Replace("circumference", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_circumference"));
            str = str.Replace("radius", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Radius"));
            str = str.Replace("angle", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            str = str.Replace("width", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Width"));
            str = str.Replace("height", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Height"));
            str = str.Replace("l_diameter", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_LongDiameter"));
            str = str.Replace("s_diameter", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_ShortDiameter"));
            str = str.Replace("angle", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            str = str.Replace("size", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Area"));
            str = str.Replace("distance", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            // Indexes into this array count non-empty lines only, so blank lines in the event text
            // do not shift slot 2 or 3.
            var arr = str.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            // Unlisted type codes fall through the switch unchanged, because there is no default
            // branch.
            switch (arr[2])
            {
                case "type=48":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt1");
                    break;
                case "type=49":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt5");
                    break;
                case "type=50":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt12");
                    break;
                case "type=51":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt13");
                    break;
                case "type=52":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt7");
                    break;
                case "type=53":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt6");
                    break;
                case "type=54":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt4");
                    break;
                case "type=55":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt0");
                    break;
                case "type=56":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt10");
                    break;
                case "type=57":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    break;
                case "type=58":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt16");
                    break;
                case "type=59":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt2");
                    break;
                case "type=83":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt8");
                    break;
                case "type=85":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt15");
                    break;
                case "type=86":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt14");
                    break;
                case "type=87":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt19");
                    break;
                case "type=88":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt18");
                    break;
                case "type=89":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt17");
                    break;
                case "type=90":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt3");
                    break;
                case "type=91":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    break;
            }

            arr[3] = arr[3].Replace("index=", "");
            // Every event is appended to the list, so the next replay for pnDoc11 shows all of
            // them, repeats included.
            Measured_output11.Add(arr);
            tbResult.AppendText((arr[3] + arr[2]));
            tbResult.AppendText("\r\n");
            for (int i = 4; i < arr.Length; i++)
            {
                tbResult.AppendText(arr[i]);
                tbResult.AppendText("\r\n");
            }
            tbResult.AppendText("\r\n");
        }

        /// <summary>
        /// Handles results from pnDoc12, storing into Measured_output12 and using marker value 11.
        /// Apart from the list and the marker, its steps match the pnDoc10 handler.
        /// </summary>
        private void pnDoc12_OnAddCalcEntity(object sender, _DKoDrawEvents_OnAddCalcEntityEvent e)
        {
            // A marker other than 11 means tbResult holds another document's text. That text is
            // dropped in favour of this document's stored entries.
            if (bClearResult != 11)
            {
                tbResult.Text = "";
                bClearResult = 11;
                if (Measured_output12.Count > 0)
                {
                    for (int i = 0; i < Measured_output12.Count; i++)
                    {
                        tbResult.AppendText(Measured_output12[i][3] + Measured_output12[i][2] + ":");
                        tbResult.AppendText("\r\n");
                        for (int j = 4; j < Measured_output12[i].Length; j++)
                        {
                            tbResult.AppendText(Measured_output12[i][j]);
                            tbResult.AppendText("\r\n");
                        }
                        tbResult.AppendText("\r\n");
                    }
                }
            }
            // Same keyword replacement chain as in the other handlers. The translated texts are
            // fetched again on every event.
            string str = e.sContent;
            str = str.Replace("length", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            str = str.Replace("perimeter", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Perimeter"));
            str = str.Replace("calcCircumference", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_calcCircumference"));
            str = str.Replace("circumference", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_circumference"));
            str = str.Replace("radius", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Radius"));
            str = str.Replace("angle", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            str = str.Replace("width", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Width"));
            str = str.Replace("height", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Height"));
            str = str.Replace("l_diameter", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_LongDiameter"));
            str = str.Replace("s_diameter", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_ShortDiameter"));
            str = str.Replace("angle", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            str = str.Replace("size", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Area"));
            str = str.Replace("distance", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            // Blank lines are removed before slot 2 and slot 3 are read.
            var arr = str.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            switch (arr[2])
            {
                case "type=48":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt1");
                    break;
                case "type=49":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt5");
                    break;
                case "type=50":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt12");
                    break;
                case "type=51":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt13");
                    break;
                case "type=52":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt7");
                    break;
                case "type=53":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt6");
                    break;
                case "type=54":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt4");
                    break;
                case "type=55":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt0");
                    break;
                case "type=56":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt10");
                    break;
                case "type=57":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    break;
                case "type=58":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt16");
                    break;
                case "type=59":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt2");
                    break;
                case "type=83":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt8");
                    break;
                case "type=85":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt15");
                    break;
                case "type=86":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt14");
                    break;
                case "type=87":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt19");
                    break;
                case "type=88":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt18");
                    break;
                case "type=89":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt17");
                    break;
                case "type=90":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt3");
                    break;
                case "type=91":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    break;
            }

            arr[3] = arr[3].Replace("index=", "");
            // The array is stored with its translated type name and stripped index, so the replay
            // needs no further translation.
            Measured_output12.Add(arr);
            tbResult.AppendText((arr[3] + arr[2]));
            tbResult.AppendText("\r\n");
            for (int i = 4; i < arr.Length; i++)
            {
                tbResult.AppendText(arr[i]);
                tbResult.AppendText("\r\n");
            }
            tbResult.AppendText("\r\n");
        }

        /// <summary>
        /// Handles results from pnDoc13, storing into Measured_output13 and using marker value 12.
        /// Like the handlers for pnDoc10 to pnDoc12, it adds every event without a duplicate check.
        /// </summary>
        private void pnDoc13_OnAddCalcEntity(object sender, _DKoDrawEvents_OnAddCalcEntityEvent e)
        {
            // The box is rebuilt from Measured_output13 only when the last handler to fill it was
            // not this one.
            if (bClearResult != 12)
            {
                tbResult.Text = "";
                bClearResult = 12;
                if (Measured_output13.Count > 0)
                {
                    for (int i = 0; i < Measured_output13.Count; i++)
                    {
                        tbResult.AppendText(Measured_output13[i][3] + Measured_output13[i][2] + ":");
                        tbResult.AppendText("\r\n");
                        for (int j = 4; j < Measured_output13[i].Length; j++)
                        {
                            tbResult.AppendText(Measured_output13[i][j]);
                            tbResult.AppendText("\r\n");
                        }
                        tbResult.AppendText("\r\n");
                    }
                }
            }
            string str = e.sContent;
            str = str.Replace("length", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            str = str.Replace("perimeter", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Perimeter"));
            str = str.Replace("calcCircumference", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_calcCircumference"));
            str = str.Replace("circumference", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_circumference"));
            str = str.Replace("radius", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Radius"));
            str = str.Replace("angle", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            str = str.Replace("width", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Width"));
            str = str.Replace("height", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Height"));
            str = str.Replace("l_diameter", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_LongDiameter"));
            str = str.Replace("s_diameter", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_ShortDiameter"));
            str = str.Replace("angle", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            str = str.Replace("size", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Area"));
            str = str.Replace("distance", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            // Content with fewer than four non-empty lines fails on the slot 2 and 3 accesses that
            // follow.
            var arr = str.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            switch (arr[2])
            {
                case "type=48":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt1");
                    break;
                case "type=49":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt5");
                    break;
                case "type=50":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt12");
                    break;
                case "type=51":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt13");
                    break;
                case "type=52":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt7");
                    break;
                case "type=53":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt6");
                    break;
                case "type=54":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt4");
                    break;
                case "type=55":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt0");
                    break;
                case "type=56":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt10");
                    break;
                case "type=57":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    break;
                case "type=58":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt16");
                    break;
                case "type=59":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt2");
                    break;
                case "type=83":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt8");
                    break;
                case "type=85":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt15");
                    break;
                case "type=86":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt14");
                    break;
                case "type=87":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt19");
                    break;
                case "type=88":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt18");
                    break;
                case "type=89":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt17");
                    break;
                case "type=90":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt3");
                    break;
                case "type=91":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    break;
            }

            // For example, "index=12" is reduced to "12" before it is stored and printed.
            arr[3] = arr[3].Replace("index=", "");
            Measured_output13.Add(arr);
            tbResult.AppendText((arr[3] + arr[2]));
            tbResult.AppendText("\r\n");
            for (int i = 4; i < arr.Length; i++)
            {
                tbResult.AppendText(arr[i]);
                tbResult.AppendText("\r\n");
            }
            tbResult.AppendText("\r\n");
        }

        /// <summary>
        /// Handles results from pnDoc14, the last of the six, storing into Measured_output14 and
        /// using marker value 13. Its steps match the handlers for pnDoc10 to pnDoc13.
        /// </summary>
        private void pnDoc14_OnAddCalcEntity(object sender, _DKoDrawEvents_OnAddCalcEntityEvent e)
        {
            // If the marker is not 13, tbResult is cleared and every entry already stored for
            // pnDoc14 is printed again before the new event.
            if (bClearResult != 13)
            {
                tbResult.Text = "";
                bClearResult = 13;
                if (Measured_output14.Count > 0)
                {
                    for (int i = 0; i < Measured_output14.Count; i++)
                    {
                        tbResult.AppendText(Measured_output14[i][3] + Measured_output14[i][2] + ":");
                        tbResult.AppendText("\r\n");
                        for (int j = 4; j < Measured_output14[i].Length; j++)
                        {
                            tbResult.AppendText(Measured_output14[i][j]);
                            tbResult.AppendText("\r\n");
                        }
                        tbResult.AppendText("\r\n");
                    }
                }
            }
            // The event text is translated keyword by keyword in the same fixed order as the other
            // handlers.
            string str = e.sContent;
            str = str.Replace("length", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            str = str.Replace("perimeter", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Perimeter"));
            str = str.Replace("calcCircumference", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_calcCircumference"));
            str = str.Replace("circumference", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_circumference"));
            str = str.Replace("radius", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Radius"));
            str = str.Replace("angle", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            str = str.Replace("width", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Width"));
            str = str.Replace("height", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Height"));
            str = str.Replace("l_diameter", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_LongDiameter"));
            str = str.Replace("s_diameter", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_ShortDiameter"));
            str = str.Replace("angle", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            str = str.Replace("size", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Area"));
            str = str.Replace("distance", Veltetec.oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            // Slot numbering after this split is the same as in the other handlers: slot 2 is the
            // type line, slot 3 the index line, and slot 4 onward the values.
            var arr = str.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            switch (arr[2])
            {
                case "type=48":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt1");
                    break;
                case "type=49":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt5");
                    break;
                case "type=50":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt12");
                    break;
                case "type=51":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt13");
                    break;
                case "type=52":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt7");
                    break;
                case "type=53":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt6");
                    break;
                case "type=54":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt4");
                    break;
                case "type=55":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt0");
                    break;
                case "type=56":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt10");
                    break;
                case "type=57":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    break;
                case "type=58":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt16");
                    break;
                case "type=59":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt2");
                    break;
                case "type=83":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt8");
                    break;
                case "type=85":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt15");
                    break;
                case "type=86":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt14");
                    break;
                case "type=87":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt19");
                    break;
                case "type=88":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt18");
                    break;
                case "type=89":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt17");
                    break;
                case "type=90":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt3");
                    break;
                case "type=91":
                    arr[2] = Veltetec.oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    break;
            }

            arr[3] = arr[3].Replace("index=", "");
            // The entry is kept so it is replayed the next time pnDoc14 becomes the document shown
            // in tbResult.
            Measured_output14.Add(arr);
            tbResult.AppendText((arr[3] + arr[2]));
            tbResult.AppendText("\r\n");
            for (int i = 4; i < arr.Length; i++)
            {
                tbResult.AppendText(arr[i]);
                tbResult.AppendText("\r\n");
            }
            tbResult.AppendText("\r\n");
        }
    }
}
