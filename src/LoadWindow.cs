/*
 * Shows a file load's progress: the constructor titles the window with the file name and sizes the
 * bar to the block count, and callers push counts through the write-only Retries and Blocks
 * setters.
 */
using System.Windows.Forms;

namespace TelneRio
{
    public partial class LoadWindow : Form
    {
        private int _retries = 0;
        private int _blocks = 0;
        private uint _totalBlocks;

        public LoadWindow(string file, uint blockCount)
        {
            InitializeComponent();
            // Hides the title-bar buttons, so the window has no close box.
            ControlBox = false;
            _totalBlocks = blockCount;
            this.Text = file;
            lw_pbLoad.Maximum = (int)blockCount;
            lw_pbLoad.Minimum = 1;
            lw_pbLoad.Visible = true;
            lw_pbLoad.Value = 1;
            lw_pbLoad.Step = 1;
        }

        public int Retries
        {
            set
            {
                _retries = value;
                lw_lblRetries.Text = "Retries: " + _retries.ToString();
            }
        }
        public int Blocks
        {
            set
            {
                _blocks = value;
                // Advances the bar by one step per assignment, whatever value is assigned.
                lw_pbLoad.PerformStep();
                lw_lblBlocks.Text = "Blocks Loaded: " + _blocks.ToString();
            }
        }
    }
}
