/*
 * Runs a file search over several hosts by querying each host's WMI CIM_DataFile class for files
 * with a given extension on a given drive and folder. The constructor stores the search settings
 * and starts a background thread that queues one thread-pool job per host, then waits until all of
 * them have finished. Each job builds a WMI scope and query, collects the matching files, and
 * hands them to a SearchNotifier, whose file events are relayed to UI subscribers. Hosts that fail
 * with access errors or RPC-related COM errors are collected in shared lists under locks and
 * reported in one alert after all jobs end. A static event lets any caller cancel every running
 * job.
 */
using System;
using System.IO;
using System.Management;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using System.DirectoryServices;

using PrinoVex.Gadgets;
using PrinoVex.ExportImportMigration;

namespace PrinoVex
{
    /// <summary>
    /// One instance runs one search, and it starts running as soon as the six-argument constructor
    /// returns.
    /// </summary>
    public class SearchManager
    {
        #region "Global variables"

        /// <summary>
        /// Host entries are turned into names with ToString, so any object whose ToString gives a
        /// machine name works.
        /// </summary>
        public ArrayList m_ArrayHosts;
        public string m_path;
        public string m_username;
        public string m_passwrd;
        public string m_domainname;
        private string m_extension;

        /// <summary>
        /// Count of queued host jobs not yet finished; pool threads decrement it atomically and the
        /// one that reaches zero signals doneEvent.
        /// </summary>
        private int m_siNumBusy = 0;
        /// <summary>
        /// parentThread blocks on this until the last job finishes.
        /// </summary>
        private ManualResetEvent doneEvent;

        /// <summary>
        /// Receives each host's results and raises evntUpdateFile, which is forwarded to
        /// evntUpdateFileUI.
        /// </summary>
        private SearchNotifier m_objNotifier;
        /// <summary>
        /// These flags and lists are written by pool threads and read by parentThread only after
        /// doneEvent is set.
        /// </summary>
        private bool m_isUnAuthorizedUser = false;
        private bool m_isRPCServicesNotEnabled = false;
        private ArrayList m_listHostUnAuthorizedUser = new ArrayList();
        private ArrayList m_listHostRPCServicesNotEnabled = new ArrayList();

        #endregion "Global variables"

        #region "Delegates related variables"

        /// <summary>
        /// Raised once per file with the host, file name, size text and full path.
        /// </summary>
        public delegate void UpdateFileUI(string HostName, string filename, string filesize, string filepath);
        public event UpdateFileUI evntUpdateFileUI;

        /// <summary>
        /// Raised from parentThread after all hosts are done and any alerts have been shown, so
        /// handlers run off the UI thread.
        /// </summary>
        public delegate void UpdateStatus();
        public event UpdateStatus evntUpdateStatus;

        public delegate void ChangeCursor();
        public event ChangeCursor evntChangeCursor;

        #endregion "Delegates related variables"

        /// <summary>
        /// Static, so one Set cancels jobs in every SearchManager in the process; jobs poll it with
        /// zero-timeout waits between steps.
        /// </summary>
        public static ManualResetEvent searchCancelEvt = new ManualResetEvent(false);

        public SearchManager()
        {
        }

        /// <summary>
        /// The notifier handler is attached before the parent thread starts, so results from the
        /// first job are not missed.
        /// </summary>
        public SearchManager(ArrayList p_arrHosts, string p_path, string p_username, string p_passwrd, string p_Domainname, string p_extension)
        {
            m_ArrayHosts = p_arrHosts;
            m_path = p_path;
            m_username = p_username;
            m_passwrd = p_passwrd;
            m_domainname = p_Domainname;
            m_extension = p_extension;
            m_objNotifier = new SearchNotifier();
            m_objNotifier.evntUpdateFile += new SearchNotifier.UpdateFile(m_objNotifier_evntUpdateFile);

            // The search runs on its own thread, so the constructor returns without waiting for
            // any host.
            Thread thRegParent = new Thread(parentThread);
            thRegParent.Start();
        }
        #region method CancelSearch
        ///<summary>
        /// This method cancels File Search
        /// This method sets event for thread job
        /// completion which forces thread to return immediately
        ///</summary>
        public void CancelSearch(bool value)
        {
            // The argument is not read; any call signals cancellation, and jobs stop at their next
            // check.
            searchCancelEvt.Set();
        }
        #endregion method CancelSearch

        private void m_objNotifier_evntUpdateFile(string HostName, string filename, string filesize, string filepath)
        {
            // Invoked without a null check, so a subscriber must be attached before results
            // arrive.
            evntUpdateFileUI(HostName, filename, filesize, filepath);
        }

        #region "Methods related to threads"

        private void parentThread()
        {
            try
            {
                ExceptionLogger.LogInformation("------------Creation of threads------------------------");
                // Caps the process-wide pool at twice the core count for both worker and I/O
                // threads; for example, 4 cores give 8 and 8.
                int count = Environment.ProcessorCount;
                count = count * 2;
                ExceptionLogger.LogInformation("Thread count" + count.ToString());
                ThreadPool.SetMaxThreads(count, count);

                int ti = 0;
                // Set to the host count before any job is queued, so an early finisher cannot
                // drive it to zero while jobs are still being added.
                m_siNumBusy = m_ArrayHosts.Count;
                // Already set when there is no host to wait for.
                doneEvent = new ManualResetEvent(m_ArrayHosts.Count == 0);

                // Each host gets its own SearchThreadData copy of the settings plus its name, and
                // ThreadIndex numbers the jobs from 0.
                for (int ik = 0; ik < m_ArrayHosts.Count; ik++)
                {
                    string strHostName = m_ArrayHosts[ik].ToString();

                    // create thread data ***********************************
                    SearchThreadData objThreadData = new SearchThreadData(m_path, m_username, m_passwrd, 
                        m_domainname, m_extension, strHostName);

                    objThreadData.ThreadIndex = ti;
                    doneEvent = new ManualResetEvent(false);

                    WaitCallback threadDelegate = new WaitCallback(threadCall);
                    ThreadPool.QueueUserWorkItem(threadDelegate, objThreadData);
                    ti++;
                }
                // Returns only after the last job's finally block has signalled, whether jobs
                // succeeded, failed or were cancelled.
                doneEvent.WaitOne();
                // Alerts are shown only when at least one host was recorded; an empty list yields
                // a null string and no alert.
                if (m_isUnAuthorizedUser == true)
                {
                    string strHostList = null;
                    if (m_listHostUnAuthorizedUser != null)
                    {
                        strHostList = convertArrayListToCommaSeparatedString(m_listHostUnAuthorizedUser);
                    }
                    if (strHostList != null)
                    {
                        Util.ShowAlert(MessageClass.strCompanyName, MessageClass.strAppTitle, "Incorrect username or password for machine(s) " + strHostList + ".", Choice.OK, IconType.WARNING);
                    }
                }

                if (m_isRPCServicesNotEnabled == true)
                {
                    string strHostList = null;
                    if (m_listHostRPCServicesNotEnabled != null)
                    {
                        strHostList = convertArrayListToCommaSeparatedString(m_listHostRPCServicesNotEnabled);
                    }
                    if (strHostList != null)
                    {
                        Util.ShowAlert(MessageClass.strCompanyName, MessageClass.strAppTitle, "Firewall enabled on machine(s) " + strHostList + ".", Choice.OK, IconType.WARNING);
                    }
                }

                // The status callback runs last, after any modal alerts have been dismissed.
                if (evntUpdateStatus != null)
                {
                    evntUpdateStatus();
                }
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogError("SearchManager", "parentThread", ex);
            }
        }

        /// <summary>
        /// Joins entries with ", " and strips the trailing separator; for example, ["A","B"] builds
        /// "A, B, ", then trims to "A, B,", then "A, B". An empty or null list returns null.
        /// </summary>
        private string convertArrayListToCommaSeparatedString(ArrayList list)
        {
            string strCommaSeparatedString = null;
            try
            {
                if (list != null)
                {
                    foreach (string item in list)
                    {
                        // Each entry is cast to string by the foreach, so non-string entries throw
                        // into the catch.
                        strCommaSeparatedString = strCommaSeparatedString + item + ", ";
                    }
                }
                if (strCommaSeparatedString != null)
                {
                    strCommaSeparatedString = strCommaSeparatedString.TrimEnd(' ');
                    strCommaSeparatedString = strCommaSeparatedString.TrimEnd(',');
                }
            }
            catch (Exception exc)
            {
                ExceptionLogger.LogError("SearchManager", "convertArrayListToCommaSeparatedString", exc);
            }
            return strCommaSeparatedString;
        }

        #region method is_job_cancelled
        ///<summary>
        /// This method returns the status of thread whether thread
        /// job is completed or Cancelled. 
        /// This method check whether user has pressed cancel button
        /// for cancelling file search.
        ///</summary>
        ///<returns>
        /// True if cancel button is clicked else false
        ///</returns>
        private bool is_job_cancelled()
        {
            // A zero timeout makes this a poll: it returns true at once if cancellation was
            // signalled and never blocks.
            return searchCancelEvt.WaitOne(0, true);
        }
        #endregion method is_job_cancelled

        // Wrapper method for use with thread pool.
        private void threadCall(object p_objThreadData)
        {
            try
            {
                try
                {
                    // Jobs still waiting in the pool when cancel is pressed return here without
                    // connecting to their host.
                    if (searchCancelEvt.WaitOne(0) == true)
                        return;

                    SearchThreadData objThreadData = (SearchThreadData)p_objThreadData;

                    if (is_job_cancelled())
                    {
                        return;
                    }

                    SearchJob(objThreadData.m_path, objThreadData.m_username, objThreadData.m_passwrd,
                        objThreadData.m_domainname, objThreadData.m_extension, objThreadData.m_currentHost);
                }
                catch (Exception exc)
                {
                    ExceptionLogger.LogError("SearchManager", "threadCall", exc);
                }
            }
            finally
            {
                // This runs even when the job returns early or throws, so every queued host is
                // counted down exactly once. With 3 hosts, the counter goes 3, 2, 1, 0, and the
                // third decrement sets doneEvent.
                if (Interlocked.Decrement(ref this.m_siNumBusy) == 0)
                    doneEvent.Set();
            }
        }
        #endregion "Methods related to threads"

        #region "Search Job Methods"

        /// <summary>
        /// Backslashes are doubled before quotes are escaped, so the backslash added before a quote
        /// is not doubled again; for example, a'b becomes a\'b.
        /// </summary>
        private static string EscapeWqlValue(string value)
        {
            return value.Replace("\\", "\\\\").Replace("'", "\\'");
        }

        private void SearchJob(string p_path, string p_username, string p_passwrd, string p_domainname,
            string p_extension, string p_currentHost)
        {
            // Used to store the drive present in the $path, Needed for WMI
            string[] strDriveList = null;

            try
            {
                if (searchCancelEvt.WaitOne(0) == true)
                    return;
                
                // Splits at ':', so "C:\Logs" gives ["C", "\Logs"]. A path without a colon has no
                // second element, and the indexing below throws into the outer catch, so that host
                // returns no results.
                strDriveList = GetDrive(p_path);
                string strWMIDrive = strDriveList[0] + ":";
                // For a root path "C:\", this part is "\", which after the trim, append and
                // doubling below becomes two backslashes. That is what the root-folder test
                // further down looks for.
                string strFilePath = strDriveList[1];

                //Ensure a single '\' at the end of the path
                // Trimming before appending keeps exactly one trailing backslash whether or not
                // the user typed one: "\Logs" and "\Logs\" both become "\Logs\". WMI stores
                // CIM_DataFile.Path with leading and trailing separators, so the Path clause only
                // matches in that form.
                strFilePath = strFilePath.TrimEnd('\\') + "\\";
                //Replace '\' with '\\'
                strFilePath = strFilePath.Replace("\\", "\\\\");

                // Filled only after a successful query, then passed to the notifier once all files
                // are read.
                HostSearchResult objHostSearchResult= new HostSearchResult();

                // Initializing Management Scope
                ManagementScope objScope = null;
                
                // The comparison ignores case. A host such as "localhost" or an IP address does
                // not match the machine name, so it takes the remote branch with credentials.
                if (Environment.MachineName.ToUpper() != p_currentHost.ToUpper())
                {
                    ConnectionOptions objConnection = new ConnectionOptions();
                    objConnection.EnablePrivileges = true;
                    objConnection.Username = p_domainname + "\\" + p_username;
                    objConnection.Password = p_passwrd;
                    objConnection.Impersonation = ImpersonationLevel.Impersonate;
                    objConnection.EnablePrivileges = true;

                    objConnection.Authentication = AuthenticationLevel.Default;
             
                    objScope = new ManagementScope(@"\\" + p_currentHost + @"\root\Cimv2", objConnection);
                    if (searchCancelEvt.WaitOne(0) == true)
                        return;
                    // Connecting explicitly surfaces access and RPC failures here, before the
                    // query, so the outer catch blocks can record the host.
                    objScope.Connect();
                }
                else
                {
                    // No credentials on the local branch, because WMI rejects user credentials on
                    // local connections. The scope connects when the searcher first queries it.
                    objScope = new ManagementScope(@"\\" + p_currentHost + @"\root\Cimv2");
                }
                try
                {
                    long siFileSize = 0;

                    //Setting query as per User inputs
                    ObjectQuery objQuery = null;
                    // A folder equal to two backslashes means the drive root, so the Path clause
                    // is dropped and the drive's files matching the extension are returned. The
                    // drive and extension go through EscapeWqlValue, while the already doubled
                    // folder path only has its quotes escaped.
                    if (strFilePath == @"\\" || strFilePath == null)
                        objQuery = new ObjectQuery("Select * From CIM_DataFile WHERE Drive = '" + EscapeWqlValue(strWMIDrive) + "' " + "AND Extension = '" + EscapeWqlValue(p_extension.ToUpper()) + "' ");
                    else
                        objQuery = new ObjectQuery("Select * From CIM_DataFile WHERE Drive = '" + EscapeWqlValue(strWMIDrive) + "' " + "AND Extension = '" + EscapeWqlValue(p_extension.ToUpper()) + "' " + "And Path = '" + strFilePath.Replace("'", "\\'") + "'");
                    
                    //Getting all the matching files along with their size
                    ManagementObjectSearcher objSearcher = new ManagementObjectSearcher(objScope, objQuery);
                    // Cancel checks around the blocking query and during enumeration return
                    // without calling AddSearchResult, so a cancelled host reports nothing.
                    if (searchCancelEvt.WaitOne(0) == true)
                        return;

                    ManagementObjectCollection objCollection = objSearcher.Get();
                    if (searchCancelEvt.WaitOne(0) == true)
                        return;

                    objHostSearchResult.Hostname = p_currentHost;
                    objHostSearchResult.fileList = new ArrayList();
                    //Updating Result Grid
                    foreach (ManagementObject curObj in objCollection)
                    {
                        try
                        {
                            if (searchCancelEvt.WaitOne(0) == true)
                                return;

                            // A FileSize of "0" keeps 0. A null FileSize, or a value above
                            // long.MaxValue, throws into the per-file catch, which skips only that
                            // file.
                            siFileSize = 0;
                            // FileSize arrives from WMI as an unsigned 64-bit value.
                            if (curObj["FileSize"].ToString() != "0")
                            {
                                siFileSize = Convert.ToInt64(curObj["FileSize"]);
                            }
                            // The name part is taken from the full remote path; for example,
                            // C:\Logs\a.txt gives a.txt.
                            string strfilename = Path.GetFileName(curObj["Name"].ToString());
                            // WMI's Name property already holds the full path on the remote
                            // machine, so it is used as it is.
                            string strfilepath = curObj["Name"].ToString();
                            FileDetails objFileDetails = new FileDetails(strfilename, strfilepath,siFileSize);
                            objHostSearchResult.fileList.Add(objFileDetails);
                        }
                        catch (Exception exc)
                        {
                            ExceptionLogger.LogError("SearchManager", "SearchJob", exc);
                        }
                    }
                }
                // Access and RPC failures of the query go to the outer catch blocks, which record the host.
                catch (Exception exc) when (!(exc is UnauthorizedAccessException || exc is System.Runtime.InteropServices.COMException))
                {
                    ExceptionLogger.LogError("SearchManager", "SearchJob", exc);
                }
                if (searchCancelEvt.WaitOne(0) == true)
                    return;
                // Passed by reference to the notifier, which raises the per-file events that reach
                // evntUpdateFileUI.
                m_objNotifier.AddSearchResult(ref objHostSearchResult);
            }
            catch (System.UnauthorizedAccessException exc)
            {
                // The lock and the Contains check keep each host listed once even when several
                // jobs fail at the same time.
                try
                {
                    m_isUnAuthorizedUser = true;
                    lock (m_listHostUnAuthorizedUser)
                    if (!m_listHostUnAuthorizedUser.Contains(p_currentHost))
                    {
                        m_listHostUnAuthorizedUser.Add(p_currentHost);
                    }
                    ExceptionLogger.LogError("SearchManager", "SearchJob", exc);
                }
                catch
                { }
            }
            catch (System.Runtime.InteropServices.COMException exc)
            {
                try
                {
                    // Only COM errors whose message mentions RPC mark the host for the firewall
                    // alert; other COM errors are just logged.
                    if (exc.Message.Contains("RPC"))
                    {
                        m_isRPCServicesNotEnabled = true;
                        lock (m_listHostRPCServicesNotEnabled)
                        if (!m_listHostRPCServicesNotEnabled.Contains(p_currentHost))
                        {
                            m_listHostRPCServicesNotEnabled.Add(p_currentHost);
                        }
                        ExceptionLogger.LogError("SearchManager", "SearchJob", exc);
                    }
                }
                catch
                { }
                // This logs every COM error, so an RPC error is logged both here and inside the
                // branch above.
                ExceptionLogger.LogError("SearchManager", "SearchJob", exc);
            }
            catch (Exception exc)
            {
                ExceptionLogger.LogError("SearchManager", "SearchJob", exc);
            }
        }

        #endregion "Search Job Methods"

        #region "Extra Methods"

        /// <summary>
        /// Returns null if p_path is null, because the split error is caught and logged.
        /// </summary>
        public string[] GetDrive(string p_path)
        {
            string[] strResult = null;
            try
            {
                strResult = p_path.Split(':');
            }
            catch (Exception exc)
            {
                ExceptionLogger.LogError("SearchManager", "GetDrive", exc);
            }
            return strResult;
        }

        #endregion "Extra Methods"
    }
}
