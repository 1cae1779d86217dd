/*
 * Handles the calculation-entity events raised by the drawing controls of pages 15 to 20 and turns
 * each event's text into a localized measurement record. Each handler first checks the shared
 * bClearResult field, which holds the zero-based index of the page whose records tbResult is
 * showing. When the event comes from a different page, the handler clears the box and replays that
 * page's stored records. It then translates keywords in the event text with oLang, splits the text
 * into lines, swaps the type line for a localized tool name and strips the index prefix. Finally
 * it stores the array in the page's own list and appends it to tbResult, so the six handlers
 * differ only in the page number and list they use.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Imaging;
using Newtonsoft.Json;

using OpenCvSharp;
using OpenCvSharp.Extensions;
using ThoughtWorks.QRCode.Codec;
using NPOI.SS.UserModel;
using NPOI.HSSF.UserModel;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        /// <summary>
        /// Runs when the page-15 control raises OnAddCalcEntity. The code expects e.sContent to
        /// hold CRLF-separated lines in which the third line (zero-based index 2) is a type code
        /// such as "type=48" and the fourth (index 3) reads "index=" followed by a value.
        /// </summary>
        private void pnDoc15_OnAddCalcEntity(object sender, AxKoDrawLib._DKoDrawEvents_OnAddCalcEntityEvent e)
        {
            // Zero-based page index: page 15 is kept as 14, and that is the value compared with
            // and written to bClearResult.
            int pagenum = 15 - 1;
            // bClearResult is shared by every page handler. A mismatch means tbResult still shows
            // another page's records, or none yet, so it must be rebuilt before this entity is
            // appended.
            if (bClearResult != pagenum)
            {
                // Clearing before the replay keeps the records of two pages from mixing in one
                // box.
                tbResult.Text = "";
                // This is set before the replay, so later events from this same page skip the
                // rebuild and only append.
                bClearResult = 15 - 1;
                // An empty list leaves tbResult blank, and only the new entity is written below.
                if (Measured_output15.Count > 0)
                {
                    // Replays in insertion order. Each stored array already holds translated text,
                    // because arrays reach the list only after localization, so no lookup is
                    // repeated here.
                    for (int i = 0; i < Measured_output15.Count; i++)
                    {
                        // A replayed header is the index followed by the tool name and a colon.
                        // The header of the fresh entry written at the end of the method has no
                        // colon.
                        tbResult.AppendText(Measured_output15[i][3] + Measured_output15[i][2] + ":");
                        tbResult.AppendText("\r\n");
                        // Index 4 onward holds the value lines. Indices 0 and 1 are never
                        // displayed.
                        for (int j = 4; j < Measured_output15[i].Length; j++)
                        {
                            tbResult.AppendText(Measured_output15[i][j]);
                            tbResult.AppendText("\r\n");
                        }
                        // An empty line separates one record from the next.
                        tbResult.AppendText("\r\n");
                    }
                }
            }


            // Translation runs on the whole raw text before splitting, so every line, including
            // the type and index lines, passes through these replacements.
            var lst_Data = e.sContent;

            // String.Replace is ordinal and case-sensitive, and each call works on the output of
            // the previous one. For example, "length=12.3" becomes the Text_Calc_Length entry
            // followed by "=12.3".
            lst_Data = lst_Data.Replace("length", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            lst_Data = lst_Data.Replace("perimeter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Perimeter"));
            // Because matching is case-sensitive, the lowercase "circumference" on the next line
            // is not a substring of "calcCircumference", so the two keys map to separate entries.
            lst_Data = lst_Data.Replace("calcCircumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_calcCircumference"));
            lst_Data = lst_Data.Replace("circumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_circumference"));
            lst_Data = lst_Data.Replace("radius", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Radius"));
            lst_Data = lst_Data.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            lst_Data = lst_Data.Replace("width", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Width"));
            lst_Data = lst_Data.Replace("height", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Height"));
            lst_Data = lst_Data.Replace("l_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_LongDiameter"));
            lst_Data = lst_Data.Replace("s_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_ShortDiameter"));
            lst_Data = lst_Data.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            lst_Data = lst_Data.Replace("size", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Area"));
            // "distance" uses the Text_Calc_Length entry, so distance and length values appear
            // under the same label.
            lst_Data = lst_Data.Replace("distance", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));

            // RemoveEmptyEntries drops blank lines, including one left by a trailing CRLF, so the
            // positions used below count only non-empty lines. Content with fewer than four such
            // lines makes the indexing below throw IndexOutOfRangeException before anything is
            // stored.
            string[] tokens_array = lst_Data.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            ///메뉴 Text 변경
            switch (tokens_array[2])
            {
                // Each listed type code is replaced by the tooltip text of a measure button, read
                // from the "measure" section of the language file.
                case "type=48":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt1");
                    break;
                case "type=49":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt5");
                    break;
                case "type=50":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt12");
                    break;
                case "type=51":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt13");
                    break;
                case "type=52":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt7");
                    break;
                case "type=53":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt6");
                    break;
                case "type=54":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt4");
                    break;
                case "type=55":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt0");
                    break;
                case "type=56":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt10");
                    break;
                case "type=57":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    break;
                case "type=58":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt16");
                    break;
                case "type=59":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt2");
                    break;
                case "type=83":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt8");
                    break;
                case "type=85":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt15");
                    break;
                case "type=86":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt14");
                    break;
                case "type=87":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt19");
                    break;
                case "type=88":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt18");
                    break;
                case "type=89":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt17");
                    break;
                case "type=90":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt3");
                    break;
                case "type=91":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    break;
                // An unlisted code keeps its raw "type=NN" text, which then appears in the header
                // unchanged.
                default:
                    break;
            }

            // Keeps only the index value: "index=3" becomes "3", so the header reads "3"
            // immediately followed by the tool name, with no separator.
            tokens_array[3] = tokens_array[3].Replace("index=", "");

            // The array itself is stored, not a copy. It is what the replay block prints when page
            // 15 becomes the source of events again after another page has written to tbResult.
            Measured_output15.Add(tokens_array);


            // Appends to whatever tbResult holds, which at this point is either this page's
            // replayed records or entries appended by earlier page-15 events.
            tbResult.AppendText(tokens_array[3] + tokens_array[2]);
            tbResult.AppendText("\r\n");
            // Writes the value lines one per line from index 4, in the same layout the replay
            // uses.
            for (int i = 4; i < tokens_array.Length; i++)
            {
                tbResult.AppendText(tokens_array[i]);
                tbResult.AppendText("\r\n");
            }
            tbResult.AppendText("\r\n");
        }

        /// <summary>
        /// Page-16 counterpart of the handler above, using the same token layout but working on
        /// Measured_output16 and page index 15.
        /// </summary>
        private void pnDoc16_OnAddCalcEntity(object sender, AxKoDrawLib._DKoDrawEvents_OnAddCalcEntityEvent e)
        {
            // Page 16 is stored as 15. This must differ from every other handler's value, or
            // switching between the two pages would skip the rebuild.
            int pagenum = 16 - 1;
            // Equal to 15 only when the last record written to tbResult came from this page, so
            // appending stays consistent with the box content.
            if (bClearResult != pagenum)
            {
                tbResult.Text = "";
                bClearResult = 16 - 1;
                // With no earlier records for page 16, the box stays empty after clearing.
                if (Measured_output16.Count > 0)
                {
                    for (int i = 0; i < Measured_output16.Count; i++)
                    {
                        // For a stored array { "a", "b", "Line", "3", "L=5.0" }, this writes
                        // "3Line:" followed by a line break.
                        tbResult.AppendText(Measured_output16[i][3] + Measured_output16[i][2] + ":");
                        tbResult.AppendText("\r\n");
                        // Starting at 4 skips the two leading lines, the tool name and the index,
                        // which are already in the header.
                        for (int j = 4; j < Measured_output16[i].Length; j++)
                        {
                            tbResult.AppendText(Measured_output16[i][j]);
                            tbResult.AppendText("\r\n");
                        }
                        tbResult.AppendText("\r\n");
                    }
                }
            }


            // Worked trace, with a and b standing for the first two lines:
            // "a\r\nb\r\ntype=48\r\nindex=3\r\nwidth=5.0\r\n" becomes, after the replacements and
            // the split, five tokens with "width" replaced by its Text_Calc_Width entry.
            var lst_Data = e.sContent;

            lst_Data = lst_Data.Replace("length", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            lst_Data = lst_Data.Replace("perimeter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Perimeter"));
            lst_Data = lst_Data.Replace("calcCircumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_calcCircumference"));
            lst_Data = lst_Data.Replace("circumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_circumference"));
            lst_Data = lst_Data.Replace("radius", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Radius"));
            // "angle" is replaced here and again further down. After the first pass, the second
            // call finds only what the language text itself contains.
            lst_Data = lst_Data.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            lst_Data = lst_Data.Replace("width", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Width"));
            lst_Data = lst_Data.Replace("height", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Height"));
            // "l_diameter" and "s_diameter" are matched as whole keys, because none of the earlier
            // keys is a substring of either.
            lst_Data = lst_Data.Replace("l_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_LongDiameter"));
            lst_Data = lst_Data.Replace("s_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_ShortDiameter"));
            lst_Data = lst_Data.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            lst_Data = lst_Data.Replace("size", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Area"));
            lst_Data = lst_Data.Replace("distance", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));

            // In the trace, tokens[2] is "type=48" and tokens[3] is "index=3". The trailing CRLF
            // yields no empty sixth token.
            string[] tokens_array = lst_Data.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            ///메뉴 Text 변경
            switch (tokens_array[2])
            {
                // In the trace, "type=48" is replaced by the ToolTipText_bt1 text.
                case "type=48":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt1");
                    break;
                case "type=49":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt5");
                    break;
                case "type=50":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt12");
                    break;
                case "type=51":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt13");
                    break;
                case "type=52":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt7");
                    break;
                case "type=53":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt6");
                    break;
                case "type=54":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt4");
                    break;
                case "type=55":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt0");
                    break;
                case "type=56":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt10");
                    break;
                case "type=57":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    break;
                case "type=58":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt16");
                    break;
                case "type=59":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt2");
                    break;
                case "type=83":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt8");
                    break;
                case "type=85":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt15");
                    break;
                case "type=86":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt14");
                    break;
                case "type=87":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt19");
                    break;
                case "type=88":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt18");
                    break;
                case "type=89":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt17");
                    break;
                case "type=90":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt3");
                    break;
                case "type=91":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    break;
                // Any other code, including one with extra spaces or different casing, falls
                // through unchanged, because switch matching on strings is exact.
                default:
                    break;
            }

            // In the trace, tokens[3] becomes "3".
            tokens_array[3] = tokens_array[3].Replace("index=", "");

            // Added after localization, so a later replay of page 16 shows the same text without
            // reading the language file again.
            Measured_output16.Add(tokens_array);


            // In the trace, this writes "3" followed by the ToolTipText_bt1 text, then the
            // translated width line on the next row, then an empty line.
            tbResult.AppendText(tokens_array[3] + tokens_array[2]);
            tbResult.AppendText("\r\n");
            for (int i = 4; i < tokens_array.Length; i++)
            {
                tbResult.AppendText(tokens_array[i]);
                tbResult.AppendText("\r\n");
            }
            tbResult.AppendText("\r\n");
        }

        /// <summary>
        /// Page-17 handler. It rebuilds tbResult from Measured_output17 when the box shows another
        /// page, then localizes, stores and appends the new entity.
        /// </summary>
        private void pnDoc17_OnAddCalcEntity(object sender, AxKoDrawLib._DKoDrawEvents_OnAddCalcEntityEvent e)
        {
            // Page 17 maps to index 16 in bClearResult.
            int pagenum = 17 - 1;
            if (bClearResult != pagenum)
            {
                // Assigning Text replaces the whole content, and the rest of the method only
                // appends.
                tbResult.Text = "";
                bClearResult = 17 - 1;
                if (Measured_output17.Count > 0)
                {
                    for (int i = 0; i < Measured_output17.Count; i++)
                    {
                        tbResult.AppendText(Measured_output17[i][3] + Measured_output17[i][2] + ":");
                        tbResult.AppendText("\r\n");
                        for (int j = 4; j < Measured_output17[i].Length; j++)
                        {
                            tbResult.AppendText(Measured_output17[i][j]);
                            tbResult.AppendText("\r\n");
                        }
                        tbResult.AppendText("\r\n");
                    }
                }
            }


            // Keyword replacement is plain substring replacement, so a keyword inside a longer
            // word on any line is replaced as well.
            var lst_Data = e.sContent;

            lst_Data = lst_Data.Replace("length", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            lst_Data = lst_Data.Replace("perimeter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Perimeter"));
            lst_Data = lst_Data.Replace("calcCircumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_calcCircumference"));
            lst_Data = lst_Data.Replace("circumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_circumference"));
            lst_Data = lst_Data.Replace("radius", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Radius"));
            lst_Data = lst_Data.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            lst_Data = lst_Data.Replace("width", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Width"));
            lst_Data = lst_Data.Replace("height", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Height"));
            lst_Data = lst_Data.Replace("l_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_LongDiameter"));
            lst_Data = lst_Data.Replace("s_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_ShortDiameter"));
            lst_Data = lst_Data.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            lst_Data = lst_Data.Replace("size", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Area"));
            lst_Data = lst_Data.Replace("distance", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));

            // Splitting happens after translation, so a translated entry that contained CRLF would
            // add extra tokens and shift the positions read below.
            string[] tokens_array = lst_Data.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            ///메뉴 Text 변경
            switch (tokens_array[2])
            {
                case "type=48":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt1");
                    break;
                case "type=49":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt5");
                    break;
                case "type=50":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt12");
                    break;
                case "type=51":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt13");
                    break;
                case "type=52":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt7");
                    break;
                case "type=53":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt6");
                    break;
                case "type=54":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt4");
                    break;
                case "type=55":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt0");
                    break;
                case "type=56":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt10");
                    break;
                case "type=57":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    break;
                case "type=58":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt16");
                    break;
                case "type=59":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt2");
                    break;
                case "type=83":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt8");
                    break;
                case "type=85":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt15");
                    break;
                case "type=86":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt14");
                    break;
                case "type=87":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt19");
                    break;
                case "type=88":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt18");
                    break;
                case "type=89":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt17");
                    break;
                case "type=90":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt3");
                    break;
                case "type=91":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    break;
                default:
                    break;
            }

            // Replace removes every "index=" occurrence in the line, not only a leading one, and
            // leaves the line as is when the prefix is absent.
            tokens_array[3] = tokens_array[3].Replace("index=", "");

            // The list grows by one entry per event and is only read in this file, in the replay
            // block.
            Measured_output17.Add(tokens_array);


            // This handler appends directly when bClearResult already equals 16, that is, after
            // any earlier page-17 event that followed a different page's output.
            tbResult.AppendText(tokens_array[3] + tokens_array[2]);
            tbResult.AppendText("\r\n");
            for (int i = 4; i < tokens_array.Length; i++)
            {
                tbResult.AppendText(tokens_array[i]);
                tbResult.AppendText("\r\n");
            }
            tbResult.AppendText("\r\n");
        }

        /// <summary>
        /// Page-18 handler, with the same flow on Measured_output18 and page index 17.
        /// </summary>
        private void pnDoc18_OnAddCalcEntity(object sender, AxKoDrawLib._DKoDrawEvents_OnAddCalcEntityEvent e)
        {
            int pagenum = 18 - 1;
            // If the previous event came from page 17 or 19, for instance, bClearResult holds 16
            // or 18 and the page-18 records are rebuilt first.
            if (bClearResult != pagenum)
            {
                tbResult.Text = "";
                bClearResult = 18 - 1;
                if (Measured_output18.Count > 0)
                {
                    // Uses Count as the bound, so entries added during this call are not replayed
                    // here. The new entry is written separately below.
                    for (int i = 0; i < Measured_output18.Count; i++)
                    {
                        tbResult.AppendText(Measured_output18[i][3] + Measured_output18[i][2] + ":");
                        tbResult.AppendText("\r\n");
                        for (int j = 4; j < Measured_output18[i].Length; j++)
                        {
                            tbResult.AppendText(Measured_output18[i][j]);
                            tbResult.AppendText("\r\n");
                        }
                        tbResult.AppendText("\r\n");
                    }
                }
            }


            // Event text and translated labels are concatenated as is, so the result depends on
            // the strings the language file returns for each key.
            var lst_Data = e.sContent;

            lst_Data = lst_Data.Replace("length", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            lst_Data = lst_Data.Replace("perimeter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Perimeter"));
            lst_Data = lst_Data.Replace("calcCircumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_calcCircumference"));
            lst_Data = lst_Data.Replace("circumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_circumference"));
            lst_Data = lst_Data.Replace("radius", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Radius"));
            lst_Data = lst_Data.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            lst_Data = lst_Data.Replace("width", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Width"));
            lst_Data = lst_Data.Replace("height", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Height"));
            lst_Data = lst_Data.Replace("l_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_LongDiameter"));
            lst_Data = lst_Data.Replace("s_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_ShortDiameter"));
            lst_Data = lst_Data.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            lst_Data = lst_Data.Replace("size", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Area"));
            lst_Data = lst_Data.Replace("distance", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));

            // The token array becomes the stored record, and its length varies with the number of
            // value lines the event carried.
            string[] tokens_array = lst_Data.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            ///메뉴 Text 변경
            switch (tokens_array[2])
            {
                case "type=48":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt1");
                    break;
                case "type=49":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt5");
                    break;
                case "type=50":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt12");
                    break;
                case "type=51":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt13");
                    break;
                case "type=52":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt7");
                    break;
                case "type=53":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt6");
                    break;
                case "type=54":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt4");
                    break;
                case "type=55":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt0");
                    break;
                case "type=56":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt10");
                    break;
                case "type=57":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    break;
                case "type=58":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt16");
                    break;
                case "type=59":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt2");
                    break;
                case "type=83":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt8");
                    break;
                case "type=85":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt15");
                    break;
                case "type=86":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt14");
                    break;
                case "type=87":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt19");
                    break;
                case "type=88":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt18");
                    break;
                case "type=89":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt17");
                    break;
                case "type=90":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt3");
                    break;
                case "type=91":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    break;
                default:
                    break;
            }

            // Strips the prefix so that the stored record and the displayed header both show only
            // the index value.
            tokens_array[3] = tokens_array[3].Replace("index=", "");

            // Once stored, this array is printed by the replay whenever page 18 regains the box.
            Measured_output18.Add(tokens_array);


            // Header and values are written in this order, the header first, then one value per
            // line, then an empty line.
            tbResult.AppendText(tokens_array[3] + tokens_array[2]);
            tbResult.AppendText("\r\n");
            for (int i = 4; i < tokens_array.Length; i++)
            {
                tbResult.AppendText(tokens_array[i]);
                tbResult.AppendText("\r\n");
            }
            tbResult.AppendText("\r\n");
        }

        /// <summary>
        /// Page-19 handler, using Measured_output19 and page index 18.
        /// </summary>
        private void pnDoc19_OnAddCalcEntity(object sender, AxKoDrawLib._DKoDrawEvents_OnAddCalcEntityEvent e)
        {
            int pagenum = 19 - 1;
            // A fresh form state, where bClearResult matches no page, also triggers the rebuild on
            // the first event.
            if (bClearResult != pagenum)
            {
                tbResult.Text = "";
                bClearResult = 19 - 1;
                if (Measured_output19.Count > 0)
                {
                    for (int i = 0; i < Measured_output19.Count; i++)
                    {
                        // Replayed header: the stripped index, the localized tool name and a
                        // colon.
                        tbResult.AppendText(Measured_output19[i][3] + Measured_output19[i][2] + ":");
                        tbResult.AppendText("\r\n");
                        for (int j = 4; j < Measured_output19[i].Length; j++)
                        {
                            tbResult.AppendText(Measured_output19[i][j]);
                            tbResult.AppendText("\r\n");
                        }
                        tbResult.AppendText("\r\n");
                    }
                }
            }


            // The raw content is not kept. Only the translated and split tokens are stored.
            var lst_Data = e.sContent;

            lst_Data = lst_Data.Replace("length", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            lst_Data = lst_Data.Replace("perimeter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Perimeter"));
            lst_Data = lst_Data.Replace("calcCircumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_calcCircumference"));
            lst_Data = lst_Data.Replace("circumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_circumference"));
            lst_Data = lst_Data.Replace("radius", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Radius"));
            lst_Data = lst_Data.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            lst_Data = lst_Data.Replace("width", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Width"));
            lst_Data = lst_Data.Replace("height", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Height"));
            lst_Data = lst_Data.Replace("l_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_LongDiameter"));
            lst_Data = lst_Data.Replace("s_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_ShortDiameter"));
            lst_Data = lst_Data.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            lst_Data = lst_Data.Replace("size", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Area"));
            lst_Data = lst_Data.Replace("distance", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));

            // An event whose text has fewer than four non-empty lines throws at the switch below,
            // leaving both the list and tbResult without the new entry.
            string[] tokens_array = lst_Data.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            ///메뉴 Text 변경
            switch (tokens_array[2])
            {
                case "type=48":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt1");
                    break;
                case "type=49":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt5");
                    break;
                case "type=50":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt12");
                    break;
                case "type=51":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt13");
                    break;
                case "type=52":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt7");
                    break;
                case "type=53":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt6");
                    break;
                case "type=54":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt4");
                    break;
                case "type=55":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt0");
                    break;
                case "type=56":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt10");
                    break;
                case "type=57":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    break;
                case "type=58":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt16");
                    break;
                case "type=59":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt2");
                    break;
                case "type=83":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt8");
                    break;
                case "type=85":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt15");
                    break;
                case "type=86":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt14");
                    break;
                case "type=87":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt19");
                    break;
                case "type=88":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt18");
                    break;
                case "type=89":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt17");
                    break;
                case "type=90":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt3");
                    break;
                case "type=91":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    break;
                default:
                    break;
            }

            // Indexing position 3 relies on the same four-line minimum checked implicitly by the
            // switch above.
            tokens_array[3] = tokens_array[3].Replace("index=", "");

            // Stored per page, so page 19's records survive while other pages write to tbResult.
            Measured_output19.Add(tokens_array);


            // Appends without clearing, relying on the rebuild above having run whenever another
            // page last wrote.
            tbResult.AppendText(tokens_array[3] + tokens_array[2]);
            tbResult.AppendText("\r\n");
            for (int i = 4; i < tokens_array.Length; i++)
            {
                tbResult.AppendText(tokens_array[i]);
                tbResult.AppendText("\r\n");
            }
            tbResult.AppendText("\r\n");
        }

        /// <summary>
        /// Page-20 handler, the last of this group. It works on Measured_output20 and page index
        /// 19.
        /// </summary>
        private void pnDoc20_OnAddCalcEntity(object sender, AxKoDrawLib._DKoDrawEvents_OnAddCalcEntityEvent e)
        {
            // Page 20 is index 19 in bClearResult.
            int pagenum = 20 - 1;
            if (bClearResult != pagenum)
            {
                // Clears tbResult only when switching to page 20 from another page, not on
                // consecutive page-20 events.
                tbResult.Text = "";
                bClearResult = 20 - 1;
                if (Measured_output20.Count > 0)
                {
                    for (int i = 0; i < Measured_output20.Count; i++)
                    {
                        // For a stored record whose index token is "7", the header line starts
                        // with "7", then the tool name and a colon.
                        tbResult.AppendText(Measured_output20[i][3] + Measured_output20[i][2] + ":");
                        tbResult.AppendText("\r\n");
                        for (int j = 4; j < Measured_output20[i].Length; j++)
                        {
                            tbResult.AppendText(Measured_output20[i][j]);
                            tbResult.AppendText("\r\n");
                        }
                        tbResult.AppendText("\r\n");
                    }
                }
            }


            // Same translation chain as the other pages, applied to the raw page-20 text before
            // any splitting.
            var lst_Data = e.sContent;

            lst_Data = lst_Data.Replace("length", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            lst_Data = lst_Data.Replace("perimeter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Perimeter"));
            lst_Data = lst_Data.Replace("calcCircumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_calcCircumference"));
            lst_Data = lst_Data.Replace("circumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_circumference"));
            lst_Data = lst_Data.Replace("radius", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Radius"));
            lst_Data = lst_Data.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            lst_Data = lst_Data.Replace("width", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Width"));
            lst_Data = lst_Data.Replace("height", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Height"));
            lst_Data = lst_Data.Replace("l_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_LongDiameter"));
            lst_Data = lst_Data.Replace("s_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_ShortDiameter"));
            lst_Data = lst_Data.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            lst_Data = lst_Data.Replace("size", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Area"));
            lst_Data = lst_Data.Replace("distance", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));

            // Token 2 is the type line and token 3 the index line. All later tokens are value
            // lines shown one per row.
            string[] tokens_array = lst_Data.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            ///메뉴 Text 변경
            switch (tokens_array[2])
            {
                case "type=48":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt1");
                    break;
                case "type=49":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt5");
                    break;
                case "type=50":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt12");
                    break;
                case "type=51":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt13");
                    break;
                case "type=52":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt7");
                    break;
                case "type=53":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt6");
                    break;
                case "type=54":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt4");
                    break;
                case "type=55":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt0");
                    break;
                case "type=56":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt10");
                    break;
                case "type=57":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    break;
                case "type=58":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt16");
                    break;
                case "type=59":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt2");
                    break;
                case "type=83":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt8");
                    break;
                case "type=85":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt15");
                    break;
                case "type=86":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt14");
                    break;
                case "type=87":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt19");
                    break;
                case "type=88":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt18");
                    break;
                case "type=89":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt17");
                    break;
                case "type=90":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt3");
                    break;
                case "type=91":
                    tokens_array[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    break;
                // A code missing from the list keeps its "type=NN" form in both the stored record
                // and the display.
                default:
                    break;
            }

            // After this step the record's header fields are final and are not changed again.
            tokens_array[3] = tokens_array[3].Replace("index=", "");

            // The stored record is printed again by the replay loop whenever page 20 regains
            // tbResult.
            Measured_output20.Add(tokens_array);


            // The new entity is written last, so it always appears after every record of this page
            // already in the box.
            tbResult.AppendText(tokens_array[3] + tokens_array[2]);
            tbResult.AppendText("\r\n");
            for (int i = 4; i < tokens_array.Length; i++)
            {
                tbResult.AppendText(tokens_array[i]);
                tbResult.AppendText("\r\n");
            }
            tbResult.AppendText("\r\n");
        }
    }
}
