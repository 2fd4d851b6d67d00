// Stand-in for System.Management (WMI), which Mono doesn't implement. It answers the CIM_DataFile
// queries of PrinoVex's network search from this machine's stand-ins for Windows computers: computer
// HOST is the folder /HOST and its drive C: is /HOST/C. A computer without a folder doesn't answer,
// as a remote WMI behind a firewall doesn't. Only the members PrinoVex calls are here.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace System.Management
{
    public enum ImpersonationLevel { Impersonate = 3 }

    public enum AuthenticationLevel { Default = 0 }

    public class ConnectionOptions
    {
        public bool EnablePrivileges { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public ImpersonationLevel Impersonation { get; set; }
        public AuthenticationLevel Authentication { get; set; }
    }

    public class ManagementScope
    {
        internal readonly string m_strHostFolder;

        public ManagementScope(string path) : this(path, null) { }

        /// <summary>path has the form \\HOST\root\Cimv2.</summary>
        public ManagementScope(string path, ConnectionOptions options)
        {
            string strHost = path.TrimStart('\\');
            strHost = strHost.Substring(0, strHost.IndexOf('\\'));
            m_strHostFolder = Path.Combine("/", strHost);
        }

        public void Connect()
        {
            if (!Directory.Exists(m_strHostFolder))
                throw new COMException("The RPC server is unavailable. (Exception from HRESULT: 0x800706BA)", unchecked((int)0x800706BA));
        }
    }

    public class ObjectQuery
    {
        public ObjectQuery(string query) { QueryString = query; }

        public string QueryString { get; set; }
    }

    public class ManagementObject
    {
        private readonly Dictionary<string, object> m_dictProperties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        internal ManagementObject(string p_strName, ulong p_ulSize)
        {
            m_dictProperties["Name"] = p_strName;
            m_dictProperties["FileSize"] = p_ulSize;
        }

        public object this[string propertyName] { get { return m_dictProperties[propertyName]; } }
    }

    public class ManagementObjectCollection : ReadOnlyCollectionBase
    {
        internal ManagementObjectCollection(List<ManagementObject> p_listObjects) { InnerList.AddRange(p_listObjects); }
    }

    public class ManagementObjectSearcher
    {
        private readonly ManagementScope m_objScope;
        private readonly ObjectQuery m_objQuery;

        public ManagementObjectSearcher(ManagementScope scope, ObjectQuery query)
        {
            m_objScope = scope;
            m_objQuery = query;
        }

        /// <summary>
        /// "Select * From CIM_DataFile WHERE Drive = 'C:' AND Extension = 'PST' [AND Path = '\\dir\\']":
        /// the files of that extension on the drive, only those directly in Path when it is given. Name
        /// is the file's full path on the computer ("C:\Mail\a.pst").
        /// </summary>
        public ManagementObjectCollection Get()
        {
            m_objScope.Connect();
            Dictionary<string, string> dictWhere = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            int iWhere = m_objQuery.QueryString.IndexOf(" where ", StringComparison.OrdinalIgnoreCase);
            if (iWhere >= 0)
            {
                foreach (Match objMatch in Regex.Matches(m_objQuery.QueryString.Substring(iWhere), @"(\w+)\s*=\s*'((?:[^'\\]|\\.)*)'"))
                    dictWhere[objMatch.Groups[1].Value] = Regex.Replace(objMatch.Groups[2].Value, @"\\(.)", "$1");
            }
            string strDrive = dictWhere.ContainsKey("Drive") ? dictWhere["Drive"].TrimEnd(':') : "C";
            string strDriveFolder = Path.Combine(m_objScope.m_strHostFolder, strDrive.ToUpperInvariant());
            List<ManagementObject> listFiles = new List<ManagementObject>();
            if (!Directory.Exists(strDriveFolder))
                return new ManagementObjectCollection(listFiles);
            string strFolder = strDriveFolder;
            SearchOption eOption = SearchOption.AllDirectories;
            if (dictWhere.ContainsKey("Path"))
            {
                strFolder = strDriveFolder + "/" + dictWhere["Path"].Replace('\\', '/').Trim('/');
                eOption = SearchOption.TopDirectoryOnly;
            }
            if (!Directory.Exists(strFolder))
                return new ManagementObjectCollection(listFiles);
            foreach (string strFile in Directory.GetFiles(strFolder, "*", eOption))
            {
                string strExtension = Path.GetExtension(strFile).TrimStart('.');
                if (dictWhere.ContainsKey("Extension") && !strExtension.Equals(dictWhere["Extension"], StringComparison.OrdinalIgnoreCase))
                    continue;
                string strName = strDrive + ":" + strFile.Substring(strDriveFolder.Length).Replace('/', '\\');
                listFiles.Add(new ManagementObject(strName, (ulong)new FileInfo(strFile).Length));
            }
            return new ManagementObjectCollection(listFiles);
        }
    }
}
