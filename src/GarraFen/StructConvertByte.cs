/*
 * Converts between structs and byte arrays by copying through a temporary unmanaged buffer from
 * Marshal.AllocHGlobal, so the bytes follow each struct's marshaling layout attributes rather than
 * its managed layout. BytesToStruct accepts input of any length, padding short input with zeros
 * and truncating long input to the struct's size. IntArrToByteArr copies ints out as 4 bytes each
 * in the machine's native byte order.
 */
using System;
using System.Runtime.InteropServices;

namespace GarraFen
{
    public class StructConvertByte
    {
        /// <summary>
        /// With Pack = 1 and the default ANSI string marshaling, this struct marshals to 4 + 256 +
        /// 6 × 4 = 284 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct TestStruct
        {
            public int c;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string str;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
            public int[] test;
        };
        public static byte[] StructToBytes(object structObj)
        {
            // The size is the marshaled size from the layout attributes, which is also the length
            // of the returned array.
            int size = Marshal.SizeOf(structObj);

            byte[] bytes = new byte[size];

            IntPtr structPtr = Marshal.AllocHGlobal(size);
            try
            {
                // The fresh buffer holds no earlier structure, so nothing needs to be freed before
                // writing.
                Marshal.StructureToPtr(structObj, structPtr, false);
                Marshal.Copy(structPtr, bytes, 0, size);
            }
            finally
            {
                Marshal.FreeHGlobal(structPtr);
            }
            return bytes;
        }
        public static object BytesToStruct(byte[] bytes, Type type)
        {
            int size = Marshal.SizeOf(type);

            if (bytes == null)//判断是否为空,如果为空则返回一个已经分配过内存的空的结构体,不会返回null
            {
                bytes = new byte[size];
            }

            // For a struct of size 8, a 5-byte input leaves the last 3 bytes zero, while a 12-byte
            // input uses only its first 8 bytes.
            byte[] newbytes = new byte[size];
            //要解析的byte长度小于传入的结构体字节时,不足部分后面0补齐
            if (bytes.Length > size)
            {
                Array.Copy(bytes, 0, newbytes, 0, size);
            }
            else
            {
                Array.Copy(bytes, 0, newbytes, 0, bytes.Length);
            }

            IntPtr structPtr = Marshal.AllocHGlobal(size);

            try
            {
                // 从 Byte 数组中将 Byte 复制到非托管内存
                Marshal.Copy(newbytes, 0, structPtr, size);
                // 让用户定义的结构体列集进行转换
                return Marshal.PtrToStructure(structPtr, type);
            }
            finally
            {
                //释放内存
                Marshal.FreeHGlobal(structPtr);
            }
        }
        /// <summary>
        /// Each int takes 4 bytes in native order; on a little-endian machine {1} becomes 01 00 00
        /// 00. A null array throws at intArr.Length.
        /// </summary>
        public static byte[] IntArrToByteArr(int[] intArr)
        {
            int size = 4 * intArr.Length;

            byte[] bytes = new byte[size];

            IntPtr intPtr = Marshal.AllocHGlobal(size);

            Marshal.Copy(intArr, 0, intPtr, intArr.Length);

            Marshal.Copy(intPtr, bytes, 0, bytes.Length);

            Marshal.FreeHGlobal(intPtr);

            return bytes;
        }
    }
}
