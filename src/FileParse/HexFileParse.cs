/*
 * Loads a memory image from an Intel HEX or raw binary file into one contiguous byte array held in
 * public fields. ReadFile picks the loader by file extension. loadHex walks the HEX records,
 * tracks the extended address set by type 02 and 04 records, and checks each data record's
 * checksum and length. It collects the bytes in a dictionary keyed by absolute address.
 * DictionaryToArray then flattens that dictionary into szBin, starting at the first data record's
 * address and leaving gaps as zero bytes. Callers read szBaseAddr, szTotalLength and szBin after
 * ReadFile returns true; after false they hold zero and null.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace FileParse {
	public class HexFileParse {
		/// <summary>
		/// Absolute address of the first data record in a HEX file, which lands at index 0 of
		/// szBin; binary files leave it 0.
		/// </summary>
		public uint szBaseAddr=0;
        /// <summary>
        /// Byte count of szBin after a successful load, address gaps included.
        /// </summary>
        public uint szTotalLength = 0;
        public byte[] szBin = null;
        public byte[] szLen = null;
        public short[] szAddr = null;

	    //将 baseaddr 开始连续的数组转化为单个字符数组
        public static uint DictionaryToArray(uint baseaddr, Dictionary<uint, byte[]> dataDic, ref byte[] arraydata) {
			uint totalLength = 0;
			arraydata = null;

            // Null or empty input yields length 0 and leaves arraydata null.
            if(dataDic == null || dataDic.Count==0) {
                return 0;
            }
            // The record at the highest key ends the image, so its start plus its own length fixes
            // the size. For example, base 0x0800 with records at 0x0800 (16 bytes) and 0x0810 (8
            // bytes) gives 0x0810 - 0x0800 + 8 = 24 bytes.
            uint maxKey = dataDic.Aggregate((l, r) => l.Key > r.Key ? l : r).Key;
            totalLength=(maxKey - baseaddr + (uint)(dataDic[maxKey].Length));
            // A new array is zero-filled, so gaps between records read back as 0x00; every key is
            // expected to be at or above baseaddr.
            arraydata = new byte[totalLength];
            foreach (var kv in dataDic) {
              Array.Copy(kv.Value, 0, arraydata, kv.Key - baseaddr, kv.Value.Length);
            }

            return totalLength;
		}
		
        public static int hexChecksum(string line)
        {
            int checksum = 0;
            string substr;
            // Sums each two-character hex byte after the colon, stopping before the final checksum
            // pair.
            for (int i = 1; i < line.Length - 2; i += 2)
            {
                substr = line.Substring(i, 2);
                checksum = checksum+Convert.ToUInt16(substr, 16);
            }

            // Two's complement of the low byte of the sum; the outer & 0xff turns a zero sum into
            // 0 instead of 0x100. For :0300300002337A1E the bytes add to 0xE2, giving 0x100 - 0xE2
            // = 0x1E.
            return 0x100 - (checksum & 0xff) & 0xff;
        }

        public static  bool checkHexChecksum(string line) {
            return hexChecksum(line) == Convert.ToUInt16(line.Substring(line.Length - 2), 16);
        }

        public bool loadHex(string fileName) {
            try {
                // Results are cleared first, so any false return leaves zero and null behind.
                szTotalLength = 0;
	            szBaseAddr = 0;
	            szBin = null;
                Dictionary<uint, byte[]>  dataDic = new Dictionary<uint,byte[]>();
	            uint newBaseaddr = 0;
	            bool firsthead = false;
	            uint lastSeg = 0;
		        string[] lines = System.IO.File.ReadAllLines (fileName);
		        int cnt = lines.Length;
                // Steps back over trailing blank lines so cnt ends at the last non-blank line; an
                // all-blank file returns false.
                for (int cnt2 = lines.Length - 1; cnt2 >= 0; cnt2--)
                {
                    if (lines[cnt2].Trim() != "")
                        break;
                    cnt--;
                }
                if (cnt == 0)
                    return false;
                // The last non-blank line must be the end-of-file record; this exception is caught
                // below and becomes a false return.
                if (lines[cnt - 1].Trim() != ":00000001FF") {
			        throw new Exception("Unknown last line in hex file: " + lines [cnt - 1]);
		        }
		        // Drops the end-of-file record from the record loop.
		        cnt--;
		        for ( int i=0; i< cnt; i++ ) {
                    string line = lines[i].Trim();
                    if (line[0] != ':')
                        continue;
                    // Start-address records (types 03 and 05, four data bytes, 19 characters)
                    // carry no image data and are skipped.
                    if (line.Length == 19 && (line.Substring (0, 9) == ":04000005" || line.Substring (0, 9) == ":04000003"))
                    {
                        //do nothing
                    }
                    else if (line.Length == 15 && (line.Substring(0, 9) == ":02000004"))
                    {
                        // Type 04 gives the upper 16 bits of the address, e.g. value 0800 makes
                        // lastSeg 0x08000000, added to each following data record's offset.
                        lastSeg = (Convert.ToUInt32(line.Substring(9, 4), 16)) << 16;
                    }
                    else if (line.Length == 15 && (line.Substring(0, 9) == ":02000002"))
                    {
                        // Type 02 sets the segment base to value × 16, in place of any earlier base.
                        lastSeg = (Convert.ToUInt32(line.Substring(9, 4), 16)) << 4;
                    }
                    else
                    {
                        // Any record not matched above is handled as data, starting with the
                        // checksum test; a mismatch shows the expected value and stops the load.
                        if (!checkHexChecksum(line))
                        {
                            MessageBox.Show("Wrong hex check sum:\n  " + line + "\nShould be:\n0x" + hexChecksum(line).ToString("X2") +
                            ", but last 2 character is: " + line.Substring(line.Length - 2));
                            return false;
                        }
                        int segCount = Convert.ToInt32(line.Substring(1, 2), 16);
                        uint initAddr = Convert.ToUInt32(line.Substring(3, 4), 16) + lastSeg;
                        // The first data record's full address becomes the base of the whole
                        // image.
                        if (!firsthead)
                        {
                            firsthead = true;
                            newBaseaddr = initAddr;
                        }

                        // Colon, count, address, type and checksum take 11 characters, plus two
                        // per data byte, so a 16-byte record must be 43 characters.
                        if (line.Trim().Length !=(segCount* 2 + 11))
                        {
                            MessageBox.Show(string.Format("hex file, wrong byte count, line.Length={0}, count: {1}", line.Length, segCount));
                            throw new Exception ("hex file, line data count is wrong: " + line);
                        }
                        List<byte> lstOneLine = new List<byte>();
                        for (int j = 0; j < segCount; j++)
                        {
                            // Data bytes start at character 9, right after the record type.
                            byte bt = (byte)Convert.ToUInt16(line.Substring(j * 2 + 9, 2), 16);
                            lstOneLine.Add(bt);
                        }
                        // A later record at the same address replaces the earlier one.
                        dataDic[initAddr] = lstOneLine.ToArray();
                    }

		        }
                this.szBaseAddr = newBaseaddr;
                this.szTotalLength = DictionaryToArray(this.szBaseAddr, dataDic, ref this.szBin);
                return true;
            } catch {
                this.szBaseAddr = 0;
                this.szTotalLength = 0;
                this.szBin = null;
                return false;
            }
        }
		
		public bool ReadBinaryFile(string fileName)
        {
            if (fileName == null || fileName.Trim() == "")
            {
                return false;
            }
            this.szBin = System.IO.File.ReadAllBytes(fileName);
            this.szAddr = new short[1];
            return true;
        }
		
		public bool ReadFile(string fileName) {
            szBaseAddr = 0;
            szTotalLength = 0;
            szBin = null;
            // Lower-casing the extension lets .HEX or .Bin match too.
            string strExt = System.IO.Path.GetExtension(fileName).ToLower();
            if (strExt == ".bin") {
                if (!ReadBinaryFile(fileName)) {
                    return false;
                }
                // Binary images start at address 0 and their length is the file size.
                szTotalLength = (uint)szBin.Length;
            } else if (strExt == ".hex") {
                return loadHex(fileName);
            } else {
                return false;
            }

            return true;
        }



	}
}
