/*
 * Public string fields for credentials, server, domain, store and path settings. There is no logic
 * or validation, so callers set and read each field directly.
 */
namespace PrinoVex.ExportImportMigration
{
    public class ExchangeInfoClass
    {
        public string m_strUserName;
        public string m_strPassword;
        public string m_strServerName;
        public string m_strDomainName;
        public string m_strMailStoreName;
        public string m_strHomeMDBPath;
        public string m_strHomeMTAPath;
        public string m_strExchHomeServerName;
        public string m_strUserOUPath;
    }
}
