/*
 * Tests RegistHelper against a licence file, a run-count file and a device info file, all in the
 * working directory. Every test shares the static RegistorKey object. Dispose runs after each
 * test: it deletes the licence file and empties the device list, so a later test starts without
 * them. CheckRegistData is private and is called by reflection with prepared key fields.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

// The tests share the working directory, its log files and RegistHelper's static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HxCommonLib.Tests
{
    public class RegistHelperTests : IDisposable
    {
        private readonly string strLicFile = Path.Combine(Environment.CurrentDirectory, "HxLicense.lic");
        /// <summary>
        /// This is the shared static RegistorKey, not a copy, so field changes carry over from one
        /// test to the next.
        /// </summary>
        private readonly RegistInfo key = RegistHelper.RegistorKey;

        public void Dispose()
        {
            // File.Delete does not throw when the file is absent, so tests that never write the
            // licence still clean up.
            File.Delete(strLicFile);
            key.listDevName.Clear();
        }

        [Fact]
        public void InitFillsRegistorKeyFromLicenceFile()
        {
            File.WriteAllText(strLicFile, "<License type=\"OutDev\" expiration=\"2027-06-30\"><name>客户甲</name><LicID>L-01</LicID>"
                + "<SoftType>7</SoftType><LimitCnt>50</LimitCnt><key>K1</key><other>A,,B</other><dog>D1</dog></License>");
            // The list is emptied first so the exact-list assertion sees only this file's entries.
            key.listDevName.Clear();
            // The run count is raised before Init so the count that Init reads back is known.
            int nUsed = HxEasyLicense.Lib.SoftRegistorInfo.UpdateSoftUsedCounts();

            Assert.True(RegistHelper.RegistHelperInit());
            Assert.True(RegistHelper.ExistRegistInfofile());
            // OutDev is 4 in License.LicenseType, counting from None as 0.
            Assert.Equal(4, key.nLicenseType);
            Assert.Equal("2027-06-30", key.strOverDueDate);
            Assert.Equal(1, key.nPermanent);
            Assert.Equal("客户甲", key.strCustomName);
            Assert.Equal("L-01", key.strLicID);
            Assert.Equal(7, key.nSoftFeatureID);
            Assert.Equal(50, key.nLimitCount);
            // The order is key, then dog, then the parts of other. "A,,B" splits into A and B,
            // with the empty part dropped.
            Assert.Equal(new[] { "K1", "D1", "A", "B" }, key.listDevName);
            Assert.Equal(nUsed, key.nUsedCount);
            Assert.Equal(HxEasyLicense.Lib.HardwareInfo.GetHardwareString(), key.strDevUUID);
        }

        [Fact]
        public void InitWithoutLicenceFileFails()
        {
            // Dispose has deleted any licence file, so Init finds none and fails.
            Assert.False(RegistHelper.RegistHelperInit());
            Assert.False(RegistHelper.ExistRegistInfofile());
        }

        [Fact]
        public void LicenseAuthenticationCountsRunAndRefuses()
        {
            int nUsed = HxEasyLicense.Lib.SoftRegistorInfo.GetSoftUsedCounts();
            Assert.False(RegistHelper.LicenseAuthentication());
            // The plain call adds one to the run count. The call with false reads it without
            // adding.
            Assert.Equal(nUsed + 1, key.nUsedCount);
            Assert.False(RegistHelper.LicenseAuthentication(false));
            Assert.Equal(nUsed + 1, HxEasyLicense.Lib.SoftRegistorInfo.GetSoftUsedCounts());
            Assert.False(RegistHelper.RegistSuccess);
        }

        [Fact]
        public void HardDogAuthenticationWithoutDongleRefuses()
        {
            // With no dongle present, the check fails and the dog ID stays empty.
            Assert.False(RegistHelper.HardDogAuthentication(1));
            Assert.Equal("", key.strHaspDogID);
        }

        [Fact]
        public void IdentityAuthenticationStaysBehindLicenceCheck()
        {
            File.WriteAllText(strLicFile, "<License type=\"OutDev\" expiration=\"2027-06-30\"><other>A</other></License>");
            key.listDevName.Clear();
            // Returns false even though A is listed in the licence file.
            Assert.False(RegistHelper.IdentityAuthentication("A"));
        }

        // CheckRegistData is the device rule behind the licence check: licence types 2 to 5.
        [Theory]
        [InlineData(2, "x-DOG-A1", true)]    // dog in the key and a device inside the dog ID
        [InlineData(2, "x", false)]          // dog ID not in the key
        [InlineData(3, "PC-B2", true)]       // device UUID in the key
        [InlineData(3, "", false)]           // empty key
        [InlineData(4, "A1 B2", true)]       // every device in the key
        [InlineData(4, "A1", false)]         // B2 missing
        [InlineData(5, "DOG-A1 PC-B2", true)]  // dog and UUID
        [InlineData(5, "DOG-A1 A1 B2", true)]  // dog and all devices, no UUID
        [InlineData(5, "PC-B2 A1 B2", false)]  // no dog
        [InlineData(1, "DOG-A1 PC-B2", false)] // trial: no device rule
        public void CheckRegistDataAppliesDeviceRules(int nLicenseType, string strDevKey, bool bExpected)
        {
            key.bReadRegSuccess = true;
            key.nLicenseType = nLicenseType;
            key.strHaspDogID = "DOG-A1";
            key.strDevUUID = "PC-B2";
            // The devices are added for this case only. Dispose clears them, and the finally block
            // resets the dog ID and the read flag.
            key.listDevName.AddRange(new[] { "A1", "B2" });
            try
            {
                // Invoke returns a boxed bool, which Assert.Equal compares with the expected
                // value.
                Assert.Equal(bExpected, typeof(RegistHelper).GetMethod("CheckRegistData", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { strDevKey }));
            }
            finally
            {
                key.strHaspDogID = "";
                key.bReadRegSuccess = false;
            }
        }

        [Fact]
        public void DevInfoFileIsWrittenAndRead()
        {
            RegistHelper.WriteDevInfoFile("PC-01");
            Assert.True(RegistHelper.ExistDevInfofile());
            Assert.Equal("PC-01", RegistHelper.ReaDevInfoFile());
            File.Delete(Path.Combine(Environment.CurrentDirectory, "HxRegistInfo.set"));
            Assert.False(RegistHelper.ExistDevInfofile());
            // Once HxRegistInfo.set is gone, reading it gives an empty string, not an error.
            Assert.Equal("", RegistHelper.ReaDevInfoFile());
        }
    }
}
