/*
 * Exercises the licence vault and key checks of LicenseSecurityManager. A fresh trial must survive
 * reloading the vault and grant the Ultra limits, and a trial begun 25 hours ago must be expired
 * with lower limits. A vault overwritten with unreadable bytes must give Expired rather than a new
 * trial. Malformed or unsigned activation and referral keys must be refused with the matching
 * localized message while the mode stays Trial. Every test resets through
 * TestVault.StartFreshTrial, either first or in finally, because the vault file is shared between
 * tests.
 */
using System.IO;
using Xunit;

namespace LanveVan.Tests
{
    public class LicenseSecurityManagerTests
    {
        // Well-shaped keys whose signatures are not genuine.
        private const string BadSigStd = "CRZ-DESK-STD-20991231-0123456789-ABCD";
        private const string BadSigUlt = "CRZ-DESK-ULT-20991231-0123456789-ABCD";

        [Fact]
        public void FirstStart_RunsFullTrialThatSurvivesRestart()
        {
            TestVault.StartFreshTrial();
            var start = LicenseSecurityManager.TrialStartUtc;
            // Reloading from disk must give back the same start time, so a restart does not begin
            // the trial again.
            LicenseSecurityManager.LoadEncryptedVault();

            Assert.Equal(start, LicenseSecurityManager.TrialStartUtc);
            Assert.Equal(EntitlementMode.Trial, LicenseSecurityManager.GetCurrentMode());
            // A full trial is 86400 seconds; the lower bound of 86390 allows up to 10 seconds to
            // pass between the start and this check.
            Assert.InRange(LicenseSecurityManager.GetTrialRemainingSecondsUtc(), 86390, 86400);
            Assert.True(LicenseSecurityManager.IsUltraActive());
            // The trial allows zoom up to 10 with ink-bold factor 1; the expired state below
            // allows 3 and 0.
            Assert.Equal(10f, LicenseSecurityManager.GetCoupledMaxZoom());
            Assert.Equal(1, LicenseSecurityManager.GetCoupledInkBoldFactor());
        }

        [Fact]
        public void TrialBegun25HoursAgo_IsExpiredAndLocked()
        {
            try
            {
                TestVault.LoadExpiredTrial();
                Assert.Equal(EntitlementMode.Expired, LicenseSecurityManager.GetCurrentMode());
                Assert.True(LicenseSecurityManager.IsExpiredLocked());
                Assert.Equal(0, LicenseSecurityManager.GetTrialRemainingSecondsUtc());
                Assert.Equal(3f, LicenseSecurityManager.GetCoupledMaxZoom());
                Assert.Equal(0, LicenseSecurityManager.GetCoupledInkBoldFactor());
            }
            finally { TestVault.StartFreshTrial(); }
        }

        [Fact]
        public void CorruptVault_GivesNoFreshTrial()
        {
            try
            {
                TestVault.StartFreshTrial();
                // 17 arbitrary bytes replace the vault, so the file exists but cannot be read
                // back.
                File.WriteAllBytes(LicenseSecurityManager.VaultPath, new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17 });
                LicenseSecurityManager.LoadEncryptedVault();
                // A damaged vault counts as expired, so deleting or breaking the file cannot start
                // a new trial.
                Assert.Equal(EntitlementMode.Expired, LicenseSecurityManager.GetCurrentMode());
            }
            finally { TestVault.StartFreshTrial(); }
        }

        [Theory]
        [InlineData("  ", "lic_err_empty")]
        [InlineData("CRZ-DESK-STD-1234", "lic_err_format")]
        [InlineData("CRZ-ALL-STD-20991231-0123456789-ABCD", "lic_err_format")]
        [InlineData("CRZ-DESK-ULT-20991340-0123456789-ABCD", "lic_err_format")]
        [InlineData("crz-desk-ult-20991231-0123456789-abcd", "lic_err_signature")]
        public void ActivateLicense_RefusesWithMessage(string key, string expectedMsgKey)
        {
            TestVault.StartFreshTrial();
            string msg, normalizedKey;
            Assert.False(LicenseSecurityManager.ActivateLicense(key, out msg, out normalizedKey));
            Assert.Equal(I18n.T(expectedMsgKey), msg);
            // A refused key leaves no active key behind.
            Assert.Null(LicenseSecurityManager.ActiveLicenseKey);
            Assert.Equal(EntitlementMode.Trial, LicenseSecurityManager.GetCurrentMode());
        }

        [Theory]
        [InlineData("", BadSigUlt, "ref_err_need_both")]
        [InlineData(BadSigStd, " crz-desk-std-20991231-0123456789-abcd ", "ref_err_same_key")]
        [InlineData(BadSigStd, BadSigUlt, "ref_err_std_invalid")]
        public void RedeemReferralUpgrade_RefusesWithMessage(string referrer, string friend, string expectedMsgKey)
        {
            TestVault.StartFreshTrial();
            string msg, normalizedKey;
            Assert.False(LicenseSecurityManager.RedeemReferralUpgrade(referrer, friend, out msg, out normalizedKey));
            Assert.Equal(I18n.T(expectedMsgKey), msg);
            Assert.Equal(EntitlementMode.Trial, LicenseSecurityManager.GetCurrentMode());
        }
    }
}
