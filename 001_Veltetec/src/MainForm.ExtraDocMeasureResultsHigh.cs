/*
 * Displays measurement results from six drawing documents, numbered 27 to 32, in the shared
 * tbResult text box. Each handler keeps its own list of parsed result entries, and the shared
 * field bClearResult records which document's results the box currently shows. When an event
 * arrives from a different document, the box is cleared and that document's stored entries are
 * written back before the new one is added. Each incoming text is translated keyword by keyword
 * through oLang and split into CRLF lines; its type line becomes a localized tool name and its
 * index line loses its prefix, and the array is then stored and printed. The six handlers differ
 * only in their marker value and history list.
 */
using System;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Management;
using System.Net.Mail;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.Http;
using Veltetec;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        #region pnDoc27_OnAddCalcEntity
        /// <summary>
        /// Receives one result from document 27 as CRLF-separated text in e.sContent. The indexing
        /// below assumes that, after splitting, element 2 is "type=&lt;code&gt;", element 3 is
        /// "index=&lt;n&gt;" and elements 4 onward are value lines; elements 0 and 1 are stored but
        /// never displayed. If there are fewer than four non-empty lines, sP[2] or sP[3] throws
        /// IndexOutOfRangeException after any rebuild has already run, and the entry is not stored.
        /// </summary>
        private void pnDoc27_OnAddCalcEntity(object sender, AxKoDrawLib._DKoDrawEvents_OnAddCalcEntityEvent e)
        {
            // 26 is this document's marker in the shared bClearResult field; each handler here
            // uses a different marker, so the box can tell whose results it is holding.
            int cTemp = 26;
            // A different marker means the box holds another document's results, or none yet, so
            // it is rebuilt from this document's history. When the marker already matches, the new
            // entry is simply appended below the entries already shown.
            if (bClearResult != cTemp)
            {
                this.tbResult.Text = "";
                // The marker is set before the replay, so the next event from this document skips
                // the rebuild and only appends.
                bClearResult = 26;
                // With an empty history the box is left blank, and only the new entry below is
                // written.
                if (Measured_output27.Count > 0)
                {
                    // Entries replay in the order they were added, oldest first.
                    for(int iTemp = 0; iTemp < Measured_output27.Count; iTemp++)
                    {
                        // Stored arrays already hold translated text and the stripped index, so
                        // this prints, for example, "3" followed by the tool name and a colon. The
                        // live print further down writes the same pair without the colon.
                        this.tbResult.AppendText(Measured_output27[iTemp][3] + Measured_output27[iTemp][2] + ":");
                        this.tbResult.AppendText("\r\n");
                        // Starts at 4, skipping the two unprinted leading lines and the type and
                        // index pair that the heading above has already shown.
                        for(int iCor = 4; iCor < Measured_output27[iTemp].Length; iCor++)
                        {
                            this.tbResult.AppendText(Measured_output27[iTemp][iCor]);
                            this.tbResult.AppendText("\r\n");
                        }
                        // A blank line separates one entry from the next.
                        this.tbResult.AppendText("\r\n");
                    }
                }
            }

            // Translation runs on the whole text, header lines included, before splitting.
            // String.Replace is case-sensitive and matches substrings anywhere, so a key such as
            // "length" is also replaced inside a longer word. A null sContent would throw
            // NullReferenceException at the first Replace.
            string sT = e.sContent;
            sT = sT.Replace("length", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            sT = sT.Replace("perimeter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Perimeter"));
            // "calcCircumference" must be replaced before "circumference". In the opposite order,
            // the shorter key would match inside the longer one and leave "calc" followed by the
            // circumference text, and the longer key would then never match.
            sT = sT.Replace("calcCircumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_calcCircumference"));
            sT = sT.Replace("circumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_circumference"));

            sT = sT.Replace("radius", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Radius"));
            sT = sT.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));

            sT = sT.Replace("width", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Width"));
            sT = sT.Replace("height", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Height"));
            // None of the earlier keys occurs inside "l_diameter" or "s_diameter", so these two
            // are unaffected by the replacements above them.
            sT = sT.Replace("l_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_LongDiameter"));
            sT = sT.Replace("s_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_ShortDiameter"));

            sT = sT.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            // Values labelled "size" are shown under the Area text.
            sT = sT.Replace("size", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Area"));

            // "distance" reuses the Length text, so length and distance values appear under the
            // same label.
            sT = sT.Replace("distance", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));

            string[] sP;
            // RemoveEmptyEntries drops blank lines, including a trailing one, so indexes count
            // only non-empty lines. For example,
            // "h0\r\nh1\r\ntype=48\r\nindex=3\r\nlength=12.5\r\n" gives five elements, the last
            // being the translated length line.
            sP = sT.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

            // Maps the numeric type code to a localized tool name from the "measure" section. A
            // code without a case, such as 60 or 84, falls through, and the raw "type=NN" text is
            // stored and shown. Codes 57 and 91 both resolve to ToolTipText_bt9.
            switch (sP[2])
            {
                // The key suffixes do not follow the code order: 48 reads bt1, 55 reads bt0 and 59
                // reads bt2. Check each case against its own key rather than inferring the next
                // one.
                case "type=48":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt1");
                    break;
                case "type=49":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt5");
                    break;
                case "type=50":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt12");
                    break;
                case "type=51":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt13");
                    break;
                case "type=52":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt7");
                    break;
                case "type=53":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt6");
                    break;
                case "type=54":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt4");
                    break;
                case "type=55":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt0");
                    break;
                case "type=56":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt10");
                    break;
                case "type=57":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    break;
                case "type=58":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt16");
                    break;
                case "type=59":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt2");
                    break;
                case "type=83":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt8");
                    break;
                case "type=85":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt15");
                    break;
                case "type=86":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt14");
                    break;
                case "type=87":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt19");
                    break;
                case "type=88":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt18");
                    break;
                case "type=89":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt17");
                    break;
                case "type=90":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt3");
                    break;
                case "type=91":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    break;
            }

            // Only the prefix is removed, so "index=3" becomes "3". The stored array keeps this
            // stripped form, and the replay above relies on it when it prints element 3 directly.
            sP[3] = sP[3].Replace("index=", "");
            // The entry is added after the replay, so it is printed once, by the lines below.
            // Adding it before the replay would print it twice after a document switch. Nothing in
            // these handlers removes entries, so the history grows with every event.
            Measured_output27.Add(sP);
            // Index and name are joined with no separator, so "3" and the name give "3"
            // immediately followed by the name.
            this.tbResult.AppendText(sP[3] + sP[2]);
            this.tbResult.AppendText("\r\n");
            // Value lines start at index 4, one per line, as in the replay loop.
            for (int iCor = 4; iCor < sP.Length; iCor++)
            {
                this.tbResult.AppendText(sP[iCor]);
                this.tbResult.AppendText("\r\n");
            }
            this.tbResult.AppendText("\r\n");
        }
        #endregion

        #region pnDoc28_OnAddCalcEntity
        /// <summary>
        /// Handles document 28's results in the same way as pnDoc27_OnAddCalcEntity, but uses
        /// VK_ESCAPE as its bClearResult marker and Measured_output28 as its history.
        /// </summary>
        private void pnDoc28_OnAddCalcEntity(object sender, AxKoDrawLib._DKoDrawEvents_OnAddCalcEntityEvent e)
        {
            // The marker is the class constant VK_ESCAPE rather than a literal. Whatever its
            // value, it must differ from the markers of the other handlers that share
            // bClearResult; otherwise switching between those documents would not trigger a
            // rebuild, and their results would mix in one box.
            int cTemp = VK_ESCAPE;
            if (bClearResult != cTemp)
            {
                this.tbResult.Text = "";
                // Writes back the same constant that the comparison above uses, so the two must
                // stay in step.
                bClearResult = VK_ESCAPE;
                if (Measured_output28.Count > 0)
                {
                    // Replays every stored document 28 entry in the order it was added.
                    for(int iTemp = 0; iTemp < Measured_output28.Count; iTemp++)
                    {
                        // Element 3 already had "index=" stripped when the entry was stored, so
                        // only the bare index number is printed here.
                        this.tbResult.AppendText(Measured_output28[iTemp][3] + Measured_output28[iTemp][2] + ":");
                        this.tbResult.AppendText("\r\n");
                        for(int iCor = 4; iCor < Measured_output28[iTemp].Length; iCor++)
                        {
                            this.tbResult.AppendText(Measured_output28[iTemp][iCor]);
                            this.tbResult.AppendText("\r\n");
                        }
                        this.tbResult.AppendText("\r\n");
                    }
                }
            }

            // The translation keys and their order are the same as in pnDoc27_OnAddCalcEntity, so
            // a change to a key in one handler must be repeated in all six to keep their output
            // consistent.
            string sT = e.sContent;
            sT = sT.Replace("length", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            sT = sT.Replace("perimeter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Perimeter"));
            // Must stay ahead of the "circumference" replacement on the next line, for the
            // substring reason given in the document 27 handler.
            sT = sT.Replace("calcCircumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_calcCircumference"));
            sT = sT.Replace("circumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_circumference"));

            sT = sT.Replace("radius", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Radius"));
            sT = sT.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));

            sT = sT.Replace("width", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Width"));
            sT = sT.Replace("height", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Height"));
            sT = sT.Replace("l_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_LongDiameter"));
            sT = sT.Replace("s_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_ShortDiameter"));

            sT = sT.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            sT = sT.Replace("size", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Area"));

            sT = sT.Replace("distance", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));

            string[] sP;
            // Lines are counted after empty ones are dropped, so the type line is always the third
            // non-empty line.
            sP = sT.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

            // An untranslated code is stored as "type=NN" and later replayed with a colon, for
            // example "3type=84:".
            switch (sP[2])
            {
                case "type=48":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt1");
                    break;
                case "type=49":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt5");
                    break;
                case "type=50":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt12");
                    break;
                case "type=51":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt13");
                    break;
                case "type=52":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt7");
                    break;
                case "type=53":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt6");
                    break;
                case "type=54":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt4");
                    break;
                case "type=55":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt0");
                    break;
                case "type=56":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt10");
                    break;
                case "type=57":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    break;
                case "type=58":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt16");
                    break;
                case "type=59":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt2");
                    break;
                case "type=83":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt8");
                    break;
                case "type=85":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt15");
                    break;
                case "type=86":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt14");
                    break;
                case "type=87":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt19");
                    break;
                case "type=88":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt18");
                    break;
                case "type=89":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt17");
                    break;
                case "type=90":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt3");
                    break;
                case "type=91":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    break;
            }

            // Strips the prefix before the entry is stored, so both the live print and any later
            // replay show the bare index.
            sP[3] = sP[3].Replace("index=", "");
            // The stored array holds text already translated into the language current at this
            // moment. A later language change does not alter entries replayed from this list.
            Measured_output28.Add(sP);
            this.tbResult.AppendText(sP[3] + sP[2]);
            this.tbResult.AppendText("\r\n");
            for (int iCor = 4; iCor < sP.Length; iCor++)
            {
                this.tbResult.AppendText(sP[iCor]);
                this.tbResult.AppendText("\r\n");
            }
            this.tbResult.AppendText("\r\n");
        }
        #endregion

        #region pnDoc29_OnAddCalcEntity
        /// <summary>
        /// Handles document 29's results in the same way as pnDoc27_OnAddCalcEntity, with marker 28
        /// and history Measured_output29.
        /// </summary>
        private void pnDoc29_OnAddCalcEntity(object sender, AxKoDrawLib._DKoDrawEvents_OnAddCalcEntityEvent e)
        {
            // The literal markers in this file are one less than their document numbers: 26 for
            // document 27, 28 for 29, 29 for 30 and 30 for 31.
            int cTemp = 28;
            if (bClearResult != cTemp)
            {
                this.tbResult.Text = "";
                bClearResult = 28;
                // When this document has no stored entries, the clear above leaves the box empty
                // before the new entry is written.
                if (Measured_output29.Count > 0)
                {
                    for(int iTemp = 0; iTemp < Measured_output29.Count; iTemp++)
                    {
                        this.tbResult.AppendText(Measured_output29[iTemp][3] + Measured_output29[iTemp][2] + ":");
                        this.tbResult.AppendText("\r\n");
                        // Loops over the value lines of the stored entry only, from index 4 to the
                        // end of that entry's array.
                        for(int iCor = 4; iCor < Measured_output29[iTemp].Length; iCor++)
                        {
                            this.tbResult.AppendText(Measured_output29[iTemp][iCor]);
                            this.tbResult.AppendText("\r\n");
                        }
                        this.tbResult.AppendText("\r\n");
                    }
                }
            }

            // The raw content is translated before it is split, so keys inside the type and index
            // lines would be replaced too. "type=" and "index=" contain none of the keys, so the
            // switch and the prefix strip below still see their expected text.
            string sT = e.sContent;
            sT = sT.Replace("length", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            sT = sT.Replace("perimeter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Perimeter"));
            sT = sT.Replace("calcCircumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_calcCircumference"));
            sT = sT.Replace("circumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_circumference"));

            sT = sT.Replace("radius", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Radius"));
            sT = sT.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));

            sT = sT.Replace("width", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Width"));
            sT = sT.Replace("height", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Height"));
            sT = sT.Replace("l_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_LongDiameter"));
            sT = sT.Replace("s_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_ShortDiameter"));

            sT = sT.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            sT = sT.Replace("size", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Area"));

            sT = sT.Replace("distance", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));

            string[] sP;
            // An array with exactly four elements is accepted; it is stored and printed as a
            // heading with no value lines under it.
            sP = sT.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

            // Matching is exact and ordinal, so a type line with surrounding spaces or a different
            // case finds no case and is kept as is.
            switch (sP[2])
            {
                case "type=48":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt1");
                    break;
                case "type=49":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt5");
                    break;
                case "type=50":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt12");
                    break;
                case "type=51":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt13");
                    break;
                case "type=52":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt7");
                    break;
                case "type=53":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt6");
                    break;
                case "type=54":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt4");
                    break;
                case "type=55":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt0");
                    break;
                case "type=56":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt10");
                    break;
                case "type=57":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    break;
                case "type=58":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt16");
                    break;
                case "type=59":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt2");
                    break;
                case "type=83":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt8");
                    break;
                case "type=85":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt15");
                    break;
                case "type=86":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt14");
                    break;
                case "type=87":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt19");
                    break;
                case "type=88":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt18");
                    break;
                case "type=89":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt17");
                    break;
                case "type=90":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt3");
                    break;
                case "type=91":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    break;
            }

            // Replace removes every occurrence of "index=" in the line, not only a leading one.
            sP[3] = sP[3].Replace("index=", "");
            // Adding to Measured_output29 makes this entry part of any rebuild triggered when
            // another document's results are shown and this document then reports again.
            Measured_output29.Add(sP);
            // This live line has no trailing colon, while replayed headings end with one.
            this.tbResult.AppendText(sP[3] + sP[2]);
            this.tbResult.AppendText("\r\n");
            for (int iCor = 4; iCor < sP.Length; iCor++)
            {
                this.tbResult.AppendText(sP[iCor]);
                this.tbResult.AppendText("\r\n");
            }
            this.tbResult.AppendText("\r\n");
        }
        #endregion

        #region pnDoc30_OnAddCalcEntity
        /// <summary>
        /// Handles document 30's results in the same way as pnDoc27_OnAddCalcEntity, with marker 29
        /// and history Measured_output30.
        /// </summary>
        private void pnDoc30_OnAddCalcEntity(object sender, AxKoDrawLib._DKoDrawEvents_OnAddCalcEntityEvent e)
        {
            // The rebuild below runs on the first event after another document's handler has set a
            // different marker, and on the first event this handler receives if the shared field
            // starts with a different value.
            int cTemp = 29;
            if (bClearResult != cTemp)
            {
                this.tbResult.Text = "";
                bClearResult = 29;
                // The history list must already exist when this runs, since Count is read without
                // a null check.
                if (Measured_output30.Count > 0)
                {
                    for(int iTemp = 0; iTemp < Measured_output30.Count; iTemp++)
                    {
                        // Each stored array's heading comes from its elements 3 and 2, in that
                        // order, matching how the live print below orders them.
                        this.tbResult.AppendText(Measured_output30[iTemp][3] + Measured_output30[iTemp][2] + ":");
                        this.tbResult.AppendText("\r\n");
                        for(int iCor = 4; iCor < Measured_output30[iTemp].Length; iCor++)
                        {
                            this.tbResult.AppendText(Measured_output30[iTemp][iCor]);
                            this.tbResult.AppendText("\r\n");
                        }
                        this.tbResult.AppendText("\r\n");
                    }
                }
            }

            // The same sequence of keyword translations as in the other handlers; the shared label
            // texts come from the "CalcEntity" section of oLang.
            string sT = e.sContent;
            sT = sT.Replace("length", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            sT = sT.Replace("perimeter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Perimeter"));
            sT = sT.Replace("calcCircumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_calcCircumference"));
            sT = sT.Replace("circumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_circumference"));

            sT = sT.Replace("radius", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Radius"));
            sT = sT.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));

            sT = sT.Replace("width", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Width"));
            sT = sT.Replace("height", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Height"));
            sT = sT.Replace("l_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_LongDiameter"));
            sT = sT.Replace("s_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_ShortDiameter"));

            sT = sT.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            sT = sT.Replace("size", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Area"));

            sT = sT.Replace("distance", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));

            string[] sP;
            // Splitting on the full "\r\n" pair means a line ending in a bare "\n" stays joined to
            // the next line and shifts nothing, but it prints as one element.
            sP = sT.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

            // Unknown codes are not rejected here; they reach the list and the box unchanged.
            switch (sP[2])
            {
                case "type=48":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt1");
                    break;
                case "type=49":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt5");
                    break;
                case "type=50":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt12");
                    break;
                case "type=51":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt13");
                    break;
                case "type=52":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt7");
                    break;
                case "type=53":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt6");
                    break;
                case "type=54":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt4");
                    break;
                case "type=55":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt0");
                    break;
                case "type=56":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt10");
                    break;
                case "type=57":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    break;
                case "type=58":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt16");
                    break;
                case "type=59":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt2");
                    break;
                case "type=83":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt8");
                    break;
                case "type=85":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt15");
                    break;
                case "type=86":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt14");
                    break;
                case "type=87":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt19");
                    break;
                case "type=88":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt18");
                    break;
                case "type=89":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt17");
                    break;
                case "type=90":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt3");
                    break;
                case "type=91":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    break;
            }

            // After this step, element 3 is the bare index that both the live print and later
            // replays put at the front of the heading.
            sP[3] = sP[3].Replace("index=", "");
            // The array object is stored as is, so the printing below and any later replay read
            // the same strings.
            Measured_output30.Add(sP);
            this.tbResult.AppendText(sP[3] + sP[2]);
            this.tbResult.AppendText("\r\n");
            // Prints every value line after the heading, one per line; an array of exactly four
            // elements prints only the heading and the blank separator.
            for (int iCor = 4; iCor < sP.Length; iCor++)
            {
                this.tbResult.AppendText(sP[iCor]);
                this.tbResult.AppendText("\r\n");
            }
            this.tbResult.AppendText("\r\n");
        }
        #endregion

        #region pnDoc31_OnAddCalcEntity
        /// <summary>
        /// Handles document 31's results in the same way as pnDoc27_OnAddCalcEntity, with marker 30
        /// and history Measured_output31.
        /// </summary>
        private void pnDoc31_OnAddCalcEntity(object sender, AxKoDrawLib._DKoDrawEvents_OnAddCalcEntityEvent e)
        {
            // Marker 30 must not be reused by another handler that writes bClearResult, or the two
            // documents would share one box without a rebuild.
            int cTemp = 30;
            if (bClearResult != cTemp)
            {
                this.tbResult.Text = "";
                bClearResult = 30;
                // The rebuild reads only Measured_output31, so the other documents' results
                // disappear from the box until one of their own handlers runs again.
                if (Measured_output31.Count > 0)
                {
                    for(int iTemp = 0; iTemp < Measured_output31.Count; iTemp++)
                    {
                        this.tbResult.AppendText(Measured_output31[iTemp][3] + Measured_output31[iTemp][2] + ":");
                        this.tbResult.AppendText("\r\n");
                        for(int iCor = 4; iCor < Measured_output31[iTemp].Length; iCor++)
                        {
                            this.tbResult.AppendText(Measured_output31[iTemp][iCor]);
                            this.tbResult.AppendText("\r\n");
                        }
                        this.tbResult.AppendText("\r\n");
                    }
                }
            }

            // Each oLang lookup runs on every event, once per key, before the text is split.
            string sT = e.sContent;
            sT = sT.Replace("length", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            sT = sT.Replace("perimeter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Perimeter"));
            // The longer key goes first, as explained in pnDoc27_OnAddCalcEntity.
            sT = sT.Replace("calcCircumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_calcCircumference"));
            sT = sT.Replace("circumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_circumference"));

            sT = sT.Replace("radius", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Radius"));
            sT = sT.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));

            sT = sT.Replace("width", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Width"));
            sT = sT.Replace("height", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Height"));
            sT = sT.Replace("l_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_LongDiameter"));
            sT = sT.Replace("s_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_ShortDiameter"));

            sT = sT.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            sT = sT.Replace("size", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Area"));

            sT = sT.Replace("distance", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));

            string[] sP;
            // Element count follows the number of non-empty CRLF lines in the translated text; at
            // least four are required by the indexing below.
            sP = sT.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

            // The same code-to-tooltip table as in the other five handlers; adding a new
            // measurement type means adding the case to each of them.
            switch (sP[2])
            {
                case "type=48":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt1");
                    break;
                case "type=49":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt5");
                    break;
                case "type=50":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt12");
                    break;
                case "type=51":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt13");
                    break;
                case "type=52":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt7");
                    break;
                case "type=53":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt6");
                    break;
                case "type=54":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt4");
                    break;
                case "type=55":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt0");
                    break;
                case "type=56":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt10");
                    break;
                case "type=57":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    break;
                case "type=58":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt16");
                    break;
                case "type=59":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt2");
                    break;
                case "type=83":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt8");
                    break;
                case "type=85":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt15");
                    break;
                case "type=86":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt14");
                    break;
                case "type=87":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt19");
                    break;
                case "type=88":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt18");
                    break;
                case "type=89":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt17");
                    break;
                case "type=90":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt3");
                    break;
                case "type=91":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    break;
            }

            // Leaves any text after "index=" untouched, so a non-numeric index is shown as it is.
            sP[3] = sP[3].Replace("index=", "");
            // Stored after translation and stripping, in the form the replay loop expects.
            Measured_output31.Add(sP);
            this.tbResult.AppendText(sP[3] + sP[2]);
            this.tbResult.AppendText("\r\n");
            for (int iCor = 4; iCor < sP.Length; iCor++)
            {
                this.tbResult.AppendText(sP[iCor]);
                this.tbResult.AppendText("\r\n");
            }
            // The final blank line keeps the next appended entry visually separate.
            this.tbResult.AppendText("\r\n");
        }
        #endregion

        #region pnDoc32_OnAddCalcEntity
        /// <summary>
        /// Handles document 32's results in the same way as pnDoc27_OnAddCalcEntity, but uses the
        /// class constant CR_INVALID_DATA as its bClearResult marker and Measured_output32 as its
        /// history.
        /// </summary>
        private void pnDoc32_OnAddCalcEntity(object sender, AxKoDrawLib._DKoDrawEvents_OnAddCalcEntityEvent e)
        {
            // As with VK_ESCAPE in the document 28 handler, the constant matters here only as a
            // marker, and its value must differ from every other marker written to bClearResult.
            int cTemp = CR_INVALID_DATA;
            if (bClearResult != cTemp)
            {
                this.tbResult.Text = "";
                // Sets the marker before the replay, so any later event from this document appends
                // without rebuilding.
                bClearResult = CR_INVALID_DATA;
                if (Measured_output32.Count > 0)
                {
                    for(int iTemp = 0; iTemp < Measured_output32.Count; iTemp++)
                    {
                        // Heading for a stored entry: bare index, then the localized name or raw
                        // type text, then a colon.
                        this.tbResult.AppendText(Measured_output32[iTemp][3] + Measured_output32[iTemp][2] + ":");
                        this.tbResult.AppendText("\r\n");
                        for(int iCor = 4; iCor < Measured_output32[iTemp].Length; iCor++)
                        {
                            this.tbResult.AppendText(Measured_output32[iTemp][iCor]);
                            this.tbResult.AppendText("\r\n");
                        }
                        this.tbResult.AppendText("\r\n");
                    }
                }
            }
            // The content is processed only after any rebuild, so the new entry always lands below
            // the replayed history.
            string sT = e.sContent;
            sT = sT.Replace("length", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            sT = sT.Replace("perimeter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Perimeter"));
            sT = sT.Replace("calcCircumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_calcCircumference"));
            sT = sT.Replace("circumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_circumference"));

            sT = sT.Replace("radius", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Radius"));
            sT = sT.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));

            sT = sT.Replace("width", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Width"));
            sT = sT.Replace("height", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Height"));
            sT = sT.Replace("l_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_LongDiameter"));
            sT = sT.Replace("s_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_ShortDiameter"));

            sT = sT.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            sT = sT.Replace("size", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Area"));

            sT = sT.Replace("distance", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));

            string[] sP;
            // Splitting after translation means a translated label containing "\r\n" would add
            // lines and shift the value lines that follow it.
            sP = sT.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

            // Only element 2 is examined for the type code; the switch does not look at any other
            // line.
            switch (sP[2])
            {
                case "type=48":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt1");
                    break;
                case "type=49":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt5");
                    break;
                case "type=50":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt12");
                    break;
                case "type=51":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt13");
                    break;
                case "type=52":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt7");
                    break;
                case "type=53":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt6");
                    break;
                case "type=54":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt4");
                    break;
                case "type=55":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt0");
                    break;
                case "type=56":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt10");
                    break;
                case "type=57":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    break;
                case "type=58":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt16");
                    break;
                case "type=59":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt2");
                    break;
                case "type=83":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt8");
                    break;
                case "type=85":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt15");
                    break;
                case "type=86":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt14");
                    break;
                case "type=87":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt19");
                    break;
                case "type=88":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt18");
                    break;
                case "type=89":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt17");
                    break;
                case "type=90":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt3");
                    break;
                case "type=91":
                    sP[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                    break;
            }

            // A missing "index=" prefix leaves element 3 unchanged, and it is still printed as the
            // heading's start.
            sP[3] = sP[3].Replace("index=", "");
            // From here on, this entry is replayed whenever the box is rebuilt for document 32.
            Measured_output32.Add(sP);
            // Writes the heading for the new entry below whatever the box already shows.
            this.tbResult.AppendText(sP[3] + sP[2]);
            this.tbResult.AppendText("\r\n");
            for (int iCor = 4; iCor < sP.Length; iCor++)
            {
                this.tbResult.AppendText(sP[iCor]);
                this.tbResult.AppendText("\r\n");
            }
            // Ends the entry with a blank line, matching the layout of replayed entries.
            this.tbResult.AppendText("\r\n");
        }
        #endregion
    }
}
