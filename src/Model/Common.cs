using System;
using System.Text;

namespace ForexCopyTrading.Model
{
    public static class Common
    {
        /// <summary>
        /// Decodes a password as ClientData.xml stores it: the UTF-8 text in Base64.
        /// </summary>
        public static string Decryptdata(string value)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(value));
        }
    }
}
