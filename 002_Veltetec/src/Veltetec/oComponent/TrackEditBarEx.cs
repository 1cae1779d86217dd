/*
 * Combines an oTrackBar slider and a NumTextBox into one UserControl whose Value is the slider's
 * integer step. A second box, textBox1, with the unit label textbxtlab1 beside it, can take
 * numBox's place to show an exposure or gain reading. A step becomes display text in one of two
 * ways: through the optional mValueTextDic (step to double), or in table mode through
 * TeExposureToExposureValue, which picks a hard-coded table by ExpType and DisplayMode. Text goes
 * back to a step when the user presses Enter or 'l' in a box, or when numBox raises
 * TextValueChaned: the number is clamped, snapped to the nearest table entry, and that entry's
 * step becomes track.Value. Dragging the slider only rewrites the text, and releasing the mouse
 * raises TrackValueChaned and then MouseUp. numBox_TextValueChaned is attached only by the slider
 * handlers, which detach it around their own writes to numBox so that a refresh does not feed back
 * into the slider.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using System.Collections.Generic;

namespace Veltetec.oComponent
{
    /// <summary>
    /// 组合控件,包含1个oTrackBar 滚动条控件，一个NumTextBox文本框
    /// </summary>
    [DefaultEvent("TrackValueChaned")]
    public class TrackEditBarEx : UserControl
    {
        #region control member
        /// <summary>
        /// 指示是否百分比显示
        /// </summary>
        bool percentMode;
        /// <summary>
        /// Read only by track_SizeChanged, where 2 reserves 100 pixels on the right for the value
        /// box and every other value reserves 85. A new value has no effect until the next
        /// SizeChanged of this control, because nothing else re-runs the layout.
        /// </summary>
        public int IsImageMode = 0;
        public static string Pttp_DVS_MACHINE_TYPE_select_static;
        /// <summary>
        /// 滚动条控件
        /// </summary>
        public oTrackBar track;
        /// <summary>
        /// 文本输入框
        /// </summary>
        public NumTextBox numBox;
        /// <summary>
        /// Step-to-value table for the IMX678 type. Its keys run without gaps from 0 to 447 and its
        /// values rise with the key, from 10 to 10000000. TeExposureToExposureValue reads it
        /// directly. TextBoxInput_IMX678 clamps to First().Value and Last().Value, which are the
        /// smallest and largest values only because the entries are listed in rising order.
        /// DisplayTextbox1 divides an entry by 1000 and labels it ms, so step 18 (100) shows as
        /// 0.10 and step 74 (700) as 0.70. Typing 0.7 with the ms label multiplies back to 700 and
        /// lands on step 74 again.
        /// </summary>
        public static Dictionary<int, int> IMX678Exp_Dic = new Dictionary<int, int>() {
           {0 ,10 },{1 ,15 },{2 ,20 },{3 ,25 },{4 ,30 },{5 ,35 },{6 ,40 },{7 ,45 },{8 ,50 },{9 ,55 },{10 ,60 },{11 ,65 },{12 ,70 },{13 ,75 },{14 ,80 },{15 ,85 },{16 ,90 },{17 ,95 },{18 ,100 },{19 ,110 },{20 ,120 },{21 ,130 },{22 ,140 },{23 ,150 },{24 ,160 },{25 ,170 },{26 ,180 },{27 ,190 },{28 ,200 },{29 ,210 },{30 ,220 },{31 ,230 },{32 ,240 },{33 ,250 },{34 ,260 },{35 ,270 },{36 ,280 },{37 ,290 },{38 ,300 },{39 ,310 },{40 ,320 },{41 ,330 },{42 ,340 },{43 ,350 },{44 ,360 },{45 ,370 },{46 ,380 },{47 ,390 },{48 ,400 },{49 ,410 },{50 ,420 },{51 ,430 },{52 ,440 },{53 ,445 },{54 ,450 },{55 ,460 },{56 ,470 },{57 ,480 },{58 ,490 },{59 ,500 },{60 ,510 },{61 ,520 },{62 ,530 },{63 ,540 },{64 ,550 },{65 ,560 },{66 ,570 },{67 ,580 },{68 ,590 },{69 ,600 },{70 ,620 },{71 ,640 },{72 ,660 },{73 ,680 },{74 ,700 },{75 ,720 },{76 ,740 },{77 ,760 },{78 ,780 },{79 ,800 },{80 ,820 },{81 ,840 },{82 ,860 },{83 ,880 },{84 ,900 },{85 ,930 },{86 ,960 },{87 ,990 },{88 ,1020 },{89 ,1080 },{90 ,1140 },{91 ,1200 },{92 ,1260 },{93 ,1320 },{94 ,1380 },{95 ,1440 },{96 ,1500 },{97 ,1560 },{98 ,1620 },{99 ,1680 },{100 ,1760 },{101 ,1840 },{102 ,1920 },{103 ,2100 },{104 ,2280 },{105 ,2460 },{106 ,2640 },{107 ,2820 },{108 ,3000 },{109 ,3180 },{110 ,3360 },{111 ,3540 },{112 ,3720 },{113 ,3900 },{114 ,4180 },{115 ,4460 },{116 ,4700 },{117 ,4940 },{118 ,5180 },{119 ,5420 },{120 ,5690 },{121 ,5960 },{122 ,6230 },{123 ,6500 },{124 ,6800 },{125 ,7200 },{126 ,7600 },{127 ,8000 },{128 ,8400 },{129 ,8800 },{130 ,9200 },{131 ,9600 },{132 ,10000 },{133 ,10500 },{134 ,11000 },{135 ,11500 },{136 ,12000 },{137 ,12500 },{138 ,13000 },{139 ,13800 },{140 ,14600 },{141 ,15400 },{142 ,16200 },{143 ,17500 },{144 ,18800 },{145 ,20100 },{146 ,21400 },{147 ,22700 },{148 ,24000 },{149 ,25300 },{150 ,26600 },{151 ,27900 },{152 ,29200 },{153 ,30500 },{154 ,31800 },{155 ,33100 },{156 ,34400 },{157 ,35700 },{158 ,38000 },{159 ,40000 },{160 ,42000 },{161 ,44000 },{162 ,46000 },{163 ,48000 },{164 ,50000 },{165 ,52500 },{166 ,55000 },{167 ,57500 },{168 ,60000 },{169 ,63000 },{170 ,66000 },{171 ,69000 },{172 ,72000 },{173 ,75000 },{174 ,78000 },{175 ,82000 },{176 ,86000 },{177 ,90000 },{178 ,94000 },{179 ,99000 },{180 ,104000 },{181 ,109000 },{182 ,114000 },{183 ,119000 },{184 ,124000 },{185 ,129000 },{186 ,134000 },{187 ,139000 },{188 ,144000 },{189 ,149000 },{190 ,154000 },{191 ,159000 },{192 ,164000 },{193 ,169000 },{194 ,174000 },{195 ,180000 },{196 ,186000 },{197 ,192000 },{198 ,198000 },{199 ,204000 },{200 ,210000 },{201 ,218000 },{202 ,226000 },{203 ,234000 },{204 ,242000 },{205 ,250000 },{206 ,258000 },{207 ,266000 },{208 ,274000 },{209 ,282000 },{210 ,298000 },{211 ,315000 },{212 ,333000 },{213 ,351000 },{214 ,369000 },{215 ,387000 },{216 ,405000 },{217 ,423000 },{218 ,442000 },{219 ,462000 },{220 ,482000 },{221 ,502000 },{222 ,528000 },{223 ,554000 },{224 ,580000 },{225 ,606000 },{226 ,632000 },{227 ,680000 },{228 ,728000 },{229 ,776000 },{230 ,824000 },{231 ,872000 },{232 ,920000 },{233 ,980000 },{234 ,1000000 },{235 ,1100000 },{236 ,1200000 },{237 ,1300000 },{238 ,1400000 },{239 ,1500000 },{240 ,1600000 },{241 ,1700000 },{242 ,1800000 },{243 ,1900000 },{244 ,2000000 },{245 ,2100000 },{246 ,2200000 },{247 ,2300000 },{248 ,2450000 },{249 ,2600000 },{250 ,2750000 },{251 ,2900000 },{252 ,3050000 },{253 ,3200000 },{254 ,3450000 },{255 ,3700000 },{256 ,3950000 },{257 ,4200000 },{258 ,4250000 },{259 ,4300000 },{260 ,4350000 },{261 ,4400000 },{262 ,4450000 },{263 ,4500000 },{264 ,4520000 },{265 ,4550000 },{266 ,4580000 },{267 ,4610000 },{268 ,4640000 },{269 ,4670000 },{270 ,4700000 },{271 ,4730000 },{272 ,4760000 },{273 ,4790000 },{274 ,4820000 },{275 ,4850000 },{276 ,4880000 },{277 ,4910000 },{278 ,4940000 },{279 ,4970000 },{280 ,5000000 },{281 ,5030000 },{282 ,5060000 },{283 ,5090000 },{284 ,5120000 },{285 ,5150000 },{286 ,5180000 },{287 ,5210000 },{288 ,5240000 },{289 ,5270000 },{290 ,5300000 },{291 ,5330000 },{292 ,5360000 },{293 ,5390000 },{294 ,5420000 },{295 ,5450000 },{296 ,5480000 },{297 ,5510000 },{298 ,5540000 },{299 ,5570000 },{300 ,5600000 },{301 ,5630000 },{302 ,5660000 },{303 ,5690000 },{304 ,5720000 },{305 ,5750000 },{306 ,5780000 },{307 ,5810000 },{308 ,5840000 },{309 ,5870000 },{310 ,5900000 },{311 ,5930000 },{312 ,5960000 },{313 ,5990000 },{314 ,6020000 },{315 ,6050000 },{316 ,6080000 },{317 ,6110000 },{318 ,6140000 },{319 ,6170000 },{320 ,6200000 },{321 ,6230000 },{322 ,6260000 },{323 ,6290000 },{324 ,6320000 },{325 ,6350000 },{326 ,6380000 },{327 ,6410000 },{328 ,6440000 },{329 ,6470000 },{330 ,6500000 },{331 ,6530000 },{332 ,6560000 },{333 ,6590000 },{334 ,6620000 },{335 ,6650000 },{336 ,6680000 },{337 ,6710000 },{338 ,6740000 },{339 ,6770000 },{340 ,6800000 },{341 ,6830000 },{342 ,6860000 },{343 ,6890000 },{344 ,6920000 },{345 ,6950000 },{346 ,6980000 },{347 ,7010000 },{348 ,7040000 },{349 ,7070000 },{350 ,7100000 },{351 ,7130000 },{352 ,7160000 },{353 ,7190000 },{354 ,7220000 },{355 ,7250000 },{356 ,7280000 },{357 ,7310000 },{358 ,7340000 },{359 ,7370000 },{360 ,7400000 },{361 ,7430000 },{362 ,7460000 },{363 ,7490000 },{364 ,7520000 },{365 ,7550000 },{366 ,7580000 },{367 ,7610000 },{368 ,7640000 },{369 ,7670000 },{370 ,7700000 },{371 ,7730000 },{372 ,7760000 },{373 ,7790000 },{374 ,7820000 },{375 ,7850000 },{376 ,7880000 },{377 ,7910000 },{378 ,7940000 },{379 ,7970000 },{380 ,8000000 },{381 ,8030000 },{382 ,8060000 },{383 ,8090000 },{384 ,8120000 },{385 ,8150000 },{386 ,8180000 },{387 ,8210000 },{388 ,8240000 },{389 ,8270000 },{390 ,8300000 },{391 ,8330000 },{392 ,8360000 },{393 ,8390000 },{394 ,8420000 },{395 ,8450000 },{396 ,8480000 },{397 ,8510000 },{398 ,8540000 },{399 ,8570000 },{400 ,8600000 },{401 ,8630000 },{402 ,8660000 },{403 ,8690000 },{404 ,8720000 },{405 ,8750000 },{406 ,8780000 },{407 ,8810000 },{408 ,8840000 },{409 ,8870000 },{410 ,8900000 },{411 ,8930000 },{412 ,8960000 },{413 ,8990000 },{414 ,9020000 },{415 ,9050000 },{416 ,9080000 },{417 ,9110000 },{418 ,9140000 },{419 ,9170000 },{420 ,9200000 },{421 ,9230000 },{422 ,9260000 },{423 ,9290000 },{424 ,9320000 },{425 ,9350000 },{426 ,9380000 },{427 ,9410000 },{428 ,9440000 },{429 ,9470000 },{430 ,9500000 },{431 ,9530000 },{432 ,9560000 },{433 ,9590000 },{434 ,9620000 },{435 ,9650000 },{436 ,9680000 },{437 ,9710000 },{438 ,9740000 },{439 ,9770000 },{440 ,9800000 },{441 ,9830000 },{442 ,9860000 },{443 ,9890000 },{444 ,9920000 },{445 ,9950000 },{446 ,9980000 },{447 ,10000000 }};
        /// <summary>
        /// 是否显示数据类型 例如ExpTime Gain 默认不显示 如果显示成true
        /// </summary>
        bool Is_numBox_DislayTableValue = false;
        /// <summary>
        /// 1显示曝光时间 2是显示Gain ISO 默认是1 
        /// </summary>
        int DisplayMode = 1;
        /// <summary>
        /// Holds a DVS_MACHINE_TYPE value as a plain int, compared through casts. The default, 82,
        /// is the same number the designer writes into track.Exptype. It chooses the table in
        /// TeExposureToExposureValue and decides whether key presses take the IMX678 path. 82
        /// matches none of the named branches there, so it gets the fallback exposure and gain
        /// tables.
        /// </summary>
        int ExpType = (int)DVS_MACHINE_TYPE.USBCamer1200Network;
        /// <summary>
        /// Exposure types passed to Exptype as ints. The code in this class branches only on
        /// IMX482_1, IMX174_Fps30, IMX147_2 and IMX678. Any other member, and any int that is not a
        /// member at all, falls through to the last table of each display mode in
        /// TeExposureToExposureValue. Keep new values distinct from the existing ones, since the
        /// branches compare raw numbers.
        /// </summary>
        public enum DVS_MACHINE_TYPE
        {
            //机型类型
            HH5001C = 0,
            HH5002H = 1,
            HH5001D = 2,
            HH5004C = 3,
            HH5104 = 4,
            HH5108 = 5,
            HH6104 = 6,
            HH5200 = 16,
            /// <summary>
            /// Refers forward to HH5201DI, which C# allows inside an enum, so HH5201 and HH5201DI
            /// both equal 17. With two names on one value, Enum.ToString and Enum.GetName for 17
            /// may return either name, while Enum.Parse of either name gives 17.
            /// </summary>
            HH5201 = HH5201DI,
            HH5201DI = 17,
            HH5201CI = 18,
            HH5201MI = 19,
            HH5201C = 32, //EPC
            HH5201D = 33,
            HH5202C = 34,
            HH5202H = 35,
            HH5204C = 36,
            HH5204D = 37,
            HH5301 = 48,
            HH5700 = 53,
            HH9800CI = 64,
            HH9800MI = 65,
            HH9800MIX = 66,
            HH9800CIX = 67,		   // for Remote
            HH9800CIH = 68,		// 9800CIX with HDMI
            HH5801C = 69,
            HH5801D = 70,
            HH5802C = 71,
            HH5802H = 72,
            HH5802D = 73,
            HH5804C = 74,
            HH5804H = 75,
            HH5804D = 76,
            HH7000 = 80,
            G34K = 81,
            /// <summary>
            /// 82 is the starting value of ExpType and the designer's track.Exptype. It has no
            /// branch of its own, so it uses the fallback tables.
            /// </summary>
            USBCamer1200Network = 82,
            USBCamer1200APP = 83,
            IMX147_1 = 84, //包括HH5201MI,HH9800MI,HH5002H
            IMX482_1 = 85,
            IMX412_2 = 86, //包括HH5201CI,HH9800CI,HH5002C
            IMX147_2 = 87,
            /// <summary>
            /// IMX174_1 (88) is a separate member from IMX174_Fps30. Only IMX174_Fps30 has its own
            /// exposure table here, so 88 displays through the fallback table.
            /// </summary>
            IMX174_1 = 88, //IMX174_Fps120
            /// <summary>
            /// 0x2000 is 8192, well outside the run of small numbers used by the other sensor
            /// members. Exptype must be set to exactly this value to select the IMX174_Fps30
            /// exposure table.
            /// </summary>
            IMX174_Fps30 = 0x2000,
            /// <summary>
            /// 89 routes Enter and 'l' commits through TextBoxInput_IMX678, exposure readings
            /// through IMX678Exp_Dic, and the displayed text through the two-decimal ms format in
            /// DisplayTextbox1.
            /// </summary>
            IMX678 = 89,
            /// <summary>
            /// 0x1000 and 0x1001 are 4096 and 4097. No branch in this class tests them, so both
            /// types display through the fallback exposure and gain tables.
            /// </summary>
            TeacherCameraUSB1200 = 0x1000,
            TeacherCameraUSBTuPu = 0x1001,
        }
        /// <summary>
        /// track的数值
        /// </summary>
        struct d<T1, T2>
        {
            /// <summary>
            /// Value carries a candidate table entry and Difference its absolute distance from the
            /// target. Each nearest-value query builds one d per entry, orders by Difference and
            /// reads Value back from the first element. OrderBy is a stable sort, so when two
            /// entries are equally near, the one listed first wins.
            /// </summary>
            public T1 Value;
            public T2 Difference;
            /// <summary>
            /// Positional constructor used by the LINQ projections in the nearest-value searches.
            /// </summary>
            public d(T1 p1, T2 p2)
            {
                Value = p1;
                Difference = p2;
            }
        }
        /// <summary>
        /// 为true时不刷新曝光时间文本框
        /// </summary>
        public bool IsNoRefishtextBox1_ExpTime = false;
        /// <summary>
        /// Turns text typed into textBox1 for the IMX678 type into a slider step. The text is read
        /// as a number in the unit named by textbxtlab1 and scaled so that the us label gives a
        /// factor of 1. It is then clamped to the table's range and snapped to the nearest entry of
        /// IMX678Exp_Dic, and that entry's key becomes track.Value. Reached only from
        /// textBox1_KeyPress, on Enter or 'l' while table display is on.
        /// </summary>
        private void TextBoxInput_IMX678()
        {
            // The starting 1000 is overwritten by every branch below. The factors are us 1, ms
            // 1000, and 1000000 for any other label text, including an empty label.
            int vunit = 1000; //1ms1000us1s1000000;
            // DisplayTextbox1 writes ms into this label for IMX678, so the ms factor is the normal
            // path. Any other text the label may hold falls to the last branch.
            string expType = textbxtlab1.Text;
            if (expType == "us")
            {
                vunit = 1;
            }
            else if (expType == "ms")
            {
                vunit = 1000;
            }
            else
            {
                vunit = 1000000;
            }
            // float.Parse uses the current culture and throws FormatException on text that is not
            // a number. When the key came from textBox1, textBox1_KeyPress has already returned
            // for non-numeric text before calling here.
            float targetValue = float.Parse(textBox1.Text);
            // Example: 0.7 with the ms label gives 0.7 × 1000 = 700. The cast truncates toward
            // zero, so a fractional product such as 12.5 becomes 12 before the search.
            int expTime = (int)(targetValue * vunit); //根据输入找到与之匹配的track的值
                                                      //保证其值在指定范围内
            int minExpTime = IMX678Exp_Dic.First().Value;
            int maxExpTime = IMX678Exp_Dic.Last().Value;
            expTime = Math.Max(expTime, minExpTime);
            expTime = Math.Min(expTime, maxExpTime);
            //在表格中找到距离最近的另一个值
            int targetKey = 1;
            var values = IMX678Exp_Dic.Values.ToArray();
            // Every table value is paired with its distance from expTime, the pairs are sorted by
            // distance, and the first value is taken. Example: 105 is 5 away from both 100 (step
            // 18) and 110 (step 19). OrderBy keeps table order for ties, so 100 wins and the step
            // is 18.
            var nearestValue = (
                from p in values
                select new d<int, int>(p, Math.Abs(p - expTime))
                ).OrderBy(p => p.Difference).First().Value;
            // Reverse lookup from value to key. nearestValue came out of the table, so a match
            // exists, and the table values are all different, so the key is unique. The starting 1
            // of targetKey is always replaced here.
            targetKey = IMX678Exp_Dic.FirstOrDefault(item => item.Value == nearestValue).Key;
            // Assigning only on change leaves track alone when the snapped step is the one it
            // already holds.
            if (track.Value != targetKey)
            {
                track.Value = targetKey;
            }
            // Called even when the step did not move, so every commit raises TrackValueChaned. It
            // also rewrites numBox and textBox1 from the snapped step. For example, 0.105 ms comes
            // back as 0.10, the reading of step 18.
            track_TrackValueChaned(track, null);
        }

        /// <summary>
        /// 根据值找出字典的键名称；如果该名称不是很精确， 则尽量接近最大的键
        /// </summary>
        /// <param name="in_text"></param>
        /// <param name="in_dic"></param>
        /// <returns></returns>
        int DicKeyFromText(string in_text, Dictionary<int, double> in_dic)
        {
            double tmp = Convert.ToDouble(in_text);
            // First and Last follow the dictionary's enumeration order, so these are the lowest
            // and highest values only when the entries were added in rising order. Values.Min and
            // Values.Max, as used by the ValueTextDic setter, do not depend on order.
            double doubleMin = in_dic.First().Value, doubleMax = in_dic.Last().Value;
            double value = tmp;
            //保证其值在指定范围内
            if (value < doubleMin)
                value = doubleMin;
            if (value > doubleMax)
                value = doubleMax;
            //在表格中找到距离最近的另一个值
            var values = in_dic.Values.ToArray();
            // Example with {0: 0.5, 1: 1.0, 2: 2.0}: text 1.6 is 1.1, 0.6 and 0.4 away, so 2.0 is
            // nearest and key 2 is returned. Text 5 is first clamped to 2.0 and also gives key 2.
            // Equal distances keep dictionary order.
            var nearestValue = (
                from p in values
                select new d<double, double>(p, Math.Abs(p - value))
                ).OrderBy(p => p.Difference).First().Value;
            // The key is read from mValueTextDic, the dictionary the only caller passes in. If
            // several keys share the nearest value, the first in enumeration order is returned.
            // First throws InvalidOperationException if no entry matches.
            return mValueTextDic.Where(item => item.Value == nearestValue).First().Key;
        }


        #endregion
        #region 自定义事件 TrackValueChaned
        /// <summary>
        /// 定义控件的事件名称和委托
        /// </summary>
        [Category("Custom"), Description("滑动值改变后发生")]
        public event EventHandler TrackValueChaned;
        #endregion

        #region ctor
        /// <summary>
        /// 构造函数
        /// </summary>
        public TrackEditBarEx()
        {
            //initialize member
            InitializeComponent();
            // Allows a BackColor whose alpha is below 255. Without this style, WinForms rejects a
            // transparent back color on the control with ArgumentException.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.DoubleBuffered = true;
            // UserPaint with OptimizedDoubleBuffer paints through an off-screen buffer, which
            // reduces flicker when the slider is redrawn during drags.
            SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
            // Must follow InitializeComponent. InitMembers reads and wires numBox, track and
            // textBox1, which stay null until the designer code creates them, so swapping the two
            // calls would throw NullReferenceException.
            InitMembers();
        }
        #endregion

        #region private methods+event handler
        /// <summary>
        /// initialize member
        /// </summary>
        private void InitMembers()
        {
            // Starts numBox with the slider's text, which the designer sets to 0, so both children
            // agree before any event has run.
            numBox.Text = track.Text;

            // Builds a border style with all four lines shown: white normally and when active,
            // gray while flashing. It is assigned to both numBox and textBox1, replacing the
            // border-less styles set in InitializeComponent, so the box looks the same when the
            // two swap places in table mode.
            TTextBoxBorderRenderStyle bs = new TTextBoxBorderRenderStyle();
            bs.ShowBottomLine = true;
            bs.ShowLeftLine = true;
            bs.ShowRightLine = true;
            bs.ShowTopLine = true;
            bs.LineColor = Color.FromArgb(255, 255, 255);
            bs.ActiveLineColor = Color.FromArgb(255, 255, 255);
            bs.FlashLineColor = Color.FromArgb(109, 109, 109);
            numBox.BorderRenderStyle = bs;
            textBox1.BorderRenderStyle = bs;
            // PercentMode starts off. The % label stays hidden as the designer left it, and Min
            // and Max are not forced to 0..100.
            percentMode = false;
            // The slider commits on mouse release: MouseUp runs track_TrackValueChaned, which
            // raises TrackValueChaned, and then track_MouseUp, which raises this control's MouseUp.
            // During a drag, track_MouseMove only rewrites the text.
            track.MouseUp += track_TrackValueChaned;
            track.MouseUp += track_MouseUp;
            track.MouseMove += track_MouseMove;
            // numBox and textBox1 share textBox1_KeyPress. The handler decides what to do from the
            // sender's text, the exposure type and the table-display flag, not from which box sent
            // the key.
            numBox.KeyPress += textBox1_KeyPress;
            // Keeps textBox1 on numBox's position and size, because in table mode textBox1 is
            // drawn in numBox's place and must follow it when layout moves or resizes numBox.
            numBox.LocationChanged += numBox_LocationChanged;
            numBox.SizeChanged += numBox_SizeChanged;
            // Limits how many characters the user can type into numBox. A WinForms MaxLength does
            // not limit text assigned in code, so the refresh paths can still write longer text.
            numBox.MaxLength = 5;
            // Removing before adding keeps a single subscription even if InitMembers runs more
            // than once. Removing a handler that is not attached does nothing.
            textBox1.KeyPress -= textBox1_KeyPress;
            textBox1.KeyPress += textBox1_KeyPress;
            // Key downs from both children are republished as this control's KeyDown, with this
            // control as sender.
            track.KeyDown += track_KeyDown;
            numBox.KeyDown += numBox_KeyDown;
            // Layout is recomputed on every resize of this control. The handler detaches and
            // re-attaches itself while it runs.
            SizeChanged += track_SizeChanged;
        }
        /// <summary>
        /// 检验输入值numBox是否合法:只接受整数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Both numBox and textBox1 reach this handler. If the sender does not convert to
            // TextBoxExljt, tb is null, the method returns, and the key reaches the box
            // unfiltered.
            var tb = sender as TextBoxExljt;
            // The && terms bind tighter than ||. The method returns when tb is null, or when the
            // current text is not a number and the key is Enter ('\r') or 'l', so an empty box or a
            // lone separator commits nothing and the old value stays. Other keys on such text
            // still go through the character filter below.
            if (tb == null || !int.TryParse(tb.Text, out int intval) && !float.TryParse(tb.Text, out float floatval) && (e.KeyChar == '\r' || e.KeyChar == 'l'))
                return;

            // For IMX678 no character filtering runs. Enter or 'l' commits through
            // TextBoxInput_IMX678 only while table display is on. Every other key, and a commit
            // key while table display is off, passes to the box unchanged.
            if (ExpType == (int)DVS_MACHINE_TYPE.IMX678)
            {
                if ((e.KeyChar == '\r' || e.KeyChar == 'l') && Is_numBox_DislayTableValue == true)
                {
                    TextBoxInput_IMX678();
                }
            }
            else
            {
                // Enter ('\r') and the letter 'l' both commit the typed value. They are tested
                // before the filter below, so these two keys never reach the e.Handled assignment.
                if (e.KeyChar == '\r' || e.KeyChar == 'l')
                {
                    if (Is_numBox_DislayTableValue == true)
                    {
                        // With table display on, the text is matched to the nearest step of the
                        // active table by GetStringToExpValue. Example with the fallback exposure
                        // table and DislayMODE 1: 5.0 becomes 500, whose nearest entry is 504, so
                        // Value becomes 99.
                        int expvalue = 0;
                        expvalue = GetStringToExpValue(tb.Text);
                        Value = expvalue;
                    }
                    else
                    {
                        // With a value table, numBox text is a table value and is snapped to the
                        // nearest entry's key. Without one, the text is a step number and the
                        // cast truncates, as in numBox_TextValueChaned, so "3.7" selects step 3.
                        if (mValueTextDic != null)
                        {
                            // Snaps the table value in numBox to a step. Value is assigned only
                            // when it changes, which skips the setter's rewrite of numBox and the
                            // table view when the step is already right.
                            int intkey = DicKeyFromText(numBox.Text, mValueTextDic);
                            if (Value != intkey)
                            {
                                Value = intkey;
                            }
                        }
                        else
                            Value = (int)Convert.ToDouble(numBox.Text);
                    }
                    // Runs even when the step did not change, so every commit raises
                    // TrackValueChaned and refreshes the text. Focus then moves to the slider and
                    // leaves the box, so a second Enter goes to the slider rather than the box.
                    track_TrackValueChaned(track, null);
                    track.Focus();
                }
                else
                {
                    // Control characters, such as Backspace, pass unfiltered so editing keys keep
                    // working.
                    if (char.IsControl(e.KeyChar))
                        return;
                    // Accepts ASCII digits. char.IsDigit also accepts other Unicode decimal
                    // digits, such as U+0660, whose codes exceed 255, and the mask test rejects
                    // those.
                    if (char.IsDigit(e.KeyChar) && (e.KeyChar & 0xFF) == e.KeyChar)
                        return;
                    // Rereads the sender as a TextBox to inspect its current text for a separator
                    // already typed.
                    System.Windows.Forms.TextBox tb1 = sender as TextBox;
                    string str = tb1.Text;
                    // A dot or a comma is allowed only while the text has neither, so at most one
                    // separator of either kind can be typed. The parse calls elsewhere use the
                    // current culture, which decides which of the two is read as the decimal
                    // point.
                    if (e.KeyChar == '.' || e.KeyChar == ',')
                    {
                        if (!(str.Contains('.') || str.Contains(',')))
                            return;
                    }
                    // Swallows every key not let through above, such as '-', letters other than
                    // 'l', spaces and a second separator.
                    e.Handled = true;
                }
            }

        }


        /// <summary>
        /// 大小改变后，自动调整track和numBox的大小和位置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void track_SizeChanged(object sender, EventArgs e)
        {
            // Detached while the layout runs so that any SizeChanged raised during it does not
            // re-enter the handler. It is re-attached at the end.
            this.SizeChanged -= track_SizeChanged;
            track.Height = this.Height;
            //设置单独显示曝光时间的外框
            int reserveWidth = 85;
            // Reserves 100 pixels on the right when IsImageMode is 2, and 85 for every other mode.
            if (IsImageMode == 2)
                reserveWidth = 100;
            else if (IsImageMode == 0)
            {
                reserveWidth = 85;
            }
            else
            {
                reserveWidth = 85;
            }

            // In table mode numBox takes the whole reserve. Otherwise it is sized to the measured
            // width of five 9s in its font, matching the five characters MaxLength lets the user
            // type.
            if (Is_numBox_DislayTableValue == true)
            {
                numBox.Width = reserveWidth;
            }
            else
            {
                // CreateGraphics gives a Graphics for numBox that must be disposed, which happens
                // right after the measurement.
                System.Drawing.Graphics g = this.numBox.CreateGraphics();//得到Graphics对象
                System.Drawing.SizeF sizeF = g.MeasureString("99999", numBox.Font);
                g.Dispose();//释放Graphics对象资源
                numBox.Width = (int)sizeF.Width;
            }
            //修改track大小和位置
            track.Width = this.Width - reserveWidth - 10;
            // Worked example with the designer size 228 × 21 and mode 0: track gets width 228 − 85
            // − 10 = 133, and since its height was just set to 21, its Y is 10 − 10 = 0. numBox
            // then gets height 17 at X 133 and Y 10 − 8 = 2.
            track.Location = new Point(track.Location.X, this.Height / 2 - track.Height / 2);
            //修改numbox大小和位置
            numBox.Height = this.Height - 4;
            // numBox's left edge uses the same reserve + 10 offset as track's width, so numBox
            // starts exactly where a track at X 0 ends. When numBox is exactly reserve wide, the
            // last 10 pixels stay free on the right.
            numBox.Location = new Point(this.Width - reserveWidth - 10, this.Height / 2 - numBox.Height / 2);

            // Re-attached only after all children are placed, so the next resize of this control
            // runs the layout again.
            this.SizeChanged += track_SizeChanged;
        }
        #endregion
        #region override:属性重写
        /// <summary>
        /// 初始化时调用的方法
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleCreated(EventArgs e)
        {
            // Sets the 100 × 20 minimum once the window handle exists, before base raises
            // HandleCreated. The designer gives track the same minimum.
            MinimumSize = new Size(100, 20);
            base.OnHandleCreated(e);
        }
        #endregion
        #region public property:公共属性
        /// <summary>
        /// 背景
        /// </summary>
        [Category("Custom"), Description("背景"), DefaultValue(false)]
        public override Color BackColor
        {
            get { return base.BackColor; }
            set
            {
                // Propagates to track and numBox. textBox1 copies numBox's color and textbxtlab1
                // this control's color the next time DisplayTextbox1 runs, not immediately.
                base.BackColor = value;
                track.BackColor = value;
                numBox.BackColor = value;
            }
        }
        /// <summary>
        /// 前景色
        /// </summary>
        [Category("Custom"), Description("前景色"), DefaultValue(false)]
        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set
            {
                // Also reaches the % label. textBox1 and the unit label copy numBox's fore color
                // in DisplayTextbox1, so they catch up on the next refresh.
                base.ForeColor = value;
                track.ForeColor = value;
                numBox.ForeColor = value;
                label.ForeColor = value;
            }
        }
        /// <summary>
        /// 指示是否锁定滑动条的颜色
        /// </summary>
        [Category("Custom"), Description("是否锁定滚动条颜色；如果锁定，则使用BackColor属性指定的颜色;否则滚动条颜色BackColor的反色。"), DefaultValue(false)]
        public bool LockBarColor
        {
            // Passed straight through to track; nothing is stored in this control.
            get { return track.LockBarColor; }
            set { track.LockBarColor = value; }
        }
        /// <summary>
        /// 指示是否显示+-按钮
        /// </summary>
        [Category("Custom"), Description("是否显示+ - 按钮"), DefaultValue(true)]
        public bool ShowPlusMinusButton
        {

            // Passed straight through to track, like the other bar options.
            get { return track.ShowPlusMinusButton; }
            set { track.ShowPlusMinusButton = value; }
        }
        /// <summary>
        /// 指示是否显示提示信息
        /// </summary>
        [Category("Custom"), Description("是否显示提示信息；如果为true，当鼠标停在滚动条时，将显示鼠标当前值，最大最小值"), DefaultValue(true)]
        public bool ShowToolTip
        {
            // Reads and writes track.ShowToolTip directly, so the tooltip shows steps as track
            // knows them.
            get { return track.ShowToolTip; }
            set { track.ShowToolTip = value; }
        }
        /// <summary>
        /// 显示提示信息；如果为TRUE；则只读
        /// </summary>
        [Category("Custom"), Description("是否显示提示信息；numBox是否只读"), DefaultValue(true)]
        public bool ShowIs_numBox_OnlyRead
        {
            // Reads numBox's ReadOnly. The setter applies the same flag to textBox1 as well, so
            // both entry boxes lock together.
            get { return numBox.ReadOnly; }
            set
            {
                numBox.ReadOnly = value;
                textBox1.ReadOnly = value;

                // A read-only WinForms TextBox shows the system control color unless a back color
                // is set, so numBox is given this control's BackColor again. Clearing ReadOnly
                // changes no color.
                if (numBox.ReadOnly == true)
                    numBox.BackColor = this.BackColor;
                else
                {

                }
            }
        }
        /// <summary>
        /// 曝光时间 默认不显示毫秒
        /// 是否显示毫秒
        /// </summary>
        [Category("Custom"), Description("是否显示毫秒"), DefaultValue(true)]
        public bool ShowIs_numBox_DislayTableValue
        {
            // Reports the table-display flag. Setting it also tells track, then either shows the
            // exposure reading through DisplayTextbox1 or hides textBox1 and its unit label and
            // brings numBox back.
            get { return Is_numBox_DislayTableValue; }
            set
            {
                this.Is_numBox_DislayTableValue = value;
                track.ShowIs_numBox_DislayTableValue = value;
                if (Is_numBox_DislayTableValue == true)
                {
                    // DisplayTextbox1 performs the swap only when the current step maps to a
                    // reading above 0 and IsNoRefishtextBox1_ExpTime is false. Otherwise numBox
                    // stays as it was.
                    DisplayTextbox1();
                }
                else
                {
                    textBox1.Visible = false;
                    textbxtlab1.Visible = false;
                    this.numBox.Visible = true;
                }
            }
        }

        /// <summary>
        /// 曝光类型
        /// </summary>
        [Category("Custom"), Description("设置获取曝光类型"), DefaultValue(0)]
        public int Exptype
        {
            // Changes only the stored type and track's copy. Neither numBox nor textBox1 is
            // redrawn until the next value change or commit, so set this before Value when
            // configuring.
            get { return ExpType; }
            set
            {
                ExpType = value;
                track.Exptype = value;
            }
        }

        /// <summary>
        /// 设置显示模式曝光orGainISO 默认1 ,1是曝光时间， 2是GAIN ISO值
        /// </summary>
        [Category("Custom"), Description("设置显示模式曝光orGainISO 默认1 ,1是曝光时间， 2是GAIN ISO值"), DefaultValue(true)]
        public int DislayMODE
        {
            // 1 selects the exposure tables and the ms label, and 2 selects the gain tables with
            // no unit. track gets the same mode. As with Exptype, no refresh follows the
            // assignment.
            get { return DisplayMode; }
            set
            {
                this.DisplayMode = value;
                track.DislayMODE = value;
            }
        }
        /// <summary>
        /// 曝光时间的值
        /// </summary>
        [Category("Custom"), Description("设置获取曝光当前曝光时间"), DefaultValue("0")]
        public string ExpTimeStr
        {
            // Returns the raw text of textBox1, as shown or as typed. Setting it writes the text
            // only, without moving the slider or raising any event from this control.
            get { return textBox1.Text; }
            set
            {
                textBox1.Text = value;
            }
        }



        /// <summary>
        /// 最小值
        /// </summary>
        [Category("Custom"), Description("获取或设置最小值"), DefaultValue(0)]
        public int Min
        {
            get
            {
                // The step bounds live on track; this control stores no copy.
                return track.Min;
            }
            set
            {
                // With a dictionary, the value passed in is not used for numBox: numBox.Min
                // becomes the first table value, 0.5 for {0: 0.5, 1: 1.0, 2: 2.0}, while track.Min
                // takes the step. Without one, both get the same number.
                track.Min = value;
                if (mValueTextDic != null)
                    this.numBox.Min = mValueTextDic.First().Value;
                else
                    numBox.Min = value;
            }
        }
        /// <summary>
        /// 最大值
        /// </summary>
        [Category("Custom"), Description("获取或设置最大值"), DefaultValue(10)]
        public int Max
        {
            get
            {
                return track.Max;
            }
            set
            {
                // Mirrors Min. With {0: 0.5, 1: 1.0, 2: 2.0}, Max = 2 gives track.Max 2 and
                // numBox.Max 2.0, the last entry's value.
                track.Max = value;
                if (mValueTextDic != null)
                    this.numBox.Max = mValueTextDic.Last().Value;
                else
                    numBox.Max = value;
            }
        }
        /// <summary>
        /// 当前值:int
        /// </summary>
        [Category("Custom"), Description("获取或设置当前值:int类型"), DefaultValue(0)]
        public int Value
        {
            // The step read back from track, so a value the slider adjusted on assignment is what
            // callers see.
            get { return track.Value; }
            set
            {
                // Writes track only on change, but refreshes numBox and the table view either way.
                if (track.Value != value)
                    track.Value = value;
                // Example with {0: 0.5, 1: 1.0, 2: 2.0}: Value = 1 writes 1 to numBox. A step with
                // no entry, or no dictionary, writes plain digits instead.
                if (mValueTextDic != null && mValueTextDic.TryGetValue(value, out double retdv))
                {
                    numBox.Text = retdv.ToString();
                }
                else
                {
                    // Uses track.Value rather than value, so numBox shows whatever step track kept
                    // after the assignment.
                    numBox.Text = track.Value.ToString();
                }
                // In table mode the reading is redrawn. Otherwise textBox1 and its label are
                // hidden, but numBox's visibility is left as it is.
                if (Is_numBox_DislayTableValue == true)
                    DisplayTextbox1();
                else
                {
                    textBox1.Visible = false;
                    textbxtlab1.Visible = false;
                }
            }
        }
        /// <summary>
        /// 当前值：text
        /// </summary>
        [Category("Custom"), Description("获取或设置当前值:string类型"), DefaultValue("1")]
        public string ValueText
        {
            get { return track.ValueText; }
            set
            {
                // ValueText is passed to track. numBox gets the text itself when there is no
                // dictionary, or the mapped value when the text parses as an int.
                track.ValueText = value;
                if (mValueTextDic == null)
                    numBox.Text = value;
                else
                {
                    int v = 0;
                    // Text that is not an int leaves numBox unchanged. An int that is not a key
                    // makes the dictionary indexer throw KeyNotFoundException.
                    if (int.TryParse(value, out v))
                    {
                        numBox.Text = mValueTextDic[v].ToString();
                    }
                }
            }
        }
        /// <summary>
        /// 指示当前值占总数的百分比
        /// </summary>
        [Category("Custom"), Description(" 获取或设置当前值占总值的比例"), DefaultValue(0)]
        public float Percent
        {
            get { return track.Percent; }
            set
            {
                // track stores the percent and works out the step. numBox then shows that step
                // number read back through Value, not a dictionary value.
                track.Percent = value;
                numBox.Text = Value.ToString();
            }
        }

        /// <summary>
        /// 重写字体属性，当字体改变时
        /// </summary>
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                // A new font goes to track and numBox. textBox1 and the unit label copy numBox's
                // font the next time DisplayTextbox1 runs, and track_SizeChanged measures with it
                // on the next resize.
                base.Font = value;
                track.Font = value;
                numBox.Font = value;
            }
        }

        /// <summary>
        /// 指示是否百分比显示；如果是百分比，则显示为x%，但Text属性获取的还是x值，此时Min，Max强制为0-100
        /// </summary>
        [Category("Custom"), Description(" 百分比显示还是普通模式显示；如果是百分比，则显示为x%，但Text属性获取的还是x值，此时Min，Max强制为0-100"), DefaultValue(false)]
        public bool PercentMode
        {
            get
            {
                return percentMode;
            }
            set
            {
                if (value)
                {
                    // Percent layout, from right to left: the % label flush with the right edge, a
                    // 35-pixel numBox to its left, and track filling the rest less 3 pixels. Each
                    // true assignment moves the label up one more pixel. Min and Max go through
                    // this control's setters, so numBox's bounds change as well.
                    numBox.Width = 35;
                    label.Top -= 1;
                    label.Left = this.Width - label.Width;
                    numBox.Left = label.Left - numBox.Width;
                    track.Width = this.Width - numBox.Width - label.Width - 3;
                    label.Visible = true;
                    Min = 0;
                    Max = 100;
                }
                else
                {
                    // Leaving percent mode puts a 41-pixel numBox at the right edge and hides the
                    // label. track keeps its width, and Min and Max keep 0 and 100.
                    numBox.Width = 41;
                    numBox.Left = this.Width - numBox.Width;
                    label.Visible = false;
                }
                // Stored only after the layout has been applied.
                percentMode = value;
            }
        }
        #endregion
        #region event: 事件处理
        /// <summary>
        /// 键盘事件
        /// </summary>
        [Category("Custom"), Description("键盘按下事件")]
        public new event KeyEventHandler KeyDown;
        /// <summary>
        /// Forwards key downs from the slider as this control's KeyDown, with the slider's event
        /// args. The event hides Control.KeyDown, so code subscribing through a Control or
        /// UserControl reference gets the base event instead.
        /// </summary>
        private void track_KeyDown(object sender, KeyEventArgs e)
        {
            // The same KeyEventArgs object goes to subscribers, so setting Handled or
            // SuppressKeyPress there also affects the slider's own handling of the key.
            if (KeyDown != null)
            {
                KeyDown(this, e);
            }
        }

        /// <summary>
        /// Same forwarding for key downs in numBox, also with its args.
        /// </summary>
        [Category("Custom"), Description("键盘按下事件")]
        private void numBox_KeyDown(object sender, KeyEventArgs e)
        {
            // sender becomes this control, so subscribers cannot tell whether the key came from
            // the slider or from numBox.
            if (KeyDown != null)
            {
                KeyDown(this, e);
            }
        }

        /// <summary>
        /// 滚动条鼠标移动事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void track_MouseMove(object sender, MouseEventArgs e)
        {
            // Detached while the text is written, so writing the dragged step into numBox does not
            // come back as a track.Value assignment and an extra TrackValueChaned.
            numBox.TextValueChaned -= numBox_TextValueChaned;
            // Only a left-button drag refreshes the text; the value event is left for MouseUp.
            if (e.Button == MouseButtons.Left)
            {
                if (mValueTextDic == null)
                    numBox.Text = this.Value.ToString();
                else
                {
                    // The indexer throws KeyNotFoundException if the dictionary has no entry for
                    // the current step, so it must cover every step from Min to Max.
                    this.numBox.Text = mValueTextDic[this.Value].ToString();
                }
                // In table mode the reading follows the drag as well.
                if (Is_numBox_DislayTableValue == true)
                    DisplayTextbox1();
            }
            // Hooked again on every move, and the removal before keeps it to one subscription.
            // This and track_TrackValueChaned are the places where numBox_TextValueChaned is
            // attached, so until one of them runs, typing in numBox does not reach the slider.
            numBox.TextValueChaned += numBox_TextValueChaned;
        }

        /// <summary>
        /// 滑动轨迹值改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void track_TrackValueChaned(object sender, EventArgs e)
        {
            // Clears track's drag flag first, since this handler runs on MouseUp as well as on
            // commits from the boxes.
            track.Draging = false;
            // numBox is rewritten only when TrackValueChaned has subscribers. The event is raised
            // with null args before the refresh, so subscribers see the new Value but the old
            // numBox text.
            if (TrackValueChaned != null)
            {
                TrackValueChaned(this, null);
                numBox.TextValueChaned -= numBox_TextValueChaned;
                // Same step-to-text rule as the mouse move: the dictionary value when a dictionary
                // is set, otherwise the step.
                if (mValueTextDic == null)
                    numBox.Text = this.Value.ToString();
                else
                    numBox.Text = mValueTextDic[this.Value].ToString();
                numBox.TextValueChaned += numBox_TextValueChaned;
            }
            // Table mode redraws the reading whether or not the event has subscribers.
            if (Is_numBox_DislayTableValue == true)
            {
                DisplayTextbox1();
            }
        }
        /// <summary>
        /// 在numbox右边的文本框中显示台阶值
        /// </summary>
        void DisplayTextbox1()
        {
            // While the flag is true, the reading, numBox's visibility and the unit label are left
            // as they are.
            if (IsNoRefishtextBox1_ExpTime == true)
                return;
            int tablevalue = 0;//计算出台阶

            // Table reading for the current step. Zero and -1 (an unmapped step or display mode)
            // skip the swap. For example, in the fallback and IMX147_2 exposure tables, step 0
            // maps to 0 and keeps numBox visible.
            tablevalue = TeExposureToExposureValue(Value);
            if (tablevalue > 0)
            {
                // The swap: numBox hides, and textBox1 takes its place and font; the unit label
                // uses the same font.
                numBox.Visible = false;
                textBox1.Visible = true;
                textBox1.Location = numBox.Location;
                textBox1.Font = numBox.Font;
                textbxtlab1.Font = textBox1.Font;

                string inputVal = "";
                if (DisplayMode == 1)
                {
                    if (ExpType == (int)DVS_MACHINE_TYPE.IMX678)
                    {
                        float vinput = 0;
                        string VUnit = "ms";
                        VUnit = "ms";
                        // IMX678 readings are divided by 1000 and formatted with two decimals in
                        // the current culture. A result ending in 00 loses its last three
                        // characters, separator included, so 1000000 becomes 1000.00 and then
                        // 1000, while 100 stays 0.10.
                        vinput = tablevalue / 1000.0f;

                        inputVal = vinput.ToString("F2");
                        if (inputVal.EndsWith("00"))
                        {
                            inputVal = inputVal.Substring(0, inputVal.Length - 3);
                        }
                        textbxtlab1.Text = VUnit;
                        // numBox.Text also receives this string, although numBox is hidden at this
                        // point.
                        numBox.Text = inputVal;
                    }
                    else
                        textbxtlab1.Text = "ms";
                }
                else
                {
                    // Gain readings have no unit, so the label is emptied.
                    textbxtlab1.Text = "";
                }
                //设置textbox大小
                textBox1.Size = numBox.Size;
                // textBox1 copies numBox's colors, and the label takes this control's BackColor so
                // it sits on the same background.
                textBox1.BackColor = numBox.BackColor;
                textBox1.ForeColor = textbxtlab1.ForeColor = numBox.ForeColor;
                textbxtlab1.BackColor = this.BackColor;
                float textBoxNum = 0;
                if (DisplayMode == 1)
                {
                    // Exposure readings outside IMX678 are shown divided by 100: step 99 in the
                    // fallback table, 504, shows as 5.04. Gain readings are shown as they are.
                    textBoxNum = (tablevalue / (100.0f));
                }
                else
                {
                    textBoxNum = tablevalue;
                }
                // Limits typing only; text written in code here can still be longer than 5
                // characters.
                textBox1.MaxLength = 5;
                textBox1.TextAlign = HorizontalAlignment.Center;
                // IMX678 uses the two-decimal text built above. Every other type goes through
                // inputTo4bitString, which returns at most 5 characters.
                if (ExpType == (int)DVS_MACHINE_TYPE.IMX678)
                    textBox1.Text = inputVal;
                else
                    textBox1.Text = inputTo4bitString(textBoxNum, 5);
                System.Drawing.Graphics g = this.textBox1.CreateGraphics();//得到Graphics对象
                // Width of five 9s in textBox1's font, the same measure track_SizeChanged uses for
                // numBox. The height stays numBox's.
                System.Drawing.SizeF sizeF = g.MeasureString("99999", textBox1.Font);
                textBox1.Size = new Size((int)sizeF.Width, numBox.Size.Height);

                //设置单位标签坐标
                textbxtlab1.TextAlign = ContentAlignment.MiddleLeft;
                // The unit label sits right after textBox1, at the same Y.
                textbxtlab1.Location = new Point(textBox1.Location.X + textBox1.Width, textBox1.Location.Y);
                textbxtlab1.Visible = true;
                g.Dispose();//释放Graphics对象资源
                //设置图层
                textbxtlab1.BringToFront();
                // Brought to front so the pair draws above the controls sharing that area.
                textBox1.BringToFront();
            }
        }
        /// <summary>
        /// 把整浮点数进行相应的位数的字符串小数处理
        /// </summary>
        /// <param name="val"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        string inputTo4bitString(float val, int length)
        {
            // Counts the digits before the decimal point from val rounded to a whole number. The
            // remaining room, less one character for the point, becomes the number of decimals.
            // Example: 5.04 gives '5', so 5 − 1 − 1 = 3 decimals and 5.04. 123.456 gives 5 − 3 − 1
            // = 1 decimal, so 123.5.
            int i = length - val.ToString("0").Length - 1;
            // With no room left, when the whole part has four or more digits, the value is rounded
            // to 8 places instead, and the length cap below shortens it.
            double db = i > 0 ? Math.Round(val, i) : Math.Round(val,8);
            string str = db.ToString();
            // The cap is a fixed 5 characters, whatever length was passed. 98765.4 therefore ends
            // as 98765.
            if (str.Length > 5)
            {
                str = str.Substring(0, 5);
            }
            return str;
        }
        /// <summary>
        /// 曝光时间字符转换成0~255的gain值
        /// </summary>
        /// <param name="str_val_"></param>
        /// <returns></returns>
        public int GetString678ToGainValue(string str_val_)
        {
            // Same procedure as GetStringToExpValue. The text is scaled to table units, every
            // step's reading is built through TeExposureToExposureValue, and the step whose
            // reading is nearest the target is returned.
            int inputnub = 0;
            int nub = 0;
            if (DisplayMode == 1)
            {
                // DisplayMode 1 scales the text by 100 to meet table values, which DisplayTextbox1
                // shows divided by 100. It searches steps 0 to 255.
                inputnub = (int)(Convert.ToDouble(str_val_) * 100);
                nub = 256;
            }
            else if (DisplayMode == 2)
            {
                // DisplayMode 2 takes the whole number and searches the ten gain steps 0 to 9.
                inputnub = (int)Convert.ToDouble(str_val_);
                nub = 10;
            }
            if (ExpType == (int)DVS_MACHINE_TYPE.IMX678)
            {
                // IMX678 overrides both: the text × 100 is searched over steps 0 to 2047.
                inputnub = (int)(Convert.ToDouble(str_val_) * 100);
                nub = 2048;
            }
            int index = -1;
            // A DislayMODE other than 1 or 2 on a type that is not IMX678 leaves nub at 0 and the
            // array empty, and First below then throws InvalidOperationException.
            int[] exp = new int[nub];
            for (int i = 0; i < nub; i++)
            {
                exp[i] = TeExposureToExposureValue(i);
            }

            int TargetNumber = inputnub;


            // Distances are taken in long, so neither the subtraction nor Math.Abs can overflow
            // int. Ties keep array order, and IndexOf returns the first step holding the chosen
            // value. Example with the fallback gain table: 450 is 50 from both 400 (step 2) and
            // 500 (step 3), so step 2 is returned.
            int recentNum = (from v in exp orderby Math.Abs((long)v - (long)TargetNumber) ascending select v).First();
            index = Array.IndexOf(exp, recentNum);
            return index;
        }
        /// <summary>
        /// 曝光时间字符转换成0~255的曝光值
        /// </summary>
        /// <param name="str_val_"></param>
        /// <returns></returns>
        public int GetStringToExpValue(string str_val_)
        {
            // Turns the text of a box into the step whose table reading is nearest. Example with
            // IMX482_1 and DislayMODE 1: 0.3 becomes 30, which is step 4 exactly.
            int inputnub = 0;
            int nub = 0;
            if (DisplayMode == 1)
            {
                inputnub = (int)(Convert.ToDouble(str_val_) * 100);
                nub = 256;
            }
            else if (DisplayMode == 2)
            {
                inputnub = (int)Convert.ToDouble((str_val_));
                nub = 10;
            }
            if (ExpType == (int)DVS_MACHINE_TYPE.IMX678)
            {
                inputnub = (int)(Convert.ToDouble(str_val_) * 100);
                // IMX678 searches 2048 steps against the text × 100, whatever DislayMODE says.
                nub = 2048;
            }
            int index = -1;
            int[] exp = new int[nub];
            for (int i = 0; i < nub; i++)
            {
                // Builds the whole table on every call by invoking TeExposureToExposureValue for
                // each step, so the search always uses the current ExpType and DisplayMode.
                exp[i] = TeExposureToExposureValue(i);
            }

            int TargetNumber = inputnub;

            // Where a table holds the same value twice, as IMX174_Fps30 does with 25400 at steps
            // 113 and 117, IndexOf picks the lower step.
            int recentNum = (from v in exp orderby Math.Abs((long)v - (long)TargetNumber) ascending select v).First();
            index = Array.IndexOf(exp, recentNum);
            return index;
        }

        /// <summary>
        /// 把值类型的值，只显示曝光的曝光值
        /// </summary>
        public Dictionary<int, double> ValueTextDic
        {
            get
            {

                // The optional step-to-value map; null means numBox shows raw steps.
                return mValueTextDic;
            }
            set
            {
                mValueTextDic = value;
                if (mValueTextDic != null)
                {
                    // Setting a map shows the current step's value at once, so the map must
                    // contain a key for Value or the indexer throws KeyNotFoundException. numBox's
                    // bounds become the smallest and largest values. Setting null changes nothing
                    // on screen and leaves numBox's bounds as they were.
                    numBox.Text = mValueTextDic[this.Value].ToString();
                    numBox.Max = mValueTextDic.Values.Max();
                    numBox.Min = mValueTextDic.Values.Min();
                }
            }
        }
        /// <summary>
        /// Maps a slider step to the table reading for the current DisplayMode and ExpType. Mode 1
        /// picks one of five exposure tables: IMX482_1, IMX174_Fps30, IMX147_2, IMX678 (from
        /// IMX678Exp_Dic), or the fallback for every other type. These cover steps 0 to 255, except
        /// IMX678's 0 to 447. Mode 2 picks the IMX482_1 gain table or the fallback gain table over
        /// steps 0 to 9. Unlisted steps give -1 in the exposure chains and the step itself in the
        /// gain chains.
        /// </summary>
        public int TeExposureToExposureValue(int val_)
        {
            // Stays -1 for any step an exposure chain does not list, and for a DisplayMode other
            // than 1 or 2. DisplayTextbox1 treats -1 like 0 and skips the reading.
            int vret = -1;
            if (DisplayMode == 1)//曝光值
            {
                // IMX482_1 exposure. Example: step 12 gives 125 and step 255 gives 950000, shown
                // by DisplayTextbox1 as 1.25 and 9500.
                if (ExpType == (int)DVS_MACHINE_TYPE.IMX482_1)
                {
                    if (val_ == 0)
                    {
                        vret = 1;
                    }
                    else if (val_ == 1)
                    {
                        vret = 5;
                    }
                    else if (val_ == 2)
                    {
                        vret = 10;
                    }
                    else if (val_ == 3)
                    {
                        vret = 20;
                    }
                    else if (val_ == 4)
                    {
                        vret = 30;
                    }
                    else if (val_ == 5)
                    {
                        vret = 40;
                    }
                    else if (val_ == 6)
                    {
                        vret = 50;
                    }
                    else if (val_ == 7)
                    {
                        vret = 60;
                    }
                    else if (val_ == 8)
                    {
                        vret = 70;
                    }
                    else if (val_ == 9)
                    {
                        vret = 80;
                    }
                    else if (val_ == 10)
                    {
                        vret = 90;
                    }
                    else if (val_ == 11)
                    {
                        vret = 100;
                    }
                    else if (val_ == 12)
                    {
                        vret = 125;
                    }
                    else if (val_ == 13)
                    {
                        vret = 145;
                    }
                    else if (val_ == 14)
                    {
                        vret = 160;
                    }
                    else if (val_ == 15)
                    {
                        vret = 180;
                    }
                    else if (val_ == 16)
                    {
                        vret = 260;
                    }
                    else if (val_ == 17)
                    {
                        vret = 340;
                    }
                    else if (val_ == 18)
                    {
                        vret = 420;
                    }
                    else if (val_ == 19)
                    {
                        vret = 500;
                    }
                    else if (val_ == 20)
                    {
                        vret = 580;
                    }
                    else if (val_ == 21)
                    {
                        vret = 660;
                    }
                    else if (val_ == 22)
                    {
                        vret = 740;
                    }
                    else if (val_ == 23)
                    {
                        vret = 830;
                    }
                    else if (val_ == 24)
                    {
                        vret = 900;
                    }
                    else if (val_ == 25)
                    {
                        vret = 1000;
                    }
                    else if (val_ == 26)
                    {
                        vret = 1100;
                    }
                    else if (val_ == 27)
                    {
                        vret = 1200;
                    }
                    else if (val_ == 28)
                    {
                        vret = 1300;
                    }
                    else if (val_ == 29)
                    {
                        vret = 1400;
                    }
                    else if (val_ == 30)
                    {
                        vret = 1500;
                    }
                    else if (val_ == 31)
                    {
                        vret = 1600;
                    }
                    else if (val_ == 32)
                    {
                        vret = 1700;
                    }
                    else if (val_ == 33)
                    {
                        vret = 1800;
                    }
                    else if (val_ == 34)
                    {
                        vret = 1900;
                    }
                    else if (val_ == 35)
                    {
                        vret = 2000;
                    }
                    else if (val_ == 36)
                    {
                        vret = 2100;
                    }
                    else if (val_ == 37)
                    {
                        vret = 2200;
                    }
                    else if (val_ == 38)
                    {
                        vret = 2300;
                    }
                    else if (val_ == 39)
                    {
                        vret = 2400;
                    }
                    else if (val_ == 40)
                    {
                        vret = 2500;
                    }
                    else if (val_ == 41)
                    {
                        vret = 2600;
                    }
                    else if (val_ == 42)
                    {
                        vret = 2700;
                    }
                    else if (val_ == 43)
                    {
                        vret = 2800;
                    }
                    else if (val_ == 44)
                    {
                        vret = 2900;
                    }
                    else if (val_ == 45)
                    {
                        vret = 3000;
                    }
                    else if (val_ == 46)
                    {
                        vret = 3100;
                    }
                    else if (val_ == 47)
                    {
                        vret = 3200;
                    }
                    else if (val_ == 48)
                    {
                        vret = 3300;
                    }
                    else if (val_ == 49)
                    {
                        vret = 3500;
                    }
                    else if (val_ == 50)
                    {
                        vret = 3700;
                    }
                    else if (val_ == 51)
                    {
                        vret = 3900;
                    }
                    else if (val_ == 52)
                    {
                        vret = 4100;
                    }
                    else if (val_ == 53)
                    {
                        vret = 4300;
                    }
                    else if (val_ == 54)
                    {
                        vret = 4500;
                    }
                    else if (val_ == 55)
                    {
                        vret = 4700;
                    }
                    else if (val_ == 56)
                    {
                        vret = 4900;
                    }
                    else if (val_ == 57)
                    {
                        vret = 5100;
                    }
                    else if (val_ == 58)
                    {
                        vret = 5300;
                    }
                    else if (val_ == 59)
                    {
                        vret = 5500;
                    }
                    else if (val_ == 60)
                    {
                        vret = 5700;
                    }
                    else if (val_ == 61)
                    {
                        vret = 5900;
                    }
                    else if (val_ == 62)
                    {
                        vret = 6100;
                    }
                    else if (val_ == 63)
                    {
                        vret = 6300;
                    }
                    else if (val_ == 64)
                    {
                        vret = 6600;
                    }
                    else if (val_ == 65)
                    {
                        vret = 6800;
                    }
                    else if (val_ == 66)
                    {
                        vret = 7000;
                    }
                    else if (val_ == 67)
                    {
                        vret = 7200;
                    }
                    else if (val_ == 68)
                    {
                        vret = 7400;
                    }
                    else if (val_ == 69)
                    {
                        vret = 7600;
                    }
                    else if (val_ == 70)
                    {
                        vret = 7800;
                    }
                    else if (val_ == 71)
                    {
                        vret = 8000;
                    }
                    else if (val_ == 72)
                    {
                        vret = 8200;
                    }
                    else if (val_ == 73)
                    {
                        vret = 8400;
                    }
                    else if (val_ == 74)
                    {
                        vret = 8600;
                    }
                    else if (val_ == 75)
                    {
                        vret = 8800;
                    }
                    else if (val_ == 76)
                    {
                        vret = 9000;
                    }
                    else if (val_ == 77)
                    {
                        vret = 9200;
                    }
                    else if (val_ == 78)
                    {
                        vret = 9400;
                    }
                    else if (val_ == 79)
                    {
                        vret = 9600;
                    }
                    else if (val_ == 80)
                    {
                        vret = 9800;
                    }
                    else if (val_ == 81)
                    {
                        vret = 10000;
                    }
                    else if (val_ == 82)
                    {
                        vret = 10400;
                    }
                    else if (val_ == 83)
                    {
                        vret = 10800;
                    }
                    else if (val_ == 84)
                    {
                        vret = 11200;
                    }
                    else if (val_ == 85)
                    {
                        vret = 11600;
                    }
                    else if (val_ == 86)
                    {
                        vret = 12000;
                    }
                    else if (val_ == 87)
                    {
                        vret = 12400;
                    }
                    else if (val_ == 88)
                    {
                        vret = 12800;
                    }
                    else if (val_ == 89)
                    {
                        vret = 13200;
                    }
                    else if (val_ == 90)
                    {
                        vret = 13600;
                    }
                    else if (val_ == 91)
                    {
                        vret = 14000;
                    }
                    else if (val_ == 92)
                    {
                        vret = 14400;
                    }
                    else if (val_ == 93)
                    {
                        vret = 14800;
                    }
                    else if (val_ == 94)
                    {
                        vret = 15200;
                    }
                    else if (val_ == 95)
                    {
                        vret = 15600;
                    }
                    else if (val_ == 96)
                    {
                        vret = 16000;
                    }
                    else if (val_ == 97)
                    {
                        vret = 16400;
                    }
                    else if (val_ == 98)
                    {
                        vret = 16800;
                    }
                    else if (val_ == 99)
                    {
                        vret = 17200;
                    }
                    else if (val_ == 100)
                    {
                        vret = 17600;
                    }
                    else if (val_ == 101)
                    {
                        vret = 18000;
                    }
                    else if (val_ == 102)
                    {
                        vret = 18400;
                    }
                    else if (val_ == 103)
                    {
                        vret = 18800;
                    }
                    else if (val_ == 104)
                    {
                        vret = 19200;
                    }
                    else if (val_ == 105)
                    {
                        vret = 19600;
                    }
                    else if (val_ == 106)
                    {
                        vret = 20000;
                    }
                    else if (val_ == 107)
                    {
                        vret = 20400;
                    }
                    else if (val_ == 108)
                    {
                        vret = 20800;
                    }
                    else if (val_ == 109)
                    {
                        vret = 21200;
                    }
                    else if (val_ == 110)
                    {
                        vret = 21600;
                    }
                    else if (val_ == 111)
                    {
                        vret = 22000;
                    }
                    else if (val_ == 112)
                    {
                        vret = 22400;
                    }
                    else if (val_ == 113)
                    {
                        vret = 22800;
                    }
                    else if (val_ == 114)
                    {
                        vret = 23300;
                    }
                    else if (val_ == 115)
                    {
                        vret = 24800;
                    }
                    else if (val_ == 116)
                    {
                        vret = 25400;
                    }
                    else if (val_ == 117)
                    {
                        vret = 26000;
                    }
                    else if (val_ == 118)
                    {
                        vret = 26600;
                    }
                    else if (val_ == 119)
                    {
                        vret = 27200;
                    }
                    else if (val_ == 120)
                    {
                        vret = 27800;
                    }
                    else if (val_ == 121)
                    {
                        vret = 28600;
                    }
                    else if (val_ == 122)
                    {
                        vret = 29400;
                    }
                    else if (val_ == 123)
                    {
                        vret = 30200;
                    }
                    else if (val_ == 124)
                    {
                        vret = 31000;
                    }
                    else if (val_ == 125)
                    {
                        vret = 31700;
                    }
                    else if (val_ == 126)
                    {
                        vret = 32600;
                    }
                    else if (val_ == 127)
                    {
                        vret = 33300;
                    }
                    else if (val_ == 128)
                    {
                        vret = 34500;
                    }
                    else if (val_ == 129)
                    {
                        vret = 35700;
                    }
                    else if (val_ == 130)
                    {
                        vret = 36900;
                    }
                    else if (val_ == 131)
                    {
                        vret = 38100;
                    }
                    else if (val_ == 132)
                    {
                        vret = 39300;
                    }
                    else if (val_ == 133)
                    {
                        vret = 40500;
                    }
                    else if (val_ == 134)
                    {
                        vret = 41700;
                    }
                    else if (val_ == 135)
                    {
                        vret = 42900;
                    }
                    else if (val_ == 136)
                    {
                        vret = 44100;
                    }
                    else if (val_ == 137)
                    {
                        vret = 45300;
                    }
                    else if (val_ == 138)
                    {
                        vret = 46500;
                    }
                    else if (val_ == 139)
                    {
                        vret = 47700;
                    }
                    else if (val_ == 140)
                    {
                        vret = 48900;
                    }
                    else if (val_ == 141)
                    {
                        vret = 50100;
                    }
                    else if (val_ == 142)
                    {
                        vret = 51300;
                    }
                    else if (val_ == 143)
                    {
                        vret = 52500;
                    }
                    else if (val_ == 144)
                    {
                        vret = 53700;
                    }
                    else if (val_ == 145)
                    {
                        vret = 54900;
                    }
                    else if (val_ == 146)
                    {
                        vret = 56100;
                    }
                    else if (val_ == 147)
                    {
                        vret = 57300;
                    }
                    else if (val_ == 148)
                    {
                        vret = 58500;
                    }
                    else if (val_ == 149)
                    {
                        vret = 59700;
                    }
                    else if (val_ == 150)
                    {
                        vret = 60900;
                    }
                    else if (val_ == 151)
                    {
                        vret = 62100;
                    }
                    else if (val_ == 152)
                    {
                        vret = 63300;
                    }
                    else if (val_ == 153)
                    {
                        vret = 64500;
                    }
                    else if (val_ == 154)
                    {
                        vret = 65700;
                    }
                    else if (val_ == 155)
                    {
                        vret = 66900;
                    }
                    else if (val_ == 156)
                    {
                        vret = 68100;
                    }
                    else if (val_ == 157)
                    {
                        vret = 69300;
                    }
                    else if (val_ == 158)
                    {
                        vret = 70500;
                    }
                    else if (val_ == 159)
                    {
                        vret = 71700;
                    }
                    else if (val_ == 160)
                    {
                        vret = 72900;
                    }
                    else if (val_ == 161)
                    {
                        vret = 74100;
                    }
                    else if (val_ == 162)
                    {
                        vret = 75300;
                    }
                    else if (val_ == 163)
                    {
                        vret = 76500;
                    }
                    else if (val_ == 164)
                    {
                        vret = 77700;
                    }
                    else if (val_ == 165)
                    {
                        vret = 78900;
                    }
                    else if (val_ == 166)
                    {
                        vret = 80000;
                    }
                    else if (val_ == 167)
                    {
                        vret = 85000;
                    }
                    else if (val_ == 168)
                    {
                        vret = 90000;
                    }
                    else if (val_ == 169)
                    {
                        vret = 95000;
                    }
                    else if (val_ == 170)
                    {
                        vret = 100000;
                    }
                    else if (val_ == 171)
                    {
                        vret = 110000;
                    }
                    else if (val_ == 172)
                    {
                        vret = 120000;
                    }
                    else if (val_ == 173)
                    {
                        vret = 130000;
                    }
                    else if (val_ == 174)
                    {
                        vret = 140000;
                    }
                    else if (val_ == 175)
                    {
                        vret = 150000;
                    }
                    else if (val_ == 176)
                    {
                        vret = 160000;
                    }
                    else if (val_ == 177)
                    {
                        vret = 170000;
                    }
                    else if (val_ == 178)
                    {
                        vret = 180000;
                    }
                    else if (val_ == 179)
                    {
                        vret = 190000;
                    }
                    else if (val_ == 180)
                    {
                        vret = 200000;
                    }
                    else if (val_ == 181)
                    {
                        vret = 210000;
                    }
                    else if (val_ == 182)
                    {
                        vret = 220000;
                    }
                    else if (val_ == 183)
                    {
                        vret = 230000;
                    }
                    else if (val_ == 184)
                    {
                        vret = 240000;
                    }
                    else if (val_ == 185)
                    {
                        vret = 250000;
                    }
                    else if (val_ == 186)
                    {
                        vret = 260000;
                    }
                    else if (val_ == 187)
                    {
                        vret = 270000;
                    }
                    else if (val_ == 188)
                    {
                        vret = 280000;
                    }
                    else if (val_ == 189)
                    {
                        vret = 290000;
                    }
                    else if (val_ == 190)
                    {
                        vret = 300000;
                    }
                    else if (val_ == 191)
                    {
                        vret = 310000;
                    }
                    else if (val_ == 192)
                    {
                        vret = 320000;
                    }
                    else if (val_ == 193)
                    {
                        vret = 330000;
                    }
                    else if (val_ == 194)
                    {
                        vret = 340000;
                    }
                    else if (val_ == 195)
                    {
                        vret = 350000;
                    }
                    else if (val_ == 196)
                    {
                        vret = 360000;
                    }
                    else if (val_ == 197)
                    {
                        vret = 370000;
                    }
                    else if (val_ == 198)
                    {
                        vret = 380000;
                    }
                    else if (val_ == 199)
                    {
                        vret = 390000;
                    }
                    else if (val_ == 200)
                    {
                        vret = 400000;
                    }
                    else if (val_ == 201)
                    {
                        vret = 410000;
                    }
                    else if (val_ == 202)
                    {
                        vret = 420000;
                    }
                    else if (val_ == 203)
                    {
                        vret = 430000;
                    }
                    else if (val_ == 204)
                    {
                        vret = 440000;
                    }
                    else if (val_ == 205)
                    {
                        vret = 450000;
                    }
                    else if (val_ == 206)
                    {
                        vret = 460000;
                    }
                    else if (val_ == 207)
                    {
                        vret = 470000;
                    }
                    else if (val_ == 208)
                    {
                        vret = 480000;
                    }
                    else if (val_ == 209)
                    {
                        vret = 490000;
                    }
                    else if (val_ == 210)
                    {
                        vret = 500000;
                    }
                    else if (val_ == 211)
                    {
                        vret = 510000;
                    }
                    else if (val_ == 212)
                    {
                        vret = 520000;
                    }
                    else if (val_ == 213)
                    {
                        vret = 530000;
                    }
                    else if (val_ == 214)
                    {
                        vret = 540000;
                    }
                    else if (val_ == 215)
                    {
                        vret = 550000;
                    }
                    else if (val_ == 216)
                    {
                        vret = 560000;
                    }
                    else if (val_ == 217)
                    {
                        vret = 570000;
                    }
                    else if (val_ == 218)
                    {
                        vret = 580000;
                    }
                    else if (val_ == 219)
                    {
                        vret = 590000;
                    }
                    else if (val_ == 220)
                    {
                        vret = 600000;
                    }
                    else if (val_ == 221)
                    {
                        vret = 610000;
                    }
                    else if (val_ == 222)
                    {
                        vret = 620000;
                    }
                    else if (val_ == 223)
                    {
                        vret = 630000;
                    }
                    else if (val_ == 224)
                    {
                        vret = 640000;
                    }
                    else if (val_ == 225)
                    {
                        vret = 650000;
                    }
                    else if (val_ == 226)
                    {
                        vret = 660000;
                    }
                    else if (val_ == 227)
                    {
                        vret = 670000;
                    }
                    else if (val_ == 228)
                    {
                        vret = 680000;
                    }
                    else if (val_ == 229)
                    {
                        vret = 690000;
                    }
                    else if (val_ == 230)
                    {
                        vret = 700000;
                    }
                    else if (val_ == 231)
                    {
                        vret = 710000;
                    }
                    else if (val_ == 232)
                    {
                        vret = 720000;
                    }
                    else if (val_ == 233)
                    {
                        vret = 730000;
                    }
                    else if (val_ == 234)
                    {
                        vret = 740000;
                    }
                    else if (val_ == 235)
                    {
                        vret = 750000;
                    }
                    else if (val_ == 236)
                    {
                        vret = 760000;
                    }
                    else if (val_ == 237)
                    {
                        vret = 770000;
                    }
                    else if (val_ == 238)
                    {
                        vret = 780000;
                    }
                    else if (val_ == 239)
                    {
                        vret = 790000;
                    }
                    else if (val_ == 240)
                    {
                        vret = 800000;
                    }
                    else if (val_ == 241)
                    {
                        vret = 810000;
                    }
                    else if (val_ == 242)
                    {
                        vret = 820000;
                    }
                    else if (val_ == 243)
                    {
                        vret = 830000;
                    }
                    else if (val_ == 244)
                    {
                        vret = 840000;
                    }
                    else if (val_ == 245)
                    {
                        vret = 850000;
                    }
                    else if (val_ == 246)
                    {
                        vret = 860000;
                    }
                    else if (val_ == 247)
                    {
                        vret = 870000;
                    }
                    else if (val_ == 248)
                    {
                        vret = 880000;
                    }
                    else if (val_ == 249)
                    {
                        vret = 890000;
                    }
                    else if (val_ == 250)
                    {
                        vret = 900000;
                    }
                    else if (val_ == 251)
                    {
                        vret = 910000;
                    }
                    else if (val_ == 252)
                    {
                        vret = 920000;
                    }
                    else if (val_ == 253)
                    {
                        vret = 930000;
                    }
                    else if (val_ == 254)
                    {
                        vret = 940000;
                    }
                    else if (val_ == 255)
                    {
                        vret = 950000;
                    }

                }
                else if (ExpType == (int)DVS_MACHINE_TYPE.IMX174_Fps30)
                {
                    // IMX174_Fps30 matches the IMX482_1 list through step 88, then continues with
                    // its own values, ending at 700000 for step 255.
                    if (val_ == 0)
                    {
                        vret = 1;
                    }
                    else if (val_ == 1)
                    {
                        vret = 5;
                    }
                    else if (val_ == 2)
                    {
                        vret = 10;
                    }
                    else if (val_ == 3)
                    {
                        vret = 20;
                    }
                    else if (val_ == 4)
                    {
                        vret = 30;
                    }
                    else if (val_ == 5)
                    {
                        vret = 40;
                    }
                    else if (val_ == 6)
                    {
                        vret = 50;
                    }
                    else if (val_ == 7)
                    {
                        vret = 60;
                    }
                    else if (val_ == 8)
                    {
                        vret = 70;
                    }
                    else if (val_ == 9)
                    {
                        vret = 80;
                    }
                    else if (val_ == 10)
                    {
                        vret = 90;
                    }
                    else if (val_ == 11)
                    {
                        vret = 100;
                    }
                    else if (val_ == 12)
                    {
                        vret = 125;
                    }
                    else if (val_ == 13)
                    {
                        vret = 145;
                    }
                    else if (val_ == 14)
                    {
                        vret = 160;
                    }
                    else if (val_ == 15)
                    {
                        vret = 180;
                    }
                    else if (val_ == 16)
                    {
                        vret = 260;
                    }
                    else if (val_ == 17)
                    {
                        vret = 340;
                    }
                    else if (val_ == 18)
                    {
                        vret = 420;
                    }
                    else if (val_ == 19)
                    {
                        vret = 500;
                    }
                    else if (val_ == 20)
                    {
                        vret = 580;
                    }
                    else if (val_ == 21)
                    {
                        vret = 660;
                    }
                    else if (val_ == 22)
                    {
                        vret = 740;
                    }
                    else if (val_ == 23)
                    {
                        vret = 830;
                    }
                    else if (val_ == 24)
                    {
                        vret = 900;
                    }
                    else if (val_ == 25)
                    {
                        vret = 1000;
                    }
                    else if (val_ == 26)
                    {
                        vret = 1100;
                    }
                    else if (val_ == 27)
                    {
                        vret = 1200;
                    }
                    else if (val_ == 28)
                    {
                        vret = 1300;
                    }
                    else if (val_ == 29)
                    {
                        vret = 1400;
                    }
                    else if (val_ == 30)
                    {
                        vret = 1500;
                    }
                    else if (val_ == 31)
                    {
                        vret = 1600;
                    }
                    else if (val_ == 32)
                    {
                        vret = 1700;
                    }
                    else if (val_ == 33)
                    {
                        vret = 1800;
                    }
                    else if (val_ == 34)
                    {
                        vret = 1900;
                    }
                    else if (val_ == 35)
                    {
                        vret = 2000;
                    }
                    else if (val_ == 36)
                    {
                        vret = 2100;
                    }
                    else if (val_ == 37)
                    {
                        vret = 2200;
                    }
                    else if (val_ == 38)
                    {
                        vret = 2300;
                    }
                    else if (val_ == 39)
                    {
                        vret = 2400;
                    }
                    else if (val_ == 40)
                    {
                        vret = 2500;
                    }
                    else if (val_ == 41)
                    {
                        vret = 2600;
                    }
                    else if (val_ == 42)
                    {
                        vret = 2700;
                    }
                    else if (val_ == 43)
                    {
                        vret = 2800;
                    }
                    else if (val_ == 44)
                    {
                        vret = 2900;
                    }
                    else if (val_ == 45)
                    {
                        vret = 3000;
                    }
                    else if (val_ == 46)
                    {
                        vret = 3100;
                    }
                    else if (val_ == 47)
                    {
                        vret = 3200;
                    }
                    else if (val_ == 48)
                    {
                        vret = 3300;
                    }
                    else if (val_ == 49)
                    {
                        vret = 3500;
                    }
                    else if (val_ == 50)
                    {
                        vret = 3700;
                    }
                    else if (val_ == 51)
                    {
                        vret = 3900;
                    }
                    else if (val_ == 52)
                    {
                        vret = 4100;
                    }
                    else if (val_ == 53)
                    {
                        vret = 4300;
                    }
                    else if (val_ == 54)
                    {
                        vret = 4500;
                    }
                    else if (val_ == 55)
                    {
                        vret = 4700;
                    }
                    else if (val_ == 56)
                    {
                        vret = 4900;
                    }
                    else if (val_ == 57)
                    {
                        vret = 5100;
                    }
                    else if (val_ == 58)
                    {
                        vret = 5300;
                    }
                    else if (val_ == 59)
                    {
                        vret = 5500;
                    }
                    else if (val_ == 60)
                    {
                        vret = 5700;
                    }
                    else if (val_ == 61)
                    {
                        vret = 5900;
                    }
                    else if (val_ == 62)
                    {
                        vret = 6100;
                    }
                    else if (val_ == 63)
                    {
                        vret = 6300;
                    }
                    else if (val_ == 64)
                    {
                        vret = 6600;
                    }
                    else if (val_ == 65)
                    {
                        vret = 6800;
                    }
                    else if (val_ == 66)
                    {
                        vret = 7000;
                    }
                    else if (val_ == 67)
                    {
                        vret = 7200;
                    }
                    else if (val_ == 68)
                    {
                        vret = 7400;
                    }
                    else if (val_ == 69)
                    {
                        vret = 7600;
                    }
                    else if (val_ == 70)
                    {
                        vret = 7800;
                    }
                    else if (val_ == 71)
                    {
                        vret = 8000;
                    }
                    else if (val_ == 72)
                    {
                        vret = 8200;
                    }
                    else if (val_ == 73)
                    {
                        vret = 8400;
                    }
                    else if (val_ == 74)
                    {
                        vret = 8600;
                    }
                    else if (val_ == 75)
                    {
                        vret = 8800;
                    }
                    else if (val_ == 76)
                    {
                        vret = 9000;
                    }
                    else if (val_ == 77)
                    {
                        vret = 9200;
                    }
                    else if (val_ == 78)
                    {
                        vret = 9400;
                    }
                    else if (val_ == 79)
                    {
                        vret = 9600;
                    }
                    else if (val_ == 80)
                    {
                        vret = 9800;
                    }
                    else if (val_ == 81)
                    {
                        vret = 10000;
                    }
                    else if (val_ == 82)
                    {
                        vret = 10400;
                    }
                    else if (val_ == 83)
                    {
                        vret = 10800;
                    }
                    else if (val_ == 84)
                    {
                        vret = 11200;
                    }
                    else if (val_ == 85)
                    {
                        vret = 11600;
                    }
                    else if (val_ == 86)
                    {
                        vret = 12000;
                    }
                    else if (val_ == 87)
                    {
                        vret = 12400;
                    }
                    else if (val_ == 88)
                    {
                        vret = 12800;
                    }
                    else if (val_ == 89)
                    {
                        vret = 14400;
                    }
                    else if (val_ == 90)
                    {
                        vret = 14800;
                    }
                    else if (val_ == 91)
                    {
                        vret = 15200;
                    }
                    else if (val_ == 92)
                    {
                        vret = 15600;
                    }
                    else if (val_ == 93)
                    {
                        vret = 16000;
                    }
                    else if (val_ == 94)
                    {
                        vret = 16400;
                    }
                    else if (val_ == 95)
                    {
                        vret = 16800;
                    }
                    else if (val_ == 96)
                    {
                        vret = 17200;
                    }
                    else if (val_ == 97)
                    {
                        vret = 17600;
                    }
                    else if (val_ == 98)
                    {
                        vret = 18000;
                    }
                    else if (val_ == 99)
                    {
                        vret = 18400;
                    }
                    else if (val_ == 100)
                    {
                        vret = 18800;
                    }
                    else if (val_ == 101)
                    {
                        vret = 19200;
                    }
                    else if (val_ == 102)
                    {
                        vret = 19600;
                    }
                    else if (val_ == 103)
                    {
                        vret = 20000;
                    }
                    else if (val_ == 104)
                    {
                        vret = 20400;
                    }
                    else if (val_ == 105)
                    {
                        vret = 20800;
                    }
                    else if (val_ == 106)
                    {
                        vret = 21200;
                    }
                    else if (val_ == 107)
                    {
                        vret = 21600;
                    }
                    else if (val_ == 108)
                    {
                        vret = 22000;
                    }
                    else if (val_ == 109)
                    {
                        vret = 22400;
                    }
                    else if (val_ == 110)
                    {
                        vret = 22800;
                    }
                    else if (val_ == 111)
                    {
                        vret = 23300;
                    }
                    else if (val_ == 112)
                    {
                        vret = 24800;
                    }
                    else if (val_ == 113)
                    {
                        vret = 25400;
                    }
                    else if (val_ == 114)
                    {
                        vret = 26000;
                    }
                    else if (val_ == 115)
                    {
                        vret = 26600;
                    }
                    else if (val_ == 116)
                    {
                        vret = 24600;
                    }
                    else if (val_ == 117)
                    {
                        vret = 25400;
                    }
                    else if (val_ == 118)
                    {
                        vret = 26200;
                    }
                    else if (val_ == 119)
                    {
                        vret = 27000;
                    }
                    else if (val_ == 120)
                    {
                        vret = 27800;
                    }
                    else if (val_ == 121)
                    {
                        vret = 28600;
                    }
                    else if (val_ == 122)
                    {
                        vret = 29400;
                    }
                    else if (val_ == 123)
                    {
                        vret = 30200;
                    }
                    else if (val_ == 124)
                    {
                        vret = 31000;
                    }
                    else if (val_ == 125)
                    {
                        vret = 31700;
                    }
                    else if (val_ == 126)
                    {
                        vret = 32600;
                    }
                    else if (val_ == 127)
                    {
                        vret = 33300;
                    }
                    else if (val_ == 128)
                    {
                        vret = 34100;
                    }
                    else if (val_ == 129)
                    {
                        vret = 34900;
                    }
                    else if (val_ == 130)
                    {
                        vret = 35700;
                    }
                    else if (val_ == 131)
                    {
                        vret = 36500;
                    }
                    else if (val_ == 132)
                    {
                        vret = 37300;
                    }
                    else if (val_ == 133)
                    {
                        vret = 38100;
                    }
                    else if (val_ == 134)
                    {
                        vret = 38900;
                    }
                    else if (val_ == 135)
                    {
                        vret = 39700;
                    }
                    else if (val_ == 136)
                    {
                        vret = 40500;
                    }
                    else if (val_ == 137)
                    {
                        vret = 41300;
                    }
                    else if (val_ == 138)
                    {
                        vret = 42100;
                    }
                    else if (val_ == 139)
                    {
                        vret = 42900;
                    }
                    else if (val_ == 140)
                    {
                        vret = 43700;
                    }
                    else if (val_ == 141)
                    {
                        vret = 44500;
                    }
                    else if (val_ == 142)
                    {
                        vret = 45300;
                    }
                    else if (val_ == 143)
                    {
                        vret = 46100;
                    }
                    else if (val_ == 144)
                    {
                        vret = 46900;
                    }
                    else if (val_ == 145)
                    {
                        vret = 47700;
                    }
                    else if (val_ == 146)
                    {
                        vret = 48500;
                    }
                    else if (val_ == 147)
                    {
                        vret = 49300;
                    }
                    else if (val_ == 148)
                    {
                        vret = 50100;
                    }
                    else if (val_ == 149)
                    {
                        vret = 50900;
                    }
                    else if (val_ == 150)
                    {
                        vret = 51700;
                    }
                    else if (val_ == 151)
                    {
                        vret = 52500;
                    }
                    else if (val_ == 152)
                    {
                        vret = 53300;
                    }
                    else if (val_ == 153)
                    {
                        vret = 54100;
                    }
                    else if (val_ == 154)
                    {
                        vret = 54900;
                    }
                    else if (val_ == 155)
                    {
                        vret = 55700;
                    }
                    else if (val_ == 156)
                    {
                        vret = 56500;
                    }
                    else if (val_ == 157)
                    {
                        vret = 57300;
                    }
                    else if (val_ == 158)
                    {
                        vret = 58100;
                    }
                    else if (val_ == 159)
                    {
                        vret = 58900;
                    }
                    else if (val_ == 160)
                    {
                        vret = 59700;
                    }
                    else if (val_ == 161)
                    {
                        vret = 60500;
                    }
                    else if (val_ == 162)
                    {
                        vret = 61300;
                    }
                    else if (val_ == 163)
                    {
                        vret = 62100;
                    }
                    else if (val_ == 164)
                    {
                        vret = 62900;
                    }
                    else if (val_ == 165)
                    {
                        vret = 63700;
                    }
                    else if (val_ == 166)
                    {
                        vret = 64500;
                    }
                    else if (val_ == 167)
                    {
                        vret = 65300;
                    }
                    else if (val_ == 168)
                    {
                        vret = 66100;
                    }
                    else if (val_ == 169)
                    {
                        vret = 66900;
                    }
                    else if (val_ == 170)
                    {
                        vret = 67700;
                    }
                    else if (val_ == 171)
                    {
                        vret = 68500;
                    }
                    else if (val_ == 172)
                    {
                        vret = 69300;
                    }
                    else if (val_ == 173)
                    {
                        vret = 70100;
                    }
                    else if (val_ == 174)
                    {
                        vret = 70900;
                    }
                    else if (val_ == 175)
                    {
                        vret = 71700;
                    }
                    else if (val_ == 176)
                    {
                        vret = 72500;
                    }
                    else if (val_ == 177)
                    {
                        vret = 73300;
                    }
                    else if (val_ == 178)
                    {
                        vret = 74100;
                    }
                    else if (val_ == 179)
                    {
                        vret = 74900;
                    }
                    else if (val_ == 180)
                    {
                        vret = 75700;
                    }
                    else if (val_ == 181)
                    {
                        vret = 76500;
                    }
                    else if (val_ == 182)
                    {
                        vret = 77300;
                    }
                    else if (val_ == 183)
                    {
                        vret = 79100;
                    }
                    else if (val_ == 184)
                    {
                        vret = 80900;
                    }
                    else if (val_ == 185)
                    {
                        vret = 82700;
                    }
                    else if (val_ == 186)
                    {
                        vret = 84500;
                    }
                    else if (val_ == 187)
                    {
                        vret = 86300;
                    }
                    else if (val_ == 188)
                    {
                        vret = 88100;
                    }
                    else if (val_ == 189)
                    {
                        vret = 89900;
                    }
                    else if (val_ == 190)
                    {
                        vret = 91700;
                    }
                    else if (val_ == 191)
                    {
                        vret = 93500;
                    }
                    else if (val_ == 192)
                    {
                        vret = 95300;
                    }
                    else if (val_ == 193)
                    {
                        vret = 97100;
                    }
                    else if (val_ == 194)
                    {
                        vret = 98900;
                    }
                    else if (val_ == 195)
                    {
                        vret = 100000;
                    }
                    else if (val_ == 196)
                    {
                        vret = 110000;
                    }
                    else if (val_ == 197)
                    {
                        vret = 120000;
                    }
                    else if (val_ == 198)
                    {
                        vret = 130000;
                    }
                    else if (val_ == 199)
                    {
                        vret = 140000;
                    }
                    else if (val_ == 200)
                    {
                        vret = 150000;
                    }
                    else if (val_ == 201)
                    {
                        vret = 160000;
                    }
                    else if (val_ == 202)
                    {
                        vret = 170000;
                    }
                    else if (val_ == 203)
                    {
                        vret = 180000;
                    }
                    else if (val_ == 204)
                    {
                        vret = 190000;
                    }
                    else if (val_ == 205)
                    {
                        vret = 200000;
                    }
                    else if (val_ == 206)
                    {
                        vret = 210000;
                    }
                    else if (val_ == 207)
                    {
                        vret = 220000;
                    }
                    else if (val_ == 208)
                    {
                        vret = 230000;
                    }
                    else if (val_ == 209)
                    {
                        vret = 240000;
                    }
                    else if (val_ == 210)
                    {
                        vret = 250000;
                    }
                    else if (val_ == 211)
                    {
                        vret = 260000;
                    }
                    else if (val_ == 212)
                    {
                        vret = 270000;
                    }
                    else if (val_ == 213)
                    {
                        vret = 280000;
                    }
                    else if (val_ == 214)
                    {
                        vret = 290000;
                    }
                    else if (val_ == 215)
                    {
                        vret = 300000;
                    }
                    else if (val_ == 216)
                    {
                        vret = 310000;
                    }
                    else if (val_ == 217)
                    {
                        vret = 320000;
                    }
                    else if (val_ == 218)
                    {
                        vret = 330000;
                    }
                    else if (val_ == 219)
                    {
                        vret = 340000;
                    }
                    else if (val_ == 220)
                    {
                        vret = 350000;
                    }
                    else if (val_ == 221)
                    {
                        vret = 360000;
                    }
                    else if (val_ == 222)
                    {
                        vret = 370000;
                    }
                    else if (val_ == 223)
                    {
                        vret = 380000;
                    }
                    else if (val_ == 224)
                    {
                        vret = 390000;
                    }
                    else if (val_ == 225)
                    {
                        vret = 400000;
                    }
                    else if (val_ == 226)
                    {
                        vret = 410000;
                    }
                    else if (val_ == 227)
                    {
                        vret = 420000;
                    }
                    else if (val_ == 228)
                    {
                        vret = 430000;
                    }
                    else if (val_ == 229)
                    {
                        vret = 440000;
                    }
                    else if (val_ == 230)
                    {
                        vret = 450000;
                    }
                    else if (val_ == 231)
                    {
                        vret = 460000;
                    }
                    else if (val_ == 232)
                    {
                        vret = 470000;
                    }
                    else if (val_ == 233)
                    {
                        vret = 480000;
                    }
                    else if (val_ == 234)
                    {
                        vret = 490000;
                    }
                    else if (val_ == 235)
                    {
                        vret = 500000;
                    }
                    else if (val_ == 236)
                    {
                        vret = 510000;
                    }
                    else if (val_ == 237)
                    {
                        vret = 520000;
                    }
                    else if (val_ == 238)
                    {
                        vret = 530000;
                    }
                    else if (val_ == 239)
                    {
                        vret = 540000;
                    }
                    else if (val_ == 240)
                    {
                        vret = 550000;
                    }
                    else if (val_ == 241)
                    {
                        vret = 560000;
                    }
                    else if (val_ == 242)
                    {
                        vret = 570000;
                    }
                    else if (val_ == 243)
                    {
                        vret = 580000;
                    }
                    else if (val_ == 244)
                    {
                        vret = 590000;
                    }
                    else if (val_ == 245)
                    {
                        vret = 600000;
                    }
                    else if (val_ == 246)
                    {
                        vret = 610000;
                    }
                    else if (val_ == 247)
                    {
                        vret = 620000;
                    }
                    else if (val_ == 248)
                    {
                        vret = 630000;
                    }
                    else if (val_ == 249)
                    {
                        vret = 640000;
                    }
                    else if (val_ == 250)
                    {
                        vret = 650000;
                    }
                    else if (val_ == 251)
                    {
                        vret = 660000;
                    }
                    else if (val_ == 252)
                    {
                        vret = 670000;
                    }
                    else if (val_ == 253)
                    {
                        vret = 680000;
                    }
                    else if (val_ == 254)
                    {
                        vret = 690000;
                    }
                    else if (val_ == 255)
                    {
                        vret = 700000;
                    }
                }
                else if (ExpType == (int)DVS_MACHINE_TYPE.IMX147_2)
                {
                    #region 
                    // IMX147_2 exposure: steps 0 to 30 return the step itself. The values then
                    // grow in widening steps up to 33300 at step 252, and the last three steps
                    // give 100000, 200000 and 300000.
                    if (val_ == 0)
                    {
                        vret = 0;
                    }
                    else if (val_ == 1)
                    {
                        vret = 1;
                    }
                    else if (val_ == 2)
                    {
                        vret = 2;
                    }
                    else if (val_ == 3)
                    {
                        vret = 3;
                    }
                    else if (val_ == 4)
                    {
                        vret = 4;
                    }
                    else if (val_ == 5)
                    {
                        vret = 5;
                    }
                    else if (val_ == 6)
                    {
                        vret = 6;
                    }
                    else if (val_ == 7)
                    {
                        vret = 7;
                    }
                    else if (val_ == 8)
                    {
                        vret = 8;
                    }
                    else if (val_ == 9)
                    {
                        vret = 9;
                    }
                    else if (val_ == 10)
                    {
                        vret = 10;
                    }
                    else if (val_ == 11)
                    {
                        vret = 11;
                    }
                    else if (val_ == 12)
                    {
                        vret = 12;
                    }
                    else if (val_ == 13)
                    {
                        vret = 13;
                    }
                    else if (val_ == 14)
                    {
                        vret = 14;
                    }
                    else if (val_ == 15)
                    {
                        vret = 15;
                    }
                    else if (val_ == 16)
                    {
                        vret = 16;
                    }
                    else if (val_ == 17)
                    {
                        vret = 17;
                    }
                    else if (val_ == 18)
                    {
                        vret = 18;
                    }
                    else if (val_ == 19)
                    {
                        vret = 19;
                    }
                    else if (val_ == 20)
                    {
                        vret = 20;
                    }
                    else if (val_ == 21)
                    {
                        vret = 21;
                    }
                    else if (val_ == 22)
                    {
                        vret = 22;
                    }
                    else if (val_ == 23)
                    {
                        vret = 23;
                    }
                    else if (val_ == 24)
                    {
                        vret = 24;
                    }
                    else if (val_ == 25)
                    {
                        vret = 25;
                    }
                    else if (val_ == 26)
                    {
                        vret = 26;
                    }
                    else if (val_ == 27)
                    {
                        vret = 27;
                    }
                    else if (val_ == 28)
                    {
                        vret = 28;
                    }
                    else if (val_ == 29)
                    {
                        vret = 29;
                    }
                    else if (val_ == 30)
                    {
                        vret = 30;
                    }
                    else if (val_ == 31)
                    {
                        vret = 32;
                    }
                    else if (val_ == 32)
                    {
                        vret = 34;
                    }
                    else if (val_ == 33)
                    {
                        vret = 36;
                    }
                    else if (val_ == 34)
                    {
                        vret = 38;
                    }
                    else if (val_ == 35)
                    {
                        vret = 40;
                    }
                    else if (val_ == 36)
                    {
                        vret = 42;
                    }
                    else if (val_ == 37)
                    {
                        vret = 44;
                    }
                    else if (val_ == 38)
                    {
                        vret = 47;
                    }
                    else if (val_ == 39)
                    {
                        vret = 50;
                    }
                    else if (val_ == 40)
                    {
                        vret = 53;
                    }
                    else if (val_ == 41)
                    {
                        vret = 57;
                    }
                    else if (val_ == 42)
                    {
                        vret = 61;
                    }
                    else if (val_ == 43)
                    {
                        vret = 65;
                    }
                    else if (val_ == 44)
                    {
                        vret = 69;
                    }
                    else if (val_ == 45)
                    {
                        vret = 74;
                    }
                    else if (val_ == 46)
                    {
                        vret = 79;
                    }
                    else if (val_ == 47)
                    {
                        vret = 84;
                    }
                    else if (val_ == 48)
                    {
                        vret = 89;
                    }
                    else if (val_ == 49)
                    {
                        vret = 94;
                    }
                    else if (val_ == 50)
                    {
                        vret = 99;
                    }
                    else if (val_ == 51)
                    {
                        vret = 104;
                    }
                    else if (val_ == 52)
                    {
                        vret = 109;
                    }
                    else if (val_ == 53)
                    {
                        vret = 114;
                    }
                    else if (val_ == 54)
                    {
                        vret = 119;
                    }
                    else if (val_ == 55)
                    {
                        vret = 125;
                    }
                    else if (val_ == 56)
                    {
                        vret = 131;
                    }
                    else if (val_ == 57)
                    {
                        vret = 137;
                    }
                    else if (val_ == 58)
                    {
                        vret = 143;
                    }
                    else if (val_ == 59)
                    {
                        vret = 149;
                    }
                    else if (val_ == 60)
                    {
                        vret = 155;
                    }
                    else if (val_ == 61)
                    {
                        vret = 162;
                    }
                    else if (val_ == 62)
                    {
                        vret = 169;
                    }
                    else if (val_ == 63)
                    {
                        vret = 176;
                    }
                    else if (val_ == 64)
                    {
                        vret = 183;
                    }
                    else if (val_ == 65)
                    {
                        vret = 190;
                    }
                    else if (val_ == 66)
                    {
                        vret = 197;
                    }
                    else if (val_ == 67)
                    {
                        vret = 204;
                    }
                    else if (val_ == 68)
                    {
                        vret = 211;
                    }
                    else if (val_ == 69)
                    {
                        vret = 219;
                    }
                    else if (val_ == 70)
                    {
                        vret = 227;
                    }
                    else if (val_ == 71)
                    {
                        vret = 235;
                    }
                    else if (val_ == 72)
                    {
                        vret = 243;
                    }
                    else if (val_ == 73)
                    {
                        vret = 251;
                    }
                    else if (val_ == 74)
                    {
                        vret = 259;
                    }
                    else if (val_ == 75)
                    {
                        vret = 267;
                    }
                    else if (val_ == 76)
                    {
                        vret = 276;
                    }
                    else if (val_ == 77)
                    {
                        vret = 285;
                    }
                    else if (val_ == 78)
                    {
                        vret = 294;
                    }
                    else if (val_ == 79)
                    {
                        vret = 303;
                    }
                    else if (val_ == 80)
                    {
                        vret = 312;
                    }
                    else if (val_ == 81)
                    {
                        vret = 321;
                    }
                    else if (val_ == 82)
                    {
                        vret = 330;
                    }
                    else if (val_ == 83)
                    {
                        vret = 339;
                    }
                    else if (val_ == 84)
                    {
                        vret = 348;
                    }
                    else if (val_ == 85)
                    {
                        vret = 358;
                    }
                    else if (val_ == 86)
                    {
                        vret = 368;
                    }
                    else if (val_ == 87)
                    {
                        vret = 378;
                    }
                    else if (val_ == 88)
                    {
                        vret = 388;
                    }
                    else if (val_ == 89)
                    {
                        vret = 398;
                    }
                    else if (val_ == 90)
                    {
                        vret = 408;
                    }
                    else if (val_ == 91)
                    {
                        vret = 418;
                    }
                    else if (val_ == 92)
                    {
                        vret = 428;
                    }
                    else if (val_ == 93)
                    {
                        vret = 438;
                    }
                    else if (val_ == 94)
                    {
                        vret = 449;
                    }
                    else if (val_ == 95)
                    {
                        vret = 460;
                    }
                    else if (val_ == 96)
                    {
                        vret = 471;
                    }
                    else if (val_ == 97)
                    {
                        vret = 482;
                    }
                    else if (val_ == 98)
                    {
                        vret = 493;
                    }
                    else if (val_ == 99)
                    {
                        vret = 504;
                    }
                    else if (val_ == 100)
                    {
                        vret = 516;
                    }
                    else if (val_ == 101)
                    {
                        vret = 528;
                    }
                    else if (val_ == 102)
                    {
                        vret = 540;
                    }
                    else if (val_ == 103)
                    {
                        vret = 552;
                    }
                    else if (val_ == 104)
                    {
                        vret = 564;
                    }
                    else if (val_ == 105)
                    {
                        vret = 576;
                    }
                    else if (val_ == 106)
                    {
                        vret = 588;
                    }
                    else if (val_ == 107)
                    {
                        vret = 600;
                    }
                    else if (val_ == 108)
                    {
                        vret = 612;
                    }
                    else if (val_ == 109)
                    {
                        vret = 624;
                    }
                    else if (val_ == 110)
                    {
                        vret = 637;
                    }
                    else if (val_ == 111)
                    {
                        vret = 650;
                    }
                    else if (val_ == 112)
                    {
                        vret = 663;
                    }
                    else if (val_ == 113)
                    {
                        vret = 677;
                    }
                    else if (val_ == 114)
                    {
                        vret = 691;
                    }
                    else if (val_ == 115)
                    {
                        vret = 706;
                    }
                    else if (val_ == 116)
                    {
                        vret = 721;
                    }
                    else if (val_ == 117)
                    {
                        vret = 737;
                    }
                    else if (val_ == 118)
                    {
                        vret = 753;
                    }
                    else if (val_ == 119)
                    {
                        vret = 770;
                    }
                    else if (val_ == 120)
                    {
                        vret = 788;
                    }
                    else if (val_ == 121)
                    {
                        vret = 807;
                    }
                    else if (val_ == 122)
                    {
                        vret = 826;
                    }
                    else if (val_ == 123)
                    {
                        vret = 846;
                    }
                    else if (val_ == 124)
                    {
                        vret = 866;
                    }
                    else if (val_ == 125)
                    {
                        vret = 886;
                    }
                    else if (val_ == 126)
                    {
                        vret = 906;
                    }
                    else if (val_ == 127)
                    {
                        vret = 926;
                    }
                    else if (val_ == 128)
                    {
                        vret = 946;
                    }
                    else if (val_ == 129)
                    {
                        vret = 966;
                    }
                    else if (val_ == 130)
                    {
                        vret = 986;
                    }
                    else if (val_ == 131)
                    {
                        vret = 1010;
                    }
                    else if (val_ == 132)
                    {
                        vret = 1030;
                    }
                    else if (val_ == 133)
                    {
                        vret = 1050;
                    }
                    else if (val_ == 134)
                    {
                        vret = 1070;
                    }
                    else if (val_ == 135)
                    {
                        vret = 1090;
                    }
                    else if (val_ == 136)
                    {
                        vret = 1110;
                    }
                    else if (val_ == 137)
                    {
                        vret = 1130;
                    }
                    else if (val_ == 138)
                    {
                        vret = 1150;
                    }
                    else if (val_ == 139)
                    {
                        vret = 1170;
                    }
                    else if (val_ == 140)
                    {
                        vret = 1190;
                    }
                    else if (val_ == 141)
                    {
                        vret = 1210;
                    }
                    else if (val_ == 142)
                    {
                        vret = 1230;
                    }
                    else if (val_ == 143)
                    {
                        vret = 1260;
                    }
                    else if (val_ == 144)
                    {
                        vret = 1280;
                    }
                    else if (val_ == 145)
                    {
                        vret = 1300;
                    }
                    else if (val_ == 146)
                    {
                        vret = 1320;
                    }
                    else if (val_ == 147)
                    {
                        vret = 1340;
                    }
                    else if (val_ == 148)
                    {
                        vret = 1370;
                    }
                    else if (val_ == 149)
                    {
                        vret = 1390;
                    }
                    else if (val_ == 150)
                    {
                        vret = 1410;
                    }
                    else if (val_ == 151)
                    {
                        vret = 1430;
                    }
                    else if (val_ == 152)
                    {
                        vret = 1450;
                    }
                    else if (val_ == 153)
                    {
                        vret = 1480;
                    }
                    else if (val_ == 154)
                    {
                        vret = 1500;
                    }
                    else if (val_ == 155)
                    {
                        vret = 1520;
                    }
                    else if (val_ == 156)
                    {
                        vret = 1540;
                    }
                    else if (val_ == 157)
                    {
                        vret = 1570;
                    }
                    else if (val_ == 158)
                    {
                        vret = 1590;
                    }
                    else if (val_ == 159)
                    {
                        vret = 1600;
                    }
                    else if (val_ == 160)
                    {
                        vret = 1640;
                    }
                    else if (val_ == 161)
                    {
                        vret = 1660;
                    }
                    else if (val_ == 162)
                    {
                        vret = 1680;
                    }
                    else if (val_ == 163)
                    {
                        vret = 1700;
                    }
                    else if (val_ == 164)
                    {
                        vret = 1730;
                    }
                    else if (val_ == 165)
                    {
                        vret = 1750;
                    }
                    else if (val_ == 166)
                    {
                        vret = 1780;
                    }
                    else if (val_ == 167)
                    {
                        vret = 1800;
                    }
                    else if (val_ == 168)
                    {
                        vret = 1830;
                    }
                    else if (val_ == 169)
                    {
                        vret = 1860;
                    }
                    else if (val_ == 170)
                    {
                        vret = 1890;
                    }
                    else if (val_ == 171)
                    {
                        vret = 1920;
                    }
                    else if (val_ == 172)
                    {
                        vret = 1960;
                    }
                    else if (val_ == 173)
                    {
                        vret = 2000;
                    }
                    else if (val_ == 174)
                    {
                        vret = 2030;
                    }
                    else if (val_ == 175)
                    {
                        vret = 2070;
                    }
                    else if (val_ == 176)
                    {
                        vret = 2110;
                    }
                    else if (val_ == 177)
                    {
                        vret = 2130;
                    }
                    else if (val_ == 178)
                    {
                        vret = 2190;
                    }
                    else if (val_ == 179)
                    {
                        vret = 2230;
                    }
                    else if (val_ == 180)
                    {
                        vret = 2270;
                    }
                    else if (val_ == 181)
                    {
                        vret = 2310;
                    }
                    else if (val_ == 182)
                    {
                        vret = 2350;
                    }
                    else if (val_ == 183)
                    {
                        vret = 2390;
                    }
                    else if (val_ == 184)
                    {
                        vret = 2440;
                    }
                    else if (val_ == 185)
                    {
                        vret = 2480;
                    }
                    else if (val_ == 186)
                    {
                        vret = 2520;
                    }
                    else if (val_ == 187)
                    {
                        vret = 2560;
                    }
                    else if (val_ == 188)
                    {
                        vret = 2610;
                    }
                    else if (val_ == 189)
                    {
                        vret = 2630;
                    }
                    else if (val_ == 190)
                    {
                        vret = 2690;
                    }
                    else if (val_ == 191)
                    {
                        vret = 2730;
                    }
                    else if (val_ == 192)
                    {
                        vret = 2780;
                    }
                    else if (val_ == 193)
                    {
                        vret = 2820;
                    }
                    else if (val_ == 194)
                    {
                        vret = 2860;
                    }
                    else if (val_ == 195)
                    {
                        vret = 2910;
                    }
                    else if (val_ == 196)
                    {
                        vret = 2950;
                    }
                    else if (val_ == 197)
                    {
                        vret = 2990;
                    }
                    else if (val_ == 198)
                    {
                        vret = 3040;
                    }
                    else if (val_ == 199)
                    {
                        vret = 3080;
                    }
                    else if (val_ == 200)
                    {
                        vret = 3130;
                    }
                    else if (val_ == 201)
                    {
                        vret = 3180;
                    }
                    else if (val_ == 202)
                    {
                        vret = 3230;
                    }
                    else if (val_ == 203)
                    {
                        vret = 3290;
                    }
                    else if (val_ == 204)
                    {
                        vret = 3370;
                    }
                    else if (val_ == 205)
                    {
                        vret = 3450;
                    }
                    else if (val_ == 206)
                    {
                        vret = 3550;
                    }
                    else if (val_ == 207)
                    {
                        vret = 3660;
                    }
                    else if (val_ == 208)
                    {
                        vret = 3790;
                    }
                    else if (val_ == 209)
                    {
                        vret = 3920;
                    }
                    else if (val_ == 210)
                    {
                        vret = 4080;
                    }
                    else if (val_ == 211)
                    {
                        vret = 4250;
                    }
                    else if (val_ == 212)
                    {
                        vret = 4440;
                    }
                    else if (val_ == 213)
                    {
                        vret = 4640;
                    }
                    else if (val_ == 214)
                    {
                        vret = 4870;
                    }
                    else if (val_ == 215)
                    {
                        vret = 5120;
                    }
                    else if (val_ == 216)
                    {
                        vret = 5390;
                    }
                    else if (val_ == 217)
                    {
                        vret = 5680;
                    }
                    else if (val_ == 218)
                    {
                        vret = 5980;
                    }
                    else if (val_ == 219)
                    {
                        vret = 6312;
                    }
                    else if (val_ == 220)
                    {
                        vret = 6660;
                    }
                    else if (val_ == 221)
                    {
                        vret = 7030;
                    }
                    else if (val_ == 222)
                    {
                        vret = 7420;
                    }
                    else if (val_ == 223)
                    {
                        vret = 7820;
                    }
                    else if (val_ == 224)
                    {
                        vret = 8250;
                    }
                    else if (val_ == 225)
                    {
                        vret = 8700;
                    }
                    else if (val_ == 226)
                    {
                        vret = 9170;
                    }
                    else if (val_ == 227)
                    {
                        vret = 9660;
                    }
                    else if (val_ == 228)
                    {
                        vret = 10200;
                    }
                    else if (val_ == 229)
                    {
                        vret = 10700;
                    }
                    else if (val_ == 230)
                    {
                        vret = 11200;
                    }
                    else if (val_ == 231)
                    {
                        vret = 11800;
                    }
                    else if (val_ == 232)
                    {
                        vret = 12400;
                    }
                    else if (val_ == 233)
                    {
                        vret = 13000;
                    }
                    else if (val_ == 234)
                    {
                        vret = 13600;
                    }
                    else if (val_ == 235)
                    {
                        vret = 14300;
                    }
                    else if (val_ == 236)
                    {
                        vret = 15000;
                    }
                    else if (val_ == 237)
                    {
                        vret = 15600;
                    }
                    else if (val_ == 238)
                    {
                        vret = 16000;
                    }
                    else if (val_ == 239)
                    {
                        vret = 17100;
                    }
                    else if (val_ == 240)
                    {
                        vret = 17800;
                    }
                    else if (val_ == 241)
                    {
                        vret = 18600;
                    }
                    else if (val_ == 242)
                    {
                        vret = 19400;
                    }
                    else if (val_ == 243)
                    {
                        vret = 20200;
                    }
                    else if (val_ == 244)
                    {
                        vret = 21100;
                    }
                    else if (val_ == 245)
                    {
                        vret = 22000;
                    }
                    else if (val_ == 246)
                    {
                        vret = 22900;
                    }
                    else if (val_ == 247)
                    {
                        vret = 23800;
                    }
                    else if (val_ == 248)
                    {
                        vret = 24800;
                    }
                    else if (val_ == 249)
                    {
                        vret = 25800;
                    }
                    else if (val_ == 250)
                    {
                        vret = 28000;
                    }
                    else if (val_ == 251)
                    {
                        vret = 30500;
                    }
                    else if (val_ == 252)
                    {
                        vret = 33300;
                    }
                    else if (val_ == 253)
                    {
                        vret = 100000;
                    }
                    else if (val_ == 254)
                    {
                        vret = 200000;
                    }
                    else if (val_ == 255)
                    {
                        vret = 300000;
                    }
                    #endregion
                }
                else if (ExpType == (int)DVS_MACHINE_TYPE.IMX678)
                {
                    // IMX678 reads IMX678Exp_Dic, whose keys run from 0 to 447.
                    int i = IMX678Exp_Dic.First().Key;
                    int j = IMX678Exp_Dic.Last().Key;
                    if (val_ < i) return i;
                    if (val_ > j) return j;
                    // Steps in range return their table value, so step 447 gives 10000000 and step
                    // 18 gives 100.
                    return IMX678Exp_Dic[val_];
                }
                else
                {
                    // Fallback exposure table for every type not matched above, including the
                    // default 82. Steps 0 to 30 return the step itself, and step 255 gives 33333.
                    if (val_ == 0)
                    {
                        vret = 0;
                    }
                    else if (val_ == 1)
                    {
                        vret = 1;
                    }
                    else if (val_ == 2)
                    {
                        vret = 2;
                    }
                    else if (val_ == 3)
                    {
                        vret = 3;
                    }
                    else if (val_ == 4)
                    {
                        vret = 4;
                    }
                    else if (val_ == 5)
                    {
                        vret = 5;
                    }
                    else if (val_ == 6)
                    {
                        vret = 6;
                    }
                    else if (val_ == 7)
                    {
                        vret = 7;
                    }
                    else if (val_ == 8)
                    {
                        vret = 8;
                    }
                    else if (val_ == 9)
                    {
                        vret = 9;
                    }
                    else if (val_ == 10)
                    {
                        vret = 10;
                    }
                    else if (val_ == 11)
                    {
                        vret = 11;
                    }
                    else if (val_ == 12)
                    {
                        vret = 12;
                    }
                    else if (val_ == 13)
                    {
                        vret = 13;
                    }
                    else if (val_ == 14)
                    {
                        vret = 14;
                    }
                    else if (val_ == 15)
                    {
                        vret = 15;
                    }
                    else if (val_ == 16)
                    {
                        vret = 16;
                    }
                    else if (val_ == 17)
                    {
                        vret = 17;
                    }
                    else if (val_ == 18)
                    {
                        vret = 18;
                    }
                    else if (val_ == 19)
                    {
                        vret = 19;
                    }
                    else if (val_ == 20)
                    {
                        vret = 20;
                    }
                    else if (val_ == 21)
                    {
                        vret = 21;
                    }
                    else if (val_ == 22)
                    {
                        vret = 22;
                    }
                    else if (val_ == 23)
                    {
                        vret = 23;
                    }
                    else if (val_ == 24)
                    {
                        vret = 24;
                    }
                    else if (val_ == 25)
                    {
                        vret = 25;
                    }
                    else if (val_ == 26)
                    {
                        vret = 26;
                    }
                    else if (val_ == 27)
                    {
                        vret = 27;
                    }
                    else if (val_ == 28)
                    {
                        vret = 28;
                    }
                    else if (val_ == 29)
                    {
                        vret = 29;
                    }
                    else if (val_ == 30)
                    {
                        vret = 30;
                    }
                    else if (val_ == 31)
                    {
                        vret = 32;
                    }
                    else if (val_ == 32)
                    {
                        vret = 34;
                    }
                    else if (val_ == 33)
                    {
                        vret = 36;
                    }
                    else if (val_ == 34)
                    {
                        vret = 38;
                    }
                    else if (val_ == 35)
                    {
                        vret = 40;
                    }
                    else if (val_ == 36)
                    {
                        vret = 42;
                    }
                    else if (val_ == 37)
                    {
                        vret = 44;
                    }
                    else if (val_ == 38)
                    {
                        vret = 47;
                    }
                    else if (val_ == 39)
                    {
                        vret = 50;
                    }
                    else if (val_ == 40)
                    {
                        vret = 53;
                    }
                    else if (val_ == 41)
                    {
                        vret = 57;
                    }
                    else if (val_ == 42)
                    {
                        vret = 61;
                    }
                    else if (val_ == 43)
                    {
                        vret = 65;
                    }
                    else if (val_ == 44)
                    {
                        vret = 69;
                    }
                    else if (val_ == 45)
                    {
                        vret = 74;
                    }
                    else if (val_ == 46)
                    {
                        vret = 79;
                    }
                    else if (val_ == 47)
                    {
                        vret = 84;
                    }
                    else if (val_ == 48)
                    {
                        vret = 89;
                    }
                    else if (val_ == 49)
                    {
                        vret = 94;
                    }
                    else if (val_ == 50)
                    {
                        vret = 99;
                    }
                    else if (val_ == 51)
                    {
                        vret = 104;
                    }
                    else if (val_ == 52)
                    {
                        vret = 109;
                    }
                    else if (val_ == 53)
                    {
                        vret = 114;
                    }
                    else if (val_ == 54)
                    {
                        vret = 119;
                    }
                    else if (val_ == 55)
                    {
                        vret = 125;
                    }
                    else if (val_ == 56)
                    {
                        vret = 131;
                    }
                    else if (val_ == 57)
                    {
                        vret = 137;
                    }
                    else if (val_ == 58)
                    {
                        vret = 143;
                    }
                    else if (val_ == 59)
                    {
                        vret = 149;
                    }
                    else if (val_ == 60)
                    {
                        vret = 155;
                    }
                    else if (val_ == 61)
                    {
                        vret = 162;
                    }
                    else if (val_ == 62)
                    {
                        vret = 169;
                    }
                    else if (val_ == 63)
                    {
                        vret = 176;
                    }
                    else if (val_ == 64)
                    {
                        vret = 183;
                    }
                    else if (val_ == 65)
                    {
                        vret = 190;
                    }
                    else if (val_ == 66)
                    {
                        vret = 197;
                    }
                    else if (val_ == 67)
                    {
                        vret = 204;
                    }
                    else if (val_ == 68)
                    {
                        vret = 211;
                    }
                    else if (val_ == 69)
                    {
                        vret = 219;
                    }
                    else if (val_ == 70)
                    {
                        vret = 227;
                    }
                    else if (val_ == 71)
                    {
                        vret = 235;
                    }
                    else if (val_ == 72)
                    {
                        vret = 243;
                    }
                    else if (val_ == 73)
                    {
                        vret = 251;
                    }
                    else if (val_ == 74)
                    {
                        vret = 259;
                    }
                    else if (val_ == 75)
                    {
                        vret = 267;
                    }
                    else if (val_ == 76)
                    {
                        vret = 276;
                    }
                    else if (val_ == 77)
                    {
                        vret = 285;
                    }
                    else if (val_ == 78)
                    {
                        vret = 294;
                    }
                    else if (val_ == 79)
                    {
                        vret = 303;
                    }
                    else if (val_ == 80)
                    {
                        vret = 312;
                    }
                    else if (val_ == 81)
                    {
                        vret = 321;
                    }
                    else if (val_ == 82)
                    {
                        vret = 330;
                    }
                    else if (val_ == 83)
                    {
                        vret = 339;
                    }
                    else if (val_ == 84)
                    {
                        vret = 348;
                    }
                    else if (val_ == 85)
                    {
                        vret = 358;
                    }
                    else if (val_ == 86)
                    {
                        vret = 368;
                    }
                    else if (val_ == 87)
                    {
                        vret = 378;
                    }
                    else if (val_ == 88)
                    {
                        vret = 388;
                    }
                    else if (val_ == 89)
                    {
                        vret = 398;
                    }
                    else if (val_ == 90)
                    {
                        vret = 408;
                    }
                    else if (val_ == 91)
                    {
                        vret = 418;
                    }
                    else if (val_ == 92)
                    {
                        vret = 428;
                    }
                    else if (val_ == 93)
                    {
                        vret = 438;
                    }
                    else if (val_ == 94)
                    {
                        vret = 449;
                    }
                    else if (val_ == 95)
                    {
                        vret = 460;
                    }
                    else if (val_ == 96)
                    {
                        vret = 471;
                    }
                    else if (val_ == 97)
                    {
                        vret = 482;
                    }
                    else if (val_ == 98)
                    {
                        vret = 493;
                    }
                    else if (val_ == 99)
                    {
                        vret = 504;
                    }
                    else if (val_ == 100)
                    {
                        vret = 516;
                    }
                    else if (val_ == 101)
                    {
                        vret = 528;
                    }
                    else if (val_ == 102)
                    {
                        vret = 540;
                    }
                    else if (val_ == 103)
                    {
                        vret = 552;
                    }
                    else if (val_ == 104)
                    {
                        vret = 564;
                    }
                    else if (val_ == 105)
                    {
                        vret = 576;
                    }
                    else if (val_ == 106)
                    {
                        vret = 588;
                    }
                    else if (val_ == 107)
                    {
                        vret = 600;
                    }
                    else if (val_ == 108)
                    {
                        vret = 612;
                    }
                    else if (val_ == 109)
                    {
                        vret = 624;
                    }
                    else if (val_ == 110)
                    {
                        vret = 637;
                    }
                    else if (val_ == 111)
                    {
                        vret = 650;
                    }
                    else if (val_ == 112)
                    {
                        vret = 663;
                    }
                    else if (val_ == 113)
                    {
                        vret = 677;
                    }
                    else if (val_ == 114)
                    {
                        vret = 691;
                    }
                    else if (val_ == 115)
                    {
                        vret = 706;
                    }
                    else if (val_ == 116)
                    {
                        vret = 721;
                    }
                    else if (val_ == 117)
                    {
                        vret = 737;
                    }
                    else if (val_ == 118)
                    {
                        vret = 753;
                    }
                    else if (val_ == 119)
                    {
                        vret = 770;
                    }
                    else if (val_ == 120)
                    {
                        vret = 788;
                    }
                    else if (val_ == 121)
                    {
                        vret = 807;
                    }
                    else if (val_ == 122)
                    {
                        vret = 826;
                    }
                    else if (val_ == 123)
                    {
                        vret = 846;
                    }
                    else if (val_ == 124)
                    {
                        vret = 866;
                    }
                    else if (val_ == 125)
                    {
                        vret = 886;
                    }
                    else if (val_ == 126)
                    {
                        vret = 906;
                    }
                    else if (val_ == 127)
                    {
                        vret = 926;
                    }
                    else if (val_ == 128)
                    {
                        vret = 946;
                    }
                    else if (val_ == 129)
                    {
                        vret = 966;
                    }
                    else if (val_ == 130)
                    {
                        vret = 986;
                    }
                    else if (val_ == 131)
                    {
                        vret = 1006;
                    }
                    else if (val_ == 132)
                    {
                        vret = 1026;
                    }
                    else if (val_ == 133)
                    {
                        vret = 1046;
                    }
                    else if (val_ == 134)
                    {
                        vret = 1066;
                    }
                    else if (val_ == 135)
                    {
                        vret = 1086;
                    }
                    else if (val_ == 136)
                    {
                        vret = 1107;
                    }
                    else if (val_ == 137)
                    {
                        vret = 1128;
                    }
                    else if (val_ == 138)
                    {
                        vret = 1149;
                    }
                    else if (val_ == 139)
                    {
                        vret = 1170;
                    }
                    else if (val_ == 140)
                    {
                        vret = 1191;
                    }
                    else if (val_ == 141)
                    {
                        vret = 1212;
                    }
                    else if (val_ == 142)
                    {
                        vret = 1233;
                    }
                    else if (val_ == 143)
                    {
                        vret = 1255;
                    }
                    else if (val_ == 144)
                    {
                        vret = 1277;
                    }
                    else if (val_ == 145)
                    {
                        vret = 1299;
                    }
                    else if (val_ == 146)
                    {
                        vret = 1321;
                    }
                    else if (val_ == 147)
                    {
                        vret = 1343;
                    }
                    else if (val_ == 148)
                    {
                        vret = 1365;
                    }
                    else if (val_ == 149)
                    {
                        vret = 1387;
                    }
                    else if (val_ == 150)
                    {
                        vret = 1409;
                    }
                    else if (val_ == 151)
                    {
                        vret = 1431;
                    }
                    else if (val_ == 152)
                    {
                        vret = 1453;
                    }
                    else if (val_ == 153)
                    {
                        vret = 1475;
                    }
                    else if (val_ == 154)
                    {
                        vret = 1497;
                    }
                    else if (val_ == 155)
                    {
                        vret = 1519;
                    }
                    else if (val_ == 156)
                    {
                        vret = 1542;
                    }
                    else if (val_ == 157)
                    {
                        vret = 1565;
                    }
                    else if (val_ == 158)
                    {
                        vret = 1588;
                    }
                    else if (val_ == 159)
                    {
                        vret = 1611;
                    }
                    else if (val_ == 160)
                    {
                        vret = 1634;
                    }
                    else if (val_ == 161)
                    {
                        vret = 1657;
                    }
                    else if (val_ == 162)
                    {
                        vret = 1680;
                    }
                    else if (val_ == 163)
                    {
                        vret = 1704;
                    }
                    else if (val_ == 164)
                    {
                        vret = 1728;
                    }
                    else if (val_ == 165)
                    {
                        vret = 1752;
                    }
                    else if (val_ == 166)
                    {
                        vret = 1777;
                    }
                    else if (val_ == 167)
                    {
                        vret = 1802;
                    }
                    else if (val_ == 168)
                    {
                        vret = 1829;
                    }
                    else if (val_ == 169)
                    {
                        vret = 1858;
                    }
                    else if (val_ == 170)
                    {
                        vret = 1889;
                    }
                    else if (val_ == 171)
                    {
                        vret = 1922;
                    }
                    else if (val_ == 172)
                    {
                        vret = 1957;
                    }
                    else if (val_ == 173)
                    {
                        vret = 1994;
                    }
                    else if (val_ == 174)
                    {
                        vret = 2031;
                    }
                    else if (val_ == 175)
                    {
                        vret = 2068;
                    }
                    else if (val_ == 176)
                    {
                        vret = 2107;
                    }
                    else if (val_ == 177)
                    {
                        vret = 2148;
                    }
                    else if (val_ == 178)
                    {
                        vret = 2189;
                    }
                    else if (val_ == 179)
                    {
                        vret = 2230;
                    }
                    else if (val_ == 180)
                    {
                        vret = 2271;
                    }
                    else if (val_ == 181)
                    {
                        vret = 2312;
                    }
                    else if (val_ == 182)
                    {
                        vret = 2353;
                    }
                    else if (val_ == 183)
                    {
                        vret = 2394;
                    }
                    else if (val_ == 184)
                    {
                        vret = 2436;
                    }
                    else if (val_ == 185)
                    {
                        vret = 2478;
                    }
                    else if (val_ == 186)
                    {
                        vret = 2520;
                    }
                    else if (val_ == 187)
                    {
                        vret = 2562;
                    }
                    else if (val_ == 188)
                    {
                        vret = 2605;
                    }
                    else if (val_ == 189)
                    {
                        vret = 2648;
                    }
                    else if (val_ == 190)
                    {
                        vret = 2691;
                    }
                    else if (val_ == 191)
                    {
                        vret = 2734;
                    }
                    else if (val_ == 192)
                    {
                        vret = 2777;
                    }
                    else if (val_ == 193)
                    {
                        vret = 2820;
                    }
                    else if (val_ == 194)
                    {
                        vret = 2863;
                    }
                    else if (val_ == 195)
                    {
                        vret = 2906;
                    }
                    else if (val_ == 196)
                    {
                        vret = 2950;
                    }
                    else if (val_ == 197)
                    {
                        vret = 2994;
                    }
                    else if (val_ == 198)
                    {
                        vret = 3038;
                    }
                    else if (val_ == 199)
                    {
                        vret = 3082;
                    }
                    else if (val_ == 200)
                    {
                        vret = 3127;
                    }
                    else if (val_ == 201)
                    {
                        vret = 3176;
                    }
                    else if (val_ == 202)
                    {
                        vret = 3231;
                    }
                    else if (val_ == 203)
                    {
                        vret = 3294;
                    }
                    else if (val_ == 204)
                    {
                        vret = 3367;
                    }
                    else if (val_ == 205)
                    {
                        vret = 3452;
                    }
                    else if (val_ == 206)
                    {
                        vret = 3550;
                    }
                    else if (val_ == 207)
                    {
                        vret = 3661;
                    }
                    else if (val_ == 208)
                    {
                        vret = 3785;
                    }
                    else if (val_ == 209)
                    {
                        vret = 3924;
                    }
                    else if (val_ == 210)
                    {
                        vret = 4078;
                    }
                    else if (val_ == 211)
                    {
                        vret = 4248;
                    }
                    else if (val_ == 212)
                    {
                        vret = 4436;
                    }
                    else if (val_ == 213)
                    {
                        vret = 4644;
                    }
                    else if (val_ == 214)
                    {
                        vret = 4872;
                    }
                    else if (val_ == 215)
                    {
                        vret = 5120;
                    }
                    else if (val_ == 216)
                    {
                        vret = 5388;
                    }
                    else if (val_ == 217)
                    {
                        vret = 5676;
                    }
                    else if (val_ == 218)
                    {
                        vret = 5984;
                    }
                    else if (val_ == 219)
                    {
                        vret = 6312;
                    }
                    else if (val_ == 220)
                    {
                        vret = 6660;
                    }
                    else if (val_ == 221)
                    {
                        vret = 7028;
                    }
                    else if (val_ == 222)
                    {
                        vret = 7416;
                    }
                    else if (val_ == 223)
                    {
                        vret = 7824;
                    }
                    else if (val_ == 224)
                    {
                        vret = 8252;
                    }
                    else if (val_ == 225)
                    {
                        vret = 8700;
                    }
                    else if (val_ == 226)
                    {
                        vret = 9168;
                    }
                    else if (val_ == 227)
                    {
                        vret = 9656;
                    }
                    else if (val_ == 228)
                    {
                        vret = 10164;
                    }
                    else if (val_ == 229)
                    {
                        vret = 10692;
                    }
                    else if (val_ == 230)
                    {
                        vret = 11240;
                    }
                    else if (val_ == 231)
                    {
                        vret = 11808;
                    }
                    else if (val_ == 232)
                    {
                        vret = 12396;
                    }
                    else if (val_ == 233)
                    {
                        vret = 13004;
                    }
                    else if (val_ == 234)
                    {
                        vret = 13632;
                    }
                    else if (val_ == 235)
                    {
                        vret = 14280;
                    }
                    else if (val_ == 236)
                    {
                        vret = 14948;
                    }
                    else if (val_ == 237)
                    {
                        vret = 15636;
                    }
                    else if (val_ == 238)
                    {
                        vret = 16344;
                    }
                    else if (val_ == 239)
                    {
                        vret = 17072;
                    }
                    else if (val_ == 240)
                    {
                        vret = 17825;
                    }
                    else if (val_ == 241)
                    {
                        vret = 18603;
                    }
                    else if (val_ == 242)
                    {
                        vret = 19406;
                    }
                    else if (val_ == 243)
                    {
                        vret = 20234;
                    }
                    else if (val_ == 244)
                    {
                        vret = 21087;
                    }
                    else if (val_ == 245)
                    {
                        vret = 21965;
                    }
                    else if (val_ == 246)
                    {
                        vret = 22878;
                    }
                    else if (val_ == 247)
                    {
                        vret = 23826;
                    }
                    else if (val_ == 248)
                    {
                        vret = 24809;
                    }
                    else if (val_ == 249)
                    {
                        vret = 25827;
                    }
                    else if (val_ == 250)
                    {
                        vret = 26895;
                    }
                    else if (val_ == 251)
                    {
                        vret = 28013;
                    }
                    else if (val_ == 252)
                    {
                        vret = 29181;
                    }
                    else if (val_ == 253)
                    {
                        vret = 30450;
                    }
                    else if (val_ == 254)
                    {
                        vret = 31830;
                    }
                    else if (val_ == 255)
                    {
                        vret = 33333;
                    }

                }
            }
            else if (DisplayMode == 2)//Gain iso
            {
                // Gain readings use only steps 0 to 9. IMX482_1 has its own list; for example,
                // step 4 gives 800.
                if (ExpType == (int)DVS_MACHINE_TYPE.IMX482_1)
                {
                    if (val_ == 0)
                    {
                        vret = 100;
                    }
                    else if (val_ == 1)
                    {
                        vret = 200;
                    }
                    else if (val_ == 2)
                    {
                        vret = 300;
                    }
                    else if (val_ == 3)
                    {
                        vret = 400;
                    }
                    else if (val_ == 4)
                    {
                        vret = 800;
                    }
                    else if (val_ == 5)
                    {
                        vret = 1600;
                    }
                    else if (val_ == 6)
                    {
                        vret = 2700;
                    }
                    else if (val_ == 7)
                    {
                        vret = 3200;
                    }
                    else if (val_ == 8)
                    {
                        vret = 6400;
                    }
                    else if (val_ == 9)
                    {
                        vret = 12800;
                    }
                    else
                    {
                        // Steps beyond 9 return the step number unchanged, so step 12 reads as 12.
                        vret = val_;
                    }
                }
                else
                {
                    // Fallback gain list for all other types: step 2 gives 400 and step 9 gives
                    // 12800.
                    if (val_ == 0)
                    {
                        vret = 100;
                    }
                    else if (val_ == 1)
                    {
                        vret = 200;
                    }
                    else if (val_ == 2)
                    {
                        vret = 400;
                    }
                    else if (val_ == 3)
                    {
                        vret = 500;
                    }
                    else if (val_ == 4)
                    {
                        vret = 600;
                    }
                    else if (val_ == 5)
                    {
                        vret = 800;
                    }
                    else if (val_ == 6)
                    {
                        vret = 2700;
                    }
                    else if (val_ == 7)
                    {
                        vret = 10800;
                    }
                    else if (val_ == 8)
                    {
                        vret = 11800;
                    }
                    else if (val_ == 9)
                    {
                        vret = 12800;
                    }
                    else
                    {
                        // As in the IMX482_1 list, steps above 9 fall through to the step number
                        // itself.
                        vret = val_;
                    }
                }
            }
            // The exit for every path except the IMX678 branch, which returns directly.
            return vret;
        }

        #endregion

        /// <summary>
        /// Keeps textBox1 the size of numBox whenever numBox is resized, for example by
        /// track_SizeChanged. DisplayTextbox1 later narrows textBox1 to the five-9 width.
        /// </summary>
        private void numBox_SizeChanged(object sender, EventArgs e)
        {
            textBox1.Size = numBox.Size;
        }

        /// <summary>
        /// Keeps textBox1 on numBox's position, so the swap in DisplayTextbox1 lands in the same
        /// place after layout moves numBox.
        /// </summary>
        private void numBox_LocationChanged(object sender, EventArgs e)
        {
            textBox1.Location = numBox.Location;
        }

        /// <summary>
        /// Turns text typed into numBox into a slider step. With a dictionary, the number is
        /// clamped, snapped to the nearest table value, written back to numBox and replaced by that
        /// value's key. The step then goes to track and TrackValueChaned is raised. It is attached
        /// only by the slider handlers; see track_MouseMove.
        /// </summary>
        void numBox_TextValueChaned(object sender, EventArgs e)
        {
            // Empty or non-numeric text, such as a lone separator, is left until it is a number.
            double val;
            if (!double.TryParse(numBox.Text, out val))
                return;

            if (mValueTextDic != null)
            {
                // Bounds are the first and last entries in enumeration order, as in
                // DicKeyFromText.
                double doubleMin = mValueTextDic.First().Value, doubleMax = mValueTextDic.Last().Value;
                double clamped = val;
                if (clamped < doubleMin)
                    clamped = doubleMin;
                if (clamped > doubleMax)
                    clamped = doubleMax;
                //在表格中找到距离最近的另一个值
                var values = mValueTextDic.Values.ToArray();
                // Example with {0: 0.5, 1: 1.0, 2: 2.0}: typing 1.4 gives distances 0.9, 0.4 and
                // 0.6. 1.0 is nearest, numBox is rewritten to 1, and the step becomes 1.
                var nearestValue = (
                    from p in values
                    select new d<double, double>(p, Math.Abs(p - clamped))
                    ).OrderBy(p => p.Difference).First().Value;
                // Writes the snapped value back only when it lies between the first and last
                // entries. With entries added in rising order, every nearest value does.
                if (nearestValue >= doubleMin && nearestValue <= doubleMax)
                {
                    numBox.Text = nearestValue.ToString();
                }
                // From here on val holds a step, not a table value.
                val = mValueTextDic.Where(item => item.Value == nearestValue).First().Key;
            }
            // Without a dictionary, val is the typed number itself, and the cast below truncates,
            // so 6.9 moves the slider to step 6.
            if (track.Value != val)
            {
                track.Value = (int)val;
                // Raised only when val differs from the current step, unlike the commit keys,
                // which raise the event on every press.
                if (TrackValueChaned != null) TrackValueChaned(this, null);
            }
        }


        #region 自定义事件 MouseUp
        /// <summary>
        /// 定义控件的事件名称和委托
        /// </summary>
        [Category("Custom"), Description("鼠标点释放滑动块事件")]
        public new event MouseEventHandler MouseUp;
        /// <summary>
        /// 滚动条松开滑动块事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void track_MouseUp(object sender, MouseEventArgs e)
        {
            // The new event hides Control.MouseUp, so code subscribing through a Control or
            // UserControl reference gets the base event instead of this forwarded one.
            if (MouseUp != null)
            {
                MouseUp(this, e);
            }
        }
        #endregion

        #region control event handler
        protected override void OnEnabledChanged(EventArgs e)
        {
            // Only the disable direction changes the % label's color here. Other children are left
            // to base handling.
            if (!Enabled)
            {
                label.ForeColor = DisableColor;
            }

            base.OnEnabledChanged(e);
        }

        /// <summary>
        /// The system dark control color, read again on each access.
        /// </summary>
        Color DisableColor
        {
            get
            {
                return SystemColors.ControlDark;
            }
        }
        #endregion

        #region 自动添加代码
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components stays null here, since InitializeComponent creates no container.
            // base.Dispose then disposes the child controls in Controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            TTextBoxBorderRenderStyle tTextBoxBorderRenderStyle1 = new TTextBoxBorderRenderStyle();
            TTextBoxBorderRenderStyle tTextBoxBorderRenderStyle2 = new TTextBoxBorderRenderStyle();
            this.label = new System.Windows.Forms.Label();
            this.textBox1 = new Veltetec.oComponent.TextBoxExljt();
            this.textbxtlab1 = new Veltetec.oComponent.LabelExljt();
            this.numBox = new Veltetec.oComponent.NumTextBox();
            this.track = new Veltetec.oComponent.oTrackBar();
            this.SuspendLayout();
            // 
            // label
            // 
            this.label.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label.AutoSize = true;
            this.label.BackColor = System.Drawing.Color.Transparent;
            this.label.ForeColor = System.Drawing.Color.White;
            this.label.Location = new System.Drawing.Point(152, 4);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(11, 12);
            this.label.TabIndex = 2;
            this.label.Text = "%";
            this.label.Visible = false;
            // 
            // textBox1
            // 
            this.textBox1.AllowReturn = false;
            this.textBox1.Anchor = System.Windows.Forms.AnchorStyles.None;
            tTextBoxBorderRenderStyle1.ActiveLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            tTextBoxBorderRenderStyle1.FlashLineColor = System.Drawing.Color.Black;
            tTextBoxBorderRenderStyle1.LineColor = System.Drawing.Color.Black;
            tTextBoxBorderRenderStyle1.LineWidth = 1F;
            tTextBoxBorderRenderStyle1.ShowBottomLine = false;
            tTextBoxBorderRenderStyle1.ShowLeftLine = false;
            tTextBoxBorderRenderStyle1.ShowRightLine = false;
            tTextBoxBorderRenderStyle1.ShowTopLine = false;
            this.textBox1.BorderRenderStyle = tTextBoxBorderRenderStyle1;
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Location = new System.Drawing.Point(177, 3);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(38, 14);
            this.textBox1.TabIndex = 5;
            this.textBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.textBox1.TextMargin = new System.Windows.Forms.Padding(1);
            this.textBox1.Visible = false;
            this.textBox1.WordWrap = false;
            // 
            // textbxtlab1
            // 
            this.textbxtlab1.AutoSize = true;
            this.textbxtlab1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.textbxtlab1.Location = new System.Drawing.Point(219, 13);
            this.textbxtlab1.Name = "textbxtlab1";
            this.textbxtlab1.Size = new System.Drawing.Size(11, 12);
            this.textbxtlab1.TabIndex = 4;
            this.textbxtlab1.Text = "1";
            this.textbxtlab1.Visible = false;
            // 
            // numBox
            // 
            this.numBox.AllowReturn = false;
            this.numBox.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.numBox.BackColor = System.Drawing.Color.Black;
            tTextBoxBorderRenderStyle2.ActiveLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(52)))), ((int)(((byte)(52)))));
            tTextBoxBorderRenderStyle2.FlashLineColor = System.Drawing.Color.Black;
            tTextBoxBorderRenderStyle2.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(52)))), ((int)(((byte)(52)))));
            tTextBoxBorderRenderStyle2.LineWidth = 1F;
            tTextBoxBorderRenderStyle2.ShowBottomLine = false;
            tTextBoxBorderRenderStyle2.ShowLeftLine = false;
            tTextBoxBorderRenderStyle2.ShowRightLine = false;
            tTextBoxBorderRenderStyle2.ShowTopLine = false;
            this.numBox.BorderRenderStyle = tTextBoxBorderRenderStyle2;
            this.numBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.numBox.ForeColor = System.Drawing.Color.White;
            this.numBox.Location = new System.Drawing.Point(177, 0);
            this.numBox.Max = 100D;
            this.numBox.Multiline = true;
            this.numBox.Name = "numBox";
            this.numBox.ShortcutsEnabled = false;
            this.numBox.Size = new System.Drawing.Size(50, 20);
            this.numBox.TabIndex = 1;
            this.numBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numBox.TextMargin = new System.Windows.Forms.Padding(1);
            this.numBox.WordWrap = false;
            // 
            // track
            // 
            this.track.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.track.BackColor = System.Drawing.Color.Black;
            this.track.Exptype = 82;
            this.track.ForeColor = System.Drawing.SystemColors.ControlText;
            this.track.Location = new System.Drawing.Point(0, 0);
            this.track.MinimumSize = new System.Drawing.Size(100, 20);
            this.track.Name = "track";
            this.track.Percent = 0F;
            this.track.Size = new System.Drawing.Size(175, 21);
            this.track.TabIndex = 0;
            this.track.Text = "0";
            this.track.ValueText = "0";
            // 
            // TrackEditBarEx
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.textbxtlab1);
            this.Controls.Add(this.label);
            this.Controls.Add(this.numBox);
            this.Controls.Add(this.track);
            this.Name = "TrackEditBarEx";
            this.Size = new System.Drawing.Size(228, 21);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// 百分比符号label
        /// </summary>
        private Label label;

        #endregion
        /// <summary>
        /// Unit label beside textBox1: ms for exposure readings and empty for gain. Its text also
        /// chooses the multiplier in TextBoxInput_IMX678.
        /// </summary>
        private LabelExljt textbxtlab1;
        /// <summary>
        /// Exposure or gain reading box shown in numBox's place in table mode. Its text is what
        /// ExpTimeStr returns.
        /// </summary>
        private TextBoxExljt textBox1;
        /// <summary>
        /// Keys are slider steps and values are the numbers shown in numBox. Every lookup here
        /// indexes it by track.Value or by a step parsed from text.
        /// </summary>
        private Dictionary<int, double> mValueTextDic = null;
        /// <summary>
        /// Designer container, never assigned in InitializeComponent, so Dispose finds it null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion
    }
}
