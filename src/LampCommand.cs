/*
 * Runs a modal dialog that edits one lamp command and, on Ok, packs the choice into a short byte
 * array exposed through CommandStream. The constructor splits the packed page/button byte, turns
 * the current command byte into checkbox states and restores the blink seconds or colour. The
 * CheckedChanged handlers then keep the boxes consistent: ticking any one of Reset, Set, Blink,
 * Colour and Lock clears the other four, and each handler enables only the targets its command
 * allows. Save checks the page, button and group text, then GetCommandStream writes a colour
 * block, a command block, or both in that order.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

namespace TelneRio
{
    public partial class LampCommand : Form
    {
        /// <summary>
        /// _pageNumber and _buttonNumber start as the two nibbles of the packed button byte. Save
        /// overwrites them with the parsed text before they are packed back as page&lt;&lt;4 |
        /// button.
        /// </summary>
        private int _pageNumber;
        private int _buttonNumber;
        private int _groupNumber;
        /// <summary>
        /// Holds the colour picked in the ColorDialog or restored from the stored command;
        /// GetCommandStream encodes it into two bytes.
        /// </summary>
        private Color _color;
        private byte [] _commandStream;
        /// <summary>
        /// Passed with the stored colour value to Helper.UnConvertColor.
        /// </summary>
        private Hashtable _colorTable;

        /// <summary>
        /// buttonNumber packs the page in its high nibble and the button in its low one, so 0x23
        /// gives page 2, button 3. Values above 4 and 8 are clamped, so 0x5A gives page 4, button
        /// 8. groupNumber must parse as an int, or int.Parse throws before the form is built.
        /// </summary>
        public LampCommand(byte buttonNumber, string groupNumber, byte currentCommand, byte currentGroup, byte seconds, ushort color, Hashtable colorTable)
        {
            _colorTable = colorTable;
            _buttonNumber = buttonNumber & 0xf;
            _pageNumber = buttonNumber >> 4;
            _groupNumber = int.Parse(groupNumber);
            _commandStream = null;
            if (_buttonNumber > 8) _buttonNumber = 8;
            if (_pageNumber > 4) _pageNumber = 4;
            InitializeComponent();
            lc_txtButtonNo.Text = _buttonNumber.ToString();
            lc_txtPageNo.Text = _pageNumber.ToString();
            lc_txtGroupNo.Text = _groupNumber.ToString();
            // The group controls start disabled. The Reset and Lock handlers, which fire as the
            // boxes below are set, enable them when needed.
            lc_chkGroup.Enabled = false;
            lc_txtGroupNo.Enabled = false;
            // At most one of these six comparisons holds, so at most one box is ticked and only
            // its CheckedChanged handler runs. The Colour handler returns early here because
            // _configLoad is still true.
            lc_chkReset.Checked = (currentCommand == 0x52);
            lc_chkSet.Checked = (currentCommand == 0x4f);
            lc_chkBlink.Checked = (currentCommand == 0x42);
            lc_chkColor.Checked = (currentCommand == 0x43);
            lc_chkGroup.Checked = (currentCommand == 0x47);
            lc_chkLock.Checked = (currentCommand == 0x4c);
            lc_chkAll.Checked = (currentGroup == 0xff);
            // A stored group command reopens as Group plus Reset, the pair GetCommandStream turns
            // back into 0x47. Ticking Reset keeps Group ticked because Lock is already clear, so
            // no Lock handler fires.
            if (lc_chkGroup.Checked) {
                lc_txtGroupNo.Text = currentGroup.ToString();
                lc_chkReset.Checked = true;
            }
            // A stored lock command reopens with Group ticked and the group number shown, which
            // GetCommandStream writes back as 0x4c followed by the group byte.
            if (lc_chkLock.Checked) {
                lc_txtGroupNo.Text = currentGroup.ToString();
                lc_chkGroup.Checked = true;
            }

            if (lc_chkColor.Checked) {
                lc_txtColor.BackColor = Helper.UnConvertColor(_colorTable, color);
                _color = lc_txtColor.BackColor;
            }
            // seconds must lie between the control's Minimum and Maximum, which the designer
            // leaves at their defaults of 0 and 100, or setting Value throws.
            if (lc_chkBlink.Checked) {
                lc_blinkSeconds.Value = seconds;
            }
            // From here on, ticking Colour opens the ColorDialog.
            _configLoad = false;
        }

        /// <summary>
        /// Null until Ok is pressed with at least one command box ticked; read it after ShowDialog
        /// returns OK.
        /// </summary>
        public byte [] CommandStream {
            get {return _commandStream;}
        }

        /// <summary>
        /// Each failed check shows a message, selects the offending box and returns, leaving the
        /// dialog open and CommandStream unchanged. Page and button are checked even when Apply to
        /// All or Group leaves them unused.
        /// </summary>
        private void lc_save_Click(object sender, EventArgs e)
        {
            try {
                _pageNumber = int.Parse(lc_txtPageNo.Text);
                if (_pageNumber < 1 || _pageNumber > 4) {
                    MessageBox.Show("Invalid Page Number, should be 1-4.", "ERROR", MessageBoxButtons.OK);
                    lc_txtPageNo.Focus(); lc_txtPageNo.SelectAll();  return;
                }
            }
            catch (Exception) {
                MessageBox.Show("Invalid Page Number Format, should be 1-4.", "ERROR", MessageBoxButtons.OK);
                lc_txtPageNo.Focus(); lc_txtPageNo.SelectAll();  return;
            }
            try {
                _buttonNumber = int.Parse(lc_txtButtonNo.Text);
                if (_buttonNumber < 1 || _buttonNumber > 8) {
                    MessageBox.Show("Invalid Button Number, should be 1-8.", "ERROR", MessageBoxButtons.OK);
                    lc_txtButtonNo.Focus(); lc_txtButtonNo.SelectAll();  return;
                }
            }
            catch (Exception) {
                MessageBox.Show("Invalid Button Number Format, should be 1-8.", "ERROR", MessageBoxButtons.OK);
                lc_txtButtonNo.Focus(); lc_txtButtonNo.SelectAll();  return;
            }
            try {
                // The parsed value is discarded. The check only guarantees that the later
                // byte.Parse of the same text in GetCommandStream succeeds.
                if (lc_chkGroup.Checked) byte.Parse(lc_txtGroupNo.Text);
            }
            catch (Exception) {
                MessageBox.Show("Invalid Group Number Format, should be 0-255.", "ERROR", MessageBoxButtons.OK);
                lc_txtGroupNo.Focus(); lc_txtGroupNo.SelectAll();  return;
            }
            GetCommandStream(ref _commandStream);
            // Setting DialogResult closes the modal dialog with OK.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// length is 1 plus 2 for a Reset, Set or Lock block, 3 for Blink and 4 for Colour. For a
        /// single block this gives 3, 4 or 5 bytes, matching the bytes written below.
        /// </summary>
        private void GetCommandStream(ref byte [] commandStream)
        {
            int i = 0;
            int length = 1;
            if (lc_chkReset.Checked || lc_chkSet.Checked || lc_chkLock.Checked)  length += 2;
            if (lc_chkBlink.Checked) length += 3;
            if (lc_chkColor.Checked) length += 4;
            // With no command box ticked, nothing is allocated, so the caller's array is left as
            // it was, which is null on a first save.
            if (length == 1) return;

            commandStream = new byte [length];
            if (lc_chkColor.Checked) {
                commandStream[i++] = 0x4c;
                commandStream[i++] = 0x43;
                if (lc_chkAll.Checked)
                    commandStream[i++] = 0xff;
                else
                    commandStream[i++] = (byte)((_pageNumber << 4) | _buttonNumber);

                // Packs the colour as 5 bits red, 6 green and 5 blue. For example, R=0xFF, G=0x6C,
                // B=0x10 gives 0xF8|0x03=0xFB, then 0x60|0x02=0x62.
                commandStream[i++] = (byte)((_color.R & 0xf8) | (_color.G >> 5));
                commandStream[i++] = (byte)(((_color.G << 3) & 0xe0) | (_color.B >> 3));
            }
             // The command byte is chosen in order: Blink, then Group (0x4c with Lock, otherwise
             // 0x47), then Lock, Set and finally Reset. The values match those the constructor
             // decodes.
             if (lc_chkBlink.Checked || lc_chkReset.Checked || lc_chkSet.Checked || lc_chkLock.Checked) {
                commandStream[i++] = 0x4c;
                if (lc_chkBlink.Checked) {
                    commandStream[i++] = 0x42;
                }
                else if (lc_chkGroup.Checked) {
                    if (lc_chkLock.Checked) 
                        commandStream[i++] = 0x4c;
                    else
                        commandStream[i++] = 0x47;
                }
                else if (lc_chkLock.Checked) {
                    commandStream[i++] = 0x4c;
                }
                else if (lc_chkSet.Checked) {
                    commandStream[i++] = 0x4f;
                }
                else {
                    commandStream[i++] = 0x52;
                }
                // The target byte is FF for all, the raw group number, or page<<4 | button; page 2
                // button 3 gives 0x23. Save has checked that the group text parses as a byte.
                if (lc_chkAll.Checked) {
                    commandStream[i++] = 0xff;
                }
                else if (lc_chkGroup.Checked) {
                    commandStream[i++] = byte.Parse(lc_txtGroupNo.Text);
                }
                else {
                    // Page and button are reparsed from the boxes. Save has already held them to
                    // 1-4 and 1-8, so byte.Parse succeeds.
                    _pageNumber = byte.Parse(lc_txtPageNo.Text);
                    _buttonNumber = byte.Parse(lc_txtButtonNo.Text);
                    commandStream[i++] = (byte) ((_pageNumber << 4) | _buttonNumber);
                }
                // The seconds byte is parsed from the NumericUpDown's text.
                if (lc_chkBlink.Checked)
                    commandStream[i++] =  byte.Parse(lc_blinkSeconds.Text);
            }
        }

        /// <summary>
        /// Leaves _commandStream untouched.
        /// </summary>
        private void lc_cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Clearing Reset, Lock and Group fires their handlers, which re-enable Set, Colour and the
        /// page and button boxes. Colour is cleared too, as Colour clears Blink.
        /// </summary>
        private void lc_chkBlink_CheckedChanged(object sender, EventArgs e)
        {
            if (((CheckBox) sender).Checked) {
                lc_chkReset.Checked = false;
                lc_chkSet.Checked = false;
                lc_chkLock.Checked = false;
                lc_chkColor.Checked = false;
                lc_chkGroup.Checked = false;
                lc_chkGroup.Enabled = false;
                // Unticking Blink runs no branch here, so the seconds box stays enabled.
                lc_blinkSeconds.Enabled = true;
            }

        }

        /// <summary>
        /// Group may only go with Reset or Lock. So ticking Reset enables the Group box, and
        /// clearing Reset disables and unticks Group, whose handler then re-enables the page and
        /// button boxes.
        /// </summary>
        private void lc_chkReset_CheckedChanged(object sender, EventArgs e)
        {
            if (((CheckBox) sender).Checked) {
                lc_chkBlink.Checked = false;
                lc_blinkSeconds.Enabled = false;
                // Clearing Lock runs its handler, which unticks and disables Group, so the enable
                // has to follow it. Switching from Lock to Reset therefore leaves Group unticked
                // but available.
                lc_chkLock.Checked = false;
                lc_chkGroup.Enabled = true;
                lc_chkSet.Checked = false;
                lc_chkColor.Checked = false;
            }
            else {
                lc_chkGroup.Enabled = false;
                lc_chkGroup.Checked = false;
            }
        }

        /// <summary>
        /// Starts true, and the constructor sets it false at its end, so the handler below skips
        /// the dialog while a stored colour command is being restored.
        /// </summary>
        bool _configLoad = true;
        private void lc_chkColor_CheckedChanged(object sender, EventArgs e)
        {
            if (_configLoad) return;
            if (lc_chkColor.Checked) {
                lc_chkReset.Checked = false;
                lc_chkLock.Checked = false;
                lc_chkSet.Checked = false;
                lc_chkBlink.Checked = false;
                lc_blinkSeconds.Enabled = false;
                lc_chkGroup.Checked = false;
                lc_chkGroup.Enabled = false;
                lc_blinkSeconds.Enabled = false;
            }
            else
                return;

            // If the dialog is cancelled, _color and the swatch keep their previous value.
            ColorDialog dlg = new ColorDialog();
            if (dlg.ShowDialog() == DialogResult.OK) {
                lc_txtColor.BackColor = dlg.Color;
                _color = dlg.Color;
            }
        }

        /// <summary>
        /// Shared by the page and button boxes, with a limit of 4 for the page and 8 for the
        /// button. A value turns red with a beep if it fails to parse, is 0 or exceeds the limit,
        /// so "5" turns the page box red but leaves the button box normal.
        /// </summary>
        private void lc_txtNumber_TextChanged(object sender, EventArgs e)
        {
            int val;
            int limit = 4;
            if (sender == lc_txtButtonNo) limit = 8;

            try {
                val = int.Parse(((TextBox) sender).Text);
                if (val == 0 || val > limit) throw new Exception();
                ((TextBox)sender).ForeColor = System.Drawing.SystemColors.ControlText;
            }
            catch (Exception) {
                ((TextBox)sender).ForeColor = Color.Red;
                System.Media.SystemSounds.Beep.Play();
            }
        }

        /// <summary>
        /// Group targets a group number instead of a page and button, and allows only Reset or
        /// Lock. Ticking it clears Apply to All and disables Blink, Set and Colour. Unticking
        /// restores those and the page and button boxes, and enables the seconds box whether or not
        /// Blink is ticked.
        /// </summary>
        private void lc_chkGroup_CheckedChanged(object sender, EventArgs e)
        {
            if (lc_chkGroup.Checked) {
                lc_chkAll.Checked = false;
                lc_txtGroupNo.Enabled = true;
                lc_txtPageNo.Enabled = false;
                lc_txtButtonNo.Enabled = false;
                lc_chkBlink.Enabled = false;
                lc_blinkSeconds.Enabled = false;
                lc_chkColor.Enabled = false;
                lc_chkSet.Enabled = false;
                lc_chkBlink.Checked = false;
                lc_chkSet.Checked = false;
                lc_chkColor.Checked = false;
                lc_blinkSeconds.Enabled = false;
            }
            else {
                lc_chkBlink.Enabled = true;
                lc_blinkSeconds.Enabled = true;
                lc_blinkSeconds.Enabled = true;
                lc_chkColor.Enabled = true;
                lc_chkSet.Enabled = true;
                lc_txtGroupNo.Enabled = false;
                lc_txtPageNo.Enabled = true;
                lc_txtButtonNo.Enabled = true;
            } 
        }

        /// <summary>
        /// Apply to All sends 0xff as the target, so the group, page and button inputs are
        /// disabled. Unticking enables Group only when Reset or Lock is ticked, matching their
        /// handlers.
        /// </summary>
        private void lc_chkAll_CheckedChanged(object sender, EventArgs e)
        {
            if (lc_chkAll.Checked) {
                lc_chkGroup.Checked = false;
                lc_chkGroup.Enabled = false;
                lc_txtGroupNo.Enabled = false;
                lc_txtPageNo.Enabled = false;
                lc_txtButtonNo.Enabled = false;
            }
            else {
                if (lc_chkReset.Checked || lc_chkLock.Checked)
                    lc_chkGroup.Enabled = true;   
                lc_txtPageNo.Enabled = true;
                lc_txtButtonNo.Enabled = true;
            } 
        }

        /// <summary>
        /// Group is enabled after Reset is cleared, because Reset's handler disables Group as it is
        /// unticked.
        /// </summary>
        private void lc_chkLock_CheckedChanged(object sender, EventArgs e)
        {
            if (lc_chkLock.Checked) {
                lc_chkReset.Checked = false;
                lc_chkSet.Checked = false;
                lc_chkBlink.Checked = false;
                lc_blinkSeconds.Enabled = false;
                lc_chkColor.Checked = false;
                lc_chkGroup.Enabled = true;
            }
            else {
                lc_chkGroup.Checked = false;
                lc_chkGroup.Enabled = false;
            }
        }

        /// <summary>
        /// Set cannot target a group, so Group is disabled. Unticking Set changes nothing else.
        /// </summary>
        private void lc_chkSet_CheckedChanged(object sender, EventArgs e)
        {
            if (lc_chkSet.Checked) {
                lc_chkReset.Checked = false;
                lc_chkBlink.Checked = false;
                lc_blinkSeconds.Enabled = false;
                lc_chkColor.Checked = false;
                lc_chkGroup.Enabled = false;
                lc_chkLock.Checked = false;
            }
        }

        /// <summary>
        /// Pulls focus back to the page box with a beep while its text fails the same test as
        /// lc_txtNumber_TextChanged with a limit of 4.
        /// </summary>
        private void lc_txtPageNo_Leave(object sender, EventArgs e)
        {
            int val;
                if (!int.TryParse(lc_txtPageNo.Text, out val) || val == 0 || val > 4) {
                    lc_txtPageNo.Focus();
                    System.Media.SystemSounds.Beep.Play();
                }
        }

        /// <summary>
        /// Same rule for the button box, with a limit of 8.
        /// </summary>
        private void lc_txtButtonNo_Leave(object sender, EventArgs e)
        {
                int val;
                    if (!int.TryParse(lc_txtButtonNo.Text, out val) || val == 0 || val > 8) {
                        lc_txtButtonNo.Focus();
                        System.Media.SystemSounds.Beep.Play();
                    }
        }


    }
}
