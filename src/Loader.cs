/*
 * Sends a byte stream to a unit over a serial port. It first sends a header frame naming the
 * destination and the data size using the operating settings, and waits for an ACK. It then
 * reopens the port with the load settings and sends the data in 512-byte frames, each awaiting an
 * ACK with up to three attempts, while a LoadWindow shows progress. GetTransmitFrame builds every
 * frame from the shared _txBuff into _xmtBuff. LoaderInitialize must run before DownloadStream,
 * ClearConfig's write or LoaderClose, because it creates _port.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using System.Text;

namespace TelneRio
{
    class Loader
    {
        /// <summary>
        /// Sizes both frame buffers; a full block is 512 data bytes plus 2 CRC bytes, and the
        /// escaped worst case of 1028 bytes plus SOH and EOT still fits in the 2048-byte _xmtBuff.
        /// </summary>
        private const short FRAMEWORK_BUFF_SIZE = 1024;

        //XMODEM FRAMING
        private const byte SOH = 0x01;
        /// <summary>
        /// SOH opens a frame, EOT closes it, and DLE is put before any data byte equal to one of
        /// these three.
        /// </summary>
        private const byte EOT = 0x04;
        private const byte DLE = 0x10;
        private const byte ACK = 0x06;
        private const ushort BlockSize = 512;

        /// <summary>
        /// Holds the bytes DownloadStream sends; it can be replaced through LoadStream before each
        /// call.
        /// </summary>
        private byte[] _loadStream;
        private SerialPort _port;
        private T_FRAME _txBuff;
        private byte[] _xmtBuff;
        private T_FRAME _rxBuff;
        /// <summary>
        /// Carries both the operating settings and the Load* settings; ResetSerialPort may
        /// overwrite its Baud.
        /// </summary>
        private SerialSetup _serialConfig;
        /// <summary>
        /// Chooses the header prefix in SerialPutFile.
        /// </summary>
        private int _firmwareVersion;

        ////////////////////////////////////////////////////////

        public Loader(byte[] loadStream)
        {
            _loadStream = loadStream;
            _txBuff = new T_FRAME();
            _txBuff.Data = new byte[FRAMEWORK_BUFF_SIZE];
            _xmtBuff = new byte[FRAMEWORK_BUFF_SIZE * 2];   //translated buffer larger than transmit buffer
            _rxBuff = new T_FRAME();
            _rxBuff.Data = new byte[FRAMEWORK_BUFF_SIZE];
        }

        /// <summary>
        /// Write-only, so the stream is set here and read only by DownloadStream.
        /// </summary>
        public byte[] LoadStream
        {
            set{ _loadStream = value; }
        }

        /// <summary>
        /// Initialize the serial and load configuration
        /// </summary>
        /// <param name="serialConfig"></param>
        /// <param name="version"></param>
        /// <returns></returns>
        public bool LoaderInitialize(SerialSetup serialConfig, int version)
        {
            _serialConfig = serialConfig;
            _firmwareVersion = version;

            //create the port
            _port = new SerialPort(serialConfig.Port, serialConfig.Baud, serialConfig.SerialParity, serialConfig.DataBits, serialConfig.SerialStopBits);
            // Each ACK wait blocks up to 5 seconds; a timeout counts as a failed attempt in the
            // block loops.
            _port.ReadTimeout = 5000;
            _port.WriteTimeout = 1000;
            try
            {
                _port.Open();
            }
            catch(Exception ex)
            {
                // On failure the error is shown, the port is closed and false is returned.
                MessageBox.Show(null, "Port open error: " + ex.Message, "ERROR", MessageBoxButtons.OK);
                _port.Close();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reset the config of a keypad.
        /// </summary>
        /// <param name="config">COM port configuration.</param>
        public bool ClearConfig(SerialSetup config)
        {
            // A port that failed to open has been reported and closed; nothing is written.
            if (!LoaderInitialize(config, 0))
                return false;
            // Writes one character at the operating settings and closes without waiting for any
            // reply; the version of 0 passed above matters only to SerialPutFile.
            _port.Write("x");
            LoaderClose();
            return true;
        }

        public bool DownloadStream(Destination dest)
        {
            // The enum name, for example "FONT" rather than 4, becomes the file name carried in
            // the header.
            return SerialPutFile(dest.ToString(), ref _loadStream);
        }

        public void LoaderClose()
        {
            _port.Close();
        }

        /// <summary>
        /// Reopens the port with the operating settings after a load. With passMode true and Baud
        /// 115200, Baud is changed to 9600 in _serialConfig itself, so later loads start at 9600,
        /// and no byte is read; otherwise one byte is read and a timeout only shows a message.
        /// </summary>
        private void ResetSerialPort(bool passMode)
        //this is a somewhat poor implementation, since we manipulate the member values
        //non-atomically, with the port closed.  With the style used (only on local
        //machine) it seems not to be a problem, but it's not technically safe for an
        //open port...
        {
            bool forceEndBaudReset = false;

            _port.Close();
            if(_serialConfig.Baud == 115200 && passMode)
            {
                _serialConfig.Baud = 9600;
                forceEndBaudReset = true;
            }
            _port.BaudRate = _serialConfig.Baud;
            _port.DataBits = _serialConfig.DataBits;
            _port.Parity = _serialConfig.SerialParity;
            _port.StopBits = _serialConfig.SerialStopBits;
            _port.Open();
            if(forceEndBaudReset) return;
            try
            {
                _port.Read(_rxBuff.Data, 0, 1);
            }
            catch(Exception ex)
            {
                MessageBox.Show("Baud restore failure: " + ex.Message);
            }
        }

        private bool SerialPutFile(string fileName, ref byte[] file)
        {
            int size = 0;
            int blockCount = 0;
            int lastBlockSize = 0;
            int blockIndex = 0;
            int retryCount = 0;
            int retry = 3;
            int dataSize = file.Length;
            byte[] message;


            // Firmware versions below 2 get the first prefix; 2 and above get the second.
            if(_firmwareVersion < 2)
                message = Encoding.ASCII.GetBytes("TEKVOXMMLL" + fileName);
            else
                message = Encoding.ASCII.GetBytes("MineTixMMLL" + fileName);

            // The data size is written into the header at offset 6 before the header is copied
            // into _txBuff.
            Helper.IntToBytes(ref message, 6, dataSize);

            Array.Copy(message, _txBuff.Data, message.Length);
            // The trailing zero is counted in Len, so it is covered by the CRC and sent.
            _txBuff.Data[message.Length] = 0;
            _txBuff.Len = (ushort)(message.Length + 1);       //Adding 1 for NULL to terminate string.

            // Appends the CRC to _txBuff.Data, escapes everything into _xmtBuff and sets Len back
            // to 0.
            size = GetTransmitFrame();

            //send the message
            _port.Write("~~>" + Helper.FindBaudIndex(_serialConfig.LoadBaud) + "\r");
            try
            {
                _port.Write(_xmtBuff, 0, size);
            }
            catch(Exception ex)
            {
                MessageBox.Show("Operational Load failure with: " + ex.Message);
                return false;
            }

            try
            {
                // The unit must answer the header with a single ACK byte before any data is sent.
                _port.Read(_rxBuff.Data, 0, 1);
            }
            catch(Exception ex)
            {
                MessageBox.Show("Operational Load failure with: " + ex.Message);
                return false;
            }
            if(_rxBuff.Data[0] != ACK)
            {
                MessageBox.Show("Improper operational response from unit: " + _rxBuff.Data[0].ToString("X2"));
                return false;
            }

            //message is transmitted, calculate blocks to send file
            blockCount = dataSize / BlockSize;
            // For 1300 bytes, blockCount is 2 and lastBlockSize is 276, so two full frames and one
            // short frame are sent.
            lastBlockSize = dataSize % BlockSize;

            //change serial port to the load settings
            _port.Close();
            // The port is closed and reopened so the unit can be reached at the load baud and
            // framing it was told about in the header command.
            _port.PortName = _serialConfig.Port;
            _port.BaudRate = _serialConfig.LoadBaud;
            _port.DataBits = _serialConfig.LoadDataBits;
            _port.Parity = _serialConfig.LoadParity;
            _port.StopBits = _serialConfig.LoadStopBits;
            _port.Open();
            try
            {
                // One byte is read after the reopen and its value is not checked; only a timeout
                // stops the load here.
                _port.Read(_rxBuff.Data, 0, 1);
            }
            catch(Exception ex)
            {
                MessageBox.Show("Loader failure with: " + ex.Message);
                return false;
            }
            // Shows progress against the number of full blocks; the short last block is not
            // counted.
            LoadWindow window = new LoadWindow(fileName, (uint)blockCount);
            window.Show();
            for(int i = 0; i < blockCount; i++)
            {
                // Copies the next 512 bytes starting at blockIndex, which advances only after the
                // block is acknowledged.
                Array.Copy(file, blockIndex, _txBuff.Data, 0, BlockSize);
                _txBuff.Len = BlockSize;
                // The frame is built once per block, so each retry resends the same _xmtBuff
                // contents.
                size = GetTransmitFrame();
                while(retry-- > 0)
                {
                    window.Retries = retryCount;
                    window.Blocks = i;
                    try
                    {
                        _port.Write(_xmtBuff, 0, size);
                    }
                    catch(Exception ex)
                    {
                        MessageBox.Show("Loader failure with: " + ex.Message);
                        ResetSerialPort(false);
                        window.Close();
                        return false;
                    }
                    try
                    {
                        _port.Read(_rxBuff.Data, 0, 1);
                    }
                    catch
                    {
                        // A read timeout consumes an attempt and resends the frame.
                        retryCount++;
                        continue;
                    }
                    if(_rxBuff.Data[0] != ACK)
                    {
                        retryCount++;
                    }
                    else
                    {
                        // Once a block is acknowledged, retry is set back to 3, so each following
                        // block gets three attempts too.
                        retry = 3;
                        break;
                    }
                }
                // After three failures retry ends at -1: the loop tests 3, 2 and 1, then tests 0,
                // fails and decrements. Success on the third attempt resets it to 3, so this test
                // does not fire.
                if(retry <= 0)
                {
                    MessageBox.Show("Loader failure");
                    ResetSerialPort(false);
                    window.Close();
                    return false;
                }
                blockIndex += BlockSize;
            }
            if(lastBlockSize > 0)
            {
                Array.Copy(file, blockIndex, _txBuff.Data, 0, lastBlockSize);
                _txBuff.Len = (ushort)lastBlockSize;
                size = GetTransmitFrame();
                while(retry-- > 0)
                {
                    try
                    {
                        _port.Write(_xmtBuff, 0, size);
                    }
                    catch(Exception ex)
                    {
                        MessageBox.Show("Loader failure with: " + ex.Message);
                        ResetSerialPort(false);
                        window.Close();
                        return false;
                    }
                    try
                    {
                        // Two bytes are read, but only the first is compared with ACK; attempts
                        // here are not added to retryCount or shown.
                        _port.Read(_rxBuff.Data, 0, 2);
                    }
                    catch
                    {
                        continue;
                    }
                    if(_rxBuff.Data[0] == ACK)
                    {
                        retry = 3;
                        break;
                    }
                }
                if(retry <= 0)
                {
                    MessageBox.Show("Loader Failure");
                    ResetSerialPort(false);
                    window.Close();
                    return false;
                }
            }
            // passMode true keeps the port at 9600 when the configured baud was 115200.
            ResetSerialPort(true);
            window.Close();
            return true;
        }

        /// <summary>
        /// Builds a SOH-framed, DLE-escaped copy of _txBuff with a CRC in _xmtBuff and returns its
        /// length; when Len is 0 it writes nothing and returns 0.
        /// </summary>
        private ushort GetTransmitFrame()
        {
            ushort crc;
            ushort size = 0;

            if (_txBuff.Len > 0)
            {
                crc = Helper.CalculateCrc(_txBuff.Data, _txBuff.Len);
                // The CRC is appended low byte first, so Len grows by 2 and Data must hold at
                // least Len + 2 bytes.
                _txBuff.Data[_txBuff.Len++] = (byte)crc;
                _txBuff.Data[_txBuff.Len++] = (byte)(crc >> 8);

                _xmtBuff[size++] = SOH;
                for (int i = 0; i < _txBuff.Len; i++)
                {
                    // For example, a data byte 0x10 goes out as 0x10 0x10, so the unit never
                    // mistakes data for a frame boundary.
                    if (_txBuff.Data[i] == EOT || _txBuff.Data[i] == SOH || _txBuff.Data[i] == DLE)
                    {
                        _xmtBuff[size++] = DLE;
                    }
                    _xmtBuff[size++] = _txBuff.Data[i];
                }
                _xmtBuff[size++] = EOT;
                // Clearing Len means a second call without refilling _txBuff returns 0 and writes
                // nothing.
                _txBuff.Len = 0;
            }
            return size;
        }
        /// <summary>
        /// Only the names matter to the transfer, because DownloadStream sends ToString() of the
        /// value.
        /// </summary>
        public enum Destination
        {
            CONFIG = 1,
            SPLASH = 2,
            BITMAP = 3,
            FONT = 4,
            ROM = 5
        }
        /// <summary>
        /// Data is an array reference, so the field's buffer is filled in place rather than copied.
        /// </summary>
        public struct T_FRAME
        {
            public byte[] Data;
            public ushort Len;
        };
    }
}
