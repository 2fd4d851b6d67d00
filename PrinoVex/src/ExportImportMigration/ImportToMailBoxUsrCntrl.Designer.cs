using System.Runtime.CompilerServices;
namespace PrinoVex.ExportImportMigration
{
    partial class ImportToMailBoxUsrCntrl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgViewForPSTColl = new System.Windows.Forms.DataGridView();
            this.colPSTPath = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMailBoxName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnAddFolder = new System.Windows.Forms.Button();
            this.btnAddPST = new System.Windows.Forms.Button();
            this.btnImport = new System.Windows.Forms.Button();
            this.lnklblBack = new System.Windows.Forms.LinkLabel();
            this.openPstFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.PSTFolderBrowserDlg = new System.Windows.Forms.FolderBrowserDialog();
            this.btnCreateUser = new System.Windows.Forms.Button();
            this.pnlImportToExchSteps = new System.Windows.Forms.Panel();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_Import = new System.Windows.Forms.Button();
            this.btn_prev = new System.Windows.Forms.Button();
            this.chk_RmvDuplicate = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnSearch = new System.Windows.Forms.Button();
            this.topPanel = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dgViewForPSTColl)).BeginInit();
            this.pnlImportToExchSteps.SuspendLayout();
            this.topPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgViewForPSTColl
            // 
            this.dgViewForPSTColl.AllowDrop = true;
            this.dgViewForPSTColl.AllowUserToAddRows = false;
            this.dgViewForPSTColl.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.dgViewForPSTColl.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgViewForPSTColl.BackgroundColor = System.Drawing.Color.White;
            this.dgViewForPSTColl.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgViewForPSTColl.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colPSTPath,
            this.colMailBoxName});
            this.dgViewForPSTColl.Location = new System.Drawing.Point(2, 47);
            this.dgViewForPSTColl.Margin = new System.Windows.Forms.Padding(0);
            this.dgViewForPSTColl.MultiSelect = false;
            this.dgViewForPSTColl.Name = "dgViewForPSTColl";
            this.dgViewForPSTColl.RowHeadersVisible = false;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dgViewForPSTColl.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.dgViewForPSTColl.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgViewForPSTColl.Size = new System.Drawing.Size(648, 347);
            this.dgViewForPSTColl.TabIndex = 4;
            this.dgViewForPSTColl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.dgViewForPSTColl_MouseMove);
            this.dgViewForPSTColl.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgViewForPSTColl_CellEndEdit);
            this.dgViewForPSTColl.DragEnter += new System.Windows.Forms.DragEventHandler(this.dgViewForPSTColl_DragEnter);
            this.dgViewForPSTColl.DragDrop += new System.Windows.Forms.DragEventHandler(this.dgViewForPSTColl_DragDrop);
            this.dgViewForPSTColl.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgViewForPSTColl_CellContentClick);
            // 
            // colPSTPath
            // 
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.colPSTPath.DefaultCellStyle = dataGridViewCellStyle3;
            this.colPSTPath.HeaderText = "PST Name";
            this.colPSTPath.Name = "colPSTPath";
            this.colPSTPath.ReadOnly = true;
            this.colPSTPath.Width = 450;
            // 
            // colMailBoxName
            // 
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.colMailBoxName.DefaultCellStyle = dataGridViewCellStyle4;
            this.colMailBoxName.HeaderText = "Mail Nick Name";
            this.colMailBoxName.Name = "colMailBoxName";
            this.colMailBoxName.Width = 200;
            // 
            // btnRemove
            // 
            this.btnRemove.BackColor = System.Drawing.Color.White;
            this.btnRemove.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRemove.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnRemove.Location = new System.Drawing.Point(678, 137);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(128, 36);
            this.btnRemove.TabIndex = 11;
            this.btnRemove.Text = "Remove";
            this.btnRemove.UseVisualStyleBackColor = false;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnAddFolder
            // 
            this.btnAddFolder.BackColor = System.Drawing.Color.White;
            this.btnAddFolder.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAddFolder.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnAddFolder.Location = new System.Drawing.Point(678, 91);
            this.btnAddFolder.Name = "btnAddFolder";
            this.btnAddFolder.Size = new System.Drawing.Size(128, 36);
            this.btnAddFolder.TabIndex = 10;
            this.btnAddFolder.Text = "Add Folder";
            this.btnAddFolder.UseVisualStyleBackColor = false;
            this.btnAddFolder.Click += new System.EventHandler(this.btnAddFolder_Click);
            // 
            // btnAddPST
            // 
            this.btnAddPST.BackColor = System.Drawing.Color.White;
            this.btnAddPST.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAddPST.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnAddPST.Location = new System.Drawing.Point(678, 47);
            this.btnAddPST.Name = "btnAddPST";
            this.btnAddPST.Size = new System.Drawing.Size(128, 36);
            this.btnAddPST.TabIndex = 9;
            this.btnAddPST.Text = "Add File(s)";
            this.btnAddPST.UseVisualStyleBackColor = false;
            this.btnAddPST.Click += new System.EventHandler(this.btnAddPST_Click);
            // 
            // btnImport
            // 
            this.btnImport.BackColor = System.Drawing.Color.White;
            this.btnImport.Enabled = false;
            this.btnImport.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnImport.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnImport.Location = new System.Drawing.Point(701, 291);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(116, 27);
            this.btnImport.TabIndex = 8;
            this.btnImport.Text = "Import >>";
            this.btnImport.UseVisualStyleBackColor = false;
            this.btnImport.Visible = false;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // lnklblBack
            // 
            this.lnklblBack.AutoSize = true;
            this.lnklblBack.Location = new System.Drawing.Point(781, 136);
            this.lnklblBack.Name = "lnklblBack";
            this.lnklblBack.Size = new System.Drawing.Size(35, 13);
            this.lnklblBack.TabIndex = 12;
            this.lnklblBack.TabStop = true;
            this.lnklblBack.Text = "Back";
            this.lnklblBack.Click += new System.EventHandler(this.lnklblBack_Click);
            // 
            // openPstFileDialog
            // 
            this.openPstFileDialog.FileName = "Select PST file(s)";
            this.openPstFileDialog.Multiselect = true;
            // 
            // btnCreateUser
            // 
            this.btnCreateUser.Location = new System.Drawing.Point(701, 258);
            this.btnCreateUser.Name = "btnCreateUser";
            this.btnCreateUser.Size = new System.Drawing.Size(116, 27);
            this.btnCreateUser.TabIndex = 13;
            this.btnCreateUser.Text = "Create ";
            this.btnCreateUser.UseVisualStyleBackColor = true;
            this.btnCreateUser.Visible = false;
            this.btnCreateUser.Click += new System.EventHandler(this.btnCreateUser_Click);
            // 
            // pnlImportToExchSteps
            // 
            this.pnlImportToExchSteps.BackColor = System.Drawing.Color.LightGray;
            this.pnlImportToExchSteps.BackgroundImage = global::PrinoVex.ImportMigration.Properties.Resources.back3;
            this.pnlImportToExchSteps.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlImportToExchSteps.Controls.Add(this.btn_Cancel);
            this.pnlImportToExchSteps.Controls.Add(this.btn_Import);
            this.pnlImportToExchSteps.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlImportToExchSteps.Location = new System.Drawing.Point(0, 436);
            this.pnlImportToExchSteps.Name = "pnlImportToExchSteps";
            this.pnlImportToExchSteps.Size = new System.Drawing.Size(839, 48);
            this.pnlImportToExchSteps.TabIndex = 14;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.BackColor = System.Drawing.Color.White;
            this.btn_Cancel.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Cancel.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btn_Cancel.Location = new System.Drawing.Point(678, 9);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(128, 36);
            this.btn_Cancel.TabIndex = 18;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = false;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_Import
            // 
            this.btn_Import.BackColor = System.Drawing.Color.White;
            this.btn_Import.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Import.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btn_Import.Location = new System.Drawing.Point(514, 9);
            this.btn_Import.Name = "btn_Import";
            this.btn_Import.Size = new System.Drawing.Size(150, 36);
            this.btn_Import.TabIndex = 17;
            this.btn_Import.Text = "Import >>";
            this.btn_Import.UseVisualStyleBackColor = false;
            this.btn_Import.Click += new System.EventHandler(this.btn_Import_Click);
            // 
            // btn_prev
            // 
            this.btn_prev.BackColor = System.Drawing.Color.White;
            this.btn_prev.Enabled = false;
            this.btn_prev.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_prev.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btn_prev.Location = new System.Drawing.Point(700, 324);
            this.btn_prev.Name = "btn_prev";
            this.btn_prev.Size = new System.Drawing.Size(116, 27);
            this.btn_prev.TabIndex = 15;
            this.btn_prev.Text = "<< Previous";
            this.btn_prev.UseVisualStyleBackColor = false;
            this.btn_prev.Visible = false;
            // 
            // chk_RmvDuplicate
            // 
            this.chk_RmvDuplicate.AutoSize = true;
            this.chk_RmvDuplicate.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chk_RmvDuplicate.ForeColor = System.Drawing.Color.MidnightBlue;
            this.chk_RmvDuplicate.Location = new System.Drawing.Point(5, 405);
            this.chk_RmvDuplicate.Name = "chk_RmvDuplicate";
            this.chk_RmvDuplicate.Size = new System.Drawing.Size(174, 17);
            this.chk_RmvDuplicate.TabIndex = 16;
            this.chk_RmvDuplicate.Text = "Remove Duplicates      ";
            this.chk_RmvDuplicate.UseVisualStyleBackColor = true;
            this.chk_RmvDuplicate.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(157, 405);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(416, 13);
            this.label1.TabIndex = 17;
            this.label1.Text = "( Remove duplicates from Mails, Journals, Contacts, Calendars, Tasks )";
            this.label1.Visible = false;
            // 
            // btnSearch
            // 
            this.btnSearch.BackColor = System.Drawing.Color.White;
            this.btnSearch.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSearch.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnSearch.Location = new System.Drawing.Point(678, 184);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(128, 36);
            this.btnSearch.TabIndex = 18;
            this.btnSearch.Text = "Search Network";
            this.btnSearch.UseVisualStyleBackColor = false;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // topPanel
            // 
            this.topPanel.BackgroundImage = global::PrinoVex.ImportMigration.Properties.Resources.sectionheader;
            this.topPanel.Controls.Add(this.panel1);
            this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.topPanel.Location = new System.Drawing.Point(0, 0);
            this.topPanel.Margin = new System.Windows.Forms.Padding(0);
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(839, 30);
            this.topPanel.TabIndex = 19;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(839, 30);
            this.panel1.TabIndex = 7;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(2, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(156, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Step 1: Add PST File(s)\r\n";
            // 
            // ImportToMailBoxUsrCntrl
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImage = global::PrinoVex.ImportMigration.Properties.Resources.back;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.topPanel);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.chk_RmvDuplicate);
            this.Controls.Add(this.btn_prev);
            this.Controls.Add(this.pnlImportToExchSteps);
            this.Controls.Add(this.btnCreateUser);
            this.Controls.Add(this.lnklblBack);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnAddFolder);
            this.Controls.Add(this.btnAddPST);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.dgViewForPSTColl);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ImportToMailBoxUsrCntrl";
            this.Size = new System.Drawing.Size(839, 484);
            this.Load += new System.EventHandler(this.ImportToMailBoxUsrCntrl_Load);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.ImportToMailBoxUsrCntrl_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.ImportToMailBoxUsrCntrl_DragEnter);
            ((System.ComponentModel.ISupportInitialize)(this.dgViewForPSTColl)).EndInit();
            this.pnlImportToExchSteps.ResumeLayout(false);
            this.topPanel.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView dgViewForPSTColl;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnAddFolder;
        private System.Windows.Forms.Button btnAddPST;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.LinkLabel lnklblBack;
        private System.Windows.Forms.OpenFileDialog openPstFileDialog;
        private System.Windows.Forms.FolderBrowserDialog PSTFolderBrowserDlg;
        private System.Windows.Forms.Button btnCreateUser;
        private System.Windows.Forms.Panel pnlImportToExchSteps;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPSTPath;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMailBoxName;
        private System.Windows.Forms.Button btn_prev;
        private System.Windows.Forms.CheckBox chk_RmvDuplicate;
        public System.Windows.Forms.Button btn_Import;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.Panel topPanel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btn_Cancel;
    }
}
