/*
 * Exercises the bitmap and font selection form and its helpers against real folders on disk. Most
 * tests build a library folder and a fresh project folder, open a BitmapSelection form without
 * blocking, and drive its named controls through Ui. They then check both the listed names and the
 * files the form writes into the project. Added items are stored as name_ID with .tpb for bitmaps
 * or .tpf for fonts, and the tests read the ID back from the returned BitmapItem. The last two
 * tests call Helper.GetBitmapData and Helper.FileHandler directly, with Ui answering any file
 * dialog they open.
 */
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TelneRio.Tests
{
    public class ResourceTests
    {
        /// <summary>
        /// Dialog filter string in the standard description|pattern form, passed to
        /// Helper.FileHandler.
        /// </summary>
        private const string PROJECT_FILTER = "Project files (*.tkp)|*.tkp";

        /// <summary>
        /// A library folder with two 24-bit bitmaps (the 3x2 one has padded rows) and a font.
        /// </summary>
        private static string Library()
        {
            // Under a folder whose name holds a dot, which the project's names must not take.
            string library = Path.Combine(Files.NewFolder(), "j.smith", "lib");
            // The tests pick bitmaps from Bitmaps with isFont false and small.bin from Fonts with
            // isFont true.
            Directory.CreateDirectory(Path.Combine(library, "Bitmaps"));
            Directory.CreateDirectory(Path.Combine(library, "Fonts"));
            using (Bitmap bitmap = Picture())
            {
                bitmap.Save(Path.Combine(library, "Bitmaps", "logo.bmp"), ImageFormat.Bmp);
                // The same picture under a second name, so two adds give two distinct entries with
                // identical pixels.
                bitmap.Save(Path.Combine(library, "Bitmaps", "arrow.bmp"), ImageFormat.Bmp);
            }
            // Four raw bytes; the font test expects the returned data to equal them with the
            // second byte replaced by the new ID.
            File.WriteAllBytes(Path.Combine(library, "Fonts", "small.bin"), new byte[] { 0x46, 0x00, 0x08, 0x10 });
            return library;
        }

        private static Bitmap Picture()
        {
            // Three 24-bit pixels make nine bytes per row, which a saved BMP pads to twelve.
            Bitmap bitmap = new Bitmap(3, 2, PixelFormat.Format24bppRgb);
            Color[] colors = { Color.FromArgb(255, 0, 0), Color.FromArgb(0, 255, 0), Color.FromArgb(0, 0, 255), Color.FromArgb(255, 255, 255), Color.FromArgb(0, 0, 0), Color.FromArgb(255, 128, 64) };
            for (int i = 0; i < colors.Length; i++)
            {
                // i % 3 is the column and i / 3 the row, so i = 4 puts black at (1, 1).
                bitmap.SetPixel(i % 3, i / 3, colors[i]);
            }
            return bitmap;
        }

        private static BitmapSelection Selection(string library, string project, bool isFont, Hashtable colorTable = null)
        {
            // A null colorTable becomes an empty table, so callers that map no colours can pass
            // nothing.
            BitmapSelection form = new BitmapSelection(library, project, isFont, colorTable ?? new Hashtable());
            // Show rather than ShowDialog returns at once so the test can drive the controls; the
            // caller disposes the form.
            form.Show();
            return form;
        }

        private static void Add(BitmapSelection form, string name)
        {
            // Setting SelectedItem picks the library entry by its text; the Add click then copies
            // it into the project.
            Ui.Get<ComboBox>(form, "bs_cboBitmaps").SelectedItem = name;
            Ui.Click(form, "bs_btnAdd");
        }

        private static string[] Listed(BitmapSelection form)
        {
            return Ui.Get<ListBox>(form, "bs_lbBitmaps").Items.Cast<string>().ToArray();
        }

        [Fact]
        public void BitmapsAddPreviewDeleteAndReturnTheirData()
        {
            string library = Library();
            string project = Files.NewFolder();
            using (BitmapSelection form = Selection(library, project, false))
            {
                Add(form, "logo.bmp");
                Assert.NotNull(Ui.Get<PictureBox>(form, "bs_pcbBitmaps").Image);
                Add(form, "arrow.bmp");
                string logo = Listed(form)[0];
                // OrderBy(f => f != logo) sorts false before true, so the logo's file comes first
                // and the folder must hold exactly the two listed names in list order.
                Assert.Equal(new[] { logo, Listed(form)[1] }, Directory.GetFiles(project).Select(Path.GetFileName).OrderBy(f => f != logo));

                Ui.Get<ListBox>(form, "bs_lbBitmaps").SelectedIndex = 1;
                // Deleting the second entry removes its file from the project folder as well as
                // from the list.
                Ui.Click(form, "bs_btnDelete");
                Assert.Equal(new[] { logo }, Listed(form));
                Assert.Equal(new[] { logo }, Directory.GetFiles(project).Select(Path.GetFileName));

                Ui.Click(form, "bs_btnSave");
                Assert.Equal(DialogResult.OK, form.DialogResult);
                BitmapItem item = (BitmapItem)form.BitmapData.Cast<object>().Single();
                Assert.Equal(logo, item.Name);
                // The stored name is the library name without extension, an underscore, the ID and
                // .tpb.
                Assert.Equal("logo_" + item.ID + ".tpb", logo);
                // The returned data is the conversion of the copied file with no colour table and
                // reversed ordering.
                Assert.Equal(Helper.GetBitmapData(null, new Bitmap(Path.Combine(project, logo)), true), item.Data);
            }
        }

        [Fact]
        public void FontsAddAndReturnTheirDataWithTheirId()
        {
            string project = Files.NewFolder();
            using (BitmapSelection form = Selection(Library(), project, true))
            {
                Assert.Equal("Font Selection", form.Text);
                Add(form, "small.bin");
                Ui.Click(form, "bs_btnSave");
                BitmapItem item = (BitmapItem)form.BitmapData.Cast<object>().Single();
                // Fonts take .tpf instead of .tpb, and the project holds only that file.
                Assert.Equal(new[] { "small_" + item.ID + ".tpf" }, Directory.GetFiles(project).Select(Path.GetFileName));
                Assert.Equal(new byte[] { 0x46, (byte)item.ID, 0x08, 0x10 }, item.Data);
            }
        }

        [Fact]
        public void AddedIdsAreFreshAndNeverReservedAndDuplicatesAreRefused()
        {
            string library = Library();
            File.Copy(Path.Combine(library, "Bitmaps", "logo.bmp"), Path.Combine(library, "Bitmaps", "logo_v2.bmp"));
            string project = Files.NewFolder();
            // Only 253 to 255 are left free.
            for (int i = 4; i < 253; i++)
            {
                // Files taken_4 to taken_252, 249 in all, occupy those IDs and are listed too,
                // which is why 251 entries remain after two adds.
                File.WriteAllText(Path.Combine(project, "taken_" + i + ".tpb"), "");
            }
            using (BitmapSelection form = Selection(library, project, false))
            {
                // A listed name that only starts like the new one is no duplicate.
                Assert.Equal(0, Ui.ClosingBoxes(() => { Add(form, "logo_v2.bmp"); Add(form, "logo.bmp"); }));
                string added = Listed(form).Last();
                // The new ID must be one of the three free ones.
                Assert.Contains(added, new[] { "logo_253.tpb", "logo_254.tpb", "logo_255.tpb" });
                // A second logo.bmp is refused with one message box and changes neither the list
                // nor the folder.
                Assert.Equal(1, Ui.ClosingBoxes(() => Add(form, "logo.bmp")));
                Assert.Equal(251, Listed(form).Length);
                // logo_v2's file does not match this pattern, so only the one logo file counts.
                Assert.Single(Directory.GetFiles(project, "logo_25?.tpb"));
            }
        }

        [Fact]
        public void BitmapDataIsRgb565WithoutTheRowPadding()
        {
            // Ten header bytes precede twelve pixel bytes, two for each of the six pixels, with no
            // row padding.
            byte[] header = { 0, 0, 0, 18, 0, 0x10, 2, 0, 3, 0 };
            byte[] lowFirst = { 0x00, 0xF8, 0xE0, 0x07, 0x1F, 0x00, 0xFF, 0xFF, 0x00, 0x00, 0x08, 0xFC };
            Assert.Equal(header.Concat(lowFirst), Helper.GetBitmapData(null, Picture(), true));
            // A 32-bit copy, the format most loaded images have, gives the same.
            Assert.Equal(header.Concat(lowFirst), Helper.GetBitmapData(null, new Bitmap(Picture()), true));

            // The table turns red into blue; without reversedOrdering the high byte comes first.
            Hashtable table = new Hashtable { { "ffff0000", "0,0,255" } };
            // The first pair equals the blue pixel's pair, and every other pair is swapped against
            // lowFirst.
            byte[] highFirst = { 0x00, 0x1F, 0x07, 0xE0, 0x00, 0x1F, 0xFF, 0xFF, 0x00, 0x00, 0xFC, 0x08 };
            // The header is the same in both byte orders.
            Assert.Equal(header.Concat(highFirst), Helper.GetBitmapData(table, Picture(), false));
        }

        [Fact]
        public void ProjectItemsThatAreMissingAreMarkedAndRefused()
        {
            string project = Files.NewFolder();
            using (Bitmap bitmap = Picture())
            {
                // A BMP saved straight under a project item name, so this entry exists while
                // arrow_9.tpb does not.
                bitmap.Save(Path.Combine(project, "logo_27.tpb"), ImageFormat.Bmp);
            }
            string[] listed = null;
            int boxes = 0;
            // The names after the project folder are the project's list.
            Ui.Answering(null, () => Assert.False(Program.Run(new[] { "bitmaps", Library(), project, " logo_27.tpb ", "arrow_9.tpb" })), box =>
            {
                // The timer keeps firing while the form is open, so only the first call reads the
                // list and clicks save.
                if (listed == null)
                {
                    listed = Listed((BitmapSelection)box);
                    // Saving with a missing item opens one box, counted by the nested
                    // ClosingBoxes.
                    boxes = Ui.ClosingBoxes(() => Ui.Click(box, "bs_btnSave"));
                }
            });
            // Surrounding spaces are trimmed from the argument, and a name with no file in the
            // project is listed with <not found> appended.
            Assert.Equal(new[] { "logo_27.tpb", "arrow_9.tpb <not found>" }, listed);
            Assert.Equal(1, boxes);
        }

        [Fact]
        public void SaveAsMakesTheProjectFolderAndOpenReadsItBack()
        {
            string data = Files.NewFolder();
            Directory.CreateDirectory(Path.Combine(data, "Default"));
            foreach (string file in new[] { "default.sch", "blue_5.sch", "splash.spl" })
            {
                File.WriteAllText(Path.Combine(data, "Default", file), file);
            }
            string path = data;
            string lastFile = "";
            byte[] script = { 1, 2, 3 };
            byte[] bitmaps = { 4, 5 };

            // One dialog is answered with data/proj.tkp; the save creates a proj folder beside
            // that path and writes into it.
            Assert.Equal(1, Ui.Answering(Path.Combine(data, "proj.tkp"), () => Assert.True(Helper.FileHandler(ref path, PROJECT_FILTER, ref lastFile, ref script, ref bitmaps, true, true))));
            string folder = Path.Combine(data, "proj");
            // The folder receives copies of every file under Default next to the new .tkp and
            // .tkb.
            Assert.Equal(new[] { "blue_5.sch", "default.sch", "proj.tkb", "proj.tkp", "splash.spl" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(f => f));
            Assert.Equal("blue_5.sch", File.ReadAllText(Path.Combine(folder, "blue_5.sch")));

            // Saving again into the folder named after the file keeps it there.
            File.Delete(Path.Combine(folder, "proj.tkp"));
            script = new byte[] { 9 };
            Ui.Answering(Path.Combine(folder, "proj.tkp"), () => Helper.FileHandler(ref path, PROJECT_FILTER, ref lastFile, ref script, ref bitmaps, true, true));
            // Because the chosen file already sits in a folder named proj, no nested proj folder
            // is made.
            Assert.False(Directory.Exists(Path.Combine(folder, "proj")));
            Assert.Equal(script, File.ReadAllBytes(Path.Combine(folder, "proj.tkp")));

            byte[] opened = null;
            byte[] openedBitmaps = { 0 };
            // Opening with both flags false reads the script from the .tkp and the bitmaps from
            // the .tkb into the ref arrays.
            Ui.Answering(Path.Combine(folder, "proj.tkp"), () => Assert.True(Helper.FileHandler(ref path, PROJECT_FILTER, ref lastFile, ref opened, ref openedBitmaps, false, false)));
            Assert.Equal(script, opened);
            Assert.Equal(bitmaps, openedBitmaps);

            File.Delete(Path.Combine(folder, "proj.tkb"));
            Ui.Answering(Path.Combine(folder, "proj.tkp"), () => Helper.FileHandler(ref path, PROJECT_FILTER, ref lastFile, ref opened, ref openedBitmaps, false, false));
            // Without a .tkb the bitmap array comes back null, replacing its earlier value.
            Assert.Null(openedBitmaps);
        }
    }
}
