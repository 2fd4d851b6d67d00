/*
 * Shows an import's progress in two grids with the same seven columns and can save the finished
 * rows as a CSV file. The grids, the status label and both buttons are public fields. Nothing here
 * fills the grids or enables the buttons, so the caller does that. The form itself only closes on
 * OK and writes the report on Save Report.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using SysFramework.Tools.SysButton;

namespace PrinoVex.ExportImportMigration
{
    /// <summary>What a StatusReport is shown for.</summary>
    public enum enumStatus
    {
        createUser = 0,
        importPst = 1
    }

    /// <summary>
    /// Live report of an import: grdvwCurrent holds the rows being imported, grdvwComplete the
    /// finished ones with their counts. OK and Save Report are enabled when the import ends.
    /// </summary>
    public class StatusReport : Form
    {
        /// <summary>
        /// Holds the int passed to the constructor; nothing in this class reads it.
        /// </summary>
        public int flag_StatusReport;
        public DataGridView grdvwCurrent;
        public DataGridView grdvwComplete;
        public SysButton btnOk;
        public SysButton btnSaveReport;
        public ToolStripStatusLabel toolStripStatusLabel1;
        private StatusStrip statusStrip1;
        private Label lblCurrent;
        private Label lblComplete;
        private SaveFileDialog saveReportDialog;
        private System.ComponentModel.IContainer components = null;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusReport(int p_iStatusFlag)
        {
            InitializeComponent();
            flag_StatusReport = p_iStatusFlag;
            // The import threads report through Invoke as soon as they start, which may be before
            // ShowDialog shows the form, so its window is made now.
            CreateHandle();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnOk_Click(object sender, EventArgs e)
        {
            Close();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnSaveReport_Click(object sender, EventArgs e)
        {
            // The dialog keeps its last file name, so the first save offers "Import Report.csv"
            // and later saves offer the file chosen before.
            if (saveReportDialog.ShowDialog(this) == DialogResult.OK)
            {
                saveReport(saveReportDialog.FileName);
            }
        }

        /// <summary>Writes the completed rows, with the column headers first, as CSV.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void saveReport(string p_strFileName)
        {
            try
            {
                // The header line is built from grdvwComplete's own header texts, so it always
                // matches the columns written below it.
                StringBuilder objCsv = new StringBuilder();
                string[] arrHeaders = new string[grdvwComplete.Columns.Count];
                for (int i = 0; i < arrHeaders.Length; i++)
                {
                    arrHeaders[i] = grdvwComplete.Columns[i].HeaderText;
                }
                objCsv.AppendLine(string.Join(",", arrHeaders));
                foreach (DataGridViewRow dgvwRow in grdvwComplete.Rows)
                {
                    string[] arrCells = new string[dgvwRow.Cells.Count];
                    for (int i = 0; i < arrCells.Length; i++)
                    {
                        // Convert.ToString turns an empty cell's null value into an empty string,
                        // so a row with a blank count keeps all its commas, as in
                        // "a.pst_Box1,10,,3,0,0,1".
                        arrCells[i] = Convert.ToString(dgvwRow.Cells[i].Value);
                    }
                    objCsv.AppendLine(string.Join(",", arrCells));
                }
                // Overwrites any file already at that path. The whole report is built in memory
                // first, so a failure while building it leaves the file untouched.
                File.WriteAllText(p_strFileName, objCsv.ToString());
                toolStripStatusLabel1.Text = "Report saved to " + p_strFileName;
            }
            catch (Exception ex)
            {
                // Any failure, such as a locked file, is logged and shown to the user, and the
                // status label keeps its old text.
                ExceptionLogger.LogError("StatusReport", "saveReport", ex);
                PrinoVex.Gadgets.Util.ShowAlert(MessageClass.strCompanyName, MessageClass.strAppTitle, "Unable to save the report: " + ex.Message, PrinoVex.Gadgets.Choice.OK, PrinoVex.Gadgets.IconType.error);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds each report grid in one place so both grids have identical columns. Column names
        /// drop the spaces, so "PST Name_Mailbox" becomes "colPSTName_Mailbox".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static DataGridView createReportGrid(string p_strName, int p_iTop)
        {
            DataGridView dgvwReport = new DataGridView();
            string[] arrHeaders = { "PST Name_Mailbox", "Mails", "Contacts", "Calendar", "Journal", "Tasks", "Notes" };
            foreach (string strHeader in arrHeaders)
            {
                dgvwReport.Columns.Add("col" + strHeader.Replace(" ", ""), strHeader);
            }
            // The other six columns keep the default weight of 100, so the name column gets 250 of
            // 850 weight units, about 29% of the width.
            dgvwReport.Columns[0].FillWeight = 250;
            dgvwReport.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgvwReport.AllowUserToAddRows = false;
            dgvwReport.AllowUserToDeleteRows = false;
            dgvwReport.ReadOnly = true;
            dgvwReport.RowHeadersVisible = false;
            dgvwReport.BackgroundColor = System.Drawing.Color.White;
            dgvwReport.Location = new System.Drawing.Point(12, p_iTop);
            dgvwReport.Name = p_strName;
            dgvwReport.Size = new System.Drawing.Size(700, 150);
            return dgvwReport;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.lblCurrent = new System.Windows.Forms.Label();
            this.lblComplete = new System.Windows.Forms.Label();
            this.grdvwCurrent = createReportGrid("grdvwCurrent", 30);
            this.grdvwComplete = createReportGrid("grdvwComplete", 210);
            this.btnOk = new SysFramework.Tools.SysButton.SysButton();
            this.btnSaveReport = new SysFramework.Tools.SysButton.SysButton();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.saveReportDialog = new System.Windows.Forms.SaveFileDialog();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblCurrent
            // 
            this.lblCurrent.AutoSize = true;
            this.lblCurrent.Location = new System.Drawing.Point(12, 10);
            this.lblCurrent.Name = "lblCurrent";
            this.lblCurrent.Text = "Current Status";
            // 
            // lblComplete
            // 
            this.lblComplete.AutoSize = true;
            this.lblComplete.Location = new System.Drawing.Point(12, 190);
            this.lblComplete.Name = "lblComplete";
            this.lblComplete.Text = "Completed";
            // 
            // btnOk
            // 
            this.btnOk.Enabled = false;
            this.btnOk.Location = new System.Drawing.Point(612, 372);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(100, 28);
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnSaveReport
            // 
            this.btnSaveReport.Enabled = false;
            this.btnSaveReport.Location = new System.Drawing.Point(496, 372);
            this.btnSaveReport.Name = "btnSaveReport";
            this.btnSaveReport.Size = new System.Drawing.Size(110, 28);
            this.btnSaveReport.Text = "Save Report";
            this.btnSaveReport.Click += new System.EventHandler(this.btnSaveReport_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.toolStripStatusLabel1 });
            this.statusStrip1.Name = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Text = "Importing MS Outlook PST file(s) ....";
            // 
            // saveReportDialog
            // 
            this.saveReportDialog.DefaultExt = "csv";
            this.saveReportDialog.FileName = "Import Report.csv";
            this.saveReportDialog.Filter = "CSV Files (*.csv)|*.csv";
            // 
            // StatusReport
            // 
            this.ClientSize = new System.Drawing.Size(724, 436);
            this.Controls.Add(this.lblCurrent);
            this.Controls.Add(this.grdvwCurrent);
            this.Controls.Add(this.lblComplete);
            this.Controls.Add(this.grdvwComplete);
            this.Controls.Add(this.btnSaveReport);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.statusStrip1);
            this.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StatusReport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Status Report";
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
