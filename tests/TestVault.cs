using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LanveVan.Tests
{
    /// <summary>Points the licence vault at a temporary file, never at the user's.</summary>
    internal static class TestVault
    {
        private static readonly string Dir = Path.Combine(Path.GetTempPath(), "lanvevan-tests-" + Guid.NewGuid().ToString("N"));

        /// <summary>A fresh vault: the 24-hour trial starts now.</summary>
        public static void StartFreshTrial()
        {
            Directory.CreateDirectory(Dir);
            LicenseSecurityManager.VaultPath = Path.Combine(Dir, "vault.dat");
            if (File.Exists(LicenseSecurityManager.VaultPath)) File.Delete(LicenseSecurityManager.VaultPath);
            LicenseSecurityManager.LoadEncryptedVault();
        }

        /// <summary>A saved vault whose trial began 25 hours ago, loaded as the start loads it.</summary>
        public static void LoadExpiredTrial()
        {
            StartFreshTrial();
            LicenseSecurityManager.TrialStartUtc = DateTime.UtcNow.AddHours(-25);
            LicenseSecurityManager.SaveEncryptedVault();
            LicenseSecurityManager.LoadEncryptedVault();
        }
    }
}
