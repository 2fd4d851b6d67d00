/*
 * Finds computer names in Active Directory over LDAP. Domain() works out the local machine's
 * domain from its fully qualified host name and stores it in m_CurrentDomName. GetHostNames()
 * reads that field, so Domain() must be called first on the same instance. searcher() takes the
 * server name as an argument instead. Both searches keep the part of each entry name after '=' and
 * log exceptions rather than rethrow them.
 */
using System;
using PrinoVex;
using System.DirectoryServices;
using System.Collections;
using System.Management;
using System.Runtime.InteropServices;
using PrinoVex.ImportMigration;
using PrinoVex.Gadgets;

namespace PrinoVex.ExportImportMigration
{
    class DomainBrowser
    {
        string m_CurrentDomName;

        /// <summary>
        /// Returns the names joined with a trailing comma, e.g. "PC01,PC02,". It returns null when
        /// nothing is found. After an exception it returns whatever was gathered before it.
        /// </summary>
        public string searcher(string servername, string path)
        {
            string temp = null;
            try
            {
                string Path = "LDAP://" + servername;
                DirectoryEntry entry = new DirectoryEntry(Path);
                DirectorySearcher mySearcher = new DirectorySearcher(entry);
                mySearcher.Filter = "(objectClass=computer)";

                foreach (SearchResult resEnt in mySearcher.FindAll())
                {
                    string strSplit = null;
                    string[] strAry = null;
                    strSplit = resEnt.GetDirectoryEntry().Name;
                    // An entry name such as "CN=PC01" splits into ["CN","PC01"], so index 1 is the
                    // host name.
                    strAry = strSplit.Split('=');

                    temp = temp + strAry[1] + ",";
                }
            }

            catch (Exception ex)
            {
                ExceptionLogger.LogError("DomainBrowser", "searcher", ex);
            }
            return temp;
        }
        public System.Collections.ArrayList GetHostNames()
        {
            System.Collections.ArrayList _listHost = new System.Collections.ArrayList();
            try
            {


                string Path = "LDAP://" + m_CurrentDomName;
                DirectoryEntry entry = new DirectoryEntry(Path);
                DirectorySearcher mySearcher = new DirectorySearcher(entry);
                mySearcher.Filter = "(ObjectClass=computer)";


                foreach (SearchResult resEnt in mySearcher.FindAll())
                {
                    string strSplit = null;
                    string[] strAry = null;
                    strSplit = resEnt.GetDirectoryEntry().Name;
                    strAry = strSplit.Split('=');

                    _listHost.Add(strAry[1]);
                }

            }
            catch (COMException ex)
            {
                ObjectHolder.obj_isCopyDone = true;
                ExceptionLogger.LogError("DomainBrowser", "GetHostNames", ex);
                Util.ShowAlert(MessageClass.strCompanyName, MessageClass.strAppTitle,
                 "Unable to connect Active Directory, The specified domain either does not exist or could not be contacted.", Gadgets.Choice.OK, Gadgets.IconType.error);
                ObjectHolder.isDomainCouldNotBeContacted = true;
                return _listHost;
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogError("DomainBrowser", "GetHostNames", ex);
            }

            return _listHost;
        }

        /// <summary>
        /// this function returns the current computer Domain
        /// </summary>
        /// <returns></returns>
        public string Domain()
        {
            try
            {
                System.Net.IPHostEntry list = System.Net.Dns.GetHostByName(System.Net.Dns.GetHostName());
                string name = list.HostName;
                // "ws1.sales.local" splits into ["ws1","sales","local"]. Skipping index 0 drops
                // the machine name, giving "sales.local" after the trailing dot is trimmed.
                string[] strPCFullName = name.Split('.');
                m_CurrentDomName = null;
                for (int n = 0; n < strPCFullName.Length; n++)
                {
                    if (n != 0)
                    {
                        m_CurrentDomName = m_CurrentDomName + strPCFullName[n] + ".";
                    }
                }
                // A host name without dots leaves the field null, so this throws. The catch logs
                // it and null is returned.
                m_CurrentDomName = m_CurrentDomName.TrimEnd('.');
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogError("DomainBrowser", "Domain", ex);
            }
            return m_CurrentDomName;

        }
    }
}
