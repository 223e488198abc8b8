/*
 * Dialog that lets a user pick bitmap (.bmp) or font (.bin) files from a local library folder and
 * copies them into a project folder under new names carrying a one-byte ID, such as logo_27.tpb or
 * logo_27.tpf. The constructor fills the combo box from the library's Bitmaps or Fonts subfolder,
 * and fills the list box from the project's existing .tpb or .tpf files while recording their IDs.
 * Add and Browse pass a chosen file to AddResource, which picks an unused random ID, lists the new
 * name and copies the file. Delete removes a list entry and its project file. On Ok each listed
 * file is read back, turned into a BitmapItem and appended to BitmapData, which the caller reads
 * once the dialog returns OK.
 */
using System;
using System.Linq;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace TelneRio
{
	/// <summary>
	/// Bitmap/Font selection window
	/// </summary>
	public class BitmapSelection : System.Windows.Forms.Form
	{
		/// <summary>
		/// Root folder of the local library; the constructor and the combo handlers use its Bitmaps
		/// or Fonts subfolder, while LoadBitmapData checks names directly against this folder.
		/// </summary>
		private string _dataPath;
        private string _projectPath;
        private string _browsePath;
        /// <summary>
        /// Filled only by the Ok handler, with one BitmapItem per listed entry in list order.
        /// </summary>
        private ArrayList _bitmapData;
        /// <summary>
        /// Positions, within the list passed to LoadBitmapData, of items whose file was not found
        /// in the data path; rebuilt on each call.
        /// </summary>
        private ArrayList _errorIndices;
        /// <summary>
        /// IDs already in use. The constructor seeds 0 to 3 and then adds each project file's ID,
        /// and AddResource adds each ID it hands out, so random picks avoid all of them.
        /// </summary>
        private List<byte> _bitmapIDs;
        private bool _isFont;
        /// <summary>
        /// Handed to Helper.GetBitmapData when bitmaps are converted on Ok; fonts do not use it.
        /// </summary>
        private Hashtable _colorTable;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ComboBox bs_cboBitmaps;
        private System.Windows.Forms.ListBox bs_lbBitmaps;
        private System.Windows.Forms.Label bs_label1;
        private System.Windows.Forms.Label bs_label2;
        private System.Windows.Forms.PictureBox bs_pcbBitmaps;
        private System.Windows.Forms.Button bs_btnSave;
        private System.Windows.Forms.Button bs_btnCancel;
        private System.Windows.Forms.Button bs_btnAdd;
        private System.Windows.Forms.Button bs_btnDelete;
        private System.Windows.Forms.Button bs_btnBrowse;
        
        /// <summary>
		/// Constructor
		/// </summary>
		/// <param name="dataPath">path to the config utility's Bitmap or Font folder</param>
        /// <param name="projectPath">path to the currently open project</param>
        /// <param name="isFont">true if a font selector, false if bitmap selector</param>
        /// <param name="colorTable">pointer to the source colour hash table</param>
		public BitmapSelection(string dataPath, string projectPath, bool isFont, Hashtable colorTable)
		{
			_dataPath = dataPath;
            _projectPath = projectPath;
            _colorTable = colorTable;
			// Library subfolder whose files fill the combo box, chosen by isFont.
			string path = _dataPath;
            if (isFont)
                path += @"\Fonts\";
            else
                path += @"\Bitmaps";
            _isFont = isFont;

            _bitmapData = new ArrayList();
            _errorIndices = new ArrayList();
            _bitmapIDs = new List<byte>();
            // IDs 0 to 3 are reserved up front so AddResource never assigns them.
            _bitmapIDs.Add(0x00);
            _bitmapIDs.Add(0x01);
            _bitmapIDs.Add(0x02);
            _bitmapIDs.Add(0x03);

            string ext = @"*.bmp";                      //default these as .bmp/bitmap
            if (isFont)                                 //change if is a font
                ext = @"*.bin";

			// The controls must exist before the font labels are set and before either list is
			// filled.
			InitializeComponent();
            if (isFont)                                             //update labels if font
            {
                bs_label1.Text = "Fonts:";
                bs_label2.Text = "Fonts to Add:";
                Text = "Font Selection";
            }

			// Only bare file names are shown; the Add handler rebuilds the full path from the same
			// subfolder.
			string[] files = Directory.GetFiles(path, ext);          //get the local application files
			foreach (string s in files)
				bs_cboBitmaps.Items.Add(Path.GetFileName(s));

            ext = @"*.tpb";                             //reset to project extensions
            if (isFont)                                 //change if is a font
                ext = @"*.tpf";

            files = Directory.GetFiles(_projectPath, ext);            //overwrite with the bitmap files from the project
            foreach (string s in files)
            {
                try
                {
                   // For "logo_27.tpb" the split gives logo, 27 and tpb, and the second-to-last
                   // part, 27, is the ID. A name whose ID part does not parse as a byte (0 to 255)
                   // throws, and the empty catch skips it, so that file is neither listed nor
                   // reserved.
                   string[] temp = s.Split('_','.');                             //extract the ID
                   _bitmapIDs.Add(byte.Parse(temp[temp.Length - 2]));
                   bs_lbBitmaps.Items.Add(Path.GetFileName(s));
                }
                catch
                {
                }
            }
            
		}

        /// <summary>
        /// Bitmap data (as an array containing bitmapItem structures)
        /// </summary>
        public ArrayList BitmapData
        {
            get { return (_bitmapData); }
        }

        /// <summary>
        /// The path to browse for computer files
        /// </summary>
        public string BrowsePath
        {
            // Used as the browse dialog's starting folder and updated to the folder of each file
            // picked there.
            get { return (_browsePath); }
            set { _browsePath = value; }
        }

        /// <summary>
        /// Load the project's bitmap list
        /// </summary>
        /// <param name="bitmapData"></param>
        public void LoadBitmapData(ArrayList bitmapData)
        {
            // ndx counts positions in bitmapData so that _errorIndices records where each missing
            // file sits.
            int ndx = 0;
            _errorIndices.Clear();
            foreach (BitmapItem item in bitmapData)                                 //parse the arrayList
            {
                // The trimmed name is written back to the item itself, so the caller's list sees
                // it too.
                item.Name = item.Name.Trim();
                if (!File.Exists(_dataPath + @"\" + item.Name))                     //if the file does not exist in the local library
                    _errorIndices.Add(ndx);                                         //mark it for user attention
                // A name not already listed from the project folder is still shown, with " <not
                // found>" appended; the list's selection handler skips the preview for such
                // entries by looking for '<'.
                if (!bs_lbBitmaps.Items.Contains(item.Name))                        //if it is not in the project folder, list anyway with error ammendment
                    bs_lbBitmaps.Items.Add(item.Name + " <not found>");
                ndx++;
            }
        }

        /// <summary>
        /// Add the selected item (if not already in the list)
        /// </summary>
        private void AddResource(string item)
        {
            // A random byte is drawn, and redrawn until it is not in _bitmapIDs, so each added
            // file gets an ID distinct from all others known to this dialog.
            byte[] bID = new byte[1];
            Random random = new Random();
            random.NextBytes(bID);
            while (_bitmapIDs.Contains(bID[0]))
                random.NextBytes(bID);                          //get a random ID, must be unique

            // item is a full path here. name is the file's own name without its extension, and
            // a listed name that is it, '_' and an ID is a duplicate, whatever the case. For
            // example, "...\Bitmaps\logo.bmp" with ID 27 becomes "logo_27.tpb".
            string name = Path.GetFileNameWithoutExtension(item);
			if (!bs_lbBitmaps.Items.Cast<string>().Any(s => s.LastIndexOf('_') == name.Length && s.StartsWith(name + "_", StringComparison.OrdinalIgnoreCase)))    //if not found
			{
                // The ID is reserved only when the file is accepted; a duplicate name leaves it
                // free.
                _bitmapIDs.Add(bID[0]);
                string pathName = item;
                if (!_isFont)
                    item = name + "_" + bID[0].ToString() + ".tpb";
                else
                    item = name + "_" + bID[0].ToString() + ".tpf";
				// The entry is listed before the copy and taken out again if the copy fails.
				bs_lbBitmaps.Items.Add(Path.GetFileName(item));
                try
                {
                    // File.Copy without an overwrite flag fails when the target already exists,
                    // among other errors. The catch then takes the entry out of the list and shows
                    // the message, but the ID stays reserved.
                    File.Copy(pathName, _projectPath + @"\" + Path.GetFileName(item));        //copy bitmap/font to the project
                }
                catch (Exception e)
                {
                    bs_lbBitmaps.Items.Remove(Path.GetFileName(item));
                    System.Windows.Forms.MessageBox.Show(e.Message);
                }
			}
			else
                System.Windows.Forms.MessageBox.Show("Resource is already added");
		}

        private void bs_cboBitmaps_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Font files get no preview. Bitmaps load from the same library subfolder the
                // combo box was filled from, and a failed load only shows a message.
                if (!_isFont)               //update only if bitmaps
                    bs_pcbBitmaps.Load(Path.Combine(_dataPath, "Bitmaps", bs_cboBitmaps.SelectedItem.ToString()));
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Unable to load image: " + ex.Message);
            }
        }
        /// <summary>
        /// Turns every listed entry into a BitmapItem, taking the ID from the name as the
        /// constructor does, and then closes with OK. The first failure shows a message and closes
        /// with Cancel, and items added before it stay in BitmapData.
        /// </summary>
        private void bs_btnSave_Click(object sender, System.EventArgs e)
        {
            BitmapItem item;

            foreach (string s in bs_lbBitmaps.Items)                //go through each of the selected items
            {
                try
                {
                    string[] temp = s.Split('_', '.');                             //extract the ID
                    if (!_isFont)
                    {
                        // Bitmaps are loaded from the project copy and turned into bytes by
                        // Helper.GetBitmapData, using the shared colour table.
                        Bitmap bitmap = new Bitmap(Path.Combine(_projectPath, s));
                        item = new BitmapItem(s, byte.Parse(temp[temp.Length - 2]), Helper.GetBitmapData(_colorTable, bitmap, true));
                    }
                    else
                    {
                        byte[] bits = File.ReadAllBytes(_projectPath + @"\" + s);                //get font data
                        // For logo_27.tpf this sets bits[1] to 27 in the data handed to the item;
                        // the file on disk is not rewritten.
                        bits[1] = byte.Parse(temp[temp.Length - 2]);                        //set the correct ID, the one that the software edited
                        item = new BitmapItem(s, byte.Parse(temp[temp.Length - 2]), bits);
                    }
                    _bitmapData.Add(item);                  //add to the list
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show("Error processing bitmaps: " + ex.Message);
                    DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    return;
                }
            }
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }
        private void bs_btnCancel_Click(object sender, System.EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }
        private void bs_btnAdd_Click(object sender, System.EventArgs e)
        {
            string path = _dataPath;
            if (_isFont)                                            //add from font folder
                path += @"\Fonts\";
            else
                path += @"\Bitmaps\";

            // Nothing happens when no library item is chosen; otherwise the full library path goes
            // to AddResource, which names the project copy.
            if (bs_cboBitmaps.SelectedItem != null)
            {
                string s = path + bs_cboBitmaps.SelectedItem.ToString();
                AddResource(s);
            }
        }

        private void bs_btnDelete_Click(object sender, System.EventArgs e)
        {
            if (bs_lbBitmaps.SelectedIndex >= 0)
            {
                string file = (string)bs_lbBitmaps.SelectedItem;
                // The entry leaves the list before the file is deleted, so a failed delete only
                // shows the error and the entry stays out of the list.
                bs_lbBitmaps.Items.RemoveAt(bs_lbBitmaps.SelectedIndex);        //remove from list
                try
                {
                    File.Delete(_projectPath + @"\" + file);                    // remove actual bitmap/font in text folder
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.Message);
                }
            }
        }

        private void bs_btnBrowse_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.DialogResult result;

            // The filter offers .bmp or .bin to match the mode, plus an All files choice.
            System.Windows.Forms.OpenFileDialog openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            openFileDialog1.InitialDirectory = _browsePath;
            if (_isFont)
                openFileDialog1.Filter = @"bin files (*.bin)|*.bin|All files (*.*)|*.*";
            else
                openFileDialog1.Filter = @"bmp files (*.bmp)|*.bmp|All files (*.*)|*.*";
            openFileDialog1.FilterIndex = 1;
            // RestoreDirectory puts the process's current directory back after the dialog closes.
            openFileDialog1.RestoreDirectory = true;
            result = openFileDialog1.ShowDialog();
            string path = openFileDialog1.FileName;
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    // The chosen folder becomes the next starting folder even if loading below
                    // fails.
                    _browsePath = Path.GetDirectoryName(path);
                    if (!_isFont)
                        bs_pcbBitmaps.Load(path);               //if bitmap, load
                    AddResource(path);                          //add to the list
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show("Unable to load item: " + ex.Message);
                }
            }
        }

        private void bs_lbBitmaps_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (bs_lbBitmaps.SelectedItem == null)                              //check for null pointer
                return;
            if (!_isFont)                                                       //Only preview if a bitmap
            {
                string path = Path.Combine(_projectPath, bs_lbBitmaps.SelectedItem.ToString());
                if (path.Contains('<'))                                         //no preview if is file is not found (contains key '<' symbol)
                    return;
                try
                {
                    bs_pcbBitmaps.Load(path);
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show("Unable to load image: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Build the window's controls
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BitmapSelection));
            this.bs_cboBitmaps = new System.Windows.Forms.ComboBox();
            this.bs_lbBitmaps = new System.Windows.Forms.ListBox();
            this.bs_label1 = new System.Windows.Forms.Label();
            this.bs_label2 = new System.Windows.Forms.Label();
            this.bs_pcbBitmaps = new System.Windows.Forms.PictureBox();
            this.bs_btnSave = new System.Windows.Forms.Button();
            this.bs_btnCancel = new System.Windows.Forms.Button();
            this.bs_btnAdd = new System.Windows.Forms.Button();
            this.bs_btnDelete = new System.Windows.Forms.Button();
            this.bs_btnBrowse = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.bs_pcbBitmaps)).BeginInit();
            this.SuspendLayout();
            // 
            // bs_cboBitmaps
            // 
            this.bs_cboBitmaps.FormattingEnabled = true;
            this.bs_cboBitmaps.Location = new System.Drawing.Point(16, 31);
            this.bs_cboBitmaps.Margin = new System.Windows.Forms.Padding(4);
            this.bs_cboBitmaps.Name = "bs_cboBitmaps";
            this.bs_cboBitmaps.Size = new System.Drawing.Size(160, 24);
            this.bs_cboBitmaps.TabIndex = 0;
            this.bs_cboBitmaps.SelectedIndexChanged += new System.EventHandler(this.bs_cboBitmaps_SelectedIndexChanged);
            // 
            // bs_lbBitmaps
            // 
            this.bs_lbBitmaps.FormattingEnabled = true;
            this.bs_lbBitmaps.ItemHeight = 16;
            this.bs_lbBitmaps.Location = new System.Drawing.Point(16, 111);
            this.bs_lbBitmaps.Margin = new System.Windows.Forms.Padding(4);
            this.bs_lbBitmaps.Name = "bs_lbBitmaps";
            this.bs_lbBitmaps.Size = new System.Drawing.Size(159, 116);
            this.bs_lbBitmaps.TabIndex = 1;
            this.bs_lbBitmaps.SelectedIndexChanged += new System.EventHandler(this.bs_lbBitmaps_SelectedIndexChanged);
            // 
            // bs_label1
            // 
            this.bs_label1.AutoSize = true;
            this.bs_label1.Location = new System.Drawing.Point(16, 11);
            this.bs_label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.bs_label1.Name = "bs_label1";
            this.bs_label1.Size = new System.Drawing.Size(100, 17);
            this.bs_label1.TabIndex = 2;
            this.bs_label1.Text = "Bitmap to Add:";
            // 
            // bs_label2
            // 
            this.bs_label2.AutoSize = true;
            this.bs_label2.Location = new System.Drawing.Point(16, 91);
            this.bs_label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.bs_label2.Name = "bs_label2";
            this.bs_label2.Size = new System.Drawing.Size(103, 17);
            this.bs_label2.TabIndex = 3;
            this.bs_label2.Text = "Added Bitmaps";
            // 
            // bs_pcbBitmaps
            // 
            this.bs_pcbBitmaps.Location = new System.Drawing.Point(203, 113);
            this.bs_pcbBitmaps.Margin = new System.Windows.Forms.Padding(4);
            this.bs_pcbBitmaps.Name = "bs_pcbBitmaps";
            this.bs_pcbBitmaps.Size = new System.Drawing.Size(133, 118);
            this.bs_pcbBitmaps.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.bs_pcbBitmaps.TabIndex = 4;
            this.bs_pcbBitmaps.TabStop = false;
            // 
            // bs_btnSave
            // 
            this.bs_btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bs_btnSave.Location = new System.Drawing.Point(236, 279);
            this.bs_btnSave.Margin = new System.Windows.Forms.Padding(4);
            this.bs_btnSave.Name = "bs_btnSave";
            this.bs_btnSave.Size = new System.Drawing.Size(100, 28);
            this.bs_btnSave.TabIndex = 5;
            this.bs_btnSave.Text = "Ok";
            this.bs_btnSave.UseVisualStyleBackColor = true;
            this.bs_btnSave.Click += new System.EventHandler(this.bs_btnSave_Click);
            // 
            // bs_btnCancel
            // 
            this.bs_btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bs_btnCancel.Location = new System.Drawing.Point(128, 279);
            this.bs_btnCancel.Margin = new System.Windows.Forms.Padding(4);
            this.bs_btnCancel.Name = "bs_btnCancel";
            this.bs_btnCancel.Size = new System.Drawing.Size(100, 28);
            this.bs_btnCancel.TabIndex = 6;
            this.bs_btnCancel.Text = "Cancel";
            this.bs_btnCancel.UseVisualStyleBackColor = true;
            this.bs_btnCancel.Click += new System.EventHandler(this.bs_btnCancel_Click);
            // 
            // bs_btnAdd
            // 
            this.bs_btnAdd.Location = new System.Drawing.Point(112, 235);
            this.bs_btnAdd.Margin = new System.Windows.Forms.Padding(4);
            this.bs_btnAdd.Name = "bs_btnAdd";
            this.bs_btnAdd.Size = new System.Drawing.Size(64, 30);
            this.bs_btnAdd.TabIndex = 7;
            this.bs_btnAdd.Text = "Add";
            this.bs_btnAdd.UseVisualStyleBackColor = true;
            this.bs_btnAdd.Click += new System.EventHandler(this.bs_btnAdd_Click);
            // 
            // bs_btnDelete
            // 
            this.bs_btnDelete.Location = new System.Drawing.Point(40, 235);
            this.bs_btnDelete.Margin = new System.Windows.Forms.Padding(4);
            this.bs_btnDelete.Name = "bs_btnDelete";
            this.bs_btnDelete.Size = new System.Drawing.Size(64, 30);
            this.bs_btnDelete.TabIndex = 8;
            this.bs_btnDelete.Text = "Delete";
            this.bs_btnDelete.UseVisualStyleBackColor = true;
            this.bs_btnDelete.Click += new System.EventHandler(this.bs_btnDelete_Click);
            // 
            // bs_btnBrowse
            // 
            this.bs_btnBrowse.Location = new System.Drawing.Point(187, 27);
            this.bs_btnBrowse.Margin = new System.Windows.Forms.Padding(4);
            this.bs_btnBrowse.Name = "bs_btnBrowse";
            this.bs_btnBrowse.Size = new System.Drawing.Size(100, 28);
            this.bs_btnBrowse.TabIndex = 9;
            this.bs_btnBrowse.Text = "Browse";
            this.bs_btnBrowse.UseVisualStyleBackColor = true;
            this.bs_btnBrowse.Click += new System.EventHandler(this.bs_btnBrowse_Click);
            // 
            // BitmapSelection
            // 
            this.AcceptButton = this.bs_btnSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(359, 322);
            this.Controls.Add(this.bs_btnBrowse);
            this.Controls.Add(this.bs_btnDelete);
            this.Controls.Add(this.bs_btnAdd);
            this.Controls.Add(this.bs_btnCancel);
            this.Controls.Add(this.bs_btnSave);
            this.Controls.Add(this.bs_pcbBitmaps);
            this.Controls.Add(this.bs_label2);
            this.Controls.Add(this.bs_label1);
            this.Controls.Add(this.bs_lbBitmaps);
            this.Controls.Add(this.bs_cboBitmaps);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "BitmapSelection";
            this.Text = "BitmapSelection";
            ((System.ComponentModel.ISupportInitialize)(this.bs_pcbBitmaps)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
	}
}
