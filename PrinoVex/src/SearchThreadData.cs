/*
 * Bundles a search's path, credentials, domain, extension and host into one object that can be
 * passed as a single value. The constructor copies each argument into its field.
 */
using PrinoVex.ImportMigration;

namespace PrinoVex
{
    internal class SearchThreadData
    {
        public string m_path;
        public string m_username;
        public string m_passwrd;
        public string m_domainname;
        public string m_extension;
        public string m_currentHost;
        /// <summary>
        /// The constructor doesn't set this, so it stays 0 until a caller assigns it.
        /// </summary>
        public int ThreadIndex;

        public SearchThreadData(string p_path, string p_username, string p_passwrd, string p_domainname, string p_extension, string p_currentHost)
        {
            m_path = p_path;
            m_username = p_username;
            m_passwrd = p_passwrd;
            m_domainname = p_domainname;
            m_extension = p_extension;
            m_currentHost = p_currentHost;
        }
    }
}
