/*
 * Implements an open, save or folder-browse dialog as a Windows Forms form, used in place of the
 * standard dialogs. Callers set FileType, m_SaveDialog, Browse and optionally FileName before
 * ShowDialog, and the Load handler picks the layout from those flags. The folder tree has a "My
 * Computer" root whose children are logical disks from a WMI Win32_LogicalDisk query. Each time a
 * node is selected, its child folders and its files in the list view are rebuilt from disk. The
 * tree path of the last folder that loaded is kept in SelectedNodePath, and the OK handler turns
 * it into FileName by stripping the root text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Management;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace BelriMex.Utilities
{
    public class frmOpenSaveDialog : Form
    {
        public frmOpenSaveDialog()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Holds the path returned to the caller after OK. In save mode, a value set before the
        /// form is shown is copied into the filename box as a suggestion.
        /// </summary>
        public string FileName
        {
            get
            {
                return m_fileToOpen;
            }
            set
            {
                m_fileToOpen = value;
            }
        }

        List<string> m_filetype;
        /// <summary>
        /// Extensions with a leading dot, such as ".avi". The list is bound to the type combo box
        /// and serves both as the file search pattern and as the suffix appended to a saved file
        /// name.
        /// </summary>
        public List<string> FileType
        {
            get
            {
                return m_filetype;
            }
            set
            {
                m_filetype = value;
            }
        }
        #region Variable
        /// <summary>
        /// Cleared on load for restricted local users, so that local and network disks are left out
        /// of the tree.
        /// </summary>
        bool showdrives = true;
        public bool m_SaveDialog = false;
        string m_fileToOpen = string.Empty;
        /// <summary>
        /// Tree path, including the "My Computer" prefix, of the last folder whose contents loaded.
        /// When it is empty or null, OK and New Folder refuse to act.
        /// </summary>
        string SelectedNodePath;
        /// <summary>
        /// Folder-picker mode; it is only consulted when m_SaveDialog is false.
        /// </summary>
        public bool Browse = false;
        #endregion

        #region Form Events
        private void Form1_Load(object sender, EventArgs e)
        {
            var user = Environment.UserName.ToString();
            // User names are compared case-insensitively. Drives are restricted only when
            // connected to the local host and the user is neither Administrator nor Tech.
            if (RemoteConnection.IsLocalHost && string.Compare(user, "Administrator", true) != 0 && string.Compare(user, "Tech", true) != 0)
            {
                showdrives = false;
            }
            PopulateDriveList();
            // At this point only the root and its drive nodes exist, so expanding everything just
            // shows the drive list.
            tvFolders.ExpandAll();
            if (m_SaveDialog)
            {
                Text = "Save";
                // Save mode hides the file list and gives the tree the extra height. A name box
                // and a type selector take the lower area.
                lvFiles.Visible = false;
                tvFolders.Height = 325;
                lvFiles.Height = 143;
                lblFilename.Visible = true;
                lblType.Visible = true;
                txtFilename.Visible = true;
                cmbType.Visible = true;
                if (m_fileToOpen != null)
                {
                    txtFilename.Text = m_fileToOpen;
                }

                if (m_filetype != null)
                {
                    // Binding the list selects its first entry, which becomes the extension
                    // appended on OK.
                    cmbType.DataSource = m_filetype;
                }
                btnNewFolder.Visible = true;
            }
            else
            {
                Text = "Open";
                if (!Browse)
                {
                    btnNewFolder.Visible = false;
                    // Open-file mode splits the space between the folder tree and the file list
                    // and shows only the type filter, not the name box.
                    tvFolders.Height = 176;
                    lvFiles.Height = 180;
                    lvFiles.Visible = true;
                    lblFilename.Visible = false;
                    lblType.Visible = true;
                    lblType.Text = "File of type";
                    txtFilename.Visible = false;
                    cmbType.Visible = true;
                    if (m_filetype != null)
                    {
                        cmbType.DataSource = m_filetype;
                    }
                }
                else
                {
                    // Folder mode shows only the tree, at full height, plus the New Folder button.
                    btnNewFolder.Visible = true;
                    tvFolders.Height = 382;
                    lvFiles.Visible = false;
                    lblFilename.Visible = false;
                    lblType.Visible = false;
                    txtFilename.Visible = false;
                    cmbType.Visible = false;
                }
            }
        }

        private void frmOpenSaveDialog_Shown(object sender, EventArgs e)
        {
            // Expanded again once the form is shown, so the drive list is visible after layout.
            tvFolders.ExpandAll();
        }
        #endregion


        #region Treeview Population

        /// <summary>
        /// Rebuilds the tree from scratch: one root node with image index 0, whose children are one
        /// node per logical disk, named like "C:\". The list view is reset to empty columns. The
        /// rest of the form relies on selected image index 0 to tell the root apart from drive and
        /// folder nodes.
        /// </summary>
        void PopulateDriveList()
        {
            int imageIndex = 0;
            int selImageIndex = 0;

            Cursor = Cursors.WaitCursor;
            // Clear all existing trees in the list.
            tvFolders.Nodes.Clear();
            TreeNode nodeDrive = new TreeNode("My Computer", 0, 0);
            tvFolders.Nodes.Add(nodeDrive);

            TreeNodeCollection nodeDrives = nodeDrive.Nodes;
            ManagementObjectCollection drivestatus = getDrives();
            foreach (ManagementObject wmi_HD in drivestatus)
            {
                // DriveType is the Win32_LogicalDisk code: 2 removable, 3 local disk, 4 network, 5
                // compact disc. Each code gets its own image, and any other code falls back to the
                // folder images 2 and 3.
                switch (int.Parse(wmi_HD["DriveType"].ToString()))
                {
                    case 2:
                        imageIndex = 5;
                        selImageIndex = 5;
                        break;
                    case 3:
                        imageIndex = 6;
                        selImageIndex = 6;
                        break;
                    case 5:
                        imageIndex = 7;
                        selImageIndex = 7;
                        break;
                    case 4:
                        imageIndex = 8;
                        selImageIndex = 8;
                        break;
                    default:
                        imageIndex = 2;
                        selImageIndex = 3;
                        break;
                }

                if (!showdrives)
                {
                    // Selected images 6 and 8 come only from types 3 and 4, so this hides local
                    // and network disks while keeping removable, optical and other drives.
                    if (selImageIndex != 8 && selImageIndex != 6)
                    {
                        nodeDrive = new TreeNode(wmi_HD["Name"].ToString() + "\\", imageIndex, selImageIndex);
                        nodeDrives.Add(nodeDrive);
                    }
                }
                else
                {
                    nodeDrive = new TreeNode(wmi_HD["Name"].ToString() + "\\", imageIndex, selImageIndex);
                    nodeDrives.Add(nodeDrive);
                }
            }
            InitListView();
            Cursor = Cursors.Default;
        }

        protected ManagementObjectCollection getDrives()
        {
            // Returns every logical disk the WMI query reports; PopulateDriveList enumerates the
            // collection once.
            ManagementObjectSearcher wmi_HDs = new ManagementObjectSearcher("SELECT * From Win32_LogicalDisk ");
            ManagementObjectCollection queryCollection1 = wmi_HDs.Get();

            return queryCollection1;
        }

        /// <summary>
        /// Fills the child folders of a drive or folder node and refreshes the file list. The root
        /// node (selected image 0) is ignored.
        /// </summary>
        protected void PopulateDirectory(TreeNode nodeCurrent, TreeNodeCollection nodeCurrentCollection)
        {
            int imageIndex = 2;
            int selImageIndex = 3;

            if (nodeCurrent.SelectedImageIndex != 0)
            {
                try
                {
                    // A missing path, such as a removed drive, clears the list and
                    // SelectedNodePath, so OK cannot use a stale folder.
                    if (!Directory.Exists(getFullPath(nodeCurrent.FullPath)))
                    {
                        MessageBox.Show(string.Format("Directory or path {0} does not exist", nodeCurrent.Text), "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        lvFiles.Items.Clear();
                        SelectedNodePath = string.Empty;
                        return;
                    }

                    PopulateFiles(nodeCurrent);

                    string[] directories = Directory.GetDirectories(getFullPath(nodeCurrent.FullPath));
                    string currentDirectory = "";
                    string strDisplayName = "";
                    // Set only after the existence check and the file listing, so it names the
                    // node whose contents are currently shown.
                    SelectedNodePath = nodeCurrent.FullPath;

                    foreach (string directory in directories)
                    {
                        currentDirectory = directory;
                        // Child nodes carry only the last path segment, and their FullPath
                        // rebuilds the disk path through the tree.
                        strDisplayName = GetPathName(currentDirectory);

                        TreeNode nodeCur = new TreeNode(strDisplayName.ToString(), imageIndex, selImageIndex);
                        nodeCurrentCollection.Add(nodeCur);
                    }
                }
                catch (Exception exceptionInfo)
                {
                    // Listing errors, such as denied access, are only reported. The node keeps
                    // whatever children were added before the failure.
                    MessageBox.Show(exceptionInfo.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Replaces the list view contents with the files of a node, one row per file: name, size,
        /// creation time and last-write time.
        /// </summary>
        protected void PopulateFiles(TreeNode nodeCurrent)
        {
            string[] itemData = new string[4];
            InitListView();
            if (nodeCurrent.SelectedImageIndex != 0)
            {
                if (!Directory.Exists(getFullPath(nodeCurrent.FullPath)))
                {
                    MessageBox.Show(string.Format("Directory or path {0} does not exist", nodeCurrent.Text), "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                try
                {
                    string[] files;
                    // When a type is selected, the search pattern is "*" plus the extension, so
                    // ".avi" gives "*.avi". Otherwise every file in the folder is listed.
                    if (m_filetype != null && cmbType.SelectedItem != null)
                    {
                        files = Directory.GetFiles(getFullPath(nodeCurrent.FullPath), "*" + cmbType.SelectedItem.ToString(), SearchOption.TopDirectoryOnly);
                    }
                    else
                    {
                        files = Directory.GetFiles(getFullPath(nodeCurrent.FullPath));
                    }
                    string currentFileName = "";
                    long fileSize = 0;
                    foreach (string file in files)
                    {
                        currentFileName = file;
                        FileInfo fileInfo = new FileInfo(currentFileName);
                        fileSize = fileInfo.Length;
                        DateTime creationTime = fileInfo.CreationTime;
                        DateTime lastWriteTime = fileInfo.LastWriteTime;
                        itemData[0] = GetPathName(currentFileName);
                        itemData[1] = formatSize(fileSize);
                        itemData[2] = formatDate(creationTime);

                        itemData[3] = formatDate(lastWriteTime);
                        ListViewItem item1 = new ListViewItem(itemData, 0);
                        lvFiles.Items.Add(item1);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Clearing a ListView removes its columns as well as its items, so the four columns are
        /// added back each time.
        /// </summary>
        protected void InitListView()
        {
            lvFiles.Clear();
            lvFiles.Columns.Add("Name", 150, HorizontalAlignment.Left);
            lvFiles.Columns.Add("Size", 75, HorizontalAlignment.Right);
            lvFiles.Columns.Add("Created", 140, HorizontalAlignment.Left);
            lvFiles.Columns.Add("Modified", 140, HorizontalAlignment.Left);
        }

        /// <summary>
        /// Returns the text after the last backslash, so "C:\Data\clip.avi" gives "clip.avi". A
        /// string with no backslash is returned whole.
        /// </summary>
        protected string GetPathName(string stringPath)
        {
            string[] r = stringPath.Split('\\');
            int len = r.Length;

            return r[len - 1];
        }

        /// <summary>
        /// Turns a tree FullPath into a disk path by removing the root text, so "My Computer\C:\"
        /// becomes "C:\".
        /// </summary>
        protected string getFullPath(string stringPath)
        {
            return stringPath.Replace(@"My Computer\", "");
        }

        protected string formatDate(DateTime dtDate)
        {
            return dtDate.ToShortDateString().ToString() + " " + dtDate.ToShortTimeString().ToString();
        }

        /// <summary>
        /// Sizes are shown in whole kilobytes, rounded down. Any non-empty file under 1024 bytes
        /// shows as "1 KB". 5,000,000 bytes gives 4882, which is formatted with group separators as
        /// "4,882.00" and trimmed to "4,882 KB".
        /// </summary>
        protected string formatSize(long lSize)
        {
            string strSize = "";
            System.Globalization.NumberFormatInfo provider = new System.Globalization.NumberFormatInfo();
            long lKBSize = 0;

            if (lSize < 1024)
            {
                if (lSize == 0)
                {
                    strSize = "0";
                }
                else
                {
                    strSize = "1";
                }
            }
            else
            {
                lKBSize = lSize / 1024;
                strSize = lKBSize.ToString("n", provider);
                strSize = strSize.Replace(".00", "");
            }
            return strSize + " KB";
        }
        #endregion

        #region Folders TreeView Events

        /// <summary>
        /// Children are dropped before repopulating, so each selection reloads the folder from
        /// disk. Selecting the root rebuilds the whole drive list instead.
        /// </summary>
        private void tvFolders_AfterSelect(object sender, TreeViewEventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            TreeNode currentNode = e.Node;
            currentNode.Nodes.Clear();
            if (currentNode.SelectedImageIndex == 0)
            {
                PopulateDriveList();
            }
            else
            {
                PopulateDirectory(currentNode, currentNode.Nodes);
            }
            Cursor = Cursors.Default;
        }

        #endregion

        #region Control Events

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Save mode needs both a typed name and a loaded folder. The result is the tree path,
            // a backslash, the typed name and the selected extension, with the root text stripped.
            if (m_SaveDialog)
            {
                if (!string.IsNullOrEmpty(txtFilename.Text.Trim()))
                {
                    if (!string.IsNullOrEmpty(SelectedNodePath))
                    {
                        m_fileToOpen = getFullPath(SelectedNodePath + '\\' + txtFilename.Text + Convert.ToString(cmbType.SelectedItem));
                        if (File.Exists(m_fileToOpen))
                        {
                            string msg = "File " + m_fileToOpen + " already exists.Do you want to replace it?";

                            // Answering No sets DialogResult to None, which keeps the form open
                            // instead of returning OK from ShowDialog.
                            if (MessageBox.Show(msg, "File Exists", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            {
                                DialogResult = DialogResult.None;
                                return;
                            }

                            m_fileToOpen = getFullPath(SelectedNodePath + '\\' + txtFilename.Text + Convert.ToString(cmbType.SelectedItem));
                            // The OK button's DialogResult already marks the form as accepted, so
                            // closing here returns OK to the caller.
                            Close();
                            return;
                        }
                        else
                        {
                            Close();
                            return;
                        }
                    }
                    else
                    {
                        MessageBox.Show("Please Enter the Valid Foldername.", "Foldername", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        DialogResult = DialogResult.None;
                        return;
                    }
                }
                else
                {
                    MessageBox.Show("Please Enter the Valid FileName.", "FileName", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    DialogResult = DialogResult.None;
                    return;
                }
            }
            else
            {
                if (!Browse)
                {
                    // Open mode takes the name in the first selected row and joins it to the
                    // loaded folder path.
                    if (lvFiles != null && lvFiles.Items.Count != 0 && lvFiles.SelectedItems.Count != 0)
                    {
                        if (!string.IsNullOrEmpty(lvFiles.SelectedItems[0].Text))
                        {
                            m_fileToOpen = getFullPath(string.Concat(SelectedNodePath, '\\', lvFiles.SelectedItems[0].Text));
                            Close();
                            return;
                        }
                        else
                        {
                            MessageBox.Show("Please Select the Filename.", "Filename", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            DialogResult = DialogResult.None;
                            return;
                        }
                    }
                    else
                    {
                        MessageBox.Show("Please Select the Filename.", "Filename", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        DialogResult = DialogResult.None;
                        return;
                    }
                }
                else
                {
                    // Folder mode returns the loaded folder itself.
                    if (!string.IsNullOrEmpty(SelectedNodePath))
                    {
                        m_fileToOpen = getFullPath(SelectedNodePath);
                        Close();
                        return;
                    }
                    else
                    {
                        MessageBox.Show("Please Select the Valid Foldername.", "Foldername", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        DialogResult = DialogResult.None;
                        return;
                    }
                }
            }
        }

        private void cmbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the open-file list depends on the type filter, so save and folder modes ignore
            // changes.
            if (!m_SaveDialog)
            {
                if (!Browse)
                {
                    // Refilters the current folder's files with the newly chosen extension.
                    if (tvFolders.SelectedNode != null && tvFolders.SelectedNode.IsSelected)
                    {
                        PopulateFiles(tvFolders.SelectedNode);
                    }
                }
            }
        }

        private void btnNewFolder_Click(object sender, EventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(SelectedNodePath))
                {
                    string folderName = string.Empty;
                    // A blank answer creates nothing; InputBox also returns an empty string when
                    // the user cancels.
                    folderName = Interaction.InputBox("Folder Name", "Create new folder", "New Folder", -1, -1);
                    if (folderName.Trim() == string.Empty)
                    {
                        return;
                    }
                    Directory.CreateDirectory(getFullPath(SelectedNodePath) + "\\" + folderName);
                    // The new folder appears as a child of the selected tree node, using folder
                    // images 2 and 3, without reloading the folder from disk.
                    this.tvFolders.SelectedNode.Nodes.Add(new TreeNode(folderName, 2, 3));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion
        #region Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container owns the tree's image list, so it is disposed here along with
            // the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmOpenSaveDialog));
            this.tvFolders = new System.Windows.Forms.TreeView();
            this.m_imageListTreeView = new System.Windows.Forms.ImageList(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.lblFilename = new System.Windows.Forms.Label();
            this.txtFilename = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblType = new System.Windows.Forms.Label();
            this.cmbType = new System.Windows.Forms.ComboBox();
            this.lvFiles = new System.Windows.Forms.ListView();
            this.btnNewFolder = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tvFolders
            // 
            this.tvFolders.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tvFolders.HideSelection = false;
            this.tvFolders.ImageIndex = 0;
            this.tvFolders.ImageList = this.m_imageListTreeView;
            this.tvFolders.Location = new System.Drawing.Point(12, 28);
            this.tvFolders.Name = "tvFolders";
            this.tvFolders.SelectedImageIndex = 0;
            this.tvFolders.Size = new System.Drawing.Size(509, 176);
            this.tvFolders.TabIndex = 10;
            this.tvFolders.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvFolders_AfterSelect);
            // 
            // m_imageListTreeView
            // 
            this.m_imageListTreeView.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imageListTreeView.ImageStream")));
            this.m_imageListTreeView.TransparentColor = System.Drawing.Color.Transparent;
            this.m_imageListTreeView.Images.SetKeyName(0, "");
            this.m_imageListTreeView.Images.SetKeyName(1, "");
            this.m_imageListTreeView.Images.SetKeyName(2, "");
            this.m_imageListTreeView.Images.SetKeyName(3, "");
            this.m_imageListTreeView.Images.SetKeyName(4, "");
            this.m_imageListTreeView.Images.SetKeyName(5, "");
            this.m_imageListTreeView.Images.SetKeyName(6, "");
            this.m_imageListTreeView.Images.SetKeyName(7, "");
            this.m_imageListTreeView.Images.SetKeyName(8, "");
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 13);
            this.label1.TabIndex = 11;
            this.label1.Text = "Select a folder:";
            // 
            // lblFilename
            // 
            this.lblFilename.AutoSize = true;
            this.lblFilename.Location = new System.Drawing.Point(13, 365);
            this.lblFilename.Name = "lblFilename";
            this.lblFilename.Size = new System.Drawing.Size(53, 13);
            this.lblFilename.TabIndex = 12;
            this.lblFilename.Text = "Filename:";
            // 
            // txtFilename
            // 
            this.txtFilename.Location = new System.Drawing.Point(90, 363);
            this.txtFilename.Name = "txtFilename";
            this.txtFilename.Size = new System.Drawing.Size(431, 21);
            this.txtFilename.TabIndex = 13;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(353, 429);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 14;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(446, 429);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 15;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblType
            // 
            this.lblType.AutoSize = true;
            this.lblType.Location = new System.Drawing.Point(13, 399);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(74, 13);
            this.lblType.TabIndex = 16;
            this.lblType.Text = "Save as type:";
            // 
            // cmbType
            // 
            this.cmbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbType.FormattingEnabled = true;
            this.cmbType.Location = new System.Drawing.Point(90, 395);
            this.cmbType.Name = "cmbType";
            this.cmbType.Size = new System.Drawing.Size(431, 21);
            this.cmbType.TabIndex = 17;
            this.cmbType.SelectedIndexChanged += new System.EventHandler(this.cmbType_SelectedIndexChanged);
            // 
            // lvFiles
            // 
            this.lvFiles.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lvFiles.HideSelection = false;
            this.lvFiles.Location = new System.Drawing.Point(12, 210);
            this.lvFiles.Name = "lvFiles";
            this.lvFiles.Size = new System.Drawing.Size(509, 143);
            this.lvFiles.TabIndex = 18;
            this.lvFiles.UseCompatibleStateImageBehavior = false;
            this.lvFiles.View = System.Windows.Forms.View.Details;
            // 
            // btnNewFolder
            // 
            this.btnNewFolder.Location = new System.Drawing.Point(12, 429);
            this.btnNewFolder.Name = "btnNewFolder";
            this.btnNewFolder.Size = new System.Drawing.Size(75, 23);
            this.btnNewFolder.TabIndex = 19;
            this.btnNewFolder.Text = "New Folder";
            this.btnNewFolder.UseVisualStyleBackColor = true;
            this.btnNewFolder.Click += new System.EventHandler(this.btnNewFolder_Click);
            // 
            // frmOpenSaveDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(533, 466);
            this.ControlBox = false;
            this.Controls.Add(this.btnNewFolder);
            this.Controls.Add(this.lvFiles);
            this.Controls.Add(this.cmbType);
            this.Controls.Add(this.lblType);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.txtFilename);
            this.Controls.Add(this.lblFilename);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tvFolders);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmOpenSaveDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Save";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Shown += new System.EventHandler(this.frmOpenSaveDialog_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #region generated code 

        private Button btnNewFolder;
        private ListView lvFiles;
        private ComboBox cmbType;
        private Label lblType;
        /// <summary>
        /// Image strip for the tree. Index 0 marks the root node, and 2 and 3 are the folder images
        /// used for directories.
        /// </summary>
        private ImageList m_imageListTreeView;
        private Button btnCancel;
        private Button btnOk;
        private TextBox txtFilename;
        private Label lblFilename;
        private Label label1;
        private TreeView tvFolders;

        #endregion
    }

}
