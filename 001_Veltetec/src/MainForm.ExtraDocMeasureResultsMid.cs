/*
 * Turns each measurement that one of six drawing documents reports into localized text in the
 * shared results box tbResult, and keeps a per-document record so the box can be rebuilt. Every
 * handler first compares the shared field bClearResult with its own zero-based slot. When they
 * differ, it clears the box, claims the slot and writes that document's stored measurements back
 * in. It then localizes the incoming content by substring replacement, splits it into lines, and
 * swaps the type line for a button tooltip. Finally it strips the index prefix, saves the array in
 * the document's own list and appends it to the box, so the box shows the results of whichever
 * document raised the latest event.
 */
using AForge.Video;
using AxKoDrawLib;
using log4net;
using Newtonsoft.Json;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using OpenCvSharp;
using OpenCvSharp.Extensions;
using System;
using System.Drawing;
using System.IO.Ports;
using System.Management;
using System.Windows.Forms;
using ThoughtWorks.QRCode.Codec;
using Item = System.Drawing.Bitmap;
using LineTypes = OpenCvSharp.LineTypes;
using Point = OpenCvSharp.Point;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        /// <summary>
        /// Runs when the drawing control on pnDoc21 reports a new calculated entity, with
        /// e.sContent holding the result as CRLF-separated lines. The code reads pars[2] and
        /// pars[3] without a length check, so content with fewer than four non-empty lines throws
        /// IndexOutOfRangeException, and null content throws NullReferenceException at the first
        /// Replace.
        /// </summary>
        private void pnDoc21_OnAddCalcEntity(object sender, AxKoDrawLib._DKoDrawEvents_OnAddCalcEntityEvent e)
        {
            // Zero-based slot of pnDoc21 among the documents. The literal assigned to bClearResult
            // inside the if must equal this value; otherwise every event from this document would
            // see a mismatch and clear and rebuild the box again.
            int checkdocindex = 20;
            String par;
            String[] pars;

            // bClearResult is shared by all these handlers and names the document whose results
            // the box currently shows. Example: after a pnDoc22 event it holds 21, so the next
            // pnDoc21 event sees 21 != 20 and rebuilds the box from Measured_output21 before
            // adding its own entry. Two pnDoc21 events in a row skip this block the second time
            // and only append.
            if (bClearResult != checkdocindex)
            {
                // Removes whatever another document's results left in the box, so entries from
                // different documents never mix.
                tbResult.Text = "";
                // Marks pnDoc21 as the document on display, which makes its later events skip the
                // rebuild and only append.
                bClearResult = 20;

                // On the first event for this document the list is still empty, so the box stays
                // blank apart from the entry appended further down.
                if (Measured_output21.Count > 0)
                {
                    // Replays the stored measurements in the order they were added. Each stored
                    // array already holds localized keywords and a tool label, because the
                    // replacements and type lookup run before an array is saved.
                    for (int i = 0; i < Measured_output21.Count; i++)
                    {
                        // The heading is the stripped index followed by the tool label and a
                        // colon. For example, an entry saved with index 3 and label L prints as
                        // 3L: here, while the live append further down writes the same heading
                        // without the colon.
                        tbResult.AppendText(Measured_output21[i][3] + Measured_output21[i][2] + ":");
                        tbResult.AppendText("\r\n");
                        // Array positions from 4 on are the value lines, one per line in the box.
                        // Positions 0 and 1 stay in the stored array but this code never prints
                        // them.
                        for (int j = 4; j < Measured_output21[i].Length; j++)
                        {
                            tbResult.AppendText(Measured_output21[i][j]);
                            tbResult.AppendText("\r\n");
                        }
                        // A blank line separates one replayed measurement from the next, matching
                        // the separator the live append writes.
                        tbResult.AppendText("\r\n");
                    }
                }
            }


            // This is the raw text from the drawing control. Its lowercase keywords are swapped
            // for labels from the CalcEntity section of the language ini before the text is split.
            par = e.sContent;
            // String.Replace here is ordinal and case-sensitive, and it matches anywhere, even
            // inside longer words. Each call also works on the output of the calls before it, so a
            // localized label that contains a later key, such as width, is rewritten again by that
            // key's replacement.
            par = par.Replace("length", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            par = par.Replace("perimeter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Perimeter"));
            // The capital C in calcCircumference keeps the plain circumference key on the next
            // line from matching inside it. Because the comparison is ordinal, the two keys stay
            // apart whichever order they run in.
            par = par.Replace("calcCircumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_calcCircumference"));
            par = par.Replace("circumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_circumference"));
            par = par.Replace("radius", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Radius"));
            par = par.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            par = par.Replace("width", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Width"));
            par = par.Replace("height", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Height"));
            // l_diameter and s_diameter differ in their first letter, so each one maps only to its
            // own long-diameter or short-diameter label.
            par = par.Replace("l_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_LongDiameter"));
            par = par.Replace("s_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_ShortDiameter"));
            // This second angle pass only finds angle text that is still present after the earlier
            // passes, for example text that a localized width, height or diameter label brought
            // in.
            par = par.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            // The size key maps to the area label, and the distance key on the next line reuses
            // the length label, so both length and distance results read the same in the box.
            par = par.Replace("size", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Area"));
            par = par.Replace("distance", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            // Splits on CRLF and drops empty entries, so blank lines take no slots. Position 2 is
            // therefore the third non-empty line and position 3 the fourth.
            pars = par.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            // Position 2 carries the measurement kind as type=NN, and each listed code is replaced
            // by the tooltip text of a measure button. A code with no case, such as 60 or 84,
            // matches nothing and keeps its raw type=NN text as its label.
            switch (pars[2])
            {
                // Example: content whose third non-empty line is exactly type=48 gets the
                // ToolTipText_bt1 text from the measure section as its label. A line with trailing
                // spaces would not match and would stay raw.
                case "type=48":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt1");
                    }
                    break;

                case "type=49":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt5");
                    }
                    break;

                case "type=50":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt12");
                    }
                    break;

                case "type=51":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt13");
                    }
                    break;

                case "type=52":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt7");
                    }
                    break;

                case "type=53":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt6");
                    }
                    break;

                case "type=54":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt4");
                    }
                    break;

                case "type=55":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt0");
                    }
                    break;

                case "type=56":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt10");
                    }
                    break;

                case "type=57":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    }
                    break;

                case "type=58":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt16");
                    }
                    break;

                case "type=59":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt2");
                    }
                    break;

                // The codes jump from 59 to 83 here, and 84 has no case, so it is shown unchanged.
                case "type=83":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt8");
                    }
                    break;

                case "type=85":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt15");
                    }
                    break;

                case "type=86":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt14");
                    }
                    break;

                case "type=87":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt19");
                    }
                    break;

                case "type=88":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt18");
                    }
                    break;

                case "type=89":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt17");
                    }
                    break;

                case "type=90":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt3");
                    }
                    break;

                // type=91 reads the same ToolTipText_bt9 key as type=57, so these two kinds appear
                // under one label in the box.
                case "type=91":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    }
                    break;
            }
            // Strips the index= prefix so the heading starts with the bare index; for example,
            // index=7 becomes 7. Replace removes the text anywhere in that line, not only at its
            // start.
            pars[3] = pars[3].Replace("index=", "");
            // The array is saved only after the replay above so that it is printed once. Adding it
            // first would make a rebuild print it and then the lines below print it again. Nothing
            // in this handler removes entries, so the list grows with every event.
            Measured_output21.Add(pars);

            // Heading for the new entry, with the index and label and no colon. It lands right
            // after the replay or after the entries already in the box.
            tbResult.AppendText(pars[3] + pars[2]);
            tbResult.AppendText("\r\n");
            // Same value layout as the replay: positions from 4 on, one line each, followed by the
            // blank separator.
            for (int i = 4; i < pars.Length; i++)
            {
                tbResult.AppendText(pars[i]);
                tbResult.AppendText("\r\n");
            }
            tbResult.AppendText("\r\n");
        }
        /// <summary>
        /// Handles pnDoc22 exactly as pnDoc21 is handled, but with slot 21 and Measured_output22.
        /// It needs the same four non-empty lines of content.
        /// </summary>
        private void pnDoc22_OnAddCalcEntity(object sender, AxKoDrawLib._DKoDrawEvents_OnAddCalcEntityEvent e)
        {
            // pnDoc22 takes slot 21, and the literal written to bClearResult in the block below
            // has to stay equal to it.
            int checkdocindex = 21;
            String par;
            String[] pars;

            // Example: if pnDoc21 reported last, bClearResult is 20, which is not 21, so the box
            // is cleared and Measured_output22 is replayed before this entry is added.
            if (bClearResult != checkdocindex)
            {
                tbResult.Text = "";
                // From here on, further pnDoc22 events find 21 and go straight to appending.
                bClearResult = 21;

                if (Measured_output22.Count > 0)
                {
                    for (int i = 0; i < Measured_output22.Count; i++)
                    {
                        // Replayed headings for pnDoc22 use the same index, label and colon form
                        // as the other documents' replays.
                        tbResult.AppendText(Measured_output22[i][3] + Measured_output22[i][2] + ":");
                        tbResult.AppendText("\r\n");
                        for (int j = 4; j < Measured_output22[i].Length; j++)
                        {
                            tbResult.AppendText(Measured_output22[i][j]);
                            tbResult.AppendText("\r\n");
                        }
                        tbResult.AppendText("\r\n");
                    }
                }
            }


            // Keyword localization uses the same keys in the same order as the other handlers, so
            // identical content gets identical labels whichever document reports it.
            par = e.sContent;
            par = par.Replace("length", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            par = par.Replace("perimeter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Perimeter"));
            par = par.Replace("calcCircumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_calcCircumference"));
            par = par.Replace("circumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_circumference"));
            par = par.Replace("radius", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Radius"));
            par = par.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            par = par.Replace("width", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Width"));
            par = par.Replace("height", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Height"));
            par = par.Replace("l_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_LongDiameter"));
            par = par.Replace("s_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_ShortDiameter"));
            par = par.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            par = par.Replace("size", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Area"));
            par = par.Replace("distance", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            // After this split, the indexing below again assumes at least four non-empty lines.
            pars = par.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            // Maps the type code to a button tooltip with the same table as the other documents;
            // any code not listed keeps its raw text.
            switch (pars[2])
            {
                case "type=48":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt1");
                    }
                    break;

                case "type=49":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt5");
                    }
                    break;

                case "type=50":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt12");
                    }
                    break;

                case "type=51":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt13");
                    }
                    break;

                case "type=52":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt7");
                    }
                    break;

                case "type=53":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt6");
                    }
                    break;

                case "type=54":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt4");
                    }
                    break;

                case "type=55":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt0");
                    }
                    break;

                case "type=56":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt10");
                    }
                    break;

                case "type=57":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    }
                    break;

                case "type=58":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt16");
                    }
                    break;

                case "type=59":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt2");
                    }
                    break;

                case "type=83":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt8");
                    }
                    break;

                case "type=85":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt15");
                    }
                    break;

                case "type=86":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt14");
                    }
                    break;

                case "type=87":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt19");
                    }
                    break;

                case "type=88":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt18");
                    }
                    break;

                case "type=89":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt17");
                    }
                    break;

                case "type=90":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt3");
                    }
                    break;

                case "type=91":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    }
                    break;
            }
            // Only the index= text is removed, so whatever follows it in the line becomes the
            // heading prefix.
            pars[3] = pars[3].Replace("index=", "");
            // Stored after any rebuild, so switching back to pnDoc22 later replays this entry
            // exactly once.
            Measured_output22.Add(pars);

            tbResult.AppendText(pars[3] + pars[2]);
            tbResult.AppendText("\r\n");
            for (int i = 4; i < pars.Length; i++)
            {
                tbResult.AppendText(pars[i]);
                tbResult.AppendText("\r\n");
            }
            tbResult.AppendText("\r\n");
        }
        /// <summary>
        /// Handles pnDoc23 with slot 22 and the list Measured_output23, following the same
        /// clear-replay-localize-store-append order as the handlers above.
        /// </summary>
        private void pnDoc23_OnAddCalcEntity(object sender, AxKoDrawLib._DKoDrawEvents_OnAddCalcEntityEvent e)
        {
            // Slot 22; bClearResult keeps this value for as long as pnDoc23's results are on
            // display.
            int checkdocindex = 22;
            String par;
            String[] pars;

            // If pnDoc23 reports twice in a row, the second event finds bClearResult already at
            // 22, skips the clear and only appends its entry.
            if (bClearResult != checkdocindex)
            {
                tbResult.Text = "";
                bClearResult = 22;

                if (Measured_output23.Count > 0)
                {
                    for (int i = 0; i < Measured_output23.Count; i++)
                    {
                        // Rebuilds each stored pnDoc23 entry from its saved index and label. The
                        // values after position 3 follow in the inner loop.
                        tbResult.AppendText(Measured_output23[i][3] + Measured_output23[i][2] + ":");
                        tbResult.AppendText("\r\n");
                        for (int j = 4; j < Measured_output23[i].Length; j++)
                        {
                            tbResult.AppendText(Measured_output23[i][j]);
                            tbResult.AppendText("\r\n");
                        }
                        tbResult.AppendText("\r\n");
                    }
                }
            }


            // Any failure in the lines below, such as too few lines, happens after the box has
            // already been rebuilt, and nothing is added to Measured_output23 in that case.
            par = e.sContent;
            par = par.Replace("length", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            par = par.Replace("perimeter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Perimeter"));
            par = par.Replace("calcCircumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_calcCircumference"));
            par = par.Replace("circumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_circumference"));
            par = par.Replace("radius", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Radius"));
            par = par.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            par = par.Replace("width", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Width"));
            par = par.Replace("height", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Height"));
            par = par.Replace("l_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_LongDiameter"));
            par = par.Replace("s_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_ShortDiameter"));
            par = par.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            par = par.Replace("size", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Area"));
            par = par.Replace("distance", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            // Empty entries are dropped, so the position of each field depends only on non-empty
            // lines.
            pars = par.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            // Unmatched codes fall through the switch without change.
            switch (pars[2])
            {
                case "type=48":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt1");
                    }
                    break;

                case "type=49":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt5");
                    }
                    break;

                case "type=50":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt12");
                    }
                    break;

                case "type=51":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt13");
                    }
                    break;

                case "type=52":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt7");
                    }
                    break;

                case "type=53":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt6");
                    }
                    break;

                case "type=54":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt4");
                    }
                    break;

                case "type=55":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt0");
                    }
                    break;

                case "type=56":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt10");
                    }
                    break;

                case "type=57":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    }
                    break;

                case "type=58":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt16");
                    }
                    break;

                case "type=59":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt2");
                    }
                    break;

                case "type=83":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt8");
                    }
                    break;

                case "type=85":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt15");
                    }
                    break;

                case "type=86":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt14");
                    }
                    break;

                case "type=87":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt19");
                    }
                    break;

                case "type=88":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt18");
                    }
                    break;

                case "type=89":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt17");
                    }
                    break;

                case "type=90":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt3");
                    }
                    break;

                case "type=91":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    }
                    break;
            }
            // Removes the prefix before saving, so the stored array and the printed heading agree.
            pars[3] = pars[3].Replace("index=", "");
            // Adds to pnDoc23's own list, which the other handlers never read.
            Measured_output23.Add(pars);

            // Live heading for pnDoc23's new entry; the values follow on separate lines.
            tbResult.AppendText(pars[3] + pars[2]);
            tbResult.AppendText("\r\n");
            for (int i = 4; i < pars.Length; i++)
            {
                tbResult.AppendText(pars[i]);
                tbResult.AppendText("\r\n");
            }
            tbResult.AppendText("\r\n");
        }
        /// <summary>
        /// Handles pnDoc24 with slot 23 and Measured_output24; the logic matches the pnDoc21
        /// handler line for line.
        /// </summary>
        private void pnDoc24_OnAddCalcEntity(object sender, AxKoDrawLib._DKoDrawEvents_OnAddCalcEntityEvent e)
        {
            // Slot 23 for pnDoc24; it is compared with and then written into the shared
            // bClearResult.
            int checkdocindex = 23;
            String par;
            String[] pars;

            // Example: coming from pnDoc26, whose slot is 25, the value 25 differs from 23, so the
            // box switches to pnDoc24's saved results before the new one is shown.
            if (bClearResult != checkdocindex)
            {
                tbResult.Text = "";
                bClearResult = 23;

                if (Measured_output24.Count > 0)
                {
                    for (int i = 0; i < Measured_output24.Count; i++)
                    {
                        // Each replayed heading joins the saved index and tool label, followed by
                        // a colon.
                        tbResult.AppendText(Measured_output24[i][3] + Measured_output24[i][2] + ":");
                        tbResult.AppendText("\r\n");
                        for (int j = 4; j < Measured_output24[i].Length; j++)
                        {
                            tbResult.AppendText(Measured_output24[i][j]);
                            tbResult.AppendText("\r\n");
                        }
                        tbResult.AppendText("\r\n");
                    }
                }
            }


            // The same keyword substitutions as the other documents are applied to pnDoc24's raw
            // content before splitting.
            par = e.sContent;
            par = par.Replace("length", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            par = par.Replace("perimeter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Perimeter"));
            par = par.Replace("calcCircumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_calcCircumference"));
            par = par.Replace("circumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_circumference"));
            par = par.Replace("radius", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Radius"));
            par = par.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            par = par.Replace("width", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Width"));
            par = par.Replace("height", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Height"));
            par = par.Replace("l_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_LongDiameter"));
            par = par.Replace("s_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_ShortDiameter"));
            par = par.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            par = par.Replace("size", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Area"));
            par = par.Replace("distance", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            // The fields land in the same positions as for the other documents: type at 2, index
            // at 3, values from 4.
            pars = par.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            // Uses the same type-to-tooltip table; 57 and 91 share one label here as well.
            switch (pars[2])
            {
                case "type=48":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt1");
                    }
                    break;

                case "type=49":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt5");
                    }
                    break;

                case "type=50":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt12");
                    }
                    break;

                case "type=51":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt13");
                    }
                    break;

                case "type=52":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt7");
                    }
                    break;

                case "type=53":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt6");
                    }
                    break;

                case "type=54":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt4");
                    }
                    break;

                case "type=55":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt0");
                    }
                    break;

                case "type=56":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt10");
                    }
                    break;

                case "type=57":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    }
                    break;

                case "type=58":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt16");
                    }
                    break;

                case "type=59":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt2");
                    }
                    break;

                case "type=83":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt8");
                    }
                    break;

                case "type=85":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt15");
                    }
                    break;

                case "type=86":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt14");
                    }
                    break;

                case "type=87":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt19");
                    }
                    break;

                case "type=88":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt18");
                    }
                    break;

                case "type=89":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt17");
                    }
                    break;

                case "type=90":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt3");
                    }
                    break;

                case "type=91":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    }
                    break;
            }
            // Removes the index= text so the heading begins with the bare index.
            pars[3] = pars[3].Replace("index=", "");
            // Saved after the rebuild so Measured_output24 replays it once when pnDoc24 is shown
            // again.
            Measured_output24.Add(pars);

            // Prints the new entry below whatever pnDoc24 results are already in the box.
            tbResult.AppendText(pars[3] + pars[2]);
            tbResult.AppendText("\r\n");
            for (int i = 4; i < pars.Length; i++)
            {
                tbResult.AppendText(pars[i]);
                tbResult.AppendText("\r\n");
            }
            tbResult.AppendText("\r\n");
        }
        /// <summary>
        /// Handles pnDoc25 with slot 24 and Measured_output25, in the same order of steps as the
        /// other document handlers.
        /// </summary>
        private void pnDoc25_OnAddCalcEntity(object sender, AxKoDrawLib._DKoDrawEvents_OnAddCalcEntityEvent e)
        {
            // Slot 24 for pnDoc25; the literal written to bClearResult below must match it.
            int checkdocindex = 24;
            String par;
            String[] pars;

            // A mismatch means another document's results are showing, so the box is rebuilt from
            // Measured_output25.
            if (bClearResult != checkdocindex)
            {
                tbResult.Text = "";
                bClearResult = 24;

                if (Measured_output25.Count > 0)
                {
                    for (int i = 0; i < Measured_output25.Count; i++)
                    {
                        // Replays each saved pnDoc25 entry as its index, label and a colon,
                        // followed by its value lines.
                        tbResult.AppendText(Measured_output25[i][3] + Measured_output25[i][2] + ":");
                        tbResult.AppendText("\r\n");
                        for (int j = 4; j < Measured_output25[i].Length; j++)
                        {
                            tbResult.AppendText(Measured_output25[i][j]);
                            tbResult.AppendText("\r\n");
                        }
                        tbResult.AppendText("\r\n");
                    }
                }
            }


            // Raw pnDoc25 content, localized by the same chain of ordinal replacements as
            // elsewhere.
            par = e.sContent;
            par = par.Replace("length", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            par = par.Replace("perimeter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Perimeter"));
            par = par.Replace("calcCircumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_calcCircumference"));
            par = par.Replace("circumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_circumference"));
            par = par.Replace("radius", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Radius"));
            par = par.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            par = par.Replace("width", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Width"));
            par = par.Replace("height", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Height"));
            par = par.Replace("l_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_LongDiameter"));
            par = par.Replace("s_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_ShortDiameter"));
            par = par.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            par = par.Replace("size", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Area"));
            par = par.Replace("distance", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            // Content with fewer than four non-empty lines fails at the indexing just below.
            pars = par.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            // Same code table; an unlisted kind keeps its type=NN text as the label.
            switch (pars[2])
            {
                case "type=48":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt1");
                    }
                    break;

                case "type=49":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt5");
                    }
                    break;

                case "type=50":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt12");
                    }
                    break;

                case "type=51":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt13");
                    }
                    break;

                case "type=52":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt7");
                    }
                    break;

                case "type=53":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt6");
                    }
                    break;

                case "type=54":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt4");
                    }
                    break;

                case "type=55":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt0");
                    }
                    break;

                case "type=56":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt10");
                    }
                    break;

                case "type=57":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    }
                    break;

                case "type=58":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt16");
                    }
                    break;

                case "type=59":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt2");
                    }
                    break;

                case "type=83":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt8");
                    }
                    break;

                case "type=85":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt15");
                    }
                    break;

                case "type=86":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt14");
                    }
                    break;

                case "type=87":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt19");
                    }
                    break;

                case "type=88":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt18");
                    }
                    break;

                case "type=89":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt17");
                    }
                    break;

                case "type=90":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt3");
                    }
                    break;

                case "type=91":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    }
                    break;
            }
            // Removes the index prefix from the fourth non-empty line before saving.
            pars[3] = pars[3].Replace("index=", "");
            // Appended after the rebuild so the new entry shows once now and once on each later
            // replay.
            Measured_output25.Add(pars);

            // Heading without a colon, then values from position 4 and a blank separator.
            tbResult.AppendText(pars[3] + pars[2]);
            tbResult.AppendText("\r\n");
            for (int i = 4; i < pars.Length; i++)
            {
                tbResult.AppendText(pars[i]);
                tbResult.AppendText("\r\n");
            }
            tbResult.AppendText("\r\n");
        }
        /// <summary>
        /// Handles pnDoc26 with slot 25 and Measured_output26, the highest slot handled here.
        /// </summary>
        private void pnDoc26_OnAddCalcEntity(object sender, AxKoDrawLib._DKoDrawEvents_OnAddCalcEntityEvent e)
        {
            // Slot 25 for pnDoc26; bClearResult holds it while pnDoc26's results are shown.
            int checkdocindex = 25;
            String par;
            String[] pars;

            // Example: if pnDoc21 (slot 20) reported last, 20 != 25, so the box is rebuilt from
            // Measured_output26 before the new entry is added.
            if (bClearResult != checkdocindex)
            {
                tbResult.Text = "";
                bClearResult = 25;

                if (Measured_output26.Count > 0)
                {
                    for (int i = 0; i < Measured_output26.Count; i++)
                    {
                        // Each stored pnDoc26 entry is replayed with a colon after its heading.
                        tbResult.AppendText(Measured_output26[i][3] + Measured_output26[i][2] + ":");
                        tbResult.AppendText("\r\n");
                        for (int j = 4; j < Measured_output26[i].Length; j++)
                        {
                            tbResult.AppendText(Measured_output26[i][j]);
                            tbResult.AppendText("\r\n");
                        }
                        tbResult.AppendText("\r\n");
                    }
                }
            }


            // pnDoc26's raw content goes through the same keyword substitutions before splitting.
            par = e.sContent;
            par = par.Replace("length", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            par = par.Replace("perimeter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Perimeter"));
            par = par.Replace("calcCircumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_calcCircumference"));
            par = par.Replace("circumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_circumference"));
            par = par.Replace("radius", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Radius"));
            par = par.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            par = par.Replace("width", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Width"));
            par = par.Replace("height", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Height"));
            par = par.Replace("l_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_LongDiameter"));
            par = par.Replace("s_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_ShortDiameter"));
            par = par.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            par = par.Replace("size", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Area"));
            par = par.Replace("distance", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            // The empty-entry removal keeps the type line at position 2 and the index line at
            // position 3.
            pars = par.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            // Uses the shared code-to-tooltip table; an unknown code stays raw.
            switch (pars[2])
            {
                case "type=48":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt1");
                    }
                    break;

                case "type=49":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt5");
                    }
                    break;

                case "type=50":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt12");
                    }
                    break;

                case "type=51":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt13");
                    }
                    break;

                case "type=52":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt7");
                    }
                    break;

                case "type=53":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt6");
                    }
                    break;

                case "type=54":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt4");
                    }
                    break;

                case "type=55":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt0");
                    }
                    break;

                case "type=56":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt10");
                    }
                    break;

                case "type=57":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    }
                    break;

                case "type=58":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt16");
                    }
                    break;

                case "type=59":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt2");
                    }
                    break;

                case "type=83":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt8");
                    }
                    break;

                case "type=85":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt15");
                    }
                    break;

                case "type=86":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt14");
                    }
                    break;

                case "type=87":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt19");
                    }
                    break;

                case "type=88":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt18");
                    }
                    break;

                case "type=89":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt17");
                    }
                    break;

                case "type=90":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt3");
                    }
                    break;

                case "type=91":
                    {
                        pars[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    }
                    break;
            }
            // Strips the index prefix, as every other handler does before saving.
            pars[3] = pars[3].Replace("index=", "");
            // Saved after the rebuild, so pnDoc26's replay later includes this entry exactly once.
            Measured_output26.Add(pars);

            // Writes the new entry's heading, its value lines and a trailing blank line below the
            // existing pnDoc26 results.
            tbResult.AppendText(pars[3] + pars[2]);
            tbResult.AppendText("\r\n");
            for (int i = 4; i < pars.Length; i++)
            {
                tbResult.AppendText(pars[i]);
                tbResult.AppendText("\r\n");
            }
            tbResult.AppendText("\r\n");
        }
    }
}
