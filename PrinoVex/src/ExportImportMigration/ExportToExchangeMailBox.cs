/*
 * Copies the folders and items of PST files into an Exchange mailbox through the Redemption
 * library, and uses Active Directory to find or create the mailbox user and to look up the
 * addresses needed to log on. A caller logs on the profile session with logOnSession, logs on to
 * the target with logOnToExchMailBox, calls importPstFile for each PST, and finally calls
 * releaseResources, which logs both sessions off and detaches the PST. importPstFile does one of
 * two things: it copies each folder tree as it stands (openPstFile and exportItems), or, when
 * BlRemvDuplicate is set, it makes one pass per item type that builds a text key for every item
 * and copies only items whose key is not yet in m_DupItemsDataTable. The folder-resolution methods
 * return their result through the shared fields m_objDestExchFolder and m_objCurrFolder, and the
 * copy loops then read those fields. Per-type counters grow as items are copied and are pushed to
 * the StatusReport form through delegates run with Invoke.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.DirectoryServices;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using log4net;
using System.Configuration;
using PrinoVex.ImportMigration.Properties;
using System.Data;
using System.Runtime.InteropServices;
using PrinoVex.ExportImportMigration;
using Redemption;

namespace PrinoVex.ExportImportMigration
{
    /// <summary>
    /// All working state lives in instance fields that the copy methods change without locking, so
    /// calls on one instance must run one after another. Only the duplicate-report write takes
    /// lockObject, and because that object is static, every instance shares it.
    /// </summary>
    class ExportToExchangeMailBox
    {
        #region "Variable Declaration"
        //Redemption
        Redemption.RDOSession m_objDupRDOSession;
        /// <summary>
        /// The session logged on to the target mailbox by logOnToExchMailBox or
        /// useSharedMailboxMethod; createFolders resolves destination paths against it with
        /// GetFolderFromPath.
        /// </summary>
        Redemption.RDOSession m_objExchSession;
        /// <summary>
        /// The profile session opened by logOnSession. The PST being imported is attached to its
        /// Stores collection, so logOnSession must run before importPstFile.
        /// </summary>
        Redemption.RDOSession m_objRdoSession;
        /// <summary>
        /// The PST store currently being imported. importPstFile replaces it on every call,
        /// AddPSTStoreToOutlookTasks detaches it and attaches it again, and releaseResources
        /// removes it from the profile and releases it.
        /// </summary>
        Redemption.RDOPstStore m_objSourceStore;
        /// <summary>
        /// The destination mailbox store; its IPMRootFolder is the root under which every
        /// destination folder is looked up or created.
        /// </summary>
        Redemption.RDOStore m_objExchMailBox;
        /// <summary>
        /// The destination folder for the source folder now being processed. Callers set it to
        /// null, then calculateParentIDofFolder assigns it through createMailTypeFolders; if it is
        /// still null afterwards, no destination could be resolved.
        /// </summary>
        Redemption.RDOFolder m_objDestExchFolder;
        /// <summary>
        /// The last source item read by the duplicate-removal loops; because it is a field, it
        /// keeps a reference to that item after the loop ends.
        /// </summary>
        Redemption.RDOMail objPSTMail;
        /// <summary>
        /// The Duplicates PST opened by CreateNewDuplicatePst and released by DuplicateLogOff.
        /// </summary>
        Redemption.RDOPstStore m_objDuplicateStore;
        // PST Objects

        Redemption.RDOFolder m_objCurrFolder;

        int m_iflgRmvDuplicate;
        /// <summary>
        /// The running totals of copied items per type. They keep growing across importPstFile
        /// calls until resetCount zeroes them, and removeRowStatus writes them into the completed
        /// grid.
        /// </summary>
        int m_iMailCnt = 0;
        int m_iCalenderCnt = 0;
        int m_iContactCnt = 0;
        int m_iJournalCnt = 0;
        int m_iTasksCnt = 0;
        int m_iNotesCnt = 0;

        /**************************************************************
          * Purpose : 
          * 1)Using this object we can lock a code block.
          * 2)This object is use in writting Row data to CSV file in Thread.
          * 
          **************************************************************/
        internal static object lockObject = new object();

        /// <summary>
        /// Holds one key string per item already seen or copied, in a single "DuplicateStr" column
        /// that AddPSTStoreToOutlookMails adds. Nothing in this class clears it, so keys from an
        /// earlier PST still match items of a later PST handled by the same instance.
        /// </summary>
        DataTable m_DupItemsDataTable = null;
        #region "Global Variable"
        /// <summary>
        /// Becomes true once a mailbox store has been picked; importPstFile does nothing while it
        /// is false.
        /// </summary>
        bool m_bExchLogon;
        /// <summary>
        /// Set from searchUser in createActiveDirUser, and also set to true by
        /// getSystemMailBoxProperties when a nickname equals m_strNsfName.
        /// </summary>
        bool m_bUserExist;
        /// <summary>
        /// Copied from the importPstFile argument in openPstFile. When it is true, each per-item
        /// loop in exportItems stops after the item at index 15.
        /// </summary>
        bool m_bisDemoVersion;
        #endregion
        #region "Variable"
        /// <summary>
        /// These connection settings are copied from ExchangeInfoClass in createActiveDirUser; the
        /// directory methods read them from here rather than taking them as arguments.
        /// </summary>
        String m_strServerName;
        String m_strDomainName;
        String m_strMailStoreName;
        /// <summary>
        /// Compared only against mailNickname values in getSystemMailBoxProperties.
        /// </summary>
        String m_strNsfName;
        String m_strHomeMDBPath;
        String m_strHomeMTAPath;
        String m_strExchHomeServerName;
        /// <summary>
        /// Used as bind credentials for DirectoryEntry in searchUser and searchUserDomainQuery; the
        /// other directory calls bind with the credentials of the running process.
        /// </summary>
        String m_strExchUserName;
        String m_strExchPassword;
        #endregion
        #region "Object Declaration"
        /// <summary>
        /// The status form. Every grid or label change goes through its Invoke, which runs the
        /// delegate on the form's thread and waits for it to finish before the copy loop continues.
        /// </summary>
        StatusReport m_objStatusReport;
        /// <summary>
        /// Filled by searchCurrUser with the names returned by GetDomainList.
        /// </summary>
        ArrayList arrDomainLst;
        ArrayList m_objFolderList;
        #endregion
        /// <summary>
        /// Paths whose AddPSTStore call failed with a MAPI_E_FAILONEPROVIDER message; importPstFile
        /// adds each path at most once.
        /// </summary>
        internal ArrayList m_listPasswordProtectedPST;
        /// <summary>
        /// Paths whose AddPSTStore call failed with any other COM error; importPstFile adds each
        /// path at most once.
        /// </summary>
        internal ArrayList m_listCorruptedPST;

        private bool m_blRemvDuplicate;
        /// <summary>
        /// Chooses the path importPstFile takes: true runs the per-type duplicate-removal passes,
        /// false runs the plain folder copy. Set it before calling importPstFile.
        /// </summary>
        public bool BlRemvDuplicate
        {
            get { return m_blRemvDuplicate; }
            set { m_blRemvDuplicate = value; }
        }
        #endregion

        #region Logger Object
        /// <summary>
        /// A static logger shared by every instance; all methods write their caught exceptions here
        /// instead of rethrowing them.
        /// </summary>
        public static ILog m_objLogFile = LogManager.GetLogger("ExportToExchangeMailBox class");
        #endregion

        #region Delegates
        /// <summary>
        /// The delegates below match the status methods that Invoke runs on the form's thread. Each
        /// Update delegate takes the new count as a string and the grid row name to update.
        /// </summary>
        public delegate void RemoveRowDelegate(string strMailboxName);
        public delegate void UpdateCalenderDelegate(string strStatus, string strMailboxName);
        public delegate void UpdateContactDelegate(string strStatus, string strMailboxName);
        public delegate void UpdateJournalDelegate(string strStatus, string strMailboxName);
        public delegate void UpdateMailDelegate(string strStatus, string strMailboxName);
        public delegate void UpdateNotesDelegate(string strStatus, string strMailboxName);
        public delegate void UpdateStatusBar(string strStatus);
        public delegate void UpdateTasksDelegate(string strStatus, string strMailboxName);
        #endregion

        //Constructor
        public ExportToExchangeMailBox(StatusReport p_objStatusReport)
        {
            // The table starts with no columns; the DuplicateStr column is added on the first
            // duplicate-removal pass, before any key row is created.
            m_DupItemsDataTable = new DataTable();
            m_objFolderList = new ArrayList();
            m_listPasswordProtectedPST = new ArrayList();
            m_listCorruptedPST = new ArrayList();
            m_objStatusReport = p_objStatusReport;
            // Reads the log4net settings from the application configuration each time an instance
            // is created.
            log4net.Config.XmlConfigurator.Configure();
            m_objLogFile.Debug("--------------------------- ExportToExchangeMailBox Class -----------------------------");
        }
        /****************************************************************
        * Function Name	  :	createActiveDirUser
        * Description     : Method to create User in Active Directory
        * Arguments       : ExchangeInfoClass p_objExchInfo,string p_strPstPath, string p_strMailboxName
        * Date            :	31-May-2011
        ******************************************************************/
        public void createActiveDirUser(ExchangeInfoClass p_objExchInfo, string p_strPstPath, string p_strMailboxName)
        {
            // The settings are stored in fields first because searchUser and createMailBoxUser
            // read them from there. Any exception is only logged, so the caller cannot tell
            // whether the user now exists.
            try
            {
                // Marks the status form as being in the user-creation stage.
                m_objStatusReport.flag_StatusReport = (int)enumStatus.createUser;
                m_strDomainName = p_objExchInfo.m_strDomainName;
                m_strServerName = p_objExchInfo.m_strServerName;
                m_strMailStoreName = p_objExchInfo.m_strMailStoreName;
                m_strHomeMDBPath = p_objExchInfo.m_strHomeMDBPath;
                m_strHomeMTAPath = p_objExchInfo.m_strHomeMTAPath;
                m_strExchHomeServerName = p_objExchInfo.m_strExchHomeServerName;

                #region "search domain for user"

                // A user counts as existing only when a mail-enabled person's mailNickname equals
                // the name exactly, including case.
                m_bUserExist = searchUser(p_strMailboxName);
                if (!m_bUserExist)
                {
                    // Runs only when no match was found, so an account whose nickname differs only
                    // in case leads to a creation attempt.
                    createMailBoxUser(p_strMailboxName);
                }
                #endregion

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class createActiveDirUser() : " + ex.Message);
                m_objLogFile.Error("Stack Trace ::" + ex.StackTrace);
            }
        }

        /****************************************************************
        * Function Name	  :	resetCount
        * Description     : To reset count to compare with value in dll 
        * Date            :	24-Jul-2013
        ******************************************************************/
        internal void resetCount()
        {
            // The counters are never reset by importPstFile itself, so the caller must call this
            // between mailboxes to get per-mailbox totals in removeRowStatus.
            m_iMailCnt = 0;
            m_iCalenderCnt = 0;
            m_iContactCnt = 0;
            m_iJournalCnt = 0;
            m_iTasksCnt = 0;
            m_iNotesCnt = 0;
        }

        /****************************************************************
         * Function Name	  :	importPstFile
         * Description     : 
         * Arguments       : p_strPstPath
         * Date            :	31-May-2011
         ******************************************************************/
        public void importPstFile(string p_strPstPath, string p_strMailboxName, bool p_bIsDemoVersion)
        {
            // Attaches the PST to the profile session, copies its contents by one of two paths,
            // and then moves the status row to the completed grid. It returns early, leaving the
            // row in the current grid, when the PST cannot be opened.
            try
            {
                // Builds the status row name from the file name without its last extension:
                // "archive.2012.pst" and "Alice" give "archive.2012" and then
                // "archive.2012_Alice". For ".pst" the dot is at index 0, so nothing is removed
                // and the result is ".pst_Alice".
                string strFile = Path.GetFileName(p_strPstPath);
                if (strFile.LastIndexOf('.') > 0)
                {
                    strFile = strFile.Substring(0, strFile.LastIndexOf('.'));
                }
                // The prefixed name is used only as the key for status grid rows, so it must match
                // the name the caller used when it added the row for this PST.
                p_strMailboxName = strFile + "_" + p_strMailboxName;
                // Without a successful mailbox logon the whole import is skipped and nothing is
                // logged.
                if (m_bExchLogon)
                {

                    #region "Open PST file"
                    try
                    {
                        // The attached store stays in the profile until releaseResources or
                        // AddPSTStoreToOutlookTasks removes it.
                        m_objSourceStore = m_objRdoSession.Stores.AddPSTStore(p_strPstPath, (int)rdoStoreType.olStoreDefault, "");
                    }
                    catch (System.Runtime.InteropServices.COMException ex)
                    {
                        // A COM error whose message contains MAPI_E_FAILONEPROVIDER puts the path
                        // in the password-protected list; every other COM error goes to the
                        // corrupted list. Exceptions that are not COM errors reach the outer catch
                        // instead.
                        if (ex.Message.ToUpper().Contains("MAPI_E_FAILONEPROVIDER"))
                        {
                            try
                            {
                                if (!m_listPasswordProtectedPST.Contains(p_strPstPath))
                                {
                                    m_listPasswordProtectedPST.Add(p_strPstPath);
                                }
                            }
                            catch
                            { }
                        }
                        else
                        {
                            try
                            {
                                if (!m_listCorruptedPST.Contains(p_strPstPath))
                                {
                                    m_listCorruptedPST.Add(p_strPstPath);
                                }
                            }
                            catch
                            { }
                        }

                        m_objLogFile.Error("ExportToExchangeMailBox class importPstFile() : " + ex.Message);
                        m_objLogFile.Error("Stack Trace ::" + ex.StackTrace);
                        // Returning here skips removeRowStatus, so the row for this PST stays in
                        // the current grid.
                        return;
                    }

                    #endregion
                    #region "Export items to ExchMailBox"
                    // The two paths differ in granularity: the duplicate-removal passes copy item
                    // by item after a key check, while openPstFile copies whole folders or items
                    // with no check.
                    if (m_blRemvDuplicate)
                    {

                        // The order matters. The mail pass adds the DuplicateStr column that the
                        // contact, calendar, journal and task passes write into, and each pass
                        // walks the whole PST tree but copies only its own item types; the mail
                        // pass also handles note folders.
                        AddPSTStoreToOutlookMails(p_strMailboxName);
                        AddPSTStoreToOutlookContact(p_strMailboxName);
                        AddPSTStoreToOutlookCalender(p_strMailboxName);
                        AddPSTStoreToOutlookJournal(p_strMailboxName);
                        // Runs last because it detaches and re-attaches the PST, which replaces
                        // m_objSourceStore.
                        AddPSTStoreToOutlookTasks(p_strPstPath, p_strMailboxName);


                    }
                    else
                    {

                        // Copies without duplicate checks; the demo flag limits how many items
                        // each folder gives.
                        openPstFile(p_strPstPath, p_strMailboxName, p_bIsDemoVersion);
                    }
                    #endregion

                    // Runs on the form's thread and records the counter values as they stand after
                    // this PST.
                    m_objStatusReport.Invoke(new RemoveRowDelegate(removeRowStatus), new object[] { p_strMailboxName });
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class importPstFile() : " + ex.Message);
                m_objLogFile.Error("Stack Trace ::" + ex.StackTrace);
            }
        }

        /*-------------------------------------------------------------------------------------
         * Function Name    :CreateNewDuplicatePst 
         * Global Variables :m_objDupRDOSession,m_objDuplicateStore
         * Arguments        :p_strDestPstPath
         * Description      :1)Here we create a new PST. This PST is used to store Duplicates.
         * Date:            :22-06-2012
         -------------------------------------------------------------------------------------*/
        internal void CreateNewDuplicatePst(string p_strDestPstPath)
        {
            // Opens or creates the Duplicates PST in a session of its own. Unicode format is tried
            // first and ANSI only if that throws; if both fail, the error is logged and
            // m_objDuplicateStore keeps its earlier value.
            try
            {
                m_objDupRDOSession = new Redemption.RDOSessionClass();
                try
                {
                    m_objDuplicateStore = m_objDupRDOSession.LogonPstStore(p_strDestPstPath, (int)rdoStoreType.olStoreUnicode, "Duplicates");
                }
                catch
                {
                    m_objDuplicateStore = m_objDupRDOSession.LogonPstStore(p_strDestPstPath, (int)rdoStoreType.olStoreANSI, "Duplicates");
                }
            }
            catch (Exception Exc)
            {
                m_objLogFile.Error(DateTime.Now.ToString() + @"ExportToExchangeMailBox    ->  CreateNewDuplicatePst    ->  " + Exc.StackTrace + System.Environment.NewLine + Exc.Message);
            }
        }

        /// <summary>
        /// Logs off the Duplicates session and then releases the store and the session. If Logoff
        /// throws, for example when CreateNewDuplicatePst was never called, the empty catch skips
        /// both releases. The fields are not set to null afterwards.
        /// </summary>
        internal void DuplicateLogOff()
        {
            try
            {
                m_objDupRDOSession.Logoff();

                if (m_objDuplicateStore != null)
                    Marshal.ReleaseComObject(m_objDuplicateStore);
                if (m_objDupRDOSession != null)
                {
                    Marshal.ReleaseComObject(m_objDupRDOSession);
                }


            }
            catch
            {
            }
        }

        /// <summary>
        /// The teardown order is: log off the Exchange session with errors ignored, detach the PST
        /// from the profile, log off the profile session, then release the remaining COM
        /// references. An exception at any step after the first stops the steps that follow it.
        /// </summary>
        internal void releaseResources()
        {
            try
            {
                // Kept in a try of its own so that a missing or already closed Exchange session
                // does not stop the PST from being detached.
                try
                {
                    if (m_objExchSession.LoggedOn)
                        m_objExchSession.Logoff();
                }
                catch
                {
                }

                try
                {
                    // Detaching runs before the profile session logs off, because the store
                    // belongs to that session.
                    if (m_objSourceStore != null)
                        m_objSourceStore.Remove();
                }
                catch (Exception e)
                {
                    m_objLogFile.Error("ExportToExchangeMailBox Class releaseResources()[RemovePstFromOutlook] : " + e.Message);
                }
                if (m_objRdoSession.LoggedOn)
                    m_objRdoSession.Logoff();

                // The releases run in reverse order of use: the destination folder first, then the
                // mailbox store, then the PST store.
                if (m_objDestExchFolder != null)
                    Marshal.ReleaseComObject(m_objDestExchFolder);
                if (m_objExchMailBox != null)
                    Marshal.ReleaseComObject(m_objExchMailBox);
                if (m_objSourceStore != null)
                    Marshal.ReleaseComObject(m_objSourceStore);

                // Setting the fields to null lets the next import start from null checks instead
                // of using released wrappers.
                m_objDestExchFolder = null;
                m_objExchMailBox = null;
                m_objSourceStore = null;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox Class releaseResources() : " + ex.Message);
                m_objLogFile.Error("Stack Trace ::" + ex.StackTrace);
            }
        }


        #region "createActiveDirUser Methods"
        /****************************************************************
        * Function Name	  :	searchUser
        * Description     : To search for any user in Active Directory
        *                    Method to create User
        * Arguments       : string p_strMailboxName
        * Date            :	20-May-2011
        ******************************************************************/
        private bool searchUser(string p_strMailboxName)
        {
            // Binds to the configured server with the stored credentials and Secure
            // authentication, fetches every user object of category person, and returns true when
            // any mail-enabled entry has a mailNickname equal to the name. It keeps scanning after
            // a match. An error ends the scan and returns what was found so far.
            bool bUserExist = false;
            try
            {
                //Using new Domain Objects
                Application.DoEvents();
                Application.DoEvents();
                DirectoryEntry objUsers = new DirectoryEntry("LDAP://" + m_strServerName, m_strExchUserName, m_strExchPassword, AuthenticationTypes.Secure);

                DirectorySearcher objSearchEntry = new DirectorySearcher(objUsers);
                // Selects user accounts that are people; computer accounts also have objectClass
                // user, and the objectcategory term leaves them out.
                objSearchEntry.Filter = ("(&(objectClass=user)(objectcategory=person))");
                SearchResultCollection objCollColl = objSearchEntry.FindAll();
                DirectoryEntry objDirEntry;
                foreach (SearchResult objResult in objCollColl)
                {
                    Application.DoEvents();
                    objDirEntry = objResult.GetDirectoryEntry();
                    // Entries without a mail attribute are skipped. An entry that has mail but no
                    // mailNickname throws here and ends the whole search through the outer catch.
                    if (objDirEntry.Properties["mail"].Value != null)
                    {
                        // This is an ordinal, case-sensitive comparison.
                        if (objDirEntry.Properties["mailNickname"].Value.ToString() == p_strMailboxName)
                            bUserExist = true;
                    }
                    Application.DoEvents();
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class searchUser() : " + ex.Message);
                m_objLogFile.Error("Stack Trace ::" + ex.StackTrace);
            }
            // Returns false when the bind or search fails, so a failure looks the same as a
            // missing user.
            return bUserExist;
        }
        /****************************************************************
        * Function Name	  :	searchCurrUser
        * Description     : method to search for user in Domain
        * Arguments       : string p_strMailboxName
        * Date            :	20-May-2011
        ******************************************************************/
        private bool searchCurrUser(string p_strMailboxName)
        {
            // Searches only the direct children of CN=Users in the domain whose name matches the
            // configured domain without ".com", and compares mailnickname case-sensitively.
            bool bUserExist = false;
            // Removes every ".com": "corp.com" becomes "corp", and "sub.corp.com" becomes
            // "sub.corp", which is then used both as a domain name and as a single DC value.
            string strDomain = m_strDomainName.Replace(".com", "");
            try
            {
                // The list is kept in arrDomainLst; a domain counts only when a returned name
                // equals strDomain exactly.
                arrDomainLst = GetDomainList(m_strServerName);
                foreach (string Domain in arrDomainLst)
                {
                    if (Domain == strDomain)
                    {
                        DirectoryEntry objAD = new DirectoryEntry("LDAP://" + Domain + "/CN=Users,DC=" + strDomain + ",DC=com");
                        foreach (DirectoryEntry dChild in objAD.Children)
                        {
                            Application.DoEvents();
                            if (dChild.Properties["mail"].Value != null)
                            {
                                // An entry with mail but no mailnickname throws here, which ends
                                // the search through the outer catch.
                                if (dChild.Properties["mailnickname"].Value.ToString() == p_strMailboxName)
                                {
                                    bUserExist = true;
                                }
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class searchCurrUser() : " + ex.Message);
                m_objLogFile.Error("Stack Trace ::" + ex.StackTrace);
            }
            return bUserExist;
        }
        /****************************************************************
        * Function Name	  :	GetDomainList
        * Description     : method to do Search in Active Directory
        * Arguments       : string p_strServerName
        * Date            :	20-May-2011
        ******************************************************************/
        private ArrayList GetDomainList(string p_strServerName)
        {
            // Returns the name values of every object of category Domain under the given server.
            // On any error the list holds whatever was added before the failure.
            ArrayList arrDomains = new ArrayList();
            try
            {
                DirectoryEntry rootDSE = new DirectoryEntry("LDAP://" + p_strServerName);
                DirectorySearcher dirSearch = new DirectorySearcher(rootDSE);
                // Matches domain objects anywhere below the bind point, because DirectorySearcher
                // searches the subtree by default.
                dirSearch.Filter = "objectCategory=Domain";

                SearchResultCollection searchResult = dirSearch.FindAll();
                foreach (SearchResult results in searchResult)
                {
                    ResultPropertyCollection resultPropColl = results.Properties;
                    // name can hold several values; each one is added as its own entry.
                    foreach (Object domainName in resultPropColl["name"])
                    {
                        arrDomains.Add(domainName.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class GetDomainList() : " + ex.Message);
                m_objLogFile.Error("Stack Trace ::" + ex.StackTrace);
            }
            return arrDomains;
        }

        /****************************************************************
        * Function Name	  :	createMailBoxUser
        * Description     : method to create new user in Active Directory with Mailbox
        * Arguments       : string p_strMailBoxName
        * Date            :	20-May-2011
        * Modified on     : 09-Sept-2011
        ******************************************************************/
        private string createMailBoxUser(string p_strMailBoxName)
        {
            string strMailBoxName = null;
            string strMailBoxCN = null;
            try
            {
                strMailBoxName = p_strMailBoxName;
                strMailBoxCN = p_strMailBoxName;
                string strDCString = null;
                string strDomainDN = null;
                // Only the DC string is used here; the DN output is discarded.
                createDCString(m_strDomainName, out strDCString, out strDomainDN);

                DirectoryEntry objUsersEntry = new DirectoryEntry("LDAP://" + m_strDomainName + "/CN=Users," + strDCString);

                // Children.Add only builds the entry in memory; nothing reaches the directory
                // until the first CommitChanges.
                DirectoryEntry MailBoxUser = objUsersEntry.Children.Add("cn=" + strMailBoxCN, "user");
                MailBoxUser.Properties["sAMAccountName"].Add(strMailBoxName);
                // The mailbox attributes come straight from ExchangeInfoClass values set in
                // createActiveDirUser, so those must be filled before the call.
                MailBoxUser.Properties["homeMTA"].Value = m_strHomeMTAPath;
                MailBoxUser.Properties["homeMDB"].Value = m_strHomeMDBPath;
                MailBoxUser.Properties["mailNickname"].Value = strMailBoxName;
                // The principal name uses the full domain name as its suffix.
                MailBoxUser.Properties["userPrincipalName"].Value = strMailBoxName + "@" + m_strDomainName;



                MailBoxUser.Properties["msExchHomeServerName"].Value = m_strExchHomeServerName;
                // The object is written first; userAccountControl is then set and written in a
                // second commit on the object that now exists.
                MailBoxUser.CommitChanges();
                //Normal account, disabled (0x0202): it has no password yet
                MailBoxUser.Properties["userAccountControl"].Value = 0x0202;
                MailBoxUser.CommitChanges();

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class createMailBoxUser() : " + ex.Message);
                m_objLogFile.Error("Stack Trace ::" + ex.StackTrace);
            }
            // createActiveDirUser ignores this value.
            return strMailBoxName;
        }

        #endregion


        #region "importPstFile methods"
        /****************************************************************
        * Function Name	  :	logOnToExchMailBox
        * Description     : Method to Logon in Exchange Mailbox
        *                    Method use Redemption Session object.
        * Arguments       : string p_strMailBoxUsrName
        * Date            :	20-May-2011
        * Modified on     : 09-Sept-2011
        ******************************************************************/


        internal void logOnToExchMailBox(string p_strMailBoxUsrName)
        {
            // Picks the target mailbox in stages: look up the SMTP address and legacy DN, try a
            // direct logon, fall back to a hosted logon over RPC over HTTP, probe the session,
            // then take the first store that is not public folders. Any exception that escapes
            // these steps falls back to useSharedMailboxMethod.
            string strLegacyExchDN = null;
            string exchServerName = null;
            // Called outside the try; getUserSMTPAddress catches its own errors and returns null
            // instead.
            string smtpAddress = getUserSMTPAddress(p_strMailBoxUsrName);

            try
            {
                // Also fills exchServerName from msExchHomeServerName; it is null when the user or
                // the attribute is missing.
                strLegacyExchDN = getLegacyExchangeDN(p_strMailBoxUsrName, out exchServerName);
                // With no SMTP address nothing is attempted, and m_bExchLogon keeps its earlier
                // value.
                if (!string.IsNullOrEmpty(smtpAddress))
                {
                    m_objExchSession = new Redemption.RDOSessionClass();
                    try
                    {
                        // The logon uses the account name and the home server name found in the
                        // directory.
                        m_objExchSession.LogonExchangeMailbox(p_strMailBoxUsrName, exchServerName);
                        try
                        {
                            // Reading ExchangeMailboxServerName serves as a probe: if it throws,
                            // the session is treated as not usable and the hosted logon is tried.
                            string strMailboxServerName = m_objExchSession.ExchangeMailboxServerName;
                        }
                        catch (Exception)
                        {
                            // A fresh session object is created for the fallback; the one from the
                            // failed attempt is not reused.
                            m_objExchSession = new Redemption.RDOSessionClass();
                            // Turns on RPC over HTTP for this session before logging on.
                            m_objExchSession.ExchangeConnectionProperties.UseROH = true;
                            // Logs on by SMTP address and account name, with an empty password
                            // argument.
                            m_objExchSession.LogonHostedExchangeMailbox(smtpAddress, p_strMailBoxUsrName, "");

                        }
                    }
                    catch (Exception)
                    {
                        // The same hosted fallback, used when LogonExchangeMailbox itself throws.
                        m_objExchSession = new Redemption.RDOSessionClass();
                        m_objExchSession.ExchangeConnectionProperties.UseROH = true;
                        m_objExchSession.LogonHostedExchangeMailbox(smtpAddress, p_strMailBoxUsrName, "");


                    }

                    // A second probe: if even the fallback session cannot report its server, the
                    // method returns with m_bExchLogon unchanged.
                    try
                    {
                        string strMailboxServerName = m_objExchSession.ExchangeMailboxServerName;
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.Error("ExportToExchangeMailBox class logOnToExchMailBox(): " + ex.Message);
                        m_objLogFile.Error("ExportToExchangeMailBox class logOnToExchMailBox(): " + ex.StackTrace);
                        return;
                    }

                    // Stores are checked in session order, and the first one that is not a public
                    // folder store becomes the mailbox. An error reading one store is logged and
                    // the next store is tried.
                    foreach (RDOStore objRdoTemp in m_objExchSession.Stores)
                    {
                        try
                        {
                            // Any store kind other than public folders is accepted, which can
                            // include additional mailboxes or archives if the session lists them
                            // first.
                            if (objRdoTemp.StoreKind != TxStoreKind.skPublicFolders)
                            {
                                m_objExchMailBox = objRdoTemp;
                                m_bExchLogon = true;
                            }
                            // Stops at the first accepted store; if m_bExchLogon was already true
                            // from an earlier call, this stops after the first store even when
                            // that store was skipped.
                            if (m_bExchLogon)
                                break;
                        }
                        catch (Exception Ex)
                        {
                            m_objLogFile.Error("ExportToExchangeMailBox class logOnToExchMailBox() : Inside for loop " + Ex.Message);
                            m_objLogFile.Error("Stack Trace ::" + Ex.StackTrace);
                        }


                    }

                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class logOnToExchMailBox() : " + ex.Message);
                m_objLogFile.Error("Stack Trace ::" + ex.StackTrace);
                m_objLogFile.Error("Run GetSharedMailbox method -> ");
                // Uses the legacy DN found before the failure; it is null if the exception came
                // before getLegacyExchangeDN returned.
                useSharedMailboxMethod(p_strMailBoxUsrName, strLegacyExchDN);
            }

        }
        /****************************************************************
       * Function Name	  :	escapeLdapFilterValue
       * Description     : Escapes a value for use inside an LDAP search filter
       * Arguments       : string p_strValue
       ******************************************************************/
        private static string escapeLdapFilterValue(string p_strValue)
        {
            // Escapes the characters that have meaning in an LDAP search filter as a backslash and
            // two hex digits, so that a name matches only as literal text. Example: "a*(b)"
            // becomes "a\2a\28b\29". Null and empty input come back unchanged.
            if (string.IsNullOrEmpty(p_strValue))
                return p_strValue;
            // Characters other than the five handled below are copied as they are.
            StringBuilder objEscaped = new StringBuilder();
            foreach (char c in p_strValue)
            {
                switch (c)
                {
                    // The backslash itself is escaped too, so a backslash already in the input
                    // cannot start an escape sequence.
                    case '\\': objEscaped.Append("\\5c"); break;
                    case '*': objEscaped.Append("\\2a"); break;
                    case '(': objEscaped.Append("\\28"); break;
                    case ')': objEscaped.Append("\\29"); break;
                    case '\0': objEscaped.Append("\\00"); break;
                    default: objEscaped.Append(c); break;
                }
            }
            // Used in the sAMAccountName filters of getUserSMTPAddress and getLegacyExchangeDN.
            return objEscaped.ToString();
        }
        /****************************************************************
       * Function Name	  :	getUserSMTPAddress
       * Description     : Method to get the SMTP Address of User
       * Arguments       : string p_strSamAccountName
       * Date            :	27-Nov-2012
       ******************************************************************/
        private string getUserSMTPAddress(string p_strSamAccountName)
        {
            // Reads defaultNamingContext from rootDSE with the process credentials, searches that
            // whole naming context for a user with the given sAMAccountName, and returns its mail
            // attribute. Returns null when there is no match or no mail value, because the
            // resulting NullReferenceException is caught and only its stack trace is logged.
            string strSMTPAddress = null;
            string DC = null;
            try
            {
                // rootDSE names the default domain of the machine's directory without needing a
                // server name.
                DirectoryEntry objDirEntry = new DirectoryEntry("LDAP://rootDSE");
                if (objDirEntry != null && objDirEntry.Properties["defaultNamingContext"].Value != null)
                {
                    // A value such as "DC=corp,DC=example,DC=com", which becomes the search root
                    // below.
                    DC = objDirEntry.Properties["defaultNamingContext"].Value.ToString();
                    if (!string.IsNullOrEmpty(DC))
                    {
                        objDirEntry = new DirectoryEntry("LDAP://" + DC);
                        if (objDirEntry != null)
                        {
                            // The account name is escaped so that characters such as * or ( cannot
                            // change the filter's structure.
                            DirectorySearcher objSearcher = new DirectorySearcher(objDirEntry, "(&(objectClass=USER)(sAMAccountName=" + escapeLdapFilterValue(p_strSamAccountName) + "))", null, SearchScope.Subtree);
                            // FindOne returns the first match, or null when no user has that
                            // account name.
                            SearchResult result = objSearcher.FindOne();
                            DirectoryEntry objDirectoryEntry = result.GetDirectoryEntry();
                            // Only the primary mail attribute is read; other proxy addresses are
                            // not considered.
                            strSMTPAddress = objDirectoryEntry.Properties["mail"].Value.ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(ex.StackTrace);
            }

            // logOnToExchMailBox treats a null or empty result as the signal to skip logging on.
            return strSMTPAddress;

        }
        /****************************************************************
       * Function Name	  :	getLegacyExchangeDN
       * Description     : method to get legacyExchangeDN from Active Directory
       * Arguments       : string p_strMailBoxUsrName
       * Date            :	20-May-2011
       * Modified on     : 08-Sept-2011
       ******************************************************************/
        private string getLegacyExchangeDN(string p_strMailBoxUsrName, out string exchServerName)
        {
            // Looks the user up by sAMAccountName and returns legacyExchangeDN; the home server
            // name is returned through exchServerName. Both are null when the user or the
            // attribute is missing or the search fails.
            string strLegacyExchDN = null;
            string strExchSvrName = null;
            try
            {
                // The using blocks dispose the rootDSE entry and the searcher when the lookup
                // ends.
                using (DirectoryEntry objDirEntry = new DirectoryEntry("LDAP://rootDSE"))
                {
                    DirectoryEntry entry = null;
                    if (objDirEntry.Properties["defaultNamingContext"].Value != null)
                    {
                        entry = new DirectoryEntry("LDAP://" + (string)objDirEntry.Properties["defaultNamingContext"].Value);
                    }
                    // If defaultNamingContext was missing, entry is null and the searcher uses its
                    // default search root.
                    using (DirectorySearcher src = new DirectorySearcher(entry))
                    {
                        // set your filter for your search using LDAP
                        src.Filter = "(&(objectClass=USER)(sAMAccountName=" + escapeLdapFilterValue(p_strMailBoxUsrName) + "))";
                        DirectoryEntry valUser = null;

                        // FindOne runs twice here, which sends two directory queries for the same
                        // filter.
                        if (src != null && src.FindOne() != null)
                        {
                            valUser = src.FindOne().GetDirectoryEntry();
                        }

                        // A missing user leaves both results null and is logged at debug level.
                        if (valUser != null)
                        {
                            string user = valUser.Properties["sAMAccountName"].Value.ToString();
                            m_objLogFile.Debug("searced User is " + user);
                            // A user without legacyExchangeDN throws here, and the outer catch
                            // returns null for both results.
                            strLegacyExchDN = valUser.Properties["legacyExchangeDN"].Value.ToString();
                            m_objLogFile.Debug("legacyExchangeDN " + strLegacyExchDN);

                            try
                            {
                                // Reads the home server attribute, a path whose last element is
                                // the server's common name.
                                if (valUser.Properties["msexchhomeservername"].Value != null)
                                {
                                    strExchSvrName = valUser.Properties["msexchhomeservername"].Value.ToString();
                                }
                                // Only values that contain "CN=" after index 0 are trimmed; any
                                // other value is used unchanged.
                                if (!string.IsNullOrEmpty(strExchSvrName) && strExchSvrName.ToUpper().LastIndexOf("CN=") > 0)
                                {
                                    // Example: "/o=Org/ou=Site/cn=Servers/cn=EX01" gives
                                    // "cn=EX01", and the next line gives "EX01". The result is
                                    // upper-cased.
                                    strExchSvrName = strExchSvrName.Substring(strExchSvrName.ToUpper().LastIndexOf("CN="));
                                    strExchSvrName = strExchSvrName.ToUpper().Replace("CN=", "");
                                    exchServerName = strExchSvrName;
                                }
                            }
                            catch (Exception)
                            {
                                exchServerName = string.Empty; // not found
                            }

                            // Assigns the out value on the success path, whether or not the
                            // trimming above ran.
                            exchServerName = strExchSvrName;

                            if (!string.IsNullOrEmpty(strLegacyExchDN))
                                return strLegacyExchDN;
                        }
                        else
                        {

                            m_objLogFile.Debug("Could not find the user " + p_strMailBoxUsrName);
                        }
                    }
                }



            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class getLegacyExchangeDN() : " + ex.Message);
                m_objLogFile.Error("Stack Trace ::" + ex.StackTrace);
            }
            // Every path that does not return early comes here, which satisfies the out parameter
            // rule.
            exchServerName = strExchSvrName;
            return strLegacyExchDN;
        }

        /****************************************************************
       * Function Name	  :	useSharedMailboxMethod
       * Description     : Method to Logon in Exchange Mailbox
       *                    Method use Redemption Session object.
       *                    This method will be called if first method 
       *                    throughs an error.
       * Arguments       : string p_strMailBoxUsrName,string legacyExchangeDN
       * Date            :	20-May-2011
       * Modified on     : 09-Sept-2011
       ******************************************************************/
        private void useSharedMailboxMethod(string p_strMailBoxUsrName, string legacyExchangeDN)
        {
            // Fallback logon: signs m_objExchSession on to the default MAPI profile and opens the
            // user's mailbox by legacy DN as a shared mailbox. Any failure, including a null
            // session or DN, is only logged, and m_bExchLogon stays as it was.
            RDOStore objRdoMailbox = null;
            try
            {
                // An earlier partial logon is closed first, so Logon starts from a clean session.
                if (m_objExchSession.LoggedOn)
                {
                    m_objExchSession.Logoff();

                }
                // All null arguments tell Redemption to use the default profile.
                m_objExchSession.Logon(null, null, null, null, null, null);
                // GetSharedMailbox opens another user's mailbox by the legacyExchangeDN found in
                // the directory.
                objRdoMailbox = m_objExchSession.GetSharedMailbox(legacyExchangeDN);
                m_objExchMailBox = objRdoMailbox;
                // Set only after GetSharedMailbox returns, so importPstFile runs only when a
                // mailbox store is actually held.
                m_bExchLogon = true;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class -> useSharedMailboxMethod() : " + ex.Message);
                m_objLogFile.Error("Stack Trace :: " + ex.StackTrace);
            }
        }
        /****************************************************************
       * Function Name	  :	searchUserDomainQuery
       * Description     : Method to create Domain QUery
       *                    to Search for user
       * Arguments       :string p_strUserFolderName, string p_strMailboxName
       * Date            :	31-May-2011
       * Modified on     : 
       ******************************************************************/
        private bool searchUserDomainQuery(string p_strUserFolderName, string p_strMailboxName, out string legacyExchangeDN)
        {
            // Searches the direct children of one container for a mail-enabled entry whose
            // mailnickname matches the name without regard to case, and returns its
            // legacyExchangeDN through the out parameter. It stops at the first match.
            bool bUserExist = false;
            string strDomainDN = null;
            string strDCString = null;
            legacyExchangeDN = null;
            try
            {
                // Only the DC string is used to build the container path.
                createDCString(m_strDomainName, out strDCString, out strDomainDN);
                DirectoryEntry objAD = new DirectoryEntry("LDAP://" + m_strDomainName + "/" + p_strUserFolderName + "," + strDCString, m_strExchUserName, m_strExchPassword, AuthenticationTypes.Secure);
                #region "For Each Children"
                // Only direct children are read; users in nested containers are not found.
                foreach (DirectoryEntry dChild in objAD.Children)
                {
                    try
                    {
                        Application.DoEvents();
                        if (dChild.Properties["mail"].Value != null)
                        {
                            // Both sides are upper-cased, so "JDoe" and "jdoe" match. An error on
                            // one child is logged and the loop goes on to the next child.
                            if (dChild.Properties["mailnickname"].Value.ToString().ToUpper() == p_strMailboxName.ToUpper())
                            {
                                bUserExist = true;
                                legacyExchangeDN = dChild.Properties["legacyExchangeDN"].Value.ToString();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.Error("ExportToExchangeMailBox class -> searchUserDomainQuery() forloop : " + ex.Message);
                    }
                    // Breaking here keeps the first match's legacyExchangeDN.
                    if (bUserExist)
                    {
                        break;
                    }
                    Application.DoEvents();
                }
                #endregion
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class -> searchUserDomainQuery() : " + ex.Message);
                m_objLogFile.Error("Stack Trace :: " + ex.StackTrace);
                m_objLogFile.Error("Unable to find the user in AD named : " + p_strMailboxName);
            }
            return bUserExist;
        }
        /****************************************************************
       * Function Name	  :	createDCString
       * Description     : Method to create the DC= components of a domain name
       * Arguments       : string FullDomainName,out string p_strDCString,out string p_strDomainDN
       * Date            :	31-May-2011
       * Modified on     : 
       ******************************************************************/
        private void createDCString(string FullDomainName, out string p_strDCString, out string p_strDomainDN)
        {
            // Splits a dotted domain name into its DC path and a name without the last label.
            // "corp.example.com" gives "DC=corp,DC=example,DC=com" and "corp.example". A null name
            // throws inside the try, and both outputs stay null.
            p_strDCString = null;
            p_strDomainDN = null;
            StringBuilder tmpDCString = new StringBuilder();
            try
            {
                // A name with no dots, such as "local", gives the single component "DC=local" and
                // leaves the DN value unchanged.
                string[] splitValues = FullDomainName.Split('.');
                //remove top domain and keep only parent domains
                p_strDomainDN = FullDomainName.Replace("." + splitValues[splitValues.Length - 1], "");
                //create DC= components from domain name
                foreach (string dValue in splitValues)
                {
                    // Each label is followed by a comma; TrimEnd then removes the one left after
                    // the last label.
                    tmpDCString.Append("DC=" + dValue + ",");
                }
                p_strDCString = tmpDCString.ToString();
                // TrimEnd removes every trailing comma, not just one.
                p_strDCString = p_strDCString.TrimEnd(',');
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class createDCString() : " + ex.Message);
                m_objLogFile.Error("Stack Trace ::" + ex.StackTrace);
                m_objLogFile.Debug("p_strDCString : " + p_strDCString);
            }
        }

        /****************************************************************
       * Function Name	  :	logOnSession
       * Description     : Method to log on to a Redemption session
       * Date            :	20-May-2011
       * Modified on     : 09-Sept-2011
       ******************************************************************/
        internal void logOnSession()
        {
            // Must run before importPstFile, which attaches PSTs to this session's store list. A
            // failed logon is only logged, and the later AddPSTStore call then fails inside
            // importPstFile.
            try
            {


                m_objRdoSession = new Redemption.RDOSessionClass();
                // All null arguments log on to the default profile.
                m_objRdoSession.Logon(null, null, null, null, null, null);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class logOnSession() : " + ex.Message);
                m_objLogFile.Error("Stack Trace ::" + ex.StackTrace);
            }
        }
        /****************************************************************
       * Function Name	  : calculateParentIDofFolder
       * Description     : 
       * Date            :	20-May-2011
       ******************************************************************/

        private void calculateParentIDofFolder(RDOFolder objFolder, int folderType)
        {
            // Works out how deep the source folder sits below its store root and passes that
            // depth, as iParentId, to createMailTypeFolders together with the store-relative path
            // and the encoded folder name. Example: "\\Personal Folders\Inbox\Projects" gives path
            // "Inbox\Projects" and iParentId 1, while "\\Personal Folders\Inbox" gives "Inbox" and
            // 0.
            try
            {
                int iParentId = 0;

                // Both values start as the plain name, so if reading the path fails, the folder is
                // treated as a top-level folder at depth 0.
                string folderName = objFolder.Name; //folder name 
                string folderPath = objFolder.Name; //Folder Path is not created so send name as folder path

                #region "Calculate Folder Path & Parent Id"
                try
                {
                    #region "Realease folder objects"
                    // The previous folder's wrappers are released before the next folder is
                    // resolved, which keeps COM references from piling up over a long walk.
                    if (m_objCurrFolder != null)
                    {
                        try
                        {
                            Marshal.ReleaseComObject(m_objCurrFolder);
                            m_objCurrFolder = null;
                        }
                        catch (Exception)
                        {
                        }
                    }

                    if (m_objDestExchFolder != null)
                    {
                        try
                        {
                            Marshal.ReleaseComObject(m_objDestExchFolder);
                            m_objDestExchFolder = null;

                        }
                        catch (Exception)
                        { }
                    }
                    #endregion
                    // Forces collection of released runtime callable wrappers between folders.
                    GC.Collect();
                    // The cast to RDOFolder2 is needed because FolderPath is on that interface; if
                    // the cast fails, the catch leaves depth 0 and the plain name.
                    folderPath = ((RDOFolder2)objFolder).FolderPath;
                    //16-Apr-2012
                    folderPath = folderPath.TrimStart('\\');
                    // Drops the store name: everything before the first backslash is cut away.
                    if (folderPath.IndexOf('\\') > 0)
                    {
                        // The kept part still starts with the backslash, which the next line
                        // removes.
                        folderPath = folderPath.Substring(folderPath.IndexOf('\\'));
                    }
                    // A root folder with no backslash after the store name keeps its own name as
                    // the path.
                    folderPath = folderPath.TrimStart('\\');

                    // The number of parts minus one is the depth: "Inbox\Projects\2012" has three
                    // parts, so it is 2.
                    string[] folders = folderPath.Split('\\');

                    if (folders.Length > 0)
                    {
                        // An empty path still splits into one part, so the depth is never
                        // negative.
                        iParentId = (folders.Length - 1);
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error("ExportToExchangeMailBox class calculateParentIDofFolder() parentID calculation: " + ex.Message);
                    m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                }
                #endregion

                // Percent-encodes %, \ and / in the name only, so a backslash inside a folder name
                // is not later split as a path separator. % goes first; otherwise the % of %5C
                // would be encoded again. Example: "50%/A" becomes "50%25%2FA".
                folderName = folderName.Replace("%", "%25");

                // The path passed on is not encoded, so deeper folders keep any backslash in their
                // names as separators.
                folderName = folderName.Replace(@"\", "%5C");
                folderName = folderName.Replace(@"/", "%2F");

                // The result arrives in m_objDestExchFolder, which the caller reads afterwards.
                createMailTypeFolders(iParentId, folderName, folderPath, folderType);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class calculateParentIDofFolder(): " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
        }
        /// <summary>
        /// Resolves or creates the destination folder under the mailbox's IPM root and stores it in
        /// m_objDestExchFolder. Depth 0 works on the single encoded name; deeper folders work on
        /// the full relative path. Any exception is logged, and the field stays null or partly set.
        /// </summary>
        private void createMailTypeFolders(int p_iParentId, string p_strFolderName, string p_strFolderPath, int folderType)
        {
            try
            {
                string strFolderName = p_strFolderName;
                // Only an exact top-level name "Trash" is renamed here; deeper paths get the
                // substring replacement further down.
                if (strFolderName == "Trash")
                {
                    strFolderName = "Deleted Items";
                }

                // Starting from null lets the caller tell whether this call produced a folder.
                m_objDestExchFolder = null;

                if (m_objDestExchFolder == null)
                {
                    // Depth 0 means the folder sits directly under the store root.
                    if (p_iParentId == 0)
                    {
                        // createFolders looks the name up on the Exchange session and adds it if
                        // absent.
                        m_objDestExchFolder = createFolders(m_objExchMailBox.IPMRootFolder, strFolderName, folderType);
                        // A null result means createFolders found and created nothing, so the name
                        // is decoded and added directly under the IPM root.
                        if (m_objDestExchFolder == null)
                        {
                            // Reverses the encoding from calculateParentIDofFolder; %25 is decoded
                            // last so that a literal "%5C" in the name survives.
                            strFolderName = strFolderName.Replace(@"%5C", "\\");
                            strFolderName = strFolderName.Replace(@"%2F", @"/");

                            strFolderName = strFolderName.Replace(@"%25", "%");

                            try
                            {

                                // Folders.Add is tried once more if it throws; a second failure
                                // goes to the outer catch.
                                m_objDestExchFolder = m_objExchMailBox.IPMRootFolder.Folders.Add(strFolderName, folderType);

                            }
                            catch (Exception)
                            {

                                m_objDestExchFolder = m_objExchMailBox.IPMRootFolder.Folders.Add(strFolderName, folderType);
                            }
                        }

                    }

                    else if (p_iParentId > 0)
                    {
                        // The relative path from calculateParentIDofFolder, e.g. "Inbox\Projects",
                        // is walked part by part by createFolders.
                        string folderPath = null;
                        folderPath = p_strFolderPath;
                        // Every occurrence of "Trash" in the path is replaced, including inside
                        // longer folder names.
                        if (folderPath.Contains("Trash"))
                        {
                            folderPath = folderPath.Replace("Trash", "Deleted Items");
                        }
                        // Folders missing along the path are created with this folder's type,
                        // including its parents.
                        m_objDestExchFolder = createFolders(m_objExchMailBox.IPMRootFolder, folderPath, folderType);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class -> createMailTypeFolders() :  On " + ex.StackTrace + ex.Message);
            }
        }
        /****************************************************************
       * Function Name	  : openPstFile
       * Description     : 
       * Date            :	05-sept-2011
       ******************************************************************/
        private void openPstFile(string p_strPstPath, string p_strMailboxName, bool p_bIsDemoVersion)
        {
            // Walks the PST's top-level folders in 1-based COM order and hands each to
            // exportItems, which handles the folder and everything below it. A folder that cannot
            // be read or exported is skipped without logging.
            try
            {
                // The count is read once, so the loop relies on the folder list not changing while
                // it runs.
                int iCount = m_objSourceStore.IPMRootFolder.Folders.Count;
                // Stored in a field because exportItems and its recursive calls read it instead of
                // taking it as a parameter.
                m_bisDemoVersion = p_bIsDemoVersion;
                if (iCount > 0)
                {
                    for (int i = 1; i <= iCount; i++)
                    {
                        try
                        {
                            RDOFolder objFolder = null;
                            try
                            {
                                // An index that fails leaves objFolder null, and that folder is
                                // skipped.
                                objFolder = m_objSourceStore.IPMRootFolder.Folders[i];
                            }
                            catch
                            { }
                            if (objFolder != null)
                            {
                                // Recursion into subfolders happens inside exportItems.
                                exportItems(objFolder, p_strMailboxName);
                            }
                        }
                        catch
                        {

                        }
                    }
                }


            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class openPstFile() : " + ex.Message);
                m_objLogFile.Error("Stack Trace : " + ex.StackTrace);

            }
        }
        /// <summary>
        /// Copies one source folder and then recurses into its subfolders. If no destination folder
        /// can be resolved, the whole source folder is copied under the IPM root and the counter
        /// grows by its direct item count. Otherwise each item of the six known types is copied one
        /// by one with a status update after each item.
        /// </summary>
        private void exportItems(RDOFolder objFolder, string p_strMailboxName)
        {
            try
            {
                // Processes pending window messages between folders.
                Application.DoEvents();

                // Cleared so that a value left from the previous folder cannot be taken as this
                // folder's destination.
                m_objDestExchFolder = null;

                // The folder type argument is the one returnFolderType derives from the source
                // folder's DefaultItemType.
                calculateParentIDofFolder(objFolder, returnFolderType(objFolder));

                // A null destination is the signal for a whole-folder copy, which ignores the demo
                // limit.
                if (m_objDestExchFolder == null)
                {
                    try
                    {
                        // CopyTo on a folder copies the folder with its items under the IPM root.
                        objFolder.CopyTo(m_objExchMailBox.IPMRootFolder);
                        // The type decides which counter grows; other types are copied but not
                        // counted.
                        int itemType = objFolder.DefaultItemType;
                        switch (itemType)
                        {
                            case (int)RdoDefaultItemType.olItemContact:
                                // Only direct items are counted, e.g. a copied contact folder of
                                // 40 items adds 40 to m_iContactCnt. Subfolders are counted when
                                // the recursion below reaches them.
                                m_iContactCnt += objFolder.Items.Count;
                                //Update Status
                                m_objStatusReport.Invoke(new UpdateContactDelegate(updateContactsStatus), new object[] { m_iContactCnt.ToString(), p_strMailboxName });
                                break;

                            case (int)RdoDefaultItemType.olItemCalendar:
                                m_iCalenderCnt += objFolder.Items.Count;
                                m_objStatusReport.Invoke(new UpdateCalenderDelegate(updateCalenderStatus), new object[] { m_iCalenderCnt.ToString(), p_strMailboxName });
                                break;

                            case (int)RdoDefaultItemType.olItemJournal:
                                m_iJournalCnt += objFolder.Items.Count;
                                m_objStatusReport.Invoke(new UpdateJournalDelegate(updateJournalStatus), new object[] { m_iJournalCnt.ToString(), p_strMailboxName });
                                break;

                            case (int)RdoDefaultItemType.olItemTask:
                                m_iTasksCnt += objFolder.Items.Count;
                                m_objStatusReport.Invoke(new UpdateTasksDelegate(updateTasksStatus), new object[] { m_iTasksCnt.ToString(), p_strMailboxName });
                                break;

                            case (int)RdoDefaultItemType.olItemNote:
                                m_iNotesCnt += objFolder.Items.Count;
                                m_objStatusReport.Invoke(new UpdateNotesDelegate(updateNotesStatus), new object[] { m_iNotesCnt.ToString(), p_strMailboxName });
                                break;

                            case (int)RdoDefaultItemType.olItemMail:
                                // The status cell gets the running total as text, e.g. "120" after
                                // 120 mail items.
                                m_iMailCnt += objFolder.Items.Count;
                                m_objStatusReport.Invoke(new UpdateMailDelegate(updateMailsStatus), new object[] { m_iMailCnt.ToString(), p_strMailboxName });
                                break;
                        }
                        Application.DoEvents();
                    }
                    catch (Exception Ex)
                    {
                        m_objLogFile.Error("ExportToExchangeMailBox class exportItems() : FolderCopy" + Ex.Message);
                        m_objLogFile.Error("Stack Trace : " + Ex.StackTrace);
                    }
                }
                else
                {
                    // Item indexes are 1-based, and Items.Count is read again on every loop test.
                    int itemcount;
                    int iItemType = objFolder.DefaultItemType;
                    Application.DoEvents();
                    switch (iItemType)
                    {
                        //Copy for Contact items
                        case (int)RdoDefaultItemType.olItemContact:
                            // Contacts, calendar, journal, task and note items are copied straight
                            // into the destination folder with CopyTo.
                            for (itemcount = 1; itemcount <= objFolder.Items.Count; itemcount++)
                            {
                                try
                                {
                                    objFolder.Items[itemcount].CopyTo(m_objDestExchFolder);
                                    m_iContactCnt++;
                                    m_objStatusReport.Invoke(new UpdateContactDelegate(updateContactsStatus), new object[] { m_iContactCnt.ToString(), p_strMailboxName });
                                    // The limit check runs only after a successful copy, so a
                                    // failure on the item at index 15 lets the loop continue.
                                    if (m_bisDemoVersion)
                                    {
                                        if (itemcount == 15)
                                            break;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.Error("ExportToExchangeMailBox class exportItems() : " + ex.Message);
                                    m_objLogFile.Error("Stack Trace : " + ex.StackTrace);
                                }
                            }
                            break;

                        //Copy for Calendar Items
                        case (int)RdoDefaultItemType.olItemCalendar:
                            for (itemcount = 1; itemcount <= objFolder.Items.Count; itemcount++)
                            {
                                try
                                {
                                    objFolder.Items[itemcount].CopyTo(m_objDestExchFolder);
                                    m_iCalenderCnt++;
                                    m_objStatusReport.Invoke(new UpdateCalenderDelegate(updateCalenderStatus), new object[] { m_iCalenderCnt.ToString(), p_strMailboxName });
                                    if (m_bisDemoVersion)
                                    {
                                        if (itemcount == 15)
                                            break;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.Error("ExportToExchangeMailBox class exportItems() : " + ex.Message);
                                    m_objLogFile.Error("Stack Trace : " + ex.StackTrace);
                                }
                            }
                            break;

                        //Copy for Journel Item
                        case (int)RdoDefaultItemType.olItemJournal:
                            for (itemcount = 1; itemcount <= objFolder.Items.Count; itemcount++)
                            {
                                try
                                {
                                    objFolder.Items[itemcount].CopyTo(m_objDestExchFolder);
                                    m_iJournalCnt++;
                                    m_objStatusReport.Invoke(new UpdateJournalDelegate(updateJournalStatus), new object[] { m_iJournalCnt.ToString(), p_strMailboxName });
                                    if (m_bisDemoVersion)
                                    {
                                        if (itemcount == 15)
                                            break;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.Error("ExportToExchangeMailBox class exportItems() : " + ex.Message);
                                    m_objLogFile.Error("Stack Trace : " + ex.StackTrace);
                                }
                            }
                            break;

                        // For Tasks Item
                        case (int)RdoDefaultItemType.olItemTask:
                            for (itemcount = 1; itemcount <= objFolder.Items.Count; itemcount++)
                            {
                                try
                                {
                                    objFolder.Items[itemcount].CopyTo(m_objDestExchFolder);
                                    m_iTasksCnt++;
                                    m_objStatusReport.Invoke(new UpdateTasksDelegate(updateTasksStatus), new object[] { m_iTasksCnt.ToString(), p_strMailboxName });
                                    if (m_bisDemoVersion)
                                    {
                                        if (itemcount == 15)
                                            break;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.Error("ExportToExchangeMailBox class exportItems() : " + ex.Message);
                                    m_objLogFile.Error("Stack Trace : " + ex.StackTrace);
                                }
                            }
                            break;

                        //For Notes items
                        case (int)RdoDefaultItemType.olItemNote:
                            for (itemcount = 1; itemcount <= objFolder.Items.Count; itemcount++)
                            {
                                try
                                {
                                    objFolder.Items[itemcount].CopyTo(m_objDestExchFolder);
                                    m_iNotesCnt++;
                                    m_objStatusReport.Invoke(new UpdateNotesDelegate(updateNotesStatus), new object[] { m_iNotesCnt.ToString(), p_strMailboxName });
                                    if (m_bisDemoVersion)
                                    {
                                        if (itemcount == 15)
                                            break;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.Error("ExportToExchangeMailBox class exportItems() : " + ex.Message);
                                    m_objLogFile.Error("Stack Trace : " + ex.StackTrace);
                                }
                            }
                            break;

                        // For Mail items
                        case (int)RdoDefaultItemType.olItemMail:
                            // Mail items are copied through a new item created in the destination
                            // instead of a direct CopyTo.
                            RDOMail MailItem = null;
                            for (int mailItem = 1; mailItem <= objFolder.Items.Count; mailItem++)
                            {
                                try
                                {
                                    MailItem = null;
                                    // The new item takes the source's message class, or "IPM.Note"
                                    // when that is null, so that custom forms keep their class.
                                    if (objFolder.Items[mailItem].MessageClass != null)
                                        MailItem = m_objDestExchFolder.Items.Add(objFolder.Items[mailItem].MessageClass);
                                    else
                                        MailItem = m_objDestExchFolder.Items.Add("IPM.Note");

                                    if (MailItem != null)
                                    {
                                        // CopyTo on a message copies the source's properties into
                                        // the new item.
                                        objFolder.Items[mailItem].CopyTo(MailItem);
                                        // Sent is set before the first Save, so the copy is stored
                                        // as a sent message and not as an unsent draft.
                                        MailItem.Sent = true;
                                        MailItem.Save();
                                        try
                                        {
                                            if (MailItem != null)
                                            {
                                                // The wrapper for the new item is released at once
                                                // to keep COM references low over large folders.
                                                Marshal.ReleaseComObject(MailItem);
                                                MailItem = null;

                                            }
                                        }
                                        catch (Exception)
                                        {
                                        }
                                        // The counter grows only after the item was saved and
                                        // released.
                                        m_iMailCnt++;
                                        m_objStatusReport.Invoke(new UpdateMailDelegate(updateMailsStatus), new object[] { m_iMailCnt.ToString(), p_strMailboxName });
                                        // The limit is checked against the loop index; items whose
                                        // copy throws still use up index positions.
                                        if (m_bisDemoVersion)
                                        {
                                            if (mailItem == 15)
                                                break;
                                        }
                                    }


                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.Error("ExportToExchangeMailBox class exportItems() : " + ex.Message);
                                    m_objLogFile.Error("Stack Trace : " + ex.StackTrace);
                                }
                            }
                            break;
                    }
                    // After the type switch, pending window messages are processed once more.
                    Application.DoEvents();
                }

                //Recursive call to export items
                if (objFolder.Folders.Count > 0)
                {
                    // The subfolder count is read once before the loop; each subfolder gets a full
                    // exportItems call of its own, including its own destination lookup.
                    int iFCount = objFolder.Folders.Count;
                    RDOFolder objSubFolder;
                    for (int i = 1; i <= iFCount; i++)
                    {
                        try
                        {
                            objSubFolder = objFolder.Folders[i];
                            if (objSubFolder != null)
                            {
                                // An error in one subfolder is swallowed so that its siblings are
                                // still exported.
                                exportItems(objSubFolder, p_strMailboxName);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch (Exception Exc)
            {
                m_objLogFile.Error(@"ExportToExchangeMailBox    ->  exportItems():  " + Exc.StackTrace + System.Environment.NewLine + Exc.Message);
            }
        }
        /// <summary>
        /// Maps a source folder's DefaultItemType to the RdoMailFolderType used when destination
        /// folders are created. Any other type, or an error reading the type, gives 0.
        /// </summary>
        private int returnFolderType(RDOFolder objFolder)
        {
            // 0 is also what the catch returns, so an unknown type and a failed read look the
            // same.
            int iFolderType = 0; // Defalut Folder type in mailbox

            try
            {
                switch (objFolder.DefaultItemType)
                {
                    case (int)RdoDefaultItemType.olItemMail:
                        iFolderType = (int)RdoMailFolderType.rdoMail;
                        break;

                    case (int)RdoDefaultItemType.olItemCalendar:
                        iFolderType = (int)RdoMailFolderType.rdoCalendar;
                        break;

                    case (int)RdoDefaultItemType.olItemContact:
                        iFolderType = (int)RdoMailFolderType.rdoContact;
                        break;

                    case (int)RdoDefaultItemType.olItemTask:
                        iFolderType = (int)RdoMailFolderType.rdoTask;
                        break;

                    case (int)RdoDefaultItemType.olItemJournal:
                        iFolderType = (int)RdoMailFolderType.rdoJournal;
                        break;

                    case (int)RdoDefaultItemType.olItemNote:
                        iFolderType = (int)RdoMailFolderType.rdoNote;
                        break;
                }

            }
            catch (Exception)
            {
                // Returns early only on an exception; otherwise the switch result is returned
                // below.
                return 0;
            }

            return iFolderType;
        }

        #region  "Bool Method to move Files"

        /****************************************************************
         * Function Name	  : copyMail
         * Description     : 
         * Date            :	5-Sept-2011
         ******************************************************************/
        private void copyMail(RDOMail rdoMail, RDOFolder p_objDestFolder)
        {
            // Copies one message into a folder. Message classes outside a fixed list go through a
            // temporary .msg file and are imported into a new item of the folder's default type;
            // listed classes use CopyTo directly. Errors are logged.
            try
            {
                // The cast gives access to DefaultItemType through RDOFolder2 for the new item.
                RDOFolder2 objDestFolder = (RDOFolder2)p_objDestFolder;
                // Comparisons are exact and case-sensitive, so "IPM.Note.SMIME" or a class spelled
                // in other case takes the .msg route.
                if (rdoMail.MessageClass != @"IPM.Note" && rdoMail.MessageClass != @"IPM.Appointment" && rdoMail.MessageClass != @"IPM.Task" && rdoMail.MessageClass != @"IPM.TaskRequest.Accept" && rdoMail.MessageClass != @"IPM.TaskRequest.Decline" && rdoMail.MessageClass != @"IPM.TaskRequest" && rdoMail.MessageClass != @"IPM.TaskRequest.Update" && rdoMail.MessageClass != @"IPM.Contact")
                {
                    // Every call writes the same file in the application's start folder, so two
                    // calls must not run at the same time.
                    string FileName = Application.StartupPath + "\\import.msg";
                    rdoMail.SaveAs(FileName, rdoSaveAsType.olMSG);
                    // The new item is created with the folder's default item type rather than the
                    // source's message class.
                    RDOMail objMailItem = (RDOMail)objDestFolder.Items.Add(objDestFolder.DefaultItemType);
                    objMailItem.Import(FileName, rdoSaveAsType.olMSG);
                    objMailItem.Sent = true;
                    objMailItem.Save();

                }
                else
                {
                    // Listed classes are copied with CopyTo and keep their own state.
                    rdoMail.CopyTo(objDestFolder);
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.Error(@"ExportToExchangeMailBox    ->  copyMail    ->  " + Ex.StackTrace + System.Environment.NewLine + Ex.Message);
            }
        }
        /****************************************************************
         * Function Name	  : addSubFoldersToMailbox
         * Description     : 
         * Date            :	5-Sept-2011
         ******************************************************************/
        private void addSubFoldersToMailbox(RDOFolder p_objSubFolder)
        {
            // Strips the source store's name from the subfolder's path and looks for a folder with
            // the same remaining path below the current destination folder.
            try
            {
                RDOFolder2 objDestFolder = (RDOFolder2)p_objSubFolder;

                // A source path looks like "\\Personal Folders\Inbox\Sub".
                string SubFolderPath = objDestFolder.FolderPath;
                // Removes every occurrence of the store name, so a folder name that contains the
                // store name is changed too.
                SubFolderPath = SubFolderPath.Replace(m_objSourceStore.Name, "");

                RDOFolder objFolder = checkFolderInMailbox((RDOFolder2)m_objDestExchFolder, SubFolderPath);

                if (objFolder == null)
                {
                    p_objSubFolder.CopyTo(objFolder);
                }
                else
                {
                    for (int iCount = 1; iCount <= p_objSubFolder.Items.Count; iCount++)
                    {
                        p_objSubFolder.Items[iCount].CopyTo(objFolder);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class addSubFoldersToMailbox() : " + ex.Message);
                m_objLogFile.Error("Stack Trace :: " + ex.Message);
            }
        }
        /****************************************************************
         * Function Name	  : checkFolderInMailbox
         * Description     : 
         * Date            :	5-Sept-2011
         ******************************************************************/
        private RDOFolder checkFolderInMailbox(RDOFolder2 objParentFolder, string p_strSourceFolderPath)
        {
            // Looks through the direct children of the parent and returns the first one whose own
            // name equals the parent's name and whose path, with the mailbox name removed, equals
            // the given path. Both tests ignore case, and the result is null when nothing matches.
            RDOFolder objFolder = null;
            try
            {
                // Only one level is searched; deeper folders are not visited.
                foreach (RDOFolder2 objSubFolder in objParentFolder.Folders)
                {
                    string str = objSubFolder.FolderPath;
                    str = str.Replace(m_objExchMailBox.Name, "");
                    // Removing the mailbox name makes the Exchange path comparable with a source
                    // path from which the store name was removed the same way.
                    if ((objSubFolder.Name.Equals(objParentFolder.Name, StringComparison.OrdinalIgnoreCase)) && (str.Equals(p_strSourceFolderPath, StringComparison.OrdinalIgnoreCase)))
                    {
                        objFolder = objSubFolder;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class checkFolderInMailbox() : " + ex.Message);
                m_objLogFile.Error("Stack Trace ::" + ex.StackTrace);
            }
            return objFolder;
        }

        /****************************************************************
         * Function Name	  : getSubFolderItemCount
         * Description     : 
         * Date            :	5-Sept-2011
         ******************************************************************/
        private void getSubFolderItemCount(RDOFolder p_objParentFolder)
        {
            // Adds the direct item count of every descendant folder to the counter for its type,
            // going depth first. The parent's own items are not counted.
            try
            {
                foreach (RDOFolder objSubFolder in p_objParentFolder.Folders)
                {
                    // Folders of other types are not counted, but their subfolders still are.
                    switch (objSubFolder.DefaultItemType)
                    {

                        case (int)RdoDefaultItemType.olItemContact:
                            m_iContactCnt += objSubFolder.Items.Count;
                            break;

                        case (int)RdoDefaultItemType.olItemCalendar:
                            m_iCalenderCnt += objSubFolder.Items.Count;
                            break;

                        case (int)RdoDefaultItemType.olItemJournal:
                            m_iJournalCnt += objSubFolder.Items.Count;
                            break;

                        case (int)RdoDefaultItemType.olItemTask:
                            m_iTasksCnt += objSubFolder.Items.Count;
                            break;

                        case (int)RdoDefaultItemType.olItemNote:
                            m_iNotesCnt += objSubFolder.Items.Count;
                            break;
                        case (int)RdoDefaultItemType.olItemMail:
                            m_iMailCnt += objSubFolder.Items.Count;
                            break;
                    }
                    // Recursion stops at folders with no children.
                    if (objSubFolder.Folders.Count > 0)
                    {
                        getSubFolderItemCount(objSubFolder);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox Class getSubFolderItemCount() : " + ex.Message);
                m_objLogFile.Error("Stack Trace ::" + ex.StackTrace);
            }
        }
        /****************************************************************
         * Function Name	  : getExistingFolderInstance
         * Description     : 
         * Date            :	5-Sept-2011
         ******************************************************************/
        private void getExistingFolderInstance(RDOFolder p_objRootFolder, string p_strFolderToAssign, int p_iFolderType)
        {
            // Depth-first search for a folder with the given name (ignoring case) and
            // DefaultItemType; a match is stored in m_objDestExchFolder. The break stops only the
            // current level, so a later match higher up can overwrite one found deeper.
            try
            {
                foreach (RDOFolder RFolder in p_objRootFolder.Folders)
                {
                    // The type test compares DefaultItemType directly with the given number, so
                    // callers must pass an item type value.
                    if (((RFolder.Name.Equals(p_strFolderToAssign, StringComparison.OrdinalIgnoreCase)) && (RFolder.DefaultItemType == p_iFolderType)))
                    {
                        m_objDestExchFolder = RFolder;
                        break;
                    }
                    if (RFolder.Folders.Count > 0)
                    {
                        getExistingFolderInstance(RFolder, p_strFolderToAssign, p_iFolderType);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class getExistingFolderInstance() : " + ex.Message);
                m_objLogFile.Error("Stack Trace ::" + ex.StackTrace);
            }
        }
        /****************************************************************
         * Function Name	  : getFolderInstance
         * Description     : 
         * Date            :	5-Sept-2011
         ******************************************************************/
        private RDOFolder getFolderInstance(RDOFolder objRootFolder, string strFolderToFind, int iFolderType)
        {
            // Returns the last direct child of objRootFolder whose name (ignoring case) and
            // DefaultItemType match, or null.
            RDOFolder objFolder = null;
            try
            {
                foreach (RDOFolder RFolder in objRootFolder.Folders)
                {
                    // Unlike getExistingFolderInstance, there is no break, so a later matching
                    // sibling replaces an earlier one.
                    if ((RFolder.Name.Equals(strFolderToFind, StringComparison.OrdinalIgnoreCase)) && (RFolder.DefaultItemType == iFolderType))
                    {
                        objFolder = RFolder;
                    }
                    if (RFolder.Folders.Count > 0)
                    {
                        getFolderInstance(RFolder, strFolderToFind, iFolderType);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class getFolderInstance() : " + ex.Message);
                m_objLogFile.Error("Stack Trace ::" + ex.StackTrace);
            }

            return objFolder;
        }
        #endregion

        /****************************************************************
        * Function Name	  : getSystemMailBoxProperties
        * Description     : 
        * Date            :	31-May-2011
        ******************************************************************/
        private void getSystemMailBoxProperties()
        {
            // Scans every mail-enabled person in the domain. For each whose homeMDB contains
            // m_strMailStoreName it copies homeMDB, homeMTA and msExchHomeServerName into the
            // fields, so the last matching user decides their values. It also sets m_bUserExist
            // when a nickname equals m_strNsfName.
            try
            {

                // Binds with the process credentials, not the stored user name and password.
                DirectoryEntry objUsers = new DirectoryEntry("LDAP://" + m_strDomainName);
                objUsers.AuthenticationType = AuthenticationTypes.Secure;
                DirectorySearcher objSearchEntry = new DirectorySearcher(objUsers);
                // The same person filter as searchUser.
                objSearchEntry.Filter = ("(&(objectClass=user)(objectcategory=person))");
                SearchResultCollection objCollColl = objSearchEntry.FindAll();

                foreach (SearchResult objResult in objCollColl)
                {
                    DirectoryEntry objDirEntry = objResult.GetDirectoryEntry();
                    if (objDirEntry.Properties["mail"].Value != null)
                    {
                        string strMailBoxName = null;
                        string strMDBPath = null;
                        objDirEntry.Properties["cn"].Value.ToString();

                        strMailBoxName = objDirEntry.Properties["mailNickname"].Value.ToString();
                        strMDBPath = objDirEntry.Properties["homeMDB"].Value.ToString();
                        // Contains is case-sensitive, so the store name must match the homeMDB
                        // text exactly.
                        if (strMDBPath.Contains(m_strMailStoreName))
                        {
                            m_strHomeMDBPath = strMDBPath;
                            m_strHomeMTAPath = objDirEntry.Properties["homeMTA"].Value.ToString();
                            m_strExchHomeServerName = objDirEntry.Properties["msExchHomeServerName"].Value.ToString();
                        }

                        // Only sets the flag to true; it never resets it to false.
                        if (strMailBoxName == m_strNsfName)
                        {
                            m_bUserExist = true;

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class getSystemMailBoxProperties() : " + ex.Message);
                m_objLogFile.Error("Stack Trace ::" + ex.StackTrace);
            }
        }


        #endregion


        #region "Update Status Methods"

        /****************************************************************
        * Function Name	  : addInitialRow
        * Description     : 
        * Date            :	31-May-2011
        ******************************************************************/
        private void addInitialRow(string strMailBoxName)
        {
            // Adds a current-grid row: the mailbox name followed by five pending markers. The
            // update methods later find this row by the name in its first cell.
            try
            {
                // The row name must equal the name passed to the update methods, or their searches
                // will not find it.
                m_objStatusReport.grdvwCurrent.Rows.Add(
                    new object[] { 
                     strMailBoxName, 
                     Resources.pending, 
                     Resources.pending ,
                     Resources.pending ,
                     Resources.pending,
                     Resources.pending 
                    }
                   );
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class addInitialRow() : " + ex.Message);
                m_objLogFile.Error("Stack Trace ::" + ex.StackTrace);
            }
        }
        /****************************************************************
        * Function Name	  : updateStatusBar
        * Description     : Method used to updateStatusBar
        * Date            :	01-June-2011
        ******************************************************************/
        private void updateStatusBar(string p_strStatus)
        {
            // Runs on the form's thread through Invoke with UpdateStatusBar; the copy loops use it
            // to show the duplicate-check and import stages.
            try
            {
                Application.DoEvents();

                // Replaces the whole label text.
                m_objStatusReport.toolStripStatusLabel1.Text = p_strStatus;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class updateStatusBar() : " + ex.Message);
                m_objLogFile.Error("Stack Trace ::" + ex.StackTrace);
            }
        }

        /****************************************************************
        * Function Name	  : updateMailsStatus
        * Description     : Method used to updateStatus
        * Date            :	01-June-2011
        ******************************************************************/
        private void updateMailsStatus(string p_strStatus, string p_strMailboxName)
        {
            // Writes the mail count into column 1 of every current-grid row whose first cell
            // equals the name. Columns 1 to 6 hold mail, contacts, calendar, journal, tasks and
            // notes. A row whose first cell is null throws here, and the rows after it are not
            // updated.
            try
            {
                Application.DoEvents();
                // Every row is checked, so two rows with the same name both get the value.
                foreach (DataGridViewRow row in m_objStatusReport.grdvwCurrent.Rows)
                {
                    // The comparison is ordinal and case-sensitive.
                    if (row.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                        row.Cells[1].Value = p_strStatus;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class updateMailsStatus() : " + ex.Message);
                m_objLogFile.Error("Stack Trace ::" + ex.StackTrace);
            }
        }
        /****************************************************************
        * Function Name	  : updateContactsStatus
        * Description     : Method used to updateStatus
        * Date            :	01-June-2011
        ******************************************************************/
        private void updateContactsStatus(string p_strStatus, string p_strMailboxName)
        {
            try
            {
                Application.DoEvents();
                foreach (DataGridViewRow row in m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (row.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                        // Column 2 holds the contact count.
                        row.Cells[2].Value = p_strStatus;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class updateContactsStatus() : " + ex.Message);
                m_objLogFile.Error("Stack Trace ::" + ex.StackTrace);
            }
        }
        /****************************************************************
        * Function Name	  : updateCalenderStatus
        * Description     : Method used to updateStatus
        * Date            :	01-June-2011
        ******************************************************************/
        private void updateCalenderStatus(string p_strStatus, string p_strMailboxName)
        {
            try
            {
                Application.DoEvents();
                foreach (DataGridViewRow row in m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (row.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                        // Column 3 holds the calendar count.
                        row.Cells[3].Value = p_strStatus;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class updateCalenderStatus() : " + ex.Message);
                m_objLogFile.Error("Stack Trace ::" + ex.StackTrace);
            }
        }
        /****************************************************************
        * Function Name	  : updateJournalStatus
        * Description     : Method used to updateStatus
        * Date            :	01-June-2011
        ******************************************************************/
        private void updateJournalStatus(string p_strStatus, string p_strMailboxName)
        {
            try
            {
                Application.DoEvents();
                foreach (DataGridViewRow row in m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (row.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                        // Column 4 holds the journal count.
                        row.Cells[4].Value = p_strStatus;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class updateJournalStatus() : " + ex.Message);
                m_objLogFile.Error("Stack Trace ::" + ex.StackTrace);
            }
        }
        /****************************************************************
        * Function Name	  : updateTasksStatus
        * Description     : Method used to updateStatus
        * Date            :	01-June-2011
        ******************************************************************/
        private void updateTasksStatus(string p_strStatus, string p_strMailboxName)
        {
            try
            {
                Application.DoEvents();
                foreach (DataGridViewRow row in m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (row.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                        // Column 5 holds the task count.
                        row.Cells[5].Value = p_strStatus;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class updateTasksStatus() : " + ex.Message);
                m_objLogFile.Error("Stack Trace ::" + ex.StackTrace);
            }
        }
        /****************************************************************
        * Function Name	  : updateNotesStatus
        * Description     : Method used to updateStatus
        * Date            :	01-June-2011
        ******************************************************************/
        private void updateNotesStatus(string p_strStatus, string p_strMailboxName)
        {
            try
            {
                Application.DoEvents();
                foreach (DataGridViewRow row in m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (row.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                        // Column 6 holds the note count.
                        row.Cells[6].Value = p_strStatus;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class updateNotesStatus() : " + ex.Message);
                m_objLogFile.Error("Stack Trace ::" + ex.StackTrace);
            }
        }
        #region Other Status
        /// <summary>
        /// Moves the finished row: it adds a completed-grid row with the name and the six counter
        /// values, then removes the row from the current grid.
        /// </summary>
        private void removeRowStatus(string p_strMailboxName)
        {
            try
            {
                Application.DoEvents();
                foreach (DataGridViewRow row in m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (row.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                        // The order here is mail, contacts, calendar, journal, tasks, notes; it is
                        // the same column order the update methods use.
                        m_objStatusReport.grdvwComplete.Rows.Add(
                        new object[] { 
                       p_strMailboxName,
                       m_iMailCnt.ToString(),
                       m_iContactCnt.ToString() ,
                       m_iCalenderCnt.ToString() ,
                       m_iJournalCnt.ToString(),
                       m_iTasksCnt.ToString(),
                       m_iNotesCnt.ToString()
                    }
                   );
                        m_objStatusReport.grdvwCurrent.Rows.Remove(row);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class removeRowStatus() : " + ex.Message);
                m_objLogFile.Error("Stack Trace ::" + ex.StackTrace);
            }
        }
        #endregion

        #endregion

        #region " Methods for Magic Isolator"
        /// <summary>
        /// Walks a backslash-separated path under the given root, looking each level up on the
        /// Exchange session and creating it when the lookup fails, and returns the folder for the
        /// last part. Example: "Inbox\Projects" first resolves or creates Inbox, then Projects
        /// inside it. It returns null if a level cannot be found or created.
        /// </summary>
        private RDOFolder createFolders(RDOFolder p_objRootFolder, string p_strFolderPath, int p_iFolderType)
        {
            // Starts as the root, so an empty path returns the root itself.
            RDOFolder objFolder = null;
            string[] arrFolders = null;
            // The lookup path starts from this fixed prefix, and each part is appended with
            // another backslash.
            string folderpath = @"\\";
            try
            {
                // objFolder is always the parent under which the next part is created.
                objFolder = p_objRootFolder;

                // The parts still hold encoded names, so a %5C inside a name does not split it
                // here.
                arrFolders = p_strFolderPath.Split('\\');

                for (int i = 0; i < arrFolders.Length; i++)
                {
                    m_objCurrFolder = null;
                    string folderName = arrFolders[i].ToString();
                    // The path is extended before the lookup, so at step two it holds both the
                    // first and the second part.
                    folderpath = folderpath + @"\" + folderName;
                    try
                    {
                        // A lookup that throws is treated the same as "not found".
                        m_objCurrFolder = m_objExchSession.GetFolderFromPath(folderpath);
                    }
                    catch (Exception)
                    {
                        m_objCurrFolder = null;
                    }
                    // Only parts that are not found are created; existing ones are reused as they
                    // are.
                    if (m_objCurrFolder == null)
                    {
                        try
                        {
                            // Decodes the name before Add; %25 is decoded last so that other
                            // escapes are not changed by it.
                            folderName = folderName.Replace(@"%5C", "\\");
                            folderName = folderName.Replace(@"%2F", @"/");
                            folderName = folderName.Replace(@"%25", "%");

                            // The new folder gets the type passed in, even when it serves only as
                            // a parent of the target folder.
                            m_objCurrFolder = objFolder.Folders.Add(folderName, p_iFolderType);
                        }
                        catch (Exception ex)
                        {
                            // folderpath is a string, so this calls the (RDOFolder, string,
                            // string) overload, which searches the whole tree below the root and
                            // sets m_objCurrFolder on a match.
                            getFolderInstance(p_objRootFolder, folderName, folderpath);
                            m_objLogFile.Error("ExportToExchangeMailBox class -> createFolders() : ADD Folder: " + ex.Message);
                            m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                        }


                    }
                    // The result of this step becomes the parent for the next part.
                    objFolder = m_objCurrFolder;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class -> createFolders() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
            // Returns whatever the last step left in objFolder; any exception is logged first.
            return objFolder;
        }

        /****************************************************************
        * Function Name	  :	getFolderInstance(RDOFolder p_objFolder, string p_strFolderToSearch, string p_strFolderPath)
        * Description     : 
        * Date            :	20-May-2011
        ******************************************************************/
        public void getFolderInstance(RDOFolder p_objFolder, string p_strFolderToSearch, string p_strFolderPath)
        {
            // Depth-first search below p_objFolder for a folder whose name equals
            // p_strFolderToSearch and whose path, with the mailbox name removed, equals
            // p_strFolderPath, both ignoring case. A match is stored in m_objCurrFolder; the
            // method returns nothing.
            try
            {
                // The child count is read once, and children are indexed from 1.
                int folder = p_objFolder.Folders.Count;
                for (int i = 1; i <= folder; i++)
                {
                    // The cast is needed for FolderPath; a folder that cannot be cast throws and
                    // ends the search at this level.
                    RDOFolder2 objCurrFolder = (RDOFolder2)p_objFolder.Folders[i];
                    string folderPath = objCurrFolder.FolderPath;
                    // Removes every occurrence of the mailbox name from the path before comparing.
                    folderPath = folderPath.Replace(m_objExchMailBox.Name, "");
                    // The break stops only this level's loop; outer levels keep searching and can
                    // replace the match.
                    if ((objCurrFolder.Name.Equals(p_strFolderToSearch, StringComparison.OrdinalIgnoreCase)) && (folderPath.Equals(p_strFolderPath, StringComparison.OrdinalIgnoreCase)))
                    {
                        m_objCurrFolder = objCurrFolder;
                        break;
                    }
                    // Recursion visits every descendant, so a deep tree costs one COM call per
                    // folder.
                    if (objCurrFolder.Folders.Count > 0)
                    {
                        getFolderInstance(objCurrFolder, p_strFolderToSearch, p_strFolderPath);
                    }

                }
            }
            catch (Exception ex)
            {

                m_objLogFile.Error(" ExportToExchangeMailBox -> getFolderInstance() : " + ex.Message);
                m_objLogFile.Error("Stack Trace :: " + ex.StackTrace);
            }
        }


        /// <summary>
        /// Formats date parts as "yyyy-MM-dd HH:mm:ss", or "yyyy-MM-dd" when OnlyDate is true,
        /// padding each part below 10 with one zero. Example: 2012, 4, 5, 9, 3, 7 gives "2012-04-05
        /// 09:03:07". The year is not padded.
        /// </summary>
        private string ANSIDateFormat(int p_iYear, int p_iMonth, int p_iDay, int p_iHr, int p_iMin, int p_iSec, bool OnlyDate)
        {
            int iDay = 0;
            int iMonth = 0;
            int iHours = 0;
            int iMins = 0;
            int iSec = 0;
            string strSec = "";
            string strDay = "";
            string strMonth = "";
            string strYear = "";
            string strHours = "";
            string strMins = "";
            string strDate = "";
            try
            {
                iMonth = p_iMonth;
                iDay = p_iDay;
                iHours = p_iHr;
                iMins = p_iMin;
                iSec = p_iSec;

                strYear = p_iYear.ToString();
                // Padding only checks for values below 10, so values already two digits long, such
                // as 12, are used unchanged.
                if (iMonth < 10)
                    strMonth = "0" + iMonth.ToString();
                else
                    strMonth = iMonth.ToString();

                if (iDay < 10)
                    strDay = "0" + iDay.ToString();
                else
                    strDay = iDay.ToString();

                if (iHours < 10)
                    strHours = "0" + iHours.ToString();
                else
                    strHours = iHours.ToString();

                if ((iMins) < 10)
                    strMins = "0" + iMins.ToString();
                else
                    strMins = iMins.ToString();

                if ((iSec) < 10)
                    strSec = "0" + iSec.ToString();
                else
                    strSec = iSec.ToString();

                StringBuilder objDateBuilder = new StringBuilder(100);

                // The same padded parts serve both formats; OnlyDate just leaves out the time.
                if (OnlyDate)
                    objDateBuilder.AppendFormat("{0}-{1}-{2}", strYear, strMonth, strDay);
                else
                    objDateBuilder.AppendFormat("{0}-{1}-{2} {3}:{4}:{5}", strYear, strMonth, strDay, strHours, strMins, strSec);

                strDate = objDateBuilder.ToString();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToExchangeMailbox class -> ANSIDateFormat() : " + ex.Message);
                m_objLogFile.Error("Stack Trace :: " + ex.StackTrace);
            }

            return strDate;
        }

        /*-------------------------------------------------------------------------------------
         * Function Name :createDateTime
         * Argument      :nil
         * Description   :1)Here we create StartDateTime of Timeline details. i.e :the StartDateTime of class object.
         * Date          :22-06-2012
         --------------------------------------------------------------------------------------*/
        private string createDateTime(int p_iDay, int p_iMonth, int p_iSec, int p_iMin, int p_iHr, int p_iYear)
        {
            // Builds "yyyy-MM-dd HH:mm:ss" from arguments ordered day, month, second, minute,
            // hour, year. When the second is 0, the minute is lowered by one: 5, 4, 0, 30, 9, 2012
            // gives "2012-04-05 09:29:00", while a second of 15 gives "2012-04-05 09:30:15".
            int iDay = 0;
            int iMonth = 0;
            int iHour = 0;
            int iMin = 0;
            int iSec = 0;
            int iYear = 0;

            string strSec = "";
            string strDay = "";
            string strMonth = "";
            string strHour = "";
            string strMin = "";
            string strYear = "";
            string strSTime = "";
            try
            {
                iDay = p_iDay;
                iMonth = p_iMonth;
                iSec = p_iSec;
                iMin = p_iMin;
                iHour = p_iHr;
                strYear = p_iYear.ToString();

                // A positive second keeps the minute as it is.
                if (iSec > 0)
                {
                    iMin = p_iMin;
                    if ((iSec) < 10)
                        strSec = "0" + iSec.ToString();
                    else
                        strSec = iSec.ToString();
                }
                else
                {
                    // A zero second at minute 0 leaves the minute at 0, so 09:00:00 stays
                    // "09:00:00".
                    iMin = p_iMin;
                    // Both the PST side and the Exchange side of a mail key pass through this same
                    // rule, so their keys stay comparable.
                    if (iMin > 0)
                        iMin -= 1;
                    strSec = "0" + iSec.ToString();
                }

                if ((iMin) < 10)
                    strMin = "0" + iMin.ToString();
                else
                    strMin = iMin.ToString();

                if (iHour < 10)
                    strHour = "0" + iHour.ToString();
                else
                    strHour = iHour.ToString();

                if (iDay < 10)
                    strDay = "0" + iDay.ToString();
                else
                    strDay = iDay.ToString();

                if (iMonth < 10)
                    strMonth = "0" + iMonth.ToString();
                else
                    strMonth = iMonth.ToString();

                StringBuilder objDateBuilder = new StringBuilder(100);
                // The hour is not lowered when the minute rolls below 0, because the minute never
                // goes below 0 here.
                objDateBuilder.AppendFormat("{0}-{1}-{2} {3}:{4}:{5}", strYear, strMonth, strDay, strHour, strMin, strSec);
                strSTime = objDateBuilder.ToString();
            }
            catch (Exception x)
            {
                m_objLogFile.Error(DateTime.Now.ToString() + @"ExportToExchangeMailBox    ->  createDateTime    ->  " + x.StackTrace + System.Environment.NewLine + x.Message);
            }
            // An empty string comes back only when formatting throws.
            return strSTime;

        }

        /*-------------------------------------------------------------------------------------
         *Function Name    : createMD5Hash
         *Arguments        : MailItem
         *Description      : Create a MD5 hash string for Item data so that we can matach two 
         *                   items for duplicates on the basis of hash values.
         *Date:            : 15-12-2011
         -------------------------------------------------------------------------------------*/
        private string createMD5Hash(string input)
        {

            // Returns the MD5 digest of the UTF-8 bytes of the input as 32 upper-case hex
            // characters (16 bytes, two characters each). constructStringAndCreateMD5Hash uses it
            // only for the message body.
            MD5 objMd5Hash = MD5.Create();

            // The same text always gives the same bytes, and so the same digest, on both the PST
            // side and the Exchange side.
            byte[] objInput = Encoding.UTF8.GetBytes(input);
            byte[] objHash = objMd5Hash.ComputeHash(objInput);
            StringBuilder objStr = new StringBuilder();

            for (int i = 0; i < objHash.Length; i++)
            {
                // "X2" writes each byte as two upper-case hex digits, e.g. 10 becomes "0A".
                objStr.Append(objHash[i].ToString("X2"));
            }
            return objStr.ToString();
        }

        /************************************************************************************
       * Function Name	: AddPSTStoreToOutlookMails
       * Description	    : Method is for adding PST Store to Outlook use Redemption Dll
       * Parameters	    : 
       * Date			:
       *************************************************************************************/

        private void AddPSTStoreToOutlookMails(string p_strMailboxName)
        {
            try
            {
                // The column is added only once, so a second PST handled by the same instance
                // reuses the table and its keys.
                if (!m_DupItemsDataTable.Columns.Contains("DuplicateStr"))
                    m_DupItemsDataTable.Columns.Add("DuplicateStr", typeof(string));

                // Starts the mail and note pass at the PST's IPM root; subfolders are reached by
                // recursion.
                iteratePSTFolders(m_objSourceStore.IPMRootFolder, p_strMailboxName);

            }
            catch (Exception Ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class  AddPSTStoreToOutlookMails() : " + Ex.Message);
                m_objLogFile.Error("Stack Trace : " + Ex.StackTrace);
            }
        }

        /// <summary>
        /// For each folder at this level it resolves the destination, loads keys for items already
        /// in the destination, and then passes each PST item to PstMailItem. This happens only for
        /// mail and note folders, but the method recurses into every folder's children.
        /// </summary>
        private void iteratePSTFolders(RDOFolder objPstRootFolder, string p_strMailboxName)
        {
            try
            {
                // Folders are read by 1-based index; one that cannot be read is skipped.
                int iFCount = objPstRootFolder.Folders.Count;
                RDOFolder objFolder;
                for (int i = 1; i <= iFCount; i++)
                {
                    objFolder = null;
                    try
                    {
                        // The empty catch lets one unreadable folder leave the rest of the level
                        // unaffected.
                        objFolder = objPstRootFolder.Folders[i];
                    }
                    catch { }
                    if (objFolder != null)
                    {
                        Application.DoEvents();

                        // Cleared so that calculateParentIDofFolder's result alone decides whether
                        // this folder has a destination.
                        m_objDestExchFolder = null;
                        RDOFolder2 objExchFolder2 = null;

                        try
                        {

                            // FolderPath needs RDOFolder2; if the cast fails, the path stays empty
                            // and only a debug message is written.
                            objExchFolder2 = (RDOFolder2)objFolder;
                        }
                        catch (Exception Exc)
                        {
                            m_objLogFile.Debug("Error in typecasting Folder2" + Exc.Message);

                        }
                        string FolderPath = "";

                        try
                        {
                            FolderPath = objExchFolder2.FolderPath;

                        }
                        catch (Exception Exc)
                        {
                            m_objLogFile.Debug("Error in getting Path" + Exc.Message);

                        }
                        // All five alternative-name keys must exist in appSettings; a missing key
                        // makes ToString throw, which ends this level's loop through the outer
                        // catch. An empty value means "no replacement".
                        if (ConfigurationManager.AppSettings["InboxAltName"].ToString() != "")
                        {
                            FolderPath = FolderPath.Replace("Inbox", ConfigurationManager.AppSettings["InboxAltName"].ToString());
                        }
                        if (ConfigurationManager.AppSettings["SentItemsAltName"].ToString() != "")
                        {
                            FolderPath = FolderPath.Replace("Sent Items", ConfigurationManager.AppSettings["SentItemsAltName"].ToString());
                        }
                        if (ConfigurationManager.AppSettings["DraftsAltName"].ToString() != "")
                        {
                            FolderPath = FolderPath.Replace("Drafts", ConfigurationManager.AppSettings["DraftsAltName"].ToString());
                        }
                        if (ConfigurationManager.AppSettings["OutboxAltName"].ToString() != "")
                        {
                            FolderPath = FolderPath.Replace("Outbox", ConfigurationManager.AppSettings["OutboxAltName"].ToString());
                        }
                        if (ConfigurationManager.AppSettings["DeletedAltName"].ToString() != "")
                        {
                            FolderPath = FolderPath.Replace("Deleted Items", ConfigurationManager.AppSettings["DeletedAltName"].ToString());
                        }

                        // Also creates the destination folder when needed, whatever type the
                        // source folder has.
                        calculateParentIDofFolder(objFolder, returnFolderType(objFolder));
                        //if found destination folder
                        if (m_objDestExchFolder != null)
                        {
                            Application.DoEvents();

                            // Other folder types are left to the other passes.
                            switch (objFolder.DefaultItemType)
                            {
                                //copy mails and notes
                                case (int)RdoDefaultItemType.olItemNote:
                                case (int)RdoDefaultItemType.olItemMail:

                                    // Items already in the destination are loaded first, so a PST
                                    // item that matches one of them is treated as a duplicate and
                                    // not copied.
                                    if (m_objDestExchFolder.Items.Count > 0)
                                    {
                                        m_objStatusReport.Invoke(new UpdateStatusBar(updateStatusBar), new object[] { "Checking for duplicates ..." });
                                        // Items.Count is read on every loop test; the list does
                                        // not grow during this loop because nothing is copied yet.
                                        for (int indmaildest = 1; indmaildest <= m_objDestExchFolder.Items.Count; indmaildest++)
                                        {
                                            RDOMail objDestItem = m_objDestExchFolder.Items[indmaildest];
                                            // Each existing item adds its key to the table, even
                                            // if the same key is already there.
                                            ExchangeMailItem(objDestItem);

                                        }
                                        m_objStatusReport.Invoke(new UpdateStatusBar(updateStatusBar), new object[] { "Importing MS Outlook PST file(s) ...." });
                                    }

                                    // Errors on single items are logged, and the loop goes on to
                                    // the next item.
                                    for (int ind = 1; ind <= objFolder.Items.Count; ind++)
                                    {
                                        try
                                        {
                                            objPSTMail = objFolder.Items[ind];
                                            // objPSTMail keeps the item after the call, because it
                                            // is a field.
                                            PstMailItem(objPSTMail, p_strMailboxName);
                                        }
                                        catch (Exception Exe)
                                        {
                                            m_objLogFile.Error("ExportToExchangeMailBox class iteratePSTFolders() : " + Exe.Message);
                                        }
                                    }
                                    break;
                            }
                        }

                        //look into sub folders
                        if (objFolder.Folders.Count > 0)
                        {
                            // Recursion runs for every folder, including ones that were not mail
                            // or note folders.
                            iteratePSTFolders(objFolder, p_strMailboxName);
                        }
                    }



                }
            }
            catch (Exception x)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class iteratePSTFolders() : " + x.Message);
                m_objLogFile.Error("Stack Trace : " + x.StackTrace);
            }
        }
        private string constructStringAndCreateMD5Hash(RDOMail objEmailItem, out string p_folderPath)
        {
            string strToGetMd5Of = "";

            string FolderPath = "";
            try
            {

                string strEmailSubjectChecked;
                string strSenderAddr;
                string strTime = null;



                //Email Subject
                if (string.IsNullOrEmpty(objEmailItem.Subject))
                {
                    strEmailSubjectChecked = "";
                }
                else
                {
                    // The subject is trimmed and all single quotes are removed; quotes in the
                    // sender, by contrast, are doubled.
                    strEmailSubjectChecked = objEmailItem.Subject;
                    strEmailSubjectChecked = strEmailSubjectChecked.Trim();
                    strEmailSubjectChecked = strEmailSubjectChecked.Replace("'", "");
                }
                //Sender email addr
                if (string.IsNullOrEmpty(objEmailItem.SenderEmailAddress))
                {
                    strSenderAddr = "";
                }
                else
                {
                    // Doubling sender quotes changes the stored text, but the PST and Exchange
                    // sides both do it, so their keys still match.
                    strSenderAddr = objEmailItem.SenderEmailAddress;
                    strSenderAddr = strSenderAddr.Replace("'", "''");
                }

                //Email Received Time
                if (objEmailItem.ReceivedTime.ToString() != "")
                {
                    // The received time goes through createDateTime, including its zero-second
                    // rule, e.g. 09:30:00 becomes "09:29:00".
                    strTime = createDateTime(objEmailItem.ReceivedTime.Day, objEmailItem.ReceivedTime.Month, objEmailItem.ReceivedTime.Second, objEmailItem.ReceivedTime.Minute, objEmailItem.ReceivedTime.Hour, objEmailItem.ReceivedTime.Year);
                }
                else
                {
                    strTime = "";
                }

                string strAttachmentNames = "";
                // Attachment names are joined in order with "-" and the trailing "-" is trimmed:
                // "a.pdf-b.doc".
                for (int attInd = 1; attInd <= objEmailItem.Attachments.Count; attInd++)
                {
                    strAttachmentNames = strAttachmentNames + objEmailItem.Attachments[attInd].FileName + "-";
                }
                strAttachmentNames = strAttachmentNames.TrimEnd('-');



                //Get folder path
                FolderPath = ((RDOFolder2)objEmailItem.Parent).FolderPath;
                //16-Apr-2012
                FolderPath = FolderPath.TrimStart('\\');
                // Removes the store or mailbox name from the path, so "\\Personal Folders\Inbox"
                // and "\\Mailbox - Alice\Inbox" both become "\Inbox" and match each other.
                if (FolderPath.IndexOf('\\') > 0)
                {
                    FolderPath = FolderPath.Substring(FolderPath.IndexOf('\\'));
                }

                // Fields are joined with commas without escaping, so commas inside a subject or
                // name shift the boundaries between fields while keeping the whole string
                // comparable.
                strToGetMd5Of = FolderPath.Trim() + "," + strSenderAddr.Trim() + "," + strEmailSubjectChecked.Trim() + "," + strTime.Trim() + "," + objEmailItem.Attachments.Count + "," + strAttachmentNames.Trim();
                // To and CC are added only when they are not null; an empty string still adds a
                // trailing ",".
                if (objEmailItem.To != null)
                {
                    strToGetMd5Of = strToGetMd5Of + "," + objEmailItem.To.Trim().Replace("'", "");
                }
                if (objEmailItem.CC != null)
                {
                    strToGetMd5Of = strToGetMd5Of + "," + objEmailItem.CC.Trim().Replace("'", "");
                }
                if (objEmailItem.Body != null)
                {
                    string strBody = objEmailItem.Body.Trim();

                    // Only the body is hashed, which keeps long bodies out of the key; spaces are
                    // removed first, so text that differs only in spaces hashes the same.
                    strToGetMd5Of = strToGetMd5Of + "," + createMD5Hash(strBody.Replace(" ", string.Empty));
                }

            }
            catch (Exception x)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class constructStringAndCreateMD5Hash() : " + x.Message);
                m_objLogFile.Error("Stack Strace ::" + x.StackTrace);
                p_folderPath = FolderPath;
                // The out parameter is assigned on both paths, so callers always get the path
                // computed so far.
                return strToGetMd5Of;
            }

            p_folderPath = FolderPath;
            return strToGetMd5Of;
        }



        /// <summary>
        /// Copies one PST mail or note item when its key is not yet in the table, then counts it
        /// and records the key. Otherwise, when subject and sender are present, it writes
        /// "folder,subject,sender" to the shared duplicate report.
        /// </summary>
        private void PstMailItem(RDOMail objEmailItem, string p_strMailboxName)
        {

            try
            {
                String strToGetMd5Of = "";

                string FolderPath = "";
                strToGetMd5Of = constructStringAndCreateMD5Hash(objEmailItem, out FolderPath);

                // Quotes are doubled because the key is placed in a single-quoted DataTable filter
                // literal. The Select scans all rows, so each lookup takes time proportional to
                // the number of keys seen so far.
                DataRow[] foundRows = m_DupItemsDataTable.Select("DuplicateStr='" + strToGetMd5Of.Replace("'", "''") + "'");

                // No matching row means the item has not been seen yet.
                if (foundRows.Length < 1)
                {
                    if (strToGetMd5Of != null)
                    {



                        DataRow temprow = m_DupItemsDataTable.NewRow();
                        temprow[0] = strToGetMd5Of;
                        // The key is added only after CopyTo succeeds, so an item whose copy fails
                        // is tried again if an identical item comes later.
                        objEmailItem.CopyTo(m_objDestExchFolder);

                        // The parent folder's type picks the counter, so items in note folders go
                        // to the note column and all others to the mail column.
                        if (((RDOFolder)objEmailItem.Parent).DefaultItemType == (int)RdoDefaultItemType.olItemNote)
                        {
                            m_iNotesCnt++;
                            m_objStatusReport.Invoke(new UpdateNotesDelegate(updateNotesStatus), new object[] { m_iNotesCnt.ToString(), p_strMailboxName });
                        }
                        else
                        {
                            m_iMailCnt++;
                            m_objStatusReport.Invoke(new UpdateMailDelegate(updateMailsStatus), new object[] { m_iMailCnt.ToString(), p_strMailboxName });
                        }
                        // Adding the key after the copy also stops a second identical item in the
                        // same PST from being copied.
                        m_DupItemsDataTable.Rows.Add(temprow);
                    }
                }
                else
                {
                    // Duplicates without a subject or sender are skipped without being reported.
                    if ((objEmailItem.Subject != null) && (objEmailItem.SenderEmailAddress != null))
                    {

                        // lockObject is static, so writers from all instances and threads that use
                        // ImportToMailBoxUsrCntrl.strmWr share the same lock.
                        lock (lockObject)
                        {
                            // The stream is opened and closed elsewhere; this line only appends
                            // one comma-separated line per duplicate.
                            ImportToMailBoxUsrCntrl.strmWr.WriteLine(FolderPath.ToString() + "," + objEmailItem.Subject.ToString() + "," + objEmailItem.SenderEmailAddress);
                        }

                    }
                }
            }
            catch (Exception Ex1)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class PstMailItem() : " + Ex1.Message);
                m_objLogFile.Error("Stack Strace ::" + Ex1.StackTrace);
            }
        }

        /// <summary>
        /// Records the key of an item already in the Exchange destination, so that a matching PST
        /// item is treated as a duplicate. Nothing is copied or counted.
        /// </summary>
        private void ExchangeMailItem(RDOMail objEmailItem)
        {
            try
            {
                String strToGetMd5Of = "";

                string FolderPath = "";
                strToGetMd5Of = constructStringAndCreateMD5Hash(objEmailItem, out FolderPath);

                // Rows are added even when the key is already present; repeated rows do not change
                // the length test in PstMailItem.
                if (strToGetMd5Of != null)
                {
                    DataRow temprow = m_DupItemsDataTable.NewRow();
                    temprow[0] = strToGetMd5Of;
                    m_DupItemsDataTable.Rows.Add(temprow);
                }
            }
            catch (Exception Exd)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class ExchangeMailItem() : " + Exd.Message);
                m_objLogFile.Error("Stack Strace ::" + Exd.StackTrace);
            }
        }

        /************************************************************************************
        * Function Name	: AddPSTStoreToOutlookContact
        * Description	    : Method is for adding PST Store to Outlook use Redemption Dll
        * Parameters	    : 
        * Date			:
        *************************************************************************************/

        private void AddPSTStoreToOutlookContact(string p_strMailboxName)
        {
            // Starts the contact pass at the PST's IPM root.
            try
            {
                // Needs the DuplicateStr column, which the mail pass adds before this pass runs.
                iteratePSTFoldersContact(m_objSourceStore.IPMRootFolder, p_strMailboxName);
            }
            catch (Exception Ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class AddPSTStoreToOutlookContact() : " + Ex.Message);
                m_objLogFile.Error("Stack Trace : " + Ex.StackTrace);
            }
        }

        /// <summary>
        /// Handles only folders whose DefaultItemType is contact, and recurses only into the
        /// subfolders of those folders. A contact folder nested under a folder of another type is
        /// therefore not visited by this pass.
        /// </summary>
        private void iteratePSTFoldersContact(RDOFolder objPstRootFolder, string p_strMailboxName)
        {
            try
            {
                int iFCount = objPstRootFolder.Folders.Count;
                RDOFolder objFolder;
                for (int i = 1; i <= iFCount; i++)
                {
                    objFolder = null;
                    try
                    {
                        objFolder = objPstRootFolder.Folders[i];
                    }
                    catch (Exception)
                    {

                    }
                    if (objFolder != null)
                    {
                        Application.DoEvents();
                        // The type check also limits the recursion below, because the recursive
                        // call sits inside this block.
                        if (objFolder.DefaultItemType == (int)RdoDefaultItemType.olItemContact)
                        {
                            m_objDestExchFolder = null;
                            RDOFolder2 objExchFolder2 = null;

                            try
                            {

                                objExchFolder2 = (RDOFolder2)objFolder;
                            }
                            catch (Exception Exc)
                            {
                                m_objLogFile.Debug("Error in typecasting Folder2" + Exc.Message);

                            }
                            string FolderPath = "";

                            try
                            {
                                FolderPath = objExchFolder2.FolderPath;

                            }
                            catch (Exception Exc)
                            {
                                m_objLogFile.Debug("Error in getting Path" + Exc.Message);
                            }


                            // The ContactAltName key must exist in appSettings; a missing key ends
                            // this level's loop through the outer catch.
                            if (ConfigurationManager.AppSettings["ContactAltName"].ToString() != "")
                            {
                                FolderPath = FolderPath.Replace("Contact", ConfigurationManager.AppSettings["ContactAltName"].ToString());
                            }

                            // Resolves or creates the destination contact folder, which leaves the
                            // result in m_objDestExchFolder.
                            calculateParentIDofFolder(objFolder, returnFolderType(objFolder));
                            //if found destination folder
                            if (m_objDestExchFolder != null)
                            {
                                Application.DoEvents();
                                // Repeats the outer type check, so it is always true at this
                                // point.
                                if (objFolder.DefaultItemType == (int)RdoDefaultItemType.olItemContact)
                                {
                                    // Existing destination contacts are loaded first, so PST
                                    // contacts that match them are skipped.
                                    if (m_objDestExchFolder.Items.Count > 0)
                                    {
                                        m_objStatusReport.Invoke(new UpdateStatusBar(updateStatusBar), new object[] { "Checking for duplicates ..." });
                                        for (int indmaildest = 1; indmaildest <= m_objDestExchFolder.Items.Count; indmaildest++)
                                        {
                                            try
                                            {
                                                RDOMail objDestItem = m_objDestExchFolder.Items[indmaildest];
                                                // An item that is not a contact fails the cast; the
                                                // error is logged and the loop goes on.
                                                ExchangeContactItem((RDOContactItem)objDestItem);
                                            }
                                            catch (Exception Exe)
                                            {
                                                m_objLogFile.Error("ExportToExchangeMailBox class iteratePSTFoldersContact() : " + Exe.Message);
                                            }
                                        }
                                        m_objStatusReport.Invoke(new UpdateStatusBar(updateStatusBar), new object[] { "Importing MS Outlook PST file(s) ...." });
                                    }
                                    // Each PST contact is checked against the table and copied if
                                    // it is new.
                                    for (int ind = 1; ind <= objFolder.Items.Count; ind++)
                                    {
                                        try
                                        {
                                            objPSTMail = objFolder.Items[ind];
                                            // Errors, including cast failures, are logged per
                                            // item.
                                            PstContactItem((RDOContactItem)objPSTMail, p_strMailboxName);
                                        }
                                        catch (Exception Exe)
                                        {
                                            m_objLogFile.Error("ExportToExchangeMailBox class iteratePSTFoldersContact() : " + Exe.Message);
                                        }
                                    }
                                }
                            }

                            //look into sub folders
                            if (objFolder.Folders.Count > 0)
                            {
                                // Only contact folders reach this recursion.
                                iteratePSTFoldersContact(objFolder, p_strMailboxName);
                            }
                        }
                    }
                }
            }
            catch (Exception x)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class iteratePSTFoldersContact() : " + x.Message);
                m_objLogFile.Error("Stack Trace : " + x.StackTrace);
            }


        }

        private void PstContactItem(RDOContactItem rdoContact, string p_strMailboxName)
        {
            string strToGetMd5Of;
            string FolderPath;
            string strFullName = "";
            string strEmail = "";
            string strFileAs = "";

            if (string.IsNullOrEmpty(rdoContact.FullName))
            {
                strFullName = "";
            }
            else
            {
                strFullName = rdoContact.FullName;
                // Quotes are doubled in each field before the key is assembled; the Exchange side
                // does the same, so matching keys stay equal.
                strFullName = strFullName.Replace("'", "''");
            }
            if (string.IsNullOrEmpty(rdoContact.Email1Address))
            {
                strEmail = "";
            }
            else
            {
                strEmail = rdoContact.Email1Address;
                strEmail = strEmail.Replace("'", "''");
            }
            if (string.IsNullOrEmpty(rdoContact.FileAs))
            {
                strFileAs = "";
            }
            else
            {
                strFileAs = rdoContact.FileAs;
                strFileAs = strFileAs.Replace("'", "''");
            }

            //16-Apr-2012

            FolderPath = ((RDOFolder2)rdoContact.Parent).FolderPath;
            // Same relative-path rule as for mail: the first path element (store or mailbox name)
            // is removed.
            FolderPath = FolderPath.TrimStart('\\');

            if (FolderPath.IndexOf('\\') > 0)
            {
                FolderPath = FolderPath.Substring(FolderPath.IndexOf('\\'));
            }



            // FileAs often contains a comma, e.g. "Lee, Ann", which simply becomes part of the key
            // text.
            strToGetMd5Of = FolderPath + "," + strFullName.Trim() + "," + strEmail.Trim() + "," + strFileAs.Trim();
            // The table stores this form; the next line doubles quotes once more only for the
            // filter literal.
            string strTemp = strToGetMd5Of;
            // Doubling again means a stored "O''Brien" is queried as 'O''''Brien', which the
            // filter reads back as O''Brien.
            strToGetMd5Of = strToGetMd5Of.Replace("'", "''");
            // Keys from other item types share the column but differ in their fields, so a match
            // here in practice comes from a contact in the same relative folder.
            DataRow[] foundRows = m_DupItemsDataTable.Select("DuplicateStr='" + strToGetMd5Of + "'");
            if (foundRows.Length < 1)
            {
                if (strToGetMd5Of != null)
                {
                    DataRow temprow = m_DupItemsDataTable.NewRow();
                    temprow[0] = strTemp;
                    // Copied before the key is recorded, so a failed copy leaves no key behind.
                    rdoContact.CopyTo(m_objDestExchFolder);
                    m_iContactCnt++;
                    m_objStatusReport.Invoke(new UpdateContactDelegate(updateContactsStatus), new object[] { m_iContactCnt.ToString(), p_strMailboxName });
                    // The return exits at once; the duplicate branch is never reached for a copied
                    // contact.
                    m_DupItemsDataTable.Rows.Add(temprow);
                    return;
                }
            }
            else
            {
                // Reads Subject and SenderEmailAddress from the contact; if either is null,
                // nothing is reported.
                if ((rdoContact.Subject != null) && (rdoContact.SenderEmailAddress != null))
                {

                    lock (lockObject)
                    {
                        ImportToMailBoxUsrCntrl.strmWr.WriteLine(FolderPath.ToString() + "," + rdoContact.Subject.ToString() + "," + rdoContact.SenderEmailAddress);
                    }

                }
            }

        }

        /// <summary>
        /// Builds the same key as PstContactItem for a contact already in the destination and adds
        /// it to the table without copying or counting.
        /// </summary>
        private void ExchangeContactItem(RDOContactItem rdoContact)
        {
            string strFullName = "";
            string strEmail = "";
            string strFileAs = "";
            string strToGetMd5Of;
            if (string.IsNullOrEmpty(rdoContact.FullName))
            {
                strFullName = "";
            }
            else
            {
                strFullName = rdoContact.FullName;
                strFullName = strFullName.Replace("'", "''");
            }
            if (string.IsNullOrEmpty(rdoContact.Email1Address))
            {
                strEmail = "";
            }
            else
            {
                strEmail = rdoContact.Email1Address;
                strEmail = strEmail.Replace("'", "''");
            }
            if (string.IsNullOrEmpty(rdoContact.FileAs))
            {
                strFileAs = "";
            }
            else
            {
                strFileAs = rdoContact.FileAs;
                strFileAs = strFileAs.Replace("'", "''");
            }

            //16-Apr-2012
            string FolderPath = ((RDOFolder2)rdoContact.Parent).FolderPath;
            FolderPath = FolderPath.TrimStart('\\');

            if (FolderPath.IndexOf('\\') > 0)
            {
                FolderPath = FolderPath.Substring(FolderPath.IndexOf('\\'));
            }



            // Has to match PstContactItem's key format exactly, or existing contacts would not be
            // recognised.
            strToGetMd5Of = FolderPath + "," + strFullName.Trim() + "," + strEmail.Trim() + "," + strFileAs.Trim();
            string strTemp = strToGetMd5Of;
            strToGetMd5Of = strToGetMd5Of.Replace("'", "''");
            DataRow[] foundRows = m_DupItemsDataTable.Select("DuplicateStr='" + strToGetMd5Of + "'");
            if (strToGetMd5Of != null)
            {
                DataRow temprow = m_DupItemsDataTable.NewRow();
                temprow[0] = strTemp;
                // Stores the key with quotes doubled once, the same form PstContactItem stores.
                m_DupItemsDataTable.Rows.Add(temprow);
            }

        }
        /************************************************************************************
       * Function Name	: AddPSTStoreToOutlookJournal
       * Description	    : Method is for adding PST Store to Outlook use Redemption Dll
       * Parameters	    : 
       * Date			:
       *************************************************************************************/

        private void AddPSTStoreToOutlookJournal(string p_strMailboxName)
        {
            // Starts the journal pass at the PST's IPM root.
            try
            {
                iteratePSTFoldersJournal(m_objSourceStore.IPMRootFolder, p_strMailboxName);
            }
            catch (Exception Ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class  AddPSTStoreToOutlookJournal() : " + Ex.Message);
                m_objLogFile.Error("Stack Strace : " + Ex.StackTrace);
            }
        }

        /// <summary>
        /// Visits every folder and recurses into all subfolders, and calls
        /// calculateParentIDofFolder for each of them, so this pass resolves or creates destination
        /// folders of every type; items are copied only from journal folders.
        /// </summary>
        private void iteratePSTFoldersJournal(RDOFolder objPstRootFolder, string p_strMailboxName)
        {
            try
            {
                int iFCount = objPstRootFolder.Folders.Count;
                RDOFolder objFolder;
                for (int i = 1; i <= iFCount; i++)
                {
                    objFolder = null;
                    try
                    {
                        // A folder that cannot be read is skipped.
                        objFolder = objPstRootFolder.Folders[i];
                    }
                    catch (Exception)
                    {

                    }
                    if (objFolder != null)
                    {
                        Application.DoEvents();
                        // Cleared for every folder, because destination resolution runs for every
                        // folder in this pass.
                        m_objDestExchFolder = null;

                        RDOFolder2 objExchFolder2 = null;

                        try
                        {

                            objExchFolder2 = (RDOFolder2)objFolder;
                        }
                        catch (Exception Exc)
                        {
                            m_objLogFile.Debug("Error in typecasting Folder2" + Exc.Message);

                        }
                        string FolderPath = "";

                        try
                        {
                            FolderPath = objExchFolder2.FolderPath;

                        }
                        catch (Exception Exc)
                        {
                            m_objLogFile.Debug("Error in getting Path" + Exc.Message);
                        }


                        // The JournalAltName key must exist in appSettings.
                        if (ConfigurationManager.AppSettings["JournalAltName"].ToString() != "")
                        {
                            FolderPath = FolderPath.Replace("Journal", ConfigurationManager.AppSettings["JournalAltName"].ToString());
                        }

                        // Runs before the type check, unlike the contact, calendar and task
                        // passes.
                        calculateParentIDofFolder(objFolder, returnFolderType(objFolder));
                        //if found destination folder
                        if (m_objDestExchFolder != null)
                        {
                            Application.DoEvents();
                            // Only journal folders go on to the duplicate check and copy.
                            if (objFolder.DefaultItemType == (int)RdoDefaultItemType.olItemJournal)
                            {
                                if (m_objDestExchFolder.Items.Count > 0)
                                {
                                    m_objStatusReport.Invoke(new UpdateStatusBar(updateStatusBar), new object[] { "Checking for duplicates ..." });
                                    for (int indmaildest = 1; indmaildest <= m_objDestExchFolder.Items.Count; indmaildest++)
                                    {
                                        RDOMail objDestItem = m_objDestExchFolder.Items[indmaildest];
                                        ExchangeJournalItem((RDOJournalItem)objDestItem);

                                    }

                                    m_objStatusReport.Invoke(new UpdateStatusBar(updateStatusBar), new object[] { "Importing MS Outlook PST file(s) ...." });
                                }
                                // The item loop has no try of its own, so one item that fails
                                // (cast or start date) ends this level's loop through the outer
                                // catch.
                                for (int ind = 1; ind <= objFolder.Items.Count; ind++)
                                {
                                    objPSTMail = objFolder.Items[ind];
                                    // A non-journal item in a journal folder fails the cast and
                                    // stops the loop.
                                    PstJournalItem((RDOJournalItem)objPSTMail, p_strMailboxName);
                                }
                            }
                        }

                        //look into sub folders
                        if (objFolder.Folders.Count > 0)
                        {
                            // Recursion covers every folder's children in this pass.
                            iteratePSTFoldersJournal(objFolder, p_strMailboxName);
                        }
                    }



                }
            }
            catch (Exception x)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class iteratePSTFoldersJournal() : " + x.Message);
                m_objLogFile.Error("Stack Trace : " + x.StackTrace);
            }

        }

        /// <summary>
        /// Builds the journal key from the relative folder path, subject, entry type and start
        /// time, then copies the entry if the key is new or reports it. Example:
        /// "\Journal,Call,Phone call,2012-04-05 09:30:00".
        /// </summary>
        private void PstJournalItem(RDOJournalItem objJournalItem, string p_strMailboxName)
        {

            string FolderPath;
            string strSub = "";
            string strType = "";
            string strTime = "";
            if (string.IsNullOrEmpty(objJournalItem.Subject))
            {
                strSub = "";
            }
            else
            {

                strSub = objJournalItem.Subject;
                strSub = strSub.Replace("'", "''");
            }
            if (string.IsNullOrEmpty(objJournalItem.Type))
            {
                strType = "";
            }
            else
            {
                strType = objJournalItem.Type;
            }
            // Reads the start time through a nullable; a missing value would throw on .Value.
            Nullable<DateTime> dtStart = objJournalItem.Start;
            DateTime eTime = dtStart.Value.AddSeconds(0000);
            // The start time is formatted with ANSIDateFormat, so seconds are kept as they are,
            // unlike in the mail key.
            strTime = ANSIDateFormat(eTime.Year, eTime.Month, eTime.Day, eTime.Hour, eTime.Minute, eTime.Second, false);

            //16-Apr
            string strToGetMd5Of;
            // Same relative-path rule as the other item types.
            FolderPath = ((RDOFolder2)objJournalItem.Parent).FolderPath;
            FolderPath = FolderPath.TrimStart('\\');

            if (FolderPath.IndexOf('\\') > 0)
            {
                FolderPath = FolderPath.Substring(FolderPath.IndexOf('\\'));
            }

            // The entry type is not quote-escaped before joining; the whole key is escaped once
            // more below for the filter.
            strToGetMd5Of = FolderPath + "," + strSub.Trim() + "," + strType.Trim() + "," + strTime;
            string strTemp = strToGetMd5Of;
            // The table stores the form before this extra escaping; only the filter string uses
            // the doubled form.
            strToGetMd5Of = strToGetMd5Of.Replace("'", "''");
            DataRow[] foundRows = m_DupItemsDataTable.Select("DuplicateStr='" + strToGetMd5Of + "'");

            if (foundRows.Length < 1)
            {
                if (strToGetMd5Of != null)
                {

                    DataRow temprow = m_DupItemsDataTable.NewRow();
                    temprow[0] = strTemp;
                    // Copied before the key is recorded; a failed copy throws to the caller and
                    // leaves no key.
                    objJournalItem.CopyTo(m_objDestExchFolder);
                    m_iJournalCnt++;
                    m_objStatusReport.Invoke(new UpdateJournalDelegate(updateJournalStatus), new object[] { m_iJournalCnt.ToString(), p_strMailboxName });
                    m_DupItemsDataTable.Rows.Add(temprow);
                    return;
                }
            }
            else
            {
                // Journal duplicates are reported only when both Subject and SenderEmailAddress
                // are present.
                if ((objJournalItem.Subject != null) && (objJournalItem.SenderEmailAddress != null))
                {
                    lock (lockObject)
                    {
                        ImportToMailBoxUsrCntrl.strmWr.WriteLine(FolderPath.ToString() + "," + objJournalItem.Subject.ToString() + "," + objJournalItem.SenderEmailAddress);
                    }

                }
            }

        }

        /// <summary>
        /// Builds the same key as PstJournalItem for an entry already in the destination and
        /// records it without copying or counting.
        /// </summary>
        private void ExchangeJournalItem(RDOJournalItem objJournalItem)
        {
            string strSub = "";
            string strType = "";
            string strTime = "";

            if (string.IsNullOrEmpty(objJournalItem.Subject))
            {
                strSub = "";
            }
            else
            {

                strSub = objJournalItem.Subject;
                strSub = strSub.Replace("'", "''");
            }
            if (string.IsNullOrEmpty(objJournalItem.Type))
            {
                strType = "";
            }
            else
            {
                strType = objJournalItem.Type;
            }

            Nullable<DateTime> dtStart = objJournalItem.Start;
            DateTime eTime = dtStart.Value.AddSeconds(0000);
            strTime = ANSIDateFormat(eTime.Year, eTime.Month, eTime.Day, eTime.Hour, eTime.Minute, eTime.Second, false);

            //16-Apr-2012
            string FolderPath;
            string strToGetMd5Of;
            FolderPath = ((RDOFolder2)objJournalItem.Parent).FolderPath;
            FolderPath = FolderPath.TrimStart('\\');

            if (FolderPath.IndexOf('\\') > 0)
            {
                FolderPath = FolderPath.Substring(FolderPath.IndexOf('\\'));
            }


            // Has to match PstJournalItem's key format field for field.
            strToGetMd5Of = FolderPath + "," + strSub.Trim() + "," + strType.Trim() + "," + strTime;
            string strTemp = strToGetMd5Of;
            strToGetMd5Of = strToGetMd5Of.Replace("'", "''");
            DataRow[] foundRows = m_DupItemsDataTable.Select("DuplicateStr='" + strToGetMd5Of + "'");
            if (strToGetMd5Of != null)
            {
                DataRow temprow = m_DupItemsDataTable.NewRow();
                temprow[0] = strTemp;

                // Stores the key with single doubling, as PstJournalItem does.
                m_DupItemsDataTable.Rows.Add(temprow);
            }

        }
        /************************************************************************************
       * Function Name	: AddPSTStoreToOutlookCalender
       * Description	    : Method is for adding PST Store to Outlook use Redemption Dll
       * Parameters	    : 
       * Date			:
       *************************************************************************************/

        private void AddPSTStoreToOutlookCalender(string p_strMailboxName)
        {
            // Starts the calendar pass at the PST's IPM root.
            try
            {
                iteratePSTFoldersCalender(m_objSourceStore.IPMRootFolder, p_strMailboxName);
            }
            catch (Exception Ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class AddPSTStoreToOutlookCalender() : " + Ex.Message);
                m_objLogFile.Error("Stack Trace : " + Ex.StackTrace);
            }
        }

        /// <summary>
        /// Handles only calendar folders and recurses only inside them, so a calendar folder under
        /// a folder of another type is not visited. Item loops have no per-item try, so one failing
        /// item ends that level's loop.
        /// </summary>
        private void iteratePSTFoldersCalender(RDOFolder objPstRootFolder, string p_strMailboxName)
        {
            try
            {
                int iFCount = objPstRootFolder.Folders.Count;
                RDOFolder objFolder;
                for (int i = 1; i <= iFCount; i++)
                {
                    objFolder = null;
                    try
                    {
                        objFolder = objPstRootFolder.Folders[i];
                    }
                    catch (Exception)
                    {

                    }
                    if (objFolder != null)
                    {
                        Application.DoEvents();
                        // The type check also limits the recursion, which sits inside this block.
                        if (objFolder.DefaultItemType == (int)RdoDefaultItemType.olItemCalendar)
                        {
                            m_objDestExchFolder = null;

                            RDOFolder2 objExchFolder2 = null;

                            try
                            {

                                objExchFolder2 = (RDOFolder2)objFolder;
                            }
                            catch (Exception Exc)
                            {
                                m_objLogFile.Debug("Error in typecasting Folder2" + Exc.Message);

                            }
                            string FolderPath = "";

                            try
                            {
                                FolderPath = objExchFolder2.FolderPath;

                            }
                            catch (Exception Exc)
                            {
                                m_objLogFile.Debug("Error in getting Path" + Exc.Message);
                            }


                            // The CalenderAltName key must exist in appSettings; a missing key
                            // ends this level's loop through the outer catch.
                            if (ConfigurationManager.AppSettings["CalenderAltName"].ToString() != "")
                            {
                                FolderPath = FolderPath.Replace("Calender", ConfigurationManager.AppSettings["CalenderAltName"].ToString());
                            }

                            // Resolves or creates the destination calendar folder.
                            calculateParentIDofFolder(objFolder, returnFolderType(objFolder));
                            //if found destination folder
                            if (m_objDestExchFolder != null)
                            {
                                Application.DoEvents();
                                if (objFolder.DefaultItemType == (int)RdoDefaultItemType.olItemCalendar)
                                {
                                    // Existing appointments are loaded first, so matching PST
                                    // appointments are skipped.
                                    if (m_objDestExchFolder.Items.Count > 0)
                                    {
                                        m_objStatusReport.Invoke(new UpdateStatusBar(updateStatusBar), new object[] { "Checking for duplicates ..." });
                                        for (int indmaildest = 1; indmaildest <= m_objDestExchFolder.Items.Count; indmaildest++)
                                        {
                                            RDOMail objDestItem = m_objDestExchFolder.Items[indmaildest];
                                            ExchangeCalenderItem((RDOAppointmentItem)objDestItem);

                                        }
                                        m_objStatusReport.Invoke(new UpdateStatusBar(updateStatusBar), new object[] { "Importing MS Outlook PST file(s) ...." });
                                    }
                                    // Every item is cast to an appointment; a failed cast ends the
                                    // loop for this folder.
                                    for (int ind = 1; ind <= objFolder.Items.Count; ind++)
                                    {
                                        objPSTMail = objFolder.Items[ind];
                                        PstCalenderItem((RDOAppointmentItem)objPSTMail, p_strMailboxName);
                                    }
                                }
                            }

                            //look into sub folders
                            if (objFolder.Folders.Count > 0)
                            {
                                // Only calendar folders reach this recursion.
                                iteratePSTFoldersCalender(objFolder, p_strMailboxName);
                            }
                        }
                    }
                }
            }
            catch (Exception x)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class iteratePSTFoldersCalender() : " + x.Message);
                m_objLogFile.Error("Stack Trace : " + x.StackTrace);
            }


        }

        /// <summary>
        /// Builds the calendar key from the relative folder path, location, start time and subject,
        /// then copies the appointment if the key is new or reports it. Example: "\Calendar,Room
        /// 4,2012-04-05 09:30:00,Review".
        /// </summary>
        private void PstCalenderItem(RDOAppointmentItem objCalenderItem, string p_strMailboxName)
        {
            string FolderPath;
            string strSub = null;
            string strLocation = null;
            string strTime;


            if (string.IsNullOrEmpty(objCalenderItem.Subject))
            {
                strSub = "";
            }
            else
            {

                strSub = objCalenderItem.Subject;
                strSub = strSub.Trim();
                strSub = strSub.Replace("'", "''");
            }

            if (string.IsNullOrEmpty(objCalenderItem.Location))
            {
                strLocation = "";
            }
            else
            {

                strLocation = objCalenderItem.Location;
                strLocation = strLocation.Replace("'", "''");
            }

            // The start time is formatted to the second, so appointments that differ only in
            // seconds get different keys.
            Nullable<DateTime> dtStart = objCalenderItem.Start;
            strTime = ANSIDateFormat(dtStart.Value.Year, dtStart.Value.Month, dtStart.Value.Day, dtStart.Value.Hour, dtStart.Value.Minute, dtStart.Value.Second, false);

            //16-Apr
            string strToGetMd5Of;
            FolderPath = ((RDOFolder2)objCalenderItem.Parent).FolderPath;
            FolderPath = FolderPath.TrimStart('\\');

            if (FolderPath.IndexOf('\\') > 0)
            {
                FolderPath = FolderPath.Substring(FolderPath.IndexOf('\\'));
            }

            // The subject is placed last here; its order in the key is different from the other
            // item types.
            strToGetMd5Of = FolderPath + "," + strLocation + "," + strTime + "," + strSub.Trim();
            string strTemp = strToGetMd5Of;
            strToGetMd5Of = strToGetMd5Of.Replace("'", "''");
            // Filters on the doubled-quote form, while the table stores strTemp.
            DataRow[] foundRows = m_DupItemsDataTable.Select("DuplicateStr='" + strToGetMd5Of + "'");
            if (foundRows.Length < 1)
            {
                if (strToGetMd5Of != null)
                {

                    DataRow temprow = m_DupItemsDataTable.NewRow();
                    temprow[0] = strTemp;
                    // Copied before the key is recorded; if the copy fails, the error goes to the
                    // caller and no key is stored.
                    objCalenderItem.CopyTo(m_objDestExchFolder);
                    m_iCalenderCnt++;
                    m_objStatusReport.Invoke(new UpdateCalenderDelegate(updateCalenderStatus), new object[] { m_iCalenderCnt.ToString(), p_strMailboxName });
                    m_DupItemsDataTable.Rows.Add(temprow);
                    return;
                }
            }
            else
            {

                // Appointment duplicates are reported only when both Subject and
                // SenderEmailAddress are present.
                if ((objCalenderItem.Subject != null) && (objCalenderItem.SenderEmailAddress != null))
                {
                    lock (lockObject)
                    {
                        ImportToMailBoxUsrCntrl.strmWr.WriteLine(FolderPath.ToString() + "," + objCalenderItem.Subject.ToString() + "," + objCalenderItem.SenderEmailAddress);
                    }

                }
            }


        }

        /// <summary>
        /// Builds the same key as PstCalenderItem for an appointment already in the destination and
        /// records it without copying or counting.
        /// </summary>
        private void ExchangeCalenderItem(RDOAppointmentItem objCalenderItem)
        {
            string strSub = null;
            string strLocation = null;
            string strTime;


            if (string.IsNullOrEmpty(objCalenderItem.Subject))
            {
                strSub = "";
            }
            else
            {

                strSub = objCalenderItem.Subject;
                strSub = strSub.Trim();
                strSub = strSub.Replace("'", "''");
            }

            if (string.IsNullOrEmpty(objCalenderItem.Location))
            {
                strLocation = "";
            }
            else
            {

                strLocation = objCalenderItem.Location;
                strLocation = strLocation.Replace("'", "''");
            }

            Nullable<DateTime> dtStart = objCalenderItem.Start;
            strTime = ANSIDateFormat(dtStart.Value.Year, dtStart.Value.Month, dtStart.Value.Day, dtStart.Value.Hour, dtStart.Value.Minute, dtStart.Value.Second, false);

            //16-Apr
            string strToGetMd5Of;
            string FolderPath = ((RDOFolder2)objCalenderItem.Parent).FolderPath;
            FolderPath = FolderPath.TrimStart('\\');

            if (FolderPath.IndexOf('\\') > 0)
            {
                FolderPath = FolderPath.Substring(FolderPath.IndexOf('\\'));
            }
            // Has to match PstCalenderItem's field order exactly: path, location, time, subject.
            strToGetMd5Of = FolderPath + "," + strLocation + "," + strTime + "," + strSub.Trim();
            string strTemp = strToGetMd5Of;
            strToGetMd5Of = strToGetMd5Of.Replace("'", "''");
            DataRow[] foundRows = m_DupItemsDataTable.Select("DuplicateStr='" + strToGetMd5Of + "'");
            if (strToGetMd5Of != null)
            {

                DataRow temprow = m_DupItemsDataTable.NewRow();
                temprow[0] = strTemp;
                // Stores the key with single doubling, as PstCalenderItem does.
                m_DupItemsDataTable.Rows.Add(temprow);
            }


        }
        /************************************************************************************
      * Function Name	: AddPSTStoreToOutlookTasks
      * Description	    : Method is for adding PST Store to Outlook use Redemption Dll
      * Parameters	    : 
      * Date			:
      *************************************************************************************/

        private void AddPSTStoreToOutlookTasks(string p_strPstPath, string p_strMailboxName)
        {
            // Re-attaches the PST before the task pass, so the walk starts from a freshly opened
            // store. If Remove or AddPSTStore throws, the whole pass is skipped and only logged.
            try
            {
                // Remove detaches the store from the profile; the old wrapper is replaced on the
                // next line.
                m_objSourceStore.Remove();
                // Same arguments as the first attach in importPstFile; the new store becomes
                // m_objSourceStore, which releaseResources later removes.
                m_objSourceStore = m_objRdoSession.Stores.AddPSTStore(p_strPstPath, (int)rdoStoreType.olStoreDefault, "");
                // The walk starts at the newly attached store's IPM root.
                iteratePSTFoldersTasks(m_objSourceStore.IPMRootFolder, p_strMailboxName);
            }
            catch (Exception Ex)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class AddPSTStoreToOutlookTasks() : " + Ex.Message);
                m_objLogFile.Error("Stack Trace : " + Ex.StackTrace);
            }
        }

        /// <summary>
        /// Handles only task folders and recurses only inside them. Item loops have no per-item
        /// try, so one failing item ends that level's loop through the outer catch.
        /// </summary>
        private void iteratePSTFoldersTasks(RDOFolder objPstRootFolder, string p_strMailboxName)
        {
            try
            {
                int iFCount = objPstRootFolder.Folders.Count;
                RDOFolder objFolder;
                for (int i = 1; i <= iFCount; i++)
                {
                    objFolder = null;
                    try
                    {
                        objFolder = objPstRootFolder.Folders[i];
                    }
                    catch (Exception)
                    {

                    }
                    if (objFolder != null)
                    {
                        Application.DoEvents();
                        // The type check also limits recursion to the subfolders of task folders.
                        if (objFolder.DefaultItemType == (int)RdoDefaultItemType.olItemTask)
                        {
                            m_objDestExchFolder = null;

                            RDOFolder2 objExchFolder2 = null;
                            try
                            {

                                objExchFolder2 = (RDOFolder2)objFolder;
                            }
                            catch (Exception Exc)
                            {
                                m_objLogFile.Debug("Error in typecasting Folder2" + Exc.Message);

                            }
                            string FolderPath = "";

                            try
                            {
                                FolderPath = objExchFolder2.FolderPath;

                            }
                            catch (Exception Exc)
                            {
                                m_objLogFile.Debug("Error in getting Path" + Exc.Message);
                            }


                            // The TasksAltName key must exist in appSettings.
                            if (ConfigurationManager.AppSettings["TasksAltName"].ToString() != "")
                            {
                                FolderPath = FolderPath.Replace("Tasks", ConfigurationManager.AppSettings["TasksAltName"].ToString());
                            }

                            // Resolves or creates the destination task folder.
                            calculateParentIDofFolder(objFolder, returnFolderType(objFolder));
                            //if found destination folder
                            if (m_objDestExchFolder != null)
                            {
                                Application.DoEvents();
                                if (objFolder.DefaultItemType == (int)RdoDefaultItemType.olItemTask)
                                {
                                    if (m_objDestExchFolder.Items.Count > 0)
                                    {
                                        m_objStatusReport.Invoke(new UpdateStatusBar(updateStatusBar), new object[] { "Checking for duplicates ..." });
                                        for (int indmaildest = 1; indmaildest <= m_objDestExchFolder.Items.Count; indmaildest++)
                                        {
                                            RDOMail objDestItem = m_objDestExchFolder.Items[indmaildest];
                                            ExchangeTasksItem((RDOTaskItem)objDestItem);

                                        }
                                        m_objStatusReport.Invoke(new UpdateStatusBar(updateStatusBar), new object[] { "Importing MS Outlook PST file(s) ...." });
                                    }
                                    // Existing destination tasks were loaded just before, so PST
                                    // tasks that match them are reported and not copied.
                                    for (int ind = 1; ind <= objFolder.Items.Count; ind++)
                                    {
                                        objPSTMail = objFolder.Items[ind];
                                        PstTasksItem((RDOTaskItem)objPSTMail, p_strMailboxName);
                                    }
                                }
                            }

                            //look into sub folders
                            if (objFolder.Folders.Count > 0)
                            {
                                // Only task folders reach this recursion.
                                iteratePSTFoldersTasks(objFolder, p_strMailboxName);
                            }
                        }
                    }
                }
            }
            catch (Exception x)
            {
                m_objLogFile.Error("ExportToExchangeMailBox class iteratePSTFoldersTasks() : " + x.Message);
                m_objLogFile.Error("Stack Trace : " + x.StackTrace);
            }


        }

        /// <summary>
        /// Builds the task key from the relative folder path, subject, categories, owner and start
        /// date, then copies the task if the key is new or reports it. Example:
        /// "\Tasks,Report,Work,Alice,2012-04-05 00:00:00".
        /// </summary>
        private void PstTasksItem(RDOTaskItem rdoTask, string p_strMailboxName)
        {
            string FolderPath;
            string strSub = "";
            string strCat = "";
            string strOwner = "";
            string strTime = "";
            if (string.IsNullOrEmpty(rdoTask.Subject))
            {
                strSub = "";
            }
            else
            {
                strSub = rdoTask.Subject;
                strSub = strSub.Replace("'", "''");
            }
            // Categories and Owner are used without quote doubling; the key is escaped as a whole
            // for the filter below.
            if (string.IsNullOrEmpty(rdoTask.Categories))
            {
                strCat = "";
            }
            else
            {
                strCat = rdoTask.Categories;
            }
            if (string.IsNullOrEmpty(rdoTask.Owner))
            {
                strOwner = "";
            }
            else
            {
                strOwner = rdoTask.Owner;
            }
            // StartDate is read through a nullable, so a task without a start date throws on
            // .Value and ends the caller's loop.
            Nullable<DateTime> dtStart = rdoTask.StartDate;
            DateTime eTime = dtStart.Value.AddSeconds(0000);
            strTime = ANSIDateFormat(eTime.Year, eTime.Month, eTime.Day, eTime.Hour, eTime.Minute, eTime.Second, false);

            //16-Apr
            string strToGetMd5Of;
            FolderPath = ((RDOFolder2)rdoTask.Parent).FolderPath;
            FolderPath = FolderPath.TrimStart('\\');

            if (FolderPath.IndexOf('\\') > 0)
            {
                FolderPath = FolderPath.Substring(FolderPath.IndexOf('\\'));
            }


            // The start date is last, formatted by ANSIDateFormat to the second.
            strToGetMd5Of = FolderPath + "," + strSub.Trim() + "," + strCat.Trim() + "," + strOwner.Trim() + "," + strTime;
            string strTemp = strToGetMd5Of;
            strToGetMd5Of = strToGetMd5Of.Replace("'", "''");
            DataRow[] foundRows = m_DupItemsDataTable.Select("DuplicateStr='" + strToGetMd5Of + "'");
            if (foundRows.Length < 1)
            {
                if (strToGetMd5Of != null)
                {

                    DataRow temprow = m_DupItemsDataTable.NewRow();
                    temprow[0] = strTemp;
                    // Copied before the key is recorded, like the other item types.
                    rdoTask.CopyTo(m_objDestExchFolder);
                    m_iTasksCnt++;
                    m_objStatusReport.Invoke(new UpdateTasksDelegate(updateTasksStatus), new object[] { m_iTasksCnt.ToString(), p_strMailboxName });
                    m_DupItemsDataTable.Rows.Add(temprow);
                    return;
                }
            }
            else
            {
                // Task duplicates are reported only when both Subject and SenderEmailAddress are
                // present.
                if ((rdoTask.Subject != null) && (rdoTask.SenderEmailAddress != null))
                {
                    lock (lockObject)
                    {
                        ImportToMailBoxUsrCntrl.strmWr.WriteLine(FolderPath.ToString() + "," + rdoTask.Subject.ToString() + "," + rdoTask.SenderEmailAddress);
                    }
                }
            }


        }

        /// <summary>
        /// Builds the same key as PstTasksItem for a task already in the destination and records it
        /// without copying or counting.
        /// </summary>
        private void ExchangeTasksItem(RDOTaskItem rdoTask)
        {
            string strSub = "";
            string strCat = "";
            string strOwner = "";
            string strTime = "";
            if (string.IsNullOrEmpty(rdoTask.Subject))
            {
                strSub = "";
            }
            else
            {
                strSub = rdoTask.Subject;
                strSub = strSub.Replace("'", "''");
            }
            if (string.IsNullOrEmpty(rdoTask.Categories))
            {
                strCat = "";
            }
            else
            {
                strCat = rdoTask.Categories;
            }
            if (string.IsNullOrEmpty(rdoTask.Owner))
            {
                strOwner = "";
            }
            else
            {
                strOwner = rdoTask.Owner;
            }
            Nullable<DateTime> dtStart = rdoTask.StartDate;
            DateTime eTime = dtStart.Value.AddSeconds(0000);
            strTime = ANSIDateFormat(eTime.Year, eTime.Month, eTime.Day, eTime.Hour, eTime.Minute, eTime.Second, false);

            //16-Apr
            string FolderPath = ((RDOFolder2)rdoTask.Parent).FolderPath;
            FolderPath = FolderPath.TrimStart('\\');
            string strToGetMd5Of;

            if (FolderPath.IndexOf('\\') > 0)
            {
                FolderPath = FolderPath.Substring(FolderPath.IndexOf('\\'));
            }

            // Has to match PstTasksItem's field order: path, subject, categories, owner, start
            // date.
            strToGetMd5Of = FolderPath + "," + strSub.Trim() + "," + strCat.Trim() + "," + strOwner.Trim() + "," + strTime;
            string strTemp = strToGetMd5Of;
            strToGetMd5Of = strToGetMd5Of.Replace("'", "''");
            DataRow[] foundRows = m_DupItemsDataTable.Select("DuplicateStr='" + strToGetMd5Of + "'");
            if (strToGetMd5Of != null)
            {

                DataRow temprow = m_DupItemsDataTable.NewRow();
                temprow[0] = strTemp;
                // Stores the key with single doubling, the same form PstTasksItem stores and then
                // queries with a second doubling.
                m_DupItemsDataTable.Rows.Add(temprow);
            }


        }

        #endregion
    }
}
