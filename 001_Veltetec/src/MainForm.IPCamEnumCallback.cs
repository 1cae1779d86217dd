/*
 * Handles each device that a camera network search reports. Each report is checked against the
 * student and teacher camera lists by IP text, and only a new IP goes on. A new device is built
 * into an IPCam with connection URLs, credentials and a display name. It then becomes either the
 * single teacher camera or a student camera with a screen slot and a device-tree node. Every
 * callback also counts toward the current round. When the count reaches the expected total, the
 * search either finishes at once in one-camera mode or starts another round on a new thread, up to
 * a limit. After the last round, it adds offline cameras, sends WM_FindIPCamFinish and re-enables
 * the toolbar controls.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using AppSetZentatoId;
using System.Management;
using System.Net.NetworkInformation;


namespace Veltetec
{ 
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
       
        /// <summary>
        /// Called once for each device a camera search reports. nFindCount is the number of devices
        /// the current search round expects, and isConistCount counts the callbacks received so far
        /// against it.
        /// </summary>
        private void EnumCallback(DVS_MACHINE_TYPE nDeviceType, string pDeviceName, string pIP, IntPtr macAddr, int wPortWeb, int wPortListen, string pSubMask, string pGateway, string pMultiAddr, string pDnsAddr, int wMultiPort, int nChannelNum, int nFindCount, int dwDeviceID)
        {
            // The counter is raised before the duplicate check, so cameras already known still
            // count toward finishing the round. Moving this inside the new-device branch would
            // stop a repeat search from ever reaching nFindCount.
            isConistCount++;
            // Starts false and can only be set to true by one of the two loops below. Once true,
            // the whole registration block is skipped, but the round-counting logic at the end
            // still runs.
            bool isKnownDevice = false;

            // A device is new only if its IP address matches no entry in either the student camera
            // list or the teacher camera list. The match is an exact string comparison of the IP
            // text.
            foreach (IPCam I in mIPCamApc)
            {
                // Both sides are strings, so ToString returns the same text and == compares them
                // ordinally and case-sensitively. The same host written differently, for example
                // with a leading zero in one part or a trailing space, counts as a different
                // device.
                if (pIP.ToString() == I.szIp.ToString())
                {
                    // A match in the student list is enough to mark the report as a repeat.
                    isKnownDevice = true;
                    // Stops at the first matching entry, since one match already decides the
                    // result.
                    break;
                }
            }

            // The teacher list is scanned only when the student list had no match.
            if (!isKnownDevice)
            {
                // The teacher list is checked as well, so the teacher's camera is not registered a
                // second time as a student camera.
                for (int i = 0; i < mTeacherIPCam.Count; i++)
                {
                    // Uses the same exact text comparison as the student loop, against the teacher
                    // camera entries by index.
                    if (pIP.ToString() == mTeacherIPCam[i].szIp.ToString())
                    {
                        // Marks the device as known, so it is not added as a student camera as
                        // well.
                        isKnownDevice = true;
                        // Leaves the teacher loop at the first match.
                        break;
                    }
                }
            }

            // Everything from here to the round logic runs only for an IP address seen in neither
            // list.
            if (!isKnownDevice)
            {
                // Keys WirelessCamera1 to WirelessCamera100 fill indices 0 to 99, so
                // WirelessCamera must hold at least 100 entries. All 100 keys are read again from
                // the product ini file each time a new device is found.
                WirelessCamera[0] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera1", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                // Every read uses the section AdsetForm and the same path: SettingIniFilePath, the
                // fixed folder \setting\app\, then frame_AppProductName plus .ini. Only the key
                // number changes from line to line.
                WirelessCamera[1] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera2", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[2] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera3", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[3] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera4", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[4] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera5", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[5] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera6", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[6] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera7", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[7] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera8", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[8] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera9", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[9] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera10", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[10] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera11", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[11] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera12", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[12] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera13", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[13] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera14", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[14] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera15", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[15] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera16", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[16] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera17", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[17] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera18", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[18] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera19", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[19] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera20", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[20] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera21", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                // The key number is always the index plus one. For example, index 21 reads
                // WirelessCamera22.
                WirelessCamera[21] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera22", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[22] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera23", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[23] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera24", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[24] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera25", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[25] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera26", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[26] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera27", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[27] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera28", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[28] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera29", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[29] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera30", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[30] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera31", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[31] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera32", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[32] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera33", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[33] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera34", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[34] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera35", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[35] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera36", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[36] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera37", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[37] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera38", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[38] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera39", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[39] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera40", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[40] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera41", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[41] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera42", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[42] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera43", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[43] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera44", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[44] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera45", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[45] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera46", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[46] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera47", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[47] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera48", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[48] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera49", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                // Index 49 reads WirelessCamera50, which is the halfway point of the 100 reads.
                WirelessCamera[49] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera50", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[50] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera51", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[51] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera52", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[52] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera53", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[53] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera54", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[54] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera55", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[55] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera56", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[56] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera57", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[57] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera58", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[58] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera59", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[59] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera60", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[60] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera61", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[61] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera62", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[62] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera63", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[63] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera64", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[64] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera65", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[65] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera66", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[66] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera67", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[67] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera68", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[68] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera69", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[69] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera70", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[70] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera71", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[71] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera72", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[72] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera73", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[73] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera74", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[74] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera75", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[75] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera76", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[76] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera77", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[77] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera78", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[78] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera79", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[79] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera80", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[80] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera81", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[81] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera82", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[82] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera83", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[83] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera84", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[84] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera85", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[85] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera86", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[86] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera87", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[87] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera88", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[88] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera89", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[89] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera90", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[90] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera91", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[91] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera92", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[92] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera93", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[93] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera94", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[94] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera95", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[95] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera96", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[96] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera97", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[97] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera98", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                WirelessCamera[98] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera99", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                // This is the last of the reads. Building the camera object starts only after all
                // 100 have returned.
                WirelessCamera[99] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera100", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");

                // Fields that this method does not set, such as ScreenNo and nSubChannel on the
                // teacher path, keep whatever values IPCam gives a new object.
                IPCam ipCam = new IPCam();
                // These sensor types are all stored with the USBCamer1200Network device type.
                // ExpType keeps the type that was actually reported.
                if (nDeviceType == DVS_MACHINE_TYPE.IMX147_1
                     || nDeviceType == DVS_MACHINE_TYPE.IMX482_1
                     || nDeviceType == DVS_MACHINE_TYPE.IMX412_2
                     || nDeviceType == DVS_MACHINE_TYPE.IMX147_2
                     || nDeviceType == DVS_MACHINE_TYPE.IMX174_1)
                {
                    // Any of the five listed sensor types is stored under this one type. Every
                    // other reported type is stored unchanged.
                    ipCam.DeviceType = DVS_MACHINE_TYPE.USBCamer1200Network;
                }
                else ipCam.DeviceType = nDeviceType;

                // ExpType always holds the raw reported type. DeviceType and ExpType therefore
                // differ only for the five mapped sensor types.
                ipCam.ExpType = nDeviceType;
                // Both flags start false for every camera this callback registers. The device-tree
                // node below gets the same values.
                ipCam.bDecodeDevice = false;
                ipCam.bChannel = false;
                // The reported IP text is stored as is. It is the value both duplicate checks
                // compare against on later callbacks.
                ipCam.szIp = pIP;
                // The listen port, not the web port, becomes the camera's connection port.
                ipCam.port = wPortListen;
                // A zero handle is the unopened state that goes with the play window of -1 set
                // below.
                ipCam.hOpen = IntPtr.Zero;
                // Every new camera starts on channel 0.
                ipCam.dwChannelNo = 0;
                // A play window of -1 and an empty hOpen mean the camera is registered here but
                // not yet opened or shown.
                ipCam.dwPlayWndNo = -1;
                // The device ID from the search is passed through unchanged to both the camera and
                // its tree node.
                ipCam.dwDeviceID = dwDeviceID;
                // User name and password come from Login with fixed keys. Login is called again
                // for the tree node, so each object gets its own call's result.
                ipCam.szUserName = Login("CameraUser");
                ipCam.szUserPsw = Login("CameraPassword");
                // The reported device name is also the key used below to look up the display name.
                ipCam.szDeviceName = pDeviceName;

                ipCam.Camera_Pull_rul = "rtsp://" + pIP.ToString() + "/av0_1";
                // sipcut[3] below requires pIP to have at least four dot-separated parts; a
                // shorter address throws at that index.
                string[] sipcut = pIP.Split('.');

                // When IsReCamear_av0 is set, the push URL points at HostIP on port 1935 under
                // /hls/ and is named after the last IP part. An IP whose last part is 23 gives
                // .../hls/ip23. Otherwise, the push URL is the same as the pull URL.
                if (IsReCamear_av0)
                    ipCam.Camera_Push_rul = "rtmp://" + HostIP.ToString() + ":1935/hls/ip" + sipcut[3];
                else ipCam.Camera_Push_rul = "rtsp://" + pIP.ToString() + "/av0_1";

                // The display name is looked up in UserDispName.ini, keyed by the device name the
                // camera reported. If the lookup returns an empty result, the reported device name
                // is used instead.
                string getIPCamname = oLang.oReadStringFromIni("Name", ipCam.szDeviceName.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\UserDispName.ini");
                if (getIPCamname == "")
                {
                    // Falls back to the reported device name as the shown name.
                    ipCam.DisplayUserName = ipCam.szDeviceName.ToString();
                }
                else
                {
                    // Uses the name found in UserDispName.ini.
                    ipCam.DisplayUserName = getIPCamname.ToString();
                }

                // The teacher SSID is read from the same product ini file as the wireless camera
                // keys, once for each new device.
                String tkCameraSSID=oLang.oReadStringFromIni("AdsetForm", "TeacherCameraSSID", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                // In one-camera mode, the configured teacher SSID is not used to pick out a
                // teacher camera.
                if (IsOneIPCamMode)  //如果不是講台機，都算IPCAM
                {
                    tkCameraSSID = "";
                }
                // A camera is treated as the teacher's when its display name equals the configured
                // teacher SSID. Because of this, a user-assigned display name decides the match,
                // not the raw device name.
                if (ipCam.DisplayUserName == tkCameraSSID)
                {
                    // This path keeps at most one teacher camera. A later match replaces entry 0
                    // instead of adding another entry.
                    if (mTeacherIPCam.Count == 0)
                        mTeacherIPCam.Add(ipCam);
                    else
                    {
                        // A newer match overwrites the earlier teacher camera in the list instead
                        // of adding a second entry. The teacher path assigns no screen and creates
                        // no device-tree node.
                        mTeacherIPCam[0] = ipCam;

                    }


                }
                else
                {
                    //meeting20211217 是否超過最大數
                    if ((mIPCamApc.Count + 1) <= (this.tabVideoScreen.TabCount * MaxScreenCount))
                    {
                        // Screen numbers start at 1 and follow the order in which cameras are
                        // added. The limit is TabCount times MaxScreenCount. For example, with 2
                        // tabs and 4 screens each, cameras 1 to 8 get screens 1 to 8, while the
                        // ninth is still added to the list but keeps its default ScreenNo and
                        // nSubChannel.
                        ipCam.ScreenNo = mIPCamApc.Count + 1;
                        // The sub-channel is set to 1 only together with a screen number, so
                        // cameras beyond the limit keep their initial value for both.
                        ipCam.nSubChannel = 1;
                    }
                    // The camera is added even when no screen was assigned, so the list count can
                    // exceed the number of screens.
                    this.mIPCamApc.Add(ipCam);

                    // The device-tree node repeats the camera's fields. Its DeviceType is the raw
                    // reported type, not the mapped one, and its ScreenNo is copied after the slot
                    // assignment above.
                    NodeProperty newProperty = new NodeProperty();
                    // The node is filled field by field from the callback arguments rather than
                    // from ipCam, except for the display name and screen number.
                    newProperty.DeviceType = nDeviceType;
                    newProperty.bDecodeDevice = false;
                    newProperty.bChannel = false;
                    newProperty.szIp = pIP;
                    // Like the camera, the node gets the listen port and not the web port.
                    newProperty.port = wPortListen;
                    newProperty.hOpen = IntPtr.Zero;
                    newProperty.dwChannelNo = 0;
                    // The node starts in the same unopened state as the camera: no handle, channel
                    // 0 and play window -1.
                    newProperty.dwPlayWndNo = -1;
                    newProperty.dwDeviceID = dwDeviceID;
                    newProperty.szUserName = Login("CameraUser");
                    newProperty.szUserPsw = Login("CameraPassword");
                    newProperty.szDeviceName = pDeviceName;
                    // The display name is taken from ipCam, so the node shows the ini name or the
                    // device-name fallback chosen above.
                    newProperty.DisplayUserName = ipCam.DisplayUserName;
                    // This value is whatever the camera holds after the slot check. A camera
                    // beyond the screen limit passes on its unassigned value.
                    newProperty.ScreenNo = ipCam.ScreenNo;
                    // Called only for student cameras, and only after the camera is already in
                    // mIPCamApc. The tree node and the list entry are added in that order.
                    AddDevices(newProperty);

                }
            }

            // During a recheck for new cameras, the round and finish logic is skipped. Otherwise
            // every recheck would start another search, which would start another one, without
            // end.
            if (!IsRunningCheckNewCamera)  //如果是執行重新搜尋，則不作此動作=> 會無窮搜尋
            {
                // Completion is tested by equality, not greater-or-equal. The finish steps run
                // only on the callback where the counter lands exactly on nFindCount.
                if (isConistCount == nFindCount)
                {
                    // One-camera mode finishes after a single round. It starts no further search
                    // threads and does not call AddwifiInfoIPCamNOonline.
                    if (IsOneIPCamMode)
                    {
                        // SendMessage is synchronous, so the finish handler has already run when
                        // the controls below are re-enabled.
                        SendMessage(this.Handle, WM_FindIPCamFinish, 0, 0);
                        // These controls are turned back on only once the search is finished.
                        tabVideoScreen.Enabled = fpltoptools.Enabled = 
                        btCamera.Enabled = btPull.Enabled = btPush.Enabled = 
                        btRighTop_tList.Enabled = btOpenFile.Enabled = btsave.Enabled =
                        btReCamera.Enabled = btTeacherCamera.Enabled = DoctheLowerToolbar.Enabled = true;
                    }
                    else
                    {
                        // The per-round callback count is cleared before the next round starts,
                        // because the new round reports every device again from the beginning.
                        isConistCount = 0;
                        // A full search runs repeated rounds while isFindCount is below 6. Each
                        // round starts a fresh search thread, and cameras that answer late are
                        // caught by a later round.
                        if (isFindCount < 6)
                        {
                            // If isFindCount starts at 1, the completions seen at 1, 2, 3, 4 and 5
                            // each raise it and start a new round, which makes five more searches.
                            // The completion seen at 6 falls to the else branch.
                            isFindCount++;
                            // Clears the counter right before the new thread is started, so the
                            // new round's callbacks count from zero.
                            isConistCount = 0;
                            // Any previous search thread is aborted before a new one is made, so
                            // only one ssIPCamSearch runs at a time from this path.
                            if (oThreadFindWifi != null) oThreadFindWifi.Abort();
                            // The new thread runs ssIPCamSearch. Its reports arrive back through
                            // this same callback, which continues the round chain.
                            oThreadFindWifi = new Thread(new ThreadStart(ssIPCamSearch));

                            // A background thread does not keep the process alive when the form
                            // closes mid-search.
                            oThreadFindWifi.IsBackground = true;
                            // Start returns at once, so this callback finishes while the next
                            // round is already under way.
                            oThreadFindWifi.Start();
                        }
                        else
                        {
                            // Resetting to 1, not 0, means the next full search again runs rounds
                            // from isFindCount 1 up to 6.
                            isFindCount = 1;
                            // Both counters are left ready for the next full search, so nothing
                            // carries over from this one.
                            isConistCount = 0;
                            // After the last round, configured cameras that never answered are
                            // added before the finish message is sent. The finish handler then
                            // sees the complete list.
                            AddwifiInfoIPCamNOonline();
                            // Both message parameters are 0. The message goes to this form's own
                            // window handle.
                            SendMessage(this.Handle, WM_FindIPCamFinish, 0, 0);

                            // These are the same eleven controls that the one-camera branch
                            // re-enables. The chained assignment sets every one of them to true.
                            tabVideoScreen.Enabled = fpltoptools.Enabled = btCamera.Enabled = btPull.Enabled = btPush.Enabled = btRighTop_tList.Enabled = btOpenFile.Enabled = btsave.Enabled = btReCamera.Enabled = btTeacherCamera.Enabled = DoctheLowerToolbar.Enabled = true;
                        }
                    }
                }

            }
        }
    }
}
