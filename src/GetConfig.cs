/*
 * Fetches a unit's configuration script, bitmaps, fonts and splash image over a serial port and
 * hands each back to the caller as one byte array. The constructor opens the port at the normal
 * settings. Get Data sends a load-baud command, then runs a fetch for each checked item. Each
 * fetch calls UploadData, which sends a command, waits for an ACK, reopens the port at the load
 * settings, reads escaped frames through GetRxData, ACKs each one and joins the payloads.
 * RestorePortSettings then reopens the port at the normal settings. Frame state in _rxData,
 * _isEscape and _isValidRxFrame persists between GetRxData calls, so a frame split across several
 * reads is assembled piece by piece.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO.Ports;
using System.Threading;

namespace TelneRio
{
    public class GetConfig : Form
    {
        /// <summary>
        /// Size of _rxBuff.Data, and, multiplied by four (4096), the port's read buffer during
        /// uploads. Reads ask for at most FRAMEWORK_BLOCK_SIZE bytes, so they always fit in this
        /// buffer.
        /// </summary>
        private const short FRAMEWORK_BUFF_SIZE = 1024;  // Max frame structure
        /// <summary>
        /// Largest single read during an upload, and the divisor for the progress window's block
        /// total.
        /// </summary>
        private const short FRAMEWORK_BLOCK_SIZE = 514;
        
        // Protocol Management.
        private const byte SOH = 0x01;		// start of header
        private const byte EOT = 0x04;		// end of transmission
        /// <summary>
        /// An unescaped DLE makes the next byte literal, so SOH, EOT or DLE inside the data arrive
        /// as DLE followed by that byte.
        /// </summary>
        private const byte DLE = 0x10;		// data link escape
        private const byte ACK = 0x06;		// acknowledge

        /// <summary>
        /// Pairs a raw read buffer with the number of valid bytes in it; GetRxData walks only the
        /// first Len bytes.
        /// </summary>
        public struct T_FRAME
        {
            public UInt16 Len;						// Signed length different from static length struct
            public Byte[] Data;
        };

        private SerialSetup _serialConfig;
        private SerialPort _port;

        /// <summary>
        /// Joined upload results, including their leading size field. Each is null until its fetch
        /// succeeds and is what the public properties return.
        /// </summary>
        private byte[] _scriptData;
        private byte[] _bitmapData;
        private byte[] _fontData;
        private byte[] _splashData;

        /// <summary>
        /// _rxBuff is filled by every port read, including the single-byte reads that only wait for
        /// a reply.
        /// </summary>
        private T_FRAME _rxBuff;                       // Normal communication buffer
        private bool _isValidRxFrame;						// Signifies a possible valid frame for extraction
        private bool _isEscape;							// Escape data enable
        /// <summary>
        /// Kept between GetRxData calls together with _isEscape, so bytes of an unfinished frame
        /// carry over to the next read.
        /// </summary>
        private List<byte> _rxData;						// Constructed unescaped Received Buffer with CRC

        private IContainer components;
        private CheckBox gc_chkScript;
        private CheckBox gc_chkBitmaps;
        private CheckBox gc_chkFonts;
        private CheckBox gc_chkSplash;
        private Button gc_btnOK;
        private Button gc_btnCancel;
        private ListBox gc_lstFiles;
        private Label label1;
        private Label label2;
        private Button gc_btnGetData;
        private CheckBox gc_chkOverride;

        #region PROPERTIES
        /// <summary>
        /// Needs a SerialSetup whose Port is set; an empty Port leaves the form with no port and no
        /// receive buffers.
        /// </summary>
        public GetConfig(SerialSetup serialConfig)
        {
            InitializeComponent();
            _serialConfig = serialConfig;

            // With no port, or one that fails to open, _port is null, and Get Data reports that
            // instead of writing.
            if (_serialConfig.Port == "")
            {
                MessageBox.Show("No Serial Ports Found");
                return; //no port defined, drop
            }

            // A Read that gets no byte within the 2-second timeout throws, and the callers catch
            // this and show a message.
            _port = new SerialPort(serialConfig.Port, serialConfig.Baud, serialConfig.SerialParity, serialConfig.DataBits, serialConfig.SerialStopBits) { ReadTimeout = 2000, WriteTimeout = 1000 };

            _rxBuff = new T_FRAME {
                Data = new byte[FRAMEWORK_BUFF_SIZE]
            };
            _isValidRxFrame = false;
            _isEscape = false;
            _rxData = new List<byte>();

            // Save stays disabled until Get Data has run for at least one checked item.
            gc_btnOK.Enabled = false;
            try
            {
                _port.Open();
            }
            catch (Exception e)
            {
                MessageBox.Show(null, "Port open error: " + e.Message, "ERROR", MessageBoxButtons.OK);
                _port.Close();
                _port = null;
            }
        }

        public byte[] ConfigData
        {
            get
            {
                return _scriptData;
            }
        }

        public byte[] BitmapData
        {
            get
            {
                return _bitmapData;
            }
        }

        public byte[] FontData
        {
            get
            {
                return _fontData;
            }
        }

        public byte[] SplashData
        {
            get
            {
                return _splashData;
            }
        }

        /// <summary>
        /// Read when the dialog returns, this reflects the checkbox state at that moment.
        /// </summary>
        public bool GetOverride
        {
            get
            {
                return gc_chkOverride.Checked;
            }
        }
        #endregion

        #region DATA_PROCESSING
        /// <summary>
        /// Unescapes raw bytes into _rxData. An unescaped SOH restarts the frame and an unescaped
        /// DLE escapes the next byte. An unescaped EOT with at least two bytes collected ends the
        /// frame: the last two bytes are a CRC over the rest. On a match the CRC is stripped,
        /// _isValidRxFrame is set and the payload is returned. On a mismatch it returns null with
        /// the flag still false, so the caller reads again. If the bytes run out before an EOT, it
        /// returns what has been collected so far. For example, SOH 41 DLE 04 c1 c2 EOT yields 41
        /// 04 when the CRC of 41 04 equals c1 c2.
        /// </summary>
        private byte[] GetRxData(T_FRAME rawData)
        {
            byte[] retVal = null;
            int byteReadIndex = 0;
            // rawData is a struct copy, so counting Len down leaves _rxBuff.Len untouched.
            while (rawData.Len-- > 0)
            {
                switch (rawData.Data[byteReadIndex])
                {
                    case SOH:
                        if (_isEscape)
                        {
                            _rxData.Add(rawData.Data[byteReadIndex]);
                            _isEscape = false;
                        }
                        else
                        {
                            _rxData.Clear(); // Restart data
                        }

                        break;

                    // An EOT with fewer than two collected bytes is ignored, and collection
                    // continues.
                    case EOT:
                        if (_isEscape)
                        {
                            _rxData.Add(rawData.Data[byteReadIndex]);
                            _isEscape = false;
                        }
                        else if (_rxData.Count > 1)
                        {
                            retVal = _rxData.ToArray();
                            UInt16 calculatedCrc, collectedCrc;
                            // BitConverter reads the two CRC bytes in the machine's byte order.
                            collectedCrc = BitConverter.ToUInt16(retVal, retVal.Length - 2);
                            calculatedCrc = Helper.CalculateCrc(retVal, (UInt16)(retVal.Length - 2));
                            if (calculatedCrc == collectedCrc && retVal.Length > 2)
                            {
                                _rxData.RemoveAt(_rxData.Count - 1); // Remove CRC in order for crc to pass.  All data included in CRC calculation.
                                _rxData.RemoveAt(_rxData.Count - 1);
                                retVal = _rxData.ToArray(); // clean buffer
                                _isValidRxFrame = true;
                                return retVal;
                            }
                            else
                            {
                                return null;
                            }
                        }
                        break;

                    case DLE:
                        if (_isEscape)
                        {
                            _rxData.Add(rawData.Data[byteReadIndex]);
                            _isEscape = false;
                        }
                        else
                        {
                            _isEscape = true;
                        }
                        break;
                    default:
                        _rxData.Add(rawData.Data[byteReadIndex]);
                        _isEscape = false;
                        // Any ordinary byte also ends an escape, so DLE followed by a plain byte
                        // adds only that byte.
                        break;
                }
                byteReadIndex++;
            }
            retVal = _rxData.ToArray();
            return retVal;
        }

        /// <summary>
        /// Uses a 2-byte size field. The port is restored whether or not the upload worked, and
        /// UploadData shows its own failure messages.
        /// </summary>
        private bool GetScriptData()
        {
            _scriptData = UploadData("CONFIGURATION","~~GC\r", false);
            RestorePortSettings();
            if (_scriptData != null)
            {
                gc_lstFiles.Items.Add("Config Script");

                return true;
            }

            return false;
        }

        /// <summary>
        /// Lists the entry names found in an upload. The layout read is: a 4-byte total length at
        /// offset 0, then, for each entry, a 4-byte size, one skipped byte, a null-terminated UTF-8
        /// name, and entry data. For example, size 100 read at index 4 moves index to 8; the name
        /// starts at 9 and the next entry at 8 + 100 + 1 = 109. The loop stops at the total length,
        /// when fewer than 4 bytes remain, or on a negative size, a missing terminator or a next
        /// entry past the end.
        /// </summary>
        private void GetNames(byte[] data)
        {
            int index = 0;
            int maxLen, len;
            byte zero = 0;

            maxLen = Helper.BytesToInt(data, index);
            index += 4;

            while (index < maxLen && index >= 0 && index <= data.Length - 4)
            {
                len = Helper.BytesToInt(data, index);    //get this file size
                index += 4;
                if (len < 0 || index >= data.Length)
                {
                    break;
                }
                // Computed as a long so a large size cannot overflow before the bounds check
                // below.
                long nextFile = (long)index + len + 1;   //figure jump start of next file       
                index++;                                 //skip the byte before the name
                int nullIndex = Array.IndexOf(data, zero, index);
                if (nullIndex < 0)
                {
                    break;
                }
                string name = Encoding.UTF8.GetString(data, index, (nullIndex - index));
                gc_lstFiles.Items.Add(name);
                if (nextFile > data.Length)
                {
                    break;
                }
                index = (Int32)nextFile;
            }
        }

        /// <summary>
        /// Uses a 4-byte size field and lists the entry names from the returned data.
        /// </summary>
        private bool GetBitmapData()
        {
            _bitmapData = UploadData("BITMAPS", "~~GB\r", true);
            RestorePortSettings();
            if (_bitmapData != null)
            {
                GetNames(_bitmapData);

                return true;
            }
            MessageBox.Show("No Bitmap Data Found");
            return false;
        }

        private bool GetFontData()
        {
            _fontData = UploadData("FONTS", "~~GF\r", true);
            RestorePortSettings();
            if (_fontData != null)
            {
                GetNames(_fontData);

                return true;
            }
            MessageBox.Show("No Font Data Found");
            return false;
        }

        /// <summary>
        /// Uses a 4-byte size field but lists a single fixed name instead of parsing entries.
        /// </summary>
        private bool GetSplashData()
        {
            _splashData = UploadData("SPLASH","~~GS\r", true);
            RestorePortSettings();
            if (_splashData != null)
            {
                gc_lstFiles.Items.Add("splash.bmp");
                return true;
            }
            MessageBox.Show("No Splash Data Found");
            return false;
        }

        /// <summary>
        /// Reopens the port at the normal settings after UploadData switched it to the load
        /// settings. It then waits for one byte within the read timeout; a timeout only shows a
        /// message and leaves the port open. The 4096-byte read buffer set for the upload is kept.
        /// </summary>
        private void RestorePortSettings()
        {
            _port.Close();
            _port.BaudRate = _serialConfig.Baud;
            _port.DataBits = _serialConfig.DataBits;
            _port.Parity = _serialConfig.SerialParity;
            _port.StopBits = _serialConfig.SerialStopBits;
            _port.Open();
            try
            {
                _port.Read(_rxBuff.Data, 0, 1);
            }
            catch (Exception e)
            {
                MessageBox.Show("Baud restore failure: " + e.Message);
            }
        }
        #endregion

        #region MAIN_UPLOAD_PROCESS
        private void serialPortError(object sender, SerialErrorReceivedEventArgs e)
        {
            e.ToString();
        }

        /// <summary>
        /// Sends the command at the normal settings and expects a single ACK byte. It then reopens
        /// the port at the load settings, takes one byte and reads until the first valid frame.
        /// That frame's first 4 bytes (isLongLength) or 2 bytes give the total size, plus the size
        /// field itself. Each accepted frame is ACKed and its length summed until the total is
        /// reached, and then all payloads are joined in order. For example, with a header of 2000
        /// and isLongLength set, trackLength is 2004 and the progress total is 2004 / 514 = 3.
        /// </summary>
        private byte[] UploadData(string fileName, string command, bool isLongLength)
        {
            long onTrackLength = 0;
            int dataLength = 0;
            int fileLength = 0;
            byte[] data = null;
            List<byte[]> fileData = new List<byte[]>();
            int trackLength = 0;
            int joinedLength = 0;
            int blockCount = 0;
            uint totalBlock = 0;
            int retryCount = 0;
            _port.Write(command);
            try
            {
                _port.Read(_rxBuff.Data, 0, 1);
            }
            catch (Exception e)
            {
                MessageBox.Show("Operational Load failure with: " + e.Message);
                return null;
            }

            if (_rxBuff.Data[0] != ACK)
            {
                MessageBox.Show("Improper operational response from unit: " + _rxBuff.Data[0].ToString("X2"));
                return null;
            }

            // switch to upload baud
            // Reset port for receipt
            _port.Close();
            _port.PortName = _serialConfig.Port;
            _port.BaudRate = _serialConfig.LoadBaud;
            _port.DataBits = _serialConfig.LoadDataBits;
            _port.Parity = _serialConfig.LoadParity;
            _port.StopBits = _serialConfig.LoadStopBits;
            // Removing before adding keeps a single handler when several uploads reuse the same
            // port.
            _port.ErrorReceived -= new SerialErrorReceivedEventHandler(serialPortError);
            _port.ErrorReceived += new SerialErrorReceivedEventHandler(serialPortError);
            _port.ReadBufferSize = FRAMEWORK_BUFF_SIZE * 4;  // Size buffer to allow Upload to complete.
            _port.Open();
            try
            {
                // The byte read here is overwritten by the frame reads that follow.
                _port.Read(_rxBuff.Data, 0, 1);
            }
            catch (Exception e)
            {
                MessageBox.Show("Upload failure with: " + e.Message);
                return null;
            }

            _isValidRxFrame = false;

            // Rejected or partial reads leave _isValidRxFrame false, so this loops until a frame
            // passes its CRC or a read times out.
            while (!_isValidRxFrame)
            {
                try
                {
                    dataLength = _port.Read(_rxBuff.Data, 0, FRAMEWORK_BLOCK_SIZE);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Upload failure with: " + e.Message);
                    return null;
                }
                _rxBuff.Len = (UInt16)dataLength;
                data = GetRxData(_rxBuff);

            }
            fileLength = data.Length;
            fileData.Add(data);
            // A first frame under 16 bytes is treated as out of sync and ends the upload.
            if (data == null || fileLength < 16)
            {
                MessageBox.Show("Communications Sync Failure");
                return null;
            }
            if (isLongLength)
            {
                trackLength = Helper.BytesToInt(data, 0) + 4; //get this file size and account for size bytes
            }
            else
            {
                trackLength = Helper.BytesToWord(data, 0) + 2; //get this file size and account for size bytes
            }
            onTrackLength += fileLength;
            // Integer division, so the window's block total rounds down.
            totalBlock = (UInt32)(trackLength / FRAMEWORK_BLOCK_SIZE);
            LoadWindow loadWindow = new LoadWindow(fileName, totalBlock);
            loadWindow.Show();
            // The ACK for each accepted frame is what lets the unit send the next one. Rejected
            // frames get no ACK and are simply read again.
            _port.Write(new byte[] { ACK }, 0, 1);
            while (onTrackLength < trackLength)   //test if too many bytes
            {
                _isValidRxFrame = false; // Enable header search and frame build
                while (!_isValidRxFrame)
                {
                    try
                    {
                        dataLength = _port.Read(_rxBuff.Data, 0, FRAMEWORK_BLOCK_SIZE);
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show("Upload failure with: " + e.Message);
                        loadWindow.Close();
                        return null;
                    }

                    _rxBuff.Len = (UInt16)dataLength;
                    data = GetRxData(_rxBuff);
                }
                onTrackLength += data.Length;
                fileData.Add(data);
                _isValidRxFrame = false; // Clear for final read
                // Post-increment, so the window shows the count before this frame, starting at 0.
                loadWindow.Blocks = blockCount++;
                loadWindow.Retries = retryCount;
                _port.Write(new byte[] { ACK }, 0, 1);
            }
            loadWindow.Close();
            // The first pass sizes the result and the second copies the frames in arrival order,
            // keeping the size field at the front.
            foreach (byte[] frag in fileData)
            {
                joinedLength += frag.Length;
            }
            data = new byte[joinedLength];
            joinedLength = 0;
            foreach (byte[] frag in fileData)
            {
                Array.Copy(frag, 0, data, joinedLength, frag.Length);
                joinedLength += frag.Length;
            }
            return data;
        }
        #endregion

        #region EVENTS

        /// <summary>
        /// Clears the list and sends the load-baud command, whose index comes from
        /// Helper.FindBaudIndex. It then fetches the checked items in a fixed order: script,
        /// bitmaps, fonts, splash, pausing one second before each fetch after the first. Arrays
        /// from an earlier click whose box is now unchecked keep their old contents.
        /// </summary>
        private void gc_btnGetData_Click(object sender, EventArgs e)
        {
            bool delayNeeded = false;
            gc_lstFiles.Items.Clear();
            if (_port == null)
            {
                MessageBox.Show("Cannot open Serial Port");
                return;
            }

            _port.Write("~~>" + Helper.FindBaudIndex(_serialConfig.LoadBaud) + "\r");
            Thread.Sleep(1000);

            if (gc_chkScript.Checked)
            {
                GetScriptData();
                delayNeeded = true;
            }
            if (gc_chkBitmaps.Checked)
            {
                if (delayNeeded)
                {
                    Thread.Sleep(1000); //allow unit to process script
                    delayNeeded = false;
                }
                GetBitmapData();
                delayNeeded = true;
            }
            if (gc_chkFonts.Checked)
            {
                if (delayNeeded)
                {
                    Thread.Sleep(1000);  //allow unit to process bitmaps
                    delayNeeded = false;
                }
                GetFontData();
                delayNeeded = true;
            }
            if (gc_chkSplash.Checked)
            {
                if (delayNeeded)
                {
                    Thread.Sleep(1000);  //allow unit to process fonts
                    delayNeeded = false;
                }
                GetSplashData();
                delayNeeded = true;
            }
            // Save is enabled if any item was checked, even when its fetch failed.
            if (delayNeeded)
            {
                gc_btnOK.Enabled = true;
            }
        }

        private void gc_btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// _port is null when no port was configured or opening it failed.
        /// </summary>
        private void GetConfig_FormClosing(object sender, FormClosingEventArgs e)
        {

            if (_port != null)
            {
                _port.Close();
            }
        }

        /// <summary>
        /// The caller is expected to read the data properties after this result.
        /// </summary>
        private void gc_btnOK_Click(object sender, EventArgs e)
        {

            DialogResult = DialogResult.OK;
        }	

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires the Get Data, Save and Cancel clicks and the FormClosing
        /// handler; Save is also the AcceptButton.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(GetConfig));
            this.gc_chkScript = new CheckBox();
            this.gc_chkBitmaps = new CheckBox();
            this.gc_chkFonts = new CheckBox();
            this.gc_chkSplash = new CheckBox();
            this.gc_btnOK = new Button();
            this.gc_btnCancel = new Button();
            this.gc_lstFiles = new ListBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.gc_btnGetData = new Button();
            this.gc_chkOverride = new CheckBox();
            this.SuspendLayout();
            // 
            // gc_chkScript
            // 
            this.gc_chkScript.AutoSize = true;
            this.gc_chkScript.Location = new Point(16, 48);
            this.gc_chkScript.Margin = new Padding(4, 4, 4, 4);
            this.gc_chkScript.Name = "gc_chkScript";
            this.gc_chkScript.Size = new Size(106, 21);
            this.gc_chkScript.TabIndex = 0;
            this.gc_chkScript.Text = "Panel Script";
            this.gc_chkScript.UseVisualStyleBackColor = true;
            // 
            // gc_chkBitmaps
            // 
            this.gc_chkBitmaps.AutoSize = true;
            this.gc_chkBitmaps.Location = new Point(16, 76);
            this.gc_chkBitmaps.Margin = new Padding(4, 4, 4, 4);
            this.gc_chkBitmaps.Name = "gc_chkBitmaps";
            this.gc_chkBitmaps.Size = new Size(80, 21);
            this.gc_chkBitmaps.TabIndex = 1;
            this.gc_chkBitmaps.Text = "Bitmaps";
            this.gc_chkBitmaps.UseVisualStyleBackColor = true;
            // 
            // gc_chkFonts
            // 
            this.gc_chkFonts.AutoSize = true;
            this.gc_chkFonts.Location = new Point(16, 105);
            this.gc_chkFonts.Margin = new Padding(4, 4, 4, 4);
            this.gc_chkFonts.Name = "gc_chkFonts";
            this.gc_chkFonts.Size = new Size(65, 21);
            this.gc_chkFonts.TabIndex = 2;
            this.gc_chkFonts.Text = "Fonts";
            this.gc_chkFonts.UseVisualStyleBackColor = true;
            // 
            // gc_chkSplash
            // 
            this.gc_chkSplash.AutoSize = true;
            this.gc_chkSplash.Location = new Point(16, 133);
            this.gc_chkSplash.Margin = new Padding(4, 4, 4, 4);
            this.gc_chkSplash.Name = "gc_chkSplash";
            this.gc_chkSplash.Size = new Size(122, 21);
            this.gc_chkSplash.TabIndex = 3;
            this.gc_chkSplash.Text = "Splash Screen";
            this.gc_chkSplash.UseVisualStyleBackColor = true;
            // 
            // gc_btnOK
            // 
            this.gc_btnOK.Location = new Point(217, 190);
            this.gc_btnOK.Margin = new Padding(4, 4, 4, 4);
            this.gc_btnOK.Name = "gc_btnOK";
            this.gc_btnOK.Size = new Size(93, 28);
            this.gc_btnOK.TabIndex = 4;
            this.gc_btnOK.Text = "Save";
            this.gc_btnOK.UseVisualStyleBackColor = true;
            this.gc_btnOK.Click += new EventHandler(this.gc_btnOK_Click);
            // 
            // gc_btnCancel
            // 
            this.gc_btnCancel.Location = new Point(116, 190);
            this.gc_btnCancel.Margin = new Padding(4, 4, 4, 4);
            this.gc_btnCancel.Name = "gc_btnCancel";
            this.gc_btnCancel.Size = new Size(93, 28);
            this.gc_btnCancel.TabIndex = 5;
            this.gc_btnCancel.Text = "Cancel";
            this.gc_btnCancel.UseVisualStyleBackColor = true;
            this.gc_btnCancel.Click += new EventHandler(this.gc_btnCancel_Click);
            // 
            // gc_lstFiles
            // 
            this.gc_lstFiles.FormattingEnabled = true;
            this.gc_lstFiles.ItemHeight = 16;
            this.gc_lstFiles.Location = new Point(151, 37);
            this.gc_lstFiles.Margin = new Padding(4, 4, 4, 4);
            this.gc_lstFiles.Name = "gc_lstFiles";
            this.gc_lstFiles.Size = new Size(159, 116);
            this.gc_lstFiles.TabIndex = 6;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(164, 18);
            this.label1.Margin = new Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(89, 17);
            this.label1.TabIndex = 7;
            this.label1.Text = "Loaded Files";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(16, 16);
            this.label2.Margin = new Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(84, 17);
            this.label2.TabIndex = 8;
            this.label2.Text = "Get Options";
            // 
            // gc_btnGetData
            // 
            this.gc_btnGetData.Location = new Point(16, 190);
            this.gc_btnGetData.Margin = new Padding(4, 4, 4, 4);
            this.gc_btnGetData.Name = "gc_btnGetData";
            this.gc_btnGetData.Size = new Size(93, 28);
            this.gc_btnGetData.TabIndex = 9;
            this.gc_btnGetData.Text = "Get Data";
            this.gc_btnGetData.UseVisualStyleBackColor = true;
            this.gc_btnGetData.Click += new EventHandler(this.gc_btnGetData_Click);
            // 
            // gc_chkOverride
            // 
            this.gc_chkOverride.AutoSize = true;
            this.gc_chkOverride.Location = new Point(16, 162);
            this.gc_chkOverride.Margin = new Padding(4, 4, 4, 4);
            this.gc_chkOverride.Name = "gc_chkOverride";
            this.gc_chkOverride.Size = new Size(137, 21);
            this.gc_chkOverride.TabIndex = 10;
            this.gc_chkOverride.Text = "Version Override";
            this.gc_chkOverride.UseVisualStyleBackColor = true;
            // 
            // GetConfig
            // 
            this.AcceptButton = this.gc_btnOK;
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(325, 233);
            this.Controls.Add(this.gc_chkOverride);
            this.Controls.Add(this.gc_btnGetData);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.gc_lstFiles);
            this.Controls.Add(this.gc_btnCancel);
            this.Controls.Add(this.gc_btnOK);
            this.Controls.Add(this.gc_chkSplash);
            this.Controls.Add(this.gc_chkFonts);
            this.Controls.Add(this.gc_chkBitmaps);
            this.Controls.Add(this.gc_chkScript);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new Padding(4, 4, 4, 4);
            this.Name = "GetConfig";
            this.Text = "GetConfig";
            this.FormClosing += new FormClosingEventHandler(this.GetConfig_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }

}
