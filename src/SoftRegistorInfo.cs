/*
 * Keeps the licence state of the running program in one shared RegistInfo and checks it in several
 * ways. RegistHelperInit fills that record from a licence file in the working directory through
 * the HxEasyLicense library, and each authentication method calls it first while no successful
 * read is recorded. LicenseAuthentication can bump a usage counter and then validates against the
 * hardware string, HardDogAuthentication asks a native library about a feature and reads a dongle
 * ID, and IdentityAuthentication adds a device-key match chosen by licence type. Each stores its
 * result in RegistSuccess. Separate helpers read and overwrite a plain device-information file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using HxEasyLicense.Lib;

using System.Runtime.InteropServices;


namespace HxCommonLib
{
    /// <summary>
    /// Licence fields keep their defaults until RegistHelperInit copies values from the licence;
    /// missing licence entries leave them unchanged.
    /// </summary>
    public class RegistInfo
    {
        public int nSoftFeatureID; //软件功能ID
        public int nPermanent;     //是否永久
        public int nLicenseType;       //授权码类型
        public string strLicID = "";  //授权码
        public string strCustomName = ""; //客户名称
        public int nDevNum = 1;    //授权设备数量
        /// <summary>
        /// Default run limit used when the licence has no LimitCnt entry.
        /// </summary>
        public int nLimitCount = 200;   //允许运行的次数
        public int nUsedCount;       //已运行次数
        /// <summary>
        /// Defaults to today's date in yyyy-MM-dd form until a licence expiry date replaces it.
        /// </summary>
        public string strOverDueDate = DateTime.Now.ToString("yyyy-MM-dd");　//授权码到期时间
        public string strHaspDogID = "";　 　//加密锁ID
        public string strDevUUID = "";    //获取授权码计算机信息
        public bool bReadRegSuccess; //读取本地授权文件成功
        /// <summary>
        /// Allowed device strings, filled from the licence entries key, dog and other, that the
        /// Check methods look for inside a device key.
        /// </summary>
        public List<string> listDevName = new List<string>();   //使用本软件的系统信息列表
    }

    public static class RegistHelper
    {
        /// <summary>
        /// Native entry points use cdecl; HxValidated3Safe returns 1 when the feature is valid.
        /// </summary>
        [DllImport("HxValidated3Safe.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int HxValidated3Safe(int nFeatureID);

        [DllImport("HxValidated3Safe.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int HxValidatedDateSafe(int nOverYear, int nOverMonth);

        /// <summary>
        /// Receives the address of the first byte of a caller buffer and no length, and returns how
        /// many bytes it wrote.
        /// </summary>
        [DllImport("HxValidated3Safe.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int HxGetHaspDogID(ref byte ptrHaspDogID);

        //用于客户端获取本地软件验证信息
        public static readonly RegistInfo RegistorKey = new RegistInfo();

        /// <summary>
        /// Result of the most recent authentication call; RegistHelperInit resets it to false.
        /// </summary>
        public static bool RegistSuccess { get; private set; }

        /// <summary>
        /// Both paths are fixed when the class initializes, so later changes to the current
        /// directory do not move them.
        /// </summary>
        private static string ComputerInfofile = System.Environment.CurrentDirectory + "\\HxRegistInfo.set";
        private static string LicenseInfofile = System.Environment.CurrentDirectory + "\\HxLicense.lic";

        ///<summary>
        ///初始化注册信息
        ///</summary>
        public static bool RegistHelperInit()
        {
            try
            {
                RegistSuccess = false;
                //初始化授权码基本信息
                RegistorKey.bReadRegSuccess = false;
                // The hardware string is taken even when no licence file exists, since the
                // validation calls need it.
                RegistorKey.strDevUUID = HxEasyLicense.Lib.HardwareInfo.GetHardwareString();
                if (ExistRegistInfofile())
                {
                    License.LicenseType licType = default(License.LicenseType);
                    IDictionary<string, string> bizInfo = null;
                    DateTime dtExpire = DateTime.Now;

                    bool bReadLicence = false;
                    // ReadLicense returns the type, business entries and expiry date through the
                    // ref arguments.
                    bReadLicence = SoftRegistorInfo.ReadLicense(ref licType, ref bizInfo, ref dtExpire);

                    if (bReadLicence)
                    {
                        // The numeric type drives CheckRegistData: 2 dongle, 3 hardware key, 4
                        // outside devices, 5 dongle plus either of the others.
                        RegistorKey.nLicenseType = (int)licType;
                        RegistorKey.strOverDueDate = dtExpire.ToString("yyyy-MM-dd");
                        // Any type above 1 marks the licence as permanent, so types 2 to 5 set
                        // nPermanent to 1.
                        if ((int)licType > 1)
                            RegistorKey.nPermanent = 1;
                        if (bizInfo.ContainsKey("name"))
                            RegistorKey.strCustomName = bizInfo["name"];
                        if (bizInfo.ContainsKey("LicID"))
                            RegistorKey.strLicID = bizInfo["LicID"];
                        if (bizInfo.ContainsKey("SoftType"))
                            RegistorKey.nSoftFeatureID = Convert.ToInt32(bizInfo["SoftType"]);
                        if (bizInfo.ContainsKey("LimitCnt"))
                            RegistorKey.nLimitCount = Convert.ToInt32(bizInfo["LimitCnt"]);
                        if (bizInfo.ContainsKey("key"))
                            RegistorKey.listDevName.Add(bizInfo["key"]);
                        if (bizInfo.ContainsKey("dog"))
                            RegistorKey.listDevName.Add(bizInfo["dog"]);
                        if (bizInfo.ContainsKey("other"))
                        {
                            // Comma-separated, with empty pieces dropped: "A,,B" adds A and B.
                            string[] otherDevs = bizInfo["other"].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                            foreach (string dev in otherDevs)
                                RegistorKey.listDevName.Add(dev);
                        }
                    }

                    RegistorKey.nUsedCount = HxEasyLicense.Lib.SoftRegistorInfo.GetSoftUsedCounts();
                    // Set whenever the licence file exists, even if ReadLicense returned false, so
                    // later calls will not run this init again.
                    RegistorKey.bReadRegSuccess = true;
                }
                else
                    RegistorKey.bReadRegSuccess = false;
            }
            catch (Exception ex)
            {
                // Any failure is passed to the caller rather than reported as false.
                throw ex;
            }
            return RegistorKey.bReadRegSuccess;
        }

        //读取本地授权码，判断利用计数是否还未用完得，用来控制用户存在环境下的运转情况
        public static bool LicenseAuthentication(bool bUpdateCounter = true)
        {
            bool bReturn = false;
            // When no licence file was found the flag stays false, so init runs again on every
            // call.
            if (!RegistorKey.bReadRegSuccess)
            {
                RegistHelperInit();
            }
            //更新授权码CD累计使用次数
            if (bUpdateCounter)
                RegistorKey.nUsedCount = HxEasyLicense.Lib.SoftRegistorInfo.UpdateSoftUsedCounts();
            // The result comes from the library validation alone; nUsedCount and nLimitCount are
            // not compared here.
            bReturn = HxEasyLicense.Lib.SoftRegistorInfo.ValidateLicense(RegistorKey.strDevUUID);
            RegistSuccess = bReturn;
            return bReturn;
        }

        //控制加密锁的算法，开发算法验证加密锁的合法性
        public static bool HardDogAuthentication(int nFeatrurID)
        {
            bool bReturn = false;

            if (!RegistorKey.bReadRegSuccess)
            {
                RegistHelperInit();
            }

            // The native call is given no length, so 32 bytes is all the room it has.
            byte[] ptrHaspDogByteID = new byte[32];

            int hr = HxValidated3Safe(nFeatrurID);
            // Only a return of exactly 1 counts as success.
            if (hr == 1)
            {
                bReturn = true;
            }

            // The dongle ID is read whatever the feature check returned, and is stored only when
            // at least one byte comes back.
            int nGetHaspLen = HxGetHaspDogID(ref ptrHaspDogByteID[0]);

            if (nGetHaspLen > 0)
            {
                // Decoded with the platform's default encoding, so the text depends on where the
                // program runs.
                string strHaspdogID = System.Text.Encoding.Default.GetString(ptrHaspDogByteID, 0, nGetHaspLen);
                RegistorKey.strHaspDogID = strHaspdogID;

                PubConstant.Logger.Print("HxValidated3Safe = " + strHaspdogID);
            }

            // Only the feature check decides the result; reading the dongle ID does not change it.
            RegistSuccess = bReturn;
            return bReturn;
        }

        //读取本地授权码信息，判断本地是否有授权
        public static bool IdentityAuthentication(string strDevKey)
        {
            if (!RegistorKey.bReadRegSuccess)
            {
                RegistHelperInit();
            }
            RegistSuccess = HxEasyLicense.Lib.SoftRegistorInfo.ValidateLicense(RegistorKey.strDevUUID);
            // Short-circuits, so the device-key check runs only when library validation passed.
            RegistSuccess = RegistSuccess && CheckRegistData(strDevKey);

            return RegistSuccess;
        }

        //检查加密锁id列表是否有吻合的
        private static bool CheckHaspDogInfo(string strDeKey)
        {
            // Passes when the key contains the dongle ID and the dongle ID contains a listed
            // device string: key "X-ABC123", ID "ABC123", list ["ABC"] gives true.
            if (!String.IsNullOrEmpty(strDeKey))
            {
                bool bEunltele = false;

                if ((RegistorKey.strHaspDogID.Length > 0) &&
                      strDeKey.Contains(RegistorKey.strHaspDogID))
                {
                    // An empty list entry matches any ID because Contains with an empty string is
                    // true; finding no match falls through to the false at the end without
                    // logging.
                    for (int ni = 0; ni < RegistorKey.listDevName.Count; ni++)
                    {
                        if (RegistorKey.strHaspDogID.Contains(RegistorKey.listDevName[ni]))
                        {
                            bEunltele = true;
                            return bEunltele;
                        }
                    }
                }
                else
                {
                    PubConstant.Logger.Print("HaspDogID不匹配" + RegistorKey.strHaspDogID);
                    return bEunltele;
                }
            }
            return false;
        }

        /// <summary>
        /// Same two-step match as CheckHaspDogInfo, using the hardware string instead of the dongle
        /// ID.
        /// </summary>
        private static bool CheckDevUUIDInfo(string strDeKey)
        {
            if (!String.IsNullOrEmpty(strDeKey))
            {
                bool bEunltele = false;
                if ((RegistorKey.strDevUUID.Length > 0) &&
                         strDeKey.Contains(RegistorKey.strDevUUID))
                {
                    for (int ni = 0; ni < RegistorKey.listDevName.Count; ni++)
                    {
                        if (RegistorKey.strDevUUID.Contains(RegistorKey.listDevName[ni]))
                        {
                            bEunltele = true;
                            return bEunltele;
                        }
                    }
                }
                else
                {
                    PubConstant.Logger.Print("DevUUID不匹配" + RegistorKey.strDevUUID);
                    return bEunltele;
                }
            }
            return false;
        }

        /// <summary>
        /// Every list entry must be non-empty and contained in the key; the first miss returns
        /// false, and an empty list or empty key also gives false.
        /// </summary>
        private static bool CheckOutDevInfo(string strDeKey)
        {
            bool bEunltele = false;

            if (!String.IsNullOrEmpty(strDeKey))
            {
                // Example: key "A;B" with list ["A","C"] matches entry 0, then fails on entry 1
                // and returns false.
                for (int ni = 0; ni < RegistorKey.listDevName.Count; ni++)
                {
                    if ((RegistorKey.listDevName[ni].Length > 0) &&
                         strDeKey.Contains(RegistorKey.listDevName[ni]))
                    {
                        bEunltele = true;
                        PubConstant.Logger.Print("设备" + ni + "匹配: " + strDeKey + "包含" + RegistorKey.listDevName[ni]);
                    }
                    else
                    {
                        bEunltele = false;
                        PubConstant.Logger.Print("设备" + ni + "不匹配: " + strDeKey + "不包含" + RegistorKey.listDevName[ni]);
                        return bEunltele;
                    }
                }
            }
            return bEunltele;
        }

        //本地授权码验证
        //授权码授权设备数量=0 标识所有设备都能使用
        //授权码授权设备数量>0 标识只有指定设备才能使用
        private static bool CheckRegistData(string strDeKey)
        {
            bool bEunltele = false;

            try
            {
                // No check runs when no licence file was read.
                if (RegistorKey.bReadRegSuccess)
                {
                    if (RegistorKey.nLicenseType == 2)  //dog 
                    {
                        return CheckHaspDogInfo(strDeKey);
                    }
                    else if (RegistorKey.nLicenseType == 3)  //key
                    {
                        return CheckDevUUIDInfo(strDeKey);
                    }
                    else if (RegistorKey.nLicenseType == 4)  //out dev
                    {
                        return CheckOutDevInfo(strDeKey);
                    }
                    else if (RegistorKey.nLicenseType == 5)  //dog & out key
                    {
                        // The dongle must match, plus either the hardware string or all outside
                        // devices; && and || short-circuit left to right.
                        return CheckHaspDogInfo(strDeKey) && (CheckDevUUIDInfo(strDeKey) || CheckOutDevInfo(strDeKey));
                    }
                }
                // Reached only when no type branch returned, including types 0 and 1, and the
                // result is then false.
                PubConstant.Logger.Print("strDeKey = " + strDeKey);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return bEunltele;
        }

        /// <summary>
        /// 写计算机信息文件
        /// </summary>
        public static void WriteDevInfoFile(string strDevInfo)
        {
            // Replaces any existing content of the device-information file.
            WriteFile(strDevInfo, ComputerInfofile);
        }
        /// <summary>
        /// 读取计算机信息文件
        /// </summary>
        public static string ReaDevInfoFile()
        {
            // Returns an empty string when the file does not exist.
            if (ExistDevInfofile())
            {
                return ReadFile(ComputerInfofile);
            }
            return "";
        }

        public static bool ExistDevInfofile()
        {
            return File.Exists(ComputerInfofile);
        }

        public static bool ExistRegistInfofile()
        {
            return File.Exists(LicenseInfofile);
        }

        private static void WriteFile(string info, String fileName)
        {
            try
            {
                // Opening with append false truncates the file, so only the new text remains.
                using (StreamWriter sw = new StreamWriter(fileName, false))
                {
                    sw.Write(info);
                    sw.Close();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private static String ReadFile(String fileName)
        {
            string info = String.Empty;
            try
            {
                using (StreamReader sr = new StreamReader(fileName))
                {
                    // Reads the whole file as one string.
                    info = sr.ReadToEnd();
                    sr.Close();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return info;
        }
    }
}
