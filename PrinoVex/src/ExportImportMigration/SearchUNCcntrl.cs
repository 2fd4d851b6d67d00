/*
 * Shows files found by a search in a grid, grouped by host, and checks for each host whether the
 * administrative share for the search path's drive can be reached. ListFiles fills the grid under
 * an impersonated identity. It collects reachable UNC paths in m_ArrFilePath and, for each host
 * with unreachable rows, stores a "HOST,row,row" entry in m_arrStatus. The Share button reads
 * those entries and creates one share per such host on the searched folder. It then rewrites the
 * denied rows' paths to go through that share and records the share in m_hstblSharedel.
 * m_arrStatus is created only in ListFiles, so the Share button depends on ListFiles having run
 * first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Management;
using PrinoVex.ImportMigration;
using System.Security.Cryptography;
using System.IO;

using PrinoVex.Gadgets;

namespace PrinoVex.ExportImportMigration
{
    /// <summary>
    /// Grid page that lists found files per host, marks whether each host's drive share is
    /// reachable, and collects the reachable UNC paths.
    /// </summary>
    public class SearchUNCcntrl : UserControl
    {
        public DataGridView dataGridView1;
        private Panel panel2;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn Column3;
        private DataGridViewImageColumn Column4;
        private Button btnNext;
        private Button btnPrevious;
        private Button btnCancel;
        private Button btnShare;
        /// <summary>
        /// Maps each host name to the path segment "&lt;guid&gt;_FendeVo$\" of the share created
        /// for it. It holds at most one entry per host.
        /// </summary>
        public Hashtable m_hstblSharedel;
        private string m_username;
        private string m_domainname;
        private string m_path;
        private string m_password;
        /// <summary>
        /// Per-host string of denied row indexes with a trailing comma, built during ListFiles.
        /// </summary>
        private string m_fileStatus;
        /// <summary>
        /// Index of the next grid row ListFiles fills. It is never reset, so it matches the
        /// positions from Rows.Add only while ListFiles is the sole code adding rows.
        /// </summary>
        private int m_rowindex;
        /// <summary>
        /// Set to true when the current host has at least one unreachable row.
        /// </summary>
        private bool m_blStatus;
        private PrinoVex_Search m_objSearch;
        /// <summary>
        /// One "HOST,3,5" entry per host that had denied rows. Hosts whose rows were all reachable
        /// get no entry.
        /// </summary>
        private ArrayList m_arrStatus;
        /// <summary>
        /// UNC paths treated as accessible. Its count is compared with the grid's row count to
        /// decide whether any share is still needed.
        /// </summary>
        private ArrayList m_ArrFilePath;



        /// <summary>
        /// Leaves m_objSearch and the credentials unset; only the other constructor supplies them.
        /// </summary>
        public SearchUNCcntrl()
        {
            InitializeComponent();
            m_hstblSharedel = new Hashtable();
            m_ArrFilePath = new ArrayList();
        }

        /// <summary>
        /// m_objSearch is the owning form used by every button handler. The credentials drive
        /// impersonation in ListFiles and the Share handler. m_path is the search path whose drive
        /// letter decides which share is checked.
        /// </summary>
        public SearchUNCcntrl(PrinoVex_Search p_objSearch,
            string p_username, string p_strDomainname, string p_path, string p_password)
        {
            InitializeComponent();
            m_hstblSharedel = new Hashtable();
            m_ArrFilePath = new ArrayList();
            m_objSearch = p_objSearch;
            m_username = p_username;
            m_domainname = p_strDomainname;
            m_path = p_path;
            m_password = p_password;

        }


        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnPrevious = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewImageColumn();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnShare = new System.Windows.Forms.Button();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.BackgroundImage = global::PrinoVex.ImportMigration.Properties.Resources.back3;
            this.panel2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel2.Controls.Add(this.btnShare);
            this.panel2.Controls.Add(this.btnCancel);
            this.panel2.Controls.Add(this.btnPrevious);
            this.panel2.Controls.Add(this.btnNext);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 496);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(775, 44);
            this.panel2.TabIndex = 2;
            // 
            // btnPrevious
            // 
            this.btnPrevious.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPrevious.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnPrevious.Location = new System.Drawing.Point(13, 10);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new System.Drawing.Size(115, 28);
            this.btnPrevious.TabIndex = 6;
            this.btnPrevious.Text = "<< Previous";
            this.btnPrevious.UseVisualStyleBackColor = true;
            this.btnPrevious.Visible = false;
            this.btnPrevious.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnShare
            // 
            this.btnShare.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnShare.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnShare.Location = new System.Drawing.Point(147, 10);
            this.btnShare.Name = "btnShare";
            this.btnShare.Size = new System.Drawing.Size(115, 28);
            this.btnShare.TabIndex = 7;
            this.btnShare.Text = "Share";
            this.btnShare.UseVisualStyleBackColor = true;
            this.btnShare.Click += new System.EventHandler(this.btnShare_Click_1);
            // 
            // btnNext
            // 
            this.btnNext.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNext.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnNext.Location = new System.Drawing.Point(389, 10);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(115, 28);
            this.btnNext.TabIndex = 8;
            this.btnNext.Text = "Done";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(btnNext_Click_1);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.AllowUserToResizeRows = false;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView1.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3,
            this.Column4});
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.Margin = new System.Windows.Forms.Padding(0);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.Size = new System.Drawing.Size(775, 540);
            this.dataGridView1.TabIndex = 1;
            // 
            // Column1
            // 
            this.Column1.HeaderText = "File Name";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            // 
            // Column2
            // 
            this.Column2.HeaderText = "Host Name";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            // 
            // Column3
            // 
            this.Column3.HeaderText = "Access Path";
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            // 
            // Column4
            // 
            this.Column4.HeaderText = "Access Status";
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnCancel.Location = new System.Drawing.Point(268, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(115, 28);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // SearchUNCcntrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.dataGridView1);
            this.Name = "SearchUNCcntrl";
            this.Size = new System.Drawing.Size(775, 540);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion




        #region TextBoxActions
        /// <summary>
        /// this function loads all the shared paths in the data grid
        /// </summary>
        /// <param name="hostLookUpHash"></param>
        public void ListFiles( ref Hashtable hostLookUpHash)
        {
            try
            {
                // Each key is a host name, and its value is an ArrayList of UNCFileDetails. A
                // value of any other type makes the cast throw, and that host is logged and
                // skipped.
                ICollection col = hostLookUpHash.Keys;
                string str_hostnames = null;
                Impersonator imp = null;

                // If impersonation fails, the checks run under the current user's identity.
                try
                {
                    imp = new Impersonator(m_username, m_domainname,
                      m_password);
                }
                catch
                { }

                // Created fresh on every call, so entries from an earlier call are dropped.
                m_arrStatus = new ArrayList();

                foreach (object obj in col)
                {
                    try
                    {
                        // These are reset per host, so each m_arrStatus entry holds only that
                        // host's denied rows.
                        m_blStatus = false;
                        m_fileStatus = null;

                        str_hostnames = obj.ToString();

                        ArrayList filenames = (ArrayList)hostLookUpHash[str_hostnames];


                        for (int j = 0; j < filenames.Count; j++)
                        {
                            try
                            {
                                UNCFileDetails fd = (UNCFileDetails)filenames[j];
                                string _FileName = fd.Filename;
                                string _Fullpath = fd.Filepath;
                                string _size = fd.Filesize;

                                NetShare _objNetShare = new NetShare();
                                string strHostPath = @"\\" + str_hostnames;
                                // The reachability check uses the drive of the search path, for
                                // example "C:\Mail" gives the share "C$". It does not use each
                                // file's own drive.
                                string[] strDrive = m_path.Split('\\');
                                string strRemoteDiskName = strDrive[0];
                                strRemoteDiskName = strRemoteDiskName.Replace(':', '$');


                                // The result depends only on the host and the search drive, so
                                // every file of one host gets the same status.
                                bool isaccess = _objNetShare.IsShareOnline(strHostPath, strRemoteDiskName);

                                string modifiedpath = modifiedPath(str_hostnames, _Fullpath);



                                // The new row is then addressed through m_rowindex, which assumes
                                // m_rowindex equals the index Rows.Add just used.
                                dataGridView1.Rows.Add();
                                dataGridView1.Rows[m_rowindex].Cells[0].Value = _FileName;
                                dataGridView1.Rows[m_rowindex].Cells[1].Value = str_hostnames;
                                dataGridView1.Rows[m_rowindex].Cells[2].Value = modifiedpath;
                                if (!isaccess)
                                {

                                    // Collects the grid row numbers of unreachable files for this
                                    // host, for example "3,5,".
                                    m_fileStatus = m_fileStatus + m_rowindex.ToString() + ",";

                                    dataGridView1.Rows[m_rowindex].Cells[3].Value = PrinoVex.ImportMigration.Properties.Resources.denied;
                                    m_blStatus = true;
                                }
                                else
                                {
                                    dataGridView1.Rows[m_rowindex].Cells[3].Value = PrinoVex.ImportMigration.Properties.Resources.access;
                                    // Only reachable paths are collected here. btnShare_Click_1
                                    // later adds the newly shared ones.
                                    m_ArrFilePath.Add(modifiedpath);
                                }
                                m_rowindex++;
                            }
                            catch(Exception ex)
                            {
                                ExceptionLogger.LogError("SearchUNCcntrl", "ListFiles", ex);
                            }

                        }

                        // Only hosts with at least one denied row reach this step, so m_fileStatus
                        // is not null here.
                        if (m_blStatus)
                        {
                            // The stored entry has the form "HOST,3,5": the host name first, then
                            // the denied row indexes.
                            m_fileStatus = str_hostnames + "," + m_fileStatus.TrimEnd(',');
                            m_arrStatus.Add(m_fileStatus);
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.LogError("SearchUNCcntrl", "ListFiles", ex);
                    }

                }
                try
                {
                    // Reverts to the caller's identity once every host has been checked. This step
                    // is skipped when impersonation was never set up.
                    if (imp != null)
                        imp.UndoImpersonation();
                }
                catch
                { }


            }
            catch (Exception ex)
            {
                ExceptionLogger.LogError("SearchUNCcntrl", "ListFiles", ex);
            }


        }

        /// <summary>
        /// A null local path throws inside the method, which logs the error and returns null.
        /// </summary>
        private string modifiedPath(string p_Hostname, string p_LocalPath)
        {
            string str=null;
            try
            {
                // Maps a local path to its administrative share, for example host PC1 and
                // "C:\a.pst" gives "\\PC1\C$\a.pst".
                str = @"\\" + p_Hostname + "\\" + p_LocalPath.Replace(':','$');
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogError("SearchUNCcntrl", "modifiedPath", ex);
            }

            return str;
        }


        /// <summary>
        /// Returns the same list instance rather than a copy, so paths added later by the Share
        /// button are also visible to the caller.
        /// </summary>
        internal ArrayList Arrayfiles()
        {
            return m_ArrFilePath;
        }

        private void btnNext_Click_1(object sender, EventArgs e)
        {
            // Cancel closes the same form without setting this flag.
            ObjectHolder.isDoneClickOfSearchUNCcntrlForm = true;
            m_objSearch.Close();
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            // Swaps the earlier user control, held by the search form, back into the form's main
            // panel.
            m_objSearch.MainPanelSrch.Controls.Clear();
            m_objSearch.m_objUserCntrl.Dock = DockStyle.Fill;
            m_objSearch.MainPanelSrch.Controls.Add(m_objSearch.m_objUserCntrl);
        }

        #endregion


        /// <summary>
        /// Creates one share per host that has unreachable rows and rewrites those rows' paths to
        /// go through it.
        /// </summary>
        private void btnShare_Click_1(object sender, EventArgs e)
        {
            try
            {
                // When every grid row is already reachable, no share is needed.
                if (m_ArrFilePath.Count == dataGridView1.Rows.Count)
                {
                    Util.ShowAlert("PrinoVex Exchange Export/Import",
     "Creation of share is not required.");
                    return;
                }
                    ExceptionLogger.LogInformation("------------Creation of Share------------------------");
                string hostName = null;
                NetApi32 netApi32 = new NetApi32();
                // The folder comes from the earlier page's text box, not from m_path. It must use
                // the same drive for the path rewrite below to match.
                string localPath = m_objSearch.m_objUserCntrl.txtPath.Text;
                // A trailing backslash is enforced so the later Replace matches the whole folder
                // prefix.
                localPath = localPath.TrimEnd('\\') + "\\";
                string strShareName = null;

                // This is created outside any inner try, so a failed logon goes straight to the
                // outer catch and no share is created.
                Impersonator imp = new Impersonator(m_username, m_domainname, m_password);

                // Each entry stands for one host. A fresh GUID gives every host a distinct share
                // name.
                for (int i = 0; i < m_arrStatus.Count; i++)
                {
                    string _strstatus = m_arrStatus[i].ToString();
                    string[] _str = _strstatus.Split(',');
                    Guid guid = Guid.NewGuid();
                    strShareName = guid.ToString() + "_FendeVo";

                    for (int j = 0; j < _str.Length; j++)
                    {
                        try
                        {
                            if (j == 0)
                            {
                                hostName = _str[j];
                            }
                            else
                            {
                                // Every token after the host name is a row index recorded by
                                // ListFiles.
                                int _index = Convert.ToInt32(_str[j]);

                                // Scans the whole grid for the row at _index that also belongs to
                                // this host. At most one row can match per token.
                                for (int k = 0; k < dataGridView1.Rows.Count; k++)
                                {
                                    // A row whose host cell is empty throws here, and only the
                                    // current token is logged and skipped.
                                    string strhost = dataGridView1.Rows[k].Cells[1].Value.ToString();
                                    if (strhost == hostName && k == _index)
                                    {
                                        // One share per host, made for its first denied row.
                                        if (!m_hstblSharedel.Contains(strhost))
                                            netApi32.CreateShare(hostName, localPath, strShareName, "Share for accessing pst files", false, true);

                                        // With localPath "C:\Mail\", the row path
                                        // "\\PC1\C$\Mail\a.pst" becomes
                                        // "\\PC1\<guid>_FendeVo$\a.pst". Replace is
                                        // case-sensitive, so the folder text must match the row
                                        // path's case exactly.
                                        string _str_newpath = dataGridView1.Rows[k].Cells[2].Value.ToString();

                                        // The searched folder, "C$\Mail\" in the row's path, is reached
                                        // through the hidden share "<name>$".
                                        _str_newpath = _str_newpath.Replace(localPath.Replace(":", "$"), strShareName + @"$\");
                                        // The path already starts with "\\", so it stays a UNC path.
                                        dataGridView1.Rows[k].Cells[2].Value = _str_newpath;
                                        // The row is shown as reachable and its rewritten path is
                                        // added, which brings m_ArrFilePath's count closer to the
                                        // grid's row count checked at the top.
                                        dataGridView1.Rows[k].Cells[3].Value = PrinoVex.ImportMigration.Properties.Resources.access;
                                        m_ArrFilePath.Add(_str_newpath);
                                        // Records one share per host, which the caller can use for
                                        // later deletion.
                                        if (!m_hstblSharedel.Contains(strhost))
                                            m_hstblSharedel.Add(strhost, strShareName + @"$\");
                                       

                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            ExceptionLogger.LogError("SearchUNCcntrl", "btnShare_Click_1", ex);
                        }
                    }
                }
                imp.UndoImpersonation();
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogError("SearchUNCcntrl", "btnShare_Click_1", ex);
            }
        }

        /// <summary>
        /// Closes the search form without setting the Done flag.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            m_objSearch.Close();
        }
    }
}
