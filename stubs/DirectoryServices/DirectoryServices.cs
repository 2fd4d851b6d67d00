// Stand-in for System.DirectoryServices (Active Directory through ADSI), which can't bind here: no
// directory server runs on this machine, and Mono's own assembly throws on the calls the program
// makes. The directory is an LDIF file named by the appSetting "DirectoryFile" (a relative path is
// taken from the program's folder). Only the members PrinoVex calls are here.
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace System.DirectoryServices
{
    public enum AuthenticationTypes { Secure = 1 }

    public enum SearchScope { Subtree = 2 }

    /// <summary>The LDIF file: entries in file order, the first one being the domain's top entry.</summary>
    internal class LdifDirectory
    {
        internal readonly string m_strFile;
        internal readonly List<LdifEntry> m_listEntries = new List<LdifEntry>();
        private static readonly object s_lock = new object();

        private LdifDirectory(string p_strFile) { m_strFile = p_strFile; }

        internal static LdifDirectory Load()
        {
            string strFile = ConfigurationManager.AppSettings["DirectoryFile"] ?? "";
            if (!Path.IsPathRooted(strFile))
                strFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, strFile);
            if (!File.Exists(strFile))
                throw new COMException("The specified domain either does not exist or could not be contacted.", unchecked((int)0x8007054B));
            LdifDirectory objDir = new LdifDirectory(strFile);
            LdifEntry objEntry = null;
            string strLast = null;
            lock (s_lock)
            {
                foreach (string strRaw in File.ReadAllLines(strFile))
                {
                    if (strRaw.StartsWith(" ") && strLast != null && objEntry != null)
                    {
                        // An LDIF continuation line extends the last value.
                        PropertyValueCollection objValues = objEntry.Properties[strLast];
                        objValues[objValues.Count - 1] = objValues[objValues.Count - 1] + strRaw.Substring(1);
                        continue;
                    }
                    if (strRaw.Trim() == "") { objEntry = null; continue; }
                    if (strRaw.StartsWith("#")) continue;
                    int iColon = strRaw.IndexOf(':');
                    string strName = strRaw.Substring(0, iColon);
                    string strValue = strRaw.Substring(iColon + 1);
                    strValue = strValue.StartsWith(":")
                        ? Encoding.UTF8.GetString(Convert.FromBase64String(strValue.Substring(1).Trim()))
                        : strValue.TrimStart(' ');
                    if (objEntry == null)
                    {
                        objEntry = new LdifEntry(objDir, strValue);
                        objDir.m_listEntries.Add(objEntry);
                        strLast = null;
                        continue;
                    }
                    objEntry.Properties[strName].Add(strValue);
                    strLast = strName;
                }
            }
            return objDir;
        }

        internal LdifEntry Find(string p_strDN)
        {
            foreach (LdifEntry objEntry in m_listEntries)
                if (string.Equals(objEntry.m_strDN, p_strDN, StringComparison.OrdinalIgnoreCase))
                    return objEntry;
            return null;
        }

        internal void Save()
        {
            StringBuilder objText = new StringBuilder();
            foreach (LdifEntry objEntry in m_listEntries)
            {
                objText.Append("dn: ").Append(objEntry.m_strDN).Append('\n');
                foreach (KeyValuePair<string, PropertyValueCollection> objProp in objEntry.Properties.m_dictValues)
                    foreach (object objValue in objProp.Value)
                        objText.Append(objProp.Key).Append(": ").Append(objValue).Append('\n');
                objText.Append('\n');
            }
            lock (s_lock)
            {
                File.WriteAllText(m_strFile, objText.ToString());
            }
        }
    }

    internal class LdifEntry
    {
        internal readonly LdifDirectory m_objDirectory;
        internal readonly string m_strDN;
        internal readonly PropertyCollection Properties = new PropertyCollection();
        internal bool m_bIsNew;

        internal LdifEntry(LdifDirectory p_objDirectory, string p_strDN)
        {
            m_objDirectory = p_objDirectory;
            m_strDN = p_strDN;
        }

        /// <summary>True when this entry is p_strBase itself or lies below it.</summary>
        internal bool IsUnder(string p_strBase)
        {
            return string.Equals(m_strDN, p_strBase, StringComparison.OrdinalIgnoreCase)
                || m_strDN.EndsWith("," + p_strBase, StringComparison.OrdinalIgnoreCase);
        }

        internal bool IsChildOf(string p_strBase)
        {
            return m_strDN.EndsWith("," + p_strBase, StringComparison.OrdinalIgnoreCase)
                && m_strDN.Substring(0, m_strDN.Length - p_strBase.Length - 1).Replace("\\,", "").IndexOf(',') < 0;
        }
    }

    public class PropertyValueCollection : CollectionBase
    {
        public object this[int index]
        {
            get { return List[index]; }
            set { List[index] = value; }
        }

        /// <summary>The single value, an array for several, null when there is none.</summary>
        public object Value
        {
            get
            {
                if (Count == 0) return null;
                if (Count == 1) return List[0];
                object[] arrValues = new object[Count];
                List.CopyTo(arrValues, 0);
                return arrValues;
            }
            set
            {
                List.Clear();
                if (value != null) List.Add(value);
            }
        }

        public int Add(object value) { return List.Add(value); }
    }

    public class PropertyCollection
    {
        internal readonly Dictionary<string, PropertyValueCollection> m_dictValues =
            new Dictionary<string, PropertyValueCollection>(StringComparer.OrdinalIgnoreCase);

        public PropertyValueCollection this[string propertyName]
        {
            get
            {
                PropertyValueCollection objValues;
                if (!m_dictValues.TryGetValue(propertyName, out objValues))
                {
                    objValues = new PropertyValueCollection();
                    m_dictValues.Add(propertyName, objValues);
                }
                return objValues;
            }
        }

        internal bool Matches(string p_strName, string p_strValue)
        {
            PropertyValueCollection objValues;
            if (!m_dictValues.TryGetValue(p_strName, out objValues) || objValues.Count == 0)
                return false;
            if (p_strValue == null)
                return true;
            foreach (object objValue in objValues)
                if (string.Equals(Convert.ToString(objValue), p_strValue, StringComparison.OrdinalIgnoreCase))
                    return true;
            return false;
        }
    }

    public class DirectoryEntry : IDisposable
    {
        private readonly string m_strPath;
        private LdifEntry m_objEntry;

        public DirectoryEntry(string path) { m_strPath = path; }

        /// <summary>
        /// This stub drops username and password and checks no credentials; the real DirectoryEntry
        /// hands them to ADSI when it binds.
        /// </summary>
        public DirectoryEntry(string path, string username, string password, AuthenticationTypes authenticationType)
        {
            m_strPath = path;
            AuthenticationType = authenticationType;
        }

        internal DirectoryEntry(LdifEntry p_objEntry) { m_objEntry = p_objEntry; }

        public AuthenticationTypes AuthenticationType { get; set; }

        /// <summary>
        /// Binds on first use, as ADSI does: "LDAP://rootDSE", "LDAP://server" (the top entry) or
        /// "LDAP://[server/]DN". A DN that isn't in the file throws as ADSI does.
        /// </summary>
        internal LdifEntry Entry
        {
            get
            {
                if (m_objEntry != null) return m_objEntry;
                LdifDirectory objDir = LdifDirectory.Load();
                string strPath = (m_strPath ?? "").Substring(Math.Min((m_strPath ?? "").Length, "LDAP://".Length));
                if (strPath.Equals("rootDSE", StringComparison.OrdinalIgnoreCase) || strPath.EndsWith("/rootDSE", StringComparison.OrdinalIgnoreCase))
                {
                    // This stub's rootDSE carries only defaultNamingContext, set to the first
                    // entry's DN, and carries nothing if the file is empty. The real rootDSE also
                    // has attributes such as namingContexts, schemaNamingContext and dnsHostName.
                    m_objEntry = new LdifEntry(objDir, "");
                    if (objDir.m_listEntries.Count > 0)
                        m_objEntry.Properties["defaultNamingContext"].Add(objDir.m_listEntries[0].m_strDN);
                    return m_objEntry;
                }
                if (strPath.IndexOf('=') < 0)
                    strPath = objDir.m_listEntries.Count > 0 ? objDir.m_listEntries[0].m_strDN : "";
                else if (strPath.IndexOf('/') >= 0 && strPath.IndexOf('/') < strPath.IndexOf('='))
                    strPath = strPath.Substring(strPath.IndexOf('/') + 1);
                m_objEntry = objDir.Find(strPath);
                if (m_objEntry == null)
                    throw new COMException("There is no such object on the server.", unchecked((int)0x80072030));
                return m_objEntry;
            }
        }

        public PropertyCollection Properties { get { return Entry.Properties; } }

        /// <summary>The relative name, for example "CN=PC1".</summary>
        public string Name
        {
            get
            {
                string strDN = Entry.m_strDN;
                int iComma = strDN.IndexOf(',');
                return iComma < 0 ? strDN : strDN.Substring(0, iComma);
            }
        }

        public DirectoryEntries Children { get { return new DirectoryEntries(Entry); } }

        /// <summary>Writes the entry, new or changed, into the directory file.</summary>
        public void CommitChanges()
        {
            LdifEntry objEntry = Entry;
            if (objEntry.m_bIsNew)
            {
                if (objEntry.m_objDirectory.Find(objEntry.m_strDN) != null)
                    throw new COMException("The object already exists.", unchecked((int)0x80071392));
                objEntry.m_objDirectory.m_listEntries.Add(objEntry);
                objEntry.m_bIsNew = false;
            }
            // Save rewrites the whole file from the copy this entry was loaded with. An entry
            // committed in the meantime through a DirectoryEntry bound from another load of the
            // file is therefore dropped from the file. The real class changes only this one object
            // on the server.
            objEntry.m_objDirectory.Save();
        }

        /// <summary>
        /// This Dispose does nothing, whereas the real DirectoryEntry releases its ADSI object.
        /// </summary>
        public void Dispose() { }
    }

    public class DirectoryEntries : IEnumerable
    {
        private readonly LdifEntry m_objParent;

        internal DirectoryEntries(LdifEntry p_objParent) { m_objParent = p_objParent; }

        /// <summary>A new child, written to the file by its CommitChanges.</summary>
        public DirectoryEntry Add(string name, string schemaClassName)
        {
            LdifEntry objEntry = new LdifEntry(m_objParent.m_objDirectory, name + "," + m_objParent.m_strDN);
            objEntry.m_bIsNew = true;
            objEntry.Properties["objectClass"].Add(schemaClassName);
            return new DirectoryEntry(objEntry);
        }

        public IEnumerator GetEnumerator()
        {
            List<DirectoryEntry> listChildren = new List<DirectoryEntry>();
            foreach (LdifEntry objEntry in m_objParent.m_objDirectory.m_listEntries)
                if (objEntry.IsChildOf(m_objParent.m_strDN))
                    listChildren.Add(new DirectoryEntry(objEntry));
            return listChildren.GetEnumerator();
        }
    }

    public class ResultPropertyValueCollection : ReadOnlyCollectionBase
    {
        internal ResultPropertyValueCollection(PropertyValueCollection p_objValues)
        {
            if (p_objValues != null) InnerList.AddRange(p_objValues);
        }

    }

    public class ResultPropertyCollection
    {
        private readonly PropertyCollection m_objProperties;

        internal ResultPropertyCollection(PropertyCollection p_objProperties) { m_objProperties = p_objProperties; }

        public ResultPropertyValueCollection this[string name]
        {
            get
            {
                PropertyValueCollection objValues;
                m_objProperties.m_dictValues.TryGetValue(name, out objValues);
                return new ResultPropertyValueCollection(objValues);
            }
        }
    }

    public class SearchResult
    {
        private readonly LdifEntry m_objEntry;

        internal SearchResult(LdifEntry p_objEntry) { m_objEntry = p_objEntry; }

        public ResultPropertyCollection Properties { get { return new ResultPropertyCollection(m_objEntry.Properties); } }

        public DirectoryEntry GetDirectoryEntry() { return new DirectoryEntry(m_objEntry); }
    }

    public class SearchResultCollection : ReadOnlyCollectionBase, IDisposable
    {
        internal SearchResultCollection(List<SearchResult> p_listResults) { InnerList.AddRange(p_listResults); }

        public SearchResult this[int index] { get { return (SearchResult)InnerList[index]; } }

        public void Dispose() { }
    }

    public class DirectorySearcher : IDisposable
    {
        private readonly DirectoryEntry m_objRoot;

        public DirectorySearcher(DirectoryEntry searchRoot)
            : this(searchRoot, "(objectClass=*)", null, SearchScope.Subtree) { }

        /// <summary>
        /// This stub ignores propertiesToLoad and scope: FindAll always searches the whole subtree
        /// and every result carries all attributes. The real searcher honours Base and OneLevel
        /// scopes and limits results to the listed attributes.
        /// </summary>
        public DirectorySearcher(DirectoryEntry searchRoot, string filter, string[] propertiesToLoad, SearchScope scope)
        {
            m_objRoot = searchRoot;
            Filter = filter;
        }

        public string Filter { get; set; }

        public SearchResult FindOne()
        {
            SearchResultCollection objResults = FindAll();
            return objResults.Count > 0 ? objResults[0] : null;
        }

        /// <summary>Entries in the subtree of the search root (the top entry when there is none) that pass Filter.</summary>
        public SearchResultCollection FindAll()
        {
            LdifEntry objRoot = (m_objRoot ?? new DirectoryEntry("LDAP://")).Entry;
            LdapFilter objFilter = new LdapFilter(Filter);
            List<SearchResult> listResults = new List<SearchResult>();
            foreach (LdifEntry objEntry in objRoot.m_objDirectory.m_listEntries)
            {
                if (objEntry.IsUnder(objRoot.m_strDN) && objFilter.Matches(objEntry.Properties))
                    listResults.Add(new SearchResult(objEntry));
            }
            return new SearchResultCollection(listResults);
        }

        public void Dispose() { }
    }

    /// <summary>
    /// An RFC 4515 search filter: &amp;, |, !, equality, presence (attr=*) and \XX escapes; a filter
    /// without outer parentheses is read as one item. Attribute names and values match ignoring case.
    /// </summary>
    internal class LdapFilter
    {
        private readonly string m_strText;
        private int m_iPos;
        private readonly Func<PropertyCollection, bool> m_objTest;

        internal LdapFilter(string p_strText)
        {
            m_strText = (p_strText ?? "").Trim();
            if (!m_strText.StartsWith("("))
                m_strText = "(" + m_strText + ")";
            m_objTest = ParseFilter();
            if (m_iPos != m_strText.Length)
                throw new ArgumentException("The (" + p_strText + ") search filter is invalid.");
        }

        internal bool Matches(PropertyCollection p_objProperties) { return m_objTest(p_objProperties); }

        private Func<PropertyCollection, bool> ParseFilter()
        {
            Expect('(');
            Func<PropertyCollection, bool> objTest;
            char cOp = m_strText[m_iPos];
            if (cOp == '&' || cOp == '|')
            {
                m_iPos++;
                List<Func<PropertyCollection, bool>> listParts = new List<Func<PropertyCollection, bool>>();
                while (m_iPos < m_strText.Length && m_strText[m_iPos] == '(')
                    listParts.Add(ParseFilter());
                if (cOp == '&')
                    objTest = p => listParts.TrueForAll(t => t(p));
                else
                    objTest = p => listParts.Exists(t => t(p));
            }
            else if (cOp == '!')
            {
                m_iPos++;
                Func<PropertyCollection, bool> objInner = ParseFilter();
                objTest = p => !objInner(p);
            }
            else
            {
                int iEnd = m_strText.IndexOf(')', m_iPos);
                if (iEnd < 0) throw new ArgumentException("The search filter is invalid.");
                string strItem = m_strText.Substring(m_iPos, iEnd - m_iPos);
                m_iPos = iEnd;
                int iEquals = strItem.IndexOf('=');
                if (iEquals <= 0) throw new ArgumentException("The search filter is invalid.");
                string strName = strItem.Substring(0, iEquals).Trim();
                string strValue = strItem.Substring(iEquals + 1);
                // Unlike LDAP, this stub reads only equality and presence items. A * inside a
                // value, as in (cn=PC*), is compared literally rather than as a substring, and
                // (cn>=5) takes the attribute name as "cn>", which matches nothing.
                string strWanted = strValue == "*" ? null : Unescape(strValue);
                objTest = p => p.Matches(strName, strWanted);
            }
            Expect(')');
            return objTest;
        }

        private void Expect(char p_cWanted)
        {
            if (m_iPos >= m_strText.Length || m_strText[m_iPos] != p_cWanted)
                throw new ArgumentException("The search filter is invalid.");
            m_iPos++;
        }

        private static string Unescape(string p_strValue)
        {
            List<byte> listBytes = new List<byte>();
            for (int i = 0; i < p_strValue.Length; i++)
            {
                if (p_strValue[i] == '\\' && IsHex(p_strValue, i + 1))
                {
                    listBytes.Add(Convert.ToByte(p_strValue.Substring(i + 1, 2), 16));
                    i += 2;
                }
                else
                    listBytes.AddRange(Encoding.UTF8.GetBytes(p_strValue[i].ToString()));
            }
            return Encoding.UTF8.GetString(listBytes.ToArray());
        }

        private static bool IsHex(string p_strValue, int p_iIndex)
        {
            return p_iIndex + 1 < p_strValue.Length
                && Uri.IsHexDigit(p_strValue[p_iIndex]) && Uri.IsHexDigit(p_strValue[p_iIndex + 1]);
        }
    }
}
