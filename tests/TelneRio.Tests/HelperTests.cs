/*
 * Checks Helper's checksum, byte order, baud lookup and colour packing with worked values, then
 * the template reader and the resource-file lookup on files written into folders from
 * Files.NewFolder.
 */
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace TelneRio.Tests
{
    public class HelperTests
    {
        [Fact]
        public void CalculateCrcIsXmodem()
        {
            byte[] data = Encoding.ASCII.GetBytes("123456789");
            // "123456789" gives 0x31C3; the second call passes length 9, so the trailing xyz is
            // left out and the result is the same.
            Assert.Equal(0x31C3, Helper.CalculateCrc(data, (ushort)data.Length));
            Assert.Equal(0x31C3, Helper.CalculateCrc(Encoding.ASCII.GetBytes("123456789xyz"), 9));
        }

        [Fact]
        public void WordsAndIntsAreBigEndian()
        {
            byte[] data = { 0xAA, 0x12, 0x34, 0x56, 0x78 };
            Assert.Equal(0x1234, Helper.BytesToWord(data, 1));
            Assert.Equal(0x12345678, Helper.BytesToInt(data, 1));

            // 1302 is 0x516, written big-endian into bytes 1 to 4 as 00 00 05 16, leaving byte 0
            // untouched.
            Helper.IntToBytes(ref data, 1, 1302);
            Assert.Equal(new byte[] { 0xAA, 0x00, 0x00, 0x05, 0x16 }, data);
            Assert.Equal(1302, Helper.BytesToInt(data, 1));
        }

        [Fact]
        public void FindBaudIndexGivesThePositionInTheRateList()
        {
            // The indexes match the positions in SystemConfig._baudRates; a rate missing from the
            // list gives -1.
            Assert.Equal(2, Helper.FindBaudIndex(9600));
            Assert.Equal(6, Helper.FindBaudIndex(115200));
            Assert.Equal(-1, Helper.FindBaudIndex(12345));
        }

        [Fact]
        public void ColoursPackAsRgb565AndUnpack()
        {
            // 255, 128, 64 keeps the top 5, 6 and 5 bits: 31 << 11 | 32 << 5 | 8 = 0xFC08, with a
            // null table allowed. 7, 3, 7 loses all its bits and gives 0. Unpacking 0xFC00 shifts
            // back to 248, 128, 0, so dropped low bits are not restored.
            Assert.Equal(0xFC08, Helper.ConvertColor(null, Color.FromArgb(255, 128, 64)));
            Assert.Equal(0x0000, Helper.ConvertColor(new Hashtable(), Color.FromArgb(7, 3, 7)));
            Assert.Equal(Color.FromArgb(248, 128, 0), Helper.UnConvertColor(new Hashtable(), 0xFC00));
        }

        [Fact]
        public void ColourTableRemapsByNameAndByHex()
        {
            // Color.Red matches the key Red by name and maps to 0, 0, 255, giving 0x001F;
            // FromArgb(255, 0, 0) carries no colour name, so it packs normally to 0xF800. The hex
            // key FC00 remaps unpacking to 1, 2, 3.
            Hashtable table = new Hashtable { { "Red", "0,0,255" }, { "FC00", "1,2,3" } };
            Assert.Equal(0x001F, Helper.ConvertColor(table, Color.Red));
            Assert.Equal(0xF800, Helper.ConvertColor(table, Color.FromArgb(255, 0, 0)));
            Assert.Equal(Color.FromArgb(1, 2, 3), Helper.UnConvertColor(table, 0xFC00));
        }

        /// <summary>
        /// Wraps one name and command string in the S_Command_Record form the reader parses.
        /// </summary>
        private static string Template(string name, string command)
        {
            return "<S_Command_Record>\n  <Name>" + name + "</Name>\n  <Command_String>" + command + "</Command_String>\n</S_Command_Record>\n";
        }

        [Fact]
        public void TemplateReaderPutsTheNameFirstThenRecordsFromEachFile()
        {
            string folder = Files.NewFolder();
            string first = Path.Combine(folder, "projector.xml");
            string second = Path.Combine(folder, "screen.xml");
            File.WriteAllText(first, "<Commands>\n" + Template("Power", "PWR\\0D") + Template("Off", "OFF") + "</Commands>");
            // Written without whitespace between the elements.
            File.WriteAllText(second, ("<Commands>" + Template("Down", "DN") + Template("Up", "UP") + "</Commands>").Replace("\n", "").Replace("  ", ""));

            XmlTemplateReader reader = new XmlTemplateReader("projector.xml");
            reader.ReadTemplateFile(first);
            reader.ReadTemplateFile(second);

            // The first entry, Template_Name, holds the name given to the reader; the records of
            // both files follow in file order and document order.
            Assert.Equal(new[] { "Template_Name", "Power", "Off", "Down", "Up" }, reader.TemplateCommands.Select(c => c.Name));
            Assert.Equal(new[] { "projector.xml", "PWR\\0D", "OFF", "DN", "UP" }, reader.TemplateCommands.Select(c => c.Command));
        }

        [Fact]
        public void FindResourceFileFindsTheProjectFileByTheIdInItsName()
        {
            string folder = Files.NewFolder();
            File.WriteAllText(Path.Combine(folder, "logo_27.tpb"), "");
            File.WriteAllText(Path.Combine(folder, "arrow_5.tpb"), "");

            // 5 finds arrow_5.tpb and not logo_27.tpb; an ID with no matching file gives an empty
            // string.
            Assert.Equal(Path.Combine(folder, "arrow_5.tpb"), Helper.FindResourceFile(5, folder, "*.tpb"));
            Assert.Equal(string.Empty, Helper.FindResourceFile(6, folder, "*.tpb"));
        }
    }
}
