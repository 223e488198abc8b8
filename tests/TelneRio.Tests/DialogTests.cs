/*
 * Drives the command dialogs without a user: each test builds a form, sets its controls through
 * Ui.Get, clicks save and compares the command bytes built. Ui.ClosingBoxes counts the message
 * boxes closed during an action, which is how a refused save is seen: one box, a null
 * CommandStream and no OK result. The expected arrays fix the byte layouts that Program prints as
 * hex and reads back.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace TelneRio.Tests
{
    public class DialogTests
    {
        /// <summary>
        /// CommandStream is read through reflection, so this one helper serves every dialog class
        /// that has the property; saving a shown form again returns the stream of the latest save.
        /// </summary>
        private static byte[] Save(Form form, string okButton)
        {
            form.Show();
            Ui.Click(form, okButton);
            return (byte[])form.GetType().GetProperty("CommandStream").GetValue(form);
        }

        [Fact]
        public void ButtonCommandBuildsPressAndRelease()
        {
            using (ButtonCommand form = new ButtonCommand("23", ButtonCommandStates.Release, false))
            {
                Assert.NotNull(form.Icon);
                // "23" packs page 2 and button 3 as 0x23 behind the release code 0x52; after
                // switching to Press with page 4 and button 8, the same form gives 0x50 and 0x48.
                Assert.Equal(new byte[] { 0x42, 0x52, 0x23 }, Save(form, "bc_save"));
                Assert.Equal(DialogResult.OK, form.DialogResult);
                Ui.Get<RadioButton>(form, "bc_rdoPress").Checked = true;
                Ui.Get<TextBox>(form, "bc_txtPageNo").Text = "4";
                Ui.Get<TextBox>(form, "bc_txtButtonNo").Text = "8";
                Assert.Equal(new byte[] { 0x42, 0x50, 0x48 }, Save(form, "bc_save"));
            }
        }

        [Fact]
        public void GotoCommandIsThePageForm()
        {
            using (ButtonCommand form = new ButtonCommand("3", ButtonCommandStates.None, true))
            {
                // The page form gives 0x50, the page number and a zero byte.
                Assert.Equal(new byte[] { 0x50, 0x03, 0x00 }, Save(form, "bc_save"));
            }
        }

        /// <summary>
        /// Pages 5 and 0, button 9, a non-number and an empty button are each refused with exactly
        /// one message box.
        /// </summary>
        [Theory]
        [InlineData("5", "1")]
        [InlineData("0", "1")]
        [InlineData("1", "9")]
        [InlineData("x", "1")]
        [InlineData("1", "")]
        public void ButtonCommandRefusesPagesAndButtonsPastTheLimits(string page, string button)
        {
            using (ButtonCommand form = new ButtonCommand("11", ButtonCommandStates.Press, false))
            {
                form.Show();
                Ui.Get<TextBox>(form, "bc_txtPageNo").Text = page;
                Ui.Get<TextBox>(form, "bc_txtButtonNo").Text = button;
                Assert.Equal(1, Ui.ClosingBoxes(() => Ui.Click(form, "bc_save")));
                Assert.Null(form.CommandStream);
                Assert.NotEqual(DialogResult.OK, form.DialogResult);
            }
        }

        /// <summary>
        /// Builds a shown lamp form for target 0x23 with the given stored code, group, seconds and
        /// colour; all zero opens it blank.
        /// </summary>
        private static LampCommand Lamp(byte command = 0, byte group = 0, byte seconds = 0, ushort color = 0)
        {
            LampCommand form = new LampCommand(0x23, "1", command, group, seconds, color, new Hashtable());
            form.Show();
            return form;
        }

        private static void Tick(Form form, params string[] boxes)
        {
            foreach (string box in boxes)
            {
                Ui.Get<CheckBox>(form, box).Checked = true;
            }
        }

        [Fact]
        public void LampCommandBuildsEachAction()
        {
            using (LampCommand form = Lamp())
            {
                // The action ticked last decides the code on target 0x23: Reset gives 0x52, Set
                // 0x4F and Lock 0x4C.
                Tick(form, "lc_chkReset");
                Assert.Equal(new byte[] { 0x4C, 0x52, 0x23 }, Save(form, "lc_save"));
                Tick(form, "lc_chkSet");
                Assert.Equal(new byte[] { 0x4C, 0x4F, 0x23 }, Save(form, "lc_save"));
                Tick(form, "lc_chkLock");
                Assert.Equal(new byte[] { 0x4C, 0x4C, 0x23 }, Save(form, "lc_save"));
                // With Group ticked the target byte becomes the group number 7; Lock keeps 0x4C,
                // while Reset on a group becomes 0x47.
                Tick(form, "lc_chkGroup");
                Ui.Get<TextBox>(form, "lc_txtGroupNo").Text = "7";
                Assert.Equal(new byte[] { 0x4C, 0x4C, 0x07 }, Save(form, "lc_save"));
                Tick(form, "lc_chkReset", "lc_chkGroup");
                Assert.Equal(new byte[] { 0x4C, 0x47, 0x07 }, Save(form, "lc_save"));
                // All unticks Group and targets 0xFF; Blink then adds its seconds as a fourth
                // byte.
                Tick(form, "lc_chkAll");
                Assert.False(Ui.Get<CheckBox>(form, "lc_chkGroup").Checked);
                Assert.Equal(new byte[] { 0x4C, 0x52, 0xFF }, Save(form, "lc_save"));
                Tick(form, "lc_chkBlink");
                Ui.Get<NumericUpDown>(form, "lc_blinkSeconds").Value = 5;
                Assert.Equal(new byte[] { 0x4C, 0x42, 0xFF, 0x05 }, Save(form, "lc_save"));
            }
        }

        [Fact]
        public void LampCommandWithNothingTickedBuildsNothing()
        {
            using (LampCommand form = Lamp())
            {
                // With no action ticked, save builds no stream.
                Assert.Null(Save(form, "lc_save"));
            }
        }

        [Fact]
        public void LampCommandRefusesAGroupThatIsNotAByte()
        {
            using (LampCommand form = Lamp())
            {
                Tick(form, "lc_chkReset", "lc_chkGroup");
                // 256 does not fit the one group byte, so save shows one message box and builds
                // nothing.
                Ui.Get<TextBox>(form, "lc_txtGroupNo").Text = "256";
                Assert.Equal(1, Ui.ClosingBoxes(() => Ui.Click(form, "lc_save")));
                Assert.Null(form.CommandStream);
                Assert.NotEqual(DialogResult.OK, form.DialogResult);
            }
        }

        [Fact]
        public void LampBlinkTakesThePlaceOfColour()
        {
            using (LampCommand form = Lamp())
            {
                // Ticking Colour opens the colour dialog, closed here unchanged.
                Assert.Equal(1, Ui.ClosingBoxes(() => Tick(form, "lc_chkColor")));
                // Blink unticks Colour, and its seconds default to 0 as the fourth byte.
                Tick(form, "lc_chkBlink");
                Assert.False(Ui.Get<CheckBox>(form, "lc_chkColor").Checked);
                Assert.Equal(new byte[] { 0x4C, 0x42, 0x23, 0x00 }, Save(form, "lc_save"));
            }
        }

        [Fact]
        public void StoredLampCommandsReopen()
        {
            // Code 0x47 reopens with Reset ticked and group 9, 0x4C with Group ticked, 0x42 keeps
            // 12 seconds and 0x43 keeps colour 0xFC08 as bytes FC 08; each saves back unchanged.
            using (LampCommand form = Lamp(0x47, 9))
            {
                Assert.True(Ui.Get<CheckBox>(form, "lc_chkReset").Checked);
                Assert.Equal(new byte[] { 0x4C, 0x47, 0x09 }, Save(form, "lc_save"));
            }
            using (LampCommand form = Lamp(0x4C, 4))
            {
                Assert.True(Ui.Get<CheckBox>(form, "lc_chkGroup").Checked);
                Assert.Equal(new byte[] { 0x4C, 0x4C, 0x04 }, Save(form, "lc_save"));
            }
            using (LampCommand form = Lamp(0x42, 0xFF, 12))
            {
                Assert.Equal(new byte[] { 0x4C, 0x42, 0xFF, 0x0C }, Save(form, "lc_save"));
            }
            using (LampCommand form = Lamp(0x43, 0x23, 0, 0xFC08))
            {
                Assert.Equal(new byte[] { 0x4C, 0x43, 0x23, 0xFC, 0x08 }, Save(form, "lc_save"));
            }
        }

        /// <summary>
        /// Builds a shown serial form in ASCII or raw mode with the descriptor name and text filled
        /// in.
        /// </summary>
        private static SerialCommand Serial(string name, string text, bool ascii = true)
        {
            SerialCommand form = new SerialCommand(null, ascii, 0);
            form.Show();
            Ui.Get<TextBox>(form, "sc_txtDescriptor").Text = name;
            Ui.Get<TextBox>(form, "sc_txtascii").Text = text;
            return form;
        }

        [Fact]
        public void SerialCommandPacksNameAndEscapes()
        {
            using (SerialCommand form = Serial("Go", @"AB\0D\r\n\7f"))
            {
                // The first byte 0x43 marks channel A and the second counts the bytes after it: G,
                // o, the zero terminator, A, B, then the escapes \0D, \r, \n and \7f as one byte
                // each, 9 in all. Channel B gives 0x63, and with no text the count is 3.
                Assert.Equal(new byte[] { 0x43, 9, 0x47, 0x6F, 0, 0x41, 0x42, 0x0D, 0x0D, 0x0A, 0x7F }, Save(form, "sc_save"));
                Tick(form, "sc_chkChannelB");
                Ui.Get<TextBox>(form, "sc_txtascii").Text = "";
                Assert.Equal(new byte[] { 0x63, 3, 0x47, 0x6F, 0 }, Save(form, "sc_save"));
            }
        }

        [Fact]
        public void SerialCommandTogglesAsciiAndRaw()
        {
            using (SerialCommand form = Serial("", @"A B\0D"))
            {
                CheckBox ascii = Ui.Get<CheckBox>(form, "sc_asciiMode");
                ascii.Checked = false;
                // Leaving ASCII mode shows every byte, the space included, as a backslash and two
                // hex digits; switching back restores the readable text.
                Assert.Equal(@"\41\20\42\0D", Ui.Get<TextBox>(form, "sc_txtascii").Text);
                Assert.False(form.AsciiMode);
                ascii.Checked = true;
                Assert.Equal(@"A B\0D", Ui.Get<TextBox>(form, "sc_txtascii").Text);
            }
            // An escape after \r or \n starts afresh, and a backslash stays escaped.
            using (SerialCommand form = Serial("Hi", @"\48\5C\69\r\0A", false))
            {
                Ui.Get<CheckBox>(form, "sc_asciiMode").Checked = true;
                Assert.Equal(@"H\5Ci\r\0A", Ui.Get<TextBox>(form, "sc_txtascii").Text);
                // H, i and the terminator plus five payload bytes give the count 8.
                Assert.Equal(new byte[] { 0x43, 8, 0x48, 0x69, 0, 0x48, 0x5C, 0x69, 0x0D, 0x0A }, Save(form, "sc_save"));
            }
        }

        [Fact]
        public void StoredSerialCommandReopensAndSavesTheSame()
        {
            // Channel B with count 7: Go and its terminator, then A, 0x5C, 0x1B and 0x0D, which
            // reopen as escapes.
            byte[] stored = { 0x63, 7, 0x47, 0x6F, 0, 0x41, 0x5C, 0x1B, 0x0D };
            using (SerialCommand form = new SerialCommand(null, true, 0))
            {
                form.Show();
                Assert.True(form.LoadSerialCommand(stored, true));
                Assert.Equal("Go", Ui.Get<TextBox>(form, "sc_txtDescriptor").Text);
                Assert.Equal(@"A\5C\1B\0D", Ui.Get<TextBox>(form, "sc_txtascii").Text);
                Assert.True(form.ChannelB);
                Assert.Equal(stored, Save(form, "sc_save"));
            }
        }

        [Fact]
        public void SerialCommandListsTheTemplatesAndPicksOne()
        {
            // The entry named Template_Name supplies the file label and is kept out of the command
            // list, so only Power is listed.
            List<XmlCommand> commands = new List<XmlCommand>
            {
                new XmlCommand { Name = "Template_Name", Command = "projector.xml" },
                new XmlCommand { Name = "Power", Command = @"PWR\0D" }
            };
            using (SerialCommand form = new SerialCommand(commands, true, 0))
            {
                form.Show();
                ListBox list = Ui.Get<ListBox>(form, "sc_lbCmdList");
                Assert.Equal("projector.xml", Ui.Get<Label>(form, "sc_lblCmdFile").Text);
                Assert.Equal(new[] { "Power" }, new[] { list.Items[0].ToString() });
                Assert.Single(list.Items);
            }
            // With no templates the list is disabled, even before the form is shown.
            using (SerialCommand form = new SerialCommand(null, true, 0))
            {
                Assert.False(Ui.Get<ListBox>(form, "sc_lbCmdList").Enabled);
            }
        }

        [Fact]
        public void PageTitleCommandCarriesPageSchemeAndTitle()
        {
            // Schemes 0 and 300; GetSchemeIndex picks the second for ID 300.
            List<SchemeItem> schemes = new List<SchemeItem> { new SchemeItem(0, "p/default.sch"), new SchemeItem(300, "p/blue_300.sch") };
            using (pt_dialog form = new pt_dialog(2, "Home", Helper.GetSchemeIndex(schemes, 300), schemes))
            {
                Assert.Equal("blue_300.sch", Ui.Get<ComboBox>(form, "pt_cbScheme").Text);
                // Byte 1 counts the 15 bytes after it; page 2 follows 0x08, scheme 300 sits
                // big-endian as 01 2C, and Home ends with a zero byte. The pre-stream uses 0x16
                // and counts 6.
                byte[] expected = { 0x00, 0x0F, 0x08, 0x02, 0, 0, 0, 0, 0x01, 0x2C, 0, 0, 0x48, 0x6F, 0x6D, 0x65, 0 };
                Assert.Equal(expected, Save(form, "pt_save"));
                Assert.Equal("Home", form.Title);
                Assert.Equal(new byte[] { 0x00, 0x06, 0x16, 0x02, 0, 0, 0, 0 }, form.GetCommandPreStream());
            }
            using (pt_dialog form = new pt_dialog(1, "Page Title", 0, schemes))
            {
                // The title Page Title is saved as empty, so only its terminator follows, the
                // count drops to 11 and Title reads back empty.
                Assert.Equal(new byte[] { 0x00, 0x0B, 0x08, 0x01, 0, 0, 0, 0, 0, 0, 0, 0, 0 }, Save(form, "pt_save"));
                Assert.Equal("", form.Title);
            }
            // A scheme ID that the project lacks selects nothing, and Save refuses.
            Assert.Equal(-1, Helper.GetSchemeIndex(schemes, 5));
            using (pt_dialog form = new pt_dialog(1, "Home", Helper.GetSchemeIndex(schemes, 5), schemes))
            {
                form.Show();
                Assert.Equal(1, Ui.ClosingBoxes(() => Ui.Click(form, "pt_save")));
                Assert.Null(form.CommandStream);
                Assert.NotEqual(DialogResult.OK, form.DialogResult);
            }
        }
    }
}
