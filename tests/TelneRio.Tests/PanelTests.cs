/*
 * Runs the Loader, Status and GetConfig code against the panel script over its port: data goes out
 * through Send or is preloaded from a file named on the script's command line, and comes back
 * through the Status text or the GetConfig form. Data and Blob build the payloads, and each test
 * opens its own PanelStandIn in a using block so the script stops when the test ends.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace TelneRio.Tests
{
    public class PanelTests
    {
        /// <summary>
        /// 1040 bytes: two whole blocks and a short one, with bytes that need DLE escapes, and a
        /// length (0x410) that needs them in the header too.
        /// </summary>
        private static byte[] Data(bool withLengthField)
        {
            // Because 7 shares no factor with 256, i * 7 cut to a byte takes every byte value
            // within the first 256 bytes.
            byte[] data = Enumerable.Range(0, 1040).Select(i => (byte)(i * 7)).ToArray();
            if (withLengthField)
            {
                // 0x040E is 1038, the data's length less these two bytes.
                data[0] = 0x04;
                data[1] = 0x0E;
            }
            return data;
        }

        /// <summary>
        /// A bitmap or font blob: a 4-byte total, then for each entry a 4-byte size, an ID byte,
        /// the name with its terminator and the entry's data.
        /// </summary>
        private static byte[] Blob(params string[] names)
        {
            List<byte> entries = new List<byte>();
            foreach (string name in names)
            {
                // Each entry starts with ID 27; the size before it counts the name, its terminator
                // and the 300 data bytes but not the ID, so small_9.tpf gives 11 + 1 + 300 = 312.
                List<byte> content = new List<byte> { 27 };
                content.AddRange(Encoding.ASCII.GetBytes(name + "\0"));
                content.AddRange(Enumerable.Repeat((byte)0x10, 300));
                byte[] size = new byte[4];
                Helper.IntToBytes(ref size, 0, content.Count - 1);
                entries.AddRange(size.Concat(content));
            }
            byte[] total = new byte[4];
            // The 4-byte total is the length of all entries after it.
            Helper.IntToBytes(ref total, 0, entries.Count);
            return total.Concat(entries).ToArray();
        }

        private static string Preload(string section, byte[] data)
        {
            string file = Path.Combine(Files.NewFolder(), section);
            File.WriteAllBytes(file, data);
            // Returns SECTION="path", the argument form the script takes a preload from.
            return section + "=\"" + file + "\"";
        }

        private static string StatusLine(PanelStandIn panel)
        {
            // Reads only the text the Status form holds once it is built; the form is disposed
            // without being shown.
            using (Status status = new Status(panel.Setup))
            {
                return Ui.Get<TextBox>(status, "sv_txtStatus").Text;
            }
        }

        private static bool Send(PanelStandIn panel, byte[] data, Loader.Destination destination, int version)
        {
            Loader loader = new Loader(data);
            // A port that fails to open fails the test here rather than returning false.
            Assert.True(loader.LoaderInitialize(panel.Setup, version));
            bool sent = loader.DownloadStream(destination);
            // The port is closed whether or not the download succeeded, as Program's send does.
            loader.LoaderClose();
            return sent;
        }

        private static GetConfig Get(PanelStandIn panel, string section)
        {
            // Returns the form still open after Get Data with one section ticked; the caller
            // closes it.
            GetConfig form = new GetConfig(panel.Setup);
            form.Show();
            Ui.Get<CheckBox>(form, section).Checked = true;
            Ui.Click(form, "gc_btnGetData");
            return form;
        }

        private static object[] Listed(GetConfig form)
        {
            return Ui.Get<ListBox>(form, "gc_lstFiles").Items.Cast<object>().ToArray();
        }

        [Fact]
        public void StatusShowsWhatThePanelHolds()
        {
            // A preloaded 20-byte splash shows on the status line.
            using (PanelStandIn panel = new PanelStandIn(Preload("SPLASH", new byte[20])))
            {
                Assert.Equal("Panel stand-in: SPLASH 20 bytes", StatusLine(panel));
            }
        }

        [Fact]
        public void SentConfigurationComesBackByteForByte()
        {
            using (PanelStandIn panel = new PanelStandIn())
            {
                // A config sent with its length field comes back unchanged through Get Data,
                // listed as Config Script.
                Assert.True(Send(panel, Data(true), Loader.Destination.CONFIG, 0));
                using (GetConfig form = Get(panel, "gc_chkScript"))
                {
                    Assert.Equal(Data(true), form.ConfigData);
                    Assert.Equal(new object[] { "Config Script" }, Listed(form));
                    form.Close();
                }
            }
        }

        [Theory]
        [InlineData("SPLASH", 0)]
        [InlineData("BITMAP", 2)]
        [InlineData("FONT", 0)]
        [InlineData("ROM", 2)]
        public void SendStoresUnderTheHeadersNameAndLength(string name, int version)
        {
            // BITMAP and ROM are sent with version 2, SPLASH and FONT with 0; each must show on
            // the status line under its name with all 1040 bytes.
            using (PanelStandIn panel = new PanelStandIn())
            {
                Loader.Destination destination = (Loader.Destination)System.Enum.Parse(typeof(Loader.Destination), name);
                Assert.True(Send(panel, Data(false), destination, version));
                Assert.Equal("Panel stand-in: " + name + " 1040 bytes", StatusLine(panel));
            }
        }

        [Fact]
        public void SendRetriesABlockThePanelRefusesOnce()
        {
            // NAK=2 is passed to the script; the send still succeeds with no message box and
            // stores all 1040 bytes.
            using (PanelStandIn panel = new PanelStandIn("NAK=2"))
            {
                Assert.Equal(0, Ui.ClosingBoxes(() => Assert.True(Send(panel, Data(false), Loader.Destination.ROM, 0))));
                Assert.Equal("Panel stand-in: ROM 1040 bytes", StatusLine(panel));
            }
        }

        [Theory]
        [InlineData("FONT", "gc_chkFonts", "small_9.tpf")]
        [InlineData("SPLASH", "gc_chkSplash", "splash.bmp")]
        public void GetListsEachSection(string section, string checkBox, params string[] listed)
        {
            byte[] blob = Blob(listed);
            using (PanelStandIn panel = new PanelStandIn(Preload(section, blob)))
            using (GetConfig form = Get(panel, checkBox))
            {
                // Each section's bytes come back in the matching property, and the names in the
                // blob are listed.
                Assert.Equal(blob, section == "BITMAP" ? form.BitmapData : section == "FONT" ? form.FontData : form.SplashData);
                Assert.Equal(listed, Listed(form));
                form.Close();
            }
        }

        [Fact]
        public void GetWithoutTheScriptSavesTheDefaultProjectWithTheBitmaps()
        {
            string data = Files.NewFolder();
            Directory.CreateDirectory(Path.Combine(data, "Default"));
            File.WriteAllBytes(Path.Combine(data, "Default", "Default.tkp"), Data(true));
            byte[] blob = Blob("logo_27.tpb", "arrow_5.tpb");
            object[] listed = null;
            StringWriter output = new StringWriter();
            TextWriter console = System.Console.Out;
            // Program.Run reads Default\Default.tkp from the working folder and writes its result
            // to the console, so both are redirected here and put back in finally.
            string working = System.Environment.CurrentDirectory;
            System.Console.SetOut(output);
            System.Environment.CurrentDirectory = data;
            try
            {
                using (PanelStandIn panel = new PanelStandIn(Preload("BITMAP", blob)))
                {
                    // The start's get: Bitmaps alone, Get Data, OK, then Save As bmp.tkp.
                    Ui.Answering(Path.Combine(data, "bmp.tkp"), () => Assert.True(Program.Run(new[] { "get", panel.Port })), box =>
                    {
                        if (!(box is GetConfig))
                        {
                            box.Close();
                        }
                        else if (listed == null)
                        {
                            Ui.Get<CheckBox>(box, "gc_chkBitmaps").Checked = true;
                            Ui.Click(box, "gc_btnGetData");
                            listed = Listed((GetConfig)box);
                            Ui.Click(box, "gc_btnOK");
                        }
                    });
                }
            }
            finally
            {
                System.Console.SetOut(console);
                System.Environment.CurrentDirectory = working;
            }
            // Saving bmp.tkp puts the project into a bmp folder: the .tkp is the Default project,
            // the .tkb the fetched bitmaps, and the printed path is the last output line.
            string folder = Path.Combine(data, "bmp");
            Assert.Equal(new object[] { "logo_27.tpb", "arrow_5.tpb" }, listed);
            Assert.Equal(Data(true), File.ReadAllBytes(Path.Combine(folder, "bmp.tkp")));
            Assert.Equal(blob, File.ReadAllBytes(Path.Combine(folder, "bmp.tkb")));
            Assert.EndsWith("bmp.tkp", output.ToString().Trim());
        }

        [Fact]
        public void ClearEmptiesThePanel()
        {
            using (PanelStandIn panel = new PanelStandIn(Preload("CONFIG", Data(true))))
            {
                // After ClearConfig the status line reports an empty panel.
                Assert.True(new Loader(null).ClearConfig(panel.Setup));
                Assert.Equal("Panel stand-in: empty", StatusLine(panel));
            }
        }

        [Fact]
        public void SectionThePanelLacksGivesNothing()
        {
            using (PanelStandIn panel = new PanelStandIn(Preload("CONFIG", Data(true))))
            {
                GetConfig form = null;
                // The refusal, the missing byte at the normal settings, and the missing section.
                Assert.Equal(3, Ui.ClosingBoxes(() => form = Get(panel, "gc_chkFonts")));
                // The missing fonts leave FontData null and the list empty.
                Assert.Null(form.FontData);
                Assert.Empty(Listed(form));
                form.Close();
            }
        }

        [Fact]
        public void PortThatDoesNotExistFailsToOpen()
        {
            SerialSetup setup = new SerialSetup { Port = "/nonexistent/port" };
            Loader loader = new Loader(new byte[1]);
            // A missing port shows one error box and returns false, both for LoaderInitialize and
            // for ClearConfig.
            Assert.Equal(1, Ui.ClosingBoxes(() => Assert.False(loader.LoaderInitialize(setup, 0))));
            Assert.Equal(1, Ui.ClosingBoxes(() => Assert.False(new Loader(null).ClearConfig(setup))));

            // The open error, then Get Data's report that there is no port.
            GetConfig form = null;
            Assert.Equal(2, Ui.ClosingBoxes(() =>
            {
                form = new GetConfig(setup);
                form.Show();
                Ui.Click(form, "gc_btnGetData");
            }));
            Assert.Null(form.ConfigData);
            form.Close();
        }
    }
}
