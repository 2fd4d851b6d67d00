// Stand-in for Redemption, the COM library over Outlook's MAPI that PrinoVex imports PST files
// with; neither it, MAPI nor an Exchange server can be had here. A PST file is this stand-in's own
// XML format: <pst name="..." [password="..."]> holding <folder name="..." type="mail|calendar|
// contact|task|journal|note"> elements, nested, and <item class="IPM.Note" Subject="..." ...>
// elements whose attributes are the item's properties, with <attachment name="..."/> children.
// An Exchange server SERVER is the folder /SERVER on this machine; the mailbox of user U is the
// file /SERVER/U.pst in the same format, made at the first logon and written on every change.
// Only the members PrinoVex calls are here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace Redemption
{
    public enum rdoStoreType { olStoreDefault = 1, olStoreUnicode = 2, olStoreANSI = 3 }

    public enum TxStoreKind { skPstUnicode = 2, skPrimaryExchangeMailbox = 3, skPublicFolders = 5 }

    public enum RdoDefaultItemType { olItemMail = 0, olItemCalendar = 1, olItemContact = 2, olItemTask = 3, olItemJournal = 4, olItemNote = 5 }

    /// <summary>Folder kinds for Folders.Add; each has the value of its default item type.</summary>
    public enum RdoMailFolderType { rdoMail = 0, rdoCalendar = 1, rdoContact = 2, rdoTask = 3, rdoJournal = 4, rdoNote = 5 }

    public enum rdoSaveAsType { olMSG = 3 }

    internal static class Mapi
    {
        internal static readonly string[] s_arrFolderTypes = { "mail", "calendar", "contact", "task", "journal", "note" };
        internal static readonly string[] s_arrItemClasses = { "IPM.Note", "IPM.Appointment", "IPM.Contact", "IPM.Task", "IPM.Activity", "IPM.StickyNote" };

        internal static COMException Error(string p_strMessage, uint p_uCode)
        {
            return new COMException(p_strMessage, unchecked((int)p_uCode));
        }
    }

    public class RDOExchangeConnectionProperties
    {
        /// <summary>
        /// Never read by this stub, so setting it changes no logon; in Redemption it makes the
        /// session connect to Exchange over RPC-over-HTTP.
        /// </summary>
        public bool UseROH { get; set; }
    }

    public class RDOSession
    {
        internal readonly List<RDOStore> m_listStores = new List<RDOStore>();
        private string m_strExchangeServer;

        public bool LoggedOn { get; private set; }

        public RDOExchangeConnectionProperties ExchangeConnectionProperties { get; } = new RDOExchangeConnectionProperties();

        public RDOStores Stores { get { return new RDOStores(this); } }

        /// <summary>Logs on to the default profile, which has no Exchange account here.</summary>
        public void Logon(object ProfileName, object Password, object ShowDialog, object NewSession, object ParentWindowHandle, object NoMailbox)
        {
            // Every argument is ignored here and only the flag is set: no profile is opened and no
            // dialog shown, whereas Redemption logs on to the named or default MAPI profile.
            LoggedOn = true;
        }

        public void Logoff()
        {
            LoggedOn = false;
            m_strExchangeServer = null;
            m_listStores.Clear();
        }

        public RDOPstStore LogonPstStore(string Path, int Format, string DisplayName)
        {
            if (!File.Exists(Path))
                new XDocument(new XElement("pst", new XAttribute("name", DisplayName))).Save(Path);
            RDOPstStore objStore = new RDOPstStore(this, Path, DisplayName);
            m_listStores.Add(objStore);
            LoggedOn = true;
            return objStore;
        }

        /// <summary>Opens the mailbox of User on the server; a server that isn't there refuses.</summary>
        public void LogonExchangeMailbox(string User, string ServerName)
        {
            m_listStores.Add(OpenMailbox(ServerName, User));
            m_strExchangeServer = ServerName;
            LoggedOn = true;
        }

        /// <summary>Needs an RPC-over-HTTP proxy that this machine has none of.</summary>
        public void LogonHostedExchangeMailbox(string SMTPAddress, string UserName, string Password)
        {
            throw Mapi.Error("Error in IMAPISession::OpenMsgStore: MAPI_E_NETWORK_ERROR", 0x80040115);
        }

        public string ExchangeMailboxServerName
        {
            get
            {
                if (m_strExchangeServer == null)
                    throw Mapi.Error("The session is not logged on to an Exchange mailbox: MAPI_E_NOT_FOUND", 0x8004010F);
                return m_strExchangeServer;
            }
        }

        /// <summary>The mailbox named by a legacyExchangeDN (".../cn=U"), on the server of this session.</summary>
        public RDOStore GetSharedMailbox(object Name)
        {
            string strName = Convert.ToString(Name) ?? "";
            int iCn = strName.LastIndexOf("cn=", StringComparison.OrdinalIgnoreCase);
            if (m_strExchangeServer == null || iCn < 0)
                throw Mapi.Error("Error in IAddrBook::ResolveName: MAPI_E_NOT_FOUND", 0x8004010F);
            RDOStore objStore = OpenMailbox(m_strExchangeServer, strName.Substring(iCn + 3));
            m_listStores.Add(objStore);
            return objStore;
        }

        /// <summary>A folder by its path, "\\Store name\Folder\Subfolder".</summary>
        public RDOFolder GetFolderFromPath(string Path)
        {
            string[] arrParts = Path.TrimStart('\\').Split('\\');
            foreach (RDOStore objStore in m_listStores)
            {
                if (!string.Equals(objStore.Name, arrParts[0], StringComparison.OrdinalIgnoreCase))
                    continue;
                RDOFolder objFolder = objStore.IPMRootFolder;
                for (int i = 1; i < arrParts.Length && objFolder != null; i++)
                    objFolder = objFolder.Folders.Find(arrParts[i]);
                if (objFolder != null)
                    return objFolder;
            }
            throw Mapi.Error("Could not open the folder " + Path + ": MAPI_E_NOT_FOUND", 0x8004010F);
        }

        private RDOStore OpenMailbox(string p_strServer, string p_strUser)
        {
            if (string.IsNullOrEmpty(p_strServer) || !Directory.Exists("/" + p_strServer))
                throw Mapi.Error("Error in IMAPISession::OpenMsgStore: MAPI_E_NETWORK_ERROR (" + p_strServer + ")", 0x80040115);
            string strFile = "/" + p_strServer + "/" + p_strUser + ".pst";
            if (!File.Exists(strFile))
            {
                XElement objRoot = new XElement("pst", new XAttribute("name", "Mailbox - " + p_strUser));
                string[,] arrDefaults = { { "Inbox", "mail" }, { "Sent Items", "mail" }, { "Deleted Items", "mail" }, { "Drafts", "mail" },
                    { "Outbox", "mail" }, { "Calendar", "calendar" }, { "Contacts", "contact" }, { "Journal", "journal" },
                    { "Notes", "note" }, { "Tasks", "task" } };
                for (int i = 0; i < arrDefaults.GetLength(0); i++)
                    objRoot.Add(new XElement("folder", new XAttribute("name", arrDefaults[i, 0]), new XAttribute("type", arrDefaults[i, 1])));
                new XDocument(objRoot).Save(strFile);
            }
            return new RDOStore(this, strFile, null, TxStoreKind.skPrimaryExchangeMailbox);
        }
    }

    public class RDOSessionClass : RDOSession
    {
    }

    public class RDOStores : IEnumerable
    {
        private readonly RDOSession m_objSession;

        internal RDOStores(RDOSession p_objSession) { m_objSession = p_objSession; }

        /// <summary>
        /// Opens a PST file in the session. A password-protected PST throws MAPI_E_FAILONEPROVIDER,
        /// a file that can't be read as a PST another COMException.
        /// </summary>
        public RDOPstStore AddPSTStore(string Path, object Format, object DisplayName)
        {
            RDOPstStore objStore = new RDOPstStore(m_objSession, Path, Convert.ToString(DisplayName));
            m_objSession.m_listStores.Add(objStore);
            return objStore;
        }

        public IEnumerator GetEnumerator() { return new List<RDOStore>(m_objSession.m_listStores).GetEnumerator(); }
    }

    public class RDOStore
    {
        internal readonly RDOSession m_objSession;
        internal readonly string m_strFile;
        internal readonly XDocument m_objDocument;
        private readonly string m_strName;

        internal RDOStore(RDOSession p_objSession, string p_strFile, string p_strName, TxStoreKind p_eKind)
        {
            m_objSession = p_objSession;
            m_strFile = p_strFile;
            StoreKind = p_eKind;
            try
            {
                using (Stream objStream = File.OpenRead(p_strFile))
                    m_objDocument = XDocument.Load(objStream);
                if (m_objDocument.Root.Name != "pst")
                    throw new InvalidDataException("not a PST file");
            }
            catch (Exception ex)
            {
                throw Mapi.Error("Error in IMAPISession::OpenMsgStore: MAPI_E_CORRUPT_DATA (" + ex.Message + ")", 0x80040116);
            }
            if (!string.IsNullOrEmpty((string)m_objDocument.Root.Attribute("password")))
                throw Mapi.Error("Error in IMAPISession::OpenMsgStore: MAPI_E_FAILONEPROVIDER", 0x8004011D);
            m_strName = string.IsNullOrEmpty(p_strName) ? ((string)m_objDocument.Root.Attribute("name") ?? Path.GetFileNameWithoutExtension(p_strFile)) : p_strName;
        }

        public string Name { get { return m_strName; } }

        public TxStoreKind StoreKind { get; private set; }

        public RDOFolder IPMRootFolder { get { return new RDOFolder2(this, m_objDocument.Root, null); } }

        public void Remove() { m_objSession.m_listStores.Remove(this); }

        internal void Save()
        {
            lock (m_objDocument)
                m_objDocument.Save(m_strFile);
        }
    }

    public class RDOPstStore : RDOStore
    {
        internal RDOPstStore(RDOSession p_objSession, string p_strFile, string p_strName)
            : base(p_objSession, p_strFile, p_strName, TxStoreKind.skPstUnicode) { }
    }

    public class RDOFolder
    {
        internal readonly RDOStore m_objStore;
        internal readonly XElement m_objElement;
        internal readonly RDOFolder m_objParent;

        internal RDOFolder(RDOStore p_objStore, XElement p_objElement, RDOFolder p_objParent)
        {
            m_objStore = p_objStore;
            m_objElement = p_objElement;
            m_objParent = p_objParent;
        }

        public string Name
        {
            get { return m_objParent == null ? "Top of " + m_objStore.Name : (string)m_objElement.Attribute("name"); }
        }

        public int DefaultItemType
        {
            get { return Math.Max(0, Array.IndexOf(Mapi.s_arrFolderTypes, (string)m_objElement.Attribute("type"))); }
        }

        public RDOFolders Folders { get { return new RDOFolders(this); } }

        public RDOItems Items { get { return new RDOItems(this); } }

        /// <summary>Copies this folder, its items and subfolders into the destination folder.</summary>
        public RDOFolder CopyTo(object DestinationFolder)
        {
            RDOFolder objDest = (RDOFolder)DestinationFolder;
            XElement objCopy = new XElement(m_objElement);
            objDest.m_objElement.Add(objCopy);
            objDest.m_objStore.Save();
            return new RDOFolder2(objDest.m_objStore, objCopy, objDest);
        }
    }

    public class RDOFolder2 : RDOFolder
    {
        internal RDOFolder2(RDOStore p_objStore, XElement p_objElement, RDOFolder p_objParent)
            : base(p_objStore, p_objElement, p_objParent) { }

        /// <summary>"\\Store name\Folder\Subfolder"; the root folder's path is "\\Store name".</summary>
        public string FolderPath
        {
            get { return m_objParent == null ? @"\\" + m_objStore.Name : ((RDOFolder2)m_objParent).FolderPath + @"\" + Name; }
        }
    }

    public class RDOFolders : IEnumerable
    {
        private readonly RDOFolder m_objParent;

        internal RDOFolders(RDOFolder p_objParent) { m_objParent = p_objParent; }

        private List<RDOFolder> List()
        {
            List<RDOFolder> listFolders = new List<RDOFolder>();
            foreach (XElement objElement in m_objParent.m_objElement.Elements("folder"))
                listFolders.Add(new RDOFolder2(m_objParent.m_objStore, objElement, m_objParent));
            return listFolders;
        }

        public int Count { get { return List().Count; } }

        /// <summary>1-based, as in MAPI.</summary>
        public RDOFolder this[int Index] { get { return List()[Index - 1]; } }

        internal RDOFolder Find(string p_strName)
        {
            return List().Find(f => string.Equals(f.Name, p_strName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>A new subfolder of the given RdoMailFolderType; a name already taken throws MAPI_E_COLLISION.</summary>
        public RDOFolder Add(string Name, object Type)
        {
            if (Find(Name) != null)
                throw Mapi.Error("Error in IMAPIFolder::CreateFolder: MAPI_E_COLLISION", 0x80040604);
            XElement objElement = new XElement("folder", new XAttribute("name", Name),
                new XAttribute("type", Mapi.s_arrFolderTypes[Type == null ? 0 : Convert.ToInt32(Type)]));
            m_objParent.m_objElement.Add(objElement);
            m_objParent.m_objStore.Save();
            return new RDOFolder2(m_objParent.m_objStore, objElement, m_objParent);
        }

        public IEnumerator GetEnumerator() { return List().GetEnumerator(); }
    }

    public class RDOItems
    {
        private readonly RDOFolder m_objFolder;

        internal RDOItems(RDOFolder p_objFolder) { m_objFolder = p_objFolder; }

        public int Count { get { return new List<XElement>(m_objFolder.m_objElement.Elements("item")).Count; } }

        /// <summary>1-based, as in MAPI.</summary>
        public RDOMail this[int Index]
        {
            get { return RDOMail.Create(m_objFolder, new List<XElement>(m_objFolder.m_objElement.Elements("item"))[Index - 1]); }
        }

        /// <summary>A new item of a message class ("IPM.Note") or a default item type; kept by its Save.</summary>
        public RDOMail Add(object Type)
        {
            string strClass = Type is string ? (string)Type : Mapi.s_arrItemClasses[Type == null ? 0 : Convert.ToInt32(Type)];
            XElement objElement = new XElement("item", new XAttribute("class", strClass));
            // The element joins the folder at once, so Count and the indexer already show the item
            // before its Save, unlike MAPI, where a new message appears in the folder only once
            // saved; Save here just writes the whole file.
            m_objFolder.m_objElement.Add(objElement);
            return RDOMail.Create(m_objFolder, objElement);
        }
    }

    public class RDOAttachment
    {
        internal RDOAttachment(string p_strFileName) { FileName = p_strFileName; }

        public string FileName { get; private set; }
    }

    public class RDOAttachments
    {
        private readonly List<XElement> m_listAttachments;

        internal RDOAttachments(XElement p_objItem) { m_listAttachments = new List<XElement>(p_objItem.Elements("attachment")); }

        public int Count { get { return m_listAttachments.Count; } }

        public RDOAttachment this[int Index] { get { return new RDOAttachment((string)m_listAttachments[Index - 1].Attribute("name")); } }
    }

    public class RDOMail
    {
        internal readonly RDOFolder m_objFolder;
        internal readonly XElement m_objElement;

        internal RDOMail(RDOFolder p_objFolder, XElement p_objElement)
        {
            m_objFolder = p_objFolder;
            m_objElement = p_objElement;
        }

        /// <summary>The item type that goes with the message class.</summary>
        internal static RDOMail Create(RDOFolder p_objFolder, XElement p_objElement)
        {
            string strClass = (string)p_objElement.Attribute("class") ?? "";
            if (IsClass(strClass, "IPM.Contact")) return new RDOContactItem(p_objFolder, p_objElement);
            if (IsClass(strClass, "IPM.Appointment")) return new RDOAppointmentItem(p_objFolder, p_objElement);
            if (IsClass(strClass, "IPM.Activity")) return new RDOJournalItem(p_objFolder, p_objElement);
            if (IsClass(strClass, "IPM.Task")) return new RDOTaskItem(p_objFolder, p_objElement);
            return new RDOMail(p_objFolder, p_objElement);
        }

        private static bool IsClass(string p_strClass, string p_strBase)
        {
            return p_strClass.Equals(p_strBase, StringComparison.OrdinalIgnoreCase)
                || p_strClass.StartsWith(p_strBase + ".", StringComparison.OrdinalIgnoreCase);
        }

        internal string Get(string p_strName) { return (string)m_objElement.Attribute(p_strName); }

        internal DateTime GetDate(string p_strName)
        {
            string strValue = Get(p_strName);
            return strValue == null ? DateTime.MinValue : DateTime.Parse(strValue, System.Globalization.CultureInfo.InvariantCulture);
        }

        public string MessageClass { get { return Get("class"); } }
        public string Subject { get { return Get("Subject"); } }
        public string SenderEmailAddress { get { return Get("SenderEmailAddress"); } }
        public string To { get { return Get("To"); } }
        public string CC { get { return Get("CC"); } }
        public string Body { get { return Get("Body"); } }
        public DateTime ReceivedTime { get { return GetDate("ReceivedTime"); } }

        public bool Sent
        {
            get { return Get("Sent") == "true"; }
            set { m_objElement.SetAttributeValue("Sent", value ? "true" : "false"); }
        }

        public RDOFolder Parent { get { return m_objFolder; } }

        public RDOAttachments Attachments { get { return new RDOAttachments(m_objElement); } }

        public void Save() { m_objFolder.m_objStore.Save(); }

        /// <summary>Into a folder: a copy of the item there. Onto an item: this item's properties and attachments.</summary>
        public object CopyTo(object Destination)
        {
            RDOMail objTarget = Destination as RDOMail;
            if (objTarget == null)
            {
                objTarget = ((RDOFolder)Destination).Items.Add(MessageClass);
                objTarget.m_objElement.ReplaceAll(m_objElement.Attributes(), m_objElement.Elements());
                objTarget.Save();
                return objTarget;
            }
            objTarget.m_objElement.ReplaceAll(m_objElement.Attributes(), m_objElement.Elements());
            return objTarget;
        }

        /// <summary>
        /// Type is ignored and the item's XML element is written, not an MSG file as Redemption
        /// writes for olMSG.
        /// </summary>
        public void SaveAs(string Path, object Type) { m_objElement.Save(Path); }

        public void Import(string Path, object Type)
        {
            // Type is ignored; only a file in the XML form that SaveAs writes can be read back,
            // not an MSG file.
            XElement objSaved = XElement.Load(Path);
            m_objElement.ReplaceAll(objSaved.Attributes(), objSaved.Elements());
        }
    }

    public class RDOContactItem : RDOMail
    {
        internal RDOContactItem(RDOFolder p_objFolder, XElement p_objElement) : base(p_objFolder, p_objElement) { }

        public string FullName { get { return Get("FullName"); } }
        public string Email1Address { get { return Get("Email1Address"); } }
        public string FileAs { get { return Get("FileAs"); } }
    }

    public class RDOAppointmentItem : RDOMail
    {
        internal RDOAppointmentItem(RDOFolder p_objFolder, XElement p_objElement) : base(p_objFolder, p_objElement) { }

        public string Location { get { return Get("Location"); } }
        public DateTime Start { get { return GetDate("Start"); } }
    }

    public class RDOJournalItem : RDOMail
    {
        internal RDOJournalItem(RDOFolder p_objFolder, XElement p_objElement) : base(p_objFolder, p_objElement) { }

        public string Type { get { return Get("Type"); } }
        public DateTime Start { get { return GetDate("Start"); } }
    }

    public class RDOTaskItem : RDOMail
    {
        internal RDOTaskItem(RDOFolder p_objFolder, XElement p_objElement) : base(p_objFolder, p_objElement) { }

        public string Categories { get { return Get("Categories"); } }
        public string Owner { get { return Get("Owner"); } }
        public DateTime StartDate { get { return GetDate("StartDate"); } }
    }
}
