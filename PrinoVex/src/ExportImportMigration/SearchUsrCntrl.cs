/*
 * Drives the first step of a network file search. The constructor fills the domain box and the
 * computer list from DomainBrowser. Search hands the checked computers and the account, path and
 * extension boxes to a new SearchManager and listens to its two events, which arrive on other
 * threads and are marshalled to the UI thread. Each found file becomes a grid row and an entry in
 * m_hstblHostFiles, keyed by host. Next passes that table to a SearchUNCcntrl that replaces this
 * page, and SelectedFiles and ShareDel later read their results from that page.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using PrinoVex.Gadgets;

namespace PrinoVex.ExportImportMigration
{
    /// <summary>
    /// First page of the network search: the domain's computers to pick, the account, the path and
    /// the extension to look for. Search runs a SearchManager over the picked computers and lists
    /// each file it finds; Next shows the found files on the UNC page.
    /// </summary>
    public class SearchUsrCntrl : UserControl
    {
        public TextBox txtPath;
        private TextBox txtUserName;
        private TextBox txtPassword;
        private TextBox txtDomain;
        private TextBox txtExtension;
        private CheckedListBox chklstHosts;
        private DataGridView dgvwResults;
        private Panel pnlButtons;
        private SysFramework.Tools.SysButton.SysButton btnSearch;
        private SysFramework.Tools.SysButton.SysButton btnNext;
        private SysFramework.Tools.SysButton.SysButton btnCancel;
        /// <summary>
        /// The owning search window: Next shows the UNC page in its MainPanelSrch, and Cancel
        /// closes it when no search is running.
        /// </summary>
        private PrinoVex_Search m_objSearch;
        private SearchManager m_objSearchManager;
        /// <summary>
        /// Stays null until Next is pressed, which is why SelectedFiles and ShareDel fall back to
        /// empty collections.
        /// </summary>
        private SearchUNCcntrl m_objUNCcntrl;
        /// <summary>
        /// True from Search until the manager reports the end; it decides whether Cancel stops the
        /// search or closes the window.
        /// </summary>
        private bool m_bIsSearching;
        /// <summary>Host name to the ArrayList of UNCFileDetails found on it.</summary>
        private Hashtable m_hstblHostFiles = new Hashtable();

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SearchUsrCntrl(PrinoVex_Search p_objSearch)
        {
            InitializeComponent();
            m_objSearch = p_objSearch;
            // A failed domain lookup is only logged, which leaves the domain box blank and the
            // computer list empty, so Search will refuse to run.
            try
            {
                DomainBrowser objDomainBrowser = new DomainBrowser();
                txtDomain.Text = objDomainBrowser.Domain();
                foreach (string strHost in objDomainBrowser.GetHostNames())
                {
                    chklstHosts.Items.Add(strHost);
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogError("SearchUsrCntrl", "SearchUsrCntrl", ex);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ArrayList SelectedFiles()
        {
            return m_objUNCcntrl == null ? new ArrayList() : m_objUNCcntrl.Arrayfiles();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Hashtable ShareDel()
        {
            return m_objUNCcntrl == null ? new Hashtable() : m_objUNCcntrl.m_hstblSharedel;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                ArrayList arrHosts = new ArrayList();
                foreach (object objHost in chklstHosts.CheckedItems)
                {
                    arrHosts.Add(objHost.ToString());
                }
                // An empty selection stops here before any state is cleared, so the previous
                // search's rows and table stay as they were.
                if (arrHosts.Count == 0)
                {
                    Util.ShowAlert(MessageClass.strCompanyName, MessageClass.strAppTitle, "Please select one or more computers to search.", Choice.OK, IconType.Warning);
                    return;
                }
                dgvwResults.Rows.Clear();
                m_hstblHostFiles = new Hashtable();
                // Both buttons stay disabled until searchEnded runs, so a second search cannot
                // start over the first and Next cannot read a half-filled table.
                btnSearch.Enabled = false;
                btnNext.Enabled = false;
                m_bIsSearching = true;
                // The cancel event is static; a cancelled search would otherwise stop this one at once.
                SearchManager.searchCancelEvt.Reset();
                m_objSearchManager = new SearchManager(arrHosts, txtPath.Text, txtUserName.Text, txtPassword.Text, txtDomain.Text, txtExtension.Text);
                m_objSearchManager.evntUpdateFileUI += new SearchManager.UpdateFileUI(m_objSearchManager_evntUpdateFileUI);
                m_objSearchManager.evntUpdateStatus += new SearchManager.UpdateStatus(m_objSearchManager_evntUpdateStatus);
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogError("SearchUsrCntrl", "btnSearch_Click", ex);
            }
        }

        /// <summary>Raised on the search's pool threads; the row is added on the UI thread.</summary>
        private void m_objSearchManager_evntUpdateFileUI(string HostName, string filename, string filesize, string filepath)
        {
            // BeginInvoke queues the call and returns at once, so the search thread does not wait
            // for the grid; rows are added in the order the calls were queued.
            BeginInvoke(new SearchManager.UpdateFileUI(addFileRow), HostName, filename, filesize, filepath);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void addFileRow(string p_strHostName, string p_strFileName, string p_strFileSize, string p_strFilePath)
        {
            try
            {
                // Example: file "a.pst" of size "12" at "D:\Mail" on host "PC1" gives the row
                // "a.pst", "PC1", "12", "D:\Mail". It also adds an UNCFileDetails with those
                // values to the list under "PC1", creating that list on the host's first hit.
                dgvwResults.Rows.Add(new object[] { p_strFileName, p_strHostName, p_strFileSize, p_strFilePath });
                if (!m_hstblHostFiles.ContainsKey(p_strHostName))
                {
                    m_hstblHostFiles.Add(p_strHostName, new ArrayList());
                }
                UNCFileDetails objFile = new UNCFileDetails();
                objFile.Filename = p_strFileName;
                objFile.Filepath = p_strFilePath;
                objFile.Filesize = p_strFileSize;
                ((ArrayList)m_hstblHostFiles[p_strHostName]).Add(objFile);
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogError("SearchUsrCntrl", "addFileRow", ex);
            }
        }

        private void m_objSearchManager_evntUpdateStatus()
        {
            // Like the file event, the end of the search is marshalled to the UI thread, because
            // searchEnded changes buttons.
            BeginInvoke(new SearchManager.UpdateStatus(searchEnded));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void searchEnded()
        {
            m_bIsSearching = false;
            btnSearch.Enabled = true;
            btnNext.Enabled = true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnNext_Click(object sender, EventArgs e)
        {
            try
            {
                // Each press builds a new page from the boxes' current text and from the table of
                // the last search.
                SearchUNCcntrl objUNCcntrl = new SearchUNCcntrl(m_objSearch, txtUserName.Text, txtDomain.Text, txtPath.Text, txtPassword.Text);
                // The table is passed by ref, so ListFiles may replace the table this control
                // holds.
                objUNCcntrl.ListFiles(ref m_hstblHostFiles);
                m_objUNCcntrl = objUNCcntrl;
                m_objSearch.MainPanelSrch.Controls.Clear();
                objUNCcntrl.Dock = DockStyle.Fill;
                m_objSearch.MainPanelSrch.Controls.Add(objUNCcntrl);
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogError("SearchUsrCntrl", "btnNext_Click", ex);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // While a search runs, Cancel only asks the manager to stop; the window closes only
            // when Cancel is pressed with no search running.
            if (m_bIsSearching)
            {
                m_objSearchManager.CancelSearch(true);
            }
            else
            {
                m_objSearch.Close();
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Each field is a label and a text box on one row. The label sits 3 pixels lower to line
        /// up with the box's text, and the callers space rows 28 pixels apart, from 30 to 142.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private TextBox addField(string p_strLabel, string p_strName, int p_iTop)
        {
            Label lblField = new Label();
            lblField.Location = new System.Drawing.Point(240, p_iTop + 3);
            lblField.Size = new System.Drawing.Size(110, 20);
            lblField.Text = p_strLabel;
            TextBox txtField = new TextBox();
            txtField.Location = new System.Drawing.Point(355, p_iTop);
            txtField.Name = p_strName;
            txtField.Size = new System.Drawing.Size(200, 21);
            this.Controls.Add(lblField);
            this.Controls.Add(txtField);
            return txtField;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            Label lblHosts = new Label();
            this.chklstHosts = new System.Windows.Forms.CheckedListBox();
            this.dgvwResults = new System.Windows.Forms.DataGridView();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnSearch = new SysFramework.Tools.SysButton.SysButton();
            this.btnNext = new SysFramework.Tools.SysButton.SysButton();
            this.btnCancel = new SysFramework.Tools.SysButton.SysButton();
            ((System.ComponentModel.ISupportInitialize)(this.dgvwResults)).BeginInit();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            this.txtUserName = addField("User Name", "txtUserName", 30);
            this.txtPassword = addField("Password", "txtPassword", 58);
            this.txtPassword.PasswordChar = '*';
            this.txtDomain = addField("Domain", "txtDomain", 86);
            this.txtPath = addField("Path", "txtPath", 114);
            this.txtPath.Text = "C:\\";
            this.txtExtension = addField("Extension", "txtExtension", 142);
            this.txtExtension.Text = "pst";
            // 
            // lblHosts
            // 
            lblHosts.Location = new System.Drawing.Point(12, 10);
            lblHosts.Size = new System.Drawing.Size(200, 18);
            lblHosts.Text = "Computers";
            // 
            // chklstHosts
            // 
            this.chklstHosts.CheckOnClick = true;
            this.chklstHosts.Location = new System.Drawing.Point(12, 30);
            this.chklstHosts.Name = "chklstHosts";
            this.chklstHosts.Size = new System.Drawing.Size(210, 140);
            // 
            // dgvwResults
            // 
            this.dgvwResults.AllowUserToAddRows = false;
            this.dgvwResults.AllowUserToDeleteRows = false;
            this.dgvwResults.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvwResults.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.dgvwResults.Columns.Add("colFileName", "File Name");
            this.dgvwResults.Columns.Add("colHostName", "Host Name");
            this.dgvwResults.Columns.Add("colFileSize", "Size");
            this.dgvwResults.Columns.Add("colFilePath", "Path");
            this.dgvwResults.Location = new System.Drawing.Point(12, 185);
            this.dgvwResults.Name = "dgvwResults";
            this.dgvwResults.ReadOnly = true;
            this.dgvwResults.RowHeadersVisible = false;
            this.dgvwResults.Size = new System.Drawing.Size(750, 300);
            // 
            // pnlButtons
            // 
            this.pnlButtons.BackgroundImage = global::PrinoVex.ImportMigration.Properties.Resources.back3;
            this.pnlButtons.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlButtons.Controls.Add(this.btnSearch);
            this.pnlButtons.Controls.Add(this.btnNext);
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(775, 44);
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(268, 10);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(115, 28);
            this.btnSearch.Text = "Search";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnNext
            // 
            this.btnNext.Enabled = false;
            this.btnNext.Location = new System.Drawing.Point(389, 10);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(115, 28);
            this.btnNext.Text = "Next >>";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(510, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(115, 28);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // SearchUsrCntrl
            // 
            this.Controls.Add(lblHosts);
            this.Controls.Add(this.chklstHosts);
            this.Controls.Add(this.dgvwResults);
            this.Controls.Add(this.pnlButtons);
            this.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.Name = "SearchUsrCntrl";
            this.Size = new System.Drawing.Size(775, 540);
            ((System.ComponentModel.ISupportInitialize)(this.dgvwResults)).EndInit();
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
