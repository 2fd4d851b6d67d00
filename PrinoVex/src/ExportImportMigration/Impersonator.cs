/*
 * Switches the current thread to another account's credentials. The constructor logs on,
 * impersonates the token and releases the handle at once, and UndoImpersonation returns the thread
 * to its own identity. Each successful construction needs one UndoImpersonation call to end it.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace PrinoVex.ExportImportMigration
{
    /// <summary>
    /// Runs the calling thread as another Windows account until UndoImpersonation.
    /// </summary>
    public class Impersonator
    {
        /// <summary>
        /// With this logon type the given credentials serve only outbound network connections, and
        /// local access still uses the caller's own identity.
        /// </summary>
        private const int LOGON32_LOGON_NEW_CREDENTIALS = 9;
        private const int LOGON32_PROVIDER_WINNT50 = 3;

        private WindowsImpersonationContext m_objContext;

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "LogonUserW")]
        private static extern bool LogonUser(string lpszUsername, string lpszDomain, string lpszPassword, int dwLogonType, int dwLogonProvider, out IntPtr phToken);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);

        /// <summary>Logs the account on and impersonates it; throws when the logon fails.</summary>
        public Impersonator(string p_strUserName, string p_strDomainName, string p_strPassword)
        {
            IntPtr hToken;
            if (!LogonUser(p_strUserName, p_strDomainName, p_strPassword, LOGON32_LOGON_NEW_CREDENTIALS, LOGON32_PROVIDER_WINNT50, out hToken))
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }
            try
            {
                m_objContext = new WindowsIdentity(hToken).Impersonate();
            }
            finally
            {
                // Runs whether Impersonate succeeds or throws, so the logon token handle is never
                // leaked.
                CloseHandle(hToken);
            }
        }

        public void UndoImpersonation()
        {
            // The null check makes a second call do nothing.
            if (m_objContext != null)
            {
                m_objContext.Undo();
                m_objContext = null;
            }
        }
    }
}
