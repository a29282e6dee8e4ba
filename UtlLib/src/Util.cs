/*
 * SHA-256 helpers turn strings into lowercase hex digests or into a string with a base64 digest
 * appended to it. GetPassFromMacAdressAndDate builds one input from a key code, a MAC address and
 * a timestamp, then hashes it to hex. The two-argument CreateStringHash appends a digest, and
 * IsStringCorrupted splits and checks that digest, so both calls must use the same encoding.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace UtlLib
{
    public class Util
    {
        /// <summary>
        /// A 32-byte SHA-256 digest in base64 fills 11 three-byte groups (the last one padded), so
        /// it takes 11 * 4 = 44 characters.
        /// </summary>
        private const int HASH_LENGTH = 44;

        private static List<string> m_aStopTermList = new List<string>();

        private static string KeyCode = "YOUR_KEY_CODE";

        /// <summary>
        /// Separators are removed, so "00:1A:2B:3C:4D:5E" becomes "001A2B3C4D5E". The string is
        /// split on '-' only when it has no ':', and text with neither separator is used whole.
        /// </summary>
        public static string GetPassFromMacAdressAndDate(string strAdress, DateTime chT, string keyC)
        {
            string[] aHex = strAdress.Split(':');
            if (aHex.Length == 1)
            {
                aHex = aHex[0].Split('-');
            }
            string strMacAdr = string.Empty;
            for (int iIndex = 0; iIndex < aHex.Length; iIndex++)
            {
                strMacAdr += aHex[iIndex];
            }

            string strPasswordKeyCode = KeyCode;
            // An empty keyC falls back to the class-level KeyCode.
            if (keyC != string.Empty)
            {
                strPasswordKeyCode = keyC;
            }

            // The timestamp is cut to the minute in 24-hour form, so 2:05:59 PM gives "...1405"
            // and calls within the same minute match. MAC letter case is kept, so "aa" and "AA"
            // give different hashes.
            string keyO = strPasswordKeyCode + strMacAdr + chT.ToString("yyyyMMddHHmm");
            string strHash = CreateStringHash(keyO);
            
            return strHash;
        }

        /// <summary>
        /// Returns the 64-character lowercase hex form of the UTF-8 SHA-256 digest.
        /// </summary>
        public static string CreateStringHash(string strUnHashedString)
        {
            byte[] data = System.Text.Encoding.UTF8.GetBytes(strUnHashedString);
            SHA256Managed sha256hasher = new SHA256Managed();
            byte[] aHash = sha256hasher.ComputeHash(data);
            StringBuilder sb = new StringBuilder();
            for (int iIndex = 0; iIndex < aHash.Length; iIndex++)
            {
                sb.AppendFormat("{0:x2}", aHash[iIndex] & 0xff);
            }

            string strHash = sb.ToString();
            return strHash;
        }

        /// <summary>
        /// Returns the input followed by its 44-character base64 digest, not the digest alone.
        /// </summary>
        public static string CreateStringHash(string strUnHashedString, System.Text.Encoding encoding)
        {
            byte[] data = encoding.GetBytes(strUnHashedString);
            SHA256Managed sha256hasher = new SHA256Managed();
            byte[] aHash = sha256hasher.ComputeHash(data);
            string strHashString = Convert.ToBase64String(aHash);
            string strHashed = strUnHashedString + strHashString;
            sha256hasher.Clear();

            return strHashed;
        }

        /// <summary>
        /// Returns true when the string is corrupted. strOriginal is non-null only when the check
        /// passes, and an input of 44 characters or fewer always counts as corrupted.
        /// </summary>
        public static bool IsStringCorrupted(string strWithHash, System.Text.Encoding encoding, out string strOriginal)
        {
            if (strWithHash.Length <= HASH_LENGTH)
            {
                strOriginal = null;
                return true;
            }

            string strHashed = strWithHash.Substring(strWithHash.Length - HASH_LENGTH);
            string strData = strWithHash.Substring(0, strWithHash.Length - HASH_LENGTH);
            byte[] aHashed;
            try
            {
                aHashed = Convert.FromBase64String(strHashed);
            }
            catch (FormatException)
            {
                // An undecodable suffix becomes an empty array, so the loop below reports a
                // mismatch at index 0 instead of throwing.
                aHashed = new byte[0];
            }

            byte[] data = encoding.GetBytes(strData);
            SHA256Managed sha256hasher = new SHA256Managed();
            byte[] aComputed = sha256hasher.ComputeHash(data);

            bool bInValid = false;
            for (int iIndex = 0; iIndex < aComputed.Length; iIndex++)
            {
                if (iIndex >= aHashed.Length || aComputed[iIndex] != aHashed[iIndex])
                {
                    bInValid = true;
                    break;
                }
            }

            if (!bInValid)
            {
                strOriginal = strData;
            }
            else
            {
                strOriginal = null;
            }
            sha256hasher.Clear();

            return bInValid;
        }

        /// <summary>
        /// Gives the same hex output as the one-argument CreateStringHash.
        /// </summary>
        public static string sha256encrypt(string phrase){
            UTF8Encoding encoder = new UTF8Encoding();
            SHA256Managed sha256hasher = new SHA256Managed();
            byte[] hashedDataBytes = sha256hasher.ComputeHash(encoder.GetBytes(phrase));
            return byteArrayToString(hashedDataBytes);
        }

        public static String byteArrayToString(byte[] inputArray) {
            StringBuilder output = new StringBuilder("");
            for (int i = 0; i < inputArray.Length; i++) {
                output.Append(inputArray[i].ToString("x2"));
            }
            return output.ToString();
        }
    }
}
