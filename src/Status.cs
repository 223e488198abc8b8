/*
 * Asks a device for its status over the serial port described by a SerialSetup, once, while the
 * form is being constructed. GetStatus opens the port, writes ~~S followed by a carriage return,
 * reads one reply line and appends it to the text box, then closes the port. Because this runs
 * from the constructor, the caller can wait up to the read timeout before the form shows.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;

namespace TelneRio
{
    public partial class Status : Form
    {
        private SerialSetup _serialConfig;

        public Status(SerialSetup serialConfig)
        {
            _serialConfig = serialConfig;
            InitializeComponent();
            // Runs after InitializeComponent because it writes to sv_txtStatus.
            GetStatus();
        }

        private void GetStatus()
        {
            // An empty port name means no port was found; the form then opens with an empty box.
            if (_serialConfig.Port == "")
            {
                System.Windows.Forms.MessageBox.Show("No Serial Ports Found");
                return;
            }

            SerialPort comm = new SerialPort(_serialConfig.Port,
                                            _serialConfig.Baud,
                                            _serialConfig.SerialParity,
                                            _serialConfig.DataBits,
                                            _serialConfig.SerialStopBits);
            comm.ReadTimeout = 2000;
            comm.WriteTimeout = 1000;

            try
            {
                comm.Open();
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(null, "Port open error: " + e.Message,
                                       "ERROR",
                                       MessageBoxButtons.OK);
                comm.Close();
                return;
            }
        
            try
            {
                comm.Write("~~S" + Convert.ToChar(0x0D));
                // ReadLine waits for the port's NewLine, "\n" by default, and throws after 2000
                // ms. Any write or read failure leaves the box unchanged.
                string status = comm.ReadLine();
                sv_txtStatus.Text += status;
            }
            catch
            {
                comm.Close();
                return;
            }
            comm.Close();
        }
    }
}
