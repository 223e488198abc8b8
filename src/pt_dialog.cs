/*
 * Edits a page's title and scheme and encodes them as a command byte stream. The constructor fills
 * the combo box from the scheme list in the same order, so a selected index also indexes _schemes,
 * and preselects the given index. Save requires a selection, builds the stream, stores the title
 * and closes with OK, after which the caller reads CommandStream and Title. GetCommandPreStream
 * separately returns a fixed 8-byte header carrying the page number.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace TelneRio
{
    public class pt_dialog : Form
    {
        private List<SchemeItem> _schemes;
        private byte[] _commandStream;
        private string _title;
        private int _page;

        private IContainer components;
        private TextBox pt_txtPgTtl;
        private Label label1;
        private ComboBox pt_cbScheme;
        private Label label2;
        private Button pt_cancel;
        private Button pt_save;

        #region Properties
        public byte[] CommandStream
        {
            get
            {
                return _commandStream;
            }
        }

        public string Title
        {
            get
            {
                return _title;
            }
        }

        #endregion

        /// <summary>
        /// A title equal to "Page Title" leaves the text box empty. When schemes exist, schemeIndex
        /// must be -1 or a valid index, or setting SelectedIndex throws.
        /// </summary>
        public pt_dialog(int page, string title, int schemeIndex, List<SchemeItem> schemes)
        {
            _schemes = schemes;
            _page = page;

            InitializeComponent();

            if (title != "Page Title")
            {
                pt_txtPgTtl.Text = title;
            }

            foreach(SchemeItem s in _schemes)
            {
                ListBoxItem lbi = new ListBoxItem(Path.GetFileName(s.SchemeFileName), s.SchemeFileName);
                pt_cbScheme.Items.Add(lbi);
            }

            if(pt_cbScheme.Items.Count > 0)
            {
                pt_cbScheme.SelectedIndex = schemeIndex;
            }


        }

        private void pt_cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void pt_save_Click(object sender, EventArgs e)
        {
            if (pt_cbScheme.SelectedIndex < 0)
            {
                System.Windows.Forms.MessageBox.Show("No Scheme Selected.", "ERROR", MessageBoxButtons.OK);
                pt_cbScheme.Focus();
                return;
            }
            GetCommandStream();

            _title = pt_txtPgTtl.Text;

            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Writes bytes 00 06 16, the page, then four zeros. The cast keeps only the page's low 8
        /// bits, so page 260 becomes 4.
        /// </summary>
        public byte[] GetCommandPreStream()
        {
            int index = 0;
            byte[] retVal = new byte[8];
            retVal[index++] = 0x00;
            retVal[index++] = 0x06;
            retVal[index++] = 0x16;
            retVal[index++] = (byte)_page;
            retVal[index++] = 0x00;
            retVal[index++] = 0x00;
            retVal[index++] = 0x00;
            retVal[index++] = 0x00;
            return retVal;
        }

        /// <summary>
        /// Builds the stream as two length bytes, 08, the page, four zeros, the scheme ID high and
        /// low, two zeros, the ASCII title and a null. ASCII encoding turns each non-ASCII
        /// character into one '?' byte. For example, title "Home" gives a 17-byte array; index ends
        /// at 17, minus 2 is 15, so the first two bytes become 00 0F.
        /// </summary>
        private  void GetCommandStream()
        {
            int index = 0;
            int commandLength = 13;
            byte[] titleBytes = Encoding.ASCII.GetBytes(pt_txtPgTtl.Text);
            commandLength += titleBytes.Length;
            _commandStream = new byte[commandLength];
            // Bytes 0 and 1 are placeholders, overwritten by the length at the end.
            _commandStream[index++] = 0x00;
            _commandStream[index++] = 0x07;
            _commandStream[index++] = 0x08;
            _commandStream[index++] = (byte)_page;
            _commandStream[index++] = 0x00;
            _commandStream[index++] = 0x00;
            _commandStream[index++] = 0x00;
            _commandStream[index++] = 0x00;
            // Needs a selected scheme, because SelectedIndex is -1 otherwise; Save checks it. A
            // SchemeID of 300 gives the bytes 0x01, 0x2C.
            _commandStream[index++] = (byte)(_schemes[pt_cbScheme.SelectedIndex].SchemeID / 256);
            // The cast keeps the ID's low byte.
            _commandStream[index++] = (byte)_schemes[pt_cbScheme.SelectedIndex].SchemeID;

            _commandStream[index++] = 0x00;
            _commandStream[index++] = 0x00;

            Array.Copy(titleBytes, 0, _commandStream, index, titleBytes.Length);
            index += titleBytes.Length;
            _commandStream[index++] = 0x00;
            index -= 2;   //don't include command and one null for event max len
            _commandStream[0] = (byte)(index / 256);
            _commandStream[1] = (byte)(index % 256);
        }        

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(pt_dialog));
            this.pt_txtPgTtl = new TextBox();
            this.label1 = new Label();
            this.pt_cbScheme = new ComboBox();
            this.label2 = new Label();
            this.pt_cancel = new Button();
            this.pt_save = new Button();
            this.SuspendLayout();
            // 
            // pt_txtPgTtl
            // 
            this.pt_txtPgTtl.Location = new Point(16, 39);
            this.pt_txtPgTtl.Margin = new Padding(4, 4, 4, 4);
            this.pt_txtPgTtl.Name = "pt_txtPgTtl";
            this.pt_txtPgTtl.Size = new Size(208, 22);
            this.pt_txtPgTtl.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(79, 20);
            this.label1.Margin = new Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(72, 17);
            this.label1.TabIndex = 1;
            this.label1.Text = "Page Title";
            // 
            // pt_cbScheme
            // 
            this.pt_cbScheme.FormattingEnabled = true;
            this.pt_cbScheme.Location = new Point(16, 102);
            this.pt_cbScheme.Margin = new Padding(4, 4, 4, 4);
            this.pt_cbScheme.Name = "pt_cbScheme";
            this.pt_cbScheme.Size = new Size(208, 24);
            this.pt_cbScheme.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(79, 82);
            this.label2.Margin = new Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(59, 17);
            this.label2.TabIndex = 3;
            this.label2.Text = "Scheme";
            // 
            // pt_cancel
            // 
            this.pt_cancel.Location = new Point(17, 162);
            this.pt_cancel.Margin = new Padding(4, 4, 4, 4);
            this.pt_cancel.Name = "pt_cancel";
            this.pt_cancel.Size = new Size(100, 28);
            this.pt_cancel.TabIndex = 4;
            this.pt_cancel.Text = "Cancel";
            this.pt_cancel.UseVisualStyleBackColor = true;
            this.pt_cancel.Click += new EventHandler(this.pt_cancel_Click);
            // 
            // pt_save
            // 
            this.pt_save.Location = new Point(125, 162);
            this.pt_save.Margin = new Padding(4, 4, 4, 4);
            this.pt_save.Name = "pt_save";
            this.pt_save.Size = new Size(100, 28);
            this.pt_save.TabIndex = 5;
            this.pt_save.Text = "Save";
            this.pt_save.UseVisualStyleBackColor = true;
            this.pt_save.Click += new EventHandler(this.pt_save_Click);
            // 
            // pt_dialog
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(257, 209);
            this.Controls.Add(this.pt_save);
            this.Controls.Add(this.pt_cancel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.pt_cbScheme);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pt_txtPgTtl);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new Padding(4, 4, 4, 4);
            this.Name = "pt_dialog";
            this.Text = "Page Title";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
