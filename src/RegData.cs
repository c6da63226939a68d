using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ForexCopyTrading
{
    /// <summary>
    /// The registration kept in reg.dat: the email, the code, and the code encrypted under the key of
    /// the machine it was registered on.
    /// </summary>
    public class RegData
    {
        public string RegEmail = "";
        public string RegCode = "";
        public string RegEncryptVal = "";

        /// <summary>
        /// Reads the three lines of reg.dat; with no file the registration is empty.
        /// </summary>
        public static RegData Load(string path)
        {
            if (!File.Exists(path))
                return new RegData();
            string[] lines = File.ReadAllLines(path);
            return new RegData { RegEmail = lines[0], RegCode = lines[1], RegEncryptVal = lines[2] };
        }

        public void Save(string path)
        {
            File.WriteAllLines(path, new[] { RegEmail, RegCode, RegEncryptVal });
        }

        static ICryptoTransform Cipher(string key, bool encrypt)
        {
            byte[] hash = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(key));
            Aes aes = Aes.Create();
            return encrypt ? aes.CreateEncryptor(hash, new byte[16]) : aes.CreateDecryptor(hash, new byte[16]);
        }

        public static string Encrypt(string value, string key)
        {
            byte[] data = Encoding.UTF8.GetBytes(value);
            return Convert.ToBase64String(Cipher(key, true).TransformFinalBlock(data, 0, data.Length));
        }

        /// <summary>
        /// AES under the SHA-256 of the key. A wrong key or a malformed value gives an empty string,
        /// which matches no code.
        /// </summary>
        public static string Decrypt(string value, string key)
        {
            try
            {
                byte[] data = Convert.FromBase64String(value);
                return Encoding.UTF8.GetString(Cipher(key, false).TransformFinalBlock(data, 0, data.Length));
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Asks the licence server: 1 is the full version, 2 expired, anything else refused.
        /// </summary>
        public static int IsValidRegData(string email, string code)
        {
            return LicenceServer.Validate(email, code);
        }
    }
}
