/*
 * Converts byte and uint arrays to delimited text in a chosen base, parses such text back into
 * arrays, and packs uint arrays into bytes. Most helpers return an empty string or null instead of
 * throwing when a conversion fails, so callers must check the result. ByteArrayToString writes
 * bytes last-first, while both ArrayToString overloads keep array order.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Di
{
    public static class DataConvert
    {

        /// <summary>
        /// 将byte的数组转换为按照16进制表示的字符串
        /// </summary>
        /// <param name="array">byte数组</param>
        /// <param name="split">分割符</param>
        /// <returns>16进制表示的字符串</returns>
        public static string ByteArrayToString(byte[] array,string split)
        {
            // Each byte is prepended, so the text runs from the last element to the first: {0x12,
            // 0x34} with split " " builds "34 12 " before trimming.
            string msg = "";
            // A null array throws here, and an empty one returns the empty string.
            if(array.Length == 0)
            {
                return msg;
            }

            
            for (int i = 0; i < array.Length; ++i)
            {
                msg = string.Format("{0:X2}{1}",array[i],split) + msg;
            }
            // The text always ends with split, so its last occurrence is that trailing copy, and
            // Remove cuts from there: "34 12 " becomes "34 12".
            if (!string.IsNullOrEmpty(split))
            {
                msg = msg.Remove(msg.LastIndexOf(split));
            }

            return msg;
        }



        /// <summary>
        /// 将数字类型的数组转换为特定模式的字符串
        /// </summary>
        /// <param name="array">byte数组</param>
        /// <param name="prefixString">前缀字符串</param>
        /// <param name="splitString">分割符</param>
        /// <param name="fromBase">待转换的进制</param>
        /// <returns>转换后的字符串</returns>
        public static string ArrayToString(byte[] array,string prefixString,string[] splitString, int fromBase)
        {
            string msg = "";
            if (array == null)
            {
                return msg;
            }
            
            // All separator pieces are joined into one string, so {",", " "} acts as the single
            // separator ", ".
            string splitStr = "";
            if (splitString != null)
            {
                foreach (string val in splitString)
                {
                    splitStr += val;
                }
            }
            for (int i = 0; i < array.Length; ++i)
            {
                string tempSplitStr = splitStr;
                // The last element gets no separator. For example, {0x0A, 0xFF} with prefix "0x",
                // {","} and base 16 gives "0xa,0xff", in lowercase and unpadded.
                if (i >= array.Length - 1)
                {
                    tempSplitStr = "";
                }
                // A base other than 2, 8, 10 or 16 throws ArgumentException, which is caught here,
                // so the whole result becomes empty rather than partial.
                try
                {
                    msg += prefixString + System.Convert.ToString((array[i]), fromBase) + tempSplitStr;
                }
                catch (SystemException)
                {
                    return "";
                }
            }
            return msg;
        }

        /// <summary>
        /// 将数字类型的数组转换为特定模式的字符串
        /// </summary>
        /// <param name="array">uint数组</param>
        /// <param name="prefixString">前缀字符串</param>
        /// <param name="splitString">分割符</param>
        /// <param name="fromBase">待转换的进制</param>
        /// <returns>转换后的字符串</returns>
        public static string ArrayToString(uint[] array, string prefixString, string[] splitString, int fromBase)
        {
            string msg = "";
            if (array == null)
            {
                return msg;
            }

            string splitStr = "";
            if (splitString != null)
            {
                foreach (string val in splitString)
                {
                    splitStr += val;
                }
            }
            for (int i = 0; i < array.Length; ++i)
            {
                string tempSplitStr = splitStr;
                if (i >= array.Length - 1)
                {
                    tempSplitStr = "";
                }
                try
                {
                    // The uint argument widens to long for this overload, so values above
                    // int.MaxValue still print as positive numbers.
                    msg += prefixString + System.Convert.ToString((array[i]), fromBase) + tempSplitStr;
                }
                catch (SystemException)
                {
                    return "";
                }
            }
            return msg;
        }

        /// <summary>
        /// 将字符串转换为byte数组
        /// </summary>
        /// <param name="str">待转换的字符串</param>
        /// <param name="splitString">分割符</param>
        /// <param name="fromBase">待转换的进制</param>
        /// <returns>转换后的byte数组</returns>
        public static byte[] StringToBytes(string str, string[] splitString, int fromBase)
        {
            // Empty tokens are dropped, so doubled or trailing separators are ignored. A null
            // splitString splits on whitespace, and a null str throws before any split happens.
            string[] list = str.Split(splitString, StringSplitOptions.RemoveEmptyEntries);
            if (list == null || list.Length == 0)
            {
                return null;
            }
            byte[] array = new byte[list.Length];
            for(int i=0;i< list.Length;++i)
            {
                try
                {
                    // In base 16, Convert.ToByte accepts an optional 0x prefix. Bad digits or a
                    // value over 255 throw, and the method then returns null and drops the bytes
                    // already parsed.
                    array[i] = System.Convert.ToByte(list[i], fromBase);
                }
                catch(System.SystemException)
                {
                    return null;
                }
            }
            return array;
        }


        /// <summary>
        /// 将字符串转换为uint32数组
        /// </summary>
        /// <param name="str">待转换的字符串</param>
        /// <param name="splitString">分割符</param>
        /// <param name="fromBase">待转换的进制</param>
        /// <returns>转换后的uint32数组</returns>
        public static uint[] StringToUInt32(string str, string[] splitString, int fromBase)
        {
            string[] list = str.Split(splitString, StringSplitOptions.RemoveEmptyEntries);
            if (list == null || list.Length == 0)
            {
                return null;
            }
            uint[] array = new uint[list.Length];
            for (int i = 0; i < list.Length; ++i)
            {
                try
                {
                    // Works like StringToBytes, but each token may go up to uint.MaxValue. Bad
                    // text or overflow yields null.
                    array[i] = System.Convert.ToUInt32(list[i], fromBase);
                }
                catch (System.SystemException)
                {
                    return null;
                }
            }
            return array;
        }


        /// <summary>
        /// 将uint32数组转换为byte数组
        /// </summary>
        /// <param name="array">待转换的uint32数组</param>
        /// <returns>转换后的数组</returns>
        public static Byte[] ToByteArray(UInt32[] array)
        {
            if (array == null || array.Length == 0)
            {
                return null;
            }
            // Each uint takes four bytes, so three values give a 12-byte result.
            byte[] result = new byte[array.Length * 4];

            for (int i = 0; i < array.Length; i++)
            {
                // BitConverter uses machine byte order; on little-endian hardware 0x11223344
                // becomes the bytes 44 33 22 11.
                byte[] bytes = BitConverter.GetBytes(array[i]);
                Array.Copy(bytes, 0, result, i * 4, bytes.Length);
            }
            return result;
        }
    }
}
