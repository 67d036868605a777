using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace LanveVan
{
    /// <summary>
    /// Offline licence logic, 100% local: the 24-hour full trial, signed licence keys bound to one
    /// PC (1 key = 1 PC), the referral upgrade to Ultra, and the encrypted vault that keeps all of
    /// it (plus the language choice) between starts.
    /// </summary>
    public static class LicenseSecurityManager
    {
        public static event Action OnEntitlementChanged;

        private const long TrialSeconds = 24 * 60 * 60;
        private const string TierStandard = "Standard";
        private const string TierUltra = "Ultra";
        private const string VaultMagic = "LVV1";

        // Only the public half of the signing key ships; keys are signed elsewhere.
        private const string PublicKeyXml =
            "<RSAKeyValue><Modulus>w8XHkaYyqpiY9MoxNnFQ5PIdhzOErjN2fWsNiwb0l55pXpctP40UQyTj3eE0+kei69Yv77GgjN9br8swiCgwKk+RgQkbbssw9QArFiXvabMjjItCNAbDgRINSOXcJixOlNnDMD4BR3UjjAGX0kxEyCKyHPAxPIXDYT5+sA0sKF0=</Modulus>" +
            "<Exponent>AQAB</Exponent></RSAKeyValue>";

        // CRZ-{DESK|ALL}-{STD|ULT}-{expiry yyyyMMdd}-{device code}-{signature, uppercase hex}
        private static readonly Regex KeyPattern = new Regex("^CRZ-(DESK|ALL)-(STD|ULT)-([0-9]{8})-([0-9A-F]{10})-((?:[0-9A-F]{2})+)$");

        internal static string VaultPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "LanveVan", "vault.dat");
        // DateTime.MinValue until a vault grants a trial, so the trial counts as used up.
        internal static DateTime TrialStartUtc = DateTime.MinValue;

        private static string activeKey;
        private static string activeTier;
        private static DateTime activeExpiryUtc;
        private static string referralReferrer;
        private static string referralFriend;
        private static string hardwareFingerprint;

        public static string ActiveLicenseKey { get { return activeKey; } }
        public static string ActiveLicenseTier { get { return activeTier; } }

        public static EntitlementMode GetCurrentMode()
        {
            if (activeKey != null && DateTime.UtcNow.Date <= activeExpiryUtc)
            {
                return activeTier == TierUltra ? EntitlementMode.Ultra : EntitlementMode.Standard;
            }
            return GetTrialRemainingSecondsUtc() > 0 ? EntitlementMode.Trial : EntitlementMode.Expired;
        }

        public static long GetTrialRemainingSecondsUtc()
        {
            TimeSpan elapsed = DateTime.UtcNow - TrialStartUtc;
            // A first start more than a few minutes ahead of the clock means the clock was set
            // back, which ends the trial rather than extending it.
            if (elapsed < TimeSpan.FromMinutes(-5)) return 0;
            return Math.Max(0, Math.Min(TrialSeconds, TrialSeconds - (long)elapsed.TotalSeconds));
        }

        // The trial is full-featured, so it unlocks everything Ultra does.
        public static bool IsUltraActive()
        {
            EntitlementMode mode = GetCurrentMode();
            return mode == EntitlementMode.Ultra || mode == EntitlementMode.Trial;
        }

        public static bool IsExpiredLocked() { return GetCurrentMode() == EntitlementMode.Expired; }
        public static float GetCoupledMaxZoom() { return IsUltraActive() ? 10f : 3f; }
        public static int GetCoupledInkBoldFactor() { return IsUltraActive() ? 1 : 0; }

        /// <summary>
        /// 32 uppercase hex characters hashed from the MachineGuid, or from the machine name where
        /// the registry has none. The first 10 are the device code inside a key.
        /// </summary>
        public static string GetHardwareFingerprint()
        {
            if (hardwareFingerprint != null) return hardwareFingerprint;
            string source = null;
            try
            {
                // The 64-bit view, so a 32-bit process isn't redirected to WOW6432Node, which has
                // no MachineGuid.
                using (RegistryKey hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
                using (RegistryKey crypto = hklm.OpenSubKey(@"SOFTWARE\Microsoft\Cryptography"))
                {
                    if (crypto != null) source = crypto.GetValue("MachineGuid") as string;
                }
            }
            catch { }
            if (string.IsNullOrEmpty(source)) source = Environment.MachineName;
            using (SHA256 sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes("LanveVan|" + source));
                hardwareFingerprint = BitConverter.ToString(hash, 0, 16).Replace("-", "");
            }
            return hardwareFingerprint;
        }

        public static bool ActivateLicense(string key, out string msg, out string normalizedKey)
        {
            LicenseVerifyResult r = VerifyLicense(key, true);
            normalizedKey = r.NormalizedKey;
            if (!r.Valid) { msg = r.ErrorMessage; return false; }

            activeKey = r.NormalizedKey;
            activeTier = r.Tier;
            activeExpiryUtc = ParseExpiry(r.ExpCode);
            // Re-entering a Standard key that a referral already upgraded keeps it Ultra.
            if (activeTier == TierStandard && activeKey == referralReferrer) activeTier = TierUltra;
            SaveEncryptedVault();
            OnEntitlementChanged?.Invoke();
            msg = I18n.T(activeTier == TierUltra ? "lic_ok_ultra" : "lic_ok_standard");
            return true;
        }

        /// <summary>
        /// Upgrades this PC's Standard key to Ultra when a friend's signed key is given with it.
        /// The friend's key only needs shape and signature, since it is bound to the friend's PC.
        /// </summary>
        public static bool RedeemReferralUpgrade(string referrerKey, string friendKey, out string msg, out string normalizedKey)
        {
            string referrer = (referrerKey ?? "").Trim().ToUpperInvariant();
            string friend = (friendKey ?? "").Trim().ToUpperInvariant();
            normalizedKey = referrer;
            if (referrer.Length == 0 || friend.Length == 0) { msg = I18n.T("ref_err_need_both"); return false; }
            if (referrer == friend) { msg = I18n.T("ref_err_same_key"); return false; }
            LicenseVerifyResult r = VerifyLicense(referrer, true);
            if (!r.Valid || r.Tier != TierStandard) { msg = I18n.T("ref_err_std_invalid"); return false; }
            if (!VerifyLicense(friend, false).Valid) { msg = I18n.T("ref_err_friend_invalid"); return false; }

            string oldKey = activeKey, oldTier = activeTier, oldReferrer = referralReferrer, oldFriend = referralFriend;
            DateTime oldExpiry = activeExpiryUtc;
            activeKey = referrer;
            activeTier = TierUltra;
            activeExpiryUtc = ParseExpiry(r.ExpCode);
            referralReferrer = referrer;
            referralFriend = friend;
            // An upgrade that can't be saved would be lost at the next start, so it is undone.
            if (!TrySaveVault())
            {
                activeKey = oldKey; activeTier = oldTier; activeExpiryUtc = oldExpiry;
                referralReferrer = oldReferrer; referralFriend = oldFriend;
                msg = I18n.T("ref_err_failed_prefix") + I18n.T("ref_err_failed");
                return false;
            }
            OnEntitlementChanged?.Invoke();
            msg = string.Format(I18n.T("ref_ok_ultra_fmt"), referrer);
            return true;
        }

        /// <summary>
        /// Checks shape, then signature, then (with fullCheck) expiry and the device code, and
        /// stops at the first failure with its message.
        /// </summary>
        internal static LicenseVerifyResult VerifyLicense(string key, bool fullCheck)
        {
            var r = new LicenseVerifyResult { NormalizedKey = (key ?? "").Trim().ToUpperInvariant() };
            if (r.NormalizedKey.Length == 0) return Fail(r, "lic_err_empty");
            Match m = KeyPattern.Match(r.NormalizedKey);
            DateTime expiry;
            // Standard keys exist for the desktop edition only.
            if (!m.Success || (m.Groups[1].Value == "ALL" && m.Groups[2].Value == "STD") ||
                !DateTime.TryParseExact(m.Groups[3].Value, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out expiry))
            {
                return Fail(r, "lic_err_format");
            }
            r.PrefixCode = m.Groups[1].Value;
            r.Tier = m.Groups[2].Value == "ULT" ? TierUltra : TierStandard;
            r.ExpCode = m.Groups[3].Value;
            // The signature covers everything before its own dash.
            if (!SignatureValid(r.NormalizedKey.Substring(0, m.Groups[5].Index - 1), m.Groups[5].Value)) return Fail(r, "lic_err_signature");
            if (fullCheck)
            {
                if (DateTime.UtcNow.Date > expiry)
                {
                    r.ErrorCode = "lic_err_expired_fmt";
                    r.ErrorMessage = string.Format(I18n.T(r.ErrorCode), expiry.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
                    return r;
                }
                if (m.Groups[4].Value != GetHardwareFingerprint().Substring(0, 10)) return Fail(r, "lic_err_device_mismatch");
            }
            r.Valid = true;
            return r;
        }

        private static LicenseVerifyResult Fail(LicenseVerifyResult r, string code)
        {
            r.ErrorCode = code;
            r.ErrorMessage = I18n.T(code);
            return r;
        }

        private static DateTime ParseExpiry(string code)
        {
            return DateTime.ParseExact(code, "yyyyMMdd", CultureInfo.InvariantCulture);
        }

        private static bool SignatureValid(string body, string hex)
        {
            try
            {
                byte[] sig = new byte[hex.Length / 2];
                for (int i = 0; i < sig.Length; i++) sig[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
                using (var rsa = new RSACryptoServiceProvider())
                {
                    rsa.FromXmlString(PublicKeyXml);
                    return rsa.VerifyData(Encoding.UTF8.GetBytes(body), "SHA256", sig);
                }
            }
            catch { return false; }
        }

        /// <summary>
        /// Resets the in-memory state and reloads it from the vault. Stored keys and referral pairs
        /// are verified again, so the vault never grants more than a signed key does. A missing
        /// vault is a first start: the trial begins now. An unreadable one leaves the trial used up.
        /// </summary>
        public static void LoadEncryptedVault()
        {
            activeKey = null; activeTier = null; activeExpiryUtc = DateTime.MinValue;
            referralReferrer = null; referralFriend = null;
            TrialStartUtc = DateTime.MinValue;

            if (!File.Exists(VaultPath))
            {
                TrialStartUtc = DateTime.UtcNow;
                SaveEncryptedVault();
                return;
            }

            Dictionary<string, string> v = ReadVault();
            if (v == null) return;
            string s;
            long ticks;
            if (v.TryGetValue("trial", out s) && long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out ticks) &&
                ticks >= DateTime.MinValue.Ticks && ticks <= DateTime.MaxValue.Ticks)
            {
                TrialStartUtc = new DateTime(ticks, DateTimeKind.Utc);
            }

            LicenseVerifyResult r;
            if (v.TryGetValue("key", out s) && (r = VerifyLicense(s, true)).Valid)
            {
                activeKey = r.NormalizedKey;
                activeTier = r.Tier;
                activeExpiryUtc = ParseExpiry(r.ExpCode);
                string referrer, friend;
                if (activeTier == TierStandard && v.TryGetValue("refReferrer", out referrer) && referrer == activeKey &&
                    v.TryGetValue("refFriend", out friend) && friend != referrer && VerifyLicense(friend, false).Valid)
                {
                    referralReferrer = referrer;
                    referralFriend = friend;
                    activeTier = TierUltra;
                }
            }

            // SetLanguage ignores empty and unknown codes and accepts "auto".
            if (v.TryGetValue("lang", out s)) I18n.SetLanguage(s);
        }

        public static void SaveEncryptedVault() { TrySaveVault(); }

        private static bool TrySaveVault()
        {
            try
            {
                var sb = new StringBuilder(VaultMagic).Append('\n');
                sb.Append("trial=").Append(TrialStartUtc.Ticks.ToString(CultureInfo.InvariantCulture)).Append('\n');
                if (activeKey != null) sb.Append("key=").Append(activeKey).Append('\n');
                if (referralReferrer != null) sb.Append("refReferrer=").Append(referralReferrer).Append('\n').Append("refFriend=").Append(referralFriend).Append('\n');
                sb.Append("lang=").Append(I18n.CurrentSelectionCode).Append('\n');

                byte[] packed;
                using (var ms = new MemoryStream())
                {
                    using (var gz = new GZipStream(ms, CompressionMode.Compress, true))
                    {
                        byte[] text = Encoding.UTF8.GetBytes(sb.ToString());
                        gz.Write(text, 0, text.Length);
                    }
                    packed = ms.ToArray();
                }

                using (Aes aes = Aes.Create())
                {
                    aes.Key = VaultKey();
                    aes.GenerateIV();
                    byte[] cipher;
                    using (ICryptoTransform enc = aes.CreateEncryptor()) cipher = enc.TransformFinalBlock(packed, 0, packed.Length);
                    // The file is the 16-byte IV followed by the ciphertext.
                    byte[] file = new byte[aes.IV.Length + cipher.Length];
                    Buffer.BlockCopy(aes.IV, 0, file, 0, aes.IV.Length);
                    Buffer.BlockCopy(cipher, 0, file, aes.IV.Length, cipher.Length);
                    Directory.CreateDirectory(Path.GetDirectoryName(VaultPath));
                    File.WriteAllBytes(VaultPath, file);
                }
                return true;
            }
            catch { return false; }
        }

        // Returns null for a vault that can't be read, decrypted, unpacked or recognised.
        private static Dictionary<string, string> ReadVault()
        {
            try
            {
                byte[] file = File.ReadAllBytes(VaultPath);
                byte[] packed;
                using (Aes aes = Aes.Create())
                {
                    aes.Key = VaultKey();
                    byte[] iv = new byte[16];
                    Buffer.BlockCopy(file, 0, iv, 0, iv.Length);
                    aes.IV = iv;
                    using (ICryptoTransform dec = aes.CreateDecryptor()) packed = dec.TransformFinalBlock(file, iv.Length, file.Length - iv.Length);
                }
                string text;
                using (var gz = new GZipStream(new MemoryStream(packed), CompressionMode.Decompress))
                using (var reader = new StreamReader(gz, Encoding.UTF8)) text = reader.ReadToEnd();

                string[] lines = text.Split('\n');
                if (lines[0] != VaultMagic) return null;
                var v = new Dictionary<string, string>();
                for (int i = 1; i < lines.Length; i++)
                {
                    int eq = lines[i].IndexOf('=');
                    if (eq > 0) v[lines[i].Substring(0, eq)] = lines[i].Substring(eq + 1);
                }
                return v;
            }
            catch { return null; }
        }

        // The vault key comes from this PC's fingerprint, so a vault copied to another PC can't be read.
        private static byte[] VaultKey()
        {
            using (SHA256 sha = SHA256.Create())
            {
                return sha.ComputeHash(Encoding.UTF8.GetBytes("LanveVan.Vault|" + GetHardwareFingerprint()));
            }
        }
    }
}
