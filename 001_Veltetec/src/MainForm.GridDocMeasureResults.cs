/*
 * Collects and shows measurement results from five drawing controls (pnDoc4 to pnDoc8) in the
 * single text box tbResult. Each control's calc-entity event has its own handler, its own results
 * list (Measured_output4 to Measured_output8) and its own code, 3 to 7, which it writes to the
 * shared field bClearResult. When an event comes from a different control than the last writer of
 * bClearResult, the box is cleared and that control's stored results are written back. The handler
 * then translates keywords in the event text, splits it into lines and maps the type code to a
 * localized label. It skips an entity already stored under the same index and label; otherwise it
 * stores the lines and appends them to the box.
 */
using System;
using System.Windows.Forms;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        /// <summary>
        /// Handles a calculation result from pnDoc4. Its history lives in Measured_output4, and the
        /// shared box tbResult shows only one control's results at a time.
        /// </summary>
        private void pnDoc4_OnAddCalcEntity(object sender, AxKoDrawLib._DKoDrawEvents_OnAddCalcEntityEvent e)
        {
            // 3 is pnDoc4's code in bClearResult; the other handlers use 4 to 7, so each control's
            // code is unique.
            int bValue = 3;
            // This branch runs on pnDoc4's first event after another control wrote bClearResult,
            // or while the field still holds a value none of the handlers set. It rebuilds the box
            // from pnDoc4's history before the new entry is handled.
            if (bClearResult != bValue)
            {
                this.tbResult.Text = "";
                bClearResult = bValue;
                if (Measured_output4.Count > 0)
                {
                    for (int i = 0; i < Measured_output4.Count; i++)
                    {
                        // A replayed header is the stripped index followed directly by the label,
                        // then a colon, for example "7" plus the label and ":". Elements [3] and
                        // [2] of a stored entry are already in their processed form.
                        this.tbResult.AppendText(Measured_output4[i][3] + Measured_output4[i][2] + ":");
                        this.tbResult.AppendText("\r\n");
                        // Value lines start at the fifth non-empty line. Elements [0] and [1] are
                        // stored but never shown.
                        for (int j = 4; j < Measured_output4[i].Length; j++)
                        {
                            this.tbResult.AppendText(Measured_output4[i][j]);
                            this.tbResult.AppendText("\r\n");
                        }
                        this.tbResult.AppendText("\r\n");
                    }
                }
            }
            // The keyword translation below runs on the raw event text before it is split. A
            // translated string that contains "\r\n" would therefore shift the line positions used
            // later. A null sContent throws on the first Replace.
            string content = e.sContent;
            // String.Replace is ordinal and case-sensitive and matches substrings anywhere in the
            // text, including inside longer words. The passes run in sequence, so a translation
            // that contains a keyword handled later is rewritten again by that later pass.
            content = content.Replace("length", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            content = content.Replace("perimeter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Perimeter"));
            // Because matching is case-sensitive, "circumference" does not occur inside
            // "calcCircumference", so these two passes do not affect each other's matches.
            content = content.Replace("calcCircumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_calcCircumference"));
            content = content.Replace("circumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_circumference"));
            content = content.Replace("radius", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Radius"));
            content = content.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            content = content.Replace("width", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Width"));
            content = content.Replace("height", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Height"));
            // Neither "l_diameter" nor "s_diameter" contains another keyword from this list, so
            // their order among the passes does not change which text they match.
            content = content.Replace("l_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_LongDiameter"));
            content = content.Replace("s_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_ShortDiameter"));
            // Any raw "angle" was already translated by the earlier pass. This pass only changes
            // "angle" text that the width, height or diameter translations put in.
            content = content.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            // The keyword "size" is shown with the area label.
            content = content.Replace("size", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Area"));
            // "distance" gets the same translated label as "length".
            content = content.Replace("distance", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));

            // Blank lines are dropped before indexing, so lines[2] and lines[3] are the third and fourth
            // non-empty lines. Content with fewer than four non-empty lines makes the indexing
            // below throw IndexOutOfRangeException.
            string[] lines = content.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            // The third non-empty line holds the raw type code. Known codes are replaced by a
            // tooltip label from the "measure" section. Any other code, for example "type=84" or
            // "type=60", stays as its raw text and is used as the label as it stands.
            switch (lines[2])
            {
                case "type=48": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt1"); break;
                case "type=49": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt5"); break;
                case "type=50": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt12"); break;
                case "type=51": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt13"); break;
                case "type=52": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt7"); break;
                case "type=53": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt6"); break;
                case "type=54": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt4"); break;
                case "type=55": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt0"); break;
                case "type=56": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt10"); break;
                // Both 57 and 91 map to the same bt9 label. The duplicate check therefore treats
                // those two types as one key when their indexes match.
                case "type=57": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9"); break;
                case "type=58": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt16"); break;
                case "type=59": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt2"); break;

                case "type=83": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt8"); break;
                case "type=85": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt15"); break;
                case "type=86": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt14"); break;
                case "type=87": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt19"); break;
                case "type=88": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt18"); break;
                case "type=89": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt17"); break;
                case "type=90": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt3"); break;
                case "type=91": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9"); break;
            }
            // Removes every "index=" occurrence, so "index=7" becomes "7". This value becomes the
            // first part of the header and of the duplicate key.
            lines[3] = lines[3].Replace("index=", "");

            // An entity counts as already stored when an entry has both the same stripped index
            // and the same label. Labels are compared after translation, so the comparison depends
            // on the language text that was active when each entry was stored.
            bool bResult = false;
            for (int i = 0; i < Measured_output4.Count; i++)
            {
                if (Measured_output4[i][3] == lines[3] && Measured_output4[i][2] == lines[2])
                {
                    bResult = true;
                    break;
                }
            }
            // A duplicate returns after the redraw above has already run. Switching to this
            // control still rebuilds the box even when nothing new is added.
            if (bResult)
                return;

            // The whole processed array is kept, including the two unused leading lines, for later
            // replays and duplicate checks.
            Measured_output4.Add(lines);
            // A new header is the index directly followed by the label, for example "7" plus the
            // translated label, without the colon used in replayed headers.
            this.tbResult.AppendText(lines[3] + lines[2]);
            this.tbResult.AppendText("\r\n");
            for (int i = 4; i < lines.Length; i++)
            {
                this.tbResult.AppendText(lines[i]);
                this.tbResult.AppendText("\r\n");
            }
            // A blank line closes each entity block, matching the spacing used when the history is
            // replayed.
            this.tbResult.AppendText("\r\n");
        }

        /// <summary>
        /// Handles pnDoc5 in the same way as pnDoc4, using Measured_output5 as its history and the
        /// code 4.
        /// </summary>
        private void pnDoc5_OnAddCalcEntity(object sender, AxKoDrawLib._DKoDrawEvents_OnAddCalcEntityEvent e)
        {
            // 4 is pnDoc5's code. Any of the other four handlers overwriting bClearResult triggers
            // a rebuild on pnDoc5's next event.
            int bValue = 4;
            if (bClearResult != bValue)
            {
                // Clearing drops whatever the previous control showed. Only Measured_output5 is
                // written back, not the other lists.
                this.tbResult.Text = "";
                bClearResult = bValue;
                if (Measured_output5.Count > 0)
                {
                    for (int i = 0; i < Measured_output5.Count; i++)
                    {
                        this.tbResult.AppendText(Measured_output5[i][3] + Measured_output5[i][2] + ":");
                        this.tbResult.AppendText("\r\n");
                        // Replays value lines from index 4 on under each stored header.
                        for (int j = 4; j < Measured_output5[i].Length; j++)
                        {
                            this.tbResult.AppendText(Measured_output5[i][j]);
                            this.tbResult.AppendText("\r\n");
                        }
                        this.tbResult.AppendText("\r\n");
                    }
                }
            }
            // Keyword translation runs over the whole text before splitting. Each pass can also
            // rewrite text that earlier passes produced.
            string content = e.sContent;
            content = content.Replace("length", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            content = content.Replace("perimeter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Perimeter"));
            content = content.Replace("calcCircumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_calcCircumference"));
            content = content.Replace("circumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_circumference"));
            content = content.Replace("radius", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Radius"));
            content = content.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            content = content.Replace("width", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Width"));
            content = content.Replace("height", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Height"));
            content = content.Replace("l_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_LongDiameter"));
            content = content.Replace("s_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_ShortDiameter"));
            content = content.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            content = content.Replace("size", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Area"));
            content = content.Replace("distance", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));

            // lines[2] and lines[3] count non-empty lines only; fewer than four of them throws.
            string[] lines = content.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            // Unmatched type lines keep their raw "type=NN" text as the label.
            switch (lines[2])
            {
                case "type=48": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt1"); break;
                case "type=49": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt5"); break;
                case "type=50": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt12"); break;
                case "type=51": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt13"); break;
                case "type=52": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt7"); break;
                case "type=53": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt6"); break;
                case "type=54": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt4"); break;
                case "type=55": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt0"); break;
                case "type=56": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt10"); break;
                // Type 57 shares the bt9 label with type 91.
                case "type=57": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9"); break;
                case "type=58": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt16"); break;
                case "type=59": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt2"); break;

                case "type=83": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt8"); break;
                case "type=85": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt15"); break;
                case "type=86": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt14"); break;
                case "type=87": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt19"); break;
                case "type=88": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt18"); break;
                case "type=89": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt17"); break;
                case "type=90": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt3"); break;
                case "type=91": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9"); break;
            }
            // Only the "index=" prefix text is removed. The remainder is compared and shown as it
            // stands.
            lines[3] = lines[3].Replace("index=", "");

            bool bResult = false;
            // Linear scan of Measured_output5 for the same (index, label) pair. The cost grows
            // with the number of stored entities.
            for (int i = 0; i < Measured_output5.Count; i++)
            {
                if (Measured_output5[i][3] == lines[3] && Measured_output5[i][2] == lines[2])
                {
                    bResult = true;
                    break;
                }
            }
            // Returning here leaves both the list and the box unchanged, apart from any rebuild
            // done above.
            if (bResult)
                return;

            // Stores the array for replay when pnDoc5 regains the box after another control's
            // event.
            Measured_output5.Add(lines);
            this.tbResult.AppendText(lines[3] + lines[2]);
            this.tbResult.AppendText("\r\n");
            // Shows value lines from the fifth non-empty line onward, each on its own line.
            for (int i = 4; i < lines.Length; i++)
            {
                this.tbResult.AppendText(lines[i]);
                this.tbResult.AppendText("\r\n");
            }
            this.tbResult.AppendText("\r\n");
        }

        /// <summary>
        /// Handles pnDoc6 following the same sequence, with Measured_output6 and the code 5.
        /// </summary>
        private void pnDoc6_OnAddCalcEntity(object sender, AxKoDrawLib._DKoDrawEvents_OnAddCalcEntityEvent e)
        {
            // 5 marks pnDoc6 as the last writer of bClearResult.
            int bValue = 5;
            if (bClearResult != bValue)
            {
                // The rebuild runs before the new event is parsed. If parsing then throws, the box
                // already shows pnDoc6's history and bClearResult is already 5.
                this.tbResult.Text = "";
                bClearResult = bValue;
                if (Measured_output6.Count > 0)
                {
                    for (int i = 0; i < Measured_output6.Count; i++)
                    {
                        // Each replayed header is the stored index followed by the label and ":".
                        this.tbResult.AppendText(Measured_output6[i][3] + Measured_output6[i][2] + ":");
                        this.tbResult.AppendText("\r\n");
                        for (int j = 4; j < Measured_output6[i].Length; j++)
                        {
                            this.tbResult.AppendText(Measured_output6[i][j]);
                            this.tbResult.AppendText("\r\n");
                        }
                        this.tbResult.AppendText("\r\n");
                    }
                }
            }
            // The same keyword-to-label translations as the other handlers, read from the
            // "CalcEntity" section.
            string content = e.sContent;
            content = content.Replace("length", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            content = content.Replace("perimeter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Perimeter"));
            content = content.Replace("calcCircumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_calcCircumference"));
            content = content.Replace("circumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_circumference"));
            content = content.Replace("radius", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Radius"));
            content = content.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            content = content.Replace("width", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Width"));
            content = content.Replace("height", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Height"));
            content = content.Replace("l_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_LongDiameter"));
            content = content.Replace("s_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_ShortDiameter"));
            content = content.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            content = content.Replace("size", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Area"));
            content = content.Replace("distance", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));

            // lines[2] and lines[3] count non-empty lines only; fewer than four of them throws.
            string[] lines = content.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            // Maps type codes 48 to 59 and 83 to 91, with 84 absent, to tooltip labels.
            switch (lines[2])
            {
                case "type=48": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt1"); break;
                case "type=49": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt5"); break;
                case "type=50": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt12"); break;
                case "type=51": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt13"); break;
                case "type=52": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt7"); break;
                case "type=53": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt6"); break;
                case "type=54": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt4"); break;
                case "type=55": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt0"); break;
                case "type=56": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt10"); break;
                // 57 and 91 resolve to the same label here too.
                case "type=57": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9"); break;
                case "type=58": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt16"); break;
                case "type=59": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt2"); break;

                case "type=83": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt8"); break;
                case "type=85": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt15"); break;
                case "type=86": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt14"); break;
                case "type=87": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt19"); break;
                case "type=88": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt18"); break;
                case "type=89": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt17"); break;
                case "type=90": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt3"); break;
                case "type=91": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9"); break;
            }
            // Turns "index=12" into "12" before the lookup and display.
            lines[3] = lines[3].Replace("index=", "");

            bool bResult = false;
            // An entity stored earlier under a different label, or under a differently translated
            // label, is not treated as a match.
            for (int i = 0; i < Measured_output6.Count; i++)
            {
                if (Measured_output6[i][3] == lines[3] && Measured_output6[i][2] == lines[2])
                {
                    bResult = true;
                    break;
                }
            }
            // Duplicates are neither stored nor shown again.
            if (bResult)
                return;

            // New entries are appended in arrival order, which is also the replay order.
            Measured_output6.Add(lines);
            // The header has no separator, so index "3" and a label are shown run together.
            this.tbResult.AppendText(lines[3] + lines[2]);
            this.tbResult.AppendText("\r\n");
            for (int i = 4; i < lines.Length; i++)
            {
                this.tbResult.AppendText(lines[i]);
                this.tbResult.AppendText("\r\n");
            }
            this.tbResult.AppendText("\r\n");
        }

        /// <summary>
        /// Handles pnDoc7 in the same way, with Measured_output7 and the code 6.
        /// </summary>
        private void pnDoc7_OnAddCalcEntity(object sender, AxKoDrawLib._DKoDrawEvents_OnAddCalcEntityEvent e)
        {
            // 6 is pnDoc7's code in the shared bClearResult field.
            int bValue = 6;
            if (bClearResult != bValue)
            {
                // Switching from another control to pnDoc7 replaces the box text with pnDoc7's
                // stored results.
                this.tbResult.Text = "";
                bClearResult = bValue;
                if (Measured_output7.Count > 0)
                {
                    for (int i = 0; i < Measured_output7.Count; i++)
                    {
                        this.tbResult.AppendText(Measured_output7[i][3] + Measured_output7[i][2] + ":");
                        this.tbResult.AppendText("\r\n");
                        // Skips the four leading lines of each stored entry and writes the rest.
                        for (int j = 4; j < Measured_output7[i].Length; j++)
                        {
                            this.tbResult.AppendText(Measured_output7[i][j]);
                            this.tbResult.AppendText("\r\n");
                        }
                        this.tbResult.AppendText("\r\n");
                    }
                }
            }
            // The text goes through the same chain of substring replacements as in the other
            // handlers before it is split.
            string content = e.sContent;
            content = content.Replace("length", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            content = content.Replace("perimeter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Perimeter"));
            content = content.Replace("calcCircumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_calcCircumference"));
            content = content.Replace("circumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_circumference"));
            content = content.Replace("radius", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Radius"));
            content = content.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            content = content.Replace("width", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Width"));
            content = content.Replace("height", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Height"));
            content = content.Replace("l_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_LongDiameter"));
            content = content.Replace("s_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_ShortDiameter"));
            content = content.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            content = content.Replace("size", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Area"));
            content = content.Replace("distance", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));

            // lines[2] and lines[3] count non-empty lines only; fewer than four of them throws.
            string[] lines = content.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            // The label depends on the exact text of the third non-empty line. Extra spaces, or a
            // keyword translation that altered it, would leave it unmatched.
            switch (lines[2])
            {
                case "type=48": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt1"); break;
                case "type=49": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt5"); break;
                case "type=50": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt12"); break;
                case "type=51": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt13"); break;
                case "type=52": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt7"); break;
                case "type=53": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt6"); break;
                case "type=54": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt4"); break;
                case "type=55": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt0"); break;
                case "type=56": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt10"); break;
                // Shares bt9 with type 91.
                case "type=57": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9"); break;
                case "type=58": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt16"); break;
                case "type=59": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt2"); break;

                case "type=83": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt8"); break;
                case "type=85": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt15"); break;
                case "type=86": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt14"); break;
                case "type=87": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt19"); break;
                case "type=88": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt18"); break;
                case "type=89": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt17"); break;
                case "type=90": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt3"); break;
                case "type=91": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9"); break;
            }
            // The stripped index is both the display prefix and half of the duplicate key.
            lines[3] = lines[3].Replace("index=", "");

            bool bResult = false;
            // Checks the new (index, label) pair against every stored pnDoc7 entry.
            for (int i = 0; i < Measured_output7.Count; i++)
            {
                if (Measured_output7[i][3] == lines[3] && Measured_output7[i][2] == lines[2])
                {
                    bResult = true;
                    break;
                }
            }
            // A match ends the handler without changing Measured_output7.
            if (bResult)
                return;

            // Stored for later replays and duplicate checks.
            Measured_output7.Add(lines);
            this.tbResult.AppendText(lines[3] + lines[2]);
            this.tbResult.AppendText("\r\n");
            // Writes the value lines, if any, under the new header. An event with exactly four
            // non-empty lines adds only the header.
            for (int i = 4; i < lines.Length; i++)
            {
                this.tbResult.AppendText(lines[i]);
                this.tbResult.AppendText("\r\n");
            }
            this.tbResult.AppendText("\r\n");
        }

        /// <summary>
        /// Handles pnDoc8, the last of the five, with Measured_output8 and the code 7.
        /// </summary>
        private void pnDoc8_OnAddCalcEntity(object sender, AxKoDrawLib._DKoDrawEvents_OnAddCalcEntityEvent e)
        {
            // 7 is pnDoc8's code. It differs from the codes 3 to 6 used by the other handlers.
            int bValue = 7;
            if (bClearResult != bValue)
            {
                // The first pnDoc8 event after another control's event rebuilds the box from
                // Measured_output8.
                this.tbResult.Text = "";
                bClearResult = bValue;
                if (Measured_output8.Count > 0)
                {
                    for (int i = 0; i < Measured_output8.Count; i++)
                    {
                        // The replayed header form is index, then label, then ":".
                        this.tbResult.AppendText(Measured_output8[i][3] + Measured_output8[i][2] + ":");
                        this.tbResult.AppendText("\r\n");
                        for (int j = 4; j < Measured_output8[i].Length; j++)
                        {
                            this.tbResult.AppendText(Measured_output8[i][j]);
                            this.tbResult.AppendText("\r\n");
                        }
                        this.tbResult.AppendText("\r\n");
                    }
                }
            }
            // Keywords are translated in this fixed order, so the final text depends on the
            // sequence of passes.
            string content = e.sContent;
            content = content.Replace("length", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            content = content.Replace("perimeter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Perimeter"));
            content = content.Replace("calcCircumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_calcCircumference"));
            content = content.Replace("circumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_circumference"));
            content = content.Replace("radius", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Radius"));
            content = content.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            content = content.Replace("width", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Width"));
            content = content.Replace("height", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Height"));
            content = content.Replace("l_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_LongDiameter"));
            content = content.Replace("s_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_ShortDiameter"));
            content = content.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            content = content.Replace("size", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Area"));
            content = content.Replace("distance", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));

            // lines[2] and lines[3] count non-empty lines only; fewer than four of them throws.
            string[] lines = content.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            // Known type codes become tooltip labels. Any other code stays as the raw "type=NN"
            // text.
            switch (lines[2])
            {
                case "type=48": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt1"); break;
                case "type=49": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt5"); break;
                case "type=50": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt12"); break;
                case "type=51": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt13"); break;
                case "type=52": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt7"); break;
                case "type=53": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt6"); break;
                case "type=54": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt4"); break;
                case "type=55": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt0"); break;
                case "type=56": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt10"); break;
                // Type 57 and type 91 both resolve to the bt9 label.
                case "type=57": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9"); break;
                case "type=58": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt16"); break;
                case "type=59": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt2"); break;

                case "type=83": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt8"); break;
                case "type=85": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt15"); break;
                case "type=86": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt14"); break;
                case "type=87": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt19"); break;
                case "type=88": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt18"); break;
                case "type=89": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt17"); break;
                case "type=90": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt3"); break;
                case "type=91": lines[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9"); break;
            }
            // Removes the "index=" prefix text, leaving the bare index value.
            lines[3] = lines[3].Replace("index=", "");

            bool bResult = false;
            // The duplicate lookup uses the translated label and the stripped index, the same
            // forms that were stored.
            for (int i = 0; i < Measured_output8.Count; i++)
            {
                if (Measured_output8[i][3] == lines[3] && Measured_output8[i][2] == lines[2])
                {
                    bResult = true;
                    break;
                }
            }
            // Skips storing and display when the pair is already in Measured_output8.
            if (bResult)
                return;

            // Kept so the entry is replayed the next time pnDoc8 takes over the box.
            Measured_output8.Add(lines);
            this.tbResult.AppendText(lines[3] + lines[2]);
            this.tbResult.AppendText("\r\n");
            // Appends each value line from the fifth non-empty line onward under the header.
            for (int i = 4; i < lines.Length; i++)
            {
                this.tbResult.AppendText(lines[i]);
                this.tbResult.AppendText("\r\n");
            }
            // A blank line ends the block, so the next entity starts on a new paragraph.
            this.tbResult.AppendText("\r\n");
        }
    }
}
