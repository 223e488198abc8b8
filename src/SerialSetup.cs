/*
 * Holds two groups of serial line settings: an active group (port, baud, data bits, parity, stop
 * bits) and a separate load group with its own baud, data bits, parity and stop bits, plus an
 * RS-485 flag. The default constructor fills in fixed values, while the parameterized constructor
 * copies one set of arguments into both groups. After construction the groups are independent, so
 * changing one never changes the other. Properties and SetLoadParameters store values exactly as
 * given, with no range checks.
 */
using System;
using System.IO.Ports;

namespace TelneRio
{
    //This simplistic class is only an example of the ability to define and encapsulate 
    // anything that may be deemed pertinent to group a related set of data.
    public class SerialSetup
    {
        /// <summary>
        /// Active settings, readable and writable through Port, Baud, DataBits, SerialParity and
        /// SerialStopBits.
        /// </summary>
        private int _baud, _dataBits;
        private Parity _parity;
        private StopBits _stopBits;

        // loading baud can be changed to support user predefined value in config file or dictionary lookups
        private int _loadBaud, _loadDataBits;
        private Parity _loadParity;
        private StopBits _loadStopBits;

        private bool _rs485Mode;
        private string _port;

        public SerialSetup()
        {
            _port = "COM1";
            _baud = 9600;
            _dataBits = 8;
            _parity = Parity.None;
            _stopBits = StopBits.One;

            // Load defaults differ from the active ones only in baud, 115200 against 9600, both 8
            // data bits, no parity, one stop bit.
            _loadBaud = 115200;
            _loadDataBits = 8;
            _loadParity = Parity.None;
            _loadStopBits = StopBits.One;

            _rs485Mode = false;
        }

        public SerialSetup(string port, int baud, int dataBits, Parity parity, StopBits stopBits, Boolean rs485Mode)
        {
            _port = port;
            _baud = baud;
            _dataBits = dataBits;
            _parity = parity;
            _stopBits = stopBits;

            // Both groups start equal here, e.g. 19200 gives Baud and LoadBaud 19200, but later
            // setting Baud leaves LoadBaud unchanged.
            _loadBaud = baud;
            _loadDataBits = dataBits;
            _loadParity = parity;
            _loadStopBits = stopBits;

            _rs485Mode = rs485Mode;
        }

        public string Port
        {
            get { return _port; }
            set { _port = value; }
        }
        public int Baud
        {
            get { return _baud; }
            set { _baud = value; }
        }

        public int DataBits
        {
            get { return _dataBits; }
            set { _dataBits = value; }
        }

        public Parity SerialParity
        {
            get { return _parity; }
            set { _parity = value; }
        }
        public StopBits SerialStopBits
        {
            get { return _stopBits; }
            set { _stopBits = value; }
        }

        public int LoadBaud
        {
            get { return _loadBaud; }
            set { _loadBaud = value; }
        }

        public int LoadDataBits
        {
            get { return _loadDataBits; }
            set { _loadDataBits = value; }
        }

        public Parity LoadParity
        {
            get { return _loadParity; }
            set { _loadParity = value; }
        }
        public StopBits LoadStopBits
        {
            get { return _loadStopBits; }
            set { _loadStopBits = value; }
        }
        public bool RS485Mode
        {
            get { return _rs485Mode; }
            set { _rs485Mode = value; }
        }

        /// <summary>
        /// Replaces only the load group; port, active settings and RS485Mode keep their values.
        /// </summary>
        public void SetLoadParameters(int baud, int dataBits, Parity parity, StopBits stopBits)
        {
            _loadBaud = baud;
            _loadDataBits = dataBits;
            _loadParity = parity;
            _loadStopBits = stopBits;
        }

    }
}
