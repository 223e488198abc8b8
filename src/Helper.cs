/*
 * Static helpers for a Windows Forms tool: big-endian conversion of bytes to and from 16- and
 * 32-bit numbers, a table-driven 16-bit checksum, lookups by baud rate, resource ID and scheme ID,
 * and conversion of bitmaps to and from 16-bit 565 colour. GetBitmapData builds an image blob from
 * a Bitmap by passing each pixel through ConvertColor, which can swap colours using a colour
 * table; UnConvertColor maps a 565 value back to a colour. FileHandler drives the open and save
 * dialogs and shares state with callers through ref parameters, keeping the last file used in
 * lastFile; the static FileName is set only when the open dialog runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TelneRio
{
    internal class Helper
    {
        /// <summary>
        /// Sixteen entries, indexed by a 4-bit value, so the checksum handles one nibble per table
        /// lookup.
        /// </summary>
        private static readonly ushort[] _crcTable =
        {
            0x0000, 0x1021, 0x2042, 0x3063, 0x4084, 0x50a5, 0x60c6, 0x70e7,
            0x8108, 0x9129, 0xa14a, 0xb16b, 0xc18c, 0xd1ad, 0xe1ce, 0xf1ef
        };    

        private static string _fileName;
        public static string FileName { get { return _fileName; } }

        public static ushort BytesToWord(byte[] data, int index)
        {
            // Big-endian read: data[index] is the high byte. Example: 0x12, 0x34 gives 0x1234.
            return ((ushort)(data[index] * 256 + data[index + 1]));
        }

        /// <summary>
        /// Checks the first len bytes of data, starting at index 0, so len must not exceed
        /// data.Length; with len 0 the loop is skipped and 0 is returned. Each byte is handled as
        /// two nibbles, high nibble first: the top nibble of ret is XORed with the data nibble,
        /// that 4-bit result picks a table entry, and the entry is XORed into ret shifted left by
        /// 4.
        /// </summary>
        public static ushort CalculateCrc(byte[] data, ushort len)
        {
            ushort temp;
            int pos = 0; //position in input data 
            ushort ret = 0; //x variable - return value 

            while (len-- > 0)
            {
                //Align N4 and N3 with the polynomial and XOR 
                //with current crc value (acc -> a) 
                //XOR N3 (acc -> tmp) 
                temp = (ushort)((ret >> 12) ^ (data[pos] >> 4));
                //Align N2 and N1 with the polynomial and XOR 
                //with current crc value (acc -> a) 
                //XOR N1 (acc -> tmp) 
                ret = (ushort)((_crcTable[(temp & 0xF)]) ^ (ret << 4));

                //Align N4 and N3 with the polynomial and XOR 
                //with current crc value (acc -> a) 
                //XOR N3 (acc -> tmp) 
                temp = (ushort)((ret >> 12) ^ (data[pos]));
                //Align N2 and N1 with the polynomial and XOR 
                //with current crc value (acc -> a) 
                //XOR N1 (acc -> tmp) 
                ret = (ushort)((_crcTable[(temp & 0xF)]) ^ (ret << 4));
                pos++;
            }
            return ret;

        }

        /// <summary>
        /// Big-endian: data[index] is the most significant byte, so 0x00, 0x00, 0x01, 0x02 gives
        /// 258.
        /// </summary>
        public static int BytesToInt(byte[] data, int index)
        {
            return data[index] * 256 * 256 * 256 + data[index + 1] * 256 * 256 + data[index + 2] * 256 + data[index + 3];
        }

        /// <summary>
        /// Inverse of BytesToInt: writes value big-endian into data[startIndex] to data[startIndex
        /// + 3], overwriting what was there.
        /// </summary>
        public static void IntToBytes(ref byte[] data, int startIndex, int value)
        {
            int pos = startIndex;
            data[pos++] = ((byte)((value) >> 24));
            data[pos++] = ((byte)((value) >> 16));
            data[pos++] = ((byte)((value) >> 8));
            data[pos++] = (byte)value;
        }

        /// <summary>
        /// Returns the position of the first entry in SystemConfig._baudRates equal to baudRate, or
        /// -1 if no entry matches.
        /// </summary>
        public static int FindBaudIndex(int baudRate)
        {
            byte index = 0;
            foreach (int i in SystemConfig._baudRates)
            {
                if (i == baudRate)
                {
                    return index;
                }

                index++;
            }

            return -1;
        }

        /// <summary>
        /// Output layout: a 4-byte big-endian length, then 0, 0x10, then height and width as
        /// little-endian 16-bit values, then one 16-bit 565 value per pixel, row by row. bm is
        /// disposed before returning, so the caller must not use it afterwards.
        /// </summary>
        public static byte[] GetBitmapData(Hashtable colorTable, System.Drawing.Bitmap bm, bool reversedOrdering)
        {
            List<byte> byteList = new List<byte>();

            System.Drawing.Rectangle boundsRect = new System.Drawing.Rectangle(0, 0, bm.Width, bm.Height);
            // Pixels are locked as 24-bit RGB, so every format is read as 3 bytes per pixel.
            System.Drawing.Imaging.BitmapData bmpData = bm.LockBits(boundsRect, System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

            // Compression Type: 0 (None), Size: 0 Byte, Structure: 16 bit 565 RGB

            IntPtr bytesPtr = bmpData.Scan0;
            int bytesLength = Math.Abs(bmpData.Stride) * bm.Height;
            byte[] bytesArray = new byte[bytesLength];

            // Copies the locked pixels out so the bits can be unlocked before the slow per-pixel
            // loop.
            System.Runtime.InteropServices.Marshal.Copy(bytesPtr, bytesArray, 0, bytesLength);
            bm.UnlockBits(bmpData);

            // Header
            byteList.Add(0);
            byteList.Add(0);
            byteList.Add(0);
            byteList.Add(0);
            byteList.Add(0);
            byteList.Add(0x10);   // RGB 565

            byteList.Add((byte)(bm.Height));
            byteList.Add((byte)((bm.Height) >> 8));

            byteList.Add((byte)(bm.Width));
            byteList.Add((byte)((bm.Width) >> 8));

            int pixelPos = 0;
            for (int height = 0; height < bm.Height; height++)
            {
                for (int width = 0; width < bm.Width; width++)
                {
                    // Each pixel is read as 3 bytes, because LockBits hands the pixels over in
                    // 24-bit format whatever bm.PixelFormat is; only Stride accounts for row
                    // padding. Source bytes are stored blue, green, red, hence the swapped indices
                    // below.
                    pixelPos = (height * bmpData.Stride) + (width * 3);
                    System.Drawing.Color c = System.Drawing.Color.FromArgb(0xFF, bytesArray[pixelPos + 2], bytesArray[pixelPos + 1], bytesArray[pixelPos]);   // Swapped RGB
                    ushort col = ConvertColor(colorTable, c);

                    // reversedOrdering picks low byte first; otherwise each pixel is stored high
                    // byte first.
                    if (reversedOrdering == false)
                    {
                        byteList.Add((byte)(col >> 8));
                        byteList.Add((byte)col);
                    }
                    else
                    {
                        byteList.Add((byte)col);
                        byteList.Add((byte)(col >> 8));
                    }
                }
            }

            byte[] image = byteList.ToArray();
            // Example: a 2 by 1 image has 10 header bytes and 4 pixel bytes, so 14 in total and a
            // stored length of 10.
            int length = image.Length - 4;      // Exclude the length bytes

            // Overwrites the first four header zeros, so the length must be written after all
            // pixels are added.
            Helper.IntToBytes(ref image, 0, length);

            bm.Dispose();
            return image;
        }

        public static ushort ConvertColor(Hashtable colorTable, System.Drawing.Color inputColor)
        {
            System.Drawing.Color colorToConvert = inputColor;

            // The table maps inputColor.Name to an "r,g,b" string; a matching colour is replaced
            // before conversion, and a null table or a missing entry leaves it unchanged.
            if(colorTable != null)
            {
                string entry = (string)colorTable[inputColor.Name];

                if(entry != null)
                {
                    int[] color = entry.Split(',').Select(item => int.Parse(item)).ToArray();
                    colorToConvert = System.Drawing.Color.FromArgb(color[0], color[1], color[2]);
                }
            }

            // Convert to bitmap format
            byte blue = (byte)(colorToConvert.B >> 3);
            byte green = (byte)(colorToConvert.G >> 2);
            byte red = (byte)(colorToConvert.R >> 3);
            int rgb = (red << 11) | (green << 5) | blue;

            return ((ushort)rgb);
        }

        public static System.Drawing.Color UnConvertColor(Hashtable colorTable, ushort color)
        {
            System.Drawing.Color colorToReturn;

            // Looked up by the hex text of the 565 value, such as "FC08"; a matching "r,g,b" entry
            // is used as it stands.
            string entry = (string)colorTable[color.ToString("X2")];

            if (entry != null)
            {
                // Found it !
                int[] rgb = entry.Split(',').Select(item => int.Parse(item)).ToArray();
                colorToReturn = System.Drawing.Color.FromArgb(rgb[0], rgb[1], rgb[2]);
            }
            else
            {
                // Puts each field back in the top bits of its byte, leaving the lost low bits at
                // zero. Example: 0xFC08 gives R 0xF8, G 0x80, B 0x40, which is 248, 128, 64.
                byte red = (byte)((color & 0xF800) >> 8);
                byte green = (byte)((color & 0x07E0) >> 3);
                byte blue = (byte)((color & 0x1F) << 3);
                colorToReturn = System.Drawing.Color.FromArgb(0xFF, red, green, blue);
            }

            return colorToReturn;
        }

        /// <summary>
        /// The ID is taken from the second-to-last part after splitting the path on '_' and '.', so
        /// "logo_12.bmp" gives 12. A part that is not a number from 0 to 255 makes byte.Parse
        /// throw. Returns the first match, or string.Empty.
        /// </summary>
        public static string FindResourceFile(byte ID, string dataFilePath, string filter)
        {
            foreach (string file in Directory.GetFiles(dataFilePath, filter))
            {
                string[] parts = file.Split('_', '.');

                if (byte.Parse(parts[parts.Length - 2]) == ID)
                {
                    return (file);
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the index of the first scheme with that SchemeID, or -1 if none has it.
        /// </summary>
        public static int GetSchemeIndex(List<SchemeItem> schemes, short schemeID)
        {
            for (int i = 0; i < schemes.Count; i++)
            {
                if (schemes[i].SchemeID == schemeID)
                {
                    return i;
                }
            }

            return -1;
        }

        public static bool FileHandler(ref string path, string filter, ref string lastFile, ref byte[] data, ref byte[] bitmapData, bool toWrite, bool saveAs)
        {
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.OK;
            string fileToUse;

            bool resetPath = false;

            // Used only as a test: if lastFile cannot be parsed as a path, a save is forced
            // through the dialog.
            try
            {
                Path.GetDirectoryName(lastFile);
            }
            catch
            {
                resetPath = true;
            }

            // Prompt user for saving
            if (toWrite)
            {
                if (saveAs | resetPath)
                {
                    System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();

                    sfd.InitialDirectory = path;
                    sfd.Filter = filter;
                    sfd.FilterIndex = 1;
                    sfd.RestoreDirectory = true;

                    sfd.FileName = Path.GetFileName(lastFile);

                    result = sfd.ShowDialog();
                    fileToUse = sfd.FileName;

                    // Return to default
                    if(resetPath)
                    {
                        lastFile = path + @"\Default\Default.tkp";
                    }
                }
                else
                {
                    fileToUse = lastFile;
                }
            }
            else // Prompt user for opening
            {
                System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();

                ofd.InitialDirectory = path;
                ofd.Filter = filter;
                ofd.FilterIndex = 1;
                ofd.RestoreDirectory = true;

                result = ofd.ShowDialog();
                fileToUse = ofd.FileName;
                // Set even when the dialog is cancelled.
                _fileName = fileToUse;
            }

            if (result == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    string myPath = Path.GetDirectoryName(fileToUse);

                    if (toWrite)    // Write to desired destination
                    {
                        // create folder if it does not exist, meaning user is doing save as instead of Save on first save.
                        if (saveAs)
                        {
                            // On Save As, path becomes the chosen folder plus a subfolder named
                            // after the file's base name, unless the folder already has that name.
                            // Example: choosing C:\Proj\Kiosk.tkp gives path C:\Proj\Kiosk and, if
                            // that file does not exist yet, writes C:\Proj\Kiosk\Kiosk.tkp.
                            path = myPath;

                            string[] temp = Path.GetFileName(fileToUse).Split('.');
                            if (!path.Split(Path.DirectorySeparatorChar).LastOrDefault().Equals(temp[0]))
                            {
                                path += @"\" + temp[0];
                            }

                            if (!Directory.Exists(path))
                            {
                                Directory.CreateDirectory(path);
                            }

                            if (!File.Exists(fileToUse))
                            {
                                fileToUse = path + @"\" + Path.GetFileName(fileToUse);
                            }
                        }

                        File.WriteAllBytes(fileToUse, data);

                        // A .tkp project gets its bitmap data in a sibling file with the same name
                        // and a .tkb extension.
                        if (fileToUse.Contains(".tkp") && bitmapData != null)
                        {
                            File.WriteAllBytes(fileToUse.Replace(".tkp", ".tkb"), bitmapData);
                        }

                        // When the target folder differs from the one lastFile is in, the .sch
                        // files and splash.spl are copied over from the old folder, with
                        // default.sch deleted first so the old one can take its place. Each copy
                        // or delete that fails is skipped silently. This compares against the old
                        // lastFile, so lastFile must only be updated afterwards.
                        if (Path.GetDirectoryName(fileToUse) != Path.GetDirectoryName(lastFile))    // Replace schemes
                        {
                            string p = Path.GetDirectoryName(fileToUse) + @"\";
                            try
                            {
                                File.Delete(p + "default.sch");
                            }
                            catch { }
                            foreach (string file in Directory.GetFiles(Path.GetDirectoryName(lastFile), "*.sch"))
                            {
                                try
                                {
                                    File.Copy(file, p + Path.GetFileName(file));
                                }
                                catch { }
                            }

                            try
                            {
                                File.Copy(Path.GetDirectoryName(lastFile) + @"\splash.spl", p + "splash.spl");
                            }
                            catch { }
                        }

                        lastFile = fileToUse;
                    }
                    else        // Read from destination
                    {
                        data = File.ReadAllBytes(fileToUse);
                        lastFile = fileToUse;

                        if (fileToUse.Contains(".tkp"))
                        {
                            fileToUse = fileToUse.Replace(".tkp", ".tkb");
                            // Cleared first, so a project without a .tkb file comes back with no
                            // bitmap data.
                            bitmapData = null;

                            if (File.Exists(fileToUse))
                            {
                                bitmapData = File.ReadAllBytes(fileToUse);
                            }
                        }
                    }

                    // Returns true only when the dialog was accepted and all reads or writes
                    // succeeded; cancelling or any I/O exception returns false, and an exception
                    // also shows a message box.
                    return true;
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show("Error: Could not read file from disk. Original error: " + ex.Message);
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
    }
}
