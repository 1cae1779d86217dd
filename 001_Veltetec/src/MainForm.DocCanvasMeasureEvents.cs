using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AxKoDrawLib;
using Veltetec.oTool;
using Veltetec.oComponent;
using OpenCvSharp.Extensions;
using OpenCvSharp;
using System.Threading;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        public FrameClass frame;

        public CalibrationForm cf;
        #region 控件定义
        public ContextMenuStrip mnRightSlideshow;
        public DoctheLowerToolbar DoctheLowerToolbar;
        public ContextMenuStrip mnFullScreenRight;
        #endregion


        string showpictruePath;

        bool IsFullScreen = false;


        List<string[]> MultipleScreen_output1 = new List<string[]>();
        List<string[]> MultipleScreen_delSave1 = new List<string[]>();

        int OnCalcEntityChanged_count;

        public Thread OnCalcEntityChanged_count_oThread;

        List<string[]> Measured_output1 = new List<string[]>();
        List<string[]> Measured_output2 = new List<string[]>();
        List<string[]> Measured_output3 = new List<string[]>();
        private int UI_mode;

        #region doc1事件定义
        private void pnDoc4_OnZoomChanged(object sender, _DKoDrawEvents_OnZoomChangedEvent e)
        {
            DoctheLowerToolbar.Tezoom.Max = 200;
            DoctheLowerToolbar.Tezoom.Min = 5;
            DoctheLowerToolbar.Tezoom.TrackValueChaned -= new EventHandler(DocTezoom_ValueChaned);
            frame.DocZoomValue[4] = DoctheLowerToolbar.Tezoom.Value = e.nZoom;
            DisplayKodrawZoomValueZoomChanged();
            DoctheLowerToolbar.Tezoom.TrackValueChaned += new EventHandler(DocTezoom_ValueChaned);
            if (UI_mode == 1)
            {
                trackZoom.TrackValueChaned -= new EventHandler(trackZoom_TrackValueChaned);
                trackZoom.Min = DoctheLowerToolbar.Tezoom.Min;
                trackZoom.Max = DoctheLowerToolbar.Tezoom.Max;
                trackZoom.Value = DoctheLowerToolbar.Tezoom.Value;
                trackZoom.TrackValueChaned += new EventHandler(trackZoom_TrackValueChaned);
            }
        }
        private void pnDoc1_OnRButtonUP(object sender, _DKoDrawEvents_OnRButtonUPEvent e)
        {
            if (IsFullScreen == true)
            {
                mnFullScreenRight.Show(Control.MousePosition.X, Control.MousePosition.Y);
                mnFullScreenRight.Refresh();
            }
            if (!string.IsNullOrEmpty(showpictruePath))
            {
                mnRightSlideshow.Show(Control.MousePosition.X, Control.MousePosition.Y);
                mnRightSlideshow.Refresh();
            }
        }
        private void pnDoc1_OnCanvasMoving(object sender, _DKoDrawEvents_OnCanvasMovingEvent e)
        {
        }
        private void pnDoc2_OnCanvasMoving(object sender, _DKoDrawEvents_OnCanvasMovingEvent e)
        {
        }
        private void pnDoc3_OnCanvasMoving(object sender, _DKoDrawEvents_OnCanvasMovingEvent e)
        {
        }
        private void pnDoc4_OnCanvasMoving(object sender, _DKoDrawEvents_OnCanvasMovingEvent e)
        {
        }


        private void pnDoc1_OnCreateDemarcate(object sender, _DKoDrawEvents_OnCreateDemarcateEvent e)
        {
            if (cf == null) return;
            if (cf.IsDisposed == true) return;
            cf.cfPix.Text = e.screen_length.ToString();
        }
        private void pnDoc2_OnCreateDemarcate(object sender, _DKoDrawEvents_OnCreateDemarcateEvent e)
        {
            if (cf == null) return;
            if (cf.IsDisposed == true) return;
            cf.cfPix.Text = e.screen_length.ToString();
        }
        private void pnDoc3_OnCreateDemarcate(object sender, _DKoDrawEvents_OnCreateDemarcateEvent e)
        {
            if (cf == null) return;
            if (cf.IsDisposed == true) return;
            cf.cfPix.Text = e.screen_length.ToString();
        }
        private void pnDoc4_OnCreateDemarcate(object sender, _DKoDrawEvents_OnCreateDemarcateEvent e)
        {
            if (cf == null) return;
            if (cf.IsDisposed == true) return;
            cf.cfPix.Text = e.screen_length.ToString();
        }


        private void MultipleScreen_OnAddCalcEntity(object sender, _DKoDrawEvents_OnAddCalcEntityEvent e)
        {
            if (bClearResult != 0)
            {
                tbResult.Text = "";
                bClearResult = 0;

                if (MultipleScreen_output1.Count > 0)
                {
                    for (int i = 0; i < MultipleScreen_output1.Count; i++)
                    {
                        tbResult.AppendText(MultipleScreen_output1[i][3] + MultipleScreen_output1[i][2] + ":");
                        tbResult.AppendText("\r\n");
                        for (int j = 4; j < MultipleScreen_output1[i].Length; j++)
                        {
                            tbResult.AppendText(MultipleScreen_output1[i][j]);
                            tbResult.AppendText("\r\n");
                        }
                        tbResult.AppendText("\r\n");
                    }
                }
            }
            string key;
            string[] varray;
            bool IsRepeat = false;
            key = e.sContent;
            key = key.Replace("length", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            key = key.Replace("perimeter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Perimeter"));
            key = key.Replace("calcCircumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_calcCircumference"));
            key = key.Replace("circumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_circumference"));
            key = key.Replace("radius", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Radius"));
            key = key.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            key = key.Replace("width", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Width"));
            key = key.Replace("height", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Height"));
            key = key.Replace("l_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_LongDiameter"));
            key = key.Replace("s_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_ShortDiameter"));
            key = key.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            key = key.Replace("size", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Area"));
            key = key.Replace("distance", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            varray = key.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            switch (varray[2])
            {
                case "type=48": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt1"); break;
                case "type=49": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt5"); break;
                case "type=50": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt12"); break;
                case "type=51": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt13"); break;
                case "type=52": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt7"); break;
                case "type=53": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt6"); break;
                case "type=54": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt4"); break;
                case "type=55": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt0"); break;
                case "type=56": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt10"); break;
                case "type=57": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9"); break;
                case "type=58": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt16"); break;
                case "type=59": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt2"); break;
                case "type=83": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt8"); break;
                case "type=85": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt15"); break;
                case "type=86": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt14"); break;
                case "type=87": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt19"); break;
                case "type=88": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt18"); break;
                case "type=89": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt17"); break;
                case "type=90": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt3"); break;
                case "type=91": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9"); break;

            }
            varray[3] = varray[3].Replace("index=", "");
            for (int a = 0; a < MultipleScreen_output1.Count; a++)
            {
                if (MultipleScreen_output1[a][3] == varray[3] && MultipleScreen_output1[a][2] == varray[2])
                {
                    IsRepeat = true;
                    break;
                }
            }
            if (IsRepeat) return;
            MultipleScreen_output1.Add(varray);
            tbResult.AppendText(varray[3] + varray[2]);
            tbResult.AppendText("\r\n");
            for (int i = 4; i < varray.Length; i++)
            {
                tbResult.AppendText(varray[i]);
                tbResult.AppendText("\r\n");
            }
            tbResult.AppendText("\r\n");
        }
        public void OnCalcEntityChanged_count_void()
        {
            try
            {
                while (true)
                {
                    int flag = OnCalcEntityChanged_count;
                    DelaySeconds(1);

                    if (flag == OnCalcEntityChanged_count)
                    {
                        this.Invoke((MethodInvoker)delegate
                        {
                        tbResult.Text = "";
                        for (int i = 0; i < MultipleScreen_output1.Count; i++)
                        {
                            if (!string.IsNullOrEmpty(MultipleScreen_output1[i][3]))
                            {
                                if (Application.ProductName == "TalmeLix")
                                {
                                    tbResult.AppendText(MultipleScreen_output1[i][2]);
                                }
                                else
                                {
                                    tbResult.AppendText(MultipleScreen_output1[i][3] + MultipleScreen_output1[i][2]);
                                }
                                tbResult.AppendText("\r\n");
                                for (int j = 4; j < MultipleScreen_output1[i].Length; j++)
                                {
                                    if (!string.IsNullOrEmpty(MultipleScreen_output1[i][j]))
                                    {
                                        tbResult.AppendText(MultipleScreen_output1[i][j]);
                                        tbResult.AppendText("\r\n");
                                    }
                                }
                                tbResult.AppendText("\r\n");
                            }
                        }
                        });
                        OnCalcEntityChanged_count_oThread = null;
                        break;
                    }
                }
                this.Invoke((MethodInvoker)delegate
                {
                MultipleScreen.OnAddCalcEntity -= new _DKoDrawEvents_OnAddCalcEntityEventHandler(MultipleScreen_OnAddCalcEntity);
                MultipleScreen.OnAddCalcEntity += new _DKoDrawEvents_OnAddCalcEntityEventHandler(MultipleScreen_OnAddCalcEntity);
                });
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                OnCalcEntityChanged_count_oThread = null;
                if (!IsDisposed && IsHandleCreated)
                {
                    this.BeginInvoke((MethodInvoker)delegate
                    {
                        MultipleScreen.OnAddCalcEntity -= new _DKoDrawEvents_OnAddCalcEntityEventHandler(MultipleScreen_OnAddCalcEntity);
                        MultipleScreen.OnAddCalcEntity += new _DKoDrawEvents_OnAddCalcEntityEventHandler(MultipleScreen_OnAddCalcEntity);
                    });
                }
            }

        }
        private void MultipleScreen_OnRButtonUP(object sender, _DKoDrawEvents_OnRButtonUPEvent e)
        {
            Console.WriteLine("in");
        }
        private void MultipleScreen_OnCalcEntityChanged(object sender, _DKoDrawEvents_OnCalcEntityChangedEvent e)
        {
            try
            {
                MultipleScreen.OnAddCalcEntity -= new _DKoDrawEvents_OnAddCalcEntityEventHandler(MultipleScreen_OnAddCalcEntity);
                OnCalcEntityChanged_count++;
                switch (e.nChangeType)
                {
                    case 0: // 删除
                    case 2:
                    case 3:
                        MultipleScreen_delSave1.Add((string[])MultipleScreen_output1[e.nCalcIndex - 1].Clone());
                        for (int i = 2; i < MultipleScreen_output1[e.nCalcIndex - 1].Length; i++)
                        {
                            MultipleScreen_output1[e.nCalcIndex - 1][i] = "";
                        }
                        break;
                    case 1: // 恢复删除
                    case 4:
                        int k = -1;
                        for (int index = 0; index < MultipleScreen_delSave1.Count; index++)
                        {
                            if (MultipleScreen_delSave1[index][3].Clone().ToString() == e.nCalcIndex.ToString())
                            {
                                k = index;
                                break;
                            }
                        }
                        if (k != -1)
                        {
                            for (int i = 2; i < MultipleScreen_output1[e.nCalcIndex - 1].Length; i++)
                            {
                                MultipleScreen_output1[e.nCalcIndex - 1][i] = (string)MultipleScreen_delSave1[k][i].Clone();
                            }
                            MultipleScreen_delSave1.RemoveAt(k);
                        }
                        break;
                }
                if (OnCalcEntityChanged_count_oThread == null)
                {
                    OnCalcEntityChanged_count_oThread = new Thread(new ThreadStart(OnCalcEntityChanged_count_void));
                    OnCalcEntityChanged_count_oThread.IsBackground = true;
                    OnCalcEntityChanged_count_oThread.Start();
                }
            }
            catch (Exception ex)
            {
#if DEBUG
                System.Windows.Forms.MessageBox.Show(ex.ToString());
#endif
            }
        }
        private void pnDoc1_OnAddCalcEntity(object sender, _DKoDrawEvents_OnAddCalcEntityEvent e)
        {
            int LayerIndex = 0;
            if (bClearResult != LayerIndex)
            {
                tbResult.Text = "";
                bClearResult = 0;

                if (Measured_output1.Count > 0)
                {
                    for (int i = 0; i < Measured_output1.Count; i++)
                    {
                        tbResult.AppendText(Measured_output1[i][3] + Measured_output1[i][2] + ":");
                        tbResult.AppendText("\r\n");
                        for (int j = 4; j < Measured_output1[i].Length; j++)
                        {
                            tbResult.AppendText(Measured_output1[i][j]);
                            tbResult.AppendText("\r\n");
                        }
                        tbResult.AppendText("\r\n");
                    }
                }
            }
            string key;
            string[] varray;
            bool IsRepeat = false;
            key = e.sContent;
            key = key.Replace("length", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            key = key.Replace("perimeter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Perimeter"));
            key = key.Replace("calcCircumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_calcCircumference"));
            key = key.Replace("circumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_circumference"));
            key = key.Replace("radius", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Radius"));
            key = key.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            key = key.Replace("width", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Width"));
            key = key.Replace("height", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Height"));
            key = key.Replace("l_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_LongDiameter"));
            key = key.Replace("s_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_ShortDiameter"));
            key = key.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            key = key.Replace("size", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Area"));
            key = key.Replace("distance", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            varray = key.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            switch (varray[2])
            {
                case "type=48": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt1"); break;
                case "type=49": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt5"); break;
                case "type=50": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt12"); break;
                case "type=51": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt13"); break;
                case "type=52": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt7"); break;
                case "type=53": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt6"); break;
                case "type=54": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt4"); break;
                case "type=55": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt0"); break;
                case "type=56": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt10"); break;
                case "type=57": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9"); break;
                case "type=58": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt16"); break;
                case "type=59": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt2"); break;
                case "type=83": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt8"); break;
                case "type=85": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt15"); break;
                case "type=86": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt14"); break;
                case "type=87": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt19"); break;
                case "type=88": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt18"); break;
                case "type=89": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt17"); break;
                case "type=90": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt3"); break;
                case "type=91": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9"); break;

            }
            varray[3] = varray[3].Replace("index=", "");
            for (int i = 0; i < Measured_output1.Count; i++)
            {
                if (Measured_output1[i][3] == varray[3] && Measured_output1[i][2] == varray[2])
                {
                    IsRepeat = true;
                    break;
                }
            }
            if (IsRepeat) return;
            Measured_output1.Add(varray);
            tbResult.AppendText(varray[3] + varray[2]);
            tbResult.AppendText("\r\n");
            for (int i = 4; i < varray.Length; i++)
            {
                tbResult.AppendText(varray[i]);
                tbResult.AppendText("\r\n");
            }
            tbResult.AppendText("\r\n");

        }
        #endregion
        #region doc2事件定义
        private void pnDoc2_OnAddCalcEntity(object sender, _DKoDrawEvents_OnAddCalcEntityEvent e)
        {
            int LayerIndex = 1;
            if (bClearResult != LayerIndex)
            {
                tbResult.Text = "";
                bClearResult = 1;
                if (Measured_output2.Count > 0)
                {
                    for (int i = 0; i < Measured_output2.Count; i++)
                    {
                        tbResult.AppendText(Measured_output2[i][3] + Measured_output2[i][2] + ":");
                        tbResult.AppendText("\r\n");
                        for (int j = 4; j < Measured_output2[i].Length; j++)
                        {
                            tbResult.AppendText(Measured_output2[i][j]);
                            tbResult.AppendText("\r\n");
                        }
                        tbResult.AppendText("\r\n");
                    }
                }
            }
            string key;
            string[] varray;
            bool IsRepeat = false;
            key = e.sContent;
            key = key.Replace("length", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            key = key.Replace("perimeter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Perimeter"));
            key = key.Replace("calcCircumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_calcCircumference"));
            key = key.Replace("circumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_circumference"));
            key = key.Replace("radius", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Radius"));
            key = key.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            key = key.Replace("width", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Width"));
            key = key.Replace("height", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Height"));
            key = key.Replace("l_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_LongDiameter"));
            key = key.Replace("s_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_ShortDiameter"));
            key = key.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            key = key.Replace("size", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Area"));
            key = key.Replace("distance", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            varray = key.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            switch (varray[2])
            {
                case "type=48": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt1"); break;
                case "type=49": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt5"); break;
                case "type=50": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt12"); break;
                case "type=51": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt13"); break;
                case "type=52": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt7"); break;
                case "type=53": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt6"); break;
                case "type=54": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt4"); break;
                case "type=55": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt0"); break;
                case "type=56": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt10"); break;
                case "type=57": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9"); break;
                case "type=58": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt16"); break;
                case "type=59": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt2"); break;
                case "type=83": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt8"); break;
                case "type=85": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt15"); break;
                case "type=86": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt14"); break;
                case "type=87": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt19"); break;
                case "type=88": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt18"); break;
                case "type=89": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt17"); break;
                case "type=90": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt3"); break;
                case "type=91": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9"); break;

            }
            varray[3] = varray[3].Replace("index=", "");
            for (int i = 0; i < Measured_output2.Count; i++)
            {
                if (Measured_output2[i][3] == varray[3] && Measured_output2[i][2] == varray[2])
                {
                    IsRepeat = true;
                    break;
                }
            }
            if (IsRepeat) return;
            Measured_output2.Add(varray);
            tbResult.AppendText(varray[3] + varray[2]);
            tbResult.AppendText("\r\n");
            for (int i = 4; i < varray.Length; i++)
            {
                tbResult.AppendText(varray[i]);
                tbResult.AppendText("\r\n");
            }
            tbResult.AppendText("\r\n");
        }
        #endregion


        #region doc3事件定义
        private void pnDoc3_OnAddCalcEntity(object sender, _DKoDrawEvents_OnAddCalcEntityEvent e)
        {
            int LayerIndex = 2;
            if (bClearResult != LayerIndex)
            {
                tbResult.Text = "";
                bClearResult = 2;

                if (Measured_output3.Count > 0)
                {
                    for (int i = 0; i < Measured_output3.Count; i++)
                    {
                        tbResult.AppendText(Measured_output3[i][3] + Measured_output3[i][2] + ":");
                        tbResult.AppendText("\r\n");
                        for (int j = 4; j < Measured_output3[i].Length; j++)
                        {
                            tbResult.AppendText(Measured_output3[i][j]);
                            tbResult.AppendText("\r\n");
                        }
                        tbResult.AppendText("\r\n");
                    }
                }
            }
            string key;
            string[] varray;
            bool IsRepeat = false;
            key = e.sContent;
            key = key.Replace("length", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            key = key.Replace("perimeter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Perimeter"));
            key = key.Replace("calcCircumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_calcCircumference"));
            key = key.Replace("circumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_circumference"));
            key = key.Replace("radius", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Radius"));
            key = key.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            key = key.Replace("width", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Width"));
            key = key.Replace("height", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Height"));
            key = key.Replace("l_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_LongDiameter"));
            key = key.Replace("s_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_ShortDiameter"));
            key = key.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            key = key.Replace("size", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Area"));
            key = key.Replace("distance", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            varray = key.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            switch (varray[2])
            {
                case "type=48": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt1"); break;
                case "type=49": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt5"); break;
                case "type=50": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt12"); break;
                case "type=51": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt13"); break;
                case "type=52": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt7"); break;
                case "type=53": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt6"); break;
                case "type=54": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt4"); break;
                case "type=55": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt0"); break;
                case "type=56": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt10"); break;
                case "type=57": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9"); break;
                case "type=58": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt16"); break;
                case "type=59": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt2"); break;
                case "type=83": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt8"); break;
                case "type=85": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt15"); break;
                case "type=86": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt14"); break;
                case "type=87": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt19"); break;
                case "type=88": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt18"); break;
                case "type=89": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt17"); break;
                case "type=90": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt3"); break;
                case "type=91": varray[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9"); break;

            }
            varray[3] = varray[3].Replace("index=", "");
            for (int i = 0; i < Measured_output3.Count; i++)
            {
                if (Measured_output3[i][3] == varray[3] && Measured_output3[i][2] == varray[2])
                {
                    IsRepeat = true;
                    break;
                }
            }
            if (IsRepeat) return;
            Measured_output3.Add(varray);
            tbResult.AppendText(varray[3] + varray[2]);
            tbResult.AppendText("\r\n");
            for (int i = 4; i < varray.Length; i++)
            {
                tbResult.AppendText(varray[i]);
                tbResult.AppendText("\r\n");
            }
            tbResult.AppendText("\r\n");
        }
        #endregion
    }
}
