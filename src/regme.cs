using System;
using System.Management;
using System.Net.NetworkInformation;

namespace QuranNavigator {
    public class regme {
        public string convertCPUid(string cpuid) {
            string result;

            result = replacevalue(cpuid);
            return result;
        }

        public string replacevalue(string txt) {
            txt = txt.ToLower();
            string result = "";
            string[] conv = new string[16]{
            "6",//0
            "7",//1
            "9",//2
            "8",//3
            "a",//4
            "e",//5
            "b",//6
            "d",//7
            "e",//8
            "2",//9
            "f",//a
            "1",//b
            "3",//c
            "4",//d
            "5",//e
            "0"//f
            };
            if (txt.Length > 0) {
                for (int i = 0; i < txt.Length; i++) {
                    string s = txt.Substring(i, 1);
                    int f = 1;
                    for (int j = 0; j < conv.Length; j++) {
                        if (s == conv[j])
                            f = j;
                    }
                    // A character found in conv gives its index folded to one digit, so "6" (index
                    // 0) gives "0" and "0" (index 15) gives "5". A character not in conv gives
                    // "1". The search does not stop at the first match, so a later match replaces
                    // an earlier one. The output always has the same length as the lowered input.
                    result += (f % 10).ToString();
                }
            }
            return result;
        }

        public string replacenondigit(string txt) {
            txt = txt.ToLower();
            txt = txt.Replace("a", "1");
            txt = txt.Replace("b", "2");
            txt = txt.Replace("c", "5");
            txt = txt.Replace("d", "9");
            txt = txt.Replace("e", "3");
            txt = txt.Replace("f", "7");
            txt = txt.Replace("s", "0");
            return txt;
        }

        public string getupcid() {
            string result = "F0DEBC9A78563412123456789ABCDEF0";
            ManagementObjectSearcher mos = new ManagementObjectSearcher("select * from Win32_Processor");
            try {
                // With several processors, the id of the last one read is kept.
                foreach (ManagementObject mo in mos.Get()) {
                    foreach (PropertyData pd in mo.Properties) {
                        if (pd.Name.ToLower() == "processorid") {
                            if (pd.Value != null && pd.Value.ToString() != "") {
                                switch (pd.Value.GetType().ToString()) {
                                    case "System.String[]":
                                        string[] aa = (string[])pd.Value;
                                        string bb = "";
                                        foreach (string i in aa)
                                            bb += i + " ";

                                        result = bb;
                                        break;

                                    case "System.UInt16[]":
                                        ushort[] shortData = (ushort[])pd.Value;
                                        string bb2 = "";
                                        foreach (ushort i in shortData)
                                            bb2 += i.ToString() + " ";

                                        result = bb2;
                                        break;

                                    default:
                                        result = pd.Value.ToString();
                                        break;
                                }
                            } else {
                                bool found = false;
                                if (!found) {
                                    result = GetMACAddress();
                                }
                            }
                        }
                    }
                }

            } catch (Exception) {
                result = GetMACAddress();
            }
            // The padding makes sure Substring(0, 16) below has at least 16 characters even when
            // the processor id or MAC string is short.
            result += "F0DEBC0A78563412123456789ABCDEF0";

            return replaceComputerID(result.Substring(0, 16));
        }

        public string GetMACAddress() {
            string mac = "";
            try {
                //get all network devices
                NetworkInterface[] adapters = NetworkInterface.GetAllNetworkInterfaces();
                foreach (NetworkInterface adapter in adapters) {
                    //get physical address of the adapter
                    PhysicalAddress address = adapter.GetPhysicalAddress();
                    //get them in the bytes and use loop to get thier values
                    byte[] bytes = address.GetAddressBytes();
                    for (int i = 0; i < bytes.Length; i++) {
                        mac = mac + bytes[i].ToString();
                    }
                    // Each adapter's bytes are written in decimal and followed by "8", so byte
                    // values 1, 23 give "1238".
                    mac = mac + "8";
                }
            } catch (Exception) {
                mac = "0495333312223495";
            }
            // No adapters, or no address bytes at all, gives a fixed fallback id.
            if (mac == "-" || mac == "") {
                mac = "0495333312223495";
            }
            return mac;
        }

        public string replaceComputerID(string oldCode) {
            oldCode = replacenondigit(oldCode);
            string[] conv1 = new string[16];
            string[] conv2 = new string[16];

            conv1[0] = "8501432976";
            conv1[1] = "5916032487";
            conv1[2] = "2456038791";
            conv1[3] = "3408127956";
            conv1[4] = "7351984620";
            conv1[5] = "1538027694";
            conv1[6] = "9102863547";
            conv1[7] = "3925481760";
            conv1[8] = "5429073861";
            conv1[9] = "0786542139";
            conv1[10] = "4562731908";
            conv1[11] = "1630849752";
            conv1[12] = "6294587130";
            conv1[13] = "5709341268";
            conv1[14] = "6943752018";
            conv1[15] = "4590327618";

            conv2[0] = "9605413728";
            conv2[1] = "6017342598";
            conv2[2] = "7824510963";
            conv2[3] = "4601253798";
            conv2[4] = "3895270614";
            conv2[5] = "8301596742";
            conv2[6] = "2513806794";
            conv2[7] = "8431672905";
            conv2[8] = "0735948162";
            conv2[9] = "5967483201";
            conv2[10] = "7183459260";
            conv2[11] = "4658790231";
            conv2[12] = "2075486931";
            conv2[13] = "2731098456";
            conv2[14] = "6917053842";
            conv2[15] = "6917053842";
            // Both tables are read reversed, so conv1[0] is looked up as "6792341058".
            for (int i = 0; i < 16; i++) {
                conv1[i] = reverseString(conv1[i]);
                conv2[i] = reverseString(conv2[i]);
            }

            string newkey = "";
            string code = "Fa20";
            string ss = "";
            string sss = "";
            for (int i = 4; i < 16; i++) {
                ss = oldCode.Substring(i, 1);
                sss = oldCode.Substring(i - 1, 1);
                // The table for position i depends on the character before it: an even digit picks
                // conv1, anything else conv2.
                if ("24680".IndexOf(sss) > -1) {
                    // ss must be a single digit 0–9, or Convert.ToInt32 throws; that holds only if
                    // replacenondigit left no other letters in the 16 characters.
                    newkey = conv1[i].Substring(Convert.ToInt32(ss), 1);
                } else {
                    newkey = conv2[i].Substring(Convert.ToInt32(ss), 1);
                }
                code += newkey;
            }

            return code;
        }

        /// <summary>
        /// Reverses character by character, so "123" gives "321".
        /// </summary>
        public string reverseString(string txt) {
            string result = "";
            for (int i = 0; i < txt.Length; i++) {
                result = txt.Substring(i, 1) + result;
            }
            return result;
        }

        /// <summary>
        /// A non-digit character counts as 9 instead of throwing.
        /// </summary>
        public int val(string txt) {
            try {
                return Convert.ToInt32(txt);
            } catch {
                return 9;
            }
        }

        public bool chkValidID(string txt) {
            // realcode is cleared first so that it stays empty when the length or prefix check
            // fails. Otherwise it holds the four expected check digits even when the check fails.
            realcode = "";
            txt = txt.ToLower();
            if (txt.Length != 16)
                return false;
            if (txt.Substring(0, 2) != "ds")
                return false;
            // The "ds" prefix becomes "90" here; letters other than a–f and s are left as they are
            // and then read as 9 by val.
            txt = replacenondigit(txt);
            int[] ss = new int[16];
            for (int i = 0; i < 16; i++) {
                ss[i] = val(txt.Substring(i, 1));
            }
            int[] o = new int[4];
            // Positions 12–15 are check digits over 4–11, for example ss[4] = 7, ss[8] = 5 gives
            // o[0] = (7 + 5 + 1) % 10 = 3.
            o[0] = (ss[4] + ss[8] + 1) % 10;
            o[1] = (ss[5] + ss[9] + 3) % 10;
            o[2] = (ss[6] + ss[10] + 9) % 10;
            o[3] = (ss[7] + ss[11] + 3) % 10;
            realcode = o[0].ToString() + o[1].ToString() + o[2].ToString() + o[3].ToString();
            if (o[0] == ss[12] && o[1] == ss[13] && o[2] == ss[14] && o[3] == ss[15])
                return true;
            return false;
        }

        public string realcode = "";

        public string getvatid(string txt, string txt2) {
            txt = txt.ToLower();
            txt2 = txt2.ToLower();
            // Callers tell the failures apart by these returned strings, not by exceptions.
            if (!chkValidID(txt))
                return "codex1err";
            string c = convertCPUid(getupcid());
            // Past this check txt2 equals c and so has exactly 16 characters, which the Substring
            // calls below rely on.
            if (c != txt2)
                return "codex2err " + c + " <> " + txt2;
            int[] original = new int[16];
            int[] a1 = new int[12] { 3, 5, 0, 9, 9, 0, 1, 0, 7, 8, 6, 1 };
            string result = "FA20";

            for (int i = 4; i < 16; i++) {
                for (int j = 0; j < 200; j++) { }
                // Each output digit is the digit sum of both inputs and a fixed offset, mod 10,
                // for example 4 + 6 + 3 = 13 gives 3.
                original[i] = (val(txt.Substring(i, 1)) + val(txt2.Substring(i, 1)) + a1[i - 4]) % 10;
                result += original[i].ToString();
            }

            // move code to level 2
            return getCodeLevel2(result);
        }

        public string getCodeLevel2(string oldCode) {
            string[] conv1 = new string[16];
            string[] conv2 = new string[16];

            conv1[0] = "1423079865";
            conv1[1] = "0786139542";
            conv1[2] = "3094587162";
            conv1[3] = "3408127956";
            conv1[4] = "1987354620";
            conv1[5] = "1538694027";
            conv1[6] = "2689341570";
            conv1[7] = "6943752018";
            conv1[8] = "4590327618";
            conv1[9] = "8501432976";
            conv1[10] = "2486035917";
            conv1[11] = "2791038456";
            conv1[12] = "0862731945";
            conv1[13] = "9752841630";
            conv1[14] = "4072863591";
            conv1[15] = "5423981760";

            conv2[0] = "7824510963";
            conv2[1] = "4601253798";
            conv2[2] = "9605413728";
            conv2[3] = "6017342598";
            conv2[4] = "3895270614";
            conv2[5] = "5967483201";
            conv2[6] = "2075486931";
            conv2[7] = "6917053842";
            conv2[8] = "6917053842";
            conv2[9] = "2731098456";
            conv2[10] = "8301596742";
            conv2[11] = "2513806794";
            conv2[12] = "8431672905";
            conv2[13] = "7183459260";
            conv2[14] = "4658790231";
            conv2[15] = "0735948162";

            string newkey = "";
            string code = "DS20";
            string ss = "";
            string sss = "";
            for (int i = 4; i < 16; i++) {
                ss = oldCode.Substring(i, 1);
                sss = oldCode.Substring(i - 1, 1);
                if ("24680".IndexOf(sss) > -1) {
                    // oldCode comes from getvatid with "FA20" in front, so at i = 4 the previous
                    // character is always "0" and conv1 is always used there.
                    newkey = conv1[i].Substring(Convert.ToInt32(ss), 1);
                } else {
                    newkey = conv2[i].Substring(Convert.ToInt32(ss), 1);
                }
                code += newkey;
            }

            // move code to level 3
            return getCodeLevel3(code);
        }

        public string getCodeLevel3(string oldCode) {
            int[] ss = new int[16];
            int[] o = new int[16];
            for (int i = 4; i < 16; i++)
                ss[i] = val(oldCode.Substring(i, 1));

            o[0] = (ss[4] + ss[8] + ss[12]) % 10;
            o[1] = (ss[11] + ss[9] + ss[5]) % 10;
            o[2] = (ss[7] + ss[10] + ss[13]) % 10;
            o[3] = (ss[14] + ss[15] + ss[6]) % 10;

            o[4] = (ss[1] + ss[4] + ss[15] + ss[6] + 6) % 10;
            o[5] = (ss[2] + ss[5] + ss[9] + ss[1] + 2) % 10;
            o[6] = (ss[3] + ss[6] + ss[14] + ss[4] + 2) % 10;
            o[7] = (ss[4] + ss[7] + ss[8] + ss[6] + 5) % 10;

            o[8] = (ss[5] + ss[8] + ss[10] + ss[12]) % 10;
            o[9] = (ss[10] + ss[9] + ss[7] + ss[5] + 3) % 10;
            o[10] = (ss[10] + ss[10] + ss[11] + ss[0] + 5) % 10;
            o[11] = (ss[5] + ss[11] + ss[6] + ss[3] + 1) % 10;

            // ss[0] to ss[3] are never assigned and stay 0, so every term using them adds nothing
            // to o[4] through o[15].
            o[12] = (ss[4] + ss[12] + ss[12] + ss[5] + 4) % 10;
            o[13] = (ss[3] + ss[13] + ss[5] + ss[15] + 6) % 10;
            o[14] = (ss[2] + ss[14] + ss[13] + ss[9] + 2) % 10;
            o[15] = (ss[1] + ss[15] + ss[4] + ss[5] + 4) % 10;

            string o2 = "";

            for (int i = 0; i < 16; i++)
                o2 += o[i].ToString();
            o2 += "39790495729304863627294567";
            // Only the 16 digits from o are returned.
            return o2.Substring(0, 16);
        }
    }
}
