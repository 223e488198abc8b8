/*
 * Dialog for editing one serial command: a name, the command bytes typed as text, and a channel
 * flag. Either LoadSerialCommand fills the boxes from a stored stream, or a template is picked
 * from the list by double-click. The ASCII Mode box switches the text between plain characters and
 * \XX hex escapes. Pressing Ok parses the text into _serialCommand, packs type, length, name and
 * data into CommandStream and sets DialogResult.OK, so callers read CommandStream, ChannelB and
 * AsciiMode after that.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace TelneRio
{
    public partial class SerialCommand : Form
    {
        /// <summary>
        /// Stays null until sc_save_Click builds it, so CommandStream returns null after Cancel.
        /// </summary>
        private byte[] _commandStream;      // full stream to be saved
        /// <summary>
        /// Holds at most 64 bytes. On save it holds type and flags in the first two, then the
        /// parsed data; on load it holds everything after the two header bytes.
        /// </summary>
        private byte[] _serialCommand;      // raw serial bytes only
        private int _commandLength;         // commandstream length

        private bool _asciiMode;
        private int _version;

        private const int COMMAND_BLOCK_SIZE = 8;
        private const int MAX_COMMAND_SIZE = 32;


        public SerialCommand(List<XmlCommand> templateCommands, bool asciiMode, int version)
        {
            _serialCommand = new byte[64];
            _commandLength = 0;
            _version = version;

            _asciiMode = asciiMode;

            // Must run before the checkbox assignments below, since it creates the controls and
            // wires sc_asciiMode_CheckedChanged.
            InitializeComponent();

            // When asciiMode is true this raises CheckedChanged while the command box is still
            // empty, so the conversion leaves it empty.
            sc_asciiMode.Checked = _asciiMode;
            sc_chkChannelB.Checked = false;

            // Without templates the list is disabled and the file label hidden.
            if (templateCommands == null)
            {
                sc_lbCmdList.Enabled = false;
                sc_lblCmdFile.Visible = false;
                return;
            }

            // Load the template values into the ListBox
            foreach (XmlCommand cmd in templateCommands)
            {
                ListBoxItem item = new ListBoxItem(cmd.Name, cmd.Command);
                // An entry named Template_Name is not a command; its value labels the list
                // instead.
                if (item.Name == "Template_Name")
                {
                    sc_lblCmdFile.Text = item.Value;
                }
                else
                {
                    sc_lbCmdList.Items.Add(item);
                }
            }
        }

        /****************************************************
         * PROPERTIES
         ****************************************************/

        public bool AsciiMode
        {
            get { return _asciiMode; }
        }

        public bool ChannelB
        {
            get
            {
                // Read from the checkbox each time, so it reflects the latest load or user click.
                return sc_chkChannelB.Checked;
            }
        }

        public byte[] CommandStream
        {
            get { return _commandStream; }
        }

        /****************************************************
         * METHODS
         ****************************************************/

        public bool LoadSerialCommand(byte[] commandData, bool isASCII)
        {
            String shown;
            StringBuilder s = new StringBuilder();
            bool namePortion = true;

            // Skips the type and length bytes at indexes 0 and 1; commandData must hold 2 to 66
            // bytes to fit the 64-byte buffer.
            Array.Copy(commandData, 2, _serialCommand, 0, commandData.Length - 2);
            _commandLength = commandData.Length - 2;

            // A lowercase 'c' as type marks channel B, matching what sc_save_Click writes.
            sc_chkChannelB.Checked = (commandData[0] == 'c');
            // Bytes up to the first zero form the name, and the zero itself is dropped; the rest
            // go to the command box. E.g. 'A','B',0,0x0D gives name AB and text \0D. With no zero
            // the descriptor box is left unchanged.
            for (int k = 0; k < _commandLength; k++)
            {
                if (namePortion && _serialCommand[k] == 0)
                {
                    sc_txtDescriptor.Text = s.ToString();
                    namePortion = false;
                    continue;
                }
                if (namePortion)
                {
                    s.Append((char)_serialCommand[k]);
                    continue;
                }
                // In ASCII mode, bytes of 32 and above show as characters, but for the backslash
                // that starts an escape. Every other byte shows as a two-digit hex escape, e.g.
                // 0x0D as \0D.
                if (_serialCommand[k] >= ' ' && isASCII && _serialCommand[k] != '\\')
                {
                    shown = Char.ToString((char)_serialCommand[k]);
                }
                else
                {
                    shown = "\\" + _serialCommand[k].ToString("X2");
                }
                // Appends to whatever the box already holds.
                sc_txtascii.Text += shown;
            }

            // Always returns true.
            return true;
        }

        /****************************************************
         * EVENTS
         ****************************************************/

        private void sc_cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void sc_save_Click(object sender, EventArgs e)
        {
            int index = 0;

            // Type byte: 'c' for channel B, 'C' otherwise.
            if (sc_chkChannelB.Checked)
            {
                _serialCommand[index++] = (byte)'c';
            }
            else
            {
                _serialCommand[index++] = (byte)'C';
            }

            _serialCommand[index++] = 0x00;       // Flags 

            if (sc_txtascii.Text.Length > 0)
            {
                byte c;
                // The text is parsed in raw form. \r and \n give 0x0D and 0x0A, any other
                // backslash takes the next two characters as hex, and other characters are stored
                // as their low byte. E.g. A\0D gives 0x41, 0x0D.
                for (int k = 0; k < sc_txtascii.Text.Length; k++)
                {
                    c = (byte)sc_txtascii.Text[k];
                    if (c == '\\')
                    {
                        // A trailing backslash or a hex escape with fewer than two characters
                        // throws here, as does text yielding more than 62 data bytes.
                        if (sc_txtascii.Text[k + 1] == 'r' || sc_txtascii.Text[k + 1] == 'n')
                        {
                            if (sc_txtascii.Text[k + 1] == 'n')
                            {
                                _serialCommand[index++] = 0x0A;
                            }
                            else
                            {
                                _serialCommand[index++] = 0x0D;
                            }
                            k++;
                        }
                        else
                        {
                            String s = sc_txtascii.Text.Substring(k + 1, 2);
                            _serialCommand[index++] = Byte.Parse(s, System.Globalization.NumberStyles.HexNumber);
                            k += 2;
                        }
                    }
                    else
                    {
                        _serialCommand[index++] = c;
                    }
                }
            }
            // Counts type and flags plus the data bytes.
            _commandLength = index;

            // Build full command block
            _commandStream = new byte[_commandLength + sc_txtDescriptor.TextLength + 1];
            // Description
            Array.Copy(System.Text.Encoding.ASCII.GetBytes(sc_txtDescriptor.Text), 0, _commandStream, 2,
                                                            sc_txtDescriptor.TextLength);
            _commandStream[_commandStream.Length - 1] = 0;

            // Data starts after the two header bytes, the name and one separator byte, which stays
            // zero from allocation. E.g. name AB and text \0D give length 6 and bytes
            // 'C',4,'A','B',0,0x0D, with the data at offset 5, which LoadSerialCommand reads back
            // as AB and \0D.
            int offset = sc_txtDescriptor.TextLength + 3;
            _commandStream[0] = _serialCommand[0];  // type
            // Counts every byte after the two header bytes: data, name and separator. The cast
            // wraps above 255.
            _commandStream[1] = (byte)(_commandLength - 2 + sc_txtDescriptor.TextLength + 1);

            // Raw serial command, flags and data
            Array.Copy(_serialCommand, 2, _commandStream, offset, _commandLength - 2);

            // Setting DialogResult closes a modally shown form and tells the caller that
            // CommandStream is ready.
            DialogResult = DialogResult.OK;
        }

        private void sc_lbCmdList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Null when the double-click comes with no item selected.
            ListBoxItem item = (ListBoxItem)sc_lbCmdList.SelectedItem;
            if (item == null)
            {
                return;
            }
            // The template text is copied as is, without conversion for the current ASCII Mode
            // setting.
            sc_txtascii.Text = item.Value;
            sc_txtDescriptor.Text = item.Name;
        }

        private void SerialCommand_Load(object sender, EventArgs e)
        {
            // Puts the cursor in the command box when the form opens.
            sc_txtascii.Select();
        }

        private void sc_asciiMode_CheckedChanged(object sender, EventArgs e)
        {
            _asciiMode = sc_asciiMode.Checked;

            // Converts escapes to text, so "\41\42\0D" becomes "AB\0D". \0A, \0D, \5C, \r and \n
            // stay escaped. Characters outside an escape are dropped, so the box must hold only
            // escapes.
            if (_asciiMode)
            {
                // Convert RAW to ASCII
                StringBuilder s = new StringBuilder();
                string cmd = "";
                int i = 0;
                int escapeLength = 0;
                string hexValue = "";
                char c = ' ';

                while (i < sc_txtascii.Text.Length)
                {
                    // escapeLength counts the backslash plus the characters taken after it, which
                    // s collects.
                    c = sc_txtascii.Text[i++];
                    if (c == '\\')
                    {
                        escapeLength++;
                    }
                    else if (escapeLength > 0)
                    {
                        s.Append(c);
                        escapeLength++;
                        // \r and \n end an escape after one character and are kept as written.
                        if (c == 'n' || c == 'r')
                        {
                            hexValue = "\\" + s.ToString();
                            cmd = cmd + hexValue;
                            escapeLength = 0;
                            s.Length = 0;
                        }
                        else if (escapeLength > 2)
                        {
                            escapeLength = 0;
                            hexValue = s.ToString();
                            // Line feed, carriage return and backslash stay escaped, as
                            // LoadSerialCommand also shows them; any other pair is read as hex and
                            // becomes one character.
                            if (hexValue == "0A" || hexValue == "0D" || hexValue.ToUpper() == "5C" ||
                                hexValue[0] == 'r' || hexValue[0] == 'n')
                            {
                                cmd = cmd + "\\" + hexValue;
                            }
                            else
                            {
                                // A pair that is not hex makes Convert.ToUInt32 throw.
                                cmd = cmd + Convert.ToChar(Convert.ToUInt32(s.ToString(), 16)).ToString();
                            }
                            s.Length = 0;
                        }
                    }
                }
                sc_txtascii.Text = cmd;
                return;
            }

            // Convert ASCII to RAW
            StringBuilder sb = new StringBuilder();
            int escapeChars = 0;
            string asciiString = sc_txtascii.Text;

            // A character outside an escape becomes \XX of its code, e.g. A becomes \41. A
            // backslash and the characters after it copy through until two more are seen or an r
            // or n ends the escape. E.g. AB\0D gives \41\42\0D.
            for (int i = 0; i < asciiString.Length; i++)
            {
                char c = asciiString[i];
                if (c == '\\' || escapeChars > 0)
                {
                    sb.Append(c);
                    escapeChars++;
                    if (escapeChars > 2 || c == 'n' || c == 'r') escapeChars = 0;
                }
                else
                {
                    sb.AppendFormat("\\{0:X2}", (int)c);
                }
            }

            sc_txtascii.Text = sb.ToString().Trim();
        }
    }
}
