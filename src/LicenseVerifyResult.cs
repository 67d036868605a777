/*
 * Holds the outcome of checking a license key in plain public fields, with no logic of its own.
 */
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Microsoft.Win32;
using System.IO.Compression;
using System.Security.Cryptography;

namespace LanveVan
{
    public class LicenseVerifyResult
    {
        /// <summary>
        /// Until assigned, Valid is false and every string field is null.
        /// </summary>
        public bool Valid;
        public string NormalizedKey;
        public string PrefixCode;
        public string Tier;
        public string ExpCode;
        public string ErrorCode;
        public string ErrorMessage;
    }
}
