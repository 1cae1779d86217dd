/*
 * Holds static lookup data and conversion helpers for camera parameters, with almost no instance
 * state. getWorkModeType turns a work-mode name into a 0/1 type. setWorkModeSaveStateAndType packs
 * that type, together with a save-state marker, into an int through the DataTools helpers, and
 * getWorkModeTypeFromPresave reads the type back out. GetWorkModeData loads the work-mode table
 * from a comma-separated text file and falls back to the built-in workModeData array when the read
 * returns null. Gain lists are exposed as index-keyed dictionaries, and chroma and gamma lists are
 * generated from a maximum. TeExposureToExposureValue turns a slider index into a display value,
 * picking a table by DisplayMode and by the DVS_MACHINE_TYPE_TOTAL member passed in.
 */
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Veltetec.videoParam
{
    // 2K/4K机 相机参数
    public class CamParams
    {
        /// <summary>
        /// The save-state marker and the work-mode type sit at adjacent positions 5 and 6 of the
        /// same packed int. setWorkModeSaveStateAndType writes both positions and
        /// getWorkModeTypeFromPresave reads position 6 back. Changing either constant therefore
        /// changes the layout of every packed value, and values stored with the old positions would
        /// be read at the wrong place.
        /// </summary>
        public const int INDEX_FOR_WORK_MODE_STATE = 5;       // 从第5号标识符开始存放 预计存满，1字节一次最大支持255个工作模式
        /// <summary>
        /// This position holds the type flag produced by getWorkModeType. That method only ever
        /// yields 0 or 1, which are the two members of WORK_MODE_TYPE. The same constant is used on
        /// both the write side (SetBit) and the read side (getByBit), so the two stay in step as
        /// long as both go through it.
        /// </summary>
        public const int INDEX_FOR_WORK_MODE_TYPE = 6;

        /// <summary>
        /// 根据工作模式名称 ，获取该工作模式是否是iZeiss工作模式 
        /// </summary>
        public static int getWorkModeType(string workModeName)
        {
            // Starts at 0, the value of the first WORK_MODE_TYPE member. Any name not listed in
            // the switch, including an empty string, keeps this value without needing a default
            // branch.
            int result = 0;
            // A switch on a string compares ordinally and case-sensitively, so a name that differs
            // only in letter case gives 0. A null workModeName matches no case and also leaves
            // result at 0 instead of throwing.
            switch (workModeName)
            {
                // These two labels are the same two names that close the header row of
                // workModeData, so they are the only columns of that table classed as type 1. A
                // column added to the table or to the text file is treated as type 0 unless its
                // name is also added here.
                case "Zeiss1":
                // The stacked labels share one body, so either name yields the same result.
                case "Zeiss2":
                    // 1 equals the second WORK_MODE_TYPE member. The method returns the raw int,
                    // so callers compare it against 1 or against that member cast to int.
                    result = 1;
                    break;
            }

            // Returning an int instead of the enum lets the result go straight into the
            // workmodeType argument of setWorkModeSaveStateAndType without a cast.
            return result;
        }

        /// <summary>
        /// Reads back the type half of a value built by setWorkModeSaveStateAndType by taking
        /// whatever sits at INDEX_FOR_WORK_MODE_TYPE. The state marker at position 5 is not checked
        /// first. An int that never went through the setter still returns whatever its position 6
        /// holds, and there is no way to tell that apart from a stored 0.
        /// </summary>
        public static int getWorkModeTypeFromPresave(int data)
        {
            // A negative data short-circuits to 0, the first WORK_MODE_TYPE member, before any bit
            // is read. For example, -1 returns 0 here without reaching getByBit, even though its
            // lower positions are all set. Zero and every positive value go on to the bit read.
            if (data < 0)
                return 0;

            // The extraction is delegated to DataTools.getByBit with position 6. Its result is
            // passed back unchanged, so the range of this method for non-negative input is
            // whatever that helper returns for one position.
            return Veltetec.tools.DataTools.getByBit(data, INDEX_FOR_WORK_MODE_TYPE);
        }


        /// <summary>
        /// Builds the int stored for a work mode. pan is the starting value: it first gets the
        /// save-state marker at position 5, then the type flag at position 6. Pass
        /// getWorkModeType's result as workmodeType so the stored flag agrees with the mode name.
        /// Read it back later with getWorkModeTypeFromPresave.
        /// </summary>
        public static int setWorkModeSaveStateAndType(int pan, int workmodeType)
        {
            // The state marker is applied first at INDEX_FOR_WORK_MODE_STATE, and its result is
            // kept in packed.
            int packed = Veltetec.tools.DataTools.setNumStationForOne(pan, INDEX_FOR_WORK_MODE_STATE);
            // SetBit works on packed, the output of the state step, rather than on pan. Because of
            // that, the marker set on the previous line is carried into the final value instead of
            // being lost.
            packed = Veltetec.tools.DataTools.SetBit(packed, INDEX_FOR_WORK_MODE_TYPE, workmodeType);
            // The returned int carries both changes and is the value that
            // getWorkModeTypeFromPresave expects as its data argument.
            return packed;
        }

        /// <summary>
        /// 读取工作模式配置表，读取失败时使用内置数据表
        /// </summary>
        public static string[][] GetWorkModeData(string fileName = "")
        {
            // A null or empty fileName both fall back to "workMode", so GetWorkModeData(),
            // GetWorkModeData(null) and GetWorkModeData("") read the same file. Any other value is
            // used verbatim as the base name, without an extension.
            fileName = string.IsNullOrEmpty(fileName) ? "workMode" : fileName;
            // The full path is a fixed absolute directory, then fileName, then ".txt". The
            // extension is always appended: "camA" reads camA.txt, while passing "workMode.txt"
            // would look for workMode.txt.txt.
            string path = "C:\\Users\\Public\\Documents\\setting\\app\\" + fileName + ".txt";
            // The file is read as whole lines through FileTools.getFileAllLineDatas. A null result
            // from that call is the only thing this method treats as a failed read.
            string[] lines = Veltetec.tools.FileTools.getFileAllLineDatas(path);
            // Stays null when the read failed, so the ?? on the return line can select the
            // built-in table.
            string[][] result = null;
            // Only null counts as failure. A file that exists but has no lines gives a zero-length
            // array, and the method then returns an empty table instead of falling back to
            // workModeData.
            if (lines != null)
            {
                // One row per line, in file order. Rows are jagged: each keeps its own cell count,
                // and nothing pads a row or checks it against the header row.
                result = new string[lines.Length][];
                // Blank lines are not skipped. Splitting an empty string on ',' gives one empty
                // cell, so a blank line becomes a row holding a single "".
                for (int i = 0; i < lines.Length; i++)
                {
                    // A plain comma split with no quote handling. A comma inside a quoted cell
                    // still starts a new cell, because quotes are only removed afterwards. Empty
                    // cells between consecutive commas are kept: "a,,b" gives "a", "", "b",
                    // matching the many "" entries in the built-in rows.
                    string[] cells = lines[i].Split(',');
                    // Cells are cleaned in place inside the array that Split returned. No trimming
                    // happens, so spaces around a value stay part of the cell.
                    for (int j = 0; j < cells.Length; j++)
                    {
                        // Removes every double quote in the cell, not just the surrounding pair. A
                        // cell written as "12" in quotes becomes 12, and a quote in the middle of
                        // a value disappears as well.
                        cells[j] = cells[j].Replace("\"", "");
                    }
                    // The cleaned split array itself becomes the row, so no copy is made.
                    result[i] = cells;
                }
            }
            // When the read failed, the shared static workModeData array itself is returned, not a
            // copy. A caller that edits the returned rows therefore changes the built-in table for
            // every later caller in the process. A successful file read builds a new array on each
            // call.
            return result ?? workModeData;
        }


        /// <summary>
        /// The values mirror getWorkModeType's results: 0 for any unlisted name and 1 for the two
        /// names it matches. These are also the values setWorkModeSaveStateAndType stores at
        /// INDEX_FOR_WORK_MODE_TYPE.
        /// </summary>
        public enum WORK_MODE_TYPE
        {
            /// <summary>
            /// 0 is also what getWorkModeTypeFromPresave returns for any negative input.
            /// </summary>
            OTHERS = 0,
            /// <summary>
            /// The only non-zero member, and the one getWorkModeType produces for its two matched
            /// names.
            /// </summary>
            ZEISS = 1
        }

        /// <summary>
        /// 相机类型
        /// </summary>
        public enum DVS_MACHINE_TYPE_TOTAL
        {
            /// <summary>
            /// Most members take the UTF-16 code of one uppercase letter, so 'R' here is 82.
            /// TeExposureToExposureValue has no dedicated branch for this member, so in DisplayMode
            /// 1 it uses the default 256-step exposure table. In DisplayMode 2 it uses the shared
            /// gain table.
            /// </summary>
            IMX412_1 = (int)'R',          //02
            /// <summary>
            /// 'T' is 84. No member uses 'S' (83), so the letter codes are not contiguous. Like
            /// IMX412_1, this member falls to the default exposure table in DisplayMode 1.
            /// </summary>
            IMX147_1 = (int)'T',          //04
            /// <summary>
            /// 'U' is 85. This is the only member with its own table in both DisplayMode 1
            /// (exposure) and DisplayMode 2 (gain) of TeExposureToExposureValue.
            /// </summary>
            IMX482_1 = (int)'U',          //05
            /// <summary>
            /// 'V' is 86. It shares the default exposure table and the shared gain table with
            /// IMX412_1, so both members give identical results for every index.
            /// </summary>
            IMX412_2 = (int)'V',          //06
            /// <summary>
            /// 'W' is 87. It has its own exposure table in DisplayMode 1. Unlike IMX147_1, which
            /// uses the default table, its table runs up to 300000 at index 255.
            /// </summary>
            IMX147_2 = (int)'W',          //07
            /// <summary>
            /// 'X' is 88. In DisplayMode 1 this member goes to the default exposure table, not the
            /// table selected by IMX174_Fps30.
            /// </summary>
            IMX174_1 = (int)'X',          //08
            /// <summary>
            /// 0x2000 is 8192, far above the letter codes, so it cannot equal any of them. It is
            /// the only member not taken from a character. It selects its own exposure table in
            /// DisplayMode 1.
            /// </summary>
            IMX174_Fps30 = 0x2000,
            /// <summary>
            /// 'Y' is 89, the highest of the letter codes. In DisplayMode 1 it reads IMX678Exp_Dic,
            /// which has 448 steps (keys 0..447), instead of a 256-step table.
            /// </summary>
            IMX678 = (int)'Y',          //09
        };

        
 

        // 工作模式与工作模式名称 
        public Hashtable allCamWorkMode = new Hashtable();

        /// <summary>
        /// 创建相机参数类
        /// </summary>
        public CamParams()
        {
          
        }

 
        /// <summary>
        /// 工作模式静态数据表，musticam 生成配置表的来源。
        /// column[0] 代表相机内置code
        /// colum[others] 相机内置code 对应的 配置表数据
        /// </summary>
        public static string[][] workModeData =
        {
            new string[]{"编码","OTHER1","OLYMPUS1","Nikon1","OTHER2","OLYMPUS2","Nikon2","OLYMPUS3","OLYMPUS4","OLYMPUS5","Leica1","Nikon3","Leica2","Leica3","Leica4","OTHER3","OTHER4","OLYMPUS6","OTHER5","Leica5","Leica6","DAGONG1","OLYMPUS7","OLYMPUS8","OTHER6","OLYMPUS9","OLYMPUS10","Leica7","Nikon4","Nikon5","OLYMPUS11","Nikon6","OTHER7","Zeiss1","Zeiss2"},
            new string[]{"IMX678","","","","","","","","","","","","","","","","","","","","","","","","","","","","","","","","1","",""},                      // 09
            new string[]{"IMX174","","","","","","","","","","","","","","","","","","","","","","","","","","","","","","1","2","","",""},                       // 08
            new string[]{"IMX482","","","","3","","","","","","","","","","","","","","","","","","","","","0","1","2","4","5","","","","",""},                // 05
            new string[]{"IMX147","0","1","2","3","4","5","6","","","9","10","11","","","","15","16","","","","","","","17","","","","","","","","","1","4"},    // 07
            new string[]{"IMX412","0","1","2","3","4","5","6","","","9","10","11","12","","14","15","16","17","18","19","20","21","22","","","","","","","","","","1","4"},  // 06

        };


        /****************6 8工作机*******************/


        /// <summary>
        /// IMX678曝光记忆曝光按器号 
        /// </summary>
        public static Dictionary<int, int> IMX678Exp_Dic = new Dictionary<int, int>( )
        {
            {0 ,     10 },
            {1 ,     15 },
            {2 ,     20 },
            {3 ,     25 },
            {4 ,     30 },
            {5 ,     35 },
            {6 ,     40 },
            {7 ,     45 },
            {8 ,     50 },
            {9 ,     55 },
            {10 ,    60 },
            {11 ,    65 },
            {12 ,    70 },
            {13 ,    75 },
            {14 ,    80 },
            {15 ,    85 },
            {16 ,    90 },
            {17 ,    95 },
            {18 ,    100 },
            {19 ,    110 },
            {20 ,    120 },
            {21 ,    130 },
            {22 ,    140 },
            {23 ,    150 },
            {24 ,    160 },
            {25 ,    170 },
            {26 ,    180 },
            {27 ,    190 },
            {28 ,    200 },
            {29 ,    210 },
            {30 ,    220 },
            {31 ,    230 },
            {32 ,    240 },
            {33 ,    250 },
            {34 ,    260 },
            {35 ,    270 },
            {36 ,    280 },
            {37 ,    290 },
            {38 ,    300 },
            {39 ,    310 },
            {40 ,    320 },
            {41 ,    330 },
            {42 ,    340 },
            {43 ,    350 },
            {44 ,    360 },
            {45 ,    370 },
            {46 ,    380 },
            {47 ,    390 },
            {48 ,    400 },
            {49 ,    410 },
            {50 ,    420 },
            {51 ,    430 },
            {52 ,    440 },
            {53 ,    445 },
            {54 ,    450 },
            {55 ,    460 },
            {56 ,    470 },
            {57 ,    480 },
            {58 ,    490 },
            {59 ,    500 },
            {60 ,    510 },
            {61 ,    520 },
            {62 ,    530 },
            {63 ,    540 },
            {64 ,    550 },
            {65 ,    560 },
            {66 ,    570 },
            {67 ,    580 },
            {68 ,    590 },
            {69 ,    600 },
            {70 ,    620 },
            {71 ,    640 },
            {72 ,    660 },
            {73 ,    680 },
            {74 ,    700 },
            {75 ,    720 },
            {76 ,    740 },
            {77 ,    760 },
            {78 ,    780 },
            {79 ,    800 },
            {80 ,    820 },
            {81 ,    840 },
            {82 ,    860 },
            {83 ,    880 },
            {84 ,    900 },
            {85 ,    930 },
            {86 ,    960 },
            {87 ,    990 },
            {88 ,    1020 },
            {89 ,    1080 },
            {90 ,    1140 },
            {91 ,    1200 },
            {92 ,    1260 },
            {93 ,    1320 },
            {94 ,    1380 },
            {95 ,    1440 },
            {96 ,    1500 },
            {97 ,    1560 },
            {98 ,    1620 },
            {99 ,    1680 },
            {100 ,   1760 },
            {101 ,   1840 },
            {102 ,   1920 },
            {103 ,   2100 },
            {104 ,   2280 },
            {105 ,   2460 },
            {106 ,   2640 },
            {107 ,   2820 },
            {108 ,   3000 },
            {109 ,   3180 },
            {110 ,   3360 },
            {111 ,   3540 },
            {112 ,   3720 },
            {113 ,   3900 },
            {114 ,   4180 },
            {115 ,   4460 },
            {116 ,   4700 },
            {117 ,   4940 },
            {118 ,   5180 },
            {119 ,   5420 },
            {120 ,   5690 },
            {121 ,   5960 },
            {122 ,   6230 },
            {123 ,   6500 },
            {124 ,   6800 },
            {125 ,   7200 },
            {126 ,   7600 },
            {127 ,   8000 },
            {128 ,   8400 },
            {129 ,   8800 },
            {130 ,   9200 },
            {131 ,   9600 },
            {132 ,   10000 },
            {133 ,   10500 },
            {134 ,   11000 },
            {135 ,   11500 },
            {136 ,   12000 },
            {137 ,   12500 },
            {138 ,   13000 },
            {139 ,   13800 },
            {140 ,   14600 },
            {141 ,   15400 },
            {142 ,   16200 },
            {143 ,   17500 },
            {144 ,   18800 },
            {145 ,   20100 },
            {146 ,   21400 },
            {147 ,   22700 },
            {148 ,   24000 },
            {149 ,   25300 },
            {150 ,   26600 },
            {151 ,   27900 },
            {152 ,   29200 },
            {153 ,   30500 },
            {154 ,   31800 },
            {155 ,   33100 },
            {156 ,   34400 },
            {157 ,   35700 },
            {158 ,   38000 },
            {159 ,   40000 },
            {160 ,   42000 },
            {161 ,   44000 },
            {162 ,   46000 },
            {163 ,   48000 },
            {164 ,   50000 },
            {165 ,   52500 },
            {166 ,   55000 },
            {167 ,   57500 },
            {168 ,   60000 },
            {169 ,   63000 },
            {170 ,   66000 },
            {171 ,   69000 },
            {172 ,   72000 },
            {173 ,   75000 },
            {174 ,   78000 },
            {175 ,   82000 },
            {176 ,   86000 },
            {177 ,   90000 },
            {178 ,   94000 },
            {179 ,   99000 },
            {180 ,   104000 },
            {181 ,   109000 },
            {182 ,   114000 },
            {183 ,   119000 },
            {184 ,   124000 },
            {185 ,   129000 },
            {186 ,   134000 },
            {187 ,   139000 },
            {188 ,   144000 },
            {189 ,   149000 },
            {190 ,   154000 },
            {191 ,   159000 },
            {192 ,   164000 },
            {193 ,   169000 },
            {194 ,   174000 },
            {195 ,   180000 },
            {196 ,   186000 },
            {197 ,   192000 },
            {198 ,   198000 },
            {199 ,   204000 },
            {200 ,   210000 },
            {201 ,   218000 },
            {202 ,   226000 },
            {203 ,   234000 },
            {204 ,   242000 },
            {205 ,   250000 },
            {206 ,   258000 },
            {207 ,   266000 },
            {208 ,   274000 },
            {209 ,   282000 },
            {210 ,   298000 },
            {211 ,   315000 },
            {212 ,   333000 },
            {213 ,   351000 },
            {214 ,   369000 },
            {215 ,   387000 },
            {216 ,   405000 },
            {217 ,   423000 },
            {218 ,   442000 },
            {219 ,   462000 },
            {220 ,   482000 },
            {221 ,   502000 },
            {222 ,   528000 },
            {223 ,   554000 },
            {224 ,   580000 },
            {225 ,   606000 },
            {226 ,   632000 },
            {227 ,   680000 },
            {228 ,   728000 },
            {229 ,   776000 },
            {230 ,   824000 },
            {231 ,   872000 },
            {232 ,   920000 },
            {233 ,   980000 },
            {234 ,   1000000 },
            {235 ,   1100000 },
            {236 ,   1200000 },
            {237 ,   1300000 },
            {238 ,   1400000 },
            {239 ,   1500000 },
            {240 ,   1600000 },
            {241 ,   1700000 },
            {242 ,   1800000 },
            {243 ,   1900000 },
            {244 ,   2000000 },
            {245 ,   2100000 },
            {246 ,   2200000 },
            {247 ,   2300000 },
            {248 ,   2450000 },
            {249 ,   2600000 },
            {250 ,   2750000 },
            {251 ,   2900000 },
            {252 ,   3050000 },
            {253 ,   3200000 },
            {254 ,   3450000 },
            {255 ,   3700000 },
            {256 ,   3950000 },
            {257 ,   4200000 },
            {258 ,   4250000 },
            {259 ,   4300000 },
            {260 ,   4350000 },
            {261 ,   4400000 },
            {262 ,   4450000 },
            {263 ,   4500000 },
            {264 ,   4520000 },
            {265 ,   4550000 },
            {266 ,   4580000 },
            {267 ,   4610000 },
            {268 ,   4640000 },
            {269 ,   4670000 },
            {270 ,   4700000 },
            {271 ,   4730000 },
            {272 ,   4760000 },
            {273 ,   4790000 },
            {274 ,   4820000 },
            {275 ,   4850000 },
            {276 ,   4880000 },
            {277 ,   4910000 },
            {278 ,   4940000 },
            {279 ,   4970000 },
            {280 ,   5000000 },
            {281 ,   5030000 },
            {282 ,   5060000 },
            {283 ,   5090000 },
            {284 ,   5120000 },
            {285 ,   5150000 },
            {286 ,   5180000 },
            {287 ,   5210000 },
            {288 ,   5240000 },
            {289 ,   5270000 },
            {290 ,   5300000 },
            {291 ,   5330000 },
            {292 ,   5360000 },
            {293 ,   5390000 },
            {294 ,   5420000 },
            {295 ,   5450000 },
            {296 ,   5480000 },
            {297 ,   5510000 },
            {298 ,   5540000 },
            {299 ,   5570000 },
            {300 ,   5600000 },
            {301 ,   5630000 },
            {302 ,   5660000 },
            {303 ,   5690000 },
            {304 ,   5720000 },
            {305 ,   5750000 },
            {306 ,   5780000 },
            {307 ,   5810000 },
            {308 ,   5840000 },
            {309 ,   5870000 },
            {310 ,   5900000 },
            {311 ,   5930000 },
            {312 ,   5960000 },
            {313 ,   5990000 },
            {314 ,   6020000 },
            {315 ,   6050000 },
            {316 ,   6080000 },
            {317 ,   6110000 },
            {318 ,   6140000 },
            {319 ,   6170000 },
            {320 ,   6200000 },
            {321 ,   6230000 },
            {322 ,   6260000 },
            {323 ,   6290000 },
            {324 ,   6320000 },
            {325 ,   6350000 },
            {326 ,   6380000 },
            {327 ,   6410000 },
            {328 ,   6440000 },
            {329 ,   6470000 },
            {330 ,   6500000 },
            {331 ,   6530000 },
            {332 ,   6560000 },
            {333 ,   6590000 },
            {334 ,   6620000 },
            {335 ,   6650000 },
            {336 ,   6680000 },
            {337 ,   6710000 },
            {338 ,   6740000 },
            {339 ,   6770000 },
            {340 ,   6800000 },
            {341 ,   6830000 },
            {342 ,   6860000 },
            {343 ,   6890000 },
            {344 ,   6920000 },
            {345 ,   6950000 },
            {346 ,   6980000 },
            {347 ,   7010000 },
            {348 ,   7040000 },
            {349 ,   7070000 },
            {350 ,   7100000 },
            {351 ,   7130000 },
            {352 ,   7160000 },
            {353 ,   7190000 },
            {354 ,   7220000 },
            {355 ,   7250000 },
            {356 ,   7280000 },
            {357 ,   7310000 },
            {358 ,   7340000 },
            {359 ,   7370000 },
            {360 ,   7400000 },
            {361 ,   7430000 },
            {362 ,   7460000 },
            {363 ,   7490000 },
            {364 ,   7520000 },
            {365 ,   7550000 },
            {366 ,   7580000 },
            {367 ,   7610000 },
            {368 ,   7640000 },
            {369 ,   7670000 },
            {370 ,   7700000 },
            {371 ,   7730000 },
            {372 ,   7760000 },
            {373 ,   7790000 },
            {374 ,   7820000 },
            {375 ,   7850000 },
            {376 ,   7880000 },
            {377 ,   7910000 },
            {378 ,   7940000 },
            {379 ,   7970000 },
            {380 ,   8000000 },
            {381 ,   8030000 },
            {382 ,   8060000 },
            {383 ,   8090000 },
            {384 ,   8120000 },
            {385 ,   8150000 },
            {386 ,   8180000 },
            {387 ,   8210000 },
            {388 ,   8240000 },
            {389 ,   8270000 },
            {390 ,   8300000 },
            {391 ,   8330000 },
            {392 ,   8360000 },
            {393 ,   8390000 },
            {394 ,   8420000 },
            {395 ,   8450000 },
            {396 ,   8480000 },
            {397 ,   8510000 },
            {398 ,   8540000 },
            {399 ,   8570000 },
            {400 ,   8600000 },
            {401 ,   8630000 },
            {402 ,   8660000 },
            {403 ,   8690000 },
            {404 ,   8720000 },
            {405 ,   8750000 },
            {406 ,   8780000 },
            {407 ,   8810000 },
            {408 ,   8840000 },
            {409 ,   8870000 },
            {410 ,   8900000 },
            {411 ,   8930000 },
            {412 ,   8960000 },
            {413 ,   8990000 },
            {414 ,   9020000 },
            {415 ,   9050000 },
            {416 ,   9080000 },
            {417 ,   9110000 },
            {418 ,   9140000 },
            {419 ,   9170000 },
            {420 ,   9200000 },
            {421 ,   9230000 },
            {422 ,   9260000 },
            {423 ,   9290000 },
            {424 ,   9320000 },
            {425 ,   9350000 },
            {426 ,   9380000 },
            {427 ,   9410000 },
            {428 ,   9440000 },
            {429 ,   9470000 },
            {430 ,   9500000 },
            {431 ,   9530000 },
            {432 ,   9560000 },
            {433 ,   9590000 },
            {434 ,   9620000 },
            {435 ,   9650000 },
            {436 ,   9680000 },
            {437 ,   9710000 },
            {438 ,   9740000 },
            {439 ,   9770000 },
            {440 ,   9800000 },
            {441 ,   9830000 },
            {442 ,   9860000 },
            {443 ,   9890000 },
            {444 ,   9920000 },
            {445 ,   9950000 },
            {446 ,   9980000 },
            {447 ,   10000000 },
        };
 

        /// <summary>
        /// Fifteen gain steps, keyed 0..14 once converted by ToDictionary. The DisplayMode 3 branch
        /// of TeExposureToExposureValue hard-codes the same values in the same order. An edit here
        /// does not reach that method, so both places need changing together.
        /// </summary>
        private static readonly List<int> uVCGainList = new List<int> { 100, 200, 300, 400, 600, 800, 1200, 1600, 2000, 2400, 3200, 4800, 6400, 9800, 12800 };

        /// <summary>
        /// An expression-bodied property: every read runs ToDictionary again and returns a new
        /// Dictionary. Callers can change their copy without affecting the list or each other, at
        /// the cost of one allocation per access. For example, UVCGainList[0] is 100.0 and
        /// UVCGainList[14] is 12800.0.
        /// </summary>
        public static Dictionary<int, double> UVCGainList => ToDictionary(uVCGainList);

        /// <summary>
        /// Also 15 entries running from 100 to 12800, like uVCGainList, but with different middle
        /// steps. For example, index 6 is 1100 here and 1200 in uVCGainList.
        /// </summary>
        private static readonly List<int> uVCGainListFor678_14 = new List<int> { 100, 200, 300, 400, 600, 800, 1100, 1600, 2200, 3100, 4200, 5600, 7500, 9800, 12800 };

        /// <summary>
        /// Same fresh-copy-per-read behaviour as UVCGainList, with keys 0..14.
        /// </summary>
        public static Dictionary<int, double> UVCGainListFor678_14 => ToDictionary(uVCGainListFor678_14);

        /// <summary>
        /// Seventeen steps. Indexes 0..8 equal uVCGainListFor678_14; from index 9 they differ (3200
        /// here against 3100 there). The list then continues past 12800 to 25600 and 51200 at
        /// indexes 15 and 16.
        /// </summary>
        private static readonly List<int> uVCGainListFor678_16 = new List<int> { 100, 200, 300, 400, 600, 800, 1100, 1600, 2200, 3200, 4500, 6400, 8500, 10500, 12800, 25600, 51200 };

        /// <summary>
        /// Each read returns a new dictionary with keys 0..16, so its Count is 17, two more than
        /// the other gain lists.
        /// </summary>
        public static Dictionary<int, double> UVCGainListFor678_16 => ToDictionary(uVCGainListFor678_16);

        /// <summary>
        /// Builds a run of whole numbers centred on zero with an odd count, keyed by position and
        /// stored as doubles. The centre key holds 0.0, with equal numbers of negative and positive
        /// values on either side.
        /// </summary>
        public static Dictionary<int, double> GetChromaListFor678(int max)
        {
            // Forces an odd count: an even max gains 1 and an odd max gains 2. For example, max 10
            // becomes 11, max 7 becomes 9, and max 0 becomes 1. In C#, % of a negative odd number
            // is -1, so max -1 takes the +1 path and becomes 0. That yields an empty dictionary,
            // while lower values make Enumerable.Range throw ArgumentOutOfRangeException.
            max += (max % 2 == 1 ? 2 : 1);
            // The range starts at -max/2, using integer division that truncates toward zero, and
            // holds max entries. For max 11 that gives -5..5, with key 0 holding -5.0 and key 5
            // holding 0.0. For max 9 it gives -4..4. The value at key i is i minus max/2.
            return Enumerable.Range(-max / 2, max).ToList().Select((val, i) => new { i, val }).ToDictionary(p => p.i, p => (double)p.val);
        }
        /// <summary>
        /// Gamma values run from 1.0 upward in steps of 0.1. max is the number of steps above 1.0,
        /// so the result has max + 1 entries. For example, max 20 gives keys 0..20 holding
        /// 1.0..3.0, with key 5 holding 1.5. max 0 gives a single 1.0, max -1 gives an empty
        /// dictionary, and anything lower makes Enumerable.Range throw.
        /// </summary>
        public static Dictionary<int, double> GetGammaListFor678(int max)
        {
            // Dividing by 10d keeps the values fractional; integer division would turn 10..19 into
            // 1. The values are the nearest doubles, so 13 / 10d is close to 1.3 but not exactly
            // 1.3.
            return Enumerable.Range(10, max + 1).Select(x => x/10d).ToList()
                .Select((val, i) => new { i, val }).ToDictionary(p => p.i, p => p.val);
        }

        /// <summary>
        /// Turns a list into a dictionary keyed by position 0..Count-1, with each int widened to
        /// double. The three gain properties go through it, so they have the same
        /// Dictionary&lt;int, double&gt; shape as the chroma and gamma builders.
        /// </summary>
        private static Dictionary<int, double> ToDictionary(IList<int> list)
        {
            // Select with an index pairs each value with its position. Positions are unique, so
            // ToDictionary cannot hit a duplicate key even when two list values are equal. An
            // empty list gives an empty dictionary.
            return list.Select((val, i) => new { i, val }).ToDictionary(p => p.i, p => (double)p.val);
        }

        /// <summary>
        /// The overload for double lists keeps the values as they are. The compiler picks between
        /// the overloads by the argument's static type, so the List&lt;int&gt; fields bind to the
        /// IList&lt;int&gt; version.
        /// </summary>
        private static Dictionary<int, double> ToDictionary(IList<double> list)
        {
            // Same positional keying as the int overload: keys 0..Count-1, values copied
            // unchanged, and an empty list gives an empty dictionary.
            return list.Select((val, i) => new { i, val }).ToDictionary(p => p.i, p => p.val);
        }






        /// <summary>
        /// 抄游标的设置方法
        /// </summary>
        public static int TeExposureToExposureValue(DVS_MACHINE_TYPE_TOTAL ExpType, int DisplayMode, int val_)
        {
            // -1 is returned when no branch assigns a value. That happens for a DisplayMode other
            // than 1, 2 or 3, and in DisplayMode 1 for a val_ outside 0..255 on the 256-step
            // tables. Every table entry is zero or more, but modes 2 and 3 pass out-of-range val_
            // straight through. A negative val_ there can therefore also come back as a negative
            // number.
            int returnValue = -1;
            // DisplayMode 1 maps an exposure index through one of five tables chosen by ExpType:
            // IMX482_1, IMX174_Fps30, IMX147_2, IMX678 (a dictionary with keys 0..447), and a
            // default table. The default table serves every other member and any int cast to the
            // enum that matches no member.
            if (DisplayMode == 1)
            {
                // The checks compare ExpType for equality, so exactly one branch can match and the
                // order of the checks does not change the result.
                if (ExpType == DVS_MACHINE_TYPE_TOTAL.IMX482_1)
                {
                    // Index 0 gives 1 here, not the 0 of the default table. Sample values: val_ 25
                    // gives 1000, 81 gives 10000, 170 gives 100000, and 255 gives 950000, the
                    // largest in this table. This table and the IMX174_Fps30 table agree from 0
                    // through 88 (88 gives 12800 in both). At 89 they split: 13200 here and 14400
                    // there.
                    if (val_ == 0)         { returnValue = 1; }
                    else if(val_ == 1)     { returnValue = 5; }
                    else if(val_ == 2)     { returnValue = 10; }
                    else if(val_ == 3)     { returnValue = 20; }
                    else if(val_ == 4)     { returnValue = 30; }
                    else if(val_ == 5)     { returnValue = 40; }
                    else if(val_ == 6)     { returnValue = 50; }
                    else if(val_ == 7)     { returnValue = 60; }
                    else if(val_ == 8)     { returnValue = 70; }
                    else if(val_ == 9)     { returnValue = 80; }
                    else if(val_ == 10)     { returnValue = 90; }
                    else if(val_ == 11)     { returnValue = 100; }
                    else if(val_ == 12)     { returnValue = 125; }
                    else if(val_ == 13)     { returnValue = 145; }
                    else if(val_ == 14)     { returnValue = 160; }
                    else if(val_ == 15)     { returnValue = 180; }
                    else if(val_ == 16)     { returnValue = 260; }
                    else if(val_ == 17)     { returnValue = 340; }
                    else if(val_ == 18)     { returnValue = 420; }
                    else if(val_ == 19)     { returnValue = 500; }
                    else if(val_ == 20)     { returnValue = 580; }
                    else if(val_ == 21)     { returnValue = 660; }
                    else if(val_ == 22)     { returnValue = 740; }
                    else if(val_ == 23)     { returnValue = 830; }
                    else if(val_ == 24)     { returnValue = 900; }
                    else if(val_ == 25)     { returnValue = 1000; }
                    else if(val_ == 26)     { returnValue = 1100; }
                    else if(val_ == 27)     { returnValue = 1200; }
                    else if(val_ == 28)     { returnValue = 1300; }
                    else if(val_ == 29)     { returnValue = 1400; }
                    else if(val_ == 30)     { returnValue = 1500; }
                    else if(val_ == 31)     { returnValue = 1600; }
                    else if(val_ == 32)     { returnValue = 1700; }
                    else if(val_ == 33)     { returnValue = 1800; }
                    else if(val_ == 34)     { returnValue = 1900; }
                    else if(val_ == 35)     { returnValue = 2000; }
                    else if(val_ == 36)     { returnValue = 2100; }
                    else if(val_ == 37)     { returnValue = 2200; }
                    else if(val_ == 38)     { returnValue = 2300; }
                    else if(val_ == 39)     { returnValue = 2400; }
                    else if(val_ == 40)     { returnValue = 2500; }
                    else if(val_ == 41)     { returnValue = 2600; }
                    else if(val_ == 42)     { returnValue = 2700; }
                    else if(val_ == 43)     { returnValue = 2800; }
                    else if(val_ == 44)     { returnValue = 2900; }
                    else if(val_ == 45)     { returnValue = 3000; }
                    else if(val_ == 46)     { returnValue = 3100; }
                    else if(val_ == 47)     { returnValue = 3200; }
                    else if(val_ == 48)     { returnValue = 3300; }
                    else if(val_ == 49)     { returnValue = 3500; }
                    else if(val_ == 50)     { returnValue = 3700; }
                    else if(val_ == 51)     { returnValue = 3900; }
                    else if(val_ == 52)     { returnValue = 4100; }
                    else if(val_ == 53)     { returnValue = 4300; }
                    else if(val_ == 54)     { returnValue = 4500; }
                    else if(val_ == 55)     { returnValue = 4700; }
                    else if(val_ == 56)     { returnValue = 4900; }
                    else if(val_ == 57)     { returnValue = 5100; }
                    else if(val_ == 58)     { returnValue = 5300; }
                    else if(val_ == 59)     { returnValue = 5500; }
                    else if(val_ == 60)     { returnValue = 5700; }
                    else if(val_ == 61)     { returnValue = 5900; }
                    else if(val_ == 62)     { returnValue = 6100; }
                    else if(val_ == 63)     { returnValue = 6300; }
                    else if(val_ == 64)     { returnValue = 6600; }
                    else if(val_ == 65)     { returnValue = 6800; }
                    else if(val_ == 66)     { returnValue = 7000; }
                    else if(val_ == 67)     { returnValue = 7200; }
                    else if(val_ == 68)     { returnValue = 7400; }
                    else if(val_ == 69)     { returnValue = 7600; }
                    else if(val_ == 70)     { returnValue = 7800; }
                    else if(val_ == 71)     { returnValue = 8000; }
                    else if(val_ == 72)     { returnValue = 8200; }
                    else if(val_ == 73)     { returnValue = 8400; }
                    else if(val_ == 74)     { returnValue = 8600; }
                    else if(val_ == 75)     { returnValue = 8800; }
                    else if(val_ == 76)     { returnValue = 9000; }
                    else if(val_ == 77)     { returnValue = 9200; }
                    else if(val_ == 78)     { returnValue = 9400; }
                    else if(val_ == 79)     { returnValue = 9600; }
                    else if(val_ == 80)     { returnValue = 9800; }
                    else if(val_ == 81)     { returnValue = 10000; }
                    else if(val_ == 82)     { returnValue = 10400; }
                    else if(val_ == 83)     { returnValue = 10800; }
                    else if(val_ == 84)     { returnValue = 11200; }
                    else if(val_ == 85)     { returnValue = 11600; }
                    else if(val_ == 86)     { returnValue = 12000; }
                    else if(val_ == 87)     { returnValue = 12400; }
                    else if(val_ == 88)     { returnValue = 12800; }
                    else if(val_ == 89)     { returnValue = 13200; }
                    else if(val_ == 90)     { returnValue = 13600; }
                    else if(val_ == 91)     { returnValue = 14000; }
                    else if(val_ == 92)     { returnValue = 14400; }
                    else if(val_ == 93)     { returnValue = 14800; }
                    else if(val_ == 94)     { returnValue = 15200; }
                    else if(val_ == 95)     { returnValue = 15600; }
                    else if(val_ == 96)     { returnValue = 16000; }
                    else if(val_ == 97)     { returnValue = 16400; }
                    else if(val_ == 98)     { returnValue = 16800; }
                    else if(val_ == 99)     { returnValue = 17200; }
                    else if(val_ == 100)     { returnValue = 17600; }
                    else if(val_ == 101)     { returnValue = 18000; }
                    else if(val_ == 102)     { returnValue = 18400; }
                    else if(val_ == 103)     { returnValue = 18800; }
                    else if(val_ == 104)     { returnValue = 19200; }
                    else if(val_ == 105)     { returnValue = 19600; }
                    else if(val_ == 106)     { returnValue = 20000; }
                    else if(val_ == 107)     { returnValue = 20400; }
                    else if(val_ == 108)     { returnValue = 20800; }
                    else if(val_ == 109)     { returnValue = 21200; }
                    else if(val_ == 110)     { returnValue = 21600; }
                    else if(val_ == 111)     { returnValue = 22000; }
                    else if(val_ == 112)     { returnValue = 22400; }
                    else if(val_ == 113)     { returnValue = 22800; }
                    else if(val_ == 114)     { returnValue = 23300; }
                    else if(val_ == 115)     { returnValue = 24800; }
                    else if(val_ == 116)     { returnValue = 25400; }
                    else if(val_ == 117)     { returnValue = 26000; }
                    else if(val_ == 118)     { returnValue = 26600; }
                    else if(val_ == 119)     { returnValue = 27200; }
                    else if(val_ == 120)     { returnValue = 27800; }
                    else if(val_ == 121)     { returnValue = 28600; }
                    else if(val_ == 122)     { returnValue = 29400; }
                    else if(val_ == 123)     { returnValue = 30200; }
                    else if(val_ == 124)     { returnValue = 31000; }
                    else if(val_ == 125)     { returnValue = 31700; }
                    else if(val_ == 126)     { returnValue = 32600; }
                    else if(val_ == 127)     { returnValue = 33300; }
                    else if(val_ == 128)     { returnValue = 34500; }
                    else if(val_ == 129)     { returnValue = 35700; }
                    else if(val_ == 130)     { returnValue = 36900; }
                    else if(val_ == 131)     { returnValue = 38100; }
                    else if(val_ == 132)     { returnValue = 39300; }
                    else if(val_ == 133)     { returnValue = 40500; }
                    else if(val_ == 134)     { returnValue = 41700; }
                    else if(val_ == 135)     { returnValue = 42900; }
                    else if(val_ == 136)     { returnValue = 44100; }
                    else if(val_ == 137)     { returnValue = 45300; }
                    else if(val_ == 138)     { returnValue = 46500; }
                    else if(val_ == 139)     { returnValue = 47700; }
                    else if(val_ == 140)     { returnValue = 48900; }
                    else if(val_ == 141)     { returnValue = 50100; }
                    else if(val_ == 142)     { returnValue = 51300; }
                    else if(val_ == 143)     { returnValue = 52500; }
                    else if(val_ == 144)     { returnValue = 53700; }
                    else if(val_ == 145)     { returnValue = 54900; }
                    else if(val_ == 146)     { returnValue = 56100; }
                    else if(val_ == 147)     { returnValue = 57300; }
                    else if(val_ == 148)     { returnValue = 58500; }
                    else if(val_ == 149)     { returnValue = 59700; }
                    else if(val_ == 150)     { returnValue = 60900; }
                    else if(val_ == 151)     { returnValue = 62100; }
                    else if(val_ == 152)     { returnValue = 63300; }
                    else if(val_ == 153)     { returnValue = 64500; }
                    else if(val_ == 154)     { returnValue = 65700; }
                    else if(val_ == 155)     { returnValue = 66900; }
                    else if(val_ == 156)     { returnValue = 68100; }
                    else if(val_ == 157)     { returnValue = 69300; }
                    else if(val_ == 158)     { returnValue = 70500; }
                    else if(val_ == 159)     { returnValue = 71700; }
                    else if(val_ == 160)     { returnValue = 72900; }
                    else if(val_ == 161)     { returnValue = 74100; }
                    else if(val_ == 162)     { returnValue = 75300; }
                    else if(val_ == 163)     { returnValue = 76500; }
                    else if(val_ == 164)     { returnValue = 77700; }
                    else if(val_ == 165)     { returnValue = 78900; }
                    else if(val_ == 166)     { returnValue = 80000; }
                    else if(val_ == 167)     { returnValue = 85000; }
                    else if(val_ == 168)     { returnValue = 90000; }
                    else if(val_ == 169)     { returnValue = 95000; }
                    else if(val_ == 170)     { returnValue = 100000; }
                    else if(val_ == 171)     { returnValue = 110000; }
                    else if(val_ == 172)     { returnValue = 120000; }
                    else if(val_ == 173)     { returnValue = 130000; }
                    else if(val_ == 174)     { returnValue = 140000; }
                    else if(val_ == 175)     { returnValue = 150000; }
                    else if(val_ == 176)     { returnValue = 160000; }
                    else if(val_ == 177)     { returnValue = 170000; }
                    else if(val_ == 178)     { returnValue = 180000; }
                    else if(val_ == 179)     { returnValue = 190000; }
                    else if(val_ == 180)     { returnValue = 200000; }
                    else if(val_ == 181)     { returnValue = 210000; }
                    else if(val_ == 182)     { returnValue = 220000; }
                    else if(val_ == 183)     { returnValue = 230000; }
                    else if(val_ == 184)     { returnValue = 240000; }
                    else if(val_ == 185)     { returnValue = 250000; }
                    else if(val_ == 186)     { returnValue = 260000; }
                    else if(val_ == 187)     { returnValue = 270000; }
                    else if(val_ == 188)     { returnValue = 280000; }
                    else if(val_ == 189)     { returnValue = 290000; }
                    else if(val_ == 190)     { returnValue = 300000; }
                    else if(val_ == 191)     { returnValue = 310000; }
                    else if(val_ == 192)     { returnValue = 320000; }
                    else if(val_ == 193)     { returnValue = 330000; }
                    else if(val_ == 194)     { returnValue = 340000; }
                    else if(val_ == 195)     { returnValue = 350000; }
                    else if(val_ == 196)     { returnValue = 360000; }
                    else if(val_ == 197)     { returnValue = 370000; }
                    else if(val_ == 198)     { returnValue = 380000; }
                    else if(val_ == 199)     { returnValue = 390000; }
                    else if(val_ == 200)     { returnValue = 400000; }
                    else if(val_ == 201)     { returnValue = 410000; }
                    else if(val_ == 202)     { returnValue = 420000; }
                    else if(val_ == 203)     { returnValue = 430000; }
                    else if(val_ == 204)     { returnValue = 440000; }
                    else if(val_ == 205)     { returnValue = 450000; }
                    else if(val_ == 206)     { returnValue = 460000; }
                    else if(val_ == 207)     { returnValue = 470000; }
                    else if(val_ == 208)     { returnValue = 480000; }
                    else if(val_ == 209)     { returnValue = 490000; }
                    else if(val_ == 210)     { returnValue = 500000; }
                    else if(val_ == 211)     { returnValue = 510000; }
                    else if(val_ == 212)     { returnValue = 520000; }
                    else if(val_ == 213)     { returnValue = 530000; }
                    else if(val_ == 214)     { returnValue = 540000; }
                    else if(val_ == 215)     { returnValue = 550000; }
                    else if(val_ == 216)     { returnValue = 560000; }
                    else if(val_ == 217)     { returnValue = 570000; }
                    else if(val_ == 218)     { returnValue = 580000; }
                    else if(val_ == 219)     { returnValue = 590000; }
                    else if(val_ == 220)     { returnValue = 600000; }
                    else if(val_ == 221)     { returnValue = 610000; }
                    else if(val_ == 222)     { returnValue = 620000; }
                    else if(val_ == 223)     { returnValue = 630000; }
                    else if(val_ == 224)     { returnValue = 640000; }
                    else if(val_ == 225)     { returnValue = 650000; }
                    else if(val_ == 226)     { returnValue = 660000; }
                    else if(val_ == 227)     { returnValue = 670000; }
                    else if(val_ == 228)     { returnValue = 680000; }
                    else if(val_ == 229)     { returnValue = 690000; }
                    else if(val_ == 230)     { returnValue = 700000; }
                    else if(val_ == 231)     { returnValue = 710000; }
                    else if(val_ == 232)     { returnValue = 720000; }
                    else if(val_ == 233)     { returnValue = 730000; }
                    else if(val_ == 234)     { returnValue = 740000; }
                    else if(val_ == 235)     { returnValue = 750000; }
                    else if(val_ == 236)     { returnValue = 760000; }
                    else if(val_ == 237)     { returnValue = 770000; }
                    else if(val_ == 238)     { returnValue = 780000; }
                    else if(val_ == 239)     { returnValue = 790000; }
                    else if(val_ == 240)     { returnValue = 800000; }
                    else if(val_ == 241)     { returnValue = 810000; }
                    else if(val_ == 242)     { returnValue = 820000; }
                    else if(val_ == 243)     { returnValue = 830000; }
                    else if(val_ == 244)     { returnValue = 840000; }
                    else if(val_ == 245)     { returnValue = 850000; }
                    else if(val_ == 246)     { returnValue = 860000; }
                    else if(val_ == 247)     { returnValue = 870000; }
                    else if(val_ == 248)     { returnValue = 880000; }
                    else if(val_ == 249)     { returnValue = 890000; }
                    else if(val_ == 250)     { returnValue = 900000; }
                    else if(val_ == 251)     { returnValue = 910000; }
                    else if(val_ == 252)     { returnValue = 920000; }
                    else if(val_ == 253)     { returnValue = 930000; }
                    else if(val_ == 254)     { returnValue = 940000; }
                    else if(val_ == 255)     { returnValue = 950000; }


                }
                else if (ExpType == DVS_MACHINE_TYPE_TOTAL.IMX174_Fps30)
                {
                    // Selected only by IMX174_Fps30 (8192); IMX174_1 goes to the default table
                    // instead. From index 195, which gives 100000, values rise by 10000 per step
                    // to 700000 at 255. Any val_ outside 0..255 matches nothing and leaves -1.
                    if (val_ == 0)         { returnValue = 1; }
                    else if (val_ == 1)    { returnValue = 5; }
                    else if (val_ == 2)    { returnValue = 10; }
                    else if (val_ == 3)    { returnValue = 20; }
                    else if (val_ == 4)    { returnValue = 30; }
                    else if (val_ == 5)    { returnValue = 40; }
                    else if (val_ == 6)    { returnValue = 50; }
                    else if (val_ == 7)    { returnValue = 60; }
                    else if (val_ == 8)    { returnValue = 70; }
                    else if (val_ == 9)    { returnValue = 80; }
                    else if (val_ == 10)    { returnValue = 90; }
                    else if (val_ == 11)    { returnValue = 100; }
                    else if (val_ == 12)    { returnValue = 125; }
                    else if (val_ == 13)    { returnValue = 145; }
                    else if (val_ == 14)    { returnValue = 160; }
                    else if (val_ == 15)    { returnValue = 180; }
                    else if (val_ == 16)    { returnValue = 260; }
                    else if (val_ == 17)    { returnValue = 340; }
                    else if (val_ == 18)    { returnValue = 420; }
                    else if (val_ == 19)    { returnValue = 500; }
                    else if (val_ == 20)    { returnValue = 580; }
                    else if (val_ == 21)    { returnValue = 660; }
                    else if (val_ == 22)    { returnValue = 740; }
                    else if (val_ == 23)    { returnValue = 830; }
                    else if (val_ == 24)    { returnValue = 900; }
                    else if (val_ == 25)    { returnValue = 1000; }
                    else if (val_ == 26)    { returnValue = 1100; }
                    else if (val_ == 27)    { returnValue = 1200; }
                    else if (val_ == 28)    { returnValue = 1300; }
                    else if (val_ == 29)    { returnValue = 1400; }
                    else if (val_ == 30)    { returnValue = 1500; }
                    else if (val_ == 31)    { returnValue = 1600; }
                    else if (val_ == 32)    { returnValue = 1700; }
                    else if (val_ == 33)    { returnValue = 1800; }
                    else if (val_ == 34)    { returnValue = 1900; }
                    else if (val_ == 35)    { returnValue = 2000; }
                    else if (val_ == 36)    { returnValue = 2100; }
                    else if (val_ == 37)    { returnValue = 2200; }
                    else if (val_ == 38)    { returnValue = 2300; }
                    else if (val_ == 39)    { returnValue = 2400; }
                    else if (val_ == 40)    { returnValue = 2500; }
                    else if (val_ == 41)    { returnValue = 2600; }
                    else if (val_ == 42)    { returnValue = 2700; }
                    else if (val_ == 43)    { returnValue = 2800; }
                    else if (val_ == 44)    { returnValue = 2900; }
                    else if (val_ == 45)    { returnValue = 3000; }
                    else if (val_ == 46)    { returnValue = 3100; }
                    else if (val_ == 47)    { returnValue = 3200; }
                    else if (val_ == 48)    { returnValue = 3300; }
                    else if (val_ == 49)    { returnValue = 3500; }
                    else if (val_ == 50)    { returnValue = 3700; }
                    else if (val_ == 51)    { returnValue = 3900; }
                    else if (val_ == 52)    { returnValue = 4100; }
                    else if (val_ == 53)    { returnValue = 4300; }
                    else if (val_ == 54)    { returnValue = 4500; }
                    else if (val_ == 55)    { returnValue = 4700; }
                    else if (val_ == 56)    { returnValue = 4900; }
                    else if (val_ == 57)    { returnValue = 5100; }
                    else if (val_ == 58)    { returnValue = 5300; }
                    else if (val_ == 59)    { returnValue = 5500; }
                    else if (val_ == 60)    { returnValue = 5700; }
                    else if (val_ == 61)    { returnValue = 5900; }
                    else if (val_ == 62)    { returnValue = 6100; }
                    else if (val_ == 63)    { returnValue = 6300; }
                    else if (val_ == 64)    { returnValue = 6600; }
                    else if (val_ == 65)    { returnValue = 6800; }
                    else if (val_ == 66)    { returnValue = 7000; }
                    else if (val_ == 67)    { returnValue = 7200; }
                    else if (val_ == 68)    { returnValue = 7400; }
                    else if (val_ == 69)    { returnValue = 7600; }
                    else if (val_ == 70)    { returnValue = 7800; }
                    else if (val_ == 71)    { returnValue = 8000; }
                    else if (val_ == 72)    { returnValue = 8200; }
                    else if (val_ == 73)    { returnValue = 8400; }
                    else if (val_ == 74)    { returnValue = 8600; }
                    else if (val_ == 75)    { returnValue = 8800; }
                    else if (val_ == 76)    { returnValue = 9000; }
                    else if (val_ == 77)    { returnValue = 9200; }
                    else if (val_ == 78)    { returnValue = 9400; }
                    else if (val_ == 79)    { returnValue = 9600; }
                    else if (val_ == 80)    { returnValue = 9800; }
                    else if (val_ == 81)    { returnValue = 10000; }
                    else if (val_ == 82)    { returnValue = 10400; }
                    else if (val_ == 83)    { returnValue = 10800; }
                    else if (val_ == 84)    { returnValue = 11200; }
                    else if (val_ == 85)    { returnValue = 11600; }
                    else if (val_ == 86)    { returnValue = 12000; }
                    else if (val_ == 87)    { returnValue = 12400; }
                    else if (val_ == 88)    { returnValue = 12800; }
                    else if (val_ == 89)    { returnValue = 14400; }
                    else if (val_ == 90)    { returnValue = 14800; }
                    else if (val_ == 91)    { returnValue = 15200; }
                    else if (val_ == 92)    { returnValue = 15600; }
                    else if (val_ == 93)    { returnValue = 16000; }
                    else if (val_ == 94)    { returnValue = 16400; }
                    else if (val_ == 95)    { returnValue = 16800; }
                    else if (val_ == 96)    { returnValue = 17200; }
                    else if (val_ == 97)    { returnValue = 17600; }
                    else if (val_ == 98)    { returnValue = 18000; }
                    else if (val_ == 99)    { returnValue = 18400; }
                    else if (val_ == 100)    { returnValue = 18800; }
                    else if (val_ == 101)    { returnValue = 19200; }
                    else if (val_ == 102)    { returnValue = 19600; }
                    else if (val_ == 103)    { returnValue = 20000; }
                    else if (val_ == 104)    { returnValue = 20400; }
                    else if (val_ == 105)    { returnValue = 20800; }
                    else if (val_ == 106)    { returnValue = 21200; }
                    else if (val_ == 107)    { returnValue = 21600; }
                    else if (val_ == 108)    { returnValue = 22000; }
                    else if (val_ == 109)    { returnValue = 22400; }
                    else if (val_ == 110)    { returnValue = 22800; }
                    else if (val_ == 111)    { returnValue = 23300; }
                    else if (val_ == 112)    { returnValue = 24800; }
                    else if (val_ == 113)    { returnValue = 25400; }
                    else if (val_ == 114)    { returnValue = 26000; }
                    else if (val_ == 115)    { returnValue = 26600; }
                    else if (val_ == 116)    { returnValue = 24600; }
                    else if (val_ == 117)    { returnValue = 25400; }
                    else if (val_ == 118)    { returnValue = 26200; }
                    else if (val_ == 119)    { returnValue = 27000; }
                    else if (val_ == 120)    { returnValue = 27800; }
                    else if (val_ == 121)    { returnValue = 28600; }
                    else if (val_ == 122)    { returnValue = 29400; }
                    else if (val_ == 123)    { returnValue = 30200; }
                    else if (val_ == 124)    { returnValue = 31000; }
                    else if (val_ == 125)    { returnValue = 31700; }
                    else if (val_ == 126)    { returnValue = 32600; }
                    else if (val_ == 127)    { returnValue = 33300; }
                    else if (val_ == 128)    { returnValue = 34100; }
                    else if (val_ == 129)    { returnValue = 34900; }
                    else if (val_ == 130)    { returnValue = 35700; }
                    else if (val_ == 131)    { returnValue = 36500; }
                    else if (val_ == 132)    { returnValue = 37300; }
                    else if (val_ == 133)    { returnValue = 38100; }
                    else if (val_ == 134)    { returnValue = 38900; }
                    else if (val_ == 135)    { returnValue = 39700; }
                    else if (val_ == 136)    { returnValue = 40500; }
                    else if (val_ == 137)    { returnValue = 41300; }
                    else if (val_ == 138)    { returnValue = 42100; }
                    else if (val_ == 139)    { returnValue = 42900; }
                    else if (val_ == 140)    { returnValue = 43700; }
                    else if (val_ == 141)    { returnValue = 44500; }
                    else if (val_ == 142)    { returnValue = 45300; }
                    else if (val_ == 143)    { returnValue = 46100; }
                    else if (val_ == 144)    { returnValue = 46900; }
                    else if (val_ == 145)    { returnValue = 47700; }
                    else if (val_ == 146)    { returnValue = 48500; }
                    else if (val_ == 147)    { returnValue = 49300; }
                    else if (val_ == 148)    { returnValue = 50100; }
                    else if (val_ == 149)    { returnValue = 50900; }
                    else if (val_ == 150)    { returnValue = 51700; }
                    else if (val_ == 151)    { returnValue = 52500; }
                    else if (val_ == 152)    { returnValue = 53300; }
                    else if (val_ == 153)    { returnValue = 54100; }
                    else if (val_ == 154)    { returnValue = 54900; }
                    else if (val_ == 155)    { returnValue = 55700; }
                    else if (val_ == 156)    { returnValue = 56500; }
                    else if (val_ == 157)    { returnValue = 57300; }
                    else if (val_ == 158)    { returnValue = 58100; }
                    else if (val_ == 159)    { returnValue = 58900; }
                    else if (val_ == 160)    { returnValue = 59700; }
                    else if (val_ == 161)    { returnValue = 60500; }
                    else if (val_ == 162)    { returnValue = 61300; }
                    else if (val_ == 163)    { returnValue = 62100; }
                    else if (val_ == 164)    { returnValue = 62900; }
                    else if (val_ == 165)    { returnValue = 63700; }
                    else if (val_ == 166)    { returnValue = 64500; }
                    else if (val_ == 167)    { returnValue = 65300; }
                    else if (val_ == 168)    { returnValue = 66100; }
                    else if (val_ == 169)    { returnValue = 66900; }
                    else if (val_ == 170)    { returnValue = 67700; }
                    else if (val_ == 171)    { returnValue = 68500; }
                    else if (val_ == 172)    { returnValue = 69300; }
                    else if (val_ == 173)    { returnValue = 70100; }
                    else if (val_ == 174)    { returnValue = 70900; }
                    else if (val_ == 175)    { returnValue = 71700; }
                    else if (val_ == 176)    { returnValue = 72500; }
                    else if (val_ == 177)    { returnValue = 73300; }
                    else if (val_ == 178)    { returnValue = 74100; }
                    else if (val_ == 179)    { returnValue = 74900; }
                    else if (val_ == 180)    { returnValue = 75700; }
                    else if (val_ == 181)    { returnValue = 76500; }
                    else if (val_ == 182)    { returnValue = 77300; }
                    else if (val_ == 183)    { returnValue = 79100; }
                    else if (val_ == 184)    { returnValue = 80900; }
                    else if (val_ == 185)    { returnValue = 82700; }
                    else if (val_ == 186)    { returnValue = 84500; }
                    else if (val_ == 187)    { returnValue = 86300; }
                    else if (val_ == 188)    { returnValue = 88100; }
                    else if (val_ == 189)    { returnValue = 89900; }
                    else if (val_ == 190)    { returnValue = 91700; }
                    else if (val_ == 191)    { returnValue = 93500; }
                    else if (val_ == 192)    { returnValue = 95300; }
                    else if (val_ == 193)    { returnValue = 97100; }
                    else if (val_ == 194)    { returnValue = 98900; }
                    else if (val_ == 195)    { returnValue = 100000; }
                    else if (val_ == 196)    { returnValue = 110000; }
                    else if (val_ == 197)    { returnValue = 120000; }
                    else if (val_ == 198)    { returnValue = 130000; }
                    else if (val_ == 199)    { returnValue = 140000; }
                    else if (val_ == 200)    { returnValue = 150000; }
                    else if (val_ == 201)    { returnValue = 160000; }
                    else if (val_ == 202)    { returnValue = 170000; }
                    else if (val_ == 203)    { returnValue = 180000; }
                    else if (val_ == 204)    { returnValue = 190000; }
                    else if (val_ == 205)    { returnValue = 200000; }
                    else if (val_ == 206)    { returnValue = 210000; }
                    else if (val_ == 207)    { returnValue = 220000; }
                    else if (val_ == 208)    { returnValue = 230000; }
                    else if (val_ == 209)    { returnValue = 240000; }
                    else if (val_ == 210)    { returnValue = 250000; }
                    else if (val_ == 211)    { returnValue = 260000; }
                    else if (val_ == 212)    { returnValue = 270000; }
                    else if (val_ == 213)    { returnValue = 280000; }
                    else if (val_ == 214)    { returnValue = 290000; }
                    else if (val_ == 215)    { returnValue = 300000; }
                    else if (val_ == 216)    { returnValue = 310000; }
                    else if (val_ == 217)    { returnValue = 320000; }
                    else if (val_ == 218)    { returnValue = 330000; }
                    else if (val_ == 219)    { returnValue = 340000; }
                    else if (val_ == 220)    { returnValue = 350000; }
                    else if (val_ == 221)    { returnValue = 360000; }
                    else if (val_ == 222)    { returnValue = 370000; }
                    else if (val_ == 223)    { returnValue = 380000; }
                    else if (val_ == 224)    { returnValue = 390000; }
                    else if (val_ == 225)    { returnValue = 400000; }
                    else if (val_ == 226)    { returnValue = 410000; }
                    else if (val_ == 227)    { returnValue = 420000; }
                    else if (val_ == 228)    { returnValue = 430000; }
                    else if (val_ == 229)    { returnValue = 440000; }
                    else if (val_ == 230)    { returnValue = 450000; }
                    else if (val_ == 231)    { returnValue = 460000; }
                    else if (val_ == 232)    { returnValue = 470000; }
                    else if (val_ == 233)    { returnValue = 480000; }
                    else if (val_ == 234)    { returnValue = 490000; }
                    else if (val_ == 235)    { returnValue = 500000; }
                    else if (val_ == 236)    { returnValue = 510000; }
                    else if (val_ == 237)    { returnValue = 520000; }
                    else if (val_ == 238)    { returnValue = 530000; }
                    else if (val_ == 239)    { returnValue = 540000; }
                    else if (val_ == 240)    { returnValue = 550000; }
                    else if (val_ == 241)    { returnValue = 560000; }
                    else if (val_ == 242)    { returnValue = 570000; }
                    else if (val_ == 243)    { returnValue = 580000; }
                    else if (val_ == 244)    { returnValue = 590000; }
                    else if (val_ == 245)    { returnValue = 600000; }
                    else if (val_ == 246)    { returnValue = 610000; }
                    else if (val_ == 247)    { returnValue = 620000; }
                    else if (val_ == 248)    { returnValue = 630000; }
                    else if (val_ == 249)    { returnValue = 640000; }
                    else if (val_ == 250)    { returnValue = 650000; }
                    else if (val_ == 251)    { returnValue = 660000; }
                    else if (val_ == 252)    { returnValue = 670000; }
                    else if (val_ == 253)    { returnValue = 680000; }
                    else if (val_ == 254)    { returnValue = 690000; }
                    else if (val_ == 255)    { returnValue = 700000; }
                    }
                else if (ExpType == DVS_MACHINE_TYPE_TOTAL.IMX147_2)
                {
                    // Identity for 0..30, so val_ 17 gives 17, then the steps widen. The values
                    // equal the default table through index 130: 100 gives 516 and 130 gives 986
                    // in both. They then diverge, with 131 giving 1010 here and 1006 there. The
                    // last indexes jump sharply: 252 gives 33300, 253 gives 100000, 254 gives
                    // 200000 and 255 gives 300000.
                    if (val_ == 0)         { returnValue = 0; }
                    else if (val_ == 1)    { returnValue = 1; }
                    else if (val_ == 2)    { returnValue = 2; }
                    else if (val_ == 3)    { returnValue = 3; }
                    else if (val_ == 4)    { returnValue = 4; }
                    else if (val_ == 5)    { returnValue = 5; }
                    else if (val_ == 6)    { returnValue = 6; }
                    else if (val_ == 7)    { returnValue = 7; }
                    else if (val_ == 8)    { returnValue = 8; }
                    else if (val_ == 9)    { returnValue = 9; }
                    else if (val_ == 10)    { returnValue = 10; }
                    else if (val_ == 11)    { returnValue = 11; }
                    else if (val_ == 12)    { returnValue = 12; }
                    else if (val_ == 13)    { returnValue = 13; }
                    else if (val_ == 14)    { returnValue = 14; }
                    else if (val_ == 15)    { returnValue = 15; }
                    else if (val_ == 16)    { returnValue = 16; }
                    else if (val_ == 17)    { returnValue = 17; }
                    else if (val_ == 18)    { returnValue = 18; }
                    else if (val_ == 19)    { returnValue = 19; }
                    else if (val_ == 20)    { returnValue = 20; }
                    else if (val_ == 21)    { returnValue = 21; }
                    else if (val_ == 22)    { returnValue = 22; }
                    else if (val_ == 23)    { returnValue = 23; }
                    else if (val_ == 24)    { returnValue = 24; }
                    else if (val_ == 25)    { returnValue = 25; }
                    else if (val_ == 26)    { returnValue = 26; }
                    else if (val_ == 27)    { returnValue = 27; }
                    else if (val_ == 28)    { returnValue = 28; }
                    else if (val_ == 29)    { returnValue = 29; }
                    else if (val_ == 30)    { returnValue = 30; }
                    else if (val_ == 31)    { returnValue = 32; }
                    else if (val_ == 32)    { returnValue = 34; }
                    else if (val_ == 33)    { returnValue = 36; }
                    else if (val_ == 34)    { returnValue = 38; }
                    else if (val_ == 35)    { returnValue = 40; }
                    else if (val_ == 36)    { returnValue = 42; }
                    else if (val_ == 37)    { returnValue = 44; }
                    else if (val_ == 38)    { returnValue = 47; }
                    else if (val_ == 39)    { returnValue = 50; }
                    else if (val_ == 40)    { returnValue = 53; }
                    else if (val_ == 41)    { returnValue = 57; }
                    else if (val_ == 42)    { returnValue = 61; }
                    else if (val_ == 43)    { returnValue = 65; }
                    else if (val_ == 44)    { returnValue = 69; }
                    else if (val_ == 45)    { returnValue = 74; }
                    else if (val_ == 46)    { returnValue = 79; }
                    else if (val_ == 47)    { returnValue = 84; }
                    else if (val_ == 48)    { returnValue = 89; }
                    else if (val_ == 49)    { returnValue = 94; }
                    else if (val_ == 50)    { returnValue = 99; }
                    else if (val_ == 51)    { returnValue = 104; }
                    else if (val_ == 52)    { returnValue = 109; }
                    else if (val_ == 53)    { returnValue = 114; }
                    else if (val_ == 54)    { returnValue = 119; }
                    else if (val_ == 55)    { returnValue = 125; }
                    else if (val_ == 56)    { returnValue = 131; }
                    else if (val_ == 57)    { returnValue = 137; }
                    else if (val_ == 58)    { returnValue = 143; }
                    else if (val_ == 59)    { returnValue = 149; }
                    else if (val_ == 60)    { returnValue = 155; }
                    else if (val_ == 61)    { returnValue = 162; }
                    else if (val_ == 62)    { returnValue = 169; }
                    else if (val_ == 63)    { returnValue = 176; }
                    else if (val_ == 64)    { returnValue = 183; }
                    else if (val_ == 65)    { returnValue = 190; }
                    else if (val_ == 66)    { returnValue = 197; }
                    else if (val_ == 67)    { returnValue = 204; }
                    else if (val_ == 68)    { returnValue = 211; }
                    else if (val_ == 69)    { returnValue = 219; }
                    else if (val_ == 70)    { returnValue = 227; }
                    else if (val_ == 71)    { returnValue = 235; }
                    else if (val_ == 72)    { returnValue = 243; }
                    else if (val_ == 73)    { returnValue = 251; }
                    else if (val_ == 74)    { returnValue = 259; }
                    else if (val_ == 75)    { returnValue = 267; }
                    else if (val_ == 76)    { returnValue = 276; }
                    else if (val_ == 77)    { returnValue = 285; }
                    else if (val_ == 78)    { returnValue = 294; }
                    else if (val_ == 79)    { returnValue = 303; }
                    else if (val_ == 80)    { returnValue = 312; }
                    else if (val_ == 81)    { returnValue = 321; }
                    else if (val_ == 82)    { returnValue = 330; }
                    else if (val_ == 83)    { returnValue = 339; }
                    else if (val_ == 84)    { returnValue = 348; }
                    else if (val_ == 85)    { returnValue = 358; }
                    else if (val_ == 86)    { returnValue = 368; }
                    else if (val_ == 87)    { returnValue = 378; }
                    else if (val_ == 88)    { returnValue = 388; }
                    else if (val_ == 89)    { returnValue = 398; }
                    else if (val_ == 90)    { returnValue = 408; }
                    else if (val_ == 91)    { returnValue = 418; }
                    else if (val_ == 92)    { returnValue = 428; }
                    else if (val_ == 93)    { returnValue = 438; }
                    else if (val_ == 94)    { returnValue = 449; }
                    else if (val_ == 95)    { returnValue = 460; }
                    else if (val_ == 96)    { returnValue = 471; }
                    else if (val_ == 97)    { returnValue = 482; }
                    else if (val_ == 98)    { returnValue = 493; }
                    else if (val_ == 99)    { returnValue = 504; }
                    else if (val_ == 100)    { returnValue = 516; }
                    else if (val_ == 101)    { returnValue = 528; }
                    else if (val_ == 102)    { returnValue = 540; }
                    else if (val_ == 103)    { returnValue = 552; }
                    else if (val_ == 104)    { returnValue = 564; }
                    else if (val_ == 105)    { returnValue = 576; }
                    else if (val_ == 106)    { returnValue = 588; }
                    else if (val_ == 107)    { returnValue = 600; }
                    else if (val_ == 108)    { returnValue = 612; }
                    else if (val_ == 109)    { returnValue = 624; }
                    else if (val_ == 110)    { returnValue = 637; }
                    else if (val_ == 111)    { returnValue = 650; }
                    else if (val_ == 112)    { returnValue = 663; }
                    else if (val_ == 113)    { returnValue = 677; }
                    else if (val_ == 114)    { returnValue = 691; }
                    else if (val_ == 115)    { returnValue = 706; }
                    else if (val_ == 116)    { returnValue = 721; }
                    else if (val_ == 117)    { returnValue = 737; }
                    else if (val_ == 118)    { returnValue = 753; }
                    else if (val_ == 119)    { returnValue = 770; }
                    else if (val_ == 120)    { returnValue = 788; }
                    else if (val_ == 121)    { returnValue = 807; }
                    else if (val_ == 122)    { returnValue = 826; }
                    else if (val_ == 123)    { returnValue = 846; }
                    else if (val_ == 124)    { returnValue = 866; }
                    else if (val_ == 125)    { returnValue = 886; }
                    else if (val_ == 126)    { returnValue = 906; }
                    else if (val_ == 127)    { returnValue = 926; }
                    else if (val_ == 128)    { returnValue = 946; }
                    else if (val_ == 129)    { returnValue = 966; }
                    else if (val_ == 130)    { returnValue = 986; }
                    else if (val_ == 131)    { returnValue = 1010; }
                    else if (val_ == 132)    { returnValue = 1030; }
                    else if (val_ == 133)    { returnValue = 1050; }
                    else if (val_ == 134)    { returnValue = 1070; }
                    else if (val_ == 135)    { returnValue = 1090; }
                    else if (val_ == 136)    { returnValue = 1110; }
                    else if (val_ == 137)    { returnValue = 1130; }
                    else if (val_ == 138)    { returnValue = 1150; }
                    else if (val_ == 139)    { returnValue = 1170; }
                    else if (val_ == 140)    { returnValue = 1190; }
                    else if (val_ == 141)    { returnValue = 1210; }
                    else if (val_ == 142)    { returnValue = 1230; }
                    else if (val_ == 143)    { returnValue = 1260; }
                    else if (val_ == 144)    { returnValue = 1280; }
                    else if (val_ == 145)    { returnValue = 1300; }
                    else if (val_ == 146)    { returnValue = 1320; }
                    else if (val_ == 147)    { returnValue = 1340; }
                    else if (val_ == 148)    { returnValue = 1370; }
                    else if (val_ == 149)    { returnValue = 1390; }
                    else if (val_ == 150)    { returnValue = 1410; }
                    else if (val_ == 151)    { returnValue = 1430; }
                    else if (val_ == 152)    { returnValue = 1450; }
                    else if (val_ == 153)    { returnValue = 1480; }
                    else if (val_ == 154)    { returnValue = 1500; }
                    else if (val_ == 155)    { returnValue = 1520; }
                    else if (val_ == 156)    { returnValue = 1540; }
                    else if (val_ == 157)    { returnValue = 1570; }
                    else if (val_ == 158)    { returnValue = 1590; }
                    else if (val_ == 159)    { returnValue = 1600; }
                    else if (val_ == 160)    { returnValue = 1640; }
                    else if (val_ == 161)    { returnValue = 1660; }
                    else if (val_ == 162)    { returnValue = 1680; }
                    else if (val_ == 163)    { returnValue = 1700; }
                    else if (val_ == 164)    { returnValue = 1730; }
                    else if (val_ == 165)    { returnValue = 1750; }
                    else if (val_ == 166)    { returnValue = 1780; }
                    else if (val_ == 167)    { returnValue = 1800; }
                    else if (val_ == 168)    { returnValue = 1830; }
                    else if (val_ == 169)    { returnValue = 1860; }
                    else if (val_ == 170)    { returnValue = 1890; }
                    else if (val_ == 171)    { returnValue = 1920; }
                    else if (val_ == 172)    { returnValue = 1960; }
                    else if (val_ == 173)    { returnValue = 2000; }
                    else if (val_ == 174)    { returnValue = 2030; }
                    else if (val_ == 175)    { returnValue = 2070; }
                    else if (val_ == 176)    { returnValue = 2110; }
                    else if (val_ == 177)    { returnValue = 2130; }
                    else if (val_ == 178)    { returnValue = 2190; }
                    else if (val_ == 179)    { returnValue = 2230; }
                    else if (val_ == 180)    { returnValue = 2270; }
                    else if (val_ == 181)    { returnValue = 2310; }
                    else if (val_ == 182)    { returnValue = 2350; }
                    else if (val_ == 183)    { returnValue = 2390; }
                    else if (val_ == 184)    { returnValue = 2440; }
                    else if (val_ == 185)    { returnValue = 2480; }
                    else if (val_ == 186)    { returnValue = 2520; }
                    else if (val_ == 187)    { returnValue = 2560; }
                    else if (val_ == 188)    { returnValue = 2610; }
                    else if (val_ == 189)    { returnValue = 2630; }
                    else if (val_ == 190)    { returnValue = 2690; }
                    else if (val_ == 191)    { returnValue = 2730; }
                    else if (val_ == 192)    { returnValue = 2780; }
                    else if (val_ == 193)    { returnValue = 2820; }
                    else if (val_ == 194)    { returnValue = 2860; }
                    else if (val_ == 195)    { returnValue = 2910; }
                    else if (val_ == 196)    { returnValue = 2950; }
                    else if (val_ == 197)    { returnValue = 2990; }
                    else if (val_ == 198)    { returnValue = 3040; }
                    else if (val_ == 199)    { returnValue = 3080; }
                    else if (val_ == 200)    { returnValue = 3130; }
                    else if (val_ == 201)    { returnValue = 3180; }
                    else if (val_ == 202)    { returnValue = 3230; }
                    else if (val_ == 203)    { returnValue = 3290; }
                    else if (val_ == 204)    { returnValue = 3370; }
                    else if (val_ == 205)    { returnValue = 3450; }
                    else if (val_ == 206)    { returnValue = 3550; }
                    else if (val_ == 207)    { returnValue = 3660; }
                    else if (val_ == 208)    { returnValue = 3790; }
                    else if (val_ == 209)    { returnValue = 3920; }
                    else if (val_ == 210)    { returnValue = 4080; }
                    else if (val_ == 211)    { returnValue = 4250; }
                    else if (val_ == 212)    { returnValue = 4440; }
                    else if (val_ == 213)    { returnValue = 4640; }
                    else if (val_ == 214)    { returnValue = 4870; }
                    else if (val_ == 215)    { returnValue = 5120; }
                    else if (val_ == 216)    { returnValue = 5390; }
                    else if (val_ == 217)    { returnValue = 5680; }
                    else if (val_ == 218)    { returnValue = 5980; }
                    else if (val_ == 219)    { returnValue = 6312; }
                    else if (val_ == 220)    { returnValue = 6660; }
                    else if (val_ == 221)    { returnValue = 7030; }
                    else if (val_ == 222)    { returnValue = 7420; }
                    else if (val_ == 223)    { returnValue = 7820; }
                    else if (val_ == 224)    { returnValue = 8250; }
                    else if (val_ == 225)    { returnValue = 8700; }
                    else if (val_ == 226)    { returnValue = 9170; }
                    else if (val_ == 227)    { returnValue = 9660; }
                    else if (val_ == 228)    { returnValue = 10200; }
                    else if (val_ == 229)    { returnValue = 10700; }
                    else if (val_ == 230)    { returnValue = 11200; }
                    else if (val_ == 231)    { returnValue = 11800; }
                    else if (val_ == 232)    { returnValue = 12400; }
                    else if (val_ == 233)    { returnValue = 13000; }
                    else if (val_ == 234)    { returnValue = 13600; }
                    else if (val_ == 235)    { returnValue = 14300; }
                    else if (val_ == 236)    { returnValue = 15000; }
                    else if (val_ == 237)    { returnValue = 15600; }
                    else if (val_ == 238)    { returnValue = 16000; }
                    else if (val_ == 239)    { returnValue = 17100; }
                    else if (val_ == 240)    { returnValue = 17800; }
                    else if (val_ == 241)    { returnValue = 18600; }
                    else if (val_ == 242)    { returnValue = 19400; }
                    else if (val_ == 243)    { returnValue = 20200; }
                    else if (val_ == 244)    { returnValue = 21100; }
                    else if (val_ == 245)    { returnValue = 22000; }
                    else if (val_ == 246)    { returnValue = 22900; }
                    else if (val_ == 247)    { returnValue = 23800; }
                    else if (val_ == 248)    { returnValue = 24800; }
                    else if (val_ == 249)    { returnValue = 25800; }
                    else if (val_ == 250)    { returnValue = 28000; }
                    else if (val_ == 251)    { returnValue = 30500; }
                    else if (val_ == 252)    { returnValue = 33300; }
                    else if (val_ == 253)    { returnValue = 100000; }
                    else if (val_ == 254)    { returnValue = 200000; }
                    else if (val_ == 255)    { returnValue = 300000; }
                    }
                else//默认曝光表
                {
                    // Inside the fallback branch, IMX678 is separated out before the shared
                    // default table, because its scale has 448 steps instead of 256.
                    if (ExpType == DVS_MACHINE_TYPE_TOTAL.IMX678)
                    {
                        // Returns straight from the dictionary, bypassing returnValue. Keys are
                        // 0..447, so this member accepts indexes above 255: 0 gives 10, 234 gives
                        // 1000000 and 447 gives 10000000. A val_ outside 0..447 is not a key, and
                        // the Dictionary indexer throws KeyNotFoundException instead of yielding
                        // -1 like the other tables.
                        return IMX678Exp_Dic[val_];
                    }
                    else
                    {
                        // The default exposure table, used by IMX412_1, IMX147_1, IMX412_2 and
                        // IMX174_1, and by any int cast to the enum that matches no member. It is
                        // the identity for 0..30, after which steps widen. For example, val_ 200
                        // gives 3127 and 255 gives 33333, its largest value.
                        if (val_ == 0)         { returnValue = 0; }
                        else if (val_ == 1)    { returnValue = 1; }
                        else if (val_ == 2)    { returnValue = 2; }
                        else if (val_ == 3)    { returnValue = 3; }
                        else if (val_ == 4)    { returnValue = 4; }
                        else if (val_ == 5)    { returnValue = 5; }
                        else if (val_ == 6)    { returnValue = 6; }
                        else if (val_ == 7)    { returnValue = 7; }
                        else if (val_ == 8)    { returnValue = 8; }
                        else if (val_ == 9)    { returnValue = 9; }
                        else if (val_ == 10)    { returnValue = 10; }
                        else if (val_ == 11)    { returnValue = 11; }
                        else if (val_ == 12)    { returnValue = 12; }
                        else if (val_ == 13)    { returnValue = 13; }
                        else if (val_ == 14)    { returnValue = 14; }
                        else if (val_ == 15)    { returnValue = 15; }
                        else if (val_ == 16)    { returnValue = 16; }
                        else if (val_ == 17)    { returnValue = 17; }
                        else if (val_ == 18)    { returnValue = 18; }
                        else if (val_ == 19)    { returnValue = 19; }
                        else if (val_ == 20)    { returnValue = 20; }
                        else if (val_ == 21)    { returnValue = 21; }
                        else if (val_ == 22)    { returnValue = 22; }
                        else if (val_ == 23)    { returnValue = 23; }
                        else if (val_ == 24)    { returnValue = 24; }
                        else if (val_ == 25)    { returnValue = 25; }
                        else if (val_ == 26)    { returnValue = 26; }
                        else if (val_ == 27)    { returnValue = 27; }
                        else if (val_ == 28)    { returnValue = 28; }
                        else if (val_ == 29)    { returnValue = 29; }
                        else if (val_ == 30)    { returnValue = 30; }
                        else if (val_ == 31)    { returnValue = 32; }
                        else if (val_ == 32)    { returnValue = 34; }
                        else if (val_ == 33)    { returnValue = 36; }
                        else if (val_ == 34)    { returnValue = 38; }
                        else if (val_ == 35)    { returnValue = 40; }
                        else if (val_ == 36)    { returnValue = 42; }
                        else if (val_ == 37)    { returnValue = 44; }
                        else if (val_ == 38)    { returnValue = 47; }
                        else if (val_ == 39)    { returnValue = 50; }
                        else if (val_ == 40)    { returnValue = 53; }
                        else if (val_ == 41)    { returnValue = 57; }
                        else if (val_ == 42)    { returnValue = 61; }
                        else if (val_ == 43)    { returnValue = 65; }
                        else if (val_ == 44)    { returnValue = 69; }
                        else if (val_ == 45)    { returnValue = 74; }
                        else if (val_ == 46)    { returnValue = 79; }
                        else if (val_ == 47)    { returnValue = 84; }
                        else if (val_ == 48)    { returnValue = 89; }
                        else if (val_ == 49)    { returnValue = 94; }
                        else if (val_ == 50)    { returnValue = 99; }
                        else if (val_ == 51)    { returnValue = 104; }
                        else if (val_ == 52)    { returnValue = 109; }
                        else if (val_ == 53)    { returnValue = 114; }
                        else if (val_ == 54)    { returnValue = 119; }
                        else if (val_ == 55)    { returnValue = 125; }
                        else if (val_ == 56)    { returnValue = 131; }
                        else if (val_ == 57)    { returnValue = 137; }
                        else if (val_ == 58)    { returnValue = 143; }
                        else if (val_ == 59)    { returnValue = 149; }
                        else if (val_ == 60)    { returnValue = 155; }
                        else if (val_ == 61)    { returnValue = 162; }
                        else if (val_ == 62)    { returnValue = 169; }
                        else if (val_ == 63)    { returnValue = 176; }
                        else if (val_ == 64)    { returnValue = 183; }
                        else if (val_ == 65)    { returnValue = 190; }
                        else if (val_ == 66)    { returnValue = 197; }
                        else if (val_ == 67)    { returnValue = 204; }
                        else if (val_ == 68)    { returnValue = 211; }
                        else if (val_ == 69)    { returnValue = 219; }
                        else if (val_ == 70)    { returnValue = 227; }
                        else if (val_ == 71)    { returnValue = 235; }
                        else if (val_ == 72)    { returnValue = 243; }
                        else if (val_ == 73)    { returnValue = 251; }
                        else if (val_ == 74)    { returnValue = 259; }
                        else if (val_ == 75)    { returnValue = 267; }
                        else if (val_ == 76)    { returnValue = 276; }
                        else if (val_ == 77)    { returnValue = 285; }
                        else if (val_ == 78)    { returnValue = 294; }
                        else if (val_ == 79)    { returnValue = 303; }
                        else if (val_ == 80)    { returnValue = 312; }
                        else if (val_ == 81)    { returnValue = 321; }
                        else if (val_ == 82)    { returnValue = 330; }
                        else if (val_ == 83)    { returnValue = 339; }
                        else if (val_ == 84)    { returnValue = 348; }
                        else if (val_ == 85)    { returnValue = 358; }
                        else if (val_ == 86)    { returnValue = 368; }
                        else if (val_ == 87)    { returnValue = 378; }
                        else if (val_ == 88)    { returnValue = 388; }
                        else if (val_ == 89)    { returnValue = 398; }
                        else if (val_ == 90)    { returnValue = 408; }
                        else if (val_ == 91)    { returnValue = 418; }
                        else if (val_ == 92)    { returnValue = 428; }
                        else if (val_ == 93)    { returnValue = 438; }
                        else if (val_ == 94)    { returnValue = 449; }
                        else if (val_ == 95)    { returnValue = 460; }
                        else if (val_ == 96)    { returnValue = 471; }
                        else if (val_ == 97)    { returnValue = 482; }
                        else if (val_ == 98)    { returnValue = 493; }
                        else if (val_ == 99)    { returnValue = 504; }
                        else if (val_ == 100)    { returnValue = 516; }
                        else if (val_ == 101)    { returnValue = 528; }
                        else if (val_ == 102)    { returnValue = 540; }
                        else if (val_ == 103)    { returnValue = 552; }
                        else if (val_ == 104)    { returnValue = 564; }
                        else if (val_ == 105)    { returnValue = 576; }
                        else if (val_ == 106)    { returnValue = 588; }
                        else if (val_ == 107)    { returnValue = 600; }
                        else if (val_ == 108)    { returnValue = 612; }
                        else if (val_ == 109)    { returnValue = 624; }
                        else if (val_ == 110)    { returnValue = 637; }
                        else if (val_ == 111)    { returnValue = 650; }
                        else if (val_ == 112)    { returnValue = 663; }
                        else if (val_ == 113)    { returnValue = 677; }
                        else if (val_ == 114)    { returnValue = 691; }
                        else if (val_ == 115)    { returnValue = 706; }
                        else if (val_ == 116)    { returnValue = 721; }
                        else if (val_ == 117)    { returnValue = 737; }
                        else if (val_ == 118)    { returnValue = 753; }
                        else if (val_ == 119)    { returnValue = 770; }
                        else if (val_ == 120)    { returnValue = 788; }
                        else if (val_ == 121)    { returnValue = 807; }
                        else if (val_ == 122)    { returnValue = 826; }
                        else if (val_ == 123)    { returnValue = 846; }
                        else if (val_ == 124)    { returnValue = 866; }
                        else if (val_ == 125)    { returnValue = 886; }
                        else if (val_ == 126)    { returnValue = 906; }
                        else if (val_ == 127)    { returnValue = 926; }
                        else if (val_ == 128)    { returnValue = 946; }
                        else if (val_ == 129)    { returnValue = 966; }
                        else if (val_ == 130)    { returnValue = 986; }
                        else if (val_ == 131)    { returnValue = 1006; }
                        else if (val_ == 132)    { returnValue = 1026; }
                        else if (val_ == 133)    { returnValue = 1046; }
                        else if (val_ == 134)    { returnValue = 1066; }
                        else if (val_ == 135)    { returnValue = 1086; }
                        else if (val_ == 136)    { returnValue = 1107; }
                        else if (val_ == 137)    { returnValue = 1128; }
                        else if (val_ == 138)    { returnValue = 1149; }
                        else if (val_ == 139)    { returnValue = 1170; }
                        else if (val_ == 140)    { returnValue = 1191; }
                        else if (val_ == 141)    { returnValue = 1212; }
                        else if (val_ == 142)    { returnValue = 1233; }
                        else if (val_ == 143)    { returnValue = 1255; }
                        else if (val_ == 144)    { returnValue = 1277; }
                        else if (val_ == 145)    { returnValue = 1299; }
                        else if (val_ == 146)    { returnValue = 1321; }
                        else if (val_ == 147)    { returnValue = 1343; }
                        else if (val_ == 148)    { returnValue = 1365; }
                        else if (val_ == 149)    { returnValue = 1387; }
                        else if (val_ == 150)    { returnValue = 1409; }
                        else if (val_ == 151)    { returnValue = 1431; }
                        else if (val_ == 152)    { returnValue = 1453; }
                        else if (val_ == 153)    { returnValue = 1475; }
                        else if (val_ == 154)    { returnValue = 1497; }
                        else if (val_ == 155)    { returnValue = 1519; }
                        else if (val_ == 156)    { returnValue = 1542; }
                        else if (val_ == 157)    { returnValue = 1565; }
                        else if (val_ == 158)    { returnValue = 1588; }
                        else if (val_ == 159)    { returnValue = 1611; }
                        else if (val_ == 160)    { returnValue = 1634; }
                        else if (val_ == 161)    { returnValue = 1657; }
                        else if (val_ == 162)    { returnValue = 1680; }
                        else if (val_ == 163)    { returnValue = 1704; }
                        else if (val_ == 164)    { returnValue = 1728; }
                        else if (val_ == 165)    { returnValue = 1752; }
                        else if (val_ == 166)    { returnValue = 1777; }
                        else if (val_ == 167)    { returnValue = 1802; }
                        else if (val_ == 168)    { returnValue = 1829; }
                        else if (val_ == 169)    { returnValue = 1858; }
                        else if (val_ == 170)    { returnValue = 1889; }
                        else if (val_ == 171)    { returnValue = 1922; }
                        else if (val_ == 172)    { returnValue = 1957; }
                        else if (val_ == 173)    { returnValue = 1994; }
                        else if (val_ == 174)    { returnValue = 2031; }
                        else if (val_ == 175)    { returnValue = 2068; }
                        else if (val_ == 176)    { returnValue = 2107; }
                        else if (val_ == 177)    { returnValue = 2148; }
                        else if (val_ == 178)    { returnValue = 2189; }
                        else if (val_ == 179)    { returnValue = 2230; }
                        else if (val_ == 180)    { returnValue = 2271; }
                        else if (val_ == 181)    { returnValue = 2312; }
                        else if (val_ == 182)    { returnValue = 2353; }
                        else if (val_ == 183)    { returnValue = 2394; }
                        else if (val_ == 184)    { returnValue = 2436; }
                        else if (val_ == 185)    { returnValue = 2478; }
                        else if (val_ == 186)    { returnValue = 2520; }
                        else if (val_ == 187)    { returnValue = 2562; }
                        else if (val_ == 188)    { returnValue = 2605; }
                        else if (val_ == 189)    { returnValue = 2648; }
                        else if (val_ == 190)    { returnValue = 2691; }
                        else if (val_ == 191)    { returnValue = 2734; }
                        else if (val_ == 192)    { returnValue = 2777; }
                        else if (val_ == 193)    { returnValue = 2820; }
                        else if (val_ == 194)    { returnValue = 2863; }
                        else if (val_ == 195)    { returnValue = 2906; }
                        else if (val_ == 196)    { returnValue = 2950; }
                        else if (val_ == 197)    { returnValue = 2994; }
                        else if (val_ == 198)    { returnValue = 3038; }
                        else if (val_ == 199)    { returnValue = 3082; }
                        else if (val_ == 200)    { returnValue = 3127; }
                        else if (val_ == 201)    { returnValue = 3176; }
                        else if (val_ == 202)    { returnValue = 3231; }
                        else if (val_ == 203)    { returnValue = 3294; }
                        else if (val_ == 204)    { returnValue = 3367; }
                        else if (val_ == 205)    { returnValue = 3452; }
                        else if (val_ == 206)    { returnValue = 3550; }
                        else if (val_ == 207)    { returnValue = 3661; }
                        else if (val_ == 208)    { returnValue = 3785; }
                        else if (val_ == 209)    { returnValue = 3924; }
                        else if (val_ == 210)    { returnValue = 4078; }
                        else if (val_ == 211)    { returnValue = 4248; }
                        else if (val_ == 212)    { returnValue = 4436; }
                        else if (val_ == 213)    { returnValue = 4644; }
                        else if (val_ == 214)    { returnValue = 4872; }
                        else if (val_ == 215)    { returnValue = 5120; }
                        else if (val_ == 216)    { returnValue = 5388; }
                        else if (val_ == 217)    { returnValue = 5676; }
                        else if (val_ == 218)    { returnValue = 5984; }
                        else if (val_ == 219)    { returnValue = 6312; }
                        else if (val_ == 220)    { returnValue = 6660; }
                        else if (val_ == 221)    { returnValue = 7028; }
                        else if (val_ == 222)    { returnValue = 7416; }
                        else if (val_ == 223)    { returnValue = 7824; }
                        else if (val_ == 224)    { returnValue = 8252; }
                        else if (val_ == 225)    { returnValue = 8700; }
                        else if (val_ == 226)    { returnValue = 9168; }
                        else if (val_ == 227)    { returnValue = 9656; }
                        else if (val_ == 228)    { returnValue = 10164; }
                        else if (val_ == 229)    { returnValue = 10692; }
                        else if (val_ == 230)    { returnValue = 11240; }
                        else if (val_ == 231)    { returnValue = 11808; }
                        else if (val_ == 232)    { returnValue = 12396; }
                        else if (val_ == 233)    { returnValue = 13004; }
                        else if (val_ == 234)    { returnValue = 13632; }
                        else if (val_ == 235)    { returnValue = 14280; }
                        else if (val_ == 236)    { returnValue = 14948; }
                        else if (val_ == 237)    { returnValue = 15636; }
                        else if (val_ == 238)    { returnValue = 16344; }
                        else if (val_ == 239)    { returnValue = 17072; }
                        else if (val_ == 240)    { returnValue = 17825; }
                        else if (val_ == 241)    { returnValue = 18603; }
                        else if (val_ == 242)    { returnValue = 19406; }
                        else if (val_ == 243)    { returnValue = 20234; }
                        else if (val_ == 244)    { returnValue = 21087; }
                        else if (val_ == 245)    { returnValue = 21965; }
                        else if (val_ == 246)    { returnValue = 22878; }
                        else if (val_ == 247)    { returnValue = 23826; }
                        else if (val_ == 248)    { returnValue = 24809; }
                        else if (val_ == 249)    { returnValue = 25827; }
                        else if (val_ == 250)    { returnValue = 26895; }
                        else if (val_ == 251)    { returnValue = 28013; }
                        else if (val_ == 252)    { returnValue = 29181; }
                        else if (val_ == 253)    { returnValue = 30450; }
                        else if (val_ == 254)    { returnValue = 31830; }
                        else if (val_ == 255)    { returnValue = 33333; }
                        }

                }
            }
            else if (DisplayMode == 2)                               //增益
            {
                // DisplayMode 2 uses a ten-step gain table. IMX482_1 has its own, and every other
                // ExpType, including IMX678, shares the second table. Unlike DisplayMode 1, an
                // index outside 0..9 is returned as val_ itself: val_ 10 gives 10 and val_ -1
                // gives -1. A -1 result here therefore does not by itself mean no match.
                if (ExpType == DVS_MACHINE_TYPE_TOTAL.IMX482_1)
                {
                    // Starts 100, 200, 300, 400 and then rises faster. For example, val_ 5 gives
                    // 1600, val_ 6 gives 2700 and val_ 9 gives 12800.
                    if (val_ == 0)         { returnValue = 100; }
                    else if (val_ == 1)    { returnValue = 200; }
                    else if (val_ == 2)    { returnValue = 300; }
                    else if (val_ == 3)    { returnValue = 400; }
                    else if (val_ == 4)    { returnValue = 800; }
                    else if (val_ == 5)    { returnValue = 1600; }
                    else if (val_ == 6)    { returnValue = 2700; }
                    else if (val_ == 7)    { returnValue = 3200; }
                    else if (val_ == 8)    { returnValue = 6400; }
                    else if (val_ == 9)    { returnValue = 12800; }
                    else { returnValue = val_; }
                }
                else
                {
                    // The shared gain table for all other types: 0 gives 100, 2 gives 400, 6 gives
                    // 2700, 7 gives 10800 and 9 gives 12800. Both gain tables start at 100 for
                    // index 0 and end at 12800 for index 9, and differ in between.
                    if (val_ == 0)         { returnValue = 100; }
                    else if (val_ == 1)    { returnValue = 200; }
                    else if (val_ == 2)    { returnValue = 400; }
                    else if (val_ == 3)    { returnValue = 500; }
                    else if (val_ == 4)    { returnValue = 600; }
                    else if (val_ == 5)    { returnValue = 800; }
                    else if (val_ == 6)    { returnValue = 2700; }
                    else if (val_ == 7)    { returnValue = 10800; }
                    else if (val_ == 8)    { returnValue = 11800; }
                    else if (val_ == 9)    { returnValue = 12800; }
                    else { returnValue = val_; }
                }
            }
            else if (DisplayMode == 3)                               //伽玛
            {
                // ExpType is not consulted in DisplayMode 3. The fifteen entries equal uVCGainList
                // value for value: val_ 0 gives 100 and val_ 14 gives 12800. From 15 upward, and
                // for negative val_, the else branch returns val_ unchanged, so val_ 15 gives 15.
                if (val_ == 0){ returnValue = 100; }
                else if (val_ == 1){ returnValue = 200; }
                else if (val_ == 2){ returnValue = 300; }
                else if (val_ == 3){ returnValue = 400; }
                else if (val_ == 4){ returnValue = 600; }
                else if (val_ == 5){ returnValue = 800; }
                else if (val_ == 6){ returnValue = 1200; }
                else if (val_ == 7){ returnValue = 1600; }
                else if (val_ == 8){ returnValue = 2000; }
                else if (val_ == 9){ returnValue = 2400; }
                else if (val_ == 10){ returnValue = 3200; }
                else if (val_ == 11){ returnValue = 4800; }
                else if (val_ == 12){ returnValue = 6400; }
                else if (val_ == 13){ returnValue = 9800; }
                else if (val_ == 14){ returnValue = 12800; }
                else { returnValue = val_; }
            }
            // The single exit for every branch except the IMX678 exposure lookup, which returns
            // earlier. The result is -1, a table value, or the passed-through val_ described
            // above.
            return returnValue;
        }






    }
}
