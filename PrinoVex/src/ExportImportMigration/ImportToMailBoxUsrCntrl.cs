/*
 * Builds a list of PST file paths, each paired with a mailbox name typed by the user, checks each
 * name against the directory over LDAP, and imports the files into their mailboxes on pool threads
 * while a status dialog shows progress. Rows come from a file dialog, a recursive folder scan, a
 * network search dialog or drag and drop, and each new row starts with the placeholder "<Enter
 * Mailbox Name>". Editing a name runs a lookup that underlines the row when a mailbox is found and
 * strikes it out otherwise, and only underlined rows are grouped by mailbox name into a DataTable
 * at import time. btn_Import_Click starts parentThread, which queues one work item per mailbox and
 * waits on a ManualResetEvent that the last worker sets through a shared counter. It then reports
 * results on the status dialog through Invoke, and the main form is closed once that dialog
 * returns.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections;
using System.Configuration;
using System.Data;
using System.IO;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.DirectoryServices;
using log4net;
using log4net.Config;
using System.Runtime.Serialization.Formatters.Binary; 
using PrinoVex.ImportMigration;
using PrinoVexUIGadget = PrinoVex.Gadgets;

namespace PrinoVex.ExportImportMigration
{
    public partial class ImportToMailBoxUsrCntrl : System.Windows.Forms.UserControl
    {
        #region Class Contructor

        /// <summary>
        /// The three collections are created before any handler can run, because the search, folder
        /// and import paths read them without null checks. The "SearchButton" app setting must be
        /// present: a missing key makes the indexer return null, and the call to ToString throws
        /// out of the constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImportToMailBoxUsrCntrl(MainForm p_objMainForm, bool p_bIsDemoVersion)
        {
            InitializeComponent();
            m_objMainForm = p_objMainForm;
            m_bIsDemoVersion = p_bIsDemoVersion;
            m_hsShareDel = new Hashtable();
            objListOfMailboxes = new ArrayList();
            m_FilesSelected = new ArrayList();


            // With no arguments, log4net reads its configuration from the application's config
            // file, so every later m_objLogFile call depends on that section.
            log4net.Config.XmlConfigurator.Configure();

            // The comparison is exact and case-sensitive, so only the lowercase string "true"
            // shows the search button; "True" or "1" hides and disables it.
            if (ConfigurationManager.AppSettings["SearchButton"].ToString() == "true")
            {
                this.btnSearch.Visible = true;
                this.btnSearch.Enabled = true;
            }
            else
            {
                btnSearch.Visible = false;
                btnSearch.Enabled = false;
            }

        }

        #endregion

        #region Data Members

        /// <summary>
        /// Read by ShareDeletion as a map from server name to a local path. Each value becomes a
        /// share name by trimming trailing backslashes and appending "$".
        /// </summary>
        public Hashtable m_hsShareDel;
        private MainForm m_objMainForm;
        StatusReport m_objStatusReport;
        ExchangeInfoClass m_objExchInfo;
        CreateUserStatusForm m_objCreateUserStatus;
        SerializationImport obj_wrtSrzStore;
        /// <summary>
        /// The leading and trailing spaces in this name are kept when ImportSerialization joins it
        /// to the startup path.
        /// </summary>
        string strSrzFilename = " PrinoVexImportSerialization.txt ";
        ExchangeDtlsForm objExchdtlsFrm;
        LoginDtlsForm m_objLoginDtlsForm;
        ArrayList arryDuplicateFiles;
        ArrayList arryDuplicateFilesinFldrs;
        private string m_strduplicatefile;
        /// <summary>
        /// Number of mailbox work items still running. parentThread sets it to the table's row
        /// count before queueing any item, and each threadCall decrements it atomically in its
        /// finally block. Reaching zero sets doneEvent.
        /// </summary>
        private int m_siNumBusy = 0;
        /// <summary>
        /// Created unsignalled by parentThread just before the work items are queued. It is set
        /// only by the worker whose decrement brings m_siNumBusy to zero.
        /// </summary>
        private ManualResetEvent doneEvent = null;
        private bool m_bIsDemoVersion = false;
        /// <summary>
        /// Cleared at the start of every cell edit and checked by btn_Import_Click, which refuses
        /// to import while it is true.
        /// </summary>
        private bool m_bIsDuplicate = false;
        private bool m_bIsSpecialChar = false;
        /// <summary>
        /// Cleared at the start of each getUserEntry call and set when the lookup throws.
        /// CellEndEdit reads it after Join to tell "could not reach the directory" apart from "user
        /// not found".
        /// </summary>
        private bool m_isUserDirectoryEntryNotFound = false;
        /// <summary>
        /// Written by the lookup thread and read by the UI thread only after Join returns, so Join
        /// is what orders the two accesses. CellEndEdit resets it to null before each lookup so
        /// that a previous user's entry is never reused.
        /// </summary>
        private DirectoryEntry m_result = default(DirectoryEntry);
        /// <summary>
        /// Built by convertDataGridToDataTable with one row per distinct mailbox name. Column 0
        /// holds an ArrayList of PST paths and column 1 holds the mailbox name; parentThread queues
        /// one worker per row.
        /// </summary>
        private DataTable objSourceDataTable;
        private ArrayList objListOfMailboxes;
        /// <summary>
        /// btnSearch_Click adds one grid row per entry after the search dialog closes. The dialog
        /// is constructed with a reference to this control.
        /// </summary>
        public ArrayList m_FilesSelected;
        public static log4net.ILog m_objLogFile = log4net.LogManager.GetLogger("ImportToMailBoxUsrCntrl class");
        /// <summary>
        /// Static and shared by the whole import. btn_Import_Click opens it in append mode when
        /// duplicate removal is checked and closes it in its finally block.
        /// </summary>
        public static StreamWriter strmWr;
        /// <summary>
        /// Merged from every worker's own list by addArrayList under a lock. After all workers
        /// finish, parentThread lists the names from it in a warning.
        /// </summary>
        private ArrayList m_listPasswordProtectedPST = new ArrayList();
        private ArrayList m_listCorruptedPST = new ArrayList();
        /// <summary>
        /// Counts PSTs accepted in demo mode. The add paths compare it against one, and
        /// btnRemove_Click resets it to zero.
        /// </summary>
        int m_iDemoPstCnt;

        /// <summary>
        /// Disables the add and import buttons while the search runs and shows a processing dialog
        /// on its own thread during construction of the search object. It then shows the search
        /// dialog and copies the selected paths into the grid. The second try block re-enables the
        /// buttons on every path, including after an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                btn_Import.Enabled = false;
                btnAddFolder.Enabled = false;
                btnAddPST.Enabled = false;
                btnSearch.Enabled = false;
                m_objLogFile.Info("Starting search wizard ...");

                PrinoVex_Search prinoVexSearch;

                try
                {
                    // obj_isCopyDone is false while the processing thread starts and becomes true
                    // once the search object has been constructed, so the processing dialog spans
                    // only the construction.
                    ObjectHolder.obj_ProcessingTextMsg = MessageClass.strProcessing;
                    ObjectHolder.obj_isCopyDone = false;
                    Thread thrd = new Thread(new ThreadStart(showProcess));
                    thrd.Name = "ShowProcessing";
                    thrd.Start();
                }
                catch (Exception)
                {
                }

                // Both flags are cleared before PrinoVex_Search is created, so values left from an
                // earlier search cannot skip the dialog or add files.
                ObjectHolder.isDoneClickOfSearchUNCcntrlForm = false;
                ObjectHolder.isDomainCouldNotBeContacted = false;
                prinoVexSearch = new PrinoVex_Search(this);
                ObjectHolder.obj_isCopyDone = true;

                // If the flag is true once construction returns, the search dialog is never shown
                // and no rows are added.
                if (ObjectHolder.isDomainCouldNotBeContacted == false)
                {
                    prinoVexSearch.ShowDialog();
                    if (ObjectHolder.isDoneClickOfSearchUNCcntrlForm && m_FilesSelected != null && m_FilesSelected.Count != 0)
                    {
                        btnRemove.Enabled = true;
                        for (int i = 0; i < m_FilesSelected.Count; i++)
                        {
                            // In demo mode the loop stops with an alert as soon as the grid holds
                            // any row. Example: with an empty grid and three selected files, file
                            // 0 is added (the count becomes 1), then file 1 sees one row and
                            // breaks, so only one row is added.
                            if (m_bIsDemoVersion)
                            {
                                if (dgViewForPSTColl.Rows.Count > 0)
                                {
                                    PrinoVexUIGadget.Util.ShowAlert(MessageClass.strCompanyName, MessageClass.strAppTitle, "Demo version allows only 1 PST file to import.", PrinoVexUIGadget.Choice.OK, PrinoVexUIGadget.IconType.Stop);
                                    break;
                                }
                                m_iDemoPstCnt++;
                            }
                            // Unlike the file, folder and drop paths, this path does not check for
                            // a path already in the grid, so a searched file can appear twice.
                            dgViewForPSTColl.Rows.Add(new object[] { m_FilesSelected[i].ToString(), "<Enter Mailbox Name>" });
                            dgViewForPSTColl.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("btnSearch_Click of ImportToMailBoxUsrCntrl class ::" + ex.StackTrace);
            }
            try
            {
                btn_Import.Enabled = true;
                // The folder button stays disabled in demo mode, which matches the state set in
                // the Load handler.
                if (m_bIsDemoVersion == false)
                {
                    btnAddFolder.Enabled = true;
                }
                btnAddPST.Enabled = true;
                btnSearch.Enabled = true;
                m_objLogFile.Info("Search wizard Ended");
            }
            catch
            {
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Clearing mainPanel removes this control from the form, and a new options control fills
        /// the panel in its place. btn_Previous_Click performs the same swap.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void lnklblBack_Click(object sender, EventArgs e)
        {
            try
            {
                m_objMainForm.mainPanel.Controls.Clear();
                MigrationOptionUsrControl migrationOptUsrCtrl = new MigrationOptionUsrControl(m_objMainForm, m_bIsDemoVersion);
                migrationOptUsrCtrl.Dock = DockStyle.Fill;
                Application.DoEvents();
                m_objMainForm.mainPanel.Controls.Add(migrationOptUsrCtrl);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class lnklblBack_Click() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            // Closes the whole main form, not only this step.
            m_objMainForm.Close();
        }//end of method btn_Cancel_Click

        /// <summary>
        /// Adds each chosen PST as a new grid row, except in two cases: a path already in column 0
        /// gets an alert, and in demo mode a second file gets an alert and stops the loop. The
        /// dialog's result is not checked. The loop runs over whatever FileNames holds, and an
        /// empty name ends the method before btnRemove is enabled.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnAddPST_Click(object sender, EventArgs e)
        {
            bool isDuplicate = false;
            try
            {
                // Clearing FileName stops the dialog from showing the designer's prompt text as a
                // preset file name.
                openPstFileDialog.FileName = "";
                openPstFileDialog.Filter = "Pst Files (*.pst)|*.pst";
                openPstFileDialog.ShowDialog(this);
                foreach (string pstFileName in openPstFileDialog.FileNames)
                {
                    if (pstFileName == "")
                    {
                        return;
                    }


                    if (m_bIsDemoVersion)
                    {
                        Application.DoEvents();

                        // The counter is incremented before the test. The first file makes it 1
                        // and is added. The next makes it 2, which is greater than 1, so an alert
                        // is shown and the method returns. The counter stays at 2 until
                        // btnRemove_Click resets it.
                        m_iDemoPstCnt++;

                        if (m_iDemoPstCnt > 1)
                        {
                            PrinoVexUIGadget.Util.ShowAlert(MessageClass.strCompanyName, MessageClass.strAppTitle, "Demo version allows only 1 PST file to import.", PrinoVexUIGadget.Choice.OK, PrinoVexUIGadget.IconType.Stop);
                            btnRemove.Enabled = true;
                            return;
                        }

                    }

                    //check for duplicate files selected - if any is selected again. If yes, skip it!
                    isDuplicate = false;
                    // The comparison is exact and case-sensitive on the full path, and the loop
                    // keeps running after a match. Every row must have a non-null path cell, or
                    // ToString throws and the outer catch ends the whole add.
                    foreach (DataGridViewRow dgvwRow in dgViewForPSTColl.Rows)
                    {
                        if (dgvwRow.Cells[0].Value.ToString() == pstFileName)
                        {
                            isDuplicate = true;
                        }
                    }
                    if (isDuplicate)
                    {
                        PrinoVexUIGadget.Util.ShowAlert(MessageClass.strCompanyName, MessageClass.strAppTitle, "Current MS Outlook PST file is already added in the list.", PrinoVexUIGadget.Choice.OK, PrinoVexUIGadget.IconType.Stop);
                    }
                    else
                    {
                        dgViewForPSTColl.Rows.Add(new object[] { pstFileName, "<Enter Mailbox Name>" });
                        dgViewForPSTColl.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
                    }

                }//end of foreach loop  - iterating PST files.

                btnRemove.Enabled = true;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class btnAddPST_Click() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }

        }

        /// <summary>
        /// Scans the chosen folder and all of its subfolders for *.pst files and adds each one that
        /// is not already in the grid. The names of skipped duplicates are collected into
        /// m_strduplicatefile. There is no demo-count check here; the Load handler disables this
        /// button in demo mode instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnAddFolder_Click(object sender, EventArgs e)
        {
            Application.DoEvents();
            arryDuplicateFilesinFldrs = new ArrayList();
            int flag = 0;
            try
            {
                PSTFolderBrowserDlg.ShowDialog();
                if (PSTFolderBrowserDlg.SelectedPath == "")
                {
                    return;
                }
                string selectedFolderPath = PSTFolderBrowserDlg.SelectedPath;
                // With AllDirectories, a single unreadable subfolder makes GetFiles throw before
                // the loop starts. The catch then logs the error and no file from that folder is
                // added.
                string[] pstFiles = Directory.GetFiles(selectedFolderPath, "*.pst", SearchOption.AllDirectories);
                foreach (string fileName in pstFiles)
                {
                    Application.DoEvents();

                    bool isDuplicate = false;
                    //check for duplicate files selected - if any is selected again. If yes, skip it!
                    foreach (DataGridViewRow dgvwRow in dgViewForPSTColl.Rows)
                    {
                        if (dgvwRow.Cells[0].Value.ToString() == fileName)
                        {
                            isDuplicate = true;
                        }
                    }
                    if (isDuplicate)
                    {
                        // Only the file name is recorded for the duplicate report, so identically
                        // named files in different folders look the same there.
                        string pstFilename = Path.GetFileName(fileName);
                        arryDuplicateFilesinFldrs.Add(pstFilename);
                        flag = 1;
                    }
                    else
                    {
                        Application.DoEvents();
                        dgViewForPSTColl.Rows.Add(new object[] { fileName, "<Enter Mailbox Name>" });
                    }

                }//end of foreach loop  - iterating PST files.

                Application.DoEvents();

                if (flag == 1)
                {
                    for (int index = 0; index < arryDuplicateFilesinFldrs.Count; index++)
                    {
                        // Each name is prepended to the existing text. Starting from null with
                        // duplicates a.pst then b.pst, the text becomes "a.pst\n" and then
                        // "b.pst\na.pst\n". The field is not cleared here, so it keeps growing
                        // across calls.
                        m_strduplicatefile = arryDuplicateFilesinFldrs[index].ToString() + "\n" + m_strduplicatefile;
                    }
                }
                btnRemove.Enabled = true;
                // If the grid is still empty (for example, the folder held no PSTs), indexing [0,
                // 0] throws. The catch logs it, and btnRemove has already been enabled by then.
                dgViewForPSTColl.CurrentCell = dgViewForPSTColl[0, 0];
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class btnAddFolder_Click() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns true when any row's mailbox cell still holds the placeholder or is empty, and
        /// false for an empty grid. A row whose mailbox cell is null makes ToString throw; the
        /// catch then also returns true, so the import is blocked rather than allowed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool checkMailBoxNames()
        {
            bool isDefaultFound = false;
            try
            {
                foreach (DataGridViewRow dgvwRow in dgViewForPSTColl.Rows)
                {
                    Application.DoEvents();
                    if (dgvwRow.Cells[1].Value.ToString() == "<Enter Mailbox Name>" || dgvwRow.Cells[1].Value.ToString() == null || dgvwRow.Cells[1].Value.ToString() == "")
                    {
                        isDefaultFound = true;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class checkMailBoxNames() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                isDefaultFound = true;
            }
            return isDefaultFound;
        }

        /// <summary>
        /// Checks run in a fixed order: an empty grid, then unset mailbox names, then demo mode.
        /// Only after all three pass does the details dialog open. Then one directory user is
        /// created per grid row from that row's path and mailbox name, using the server details
        /// entered in the dialog.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnCreateUser_Click(object sender, EventArgs e)
        {
            bool isDefaultFound = false;

            Application.DoEvents();
            try
            {
                if (dgViewForPSTColl.Rows.Count == 0)
                {
                    PrinoVexUIGadget.Util.ShowAlert(MessageClass.strCompanyName, MessageClass.strAppTitle, "Please select one or more MS Outlook PST file(s) to import.", PrinoVexUIGadget.Choice.OK, PrinoVexUIGadget.IconType.Stop);
                    return;
                }

                isDefaultFound = checkMailBoxNames();
                if (isDefaultFound)
                {
                    PrinoVexUIGadget.Util.ShowAlert(MessageClass.strCompanyName, MessageClass.strAppTitle, "Please enter the mailbox names in the table corresponding to each PST name.", PrinoVexUIGadget.Choice.OK, PrinoVexUIGadget.IconType.Stop);
                    return;
                }

                if (m_bIsDemoVersion)
                {
                    PrinoVexUIGadget.Util.ShowAlert(MessageClass.strCompanyName, MessageClass.strAppTitle, "Please purchase full version to import the MS Outlook PST file(s) to Exchange mailbox(s).", PrinoVexUIGadget.Choice.OK, PrinoVexUIGadget.IconType.Stop);
                    return;
                }

                Application.DoEvents();
                ///Exchange details Form
                ExchangeDtlsForm objExchdtlsFrm = new ExchangeDtlsForm();
                objExchdtlsFrm.ShowDialog();
                if (!objExchdtlsFrm.m_bIsSuccessfull)
                {
                    objExchdtlsFrm.Close();
                    return;
                }

                m_objExchInfo = new ExchangeInfoClass();
                m_objExchInfo.m_strServerName = objExchdtlsFrm.m_strServerName;
                m_objExchInfo.m_strDomainName = objExchdtlsFrm.m_strDomainName;
                m_objExchInfo.m_strMailStoreName = objExchdtlsFrm.m_strMailStoreName;
                m_objExchInfo.m_strHomeMDBPath = objExchdtlsFrm.m_strHomeMDBPath;
                m_objExchInfo.m_strHomeMTAPath = objExchdtlsFrm.m_strHomeMTAPath;
                m_objExchInfo.m_strExchHomeServerName = objExchdtlsFrm.m_strExchHomeServerName;

                Application.DoEvents();
                foreach (DataGridViewRow dgvwRow in dgViewForPSTColl.Rows)
                {
                    ExportToExchangeMailBox objExpMailbox = new ExportToExchangeMailBox(m_objStatusReport);
                    objExpMailbox.createActiveDirUser(m_objExchInfo, dgvwRow.Cells[0].Value.ToString(), dgvwRow.Cells[1].Value.ToString());
                }//end of foreach loop  - iterating PST files.
                PrinoVexUIGadget.Util.ShowAlert(MessageClass.strCompanyName, MessageClass.strAppTitle, "User's Created successfully in the Active Directory !!", PrinoVexUIGadget.Choice.OK, PrinoVexUIGadget.IconType.Stop);
                btnImport.Enabled = true;
                Application.DoEvents();
                return;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class btnCreateUser_Click() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// m_flg_Close is set before Close so that MainForm's closing logic can tell this
        /// programmatic exit apart from a user close. GC.Collect runs first so that objects from
        /// the import are collected before the form goes away.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void shutdownProg()
        {
            try
            {
                Application.DoEvents();
                GC.Collect();
                m_objMainForm.m_flg_Close = 1;
                m_objMainForm.Close();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class shutdownProg() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Runs on a background thread started by btn_Import_Click. It queues one pool item per
        /// mailbox row, blocks until every item has finished, reports corrupt and
        /// password-protected PSTs, and then updates the status dialog through Invoke, because that
        /// dialog's controls belong to the UI thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void parentThread()
        {
            try
            {
                Application.DoEvents();
                // Caps the pool at five worker and five I/O threads, so at most five mailboxes are
                // imported at the same time.
                System.Threading.ThreadPool.SetMaxThreads(5, 5);
                int i = 0;
                //we start iterating through every mail box and its respective pst files
                m_siNumBusy = objSourceDataTable.Rows.Count;
                this.doneEvent = new System.Threading.ManualResetEvent(false);
                foreach (DataRow dr in objSourceDataTable.Rows)
                {
                    Application.DoEvents();
                    // Column 0 holds the ArrayList of paths built by convertDataGridToDataTable. A
                    // different type in that column would make the cast throw before any item is
                    // queued.
                    ArrayList al = (ArrayList)dr[0];
                    ThreadData tData = new ThreadData(al, dr[1].ToString());//1st elemnt Pst list and second is mailbox name
                    tData.ThreadIndex = i;
                    System.Threading.WaitCallback callback = new System.Threading.WaitCallback(threadCall);
                    System.Threading.ThreadPool.QueueUserWorkItem(callback, tData);
                    i++;
                }
                // Blocks until the worker whose decrement reaches zero calls Set, which happens in
                // every worker's finally block, even one that threw.
                this.doneEvent.WaitOne();


                try
                {

                    if (m_listCorruptedPST != null && m_listCorruptedPST.Count > 0)
                    {

                        PrinoVexUIGadget.Util.ShowAlert(MessageClass.strCompanyName, MessageClass.strAppTitle, "Could not logon to " + convertArrayListToCommaSeparatedString(m_listCorruptedPST) + ", it is a corrupt PST.", PrinoVexUIGadget.Choice.OK, PrinoVexUIGadget.IconType.Warning);

                    }

                }
                catch
                { }





                try
                {
                    if (m_listPasswordProtectedPST != null && m_listPasswordProtectedPST.Count > 0)
                    {
                        PrinoVexUIGadget.Util.ShowAlert(MessageClass.strCompanyName, MessageClass.strAppTitle, "Could not logon to " + convertArrayListToCommaSeparatedString(m_listPasswordProtectedPST) + ", it is a password protected PST.", PrinoVexUIGadget.Choice.OK, PrinoVexUIGadget.IconType.Warning);

                    }

                }
                catch
                { }


                //enable the form once parent thread has been finished
                this.Invoke(new EnableForm(enableParentForm));
                // Invoke runs checkDataGridStatus on the status form's thread and returns its int
                // boxed, hence the cast. Rows still left in the current-progress grid at this
                // point are treated as failures.
                int dataGridCount = (int)m_objStatusReport.Invoke(new CheckDataGridStatus(checkDataGridStatus));
                if (dataGridCount == 0)
                {
                    Application.DoEvents();
                    PrinoVexUIGadget.Util.ShowAlert(MessageClass.strCompanyName, MessageClass.strAppTitle, "MS Outlook PST file(s) imported into the Exchange Server successfully.", PrinoVexUIGadget.Choice.OK, PrinoVexUIGadget.IconType.Stop);
                }
                else
                {
                    // Copies each leftover row to the completed grid with "Error" in every counter
                    // column and clears the current grid, before the alert is shown.
                    m_objStatusReport.Invoke(new AddPendingRowsToFinalReport(addErrorRowsToFinalGridView));
                    PrinoVexUIGadget.Util.ShowAlert(MessageClass.strCompanyName, MessageClass.strAppTitle, "Unable to import the following MS Outlook PST file(s) in the Exchange Server.", PrinoVexUIGadget.Choice.OK, PrinoVexUIGadget.IconType.Stop);
                }
                // This runs last so that the label scan in enableStatusOkBtn already sees the
                // Error rows added just above.
                m_objStatusReport.Invoke(new EnableOkBtn(enableStatusOkBtn));
                Application.DoEvents();

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class parentThread() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }

        }


        /// <summary>
        /// ShowDialog blocks only the thread this method runs on. The Processing dialog therefore
        /// gets its own message loop and stays responsive while the caller's thread is busy.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void showProcess()
        {
            try
            {
                Processing prcs = new Processing();
                prcs.ShowDialog();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Joins the file names (not full paths) of the list entries with ", ". Example:
        /// ["C:\d\x.pst", "D:\y.pst"] gives "x.pst, y.pst, ", which is trimmed of spaces and then
        /// commas to "x.pst, y.pst". A null or empty list returns null. A non-string entry throws
        /// inside the foreach cast, and the outer catch then returns the text built so far,
        /// untrimmed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string convertArrayListToCommaSeparatedString(System.Collections.ArrayList list)
        {
            string val = null;

            try
            {
                if (list != null)
                {
                    foreach (string str in list)
                    {
                        try
                        {
                            string file = Path.GetFileName(str);

                            val += file + ", ";
                        }
                        catch
                        {
                        }


                    }

                }

                if (val != null)
                {
                    val = val.TrimEnd(' ');
                    val = val.TrimEnd(',');
                }

            }
            catch (Exception ex)
            {
                ExceptionLogger.LogError("ImportToMailBoxUsrCntrl", "convertArrayListToCommaSeparatedString", ex);
            }
            return val;
        }


        /// <summary>
        /// Pool callback for one mailbox. It logs on, imports each of that mailbox's PSTs in order,
        /// merges the per-mailbox problem lists into the shared ones, and always releases the
        /// session and counts itself done in finally.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void threadCall(Object p_objThreadData)
        {
            ExportToExchangeMailBox exportMailBox = null;
            try
            {
                ThreadData objThreadData = (ThreadData)p_objThreadData;
                //for every mail box logon to an exchange mailbox belonging to that mailBox
                exportMailBox = new ExportToExchangeMailBox(m_objStatusReport);
                exportMailBox.BlRemvDuplicate = chk_RmvDuplicate.Checked;
                exportMailBox.logOnSession();
                exportMailBox.logOnToExchMailBox(objThreadData.strMailboxName);
                foreach (string strPstPath in objThreadData.arrPstPaths)
                {

                    // Builds the status-row label from the file name without its last extension
                    // plus "_" and the mailbox. Example: "C:\d\old.backup.pst" for mailbox "sales"
                    // gives "old.backup_sales". A name such as ".pst" has its dot at index 0, so
                    // it is not trimmed and gives ".pst_sales".
                    string strFolderName = Path.GetFileName(strPstPath);
                    if (strFolderName.LastIndexOf('.') > 0)
                    {
                        strFolderName = strFolderName.Substring(0, strFolderName.LastIndexOf('.'));
                    }
                    strFolderName = strFolderName + "_" + objThreadData.strMailboxName;
                    // Invoke is synchronous, so the status row exists on the dialog before the
                    // import of that file starts updating counters.
                    m_objStatusReport.Invoke(new AddInitialRowDelegate(addInitialRow), new object[] { strFolderName });
                    // Counters are reset per file, so each status row reports only its own PST.
                    exportMailBox.resetCount();
                    exportMailBox.importPstFile(strPstPath, objThreadData.strMailboxName, m_bIsDemoVersion);
                }
                // Both merges run only when every file was processed without throwing. If an
                // import throws, the lists from this mailbox are not merged.
                addArrayList(m_listCorruptedPST, exportMailBox.m_listCorruptedPST);
                addArrayList(m_listPasswordProtectedPST, exportMailBox.m_listPasswordProtectedPST);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class threadCall() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
            finally
            {
                // A worker that throws still logs off and releases its mailbox session.
                if (exportMailBox != null)
                    exportMailBox.releaseResources();
                // Interlocked.Decrement returns the new value atomically, so exactly one worker
                // sees zero and signals parentThread.
                if (System.Threading.Interlocked.Decrement(ref m_siNumBusy) == 0)
                {
                    doneEvent.Set();
                }
            }
        }

        /// <summary>
        /// Adds to p_listTarget each entry of p_listSource that it lacks. A null source list is
        /// ignored. Each entry is cast to string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void addArrayList(ArrayList p_listTarget, ArrayList p_listSource)
        {
            try
            {
                // The lock on the target list makes concurrent workers merge one at a time. It
                // also keeps the Contains check and the Add together, so the same name cannot be
                // added twice by two threads.
                lock (p_listTarget)
                if (p_listSource != null)
                {
                    foreach (string str in p_listSource)
                    {
                        if (!p_listTarget.Contains(str))
                        {
                            p_listTarget.Add(str);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Groups validated grid rows by mailbox name into a two-column table with one row per
        /// mailbox. Example: rows (a.pst, sales), (b.pst, sales) and (c.pst, hr) give [a.pst,
        /// b.pst]/sales and [c.pst]/hr. Keys are case-sensitive, so "Sales" and "sales" become
        /// separate rows. Hashtable order is unspecified, so the table's row order need not follow
        /// the grid.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private DataTable convertDataGridToDataTable()
        {
            DataTable resultTable = new DataTable();

            try
            {
                Application.DoEvents();
                DataColumn dtCol = new DataColumn();
                DataColumn mailBoxDtCol = new DataColumn();
                dtCol.ColumnName = "Pst Path";
                mailBoxDtCol.ColumnName = "Mailbox Name";
                dtCol.DataType = Type.GetType("System.Collections.ArrayList");
                mailBoxDtCol.DataType = Type.GetType("System.String");
                dtCol.AllowDBNull = true;
                mailBoxDtCol.AllowDBNull = true;
                resultTable.Columns.Add(dtCol);
                resultTable.Columns.Add(mailBoxDtCol);
                Application.DoEvents();
                int noOfRows = dgViewForPSTColl.Rows.Count;
                Hashtable collData = new Hashtable();
                for (int count = 0; count < noOfRows; count++)
                {
                    try
                    {
                        if (dgViewForPSTColl.Rows[count] != null)
                        {
                            // Only rows that CellEndEdit underlined after a successful lookup are
                            // imported. Rows never validated have no font in their style, so this
                            // line throws and the inner catch skips them. Struck-out rows fail the
                            // test and are skipped as well.
                            if (dgViewForPSTColl.Rows[count].DefaultCellStyle.Font.Style == FontStyle.Underline)
                            {

                                if (!collData.ContainsKey(dgViewForPSTColl.Rows[count].Cells[1].Value.ToString()))
                                {
                                    ArrayList arrList = new ArrayList();
                                    arrList.Add(dgViewForPSTColl.Rows[count].Cells[0].Value.ToString());
                                    collData.Add(dgViewForPSTColl.Rows[count].Cells[1].Value.ToString(), arrList);
                                }
                                else
                                {
                                    ((ArrayList)collData[dgViewForPSTColl.Rows[count].Cells[1].Value.ToString()]).Add(dgViewForPSTColl.Rows[count].Cells[0].Value.ToString());
                                }

                            }
                        }
                    }
                    catch
                    {
                    }
                }
                foreach (DictionaryEntry dictEntry in collData)
                {
                    try
                    {
                        ArrayList listOfPaths = (ArrayList)dictEntry.Value;
                        resultTable.Rows.Add(listOfPaths, dictEntry.Key);
                    }
                    catch
                    {
                    }
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class convertDataGridToDataTable() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }

            return resultTable;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnRemove_Click(object sender, EventArgs e)
        {
            try
            {
                Application.DoEvents();
                foreach (DataGridViewRow dgvwRow in dgViewForPSTColl.Rows)
                {
                    // A row removed during this loop shifts the collection; MultiSelect is false
                    // on this grid, so at most one row is selected and the loop ends there.
                    if (dgvwRow.Selected)
                    {
                        // Removing the row inside the foreach is safe here only because of the
                        // break right after it, which stops the enumeration before the changed
                        // collection is read again.
                        dgViewForPSTColl.Rows.Remove(dgvwRow);
                        break;
                    }
                }
                Application.DoEvents();
                if (dgViewForPSTColl.Rows.Count == 0)
                {
                    btnRemove.Enabled = false;
                }

                if (m_bIsDemoVersion)
                {
                    // Any removal resets the demo count to zero, even if a row remains, so a new
                    // file can be added after a remove.
                    m_iDemoPstCnt = 0;
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class btnRemove_Click() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Sets the starting state. The back link is hidden, Remove stays disabled until a row
        /// exists, Add Folder is disabled in demo mode, and focus moves to Add File(s).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ImportToMailBoxUsrCntrl_Load(object sender, EventArgs e)
        {
            try
            {
                Application.DoEvents();
                lnklblBack.Visible = false;
                btnRemove.Enabled = false;
                if (m_bIsDemoVersion)
                {
                    btnAddFolder.Enabled = false;
                }
                btnAddPST.Focus();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class ImportToMailBoxUsrCntrl_Load() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void addInitialRow(string strMailBoxName)
        {
            try
            {
                Application.DoEvents();
                // Called through Invoke on the status form's thread. The row holds the label
                // followed by six counters, all starting at the string "0".
                m_objStatusReport.grdvwCurrent.Rows.Add(new object[] { strMailBoxName, "0", "0", "0", "0", "0", "0" });
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class addInitialRow() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Every row whose first cell exactly equals the mailbox name gets the completion image in
        /// its second column, not only the first match.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void updateCreateUserStatus(string p_strMailboxName)
        {
            try
            {
                foreach (DataGridViewRow dgvwRow in m_objCreateUserStatus.dgviewCreateUser.Rows)
                {
                    Application.DoEvents();
                    if (dgvwRow.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                        dgvwRow.Cells[1].Value = global::PrinoVex.ImportMigration.Properties.Resources.complete;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class updateCreateUserStatus() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void enableParentForm()
        {
            try
            {
                Application.DoEvents();
                // Undoes the this.Enabled = false set in btn_Import_Click. parentThread invokes it
                // on the UI thread once all workers have finished.
                this.Enabled=true;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class enableParentForm() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void enableStatusOkBtn()
        {
            try
            {
                Application.DoEvents();
                // The label is set to success first and then replaced if any completed row has
                // "Error" in column 1. Convert.ToString turns a null cell into an empty string, so
                // a null cell does not throw.
                m_objStatusReport.btnOk.Enabled = true;
                m_objStatusReport.btnSaveReport.Enabled = true;
                // Rows moved to the final report as errors mean that not every file was imported.
                m_objStatusReport.toolStripStatusLabel1.Text = "Completed Successfully.";
                foreach (DataGridViewRow dgvwRow in m_objStatusReport.grdvwComplete.Rows)
                {
                    if (Convert.ToString(dgvwRow.Cells[1].Value) == "Error")
                        m_objStatusReport.toolStripStatusLabel1.Text = "Unable to import the following MS Outlook PST file(s) in the Exchange Server.";
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class enableStatusOkBtn() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns the number of rows left in the current-progress grid. On an exception it returns
        /// 0, which parentThread treats as full success.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int checkDataGridStatus()
        {
            int dataGridCount = 0;
            try
            {
                Application.DoEvents();
                dataGridCount = m_objStatusReport.grdvwCurrent.Rows.Count;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class checkDataGridStatus() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
            return dataGridCount;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void addErrorRowsToFinalGridView()
        {
            try
            {
                // Copies only the label from each leftover row and writes "Error" into all six
                // counter columns. The current grid is then cleared, so checkDataGridStatus would
                // return 0 if it were called again.
                foreach (DataGridViewRow dgvwRow in m_objStatusReport.grdvwCurrent.Rows)
                {
                    m_objStatusReport.grdvwComplete.Rows.Add(new object[] { dgvwRow.Cells[0].Value.ToString(), "Error", "Error", "Error", "Error", "Error", "Error" });
                }
                m_objStatusReport.grdvwCurrent.Rows.Clear();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class addErrorRowsToFinalGridView() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        #endregion

        #region Other Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void dgViewForPSTColl_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                Application.DoEvents();
                // Clears the placeholder when the mailbox cell is clicked, so that typing starts
                // from an empty value. This uses the current cell rather than the event's cell
                // indexes.
                if (dgViewForPSTColl.CurrentCell.ColumnIndex == 1 && dgViewForPSTColl.CurrentCell.Value.ToString() == "<Enter Mailbox Name>")
                {
                    dgViewForPSTColl.CurrentCell.Value = "";
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class dgViewForPSTColl_CellContentClick() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Adds each name containing ".pst" that is not already in column 0 and collects the
        /// skipped duplicates. The test is a case-sensitive substring match anywhere in the path,
        /// so "x.pst.bak" passes and "X.PST" does not. The first name that fails the test returns
        /// at once: later names are not added, and the duplicate report step is skipped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void addPstFileInDataGridView(string[] p_strPstName)
        {
            try
            {
                Application.DoEvents();
                arryDuplicateFiles = new ArrayList();
                int flag = 0;
                for (int j = 0; j < p_strPstName.Length; j++)
                {
                    bool isDuplicate = false;
                    string strPstName = p_strPstName[j];
                    if (strPstName.Contains(".pst") == true)
                    {
                        if (dgViewForPSTColl.Rows.Count == 0)
                        {
                            dgViewForPSTColl.Rows.Add(new object[] { strPstName, "<Enter Mailbox Name>" });
                        }

                        else // MailboxCount <> 0
                        {
                            isDuplicate = false;
                            Application.DoEvents();
                            foreach (DataGridViewRow dgvwRow in dgViewForPSTColl.Rows)
                            {
                                if (dgvwRow.Cells[0].Value.ToString() == strPstName)
                                {
                                    arryDuplicateFiles.Add(strPstName);
                                    isDuplicate = true;
                                    flag = 1;
                                }
                            }
                            if (!isDuplicate)
                            {
                                dgViewForPSTColl.Rows.Add(new object[] { strPstName, "<Enter Mailbox Name>" });
                            }
                        }
                        Application.DoEvents();
                    }//end of if checking for pst extension.
                    else
                    {
                        return;
                    }
                }//end of for loop iterating on PST file names.

                // Duplicate Folder Report 
                if (flag == 1)
                {
                    for (int index = 0; index < arryDuplicateFiles.Count; index++)
                    {
                        // Prepends each duplicate to the shared report text in the same way as
                        // btnAddFolder_Click, so both add paths build one string.
                        m_strduplicatefile = arryDuplicateFiles[index].ToString() + "\n" + m_strduplicatefile;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class  addPstFileInDataGridView() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Runs after any cell edit. Empty or placeholder values leave the row's style unchanged.
        /// Otherwise the name is looked up in the directory, and the row is underlined when the
        /// lookup finds a matching account with a mail home server, or struck out in every other
        /// case. Underlined rows are the only ones imported.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void dgViewForPSTColl_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            m_bIsDuplicate = false;
            m_bIsSpecialChar = false;

            try
            {
                if (dgViewForPSTColl.CurrentCell.Value == null)
                {
                    return;
                }
                if (dgViewForPSTColl.CurrentCell.Value.ToString() == "" || dgViewForPSTColl.CurrentCell.Value.ToString() == "<Enter Mailbox Name>")
                {
                    return;
                }
                Application.DoEvents();
                bool isFoundInAD = false;

                #region Search user in AD

                m_result = null;
                if (string.IsNullOrEmpty(dgViewForPSTColl.CurrentCell.Value.ToString()) == false)
                {
                    // The lookup runs on its own thread but is joined at once, so the UI thread
                    // still waits for it. m_result was reset just before so that the result of the
                    // previous edit is not read.
                    Thread thrd = new Thread(getUserEntry);
                    thrd.Start(dgViewForPSTColl.CurrentCell.Value.ToString());
                    thrd.Join();
                }

                // When the lookup threw, this returns before any style is set, so the row keeps
                // its previous underline or strikeout.
                if (m_isUserDirectoryEntryNotFound)
                {
                    PrinoVexUIGadget.Util.ShowAlert(MessageClass.strCompanyName, MessageClass.strAppTitle, "Unable to connect Active Directory, The specified domain either does not exist or could not be contacted.", PrinoVexUIGadget.Choice.OK, PrinoVexUIGadget.IconType.Warning);
                    return;
                }


                if (m_result != null)
                {
                    string strAccountName = null;
                    string strExchHomeServerName = null;
                    string entryValue = dgViewForPSTColl.CurrentCell.Value.ToString();
                    if (m_result.Properties["sAMAccountName"].Value != null)
                    {
                        strAccountName = m_result.Properties["sAMAccountName"].Value.ToString();
                    }


                    if (m_result.Properties["msexchhomeservername"].Value != null)
                    {
                        strExchHomeServerName = m_result.Properties["msexchhomeservername"].Value.ToString();
                    }

                    // Both sides are upper-cased, so typing "Sales" matches the account "sales". A
                    // found account without msexchhomeservername gets an alert and is then struck
                    // out.
                    if (string.IsNullOrEmpty(strAccountName) == false && entryValue.ToUpper() == strAccountName.ToUpper())
                    {
                        if (string.IsNullOrEmpty(strExchHomeServerName) == false)
                        {
                            isFoundInAD = true;
                        }
                        else
                        {
                            PrinoVexUIGadget.Util.ShowAlert(MessageClass.strCompanyName, MessageClass.strAppTitle, "User " + strAccountName + " does not have mailbox.", PrinoVexUIGadget.Choice.OK, PrinoVexUIGadget.IconType.Stop);
                        }

                    }

                }
                if (isFoundInAD)
                {
                    DataGridViewCellStyle cellview = new DataGridViewCellStyle();
                    cellview.Font = new Font(dgViewForPSTColl.Font, FontStyle.Underline);
                    // This replaces the whole row's default style. convertDataGridToDataTable
                    // later checks exactly this font style to decide whether the row is imported.
                    dgViewForPSTColl.Rows[dgViewForPSTColl.CurrentCell.RowIndex].DefaultCellStyle = cellview;
                }
                else
                {
                    DataGridViewCellStyle cellview = new DataGridViewCellStyle();
                    cellview.Font = new Font(dgViewForPSTColl.Font, FontStyle.Strikeout);
                    dgViewForPSTColl.Rows[dgViewForPSTColl.CurrentCell.RowIndex].DefaultCellStyle = cellview;

                }
                #endregion

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class dgViewForPSTColl_CellEndEdit() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Runs on the thread started by CellEndEdit. It binds to rootDSE, uses
        /// defaultNamingContext as the search root, and searches for a user whose sAMAccountName
        /// equals the escaped name. FindOne is called twice, so the query runs twice when a match
        /// exists, and the second result is the one kept.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void getUserEntry(object uName)
        {
            try
            {
                string strUName = (string)uName;
                m_isUserDirectoryEntryNotFound = false;
                DirectoryEntry myEntryPath = null;
                //searching for user
                DirectoryEntry rootDSE = new DirectoryEntry("LDAP://rootDSE");
                if (rootDSE.Properties["defaultNamingContext"].Value != null)
                {
                    myEntryPath = new DirectoryEntry("LDAP://" + (string)rootDSE.Properties["defaultNamingContext"].Value);
                }
                DirectorySearcher objSearcher = new DirectorySearcher(myEntryPath);
                objSearcher.Filter = ("(&(objectClass=USER)(sAMAccountName=" + escapeLdapFilterValue(strUName) + "))");
                if (objSearcher != null)
                {
                    if (objSearcher.FindOne() != null)
                    {
                        m_result = objSearcher.FindOne().GetDirectoryEntry();
                    }
                }

            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class getUserEntry() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                // A COMException here typically means the domain could not be reached. Every
                // exception sets the flag, so CellEndEdit shows the connection alert instead of
                // striking out the row.
                m_isUserDirectoryEntryNotFound = true;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class getUserEntry() :Search AD if user exist" + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                m_isUserDirectoryEntryNotFound = true;
            }
        }

        /// <summary>
        /// Escapes LDAP filter metacharacters per RFC 4515. Backslash is replaced first so that the
        /// backslashes added by later replacements are not escaped again. Example: "a*(b)" becomes
        /// "a\2a\28b\29". If backslash came last, "\2a" would turn into "\5c2a".
        /// </summary>
        private static string escapeLdapFilterValue(string value)
        {
            if (value == null)
            {
                return value;
            }
            return value.Replace("\\", "\\5c").Replace("*", "\\2a").Replace("(", "\\28").Replace(")", "\\29").Replace("\0", "\\00");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btn_Previous_Click(object sender, EventArgs e)
        {
            try
            {
                // Performs the same panel swap as lnklblBack_Click, leaving an options control
                // docked in the main panel.
                m_objMainForm.mainPanel.Controls.Clear();
                MigrationOptionUsrControl migrationOptUsrCtrl = new MigrationOptionUsrControl(m_objMainForm, m_bIsDemoVersion);
                Application.DoEvents();
                migrationOptUsrCtrl.Dock = DockStyle.Fill;
                m_objMainForm.mainPanel.Controls.Add(migrationOptUsrCtrl);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class btn_Previous_Click() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        /// <summary>
        /// The report file is opened before validation. Each validation failure then returns
        /// through finally, which closes it. Those returns skip shutdownProg and leave the form
        /// open. Only a passing run, or an exception, reaches shutdownProg, which closes the main
        /// form after the status dialog returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btn_Import_Click(object sender, EventArgs e)
        {
            bool isDefaultFound = false;
            int flag = 0;
            try
            {
                btn_prev.Enabled = false;
                m_objMainForm.homeToolStripButton.Enabled = false;
                m_objMainForm.toolStrpMigrationBtn.Enabled = false;
                if (chk_RmvDuplicate.Checked == true)
                {
                    string strReportName = "\\Duplicate Report";
                    string strReportPath = Application.StartupPath + strReportName + ".csv";
                    // Append mode keeps earlier reports, so each checked run adds another header
                    // line to the same file.
                    strmWr = new StreamWriter(strReportPath, true);
                    strmWr.WriteLine("FolderPath,Subject,SenderEmailAddress");
                    flag = 1;
                }
                Application.DoEvents();
                if (dgViewForPSTColl.Rows.Count == 0)
                {
                    PrinoVexUIGadget.Util.ShowAlert(MessageClass.strCompanyName, MessageClass.strAppTitle, "Please select one or more MS Outlook PST file(s) to import.", PrinoVexUIGadget.Choice.OK, PrinoVexUIGadget.IconType.Warning);
                    return;
                }

                isDefaultFound = checkMailBoxNames();
                if (isDefaultFound)
                {
                    PrinoVexUIGadget.Util.ShowAlert(MessageClass.strCompanyName, MessageClass.strAppTitle, "Please enter the mailbox names in the table corresponding to each PST name.", PrinoVexUIGadget.Choice.OK, PrinoVexUIGadget.IconType.Stop);
                    return;
                }
                if (m_bIsDuplicate)
                {
                    PrinoVexUIGadget.Util.ShowAlert(MessageClass.strCompanyName, MessageClass.strAppTitle, "Please enter unique mailbox names to proceed further.", PrinoVexUIGadget.Choice.OK, PrinoVexUIGadget.IconType.Stop);
                    return;
                }

                Application.DoEvents();
                // The table holds only underlined rows. A grid whose rows are all struck out or
                // never validated yields zero rows and gets the "select file(s)" alert.
                objSourceDataTable = convertDataGridToDataTable();
                if (objSourceDataTable.Rows != null && objSourceDataTable.Rows.Count == 0)
                {
                    PrinoVexUIGadget.Util.ShowAlert(MessageClass.strCompanyName, MessageClass.strAppTitle, "Please select one or more MS Outlook PST file(s) to import.", PrinoVexUIGadget.Choice.OK, PrinoVexUIGadget.IconType.Warning);
                    return;
                }

                // Counts mailboxes rather than files, so in demo mode several rows that share one
                // mailbox name would pass this check.
                if (m_bIsDemoVersion && objSourceDataTable.Rows.Count > 1)
                {
                    PrinoVexUIGadget.Util.ShowAlert(MessageClass.strCompanyName, MessageClass.strAppTitle, "Demo Version allow only one PST file to import at a time.", PrinoVexUIGadget.Choice.OK, PrinoVexUIGadget.IconType.Stop);
                    return;
                }
                Application.DoEvents();
                // The status dialog is created before the background thread starts, because the
                // workers and parentThread Invoke onto it.
                m_objStatusReport = new StatusReport((int)enumStatus.importPst);

                //code for disabling the mainForm - To prevent adding any other folder or PST
                this.Enabled = false;

                if (m_bIsDemoVersion)
                {
                    PrinoVexUIGadget.Util.ShowAlert(MessageClass.strCompanyName, MessageClass.strAppTitle, "Demo version will import only 15 items per folder.", PrinoVexUIGadget.Choice.OK, PrinoVexUIGadget.IconType.Stop);
                }
                Thread childThread = new Thread(new ThreadStart(parentThread));
                childThread.Start();
                // Modal: the UI thread stays in this call while parentThread and the workers run,
                // and it continues to the finally block and shutdownProg only once the user closes
                // the dialog.
                m_objStatusReport.ShowDialog();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class btn_Import_Click() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
            finally
            {
                // The writer is closed after the status dialog returns, which is after the import
                // threads have had the chance to write duplicate entries to it, and on the
                // validation returns above.
                if (flag == 1)
                {
                    try
                    {
                        strmWr.Close();
                    }
                    catch
                    {
                    }
                }
            }
            shutdownProg();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnImport_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Deletes every share recorded in m_hsShareDel while impersonating the account stored in
        /// m_objExchInfo, which must already be set. Example: server "srv1" with path "D:\pst\" has
        /// its trailing backslash trimmed, giving the share name "D:\pst$" on "srv1".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShareDeletion()
        {
            try
            {
                if (m_hsShareDel.Count != 0)
                {
                    NetApi32 objNetApi32 = new NetApi32();

                    ICollection key = m_hsShareDel.Keys;


                    //Removing all shares made during searches - using Impersonation!!
                    Impersonator objImpersonator = new Impersonator(m_objExchInfo.m_strUserName, m_objExchInfo.m_strDomainName, m_objExchInfo.m_strPassword);

                    foreach (object item in key)
                    {
                        string strServer = item.ToString();
                        string strPath = m_hsShareDel[item].ToString();
                        strPath = strPath.TrimEnd('\\') + "$";
                        objNetApi32.DeleteShare(strServer, strPath);
                    }
                    objImpersonator.UndoImpersonation();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class ShareDeletion() : " + ex.Message);
            }
        }

        /// <summary>
        /// Copies the server and directory settings from the details form into a
        /// SerializationImport object and writes it with BinaryFormatter to the file named by
        /// strSrzFilename in the startup folder. The objExchdtlsFrm field must be set beforehand,
        /// or the first property read throws and the catch logs it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ImportSerialization()
        {
            try
            {
                Application.DoEvents();
                obj_wrtSrzStore = new SerializationImport();
                obj_wrtSrzStore.StrSrzServerName = objExchdtlsFrm.m_strServerName;
                obj_wrtSrzStore.StrSrzUserName = objExchdtlsFrm.m_strUserName;
                obj_wrtSrzStore.StrSrzDomainName = objExchdtlsFrm.m_strDomainName;
                obj_wrtSrzStore.StrSrzMailStorename = objExchdtlsFrm.m_strMailStoreName;
                obj_wrtSrzStore.StrSrzSystmMailbxFldrPath = objExchdtlsFrm.m_strSysMailboxPath;
                obj_wrtSrzStore.StrSrzUserOUPath = objExchdtlsFrm.m_strOUPath;
                obj_wrtSrzStore.StrSrzExchServerName = objExchdtlsFrm.m_strExchServerName;

                string strFilepath = Application.StartupPath + @"\" + strSrzFilename;
                FileStream fs = new FileStream(strFilepath, FileMode.OpenOrCreate, FileAccess.Write);
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(fs, obj_wrtSrzStore);
                fs.Close();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class ImportSerialization() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ImportToMailBoxUsrCntrl_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    string[] pstFilenames = (string[])e.Data.GetData(DataFormats.FileDrop);
                    // Only the first dropped path is considered. Files dropped together with it
                    // are ignored, even when they are PSTs.
                    if (pstFilenames[0].Contains(".pst") == true)
                    {
                        addPstFileInDataGridView(pstFilenames[0]);
                    }//end of if checking for pst extension.
                    else
                    {
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class ImportToMailBoxUsrCntrl_DragDrop() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ImportToMailBoxUsrCntrl_DragEnter(object sender, DragEventArgs e)
        {
            // Accepts any file drop here; whether the drop is a PST is decided later in the
            // DragDrop handler.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.All;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Adds one dropped path unless it is already in column 0. An alert is shown for each row
        /// that matches, though with unique paths there is at most one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void addPstFileInDataGridView(string p_strPstName)
        {
            try
            {
                if (dgViewForPSTColl.Rows.Count == 0)
                {
                    dgViewForPSTColl.Rows.Add(new object[] { p_strPstName, "<Enter Mailbox Name>" });
                }
                else
                {
                    //check for duplicate. 
                    bool isDuplicate = false;
                    foreach (DataGridViewRow dgvwRow in dgViewForPSTColl.Rows)
                    {
                        if (dgvwRow.Cells[0].Value.ToString() == p_strPstName)
                        {
                            PrinoVexUIGadget.Util.ShowAlert(MessageClass.strCompanyName, MessageClass.strAppTitle, "PST file named \"" + p_strPstName + "\" is already present in the list.", PrinoVexUIGadget.Choice.OK, PrinoVexUIGadget.IconType.Stop);
                            isDuplicate = true;
                        }
                    }
                    if (!isDuplicate)
                    {
                        dgViewForPSTColl.Rows.Add(new object[] { p_strPstName, "<Enter Mailbox Name>" });
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ImportToMailBoxUsrCntrl class addPstFileInDataGridView() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void dgViewForPSTColl_DragEnter(object sender, DragEventArgs e)
        {
            // The grid forwards its drag events to the control's handlers, so a drop over the grid
            // behaves the same as a drop on the control.
            ImportToMailBoxUsrCntrl_DragEnter(sender, e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void dgViewForPSTColl_DragDrop(object sender, DragEventArgs e)
        {
            ImportToMailBoxUsrCntrl_DragDrop(sender, e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void dgViewForPSTColl_MouseMove(object sender, MouseEventArgs e)
        {
        }
        #endregion

        #region Delegates

        /// <summary>
        /// These signatures are passed to Control.Invoke so that code on worker threads runs on the
        /// thread that owns the target controls. Invoke returns CheckDataGridStatus's int as an
        /// object, which is why parentThread casts it.
        /// </summary>
        public delegate void AddInitialRowDelegate(string AddInitialRow);
        public delegate void EnableForm();
        public delegate void AddPendingRowsToFinalReport();
        public delegate int CheckDataGridStatus();
        public delegate void EnableOkBtn();
        #endregion
    }
}
