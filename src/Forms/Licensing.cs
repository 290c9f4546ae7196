/*
 * Builds a machine identity from the computer name and one network adapter address, then derives a
 * short hashed key from it to compare with a stored key.
 */
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;

namespace Zalvanix.ZMC.Client
{
    public class Licensing
    {
        public string PCId
        {
            get
            {
                // Takes the alphabetically lowest non-empty, non-loopback physical address, or an
                // empty string when there is none. Adding or removing adapters can change which
                // address is chosen, and with it the key.
                string mac = NetworkInterface.GetAllNetworkInterfaces()
                    .Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    .Select(n => n.GetPhysicalAddress().ToString())
                    .Where(a => a.Length > 0)
                    .OrderBy(a => a)
                    .FirstOrDefault() ?? "";
                return (Environment.MachineName + "-" + mac).ToUpperInvariant();
            }
        }

        public string GeneratePCKey()
        {
            using (SHA256 sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes("ZMC-PCKEY|" + PCId));
                // Keeps the first 10 hash bytes as 20 upper-case hex digits; the next line splits
                // them into five groups of four, shaped like ABCD-1234-ABCD-1234-ABCD.
                string hex = BitConverter.ToString(hash, 0, 10).Replace("-", "");
                return string.Join("-", Enumerable.Range(0, 5).Select(i => hex.Substring(i * 4, 4)));
            }
        }

        public bool CheckPCKey(string runtimePCKey, string storedPCKey)
        {
            // Both keys lose their dashes and spaces and are upper-cased, so "abcd-1234" matches
            // "ABCD 1234". An empty runtime key never matches.
            return normalise(runtimePCKey) != "" && normalise(runtimePCKey) == normalise(storedPCKey);
        }

        private static string normalise(string key)
        {
            return (key ?? "").Replace("-", "").Replace(" ", "").Trim().ToUpperInvariant();
        }
    }
}
