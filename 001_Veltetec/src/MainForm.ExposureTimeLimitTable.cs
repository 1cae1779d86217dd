/*
 * Provides two independent MainForm members filed under the camera region: a blocking HTTP accept
 * loop and a fixed lookup from a 0–255 exposure index to an integer ceiling. The accept loop opens
 * an anonymous HttpListener on port 80 of the address held in Camera_User_Info.Phone_IP. It then
 * hands each incoming request context to TaskProc on a thread-pool worker, so requests are handled
 * concurrently while the calling thread keeps accepting. The lookup depends only on its argument
 * and touches no fields. Neither method calls the other, they share no state, and no call order
 * between them is required.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;
using Newtonsoft.Json;
using System.Threading;
using System.Net;
using System.Net.NetworkInformation;
using AForge.Controls;
using AForge.Video;
using ThoughtWorks.QRCode.Codec;
using System.Management;
using NPOI.XSSF.UserModel;
using NPOI.XSSF.Util;
using NPOI.HSSF.Util;
using NPOI.HSSF.UserModel;
using NPOI.HPSF;
using NPOI.POIFS.FileSystem;
using NPOI.SS.UserModel;
using NPOI.Util;
using System.Net.Http;
using System.Web;
using Veltetec.Properties;
using System.Security.Policy;
using AForge;
using System.Drawing.Drawing2D;
using System.Web.UI.WebControls;
using Range = Microsoft.Office.Interop.Excel.Range;
using System.Net.Mail;


namespace Veltetec
{
  public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
  {
    #region 云台摄像头 ONVIF标准

    /// <summary>
    /// Once the listener has started, the while loop below has no exit, so the calling thread stays
    /// here until GetContext throws or the process ends. The method returns normally only when
    /// setup in the try block fails. A caller that needs to keep working must therefore run it on a
    /// thread of its own.
    /// </summary>
    void ddd_77777()
    {
      // The listener is a local variable and no reference to it leaves this method, so code
      // elsewhere cannot stop or close it. Its lifetime is the lifetime of the loop below.
      HttpListener httpListener = new HttpListener();

      try
      {
        // With anonymous access, requests are accepted without any credential check, and every
        // client's context is passed on to TaskProc unfiltered.
        httpListener.AuthenticationSchemes = AuthenticationSchemes.Anonymous;//指定身份验证 Anonymous匿名访问
        // HttpListener requires each prefix to end with a slash, which the trailing "/" supplies.
        // Only requests whose host and port match this prefix are delivered to GetContext.
        httpListener.Prefixes.Add("http://" + Camera_User_Info.Phone_IP + ":80/");//添加监听地址
        // Start binds the port and can throw, for example when the port is already in use or the
        // process may not register the prefix. That exception is caught by the handler below.
        httpListener.Start();//服务启动
      }
      catch (Exception e)
      {
        // A failure in Add or Start ends the method here, before the accept loop is reached. Only
        // a fixed message is printed; the exception's details are not written anywhere.
        Console.WriteLine("服务启动失败...");
        return;
      }


      Console.WriteLine("服务器启动成功.......");
      // portThreads is filled only because the call needs an out target. Its value is overwritten
      // by the next call and is never printed.
      ThreadPool.GetMaxThreads(out int maxThreads, out int portThreads);//获取线程池的线程最大值
      // GetMinThreads reports the pool's minimum worker count, which is how many threads the pool
      // creates on demand before it begins throttling. Together with the maximum printed above, it
      // shapes how many TaskProc calls run at once.
      ThreadPool.GetMinThreads(out int minThreads, out portThreads);//获取空闲的线程数
      Console.WriteLine("最大线程数：{0}", maxThreads);
      Console.WriteLine("最小空闲线程数：{0}", minThreads);
      Console.WriteLine("\n\n等待客户连接中。。。。");

      // Each pass accepts exactly one request. Nothing breaks out of the loop, and it sits outside
      // the try block, so an exception from GetContext propagates straight to the caller.
      while (true)
      {
        Console.WriteLine("\n\n等待请求连接");
        // GetContext blocks this thread until a client request arrives, then returns the request
        // and its response together.
        HttpListenerContext ctx = httpListener.GetContext();
        // Queuing the context instead of handling it inline lets the loop return to GetContext at
        // once, so a slow TaskProc does not hold up the next client. The context reaches TaskProc
        // as an object, and this loop keeps no reference to it.
        ThreadPool.QueueUserWorkItem(new WaitCallback(TaskProc), ctx);//为线程池添加任务
      }
    }

    /// <summary>
    /// 步长为 1
    /// 废弃
    /// </summary>
    int Exposure_Value_to_wExpTimeMax(int expValue)
    {
      // n is the return value and starts at 0 on every call. An expValue that matches no case
      // leaves it at 0.
      int n = 0;
      // The table covers 0–255 in three bands with different slopes, rising overall from 30 to
      // 8000. The step is about 2.5 up to 163, about 41 from 164 to 226, and about 172 from 227 to
      // 255. The entries are whole numbers, so neighbouring steps within a band differ by uneven
      // amounts.
      switch (expValue)
      {
        // Every case has the same shape. n is still 0 when a case is entered and no listed value
        // is 0, so the comparison never matches and the else branch runs. It stores the listed
        // value, break leaves the switch, and the final return hands that value back. Example:
        // expValue 2 sets n to 35 and returns 35.
        case 0:
          if (n == 30) return n; else n = 30; break;
        // The first band starts at 30 and mostly alternates steps of +3 and +2: 0→30, 1→33, 2→35,
        // 3→38, 4→40.
        case 1:
          if (n == 33) return n; else n = 33; break;
        case 2:
          if (n == 35) return n; else n = 35; break;
        case 3:
          if (n == 38) return n; else n = 38; break;
        case 4:
          if (n == 40) return n; else n = 40; break;
        case 5:
          if (n == 43) return n; else n = 43; break;
        case 6:
          if (n == 45) return n; else n = 45; break;
        case 7:
          if (n == 48) return n; else n = 48; break;
        case 8:
          if (n == 50) return n; else n = 50; break;
        case 9:
          if (n == 53) return n; else n = 53; break;
        case 10:
          if (n == 55) return n; else n = 55; break;
        case 11:
          if (n == 58) return n; else n = 58; break;
        case 12:
          if (n == 61) return n; else n = 61; break;
        case 13:
          if (n == 63) return n; else n = 63; break;
        case 14:
          if (n == 66) return n; else n = 66; break;
        case 15:
          if (n == 68) return n; else n = 68; break;
        case 16:
          if (n == 71) return n; else n = 71; break;
        case 17:
          if (n == 73) return n; else n = 73; break;
        case 18:
          if (n == 76) return n; else n = 76; break;
        case 19:
          if (n == 78) return n; else n = 78; break;
        case 20:
          if (n == 81) return n; else n = 81; break;
        case 21:
          if (n == 83) return n; else n = 83; break;
        case 22:
          if (n == 86) return n; else n = 86; break;
        case 23:
          if (n == 89) return n; else n = 89; break;
        case 24:
          if (n == 91) return n; else n = 91; break;
        case 25:
          if (n == 94) return n; else n = 94; break;
        case 26:
          if (n == 96) return n; else n = 96; break;
        case 27:
          if (n == 99) return n; else n = 99; break;
        case 28:
          if (n == 101) return n; else n = 101; break;
        case 29:
          if (n == 104) return n; else n = 104; break;
        case 30:
          if (n == 106) return n; else n = 106; break;
        case 31:
          if (n == 109) return n; else n = 109; break;
        case 32:
          if (n == 111) return n; else n = 111; break;
        case 33:
          if (n == 114) return n; else n = 114; break;
        case 34:
          if (n == 117) return n; else n = 117; break;
        case 35:
          if (n == 119) return n; else n = 119; break;
        case 36:
          if (n == 122) return n; else n = 122; break;
        case 37:
          if (n == 124) return n; else n = 124; break;
        case 38:
          if (n == 127) return n; else n = 127; break;
        case 39:
          if (n == 129) return n; else n = 129; break;
        case 40:
          if (n == 132) return n; else n = 132; break;
        case 41:
          if (n == 134) return n; else n = 134; break;
        case 42:
          if (n == 137) return n; else n = 137; break;
        case 43:
          if (n == 139) return n; else n = 139; break;
        case 44:
          if (n == 142) return n; else n = 142; break;
        case 45:
          if (n == 145) return n; else n = 145; break;
        case 46:
          if (n == 147) return n; else n = 147; break;
        case 47:
          if (n == 150) return n; else n = 150; break;
        case 48:
          if (n == 152) return n; else n = 152; break;
        case 49:
          if (n == 155) return n; else n = 155; break;
        case 50:
          if (n == 157) return n; else n = 157; break;
        case 51:
          if (n == 160) return n; else n = 160; break;
        case 52:
          if (n == 162) return n; else n = 162; break;
        case 53:
          if (n == 165) return n; else n = 165; break;
        case 54:
          if (n == 167) return n; else n = 167; break;
        case 55:
          if (n == 170) return n; else n = 170; break;
        case 56:
          if (n == 173) return n; else n = 173; break;
        case 57:
          if (n == 175) return n; else n = 175; break;
        case 58:
          if (n == 178) return n; else n = 178; break;
        case 59:
          if (n == 180) return n; else n = 180; break;
        case 60:
          if (n == 183) return n; else n = 183; break;
        case 61:
          if (n == 185) return n; else n = 185; break;
        case 62:
          if (n == 188) return n; else n = 188; break;
        case 63:
          if (n == 190) return n; else n = 190; break;
        case 64:
          if (n == 193) return n; else n = 193; break;
        case 65:
          if (n == 195) return n; else n = 195; break;
        case 66:
          if (n == 198) return n; else n = 198; break;
        case 67:
          if (n == 201) return n; else n = 201; break;
        case 68:
          if (n == 203) return n; else n = 203; break;
        case 69:
          if (n == 206) return n; else n = 206; break;
        case 70:
          if (n == 208) return n; else n = 208; break;
        case 71:
          if (n == 211) return n; else n = 211; break;
        case 72:
          if (n == 213) return n; else n = 213; break;
        case 73:
          if (n == 216) return n; else n = 216; break;
        case 74:
          if (n == 218) return n; else n = 218; break;
        case 75:
          if (n == 221) return n; else n = 221; break;
        case 76:
          if (n == 223) return n; else n = 223; break;
        case 77:
          if (n == 226) return n; else n = 226; break;
        case 78:
          if (n == 229) return n; else n = 229; break;
        case 79:
          if (n == 231) return n; else n = 231; break;
        case 80:
          if (n == 234) return n; else n = 234; break;
        case 81:
          if (n == 236) return n; else n = 236; break;
        case 82:
          if (n == 239) return n; else n = 239; break;
        case 83:
          if (n == 241) return n; else n = 241; break;
        case 84:
          if (n == 244) return n; else n = 244; break;
        case 85:
          if (n == 246) return n; else n = 246; break;
        case 86:
          if (n == 249) return n; else n = 249; break;
        case 87:
          if (n == 251) return n; else n = 251; break;
        case 88:
          if (n == 254) return n; else n = 254; break;
        case 89:
          if (n == 257) return n; else n = 257; break;
        case 90:
          if (n == 259) return n; else n = 259; break;
        case 91:
          if (n == 262) return n; else n = 262; break;
        case 92:
          if (n == 264) return n; else n = 264; break;
        case 93:
          if (n == 267) return n; else n = 267; break;
        case 94:
          if (n == 269) return n; else n = 269; break;
        case 95:
          if (n == 272) return n; else n = 272; break;
        case 96:
          if (n == 274) return n; else n = 274; break;
        case 97:
          if (n == 277) return n; else n = 277; break;
        case 98:
          if (n == 279) return n; else n = 279; break;
        case 99:
          if (n == 282) return n; else n = 282; break;
        // A mid-band check: 100 gives 285, which matches 30 plus 100 steps of about 2.55 each.
        case 100:
          if (n == 285) return n; else n = 285; break;
        case 101:
          if (n == 287) return n; else n = 287; break;
        case 102:
          if (n == 290) return n; else n = 290; break;
        case 103:
          if (n == 292) return n; else n = 292; break;
        case 104:
          if (n == 295) return n; else n = 295; break;
        case 105:
          if (n == 297) return n; else n = 297; break;
        case 106:
          if (n == 300) return n; else n = 300; break;
        case 107:
          if (n == 302) return n; else n = 302; break;
        case 108:
          if (n == 305) return n; else n = 305; break;
        case 109:
          if (n == 307) return n; else n = 307; break;
        case 110:
          if (n == 310) return n; else n = 310; break;
        case 111:
          if (n == 313) return n; else n = 313; break;
        case 112:
          if (n == 315) return n; else n = 315; break;
        case 113:
          if (n == 318) return n; else n = 318; break;
        case 114:
          if (n == 320) return n; else n = 320; break;
        case 115:
          if (n == 323) return n; else n = 323; break;
        case 116:
          if (n == 325) return n; else n = 325; break;
        case 117:
          if (n == 328) return n; else n = 328; break;
        case 118:
          if (n == 330) return n; else n = 330; break;
        case 119:
          if (n == 333) return n; else n = 333; break;
        case 120:
          if (n == 335) return n; else n = 335; break;
        case 121:
          if (n == 338) return n; else n = 338; break;
        case 122:
          if (n == 341) return n; else n = 341; break;
        case 123:
          if (n == 343) return n; else n = 343; break;
        case 124:
          if (n == 346) return n; else n = 346; break;
        case 125:
          if (n == 348) return n; else n = 348; break;
        case 126:
          if (n == 351) return n; else n = 351; break;
        case 127:
          if (n == 353) return n; else n = 353; break;
        case 128:
          if (n == 356) return n; else n = 356; break;
        case 129:
          if (n == 358) return n; else n = 358; break;
        case 130:
          if (n == 361) return n; else n = 361; break;
        case 131:
          if (n == 361) return n; else n = 361; break;
        case 132:
          if (n == 366) return n; else n = 366; break;
        case 133:
          if (n == 369) return n; else n = 369; break;
        case 134:
          if (n == 371) return n; else n = 371; break;
        case 135:
          if (n == 374) return n; else n = 374; break;
        case 136:
          if (n == 376) return n; else n = 376; break;
        case 137:
          if (n == 379) return n; else n = 379; break;
        case 138:
          if (n == 381) return n; else n = 381; break;
        case 139:
          if (n == 384) return n; else n = 384; break;
        case 140:
          if (n == 386) return n; else n = 386; break;
        case 141:
          if (n == 389) return n; else n = 389; break;
        case 142:
          if (n == 391) return n; else n = 391; break;
        case 143:
          if (n == 394) return n; else n = 394; break;
        case 144:
          if (n == 397) return n; else n = 397; break;
        case 145:
          if (n == 399) return n; else n = 399; break;
        case 146:
          if (n == 402) return n; else n = 402; break;
        case 147:
          if (n == 404) return n; else n = 404; break;
        case 148:
          if (n == 407) return n; else n = 407; break;
        case 149:
          if (n == 409) return n; else n = 409; break;
        case 150:
          if (n == 412) return n; else n = 412; break;
        case 151:
          if (n == 414) return n; else n = 414; break;
        case 152:
          if (n == 417) return n; else n = 417; break;
        case 153:
          if (n == 419) return n; else n = 419; break;
        case 154:
          if (n == 422) return n; else n = 422; break;
        case 155:
          if (n == 425) return n; else n = 425; break;
        case 156:
          if (n == 427) return n; else n = 427; break;
        case 157:
          if (n == 430) return n; else n = 430; break;
        case 158:
          if (n == 432) return n; else n = 432; break;
        case 159:
          if (n == 435) return n; else n = 435; break;
        case 160:
          if (n == 437) return n; else n = 437; break;
        case 161:
          if (n == 440) return n; else n = 440; break;
        case 162:
          if (n == 442) return n; else n = 442; break;
        // 163 is the last entry of the first band, at 445. The next entry rises by 5 to 450, and
        // from there the step size changes.
        case 163:
          if (n == 445) return n; else n = 445; break;
        // The second band begins here. From 164 (450), each step adds 41 or 42, for example
        // 165→491, 166→532, 167→573 and 168→615. The band ends at exactly 3000 at 226, an average
        // of (3000 − 450) / 62 ≈ 41.1 per step.
        case 164:
          if (n == 450) return n; else n = 450; break;
        case 165:
          if (n == 491) return n; else n = 491; break;
        case 166:
          if (n == 532) return n; else n = 532; break;
        case 167:
          if (n == 573) return n; else n = 573; break;
        case 168:
          if (n == 615) return n; else n = 615; break;
        case 169:
          if (n == 656) return n; else n = 656; break;
        case 170:
          if (n == 697) return n; else n = 697; break;
        case 171:
          if (n == 738) return n; else n = 738; break;
        case 172:
          if (n == 779) return n; else n = 779; break;
        case 173:
          if (n == 820) return n; else n = 820; break;
        case 174:
          if (n == 861) return n; else n = 861; break;
        case 175:
          if (n == 902) return n; else n = 902; break;
        case 176:
          if (n == 944) return n; else n = 944; break;
        case 177:
          if (n == 985) return n; else n = 985; break;
        case 178:
          if (n == 1026) return n; else n = 1026; break;
        case 179:
          if (n == 1067) return n; else n = 1067; break;
        case 180:
          if (n == 1108) return n; else n = 1108; break;
        case 181:
          if (n == 1149) return n; else n = 1149; break;
        case 182:
          if (n == 1190) return n; else n = 1190; break;
        case 183:
          if (n == 1231) return n; else n = 1231; break;
        case 184:
          if (n == 1273) return n; else n = 1273; break;
        case 185:
          if (n == 1314) return n; else n = 1314; break;
        case 186:
          if (n == 1355) return n; else n = 1355; break;
        case 187:
          if (n == 1396) return n; else n = 1396; break;
        case 188:
          if (n == 1437) return n; else n = 1437; break;
        case 189:
          if (n == 1478) return n; else n = 1478; break;
        case 190:
          if (n == 1519) return n; else n = 1519; break;
        case 191:
          if (n == 1560) return n; else n = 1560; break;
        case 192:
          if (n == 1602) return n; else n = 1602; break;
        case 193:
          if (n == 1643) return n; else n = 1643; break;
        case 194:
          if (n == 1684) return n; else n = 1684; break;
        case 195:
          if (n == 1725) return n; else n = 1725; break;
        case 196:
          if (n == 1766) return n; else n = 1766; break;
        case 197:
          if (n == 1807) return n; else n = 1807; break;
        case 198:
          if (n == 1848) return n; else n = 1848; break;
        case 199:
          if (n == 1890) return n; else n = 1890; break;
        // 200 is 36 steps past 164, and 450 + 36 × 41.1 ≈ 1930.6, which the table stores as 1931.
        case 200:
          if (n == 1931) return n; else n = 1931; break;
        case 201:
          if (n == 1972) return n; else n = 1972; break;
        case 202:
          if (n == 2013) return n; else n = 2013; break;
        case 203:
          if (n == 2054) return n; else n = 2054; break;
        case 204:
          if (n == 2095) return n; else n = 2095; break;
        case 205:
          if (n == 2136) return n; else n = 2136; break;
        case 206:
          if (n == 2177) return n; else n = 2177; break;
        case 207:
          if (n == 2219) return n; else n = 2219; break;
        case 208:
          if (n == 2260) return n; else n = 2260; break;
        case 209:
          if (n == 2301) return n; else n = 2301; break;
        case 210:
          if (n == 2342) return n; else n = 2342; break;
        case 211:
          if (n == 2383) return n; else n = 2383; break;
        case 212:
          if (n == 2424) return n; else n = 2424; break;
        case 213:
          if (n == 2465) return n; else n = 2465; break;
        case 214:
          if (n == 2506) return n; else n = 2506; break;
        case 215:
          if (n == 2548) return n; else n = 2548; break;
        case 216:
          if (n == 2589) return n; else n = 2589; break;
        case 217:
          if (n == 2630) return n; else n = 2630; break;
        case 218:
          if (n == 2671) return n; else n = 2671; break;
        case 219:
          if (n == 2712) return n; else n = 2712; break;
        case 220:
          if (n == 2753) return n; else n = 2753; break;
        case 221:
          if (n == 2794) return n; else n = 2794; break;
        case 222:
          if (n == 2835) return n; else n = 2835; break;
        case 223:
          if (n == 2877) return n; else n = 2877; break;
        case 224:
          if (n == 2918) return n; else n = 2918; break;
        case 225:
          if (n == 2959) return n; else n = 2959; break;
        // 226 maps to 3000, which closes the second band and is the starting point of the third.
        case 226:
          if (n == 3000) return n; else n = 3000; break;
        // The third band adds 172 or 173 per step, for example 227→3172, 228→3345 and 229→3517.
        // Its 29 steps from 226 to 255 average (8000 − 3000) / 29 ≈ 172.4.
        case 227:
          if (n == 3172) return n; else n = 3172; break;
        case 228:
          if (n == 3345) return n; else n = 3345; break;
        case 229:
          if (n == 3517) return n; else n = 3517; break;
        case 230:
          if (n == 3690) return n; else n = 3690; break;
        case 231:
          if (n == 3862) return n; else n = 3862; break;
        case 232:
          if (n == 4034) return n; else n = 4034; break;
        case 233:
          if (n == 4207) return n; else n = 4207; break;
        case 234:
          if (n == 4379) return n; else n = 4379; break;
        case 235:
          if (n == 4552) return n; else n = 4552; break;
        case 236:
          if (n == 4724) return n; else n = 4724; break;
        case 237:
          if (n == 4897) return n; else n = 4897; break;
        case 238:
          if (n == 5069) return n; else n = 5069; break;
        case 239:
          if (n == 5241) return n; else n = 5241; break;
        // 240 is 14 steps past 226, and 3000 + 14 × 172.4 ≈ 5413.8, listed as 5414.
        case 240:
          if (n == 5414) return n; else n = 5414; break;
        case 241:
          if (n == 5586) return n; else n = 5586; break;
        case 242:
          if (n == 5759) return n; else n = 5759; break;
        case 243:
          if (n == 5931) return n; else n = 5931; break;
        case 244:
          if (n == 6103) return n; else n = 6103; break;
        case 245:
          if (n == 6276) return n; else n = 6276; break;
        case 246:
          if (n == 6448) return n; else n = 6448; break;
        case 247:
          if (n == 6621) return n; else n = 6621; break;
        case 248:
          if (n == 6793) return n; else n = 6793; break;
        case 249:
          if (n == 6966) return n; else n = 6966; break;
        case 250:
          if (n == 7138) return n; else n = 7138; break;
        case 251:
          if (n == 7310) return n; else n = 7310; break;
        case 252:
          if (n == 7483) return n; else n = 7483; break;
        case 253:
          if (n == 7655) return n; else n = 7655; break;
        case 254:
          if (n == 7828) return n; else n = 7828; break;
        // 255 is the highest index handled and gives the largest value, 8000. Any larger input
        // falls through to default.
        case 255:
          if (n == 8000) return n; else n = 8000; break;
        // Negative inputs and inputs above 255 end up here. break leaves n at 0, so the caller
        // receives 0 instead of an exception. That 0 is lower than every listed value, so it
        // cannot be mistaken for a real table entry.
        default: break;
      }
      // This is the single exit for every matched case and for default. It returns the value
      // stored by the matching case, or 0 when none matched.
      return n;
    }


    #endregion
  }
}
