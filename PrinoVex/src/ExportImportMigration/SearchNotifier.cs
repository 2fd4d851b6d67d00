using System;
using System.Collections;

namespace PrinoVex.ExportImportMigration
{
    /// <summary>
    /// One file found by the network search.
    /// </summary>
    public class FileDetails
    {
        public string m_strName;
        public string m_strPath;
        public long m_iSize;

        public FileDetails(string p_strName, string p_strPath, long p_iSize)
        {
            m_strName = p_strName;
            m_strPath = p_strPath;
            m_iSize = p_iSize;
        }
    }

    /// <summary>
    /// The files that the search found on one computer: a list of FileDetails.
    /// </summary>
    public class HostSearchResult
    {
        public string Hostname;
        public ArrayList fileList;
    }

    /// <summary>
    /// A found file as the UNC page lists it: name, path on its computer and size.
    /// </summary>
    public class UNCFileDetails
    {
        public string Filename;
        public string Filepath;
        public string Filesize;
    }

    /// <summary>
    /// Passes each computer's search result on as one evntUpdateFile per file. The search's pool
    /// threads call it at the same time, so results are raised one computer at a time.
    /// </summary>
    public class SearchNotifier
    {
        public delegate void UpdateFile(string HostName, string filename, string filesize, string filepath);
        public event UpdateFile evntUpdateFile;

        private readonly object m_objLock = new object();

        public void AddSearchResult(ref HostSearchResult p_objHostSearchResult)
        {
            lock (m_objLock)
            {
                if (p_objHostSearchResult == null || p_objHostSearchResult.fileList == null || evntUpdateFile == null)
                {
                    return;
                }
                foreach (FileDetails objFile in p_objHostSearchResult.fileList)
                {
                    evntUpdateFile(p_objHostSearchResult.Hostname, objFile.m_strName, objFile.m_iSize.ToString(), objFile.m_strPath);
                }
            }
        }
    }
}
