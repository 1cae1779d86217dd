/*
 * Maps an integer exposure setting onto a 0–255 step, turns checkbox text into the words
 * "auto"/"manual" and "open"/"close", and sends saved pictures back to HTTP clients through
 * HttpListener. Pictures go out on two paths. SendToPhoneImage takes its request context as a
 * plain object, writes the bytes synchronously and closes the response itself. The Write overloads
 * instead start an asynchronous write, and WriteCallback finishes it by ending the write and then
 * calling Cleanup. WriteCallback and Cleanup act on the form's shared context field rather than on
 * a value passed to them, so that field must still point at the request being answered when the
 * write completes. SendToPhoneImage also stores request details in the shared DataLen and filename
 * fields and reads the picture folder from frame.PictureSavePath.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO.Ports;
using AForge.Video;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Net.WebSockets;
using System.Security.Principal;
using System.IO;

using OpenCvSharp;
using OpenCvSharp.Extensions;


using System.Diagnostics;

using System.Security.AccessControl;







using ThoughtWorks.QRCode.Codec;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Microsoft.Office.Core;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        #region "自动曝光"
        /// <summary>
        /// Piecewise lookup from an input in 0..8000 to a step 0..255. The step grows by one
        /// roughly every 2.5 units up to 450 (step 164), every 41 units up to 3000 (step 226), and
        /// every 172 units up to 8000 (step 255), so low inputs get the finest resolution. Each
        /// range is open below and closed above: 31 through 33 give 1, while 34 and 35 give 2.
        /// </summary>
        private int Exposure_ExpTime_to_Value(int wExpTimeMax)
        {
            // Starts at 0 and is replaced only when a branch matches, so any input below 0 or
            // above 8000 falls through every test and returns 0, the same step as inputs from 0 to
            // 30.
            int Exposure_ExpTime = 0;
            // The branches are tested in order and the ranges touch without gaps, so each value
            // from 0 to 8000 matches exactly one branch. Traced through: 100 lands in (99,101] and
            // gives 28, 500 lands in (491,532] and gives 166, and 8000 reaches the last branch and
            // gives 255. Moving one bound means moving the neighbouring range's bound as well, or
            // a gap or overlap appears.
            if (wExpTimeMax >= 0 && wExpTimeMax <= 30 ) Exposure_ExpTime = 0;
            else if (wExpTimeMax > 30 && wExpTimeMax <= 33) Exposure_ExpTime = 1;
            else if (wExpTimeMax > 33 && wExpTimeMax <= 35) Exposure_ExpTime = 2;
            else if (wExpTimeMax > 35 && wExpTimeMax <= 38) Exposure_ExpTime = 3;
            else if (wExpTimeMax > 38 && wExpTimeMax <= 40) Exposure_ExpTime = 4;
            else if (wExpTimeMax > 40 && wExpTimeMax <= 43) Exposure_ExpTime = 5;
            else if (wExpTimeMax > 43 && wExpTimeMax <= 45) Exposure_ExpTime = 6;
            else if (wExpTimeMax > 45 && wExpTimeMax <= 48) Exposure_ExpTime = 7;
            else if (wExpTimeMax > 48 && wExpTimeMax <= 50) Exposure_ExpTime = 8;
            else if (wExpTimeMax > 50 && wExpTimeMax <= 53) Exposure_ExpTime = 9;
            else if (wExpTimeMax > 53 && wExpTimeMax <= 55) Exposure_ExpTime = 10;
            else if (wExpTimeMax > 55 && wExpTimeMax <= 58) Exposure_ExpTime = 11;
            else if (wExpTimeMax > 58 && wExpTimeMax <= 61) Exposure_ExpTime = 12;
            else if (wExpTimeMax > 61 && wExpTimeMax <= 63) Exposure_ExpTime = 13;
            else if (wExpTimeMax > 63 && wExpTimeMax <= 66) Exposure_ExpTime = 14;
            else if (wExpTimeMax > 66 && wExpTimeMax <= 68) Exposure_ExpTime = 15;
            else if (wExpTimeMax > 68 && wExpTimeMax <= 71) Exposure_ExpTime = 16;
            else if (wExpTimeMax > 71 && wExpTimeMax <= 73) Exposure_ExpTime = 17;
            else if (wExpTimeMax > 73 && wExpTimeMax <= 76) Exposure_ExpTime = 18;
            else if (wExpTimeMax > 76 && wExpTimeMax <= 78) Exposure_ExpTime = 19;
            else if (wExpTimeMax > 78 && wExpTimeMax <= 81) Exposure_ExpTime = 20;
            else if (wExpTimeMax > 81 && wExpTimeMax <= 83) Exposure_ExpTime = 21;
            else if (wExpTimeMax > 83 && wExpTimeMax <= 86) Exposure_ExpTime = 22;
            else if (wExpTimeMax > 86 && wExpTimeMax <= 89) Exposure_ExpTime = 23;
            else if (wExpTimeMax > 89 && wExpTimeMax <= 91) Exposure_ExpTime = 24;
            else if (wExpTimeMax > 91 && wExpTimeMax <= 94) Exposure_ExpTime = 25;
            else if (wExpTimeMax > 94 && wExpTimeMax <= 96) Exposure_ExpTime = 26;
            else if (wExpTimeMax > 96 && wExpTimeMax <= 99) Exposure_ExpTime = 27;
            else if (wExpTimeMax > 99 && wExpTimeMax <= 101) Exposure_ExpTime = 28;
            else if (wExpTimeMax > 101 && wExpTimeMax <= 104) Exposure_ExpTime = 29;
            else if (wExpTimeMax > 104 && wExpTimeMax <= 106) Exposure_ExpTime = 30;
            else if (wExpTimeMax > 106 && wExpTimeMax <= 109) Exposure_ExpTime = 31;
            else if (wExpTimeMax > 109 && wExpTimeMax <= 111) Exposure_ExpTime = 32;
            else if (wExpTimeMax > 111 && wExpTimeMax <= 114) Exposure_ExpTime = 33;
            else if (wExpTimeMax > 114 && wExpTimeMax <= 117) Exposure_ExpTime = 34;
            else if (wExpTimeMax > 117 && wExpTimeMax <= 119) Exposure_ExpTime = 35;
            else if (wExpTimeMax > 119 && wExpTimeMax <= 122) Exposure_ExpTime = 36;
            else if (wExpTimeMax > 122 && wExpTimeMax <= 124) Exposure_ExpTime = 37;
            else if (wExpTimeMax > 124 && wExpTimeMax <= 127) Exposure_ExpTime = 38;
            else if (wExpTimeMax > 127 && wExpTimeMax <= 129) Exposure_ExpTime = 39;
            else if (wExpTimeMax > 129 && wExpTimeMax <= 132) Exposure_ExpTime = 40;
            else if (wExpTimeMax > 132 && wExpTimeMax <= 134) Exposure_ExpTime = 41;
            else if (wExpTimeMax > 134 && wExpTimeMax <= 137) Exposure_ExpTime = 42;
            else if (wExpTimeMax > 137 && wExpTimeMax <= 139) Exposure_ExpTime = 43;
            else if (wExpTimeMax > 139 && wExpTimeMax <= 142) Exposure_ExpTime = 44;
            else if (wExpTimeMax > 142 && wExpTimeMax <= 145) Exposure_ExpTime = 45;
            else if (wExpTimeMax > 145 && wExpTimeMax <= 147) Exposure_ExpTime = 46;
            else if (wExpTimeMax > 147 && wExpTimeMax <= 150) Exposure_ExpTime = 47;
            else if (wExpTimeMax > 150 && wExpTimeMax <= 152) Exposure_ExpTime = 48;
            else if (wExpTimeMax > 152 && wExpTimeMax <= 155) Exposure_ExpTime = 49;
            else if (wExpTimeMax > 155 && wExpTimeMax <= 157) Exposure_ExpTime = 50;
            else if (wExpTimeMax > 157 && wExpTimeMax <= 160) Exposure_ExpTime = 51;
            else if (wExpTimeMax > 160 && wExpTimeMax <= 162) Exposure_ExpTime = 52;
            else if (wExpTimeMax > 162 && wExpTimeMax <= 165) Exposure_ExpTime = 53;
            else if (wExpTimeMax > 165 && wExpTimeMax <= 167) Exposure_ExpTime = 54;
            else if (wExpTimeMax > 167 && wExpTimeMax <= 170) Exposure_ExpTime = 55;
            else if (wExpTimeMax > 170 && wExpTimeMax <= 173) Exposure_ExpTime = 56;
            else if (wExpTimeMax > 173 && wExpTimeMax <= 175) Exposure_ExpTime = 57;
            else if (wExpTimeMax > 175 && wExpTimeMax <= 178) Exposure_ExpTime = 58;
            else if (wExpTimeMax > 178 && wExpTimeMax <= 180) Exposure_ExpTime = 59;
            else if (wExpTimeMax > 180 && wExpTimeMax <= 183) Exposure_ExpTime = 60;
            else if (wExpTimeMax > 183 && wExpTimeMax <= 185) Exposure_ExpTime = 61;
            else if (wExpTimeMax > 185 && wExpTimeMax <= 188) Exposure_ExpTime = 62;
            else if (wExpTimeMax > 188 && wExpTimeMax <= 190) Exposure_ExpTime = 63;
            else if (wExpTimeMax > 190 && wExpTimeMax <= 193) Exposure_ExpTime = 64;
            else if (wExpTimeMax > 193 && wExpTimeMax <= 195) Exposure_ExpTime = 65;
            else if (wExpTimeMax > 195 && wExpTimeMax <= 198) Exposure_ExpTime = 66;
            else if (wExpTimeMax > 198 && wExpTimeMax <= 201) Exposure_ExpTime = 67;
            else if (wExpTimeMax > 201 && wExpTimeMax <= 203) Exposure_ExpTime = 68;
            else if (wExpTimeMax > 203 && wExpTimeMax <= 206) Exposure_ExpTime = 69;
            else if (wExpTimeMax > 206 && wExpTimeMax <= 208) Exposure_ExpTime = 70;
            else if (wExpTimeMax > 208 && wExpTimeMax <= 211) Exposure_ExpTime = 71;
            else if (wExpTimeMax > 211 && wExpTimeMax <= 213) Exposure_ExpTime = 72;
            else if (wExpTimeMax > 213 && wExpTimeMax <= 216) Exposure_ExpTime = 73;
            else if (wExpTimeMax > 216 && wExpTimeMax <= 218) Exposure_ExpTime = 74;
            else if (wExpTimeMax > 218 && wExpTimeMax <= 221) Exposure_ExpTime = 75;
            else if (wExpTimeMax > 221 && wExpTimeMax <= 223) Exposure_ExpTime = 76;
            else if (wExpTimeMax > 223 && wExpTimeMax <= 226) Exposure_ExpTime = 77;
            else if (wExpTimeMax > 226 && wExpTimeMax <= 229) Exposure_ExpTime = 78;
            else if (wExpTimeMax > 229 && wExpTimeMax <= 231) Exposure_ExpTime = 79;
            else if (wExpTimeMax > 231 && wExpTimeMax <= 234) Exposure_ExpTime = 80;
            else if (wExpTimeMax > 234 && wExpTimeMax <= 236) Exposure_ExpTime = 81;
            else if (wExpTimeMax > 236 && wExpTimeMax <= 239) Exposure_ExpTime = 82;
            else if (wExpTimeMax > 239 && wExpTimeMax <= 241) Exposure_ExpTime = 83;
            else if (wExpTimeMax > 241 && wExpTimeMax <= 244) Exposure_ExpTime = 84;
            else if (wExpTimeMax > 244 && wExpTimeMax <= 246) Exposure_ExpTime = 85;
            else if (wExpTimeMax > 246 && wExpTimeMax <= 249) Exposure_ExpTime = 86;
            else if (wExpTimeMax > 249 && wExpTimeMax <= 251) Exposure_ExpTime = 87;
            else if (wExpTimeMax > 251 && wExpTimeMax <= 254) Exposure_ExpTime = 88;
            else if (wExpTimeMax > 254 && wExpTimeMax <= 257) Exposure_ExpTime = 89;
            else if (wExpTimeMax > 257 && wExpTimeMax <= 259) Exposure_ExpTime = 90;
            else if (wExpTimeMax > 259 && wExpTimeMax <= 262) Exposure_ExpTime = 91;
            else if (wExpTimeMax > 262 && wExpTimeMax <= 264) Exposure_ExpTime = 92;
            else if (wExpTimeMax > 264 && wExpTimeMax <= 267) Exposure_ExpTime = 93;
            else if (wExpTimeMax > 267 && wExpTimeMax <= 269) Exposure_ExpTime = 94;
            else if (wExpTimeMax > 269 && wExpTimeMax <= 272) Exposure_ExpTime = 95;
            else if (wExpTimeMax > 272 && wExpTimeMax <= 274) Exposure_ExpTime = 96;
            else if (wExpTimeMax > 274 && wExpTimeMax <= 277) Exposure_ExpTime = 97;
            else if (wExpTimeMax > 277 && wExpTimeMax <= 279) Exposure_ExpTime = 98;
            else if (wExpTimeMax > 279 && wExpTimeMax <= 282) Exposure_ExpTime = 99;
            else if (wExpTimeMax > 282 && wExpTimeMax <= 285) Exposure_ExpTime = 100;
            else if (wExpTimeMax > 285 && wExpTimeMax <= 287) Exposure_ExpTime = 101;
            else if (wExpTimeMax > 287 && wExpTimeMax <= 290) Exposure_ExpTime = 102;
            else if (wExpTimeMax > 290 && wExpTimeMax <= 292) Exposure_ExpTime = 103;
            else if (wExpTimeMax > 292 && wExpTimeMax <= 295) Exposure_ExpTime = 104;
            else if (wExpTimeMax > 295 && wExpTimeMax <= 297) Exposure_ExpTime = 105;
            else if (wExpTimeMax > 297 && wExpTimeMax <= 300) Exposure_ExpTime = 106;
            else if (wExpTimeMax > 300 && wExpTimeMax <= 302) Exposure_ExpTime = 107;
            else if (wExpTimeMax > 302 && wExpTimeMax <= 305) Exposure_ExpTime = 108;
            else if (wExpTimeMax > 305 && wExpTimeMax <= 307) Exposure_ExpTime = 109;
            else if (wExpTimeMax > 307 && wExpTimeMax <= 310) Exposure_ExpTime = 110;
            else if (wExpTimeMax > 310 && wExpTimeMax <= 313) Exposure_ExpTime = 111;
            else if (wExpTimeMax > 313 && wExpTimeMax <= 315) Exposure_ExpTime = 112;
            else if (wExpTimeMax > 315 && wExpTimeMax <= 318) Exposure_ExpTime = 113;
            else if (wExpTimeMax > 318 && wExpTimeMax <= 320) Exposure_ExpTime = 114;
            else if (wExpTimeMax > 320 && wExpTimeMax <= 323) Exposure_ExpTime = 115;
            else if (wExpTimeMax > 323 && wExpTimeMax <= 325) Exposure_ExpTime = 116;
            else if (wExpTimeMax > 325 && wExpTimeMax <= 328) Exposure_ExpTime = 117;
            else if (wExpTimeMax > 328 && wExpTimeMax <= 330) Exposure_ExpTime = 118;
            else if (wExpTimeMax > 330 && wExpTimeMax <= 333) Exposure_ExpTime = 119;
            else if (wExpTimeMax > 333 && wExpTimeMax <= 335) Exposure_ExpTime = 120;
            else if (wExpTimeMax > 335 && wExpTimeMax <= 338) Exposure_ExpTime = 121;
            else if (wExpTimeMax > 338 && wExpTimeMax <= 341) Exposure_ExpTime = 122;
            else if (wExpTimeMax > 341 && wExpTimeMax <= 343) Exposure_ExpTime = 123;
            else if (wExpTimeMax > 343 && wExpTimeMax <= 346) Exposure_ExpTime = 124;
            else if (wExpTimeMax > 346 && wExpTimeMax <= 348) Exposure_ExpTime = 125;
            else if (wExpTimeMax > 348 && wExpTimeMax <= 351) Exposure_ExpTime = 126;
            else if (wExpTimeMax > 351 && wExpTimeMax <= 353) Exposure_ExpTime = 127;
            else if (wExpTimeMax > 353 && wExpTimeMax <= 356) Exposure_ExpTime = 128;
            else if (wExpTimeMax > 356 && wExpTimeMax <= 358) Exposure_ExpTime = 129;
            else if (wExpTimeMax > 358 && wExpTimeMax <= 361) Exposure_ExpTime = 130;
            else if (wExpTimeMax > 361 && wExpTimeMax <= 363) Exposure_ExpTime = 131;
            else if (wExpTimeMax > 363 && wExpTimeMax <= 366) Exposure_ExpTime = 132;
            else if (wExpTimeMax > 366 && wExpTimeMax <= 369) Exposure_ExpTime = 133;
            else if (wExpTimeMax > 369 && wExpTimeMax <= 371) Exposure_ExpTime = 134;
            else if (wExpTimeMax > 371 && wExpTimeMax <= 374) Exposure_ExpTime = 135;
            else if (wExpTimeMax > 374 && wExpTimeMax <= 376) Exposure_ExpTime = 136;
            else if (wExpTimeMax > 376 && wExpTimeMax <= 379) Exposure_ExpTime = 137;
            else if (wExpTimeMax > 379 && wExpTimeMax <= 381) Exposure_ExpTime = 138;
            else if (wExpTimeMax > 381 && wExpTimeMax <= 384) Exposure_ExpTime = 139;
            else if (wExpTimeMax > 384 && wExpTimeMax <= 386) Exposure_ExpTime = 140;
            else if (wExpTimeMax > 386 && wExpTimeMax <= 389) Exposure_ExpTime = 141;
            else if (wExpTimeMax > 389 && wExpTimeMax <= 391) Exposure_ExpTime = 142;
            else if (wExpTimeMax > 391 && wExpTimeMax <= 394) Exposure_ExpTime = 143;
            else if (wExpTimeMax > 394 && wExpTimeMax <= 397) Exposure_ExpTime = 144;
            else if (wExpTimeMax > 397 && wExpTimeMax <= 399) Exposure_ExpTime = 145;
            else if (wExpTimeMax > 399 && wExpTimeMax <= 402) Exposure_ExpTime = 146;
            else if (wExpTimeMax > 402 && wExpTimeMax <= 404) Exposure_ExpTime = 147;
            else if (wExpTimeMax > 404 && wExpTimeMax <= 407) Exposure_ExpTime = 148;
            else if (wExpTimeMax > 407 && wExpTimeMax <= 409) Exposure_ExpTime = 149;
            else if (wExpTimeMax > 409 && wExpTimeMax <= 412) Exposure_ExpTime = 150;
            else if (wExpTimeMax > 412 && wExpTimeMax <= 414) Exposure_ExpTime = 151;
            else if (wExpTimeMax > 414 && wExpTimeMax <= 417) Exposure_ExpTime = 152;
            else if (wExpTimeMax > 417 && wExpTimeMax <= 419) Exposure_ExpTime = 153;
            else if (wExpTimeMax > 419 && wExpTimeMax <= 422) Exposure_ExpTime = 154;
            else if (wExpTimeMax > 422 && wExpTimeMax <= 425) Exposure_ExpTime = 155;
            else if (wExpTimeMax > 425 && wExpTimeMax <= 427) Exposure_ExpTime = 156;
            else if (wExpTimeMax > 427 && wExpTimeMax <= 430) Exposure_ExpTime = 157;
            else if (wExpTimeMax > 430 && wExpTimeMax <= 432) Exposure_ExpTime = 158;
            else if (wExpTimeMax > 432 && wExpTimeMax <= 435) Exposure_ExpTime = 159;
            else if (wExpTimeMax > 435 && wExpTimeMax <= 437) Exposure_ExpTime = 160;
            else if (wExpTimeMax > 437 && wExpTimeMax <= 440) Exposure_ExpTime = 161;
            else if (wExpTimeMax > 440 && wExpTimeMax <= 442) Exposure_ExpTime = 162;
            else if (wExpTimeMax > 442 && wExpTimeMax <= 445) Exposure_ExpTime = 163;
            else if (wExpTimeMax > 445 && wExpTimeMax <= 450) Exposure_ExpTime = 164;
            else if (wExpTimeMax > 450 && wExpTimeMax <= 491) Exposure_ExpTime = 165;
            else if (wExpTimeMax > 491 && wExpTimeMax <= 532) Exposure_ExpTime = 166;
            else if (wExpTimeMax > 532 && wExpTimeMax <= 573) Exposure_ExpTime = 167;
            else if (wExpTimeMax > 573 && wExpTimeMax <= 615) Exposure_ExpTime = 168;
            else if (wExpTimeMax > 615 && wExpTimeMax <= 656) Exposure_ExpTime = 169;
            else if (wExpTimeMax > 656 && wExpTimeMax <= 697) Exposure_ExpTime = 170;
            else if (wExpTimeMax > 697 && wExpTimeMax <= 738) Exposure_ExpTime = 171;
            else if (wExpTimeMax > 738 && wExpTimeMax <= 779) Exposure_ExpTime = 172;
            else if (wExpTimeMax > 779 && wExpTimeMax <= 820) Exposure_ExpTime = 173;
            else if (wExpTimeMax > 820 && wExpTimeMax <= 861) Exposure_ExpTime = 174;
            else if (wExpTimeMax > 861 && wExpTimeMax <= 902) Exposure_ExpTime = 175;
            else if (wExpTimeMax > 902 && wExpTimeMax <= 944) Exposure_ExpTime = 176;
            else if (wExpTimeMax > 944 && wExpTimeMax <= 985) Exposure_ExpTime = 177;
            else if (wExpTimeMax > 985 && wExpTimeMax <= 1026) Exposure_ExpTime = 178;
            else if (wExpTimeMax > 1026 && wExpTimeMax <= 1067) Exposure_ExpTime = 179;
            else if (wExpTimeMax > 1067 && wExpTimeMax <= 1108) Exposure_ExpTime = 180;
            else if (wExpTimeMax > 1108 && wExpTimeMax <= 1149) Exposure_ExpTime = 181;
            else if (wExpTimeMax > 1149 && wExpTimeMax <= 1190) Exposure_ExpTime = 182;
            else if (wExpTimeMax > 1190 && wExpTimeMax <= 1231) Exposure_ExpTime = 183;
            else if (wExpTimeMax > 1231 && wExpTimeMax <= 1273) Exposure_ExpTime = 184;
            else if (wExpTimeMax > 1273 && wExpTimeMax <= 1314) Exposure_ExpTime = 185;
            else if (wExpTimeMax > 1314 && wExpTimeMax <= 1355) Exposure_ExpTime = 186;
            else if (wExpTimeMax > 1355 && wExpTimeMax <= 1396) Exposure_ExpTime = 187;
            else if (wExpTimeMax > 1396 && wExpTimeMax <= 1437) Exposure_ExpTime = 188;
            else if (wExpTimeMax > 1437 && wExpTimeMax <= 1478) Exposure_ExpTime = 189;
            else if (wExpTimeMax > 1478 && wExpTimeMax <= 1519) Exposure_ExpTime = 190;
            else if (wExpTimeMax > 1519 && wExpTimeMax <= 1560) Exposure_ExpTime = 191;
            else if (wExpTimeMax > 1560 && wExpTimeMax <= 1602) Exposure_ExpTime = 192;
            else if (wExpTimeMax > 1602 && wExpTimeMax <= 1643) Exposure_ExpTime = 193;
            else if (wExpTimeMax > 1643 && wExpTimeMax <= 1684) Exposure_ExpTime = 194;
            else if (wExpTimeMax > 1684 && wExpTimeMax <= 1725) Exposure_ExpTime = 195;
            else if (wExpTimeMax > 1725 && wExpTimeMax <= 1766) Exposure_ExpTime = 196;
            else if (wExpTimeMax > 1766 && wExpTimeMax <= 1807) Exposure_ExpTime = 197;
            else if (wExpTimeMax > 1807 && wExpTimeMax <= 1848) Exposure_ExpTime = 198;
            else if (wExpTimeMax > 1848 && wExpTimeMax <= 1890) Exposure_ExpTime = 199;
            else if (wExpTimeMax > 1890 && wExpTimeMax <= 1931) Exposure_ExpTime = 200;
            else if (wExpTimeMax > 1931 && wExpTimeMax <= 1972) Exposure_ExpTime = 201;
            else if (wExpTimeMax > 1972 && wExpTimeMax <= 2013) Exposure_ExpTime = 202;
            else if (wExpTimeMax > 2013 && wExpTimeMax <= 2054) Exposure_ExpTime = 203;
            else if (wExpTimeMax > 2054 && wExpTimeMax <= 2095) Exposure_ExpTime = 204;
            else if (wExpTimeMax > 2095 && wExpTimeMax <= 2136) Exposure_ExpTime = 205;
            else if (wExpTimeMax > 2136 && wExpTimeMax <= 2177) Exposure_ExpTime = 206;
            else if (wExpTimeMax > 2177 && wExpTimeMax <= 2219) Exposure_ExpTime = 207;
            else if (wExpTimeMax > 2219 && wExpTimeMax <= 2260) Exposure_ExpTime = 208;
            else if (wExpTimeMax > 2260 && wExpTimeMax <= 2301) Exposure_ExpTime = 209;
            else if (wExpTimeMax > 2301 && wExpTimeMax <= 2342) Exposure_ExpTime = 210;
            else if (wExpTimeMax > 2342 && wExpTimeMax <= 2383) Exposure_ExpTime = 211;
            else if (wExpTimeMax > 2383 && wExpTimeMax <= 2424) Exposure_ExpTime = 212;
            else if (wExpTimeMax > 2424 && wExpTimeMax <= 2465) Exposure_ExpTime = 213;
            else if (wExpTimeMax > 2465 && wExpTimeMax <= 2506) Exposure_ExpTime = 214;
            else if (wExpTimeMax > 2506 && wExpTimeMax <= 2548) Exposure_ExpTime = 215;
            else if (wExpTimeMax > 2548 && wExpTimeMax <= 2589) Exposure_ExpTime = 216;
            else if (wExpTimeMax > 2589 && wExpTimeMax <= 2630) Exposure_ExpTime = 217;
            else if (wExpTimeMax > 2630 && wExpTimeMax <= 2671) Exposure_ExpTime = 218;
            else if (wExpTimeMax > 2671 && wExpTimeMax <= 2712) Exposure_ExpTime = 219;
            else if (wExpTimeMax > 2712 && wExpTimeMax <= 2753) Exposure_ExpTime = 220;
            else if (wExpTimeMax > 2753 && wExpTimeMax <= 2794) Exposure_ExpTime = 221;
            else if (wExpTimeMax > 2794 && wExpTimeMax <= 2835) Exposure_ExpTime = 222;
            else if (wExpTimeMax > 2835 && wExpTimeMax <= 2877) Exposure_ExpTime = 223;
            else if (wExpTimeMax > 2877 && wExpTimeMax <= 2918) Exposure_ExpTime = 224;
            else if (wExpTimeMax > 2918 && wExpTimeMax <= 2959) Exposure_ExpTime = 225;
            else if (wExpTimeMax > 2959 && wExpTimeMax <= 3000) Exposure_ExpTime = 226;
            else if (wExpTimeMax > 3000 && wExpTimeMax <= 3172) Exposure_ExpTime = 227;
            else if (wExpTimeMax > 3172 && wExpTimeMax <= 3345) Exposure_ExpTime = 228;
            else if (wExpTimeMax > 3345 && wExpTimeMax <= 3517) Exposure_ExpTime = 229;
            else if (wExpTimeMax > 3517 && wExpTimeMax <= 3690) Exposure_ExpTime = 230;
            else if (wExpTimeMax > 3690 && wExpTimeMax <= 3862) Exposure_ExpTime = 231;
            else if (wExpTimeMax > 3862 && wExpTimeMax <= 4034) Exposure_ExpTime = 232;
            else if (wExpTimeMax > 4034 && wExpTimeMax <= 4207) Exposure_ExpTime = 233;
            else if (wExpTimeMax > 4207 && wExpTimeMax <= 4379) Exposure_ExpTime = 234;
            else if (wExpTimeMax > 4379 && wExpTimeMax <= 4552) Exposure_ExpTime = 235;
            else if (wExpTimeMax > 4552 && wExpTimeMax <= 4724) Exposure_ExpTime = 236;
            else if (wExpTimeMax > 4724 && wExpTimeMax <= 4897) Exposure_ExpTime = 237;
            else if (wExpTimeMax > 4897 && wExpTimeMax <= 5069) Exposure_ExpTime = 238;
            else if (wExpTimeMax > 5069 && wExpTimeMax <= 5241) Exposure_ExpTime = 239;
            else if (wExpTimeMax > 5241 && wExpTimeMax <= 5414) Exposure_ExpTime = 240;
            else if (wExpTimeMax > 5414 && wExpTimeMax <= 5586) Exposure_ExpTime = 241;
            else if (wExpTimeMax > 5586 && wExpTimeMax <= 5759) Exposure_ExpTime = 242;
            else if (wExpTimeMax > 5759 && wExpTimeMax <= 5931) Exposure_ExpTime = 243;
            else if (wExpTimeMax > 5931 && wExpTimeMax <= 6103) Exposure_ExpTime = 244;
            else if (wExpTimeMax > 6103 && wExpTimeMax <= 6276) Exposure_ExpTime = 245;
            else if (wExpTimeMax > 6276 && wExpTimeMax <= 6448) Exposure_ExpTime = 246;
            else if (wExpTimeMax > 6448 && wExpTimeMax <= 6621) Exposure_ExpTime = 247;
            else if (wExpTimeMax > 6621 && wExpTimeMax <= 6793) Exposure_ExpTime = 248;
            else if (wExpTimeMax > 6793 && wExpTimeMax <= 6966) Exposure_ExpTime = 249;
            else if (wExpTimeMax > 6966 && wExpTimeMax <= 7138) Exposure_ExpTime = 250;
            else if (wExpTimeMax > 7138 && wExpTimeMax <= 7310) Exposure_ExpTime = 251;
            else if (wExpTimeMax > 7310 && wExpTimeMax <= 7483) Exposure_ExpTime = 252;
            else if (wExpTimeMax > 7483 && wExpTimeMax <= 7655) Exposure_ExpTime = 253;
            else if (wExpTimeMax > 7655 && wExpTimeMax <= 7828) Exposure_ExpTime = 254;
            else if (wExpTimeMax > 7828 && wExpTimeMax <= 8000) Exposure_ExpTime = 255;
            // The result always fits in a byte, since no branch assigns more than 255.
            return Exposure_ExpTime;
        }
        #endregion

        #region 為手機秀出圖片

        /// <summary>
        /// 為手機秀出圖片
        /// </summary>
        private void Write(byte[] byteData)
        {
            // An exception from BeginWrite, for instance when the output stream is already closed,
            // is caught and dropped here, so the caller gets no sign that nothing was sent.
            try
            {
                // Writes through the shared context field, not a parameter. BeginWrite returns at
                // once and WriteCallback finishes the write later. No state object is passed, so
                // the callback reads the context field again when it runs.
                context.Response.OutputStream.BeginWrite(byteData, 0, byteData.Length, WriteCallback, null);
            }
            catch (Exception exp)
            {

            }
        }
        /// <summary>
        /// Same as the first overload, but the caller names the request whose output stream
        /// receives the bytes instead of relying on the context field.
        /// </summary>
        private void Write(byte[] byteData, HttpListenerContext dxcontext)
        {
            try
            {
                // The callback is again given no state object. WriteCallback ends the write and
                // closes streams using the context field, not dxcontext.
                dxcontext.Response.OutputStream.BeginWrite(byteData, 0, byteData.Length, WriteCallback, null);
            }
            catch (Exception exp)
            {

            }
        }

        #endregion

        #region
        /// <summary>
        /// 写入输出流，手机上显示
        /// </summary>
        private void WriteCallback(IAsyncResult r)
        {
            // Any failure in EndWrite, or in the cleanup that follows it, is caught and ignored,
            // so nothing reaches the thread that ran the callback.
            try
            {
                // If context is null by the time the write completes, EndWrite is not called and
                // Cleanup is skipped, so this method then closes nothing.
                if (context != null)
                {
                    // EndWrite completes the asynchronous write started by BeginWrite and raises
                    // any error from it. Calling it first means the data has been handed to the
                    // stream before Cleanup closes that stream.
                    context.Response.OutputStream.EndWrite(r);
                    // Closing both streams here ends the response, so no more data can be written
                    // on this context after the first completed write.
                    Cleanup();
                }
            }
            catch (Exception exp)
            {

            }
        }
        #endregion

        #region 关闭输入输出流

        /// <summary>
        /// 关闭输入输出流
        /// </summary>
        private void Cleanup()
        {
            // Works on the context field. If the field is null, the first property access throws,
            // and the catch below logs the message instead of closing anything.
            try
            {
                // The request input stream is closed first. Both closes share one try block, so if
                // this one throws, the output stream below stays open.
                if (context.Request.InputStream != null)
                {
                    context.Request.InputStream.Close();
                    // Debug.WriteLine calls are compiled only in builds that define DEBUG, so
                    // release builds print none of these messages.
                    Debug.WriteLine("输入流关闭了。");
                }
                // Closing the response output stream is what finishes the response sent to the
                // client.
                if (context.Response.OutputStream != null)
                {
                    context.Response.OutputStream.Close();
                    Debug.WriteLine("输出流关闭了。");
                }
            }
            catch (Exception exp)
            {
                // Errors appear only as a separator line plus the exception message on debug
                // output, with no stack trace, and they do not propagate back to WriteCallback.
                Debug.WriteLine("----------------Cleanup的时候报错了。----------------------------");
                Debug.WriteLine(exp.Message);
            }
        }
        #endregion


        /// <summary>
        /// 读取图片信息
        /// </summary>
        static private byte[] getImageByte(string imagePath)
        {
            // Reads the whole picture at imagePath into memory. The method is static and touches
            // no form state. FileMode.Open requires the file to exist; otherwise the constructor
            // throws FileNotFoundException, nothing here catches it, and callers must handle it.
            FileStream files = new FileStream(imagePath, FileMode.Open);
            // The buffer is sized from the stream length, so an empty file gives an empty array.
            byte[] imgByte = new byte[files.Length];
            files.Read(imgByte, 0, imgByte.Length);
            files.Close();
            // The caller receives the only reference to the array; nothing here keeps it.
            return imgByte;
        }

        #region "将Checked转换为Auto"

        /// <summary>
        /// Maps checkbox text to a mode word. The string "false" in any case, such as "False" or
        /// "FALSE", gives "manual"; every other string, such as "True" or "yes", gives "auto". A
        /// null argument throws NullReferenceException at ToLower.
        /// </summary>
        private string _Checked_to_Auto(string Checked_)
        {
            // Only the exact word counts as unchecked, ignoring case. Surrounding spaces are not
            // trimmed, so " false" maps to "auto".
            if (Checked_.ToLower() == "false")
                return "manual";
            else
                return "auto";
        }
        #endregion

        #region "将Checked转换为Open"

        /// <summary>
        /// Same rule as _Checked_to_Auto with different words: "false" in any case gives "close",
        /// any other text gives "open", and null throws at ToLower.
        /// </summary>
        private string _Checked_to_Open(string Checked_)
        {
            // Text such as "0" or "off" is not treated as false and yields "open".
            if (Checked_.ToLower() == "false")
                return "close";
            else
                return "open";
        }
        #endregion


        #region 手机秀出图片
        /// <summary>
        /// Answers one HTTP request with a picture from the save folder. Only the name part of
        /// sss_filename is used; the picture is read fully, written synchronously to the response,
        /// and the response is closed here, so the caller must not write to o afterwards. Errors
        /// are logged rather than thrown.
        /// </summary>
        private void SendToPhoneImage(string sss_filename, object o)
        {
            try
            {

                // o must be an HttpListenerContext; otherwise the cast throws InvalidCastException
                // and the catch logs it. This local shadows the context field, so nothing below
                // touches the shared field used by Write, WriteCallback and Cleanup.
                HttpListenerContext context = (HttpListenerContext)o; //将 o 参数传递过来进行强制转换

                System.Text.StringBuilder file_fullname_sb = new StringBuilder();

                // Setting Length to 0 on a new builder leaves it empty, so the builder ends up
                // holding only the name appended next.
                file_fullname_sb.Length = 0;
                // Path.GetFileName keeps only the part after the last directory separator. For
                // example, "D:\\shots\\a.jpg" becomes "a.jpg", so any directory part of the
                // argument never reaches the path built below.
                file_fullname_sb.Append(Path.GetFileName(sss_filename));
                //有效路径名

                System.Text.StringBuilder file_fullPathName_sb = new StringBuilder();
                file_fullPathName_sb.Length = 0;
                // Joins the save folder and the bare name with a backslash. With PictureSavePath
                // "D:\\pics" and name "a.jpg", the result is "D:\\pics\\a.jpg".
                file_fullPathName_sb.Append(frame.PictureSavePath + "\\" + file_fullname_sb.ToString());

                // When the picture is missing the method answers with status 404 and closes the
                // response.
                if (!File.Exists(file_fullPathName_sb.ToString()))
                {
                    context.Response.StatusCode = 404;
                    context.Response.Close();
                    // Returns before DataLen and filename are updated, so after a 404 those fields
                    // still hold the values from the previous request.
                    return;
                }

                // The status is set before any body bytes are written, because the headers go out
                // with the first write and cannot change after it.
                context.Response.StatusCode = 200;

                // Stores the request's Content-Length in the shared DataLen field. Convert.ToInt32
                // throws OverflowException for a length above int.MaxValue, and the catch then
                // logs it before any picture bytes are sent.
                DataLen = Convert.ToInt32(context.Request.ContentLength64);

                // The writer wraps the response stream, but nothing is written through it; the
                // image bytes go straight to the underlying stream. Closing the writer also closes
                // that stream.
                using (StreamWriter sr = new StreamWriter(context.Response.OutputStream, System.Text.Encoding.UTF8))
                {
                    // Stores the last segment of the request URL in the shared filename field; for
                    // example, "/img/a.jpg" gives "a.jpg". This value is separate from
                    // sss_filename, which alone decides which picture is sent.
                    filename = Path.GetFileName(context.Request.RawUrl);

                    Console.WriteLine("---------------------------------------------------------------");
                    // These console lines record the raw URL, the Content-Length and the client's
                    // address between two separator lines, so one request's details stay grouped.
                    Console.WriteLine("原始url:" + context.Request.RawUrl);   // 获取请求的原始url，如：http://*:8888/1.html
                    Console.WriteLine("字符总大小:" + DataLen.ToString());             // 获取消息实体包含的字符总大小
                    // RemoteEndPoint prints as the client's address followed by its port.
                    Console.WriteLine("客户端的IP:" + context.Request.RemoteEndPoint.ToString());

                    // Prints the full local path built above, not the name taken from the URL.
                    Console.WriteLine("上传的文件名:" + file_fullPathName_sb);

                    // Opened for reading with the default share mode, which lets other readers
                    // keep the picture open. If the picture is open for writing elsewhere, this
                    // throws IOException, which the catch logs.
                    using (FileStream fs = new FileStream(file_fullPathName_sb.ToString(), FileMode.Open, FileAccess.Read))
                    {
                        // This first buffer only holds the size; it is replaced by the array that
                        // ReadBytes returns below.
                        byte[] imgBuffer = new byte[fs.Length];

                        using (var br = new BinaryReader(fs))
                        {
                            // ReadBytes takes an int count, so a picture larger than int.MaxValue
                            // bytes throws OverflowException at the conversion. The write below
                            // uses the returned array's own length, so a shorter read sends only
                            // what was read.
                            imgBuffer = br.ReadBytes(Convert.ToInt32(fs.Length));  //用来读取图像的数据  
                            // The image is written synchronously through the local context cast
                            // from o, so the bytes go to this request.
                            context.Response.OutputStream.Write(imgBuffer, 0, imgBuffer.Length);  //用来显示下载图片  
                        }
                    }

                    // Closing the writer also closes the response output stream. Response.Close
                    // then ends the response, and the using block's dispose afterwards has nothing
                    // left to do.
                    sr.Close();
                    // The response is closed only after the image has been fully written.
                    context.Response.Close();
                }

                // This closing separator prints only on success; the 404 return and the catch both
                // skip it.
                Console.WriteLine("---------------------------------------------------------------");
            }
            catch (Exception exp)
            {
                // Failures go to writeLog, not the console used above: first a fixed marker line,
                // then the full exception text including its stack trace.
                writeLog("error_1217");
                writeLog(exp.ToString());
            }
        }

        #endregion
    }
}
