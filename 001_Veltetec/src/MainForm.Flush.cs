/*
 * Keeps a list of text rows for each of panels 7 to 25 and mirrors one panel's list into the
 * tbResult text box whenever that panel raises OnCalcEntityChanged. On an Add or a move, the
 * handler saves a copy of the row at nCalcIndex - 1 and blanks its columns from 2 on. On a Delete
 * or InsDelete, it copies back the saved row whose column 3 matches the index, then drops that
 * copy. Panels 10 to 25 rebuild tbResult at once after each change. Panels 7 to 9 only bump a
 * per-panel counter and start a background watcher, which rebuilds once the counter stops changing
 * across a DelaySeconds(1) wait. The watchers share one thread field and marshal the rebuild onto
 * the control's thread with Invoke.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using AxKoDrawLib;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Data.OleDb;
using System.Data.SqlClient;
using NPOI.HSSF.Util;
using NPOI.XSSF.Util;
using System.Net.Http;
using NPOI.XSSF.UserModel;
using NPOI.HSSF.UserModel;


namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        /// <summary>
        /// Shared output box for every handler below. Each rebuild first sets Text to empty, so the
        /// box shows only the list of the panel rebuilt last. The watcher threads reach it only
        /// through Invoke.
        /// </summary>
        public System.Windows.Forms.TextBox tbResult;
        

        /// <summary>
        /// Rows for panel 7, one string[] per calculation, addressed as nCalcIndex - 1, so
        /// calculation 1 is element 0. Columns 3 and 2 form the heading line of the listing and
        /// columns 4 on are extra lines. Columns 0 and 1 are never cleared or restored here.
        /// </summary>
        private List<string[]> Measured_output7 = new List<string[]>(); 
        /// <summary>
        /// Copies taken on Add and moves for panel 7, searched by column 3 on a delete. A found
        /// copy is removed after its restore, so each one is used at most once.
        /// </summary>
        private List<string[]> Measured_delSave7 = new List<string[]>(); 

        /// <summary>
        /// Panel 8 rows, with the same layout and 1-based addressing as Measured_output7.
        /// </summary>
        private List<string[]> Measured_output8 = new List<string[]>(); 
        /// <summary>
        /// Panel 8 copies, searched and consumed like Measured_delSave7.
        /// </summary>
        private List<string[]> Measured_delSave8 = new List<string[]>(); 

        /// <summary>
        /// Copies for panel 9, taken from and restored into Measured_output9 by
        /// pnDoc9_OnCalcEntityChanged.
        /// </summary>
        private List<string[]> Measured_delSave9 = new List<string[]>(); 

        /// <summary>
        /// Copies for panel 10, searched with FindIndex on column 3.
        /// </summary>
        private List<string[]> Measured_delSave10 = new List<string[]>(); 

        /// <summary>
        /// Copies for panel 11. Only pnDoc11_OnCalcEntityChanged reads or writes this list.
        /// </summary>
        private List<string[]> Measured_delSave11 = new List<string[]>(); 

        /// <summary>
        /// Copies for panel 12. Only pnDoc12_OnCalcEntityChanged reads or writes this list.
        /// </summary>
        private List<string[]> Measured_delSave12 = new List<string[]>(); 

        /// <summary>
        /// Copies for panel 13. Only pnDoc13_OnCalcEntityChanged reads or writes this list.
        /// </summary>
        private List<string[]> Measured_delSave13 = new List<string[]>(); 

        /// <summary>
        /// Copies for panel 14. Only pnDoc14_OnCalcEntityChanged reads or writes this list.
        /// </summary>
        private List<string[]> Measured_delSave14 = new List<string[]>(); 

        /// <summary>
        /// Panels 15 to 25 each own a row list and a copy list like this pair. None of them uses a
        /// counter or a watcher thread.
        /// </summary>
        private List<string[]> Measured_output15 = new List<string[]>(); 
        /// <summary>
        /// Copies for panel 15, keyed by column 3 on lookup.
        /// </summary>
        private List<string[]> Measured_delSave15 = new List<string[]>(); 

        /// <summary>
        /// Rows for panel 16, indexed by nCalcIndex - 1.
        /// </summary>
        private List<string[]> Measured_output16 = new List<string[]>(); 
        /// <summary>
        /// Copies for panel 16.
        /// </summary>
        private List<string[]> Measured_delSave16 = new List<string[]>(); 

        /// <summary>
        /// Rows for panel 17, indexed by nCalcIndex - 1.
        /// </summary>
        private List<string[]> Measured_output17 = new List<string[]>(); 
        /// <summary>
        /// Copies for panel 17.
        /// </summary>
        private List<string[]> Measured_delSave17 = new List<string[]>(); 

        /// <summary>
        /// Rows for panel 18, indexed by nCalcIndex - 1.
        /// </summary>
        private List<string[]> Measured_output18 = new List<string[]>(); 
        /// <summary>
        /// Copies for panel 18.
        /// </summary>
        private List<string[]> Measured_delSave18 = new List<string[]>(); 

        /// <summary>
        /// Rows for panel 19, indexed by nCalcIndex - 1.
        /// </summary>
        private List<string[]> Measured_output19 = new List<string[]>(); 
        /// <summary>
        /// Copies for panel 19.
        /// </summary>
        private List<string[]> Measured_delSave19 = new List<string[]>(); 

        /// <summary>
        /// Rows for panel 20, indexed by nCalcIndex - 1.
        /// </summary>
        private List<string[]> Measured_output20 = new List<string[]>(); 
        /// <summary>
        /// Copies for panel 20.
        /// </summary>
        private List<string[]> Measured_delSave20 = new List<string[]>(); 

        /// <summary>
        /// Rows for panel 21, indexed by nCalcIndex - 1.
        /// </summary>
        private List<string[]> Measured_output21 = new List<string[]>(); 
        /// <summary>
        /// Copies for panel 21.
        /// </summary>
        private List<string[]> Measured_delSave21 = new List<string[]>(); 

        /// <summary>
        /// Rows for panel 22, indexed by nCalcIndex - 1.
        /// </summary>
        private List<string[]> Measured_output22 = new List<string[]>(); 
        /// <summary>
        /// Copies for panel 22.
        /// </summary>
        private List<string[]> Measured_delSave22 = new List<string[]>(); 

        /// <summary>
        /// Rows for panel 23, indexed by nCalcIndex - 1.
        /// </summary>
        private List<string[]> Measured_output23 = new List<string[]>(); 
        /// <summary>
        /// Copies for panel 23.
        /// </summary>
        private List<string[]> Measured_delSave23 = new List<string[]>(); 

        /// <summary>
        /// Rows for panel 24, indexed by nCalcIndex - 1.
        /// </summary>
        private List<string[]> Measured_output24 = new List<string[]>(); 
        /// <summary>
        /// Copies for panel 24.
        /// </summary>
        private List<string[]> Measured_delSave24 = new List<string[]>(); 

        /// <summary>
        /// Rows for panel 25, indexed by nCalcIndex - 1.
        /// </summary>
        private List<string[]> Measured_output25 = new List<string[]>(); 
        /// <summary>
        /// Copies for panel 25.
        /// </summary>
        private List<string[]> Measured_delSave25 = new List<string[]>(); 

        /// <summary>
        /// Raised by one on each panel 7 event, before any row work is done.
        /// </summary>
        private int pnDoc7_count;
        /// <summary>
        /// Raised by one on each panel 8 event. pnDoc8_count_void only compares two readings for
        /// equality, so a wrap past int.MaxValue does not upset the check.
        /// </summary>
        private int pnDoc8_count;
        /// <summary>
        /// Raised by one on each panel 9 event and compared by pnDoc9_count_void before and after
        /// its wait.
        /// </summary>
        private int pnDoc9_count;

        /// <summary>
        /// Panel 7 handler: it updates Measured_output7 and Measured_delSave7 in place, then leaves
        /// the text box rebuild to a background thread running pnDoc7_count_void instead of
        /// rebuilding here.
        /// </summary>
        private void pnDoc7_OnCalcEntityChanged(object sender, _DKoDrawEvents_OnCalcEntityChangedEvent e) // два раза отрабатывает OnCalcEntityChanged в случае добавления объекта и в случае его перемещения
        {
            // Any exception lands in the empty catch below. One example is
            // ArgumentOutOfRangeException when nCalcIndex is 0 or larger than
            // Measured_output7.Count. The catch also skips the thread start at the end.
            try
            {
                // Raised before the switch, so every event moves the counter. That includes change
                // types outside 0 to 4 and events whose row access then throws.
                pnDoc7_count++;
                switch (e.nChangeType)
                {
                    case 0: // Add
                    case 2: // MoveDown
                    case 3: // MoveUp
                        // The clone is a new array holding the same string references. Strings
                        // cannot change, so blanking the live row leaves the copy intact. Example:
                        // row {"A","B","10.5","4","x"} at nCalcIndex 4 is saved whole, then
                        // becomes {"A","B","","",""}.
                        Measured_delSave7.Add((string[])Measured_output7[e.nCalcIndex - 1].Clone());
                        // Blanking column 3 also hides the row from the rebuilds in this file,
                        // since they skip rows whose column 3 is empty.
                        for (int i = 2; i < Measured_output7[e.nCalcIndex - 1].Length; i++)
                        {
                            Measured_output7[e.nCalcIndex - 1][i] = "";
                        }
                        break;
                    case 1: // Delete
                    case 4: // InsDelete
                        // -1 means no copy was found. In that case nothing is restored and the row
                        // stays as it is.
                        int delIndex = -1;
                        // Linear search from the oldest copy, where the first one whose column 3
                        // equals the index text wins. A copy taken after the row was already
                        // blanked has an empty column 3, so it never matches here.
                        for (int i = 0; i < Measured_delSave7.Count; i++)
                        {
                            // Comparison is by text, so a column 3 of "04" would not match index
                            // 4. A null column 3 throws at ToString, and the catch ends the
                            // handler.
                            if (Measured_delSave7[i][3].Clone().ToString() == e.nCalcIndex.ToString())
                            {
                                delIndex = i;
                                break;
                            }
                        }
                        if (delIndex != -1)
                        {
                            // Restores columns 2 onward by position, up to the live row's length.
                            // Columns 0 and 1 are left alone, just as the blanking left them.
                            for (int i = 2; i < Measured_output7[e.nCalcIndex - 1].Length; i++)
                            {
                                Measured_output7[e.nCalcIndex - 1][i] = (string)Measured_delSave7[delIndex][i].Clone();
                            }
                            // Removing the used copy stops a later delete of the same index from
                            // restoring it again. That later delete then finds the next older
                            // match, or none.
                            Measured_delSave7.RemoveAt(delIndex);
                        }
                        break;
                }

                // OnCalcEntityChanged_count_oThread is shared by panels 7, 8 and 9. While it is
                // set, no event from any of those panels starts another watcher. The panel 8 and 9
                // watchers reset it to null after their rebuild.
                if (OnCalcEntityChanged_count_oThread == null)
                {
                    OnCalcEntityChanged_count_oThread = new Thread(pnDoc7_count_void);
                    // A background thread does not keep the process running after the foreground
                    // threads end, so an unfinished watcher does not hold it open.
                    OnCalcEntityChanged_count_oThread.IsBackground = true;
                    OnCalcEntityChanged_count_oThread.Start();
                }

            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Quiet-period loop for panel 8, run on the thread started by pnDoc8_OnCalcEntityChanged.
        /// Example: events take pnDoc8_count from 5 to 8 during a wait, so the reading of 5 no
        /// longer matches. The loop then reads 8, waits again, and rebuilds once 8 is still
        /// unchanged.
        /// </summary>
        public void pnDoc8_count_void()
        {
            int i;
            while (true)
            {
                // Reading taken before the wait. Any panel 8 event during DelaySeconds(1) changes
                // the count and forces another round.
                i = pnDoc8_count;
                DelaySeconds(1);
                if(i == pnDoc8_count)
                {
                    // Invoke runs the rebuild on the thread that owns tbResult and blocks here
                    // until it finishes. So the break below runs only after the box is filled and
                    // the shared field is cleared.
                    tbResult.Invoke((System.Windows.Forms.MethodInvoker)delegate
                    {
                    // Full rebuild rather than an append, so text left by any other panel is
                    // dropped first.
                    tbResult.Text = "";
                    // Reuses the outer i, which the delegate captures. Its old counter reading is
                    // no longer needed because the loop ends right after Invoke.
                    for (i = 0; i < Measured_output8.Count; i++)
                    {
                        // Rows with an empty or null column 3 are left out entirely, including
                        // rows blanked by an Add or move.
                        if (!string.IsNullOrEmpty(Measured_output8[i][3]))
                        {
                            // Heading is column 3 followed directly by column 2, with no
                            // separator. For example, "4" and "10.5" give the line "410.5".
                            tbResult.AppendText(Measured_output8[i][3] + Measured_output8[i][2]);
                            tbResult.AppendText("\r\n");
                            // Each non-empty column from 4 on gets its own line. A row ending
                            // {"x","","y"} adds "x" and "y" and skips the blank column.
                            for (int j = 4; j < Measured_output8[i].Length; j++)
                            {
                                if (!string.IsNullOrEmpty(Measured_output8[i][j]))
                                {
                                    tbResult.AppendText(Measured_output8[i][j]);
                                    tbResult.AppendText("\r\n");
                                }
                            }
                            // A blank line separates one listed row from the next.
                            tbResult.AppendText("\r\n");
                        }
                    }
                    // Reset on the control's thread inside Invoke, so the next panel 7, 8 or 9
                    // event starts a fresh watcher.
                    OnCalcEntityChanged_count_oThread = null;
                    });
                    // Leaves the loop after exactly one rebuild, and the thread then ends.
                    break;
                }
            }
        }

        /// <summary>
        /// Panel 8 counterpart of pnDoc7_OnCalcEntityChanged, working on Measured_output8 and
        /// Measured_delSave8. It leaves the display to pnDoc8_count_void.
        /// </summary>
        private void pnDoc8_OnCalcEntityChanged(object sender, _DKoDrawEvents_OnCalcEntityChangedEvent e)
        {
            // Exceptions are swallowed. A bad nCalcIndex throws at the first indexer, so the lists
            // stay unchanged and no watcher starts.
            try
            {
                // pnDoc8_count_void reads this to tell whether events are still arriving.
                pnDoc8_count++;
                switch (e.nChangeType)
                {
                    case 0: // Add
                    case 2: // MoveDown
                    case 3: // MoveUp
                        // The copy keeps the row's column 3, which is the key a later delete of
                        // this index will look for.
                        Measured_delSave8.Add((string[])Measured_output8[e.nCalcIndex - 1].Clone());
                        for (int i = 2; i < Measured_output8[e.nCalcIndex - 1].Length; i++)
                        {
                            // The blanked row drops out of the next rebuild until a delete
                            // restores it.
                            Measured_output8[e.nCalcIndex - 1][i] = "";
                        }
                        break;
                    case 1: // Delete
                    case 4: // InsDelete
                        int delIndex = -1;
                        // Oldest matching copy first, as on panel 7.
                        for (int i = 0; i < Measured_delSave8.Count; i++)
                        {
                            if (Measured_delSave8[i][3].Clone().ToString() == e.nCalcIndex.ToString())
                            {
                                delIndex = i;
                                break;
                            }
                        }
                        // With no match, the row is left as it is, still blank if an Add blanked
                        // it.
                        if (delIndex != -1)
                        {
                            for (int i = 2; i < Measured_output8[e.nCalcIndex - 1].Length; i++)
                            {
                                Measured_output8[e.nCalcIndex - 1][i] = (string)Measured_delSave8[delIndex][i].Clone();
                            }
                            // Removing the used copy means Measured_delSave8 cannot restore it a
                            // second time.
                            Measured_delSave8.RemoveAt(delIndex);
                        }
                        break;
                }

                // Skipped while any watcher for panel 7, 8 or 9 is running. That watcher rebuilds
                // from its own panel's list, and this event starts no watcher of its own.
                if (OnCalcEntityChanged_count_oThread == null)
                {
                    OnCalcEntityChanged_count_oThread = new Thread(pnDoc8_count_void);
                    OnCalcEntityChanged_count_oThread.IsBackground = true;
                    OnCalcEntityChanged_count_oThread.Start();
                }

            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Same wait-until-quiet loop as pnDoc8_count_void, watching pnDoc9_count and listing
        /// Measured_output9.
        /// </summary>
        public void pnDoc9_count_void()
        {
            int i;
            while (true)
            {
                i = pnDoc9_count;
                DelaySeconds(1);
                // Equal readings mean no panel 9 event arrived during the wait. Otherwise the loop
                // takes a new reading and waits again.
                if (i == pnDoc9_count)
                {
                    // Blocking Invoke onto tbResult's thread, where both the rebuild and the field
                    // reset take place.
                    tbResult.Invoke((System.Windows.Forms.MethodInvoker)delegate
                    {
                    tbResult.Text = "";
                    // Walks the rows in list order, so the text follows calculation order 1, 2, 3
                    // and so on.
                    for (i = 0; i < Measured_output9.Count; i++)
                    {
                        if (!string.IsNullOrEmpty(Measured_output9[i][3]))
                        {
                            // Same heading layout as panel 8: column 3 directly followed by column
                            // 2.
                            tbResult.AppendText(Measured_output9[i][3] + Measured_output9[i][2]);
                            tbResult.AppendText("\r\n");
                            for (int j = 4; j < Measured_output9[i].Length; j++)
                            {
                                if (!string.IsNullOrEmpty(Measured_output9[i][j]))
                                {
                                    tbResult.AppendText(Measured_output9[i][j]);
                                    tbResult.AppendText("\r\n");
                                }
                            }
                            tbResult.AppendText("\r\n");
                        }
                    }
                    // Cleared before Invoke returns, which frees the shared field for the next
                    // panel 7, 8 or 9 event.
                    OnCalcEntityChanged_count_oThread = null;
                    });
                    break;
                }
            }
        }

        /// <summary>
        /// Panel 9 handler, with the same save, blank and restore rules as panels 7 and 8. It
        /// raises pnDoc9_count and uses pnDoc9_count_void as the watcher.
        /// </summary>
        private void pnDoc9_OnCalcEntityChanged(object sender, _DKoDrawEvents_OnCalcEntityChangedEvent e)
        {
            try
            {
                // Raised even when the switch below throws, since this line runs first.
                pnDoc9_count++;
                switch (e.nChangeType)
                {
                    case 0: // Add
                    case 2: // MoveDown
                    case 3: // MoveUp
                        // nCalcIndex is 1-based here, so calculation 1 is element 0 of
                        // Measured_output9.
                        Measured_delSave9.Add((string[])Measured_output9[e.nCalcIndex - 1].Clone());
                        for (int i = 2; i < Measured_output9[e.nCalcIndex - 1].Length; i++)
                        {
                            Measured_output9[e.nCalcIndex - 1][i] = "";
                        }
                        break;
                    case 1: // Delete
                    case 4: // InsDelete
                        int delIndex = -1;
                        for (int i = 0; i < Measured_delSave9.Count; i++)
                        {
                            // Matches the copy's column 3, as text, against the event's index, and
                            // the oldest match wins.
                            if (Measured_delSave9[i][3].Clone().ToString() == e.nCalcIndex.ToString())
                            {
                                delIndex = i;
                                break;
                            }
                        }
                        if (delIndex != -1)
                        {
                            for (int i = 2; i < Measured_output9[e.nCalcIndex - 1].Length; i++)
                            {
                                Measured_output9[e.nCalcIndex - 1][i] = (string)Measured_delSave9[delIndex][i].Clone();
                            }
                            // Each successful restore shrinks Measured_delSave9 by one.
                            Measured_delSave9.RemoveAt(delIndex);
                        }
                        break;
                }

                // Same shared-field check as on panels 7 and 8.
                if (OnCalcEntityChanged_count_oThread == null)
                {
                    OnCalcEntityChanged_count_oThread = new Thread(pnDoc9_count_void);
                    OnCalcEntityChanged_count_oThread.IsBackground = true;
                    OnCalcEntityChanged_count_oThread.Start();
                }

            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Panel 10 has no counter or thread: after the list update it rebuilds tbResult right
        /// here, once per event. Nothing is caught, so an nCalcIndex of 0 or above
        /// Measured_output10.Count throws ArgumentOutOfRangeException out of the handler before the
        /// rebuild.
        /// </summary>
        private void pnDoc10_OnCalcEntityChanged(object sender, _DKoDrawEvents_OnCalcEntityChangedEvent e)
        {
            switch (e.nChangeType)
            {
                case 0: // Add
                case 2: // MoveDown
                case 3: // MoveUp
                    // A snapshot is pushed on the add and on each move; deletes take back the
                    // one saved for their index.
                    Measured_delSave10.Add((string[])Measured_output10[e.nCalcIndex - 1].Clone());
                    // Columns 0 and 1 keep their values, while columns from 2 on become empty
                    // strings rather than null.
                    for (int i = 2; i < Measured_output10[e.nCalcIndex - 1].Length; i++)
                    {
                        Measured_output10[e.nCalcIndex - 1][i] = "";
                    }
                    break;
                case 1: // Delete
                case 4: // InsDelete
                    // As on panels 7 to 9, the saved row whose index column (3) matches is
                    // restored; with none saved for this index, the row stays as it is.
                    int delIndex = Measured_delSave10.FindIndex(s => s[3] == e.nCalcIndex.ToString());
                    // Without a match, the break skips the restore and RemoveAt, but the rebuild
                    // after the switch still runs.
                    if (delIndex == -1) break;
                    for (int i = 2; i < Measured_output10[e.nCalcIndex - 1].Length; i++)
                    {
                        Measured_output10[e.nCalcIndex - 1][i] = (string)Measured_delSave10[delIndex][i].Clone();
                    }
                    // The copy is used once and then dropped.
                    Measured_delSave10.RemoveAt(delIndex);
                    break;
            }
            // Runs for every change type, even values outside 0 to 4 that touch no row.
            tbResult.Text = "";
            for (int i = 0; i < Measured_output10.Count; i++)
            {
                // Rows blanked by an Add or move have an empty column 3, so they are skipped.
                if (!string.IsNullOrEmpty(Measured_output10[i][3]))
                {
                    tbResult.AppendText(Measured_output10[i][3] + Measured_output10[i][2]);
                    tbResult.AppendText("\r\n");
                    // Starts at 4 because columns 2 and 3 already went into the heading line.
                    for (int j = 4; j < Measured_output10[i].Length; j++)
                    {
                        
                        if (!string.IsNullOrEmpty(Measured_output10[i][j]))
                        {
                            tbResult.AppendText(Measured_output10[i][j]);
                            tbResult.AppendText("\r\n");
                        }
                    }
                    // A blank line closes each listed row, so n listed rows leave n blank lines.
                    tbResult.AppendText("\r\n");
                }
            }
        }

        /// <summary>
        /// Same immediate save, restore and rebuild as panel 10, on Measured_output11 and
        /// Measured_delSave11. A delete takes back the saved row of its own index.
        /// </summary>
        private void pnDoc11_OnCalcEntityChanged(object sender, _DKoDrawEvents_OnCalcEntityChangedEvent e)
        {
            // Unlike panels 7 to 9 there is no try block, so a bad index throws out of the handler
            // and tbResult is not rebuilt.
            switch (e.nChangeType)
            {
                case 0: // Add
                case 2: // MoveDown
                case 3: // MoveUp
                    // The copy is taken before the blanking, so it still holds the row's values.
                    Measured_delSave11.Add((string[])Measured_output11[e.nCalcIndex - 1].Clone());
                    for (int i = 2; i < Measured_output11[e.nCalcIndex - 1].Length; i++)
                    {
                        Measured_output11[e.nCalcIndex - 1][i] = "";
                    }
                    break;
                case 1: // Delete
                case 4: // InsDelete
                    // String equality, so a copy with a null column 3 simply does not match.
                    int delIndex = Measured_delSave11.FindIndex(s => s[3] == e.nCalcIndex.ToString());
                    if (delIndex == -1) break;
                    for (int i = 2; i < Measured_output11[e.nCalcIndex - 1].Length; i++)
                    {
                        Measured_output11[e.nCalcIndex - 1][i] = (string)Measured_delSave11[delIndex][i].Clone();
                    }
                    Measured_delSave11.RemoveAt(delIndex);
                    break;
            }
            // Rebuilt from Measured_output11 alone, replacing whatever another panel had put
            // there.
            tbResult.Text = "";
            for (int i = 0; i < Measured_output11.Count; i++)
            {
                if (!string.IsNullOrEmpty(Measured_output11[i][3]))
                {
                    tbResult.AppendText(Measured_output11[i][3] + Measured_output11[i][2]);
                    tbResult.AppendText("\r\n");
                    for (int j = 4; j < Measured_output11[i].Length; j++)
                    {
                        
                        if (!string.IsNullOrEmpty(Measured_output11[i][j]))
                        {
                            tbResult.AppendText(Measured_output11[i][j]);
                            tbResult.AppendText("\r\n");
                        }
                    }
                    tbResult.AppendText("\r\n");
                }
            }
        }

        /// <summary>
        /// Same immediate save, restore and rebuild as panel 10, on Measured_output12 and
        /// Measured_delSave12. A delete takes back the saved row of its own index.
        /// </summary>
        private void pnDoc12_OnCalcEntityChanged(object sender, _DKoDrawEvents_OnCalcEntityChangedEvent e)
        {
            // Change types 0, 2 and 3 save and blank the row, and 1 and 4 restore it. Any other
            // value leaves the lists alone, and only the rebuild runs.
            switch (e.nChangeType)
            {
                case 0: // Add
                case 2: // MoveDown
                case 3: // MoveUp
                    // Example: nCalcIndex 3 saves element 2. That row's column 3 must read "3" for
                    // a later delete of index 3 to find the copy.
                    Measured_delSave12.Add((string[])Measured_output12[e.nCalcIndex - 1].Clone());
                    for (int i = 2; i < Measured_output12[e.nCalcIndex - 1].Length; i++)
                    {
                        Measured_output12[e.nCalcIndex - 1][i] = "";
                    }
                    break;
                case 1: // Delete
                case 4: // InsDelete
                    int delIndex = Measured_delSave12.FindIndex(s => s[3] == e.nCalcIndex.ToString());
                    // With no copy for this index the switch ends early, yet tbResult is still
                    // rebuilt below.
                    if (delIndex == -1) break;
                    for (int i = 2; i < Measured_output12[e.nCalcIndex - 1].Length; i++)
                    {
                        Measured_output12[e.nCalcIndex - 1][i] = (string)Measured_delSave12[delIndex][i].Clone();
                    }
                    Measured_delSave12.RemoveAt(delIndex);
                    break;
            }
            // tbResult shows Measured_output12 only until another panel's event rebuilds it.
            tbResult.Text = "";
            for (int i = 0; i < Measured_output12.Count; i++)
            {
                if (!string.IsNullOrEmpty(Measured_output12[i][3]))
                {
                    tbResult.AppendText(Measured_output12[i][3] + Measured_output12[i][2]);
                    tbResult.AppendText("\r\n");
                    for (int j = 4; j < Measured_output12[i].Length; j++)
                    {
                        if (!string.IsNullOrEmpty(Measured_output12[i][j]))
                        {
                            tbResult.AppendText(Measured_output12[i][j]);
                            tbResult.AppendText("\r\n");
                        }
                    }
                    tbResult.AppendText("\r\n");
                }
            }
        }

        /// <summary>
        /// Same immediate save, restore and rebuild as panel 10, on Measured_output13 and
        /// Measured_delSave13. A delete takes back the saved row of its own index.
        /// </summary>
        private void pnDoc13_OnCalcEntityChanged(object sender, _DKoDrawEvents_OnCalcEntityChangedEvent e)
        {
            switch (e.nChangeType)
            {
                case 0: // Add
                case 2: // MoveDown
                case 3: // MoveUp
                    // Each Add or move pushes one more copy. If the row was already blank, that
                    // copy's column 3 is empty and no delete will match it.
                    Measured_delSave13.Add((string[])Measured_output13[e.nCalcIndex - 1].Clone());
                    for (int i = 2; i < Measured_output13[e.nCalcIndex - 1].Length; i++)
                    {
                        Measured_output13[e.nCalcIndex - 1][i] = "";
                    }
                    break;
                case 1: // Delete
                case 4: // InsDelete
                    // FindIndex returns the first, and so the oldest, copy whose column 3 equals
                    // the index text.
                    int delIndex = Measured_delSave13.FindIndex(s => s[3] == e.nCalcIndex.ToString());
                    if (delIndex == -1) break;
                    for (int i = 2; i < Measured_output13[e.nCalcIndex - 1].Length; i++)
                    {
                        // Copies by position up to the live row's length, overwriting the empty
                        // strings left by the blanking.
                        Measured_output13[e.nCalcIndex - 1][i] = (string)Measured_delSave13[delIndex][i].Clone();
                    }
                    Measured_delSave13.RemoveAt(delIndex);
                    break;
            }
            tbResult.Text = "";
            for (int i = 0; i < Measured_output13.Count; i++)
            {
                if (!string.IsNullOrEmpty(Measured_output13[i][3]))
                {
                    // Heading line: column 3 with column 2 appended directly, then a line break.
                    tbResult.AppendText(Measured_output13[i][3] + Measured_output13[i][2]);
                    tbResult.AppendText("\r\n");
                    for (int j = 4; j < Measured_output13[i].Length; j++)
                    {
                        if (!string.IsNullOrEmpty(Measured_output13[i][j]))
                        {
                            tbResult.AppendText(Measured_output13[i][j]);
                            tbResult.AppendText("\r\n");
                        }
                    }
                    tbResult.AppendText("\r\n");
                }
            }
        }

        /// <summary>
        /// Same immediate save, restore and rebuild as panel 10, on Measured_output14 and
        /// Measured_delSave14. A delete takes back the saved row of its own index.
        /// </summary>
        private void pnDoc14_OnCalcEntityChanged(object sender, _DKoDrawEvents_OnCalcEntityChangedEvent e)
        {
            // The list is updated first, so the rebuild below already reflects this event.
            switch (e.nChangeType)
            {
                case 0: // Add
                case 2: // MoveDown
                case 3: // MoveUp
                    Measured_delSave14.Add((string[])Measured_output14[e.nCalcIndex - 1].Clone());
                    for (int i = 2; i < Measured_output14[e.nCalcIndex - 1].Length; i++)
                    {
                        // Column 3 is blanked too, which hides the row from the listing until a
                        // restore.
                        Measured_output14[e.nCalcIndex - 1][i] = "";
                    }
                    break;
                case 1: // Delete
                case 4: // InsDelete
                    int delIndex = Measured_delSave14.FindIndex(s => s[3] == e.nCalcIndex.ToString());
                    if (delIndex == -1) break;
                    for (int i = 2; i < Measured_output14[e.nCalcIndex - 1].Length; i++)
                    {
                        Measured_output14[e.nCalcIndex - 1][i] = (string)Measured_delSave14[delIndex][i].Clone();
                    }
                    // A second delete of the same index then finds the next older match, or none.
                    Measured_delSave14.RemoveAt(delIndex);
                    break;
            }
            tbResult.Text = "";
            for (int i = 0; i < Measured_output14.Count; i++)
            {
                if (!string.IsNullOrEmpty(Measured_output14[i][3]))
                {
                    tbResult.AppendText(Measured_output14[i][3] + Measured_output14[i][2]);
                    tbResult.AppendText("\r\n");
                    // Empty columns from 4 on add no line.
                    for (int j = 4; j < Measured_output14[i].Length; j++)
                    {
                        
                        if (!string.IsNullOrEmpty(Measured_output14[i][j]))
                        {
                            tbResult.AppendText(Measured_output14[i][j]);
                            tbResult.AppendText("\r\n");
                        }
                    }
                    tbResult.AppendText("\r\n");
                }
            }
        }

        /// <summary>
        /// Same immediate save, restore and rebuild as panel 10, on Measured_output15 and
        /// Measured_delSave15. A delete takes back the saved row of its own index.
        /// </summary>
        private void pnDoc15_OnCalcEntityChanged(object sender, _DKoDrawEvents_OnCalcEntityChangedEvent e)
        {
            // Measured_output15 is addressed by nCalcIndex - 1 in every branch. An index of 0
            // throws ArgumentOutOfRangeException, which nothing here catches.
            switch (e.nChangeType)
            {
                case 0: // Add
                case 2: // MoveDown
                case 3: // MoveUp
                    // Save first, then blank. In the other order, the list would get a copy of an
                    // already empty row.
                    Measured_delSave15.Add((string[])Measured_output15[e.nCalcIndex - 1].Clone());
                    for (int i = 2; i < Measured_output15[e.nCalcIndex - 1].Length; i++)
                    {
                        Measured_output15[e.nCalcIndex - 1][i] = "";
                    }
                    break;
                case 1: // Delete
                case 4: // InsDelete
                    // Lookup uses column 3 only. Columns 2 and 4 onward of a copy play no part in
                    // matching.
                    int delIndex = Measured_delSave15.FindIndex(s => s[3] == e.nCalcIndex.ToString());
                    if (delIndex == -1) break;
                    for (int i = 2; i < Measured_output15[e.nCalcIndex - 1].Length; i++)
                    {
                        Measured_output15[e.nCalcIndex - 1][i] = (string)Measured_delSave15[delIndex][i].Clone();
                    }
                    Measured_delSave15.RemoveAt(delIndex);
                    break;
            }
            tbResult.Text = "";
            // Rows appear in list order: element 0 first, which is calculation 1.
            for (int i = 0; i < Measured_output15.Count; i++)
            {
                if (!string.IsNullOrEmpty(Measured_output15[i][3]))
                {
                    tbResult.AppendText(Measured_output15[i][3] + Measured_output15[i][2]);
                    tbResult.AppendText("\r\n");
                    for (int j = 4; j < Measured_output15[i].Length; j++)
                    {
                        if (!string.IsNullOrEmpty(Measured_output15[i][j]))
                        {
                            tbResult.AppendText(Measured_output15[i][j]);
                            tbResult.AppendText("\r\n");
                        }
                    }
                    tbResult.AppendText("\r\n");
                }
            }
        }

        /// <summary>
        /// Same immediate save, restore and rebuild as panel 10, on Measured_output16 and
        /// Measured_delSave16. A delete takes back the saved row of its own index.
        /// </summary>
        private void pnDoc16_OnCalcEntityChanged(object sender, _DKoDrawEvents_OnCalcEntityChangedEvent e)
        {
            switch (e.nChangeType)
            {
                case 0: // Add
                case 2: // MoveDown
                case 3: // MoveUp
                    // The copy shares string references with the row, so replacing the row's
                    // entries with "" leaves the copy untouched.
                    Measured_delSave16.Add((string[])Measured_output16[e.nCalcIndex - 1].Clone());
                    for (int i = 2; i < Measured_output16[e.nCalcIndex - 1].Length; i++)
                    {
                        Measured_output16[e.nCalcIndex - 1][i] = "";
                    }
                    break;
                case 1: // Delete
                case 4: // InsDelete
                    int delIndex = Measured_delSave16.FindIndex(s => s[3] == e.nCalcIndex.ToString());
                    // No match ends this case, so RemoveAt is skipped and the rebuild still runs.
                    if (delIndex == -1) break;
                    for (int i = 2; i < Measured_output16[e.nCalcIndex - 1].Length; i++)
                    {
                        Measured_output16[e.nCalcIndex - 1][i] = (string)Measured_delSave16[delIndex][i].Clone();
                    }
                    Measured_delSave16.RemoveAt(delIndex);
                    break;
            }
            tbResult.Text = "";
            for (int i = 0; i < Measured_output16.Count; i++)
            {
                // A null or empty column 3 excludes the row, whatever its other columns hold.
                if (!string.IsNullOrEmpty(Measured_output16[i][3]))
                {
                    tbResult.AppendText(Measured_output16[i][3] + Measured_output16[i][2]);
                    tbResult.AppendText("\r\n");
                    for (int j = 4; j < Measured_output16[i].Length; j++)
                    {
                        if (!string.IsNullOrEmpty(Measured_output16[i][j]))
                        {
                            tbResult.AppendText(Measured_output16[i][j]);
                            tbResult.AppendText("\r\n");
                        }
                    }
                    // A row with only a heading shows as its heading line followed by one blank
                    // line.
                    tbResult.AppendText("\r\n");
                }
            }
        }

        /// <summary>
        /// Same immediate save, restore and rebuild as panel 10, on Measured_output17 and
        /// Measured_delSave17. A delete takes back the saved row of its own index.
        /// </summary>
        private void pnDoc17_OnCalcEntityChanged(object sender, _DKoDrawEvents_OnCalcEntityChangedEvent e)
        {
            switch (e.nChangeType)
            {
                case 0: // Add
                case 2: // MoveDown
                case 3: // MoveUp
                    // Every Add or move event pushes another copy, even for a row that is already
                    // blank.
                    Measured_delSave17.Add((string[])Measured_output17[e.nCalcIndex - 1].Clone());
                    for (int i = 2; i < Measured_output17[e.nCalcIndex - 1].Length; i++)
                    {
                        Measured_output17[e.nCalcIndex - 1][i] = "";
                    }
                    break;
                case 1: // Delete
                case 4: // InsDelete
                    // Text comparison: index 12 looks for the string "12" in column 3.
                    int delIndex = Measured_delSave17.FindIndex(s => s[3] == e.nCalcIndex.ToString());
                    if (delIndex == -1) break;
                    for (int i = 2; i < Measured_output17[e.nCalcIndex - 1].Length; i++)
                    {
                        // Only columns 2 onward come back. Columns 0 and 1 were neither blanked
                        // nor copied.
                        Measured_output17[e.nCalcIndex - 1][i] = (string)Measured_delSave17[delIndex][i].Clone();
                    }
                    Measured_delSave17.RemoveAt(delIndex);
                    break;
            }
            tbResult.Text = "";
            for (int i = 0; i < Measured_output17.Count; i++)
            {
                if (!string.IsNullOrEmpty(Measured_output17[i][3]))
                {
                    tbResult.AppendText(Measured_output17[i][3] + Measured_output17[i][2]);
                    tbResult.AppendText("\r\n");
                    // Each non-empty column from 4 on becomes its own line under the heading.
                    for (int j = 4; j < Measured_output17[i].Length; j++)
                    {
                        
                        if (!string.IsNullOrEmpty(Measured_output17[i][j]))
                        {
                            tbResult.AppendText(Measured_output17[i][j]);
                            tbResult.AppendText("\r\n");
                        }
                    }
                    tbResult.AppendText("\r\n");
                }
            }
        }

        /// <summary>
        /// Same immediate save, restore and rebuild as panel 10, on Measured_output18 and
        /// Measured_delSave18. A delete takes back the saved row of its own index.
        /// </summary>
        private void pnDoc18_OnCalcEntityChanged(object sender, _DKoDrawEvents_OnCalcEntityChangedEvent e)
        {
            switch (e.nChangeType)
            {
                case 0: // Add
                case 2: // MoveDown
                case 3: // MoveUp
                    // Example: row {"A","B","7.2","5","d1"} at nCalcIndex 5 is saved, then becomes
                    // {"A","B","","",""}.
                    Measured_delSave18.Add((string[])Measured_output18[e.nCalcIndex - 1].Clone());
                    for (int i = 2; i < Measured_output18[e.nCalcIndex - 1].Length; i++)
                    {
                        Measured_output18[e.nCalcIndex - 1][i] = "";
                    }
                    break;
                case 1: // Delete
                case 4: // InsDelete
                    // Only a copy holding "5" in column 3 can bring that row back on a delete of
                    // index 5.
                    int delIndex = Measured_delSave18.FindIndex(s => s[3] == e.nCalcIndex.ToString());
                    if (delIndex == -1) break;
                    for (int i = 2; i < Measured_output18[e.nCalcIndex - 1].Length; i++)
                    {
                        Measured_output18[e.nCalcIndex - 1][i] = (string)Measured_delSave18[delIndex][i].Clone();
                    }
                    Measured_delSave18.RemoveAt(delIndex);
                    break;
            }
            // tbResult is cleared before refilling, so its text never mixes panels.
            tbResult.Text = "";
            for (int i = 0; i < Measured_output18.Count; i++)
            {
                if (!string.IsNullOrEmpty(Measured_output18[i][3]))
                {
                    tbResult.AppendText(Measured_output18[i][3] + Measured_output18[i][2]);
                    tbResult.AppendText("\r\n");
                    for (int j = 4; j < Measured_output18[i].Length; j++)
                    {
                        if (!string.IsNullOrEmpty(Measured_output18[i][j]))
                        {
                            tbResult.AppendText(Measured_output18[i][j]);
                            tbResult.AppendText("\r\n");
                        }
                    }
                    tbResult.AppendText("\r\n");
                }
            }
        }

        /// <summary>
        /// Same immediate save, restore and rebuild as panel 10, on Measured_output19 and
        /// Measured_delSave19. A delete takes back the saved row of its own index.
        /// </summary>
        private void pnDoc19_OnCalcEntityChanged(object sender, _DKoDrawEvents_OnCalcEntityChangedEvent e)
        {
            switch (e.nChangeType)
            {
                case 0: // Add
                case 2: // MoveDown
                case 3: // MoveUp
                    // The clone is made before any column is blanked, so the list keeps the values
                    // as they were at this event.
                    Measured_delSave19.Add((string[])Measured_output19[e.nCalcIndex - 1].Clone());
                    for (int i = 2; i < Measured_output19[e.nCalcIndex - 1].Length; i++)
                    {
                        Measured_output19[e.nCalcIndex - 1][i] = "";
                    }
                    break;
                case 1: // Delete
                case 4: // InsDelete
                    int delIndex = Measured_delSave19.FindIndex(s => s[3] == e.nCalcIndex.ToString());
                    // Breaks without a restore when nothing matches, so a row blanked by an Add
                    // stays hidden.
                    if (delIndex == -1) break;
                    for (int i = 2; i < Measured_output19[e.nCalcIndex - 1].Length; i++)
                    {
                        Measured_output19[e.nCalcIndex - 1][i] = (string)Measured_delSave19[delIndex][i].Clone();
                    }
                    Measured_delSave19.RemoveAt(delIndex);
                    break;
            }
            tbResult.Text = "";
            // The whole listing is rebuilt on every event, and the work grows with the number of
            // rows and columns.
            for (int i = 0; i < Measured_output19.Count; i++)
            {
                if (!string.IsNullOrEmpty(Measured_output19[i][3]))
                {
                    tbResult.AppendText(Measured_output19[i][3] + Measured_output19[i][2]);
                    tbResult.AppendText("\r\n");
                    for (int j = 4; j < Measured_output19[i].Length; j++)
                    {
                        
                        if (!string.IsNullOrEmpty(Measured_output19[i][j]))
                        {
                            tbResult.AppendText(Measured_output19[i][j]);
                            tbResult.AppendText("\r\n");
                        }
                    }
                    tbResult.AppendText("\r\n");
                }
            }
        }

        /// <summary>
        /// Same immediate save, restore and rebuild as panel 10, on Measured_output20 and
        /// Measured_delSave20. A delete takes back the saved row of its own index.
        /// </summary>
        private void pnDoc20_OnCalcEntityChanged(object sender, _DKoDrawEvents_OnCalcEntityChangedEvent e)
        {
            switch (e.nChangeType)
            {
                case 0: // Add
                case 2: // MoveDown
                case 3: // MoveUp
                    // This handler runs on the calling thread, with no Invoke, unlike the panel 8
                    // and 9 watchers.
                    Measured_delSave20.Add((string[])Measured_output20[e.nCalcIndex - 1].Clone());
                    for (int i = 2; i < Measured_output20[e.nCalcIndex - 1].Length; i++)
                    {
                        Measured_output20[e.nCalcIndex - 1][i] = "";
                    }
                    break;
                case 1: // Delete
                case 4: // InsDelete
                    // The == comparison handles a null column 3, whereas the ToString call on
                    // panels 7 to 9 throws on one.
                    int delIndex = Measured_delSave20.FindIndex(s => s[3] == e.nCalcIndex.ToString());
                    if (delIndex == -1) break;
                    for (int i = 2; i < Measured_output20[e.nCalcIndex - 1].Length; i++)
                    {
                        Measured_output20[e.nCalcIndex - 1][i] = (string)Measured_delSave20[delIndex][i].Clone();
                    }
                    Measured_delSave20.RemoveAt(delIndex);
                    break;
            }
            tbResult.Text = "";
            for (int i = 0; i < Measured_output20.Count; i++)
            {
                if (!string.IsNullOrEmpty(Measured_output20[i][3]))
                {
                    // For example, column 3 "2" and column 2 "0.35" give the line "20.35".
                    tbResult.AppendText(Measured_output20[i][3] + Measured_output20[i][2]);
                    tbResult.AppendText("\r\n");
                    for (int j = 4; j < Measured_output20[i].Length; j++)
                    {
                        
                        if (!string.IsNullOrEmpty(Measured_output20[i][j]))
                        {
                            tbResult.AppendText(Measured_output20[i][j]);
                            tbResult.AppendText("\r\n");
                        }
                    }
                    tbResult.AppendText("\r\n");
                }
            }
        }

        /// <summary>
        /// Same immediate save, restore and rebuild as panel 10, on Measured_output21 and
        /// Measured_delSave21. A delete takes back the saved row of its own index.
        /// </summary>
        private void pnDoc21_OnCalcEntityChanged(object sender, _DKoDrawEvents_OnCalcEntityChangedEvent e)
        {
            switch (e.nChangeType)
            {
                case 0: // Add
                case 2: // MoveDown
                case 3: // MoveUp
                    // The row at nCalcIndex - 1 must exist. The list index is not range-checked
                    // before use.
                    Measured_delSave21.Add((string[])Measured_output21[e.nCalcIndex - 1].Clone());
                    for (int i = 2; i < Measured_output21[e.nCalcIndex - 1].Length; i++)
                    {
                        Measured_output21[e.nCalcIndex - 1][i] = "";
                    }
                    break;
                case 1: // Delete
                case 4: // InsDelete
                    // Only copies whose column 3 equals the index text are candidates, and the
                    // earliest one is taken.
                    int delIndex = Measured_delSave21.FindIndex(s => s[3] == e.nCalcIndex.ToString());
                    if (delIndex == -1) break;
                    for (int i = 2; i < Measured_output21[e.nCalcIndex - 1].Length; i++)
                    {
                        Measured_output21[e.nCalcIndex - 1][i] = (string)Measured_delSave21[delIndex][i].Clone();
                    }
                    // Measured_delSave21 shrinks by one for each successful restore.
                    Measured_delSave21.RemoveAt(delIndex);
                    break;
            }
            tbResult.Text = "";
            for (int i = 0; i < Measured_output21.Count; i++)
            {
                if (!string.IsNullOrEmpty(Measured_output21[i][3]))
                {
                    tbResult.AppendText(Measured_output21[i][3] + Measured_output21[i][2]);
                    tbResult.AppendText("\r\n");
                    // Columns 2 and 3 are already in the heading, so the extra lines start at 4.
                    for (int j = 4; j < Measured_output21[i].Length; j++)
                    {
                        
                        if (!string.IsNullOrEmpty(Measured_output21[i][j]))
                        {
                            tbResult.AppendText(Measured_output21[i][j]);
                            tbResult.AppendText("\r\n");
                        }
                    }
                    tbResult.AppendText("\r\n");
                }
            }
        }

        /// <summary>
        /// Same immediate save, restore and rebuild as panel 10, on Measured_output22 and
        /// Measured_delSave22. A delete takes back the saved row of its own index.
        /// </summary>
        private void pnDoc22_OnCalcEntityChanged(object sender, _DKoDrawEvents_OnCalcEntityChangedEvent e)
        {
            switch (e.nChangeType)
            {
                case 0: // Add
                case 2: // MoveDown
                case 3: // MoveUp
                    // A copy of element nCalcIndex - 1 joins Measured_delSave22 before its columns
                    // from 2 on are emptied.
                    Measured_delSave22.Add((string[])Measured_output22[e.nCalcIndex - 1].Clone());
                    for (int i = 2; i < Measured_output22[e.nCalcIndex - 1].Length; i++)
                    {
                        Measured_output22[e.nCalcIndex - 1][i] = "";
                    }
                    break;
                case 1: // Delete
                case 4: // InsDelete
                    // The index is turned to text for the comparison, since column 3 holds
                    // strings.
                    int delIndex = Measured_delSave22.FindIndex(s => s[3] == e.nCalcIndex.ToString());
                    if (delIndex == -1) break;
                    for (int i = 2; i < Measured_output22[e.nCalcIndex - 1].Length; i++)
                    {
                        Measured_output22[e.nCalcIndex - 1][i] = (string)Measured_delSave22[delIndex][i].Clone();
                    }
                    // Dropping the used copy keeps a repeated delete from restoring stale values
                    // twice.
                    Measured_delSave22.RemoveAt(delIndex);
                    break;
            }
            tbResult.Text = "";
            // Every row is visited, but only those with a non-empty column 3 reach tbResult.
            for (int i = 0; i < Measured_output22.Count; i++)
            {
                if (!string.IsNullOrEmpty(Measured_output22[i][3]))
                {
                    tbResult.AppendText(Measured_output22[i][3] + Measured_output22[i][2]);
                    tbResult.AppendText("\r\n");
                    for (int j = 4; j < Measured_output22[i].Length; j++)
                    {
                        
                        if (!string.IsNullOrEmpty(Measured_output22[i][j]))
                        {
                            tbResult.AppendText(Measured_output22[i][j]);
                            tbResult.AppendText("\r\n");
                        }
                    }
                    tbResult.AppendText("\r\n");
                }
            }
        }

        /// <summary>
        /// Same immediate save, restore and rebuild as panel 10, on Measured_output23 and
        /// Measured_delSave23. A delete takes back the saved row of its own index.
        /// </summary>
        private void pnDoc23_OnCalcEntityChanged(object sender, _DKoDrawEvents_OnCalcEntityChangedEvent e)
        {
            switch (e.nChangeType)
            {
                case 0: // Add
                case 2: // MoveDown
                case 3: // MoveUp
                    // The copy keeps all columns, including 0 and 1, though only columns from 2 on
                    // are ever written back.
                    Measured_delSave23.Add((string[])Measured_output23[e.nCalcIndex - 1].Clone());
                    for (int i = 2; i < Measured_output23[e.nCalcIndex - 1].Length; i++)
                    {
                        Measured_output23[e.nCalcIndex - 1][i] = "";
                    }
                    break;
                case 1: // Delete
                case 4: // InsDelete
                    // A result of -1 leaves Measured_output23 untouched for this delete.
                    int delIndex = Measured_delSave23.FindIndex(s => s[3] == e.nCalcIndex.ToString());
                    if (delIndex == -1) break;
                    for (int i = 2; i < Measured_output23[e.nCalcIndex - 1].Length; i++)
                    {
                        Measured_output23[e.nCalcIndex - 1][i] = (string)Measured_delSave23[delIndex][i].Clone();
                    }
                    Measured_delSave23.RemoveAt(delIndex);
                    break;
            }
            tbResult.Text = "";
            // Listing order follows element order, whatever order the events came in.
            for (int i = 0; i < Measured_output23.Count; i++)
            {
                if (!string.IsNullOrEmpty(Measured_output23[i][3]))
                {
                    tbResult.AppendText(Measured_output23[i][3] + Measured_output23[i][2]);
                    tbResult.AppendText("\r\n");
                    for (int j = 4; j < Measured_output23[i].Length; j++)
                    {
                        
                        if (!string.IsNullOrEmpty(Measured_output23[i][j]))
                        {
                            tbResult.AppendText(Measured_output23[i][j]);
                            tbResult.AppendText("\r\n");
                        }
                    }
                    // A blank line ends each listed row of panel 23.
                    tbResult.AppendText("\r\n");
                }
            }
        }

        /// <summary>
        /// Same immediate save, restore and rebuild as panel 10, on Measured_output24 and
        /// Measured_delSave24. A delete takes back the saved row of its own index.
        /// </summary>
        private void pnDoc24_OnCalcEntityChanged(object sender, _DKoDrawEvents_OnCalcEntityChangedEvent e)
        {
            switch (e.nChangeType)
            {
                case 0: // Add
                case 2: // MoveDown
                case 3: // MoveUp
                    // After this step the row's columns 2 and 3 are empty, so the rebuild below
                    // leaves it out.
                    Measured_delSave24.Add((string[])Measured_output24[e.nCalcIndex - 1].Clone());
                    for (int i = 2; i < Measured_output24[e.nCalcIndex - 1].Length; i++)
                    {
                        Measured_output24[e.nCalcIndex - 1][i] = "";
                    }
                    break;
                case 1: // Delete
                case 4: // InsDelete
                    // Matching is on column 3 only. Two copies with the same key are restored
                    // oldest first, one per delete.
                    int delIndex = Measured_delSave24.FindIndex(s => s[3] == e.nCalcIndex.ToString());
                    if (delIndex == -1) break;
                    for (int i = 2; i < Measured_output24[e.nCalcIndex - 1].Length; i++)
                    {
                        Measured_output24[e.nCalcIndex - 1][i] = (string)Measured_delSave24[delIndex][i].Clone();
                    }
                    Measured_delSave24.RemoveAt(delIndex);
                    break;
            }
            // Any earlier text, from this panel or another, is discarded here.
            tbResult.Text = "";
            for (int i = 0; i < Measured_output24.Count; i++)
            {
                if (!string.IsNullOrEmpty(Measured_output24[i][3]))
                {
                    tbResult.AppendText(Measured_output24[i][3] + Measured_output24[i][2]);
                    tbResult.AppendText("\r\n");
                    for (int j = 4; j < Measured_output24[i].Length; j++)
                    {
                        // Null or empty extra columns are skipped, so gaps in a row leave no blank
                        // lines.
                        if (!string.IsNullOrEmpty(Measured_output24[i][j]))
                        {
                            tbResult.AppendText(Measured_output24[i][j]);
                            tbResult.AppendText("\r\n");
                        }
                    }
                    tbResult.AppendText("\r\n");
                }
            }
        }

        /// <summary>
        /// Same immediate save, restore and rebuild as panel 10, on Measured_output25 and
        /// Measured_delSave25. A delete takes back the saved row of its own index.
        /// </summary>
        private void pnDoc25_OnCalcEntityChanged(object sender, _DKoDrawEvents_OnCalcEntityChangedEvent e)
        {
            switch (e.nChangeType)
            {
                case 0: // Add
                case 2: // MoveDown
                case 3: // MoveUp
                    // Index 1 is element 0. An index of 0 or past the end throws before any copy
                    // is stored.
                    Measured_delSave25.Add((string[])Measured_output25[e.nCalcIndex - 1].Clone());
                    for (int i = 2; i < Measured_output25[e.nCalcIndex - 1].Length; i++)
                    {
                        Measured_output25[e.nCalcIndex - 1][i] = "";
                    }
                    break;
                case 1: // Delete
                case 4: // InsDelete
                    // FindIndex on Measured_delSave25 picks the oldest copy keyed by this index.
                    int delIndex = Measured_delSave25.FindIndex(s => s[3] == e.nCalcIndex.ToString());
                    if (delIndex == -1) break;
                    for (int i = 2; i < Measured_output25[e.nCalcIndex - 1].Length; i++)
                    {
                        Measured_output25[e.nCalcIndex - 1][i] = (string)Measured_delSave25[delIndex][i].Clone();
                    }
                    // The restored copy is removed, so Measured_delSave25 holds only copies still
                    // waiting for a delete.
                    Measured_delSave25.RemoveAt(delIndex);
                    break;
            }
            // Runs after every event of panel 25, including ones that matched no copy.
            tbResult.Text = "";
            for (int i = 0; i < Measured_output25.Count; i++)
            {
                if (!string.IsNullOrEmpty(Measured_output25[i][3]))
                {
                    tbResult.AppendText(Measured_output25[i][3] + Measured_output25[i][2]);
                    tbResult.AppendText("\r\n");
                    for (int j = 4; j < Measured_output25[i].Length; j++)
                    {
                        
                        if (!string.IsNullOrEmpty(Measured_output25[i][j]))
                        {
                            tbResult.AppendText(Measured_output25[i][j]);
                            tbResult.AppendText("\r\n");
                        }
                    }
                    // A blank line closes each listed row, as on every panel in this file.
                    tbResult.AppendText("\r\n");
                }
            }
        }
    }
}
