/*
 * Provides helpers reached through a lazily created shared instance: bit-string, BitArray and byte
 * conversion, hex parsing and printing, and unzipping through a native export bound at run time.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Security.Principal;
using System.Globalization;
using System.Text;
using System.Management;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Controls;
using Microsoft.Win32;

namespace Claymore
{
    public class Tools
    {
        private static Tools m_instance = null;
        private delegate bool AsUnZipDelegate(string strZipPath, string strTargetDir);
        
        #region DLL

         [DllImport("kernel32.dll")]
         public static extern IntPtr LoadLibrary(string dllToLoad);
 
         [DllImport("kernel32.dll")]
         public static extern IntPtr GetProcAddress(IntPtr hModule, string procedureName);

        #endregion

        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call.
        /// </summary>
        public static Tools getInstance()
         {
             if (m_instance == null)
             {
                 m_instance = new Tools();
             }

             return m_instance;
         }

        public byte[] GetBytes(string bitString)
        {
            // Reads length/8 whole groups of eight digits, so leftover trailing digits are
            // dropped; any character other than 0 or 1 makes Convert.ToByte throw FormatException.
            byte[] bytes = Enumerable.Range(0, bitString.Length / 8).
                Select(pos => Convert.ToByte(
                    bitString.Substring(pos * 8, 8),
                    2)).ToArray();

            // Reverses the bytes so the first eight digits become the last byte:
            // "0000000111111111" parses to {0x01, 0xFF} and is returned as {0xFF, 0x01}.
            List<byte> buff = new List<byte>();
            for (int i = bytes.Length-1; i >= 0; i--)
            {
                buff.Add(bytes[i]);
            }

            return buff.ToArray();
        }

        public string ToBitString(System.Collections.BitArray bits)
        {
            var sb = new StringBuilder();
            // Walks from the highest index down, so bit 0 becomes the last character: bits {true,
            // false, false} give "001".
            for (int i = bits.Count - 1; i >= 0; i--)
            {
                char c = bits[i] ? '1' : '0';
                sb.Append(c);
            }
            return sb.ToString();
        }

        public int HexStringToInt(string value)
        {
            if (value.ToUpper().StartsWith("0X"))
            {
                value = value.Substring(2);
            }
            // HexNumber parsing reads up to eight digits as two's complement, so "0x1A" gives 26
            // and "FFFFFFFF" gives -1.
            return int.Parse(value, System.Globalization.NumberStyles.HexNumber);
        }

        public string BytesToString(byte[] bytes)
        {
            string strReport = string.Empty;
            if (bytes != null)
            {
                StringBuilder strBuilder = new StringBuilder();
                for (int i = 0; i < bytes.Length; i++)
                {
                    // Decimal values are joined with no separator, so {1, 23} and {12, 3} both
                    // give "123"; a null array gives an empty string.
                    strBuilder.Append(bytes[i].ToString());
                }
                strReport = strBuilder.ToString();
            }

            return strReport;
        }

        public bool unzip(string strZipPath, string strTargetDir)
        {
            bool bResult = false;
            IntPtr handle = LoadLibrary("AsZip.dll");
            IntPtr p = GetProcAddress(handle, "AsUnZip");
            AsUnZipDelegate AsUnZip = (AsUnZipDelegate)Marshal.GetDelegateForFunctionPointer(p, typeof(AsUnZipDelegate));

            bResult = AsUnZip(strZipPath, strTargetDir);

            return bResult;
        }

        /// <summary>
        /// Convert int to hex string
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string IntToHexString(int value)
        {
            // Uppercase and unpadded: 255 gives "0xFF".
            return ("0x" + string.Format("{0:X}", value));
        }
    }
}
