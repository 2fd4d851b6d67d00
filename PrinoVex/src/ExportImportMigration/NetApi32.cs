/*
 * Wraps the netapi32 share calls. CreateShare fills a SHARE_INFO_2 record and passes it to
 * NetShareAdd at level 2, and DeleteShare calls NetShareDel. Both log any non-zero status and
 * return it unchanged rather than throwing, so callers must check the result.
 */
using System;
using System.Runtime.InteropServices;

namespace PrinoVex.ExportImportMigration
{
    /// <summary>
    /// Creates and deletes shares on a computer through netapi32.
    /// </summary>
    public class NetApi32
    {
        private const int STYPE_DISKTREE = 0;
        private const int ACCESS_ALL = 0x7F;

        /// <summary>
        /// Field order and types must match the native level-2 share record exactly, because the
        /// struct is marshalled by position.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct SHARE_INFO_2
        {
            [MarshalAs(UnmanagedType.LPWStr)] public string shi2_netname;
            public int shi2_type;
            [MarshalAs(UnmanagedType.LPWStr)] public string shi2_remark;
            public int shi2_permissions;
            public int shi2_max_uses;
            public int shi2_current_uses;
            [MarshalAs(UnmanagedType.LPWStr)] public string shi2_path;
            [MarshalAs(UnmanagedType.LPWStr)] public string shi2_passwd;
        }

        [DllImport("netapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int NetShareAdd(string servername, int level, ref SHARE_INFO_2 buf, out int parm_err);

        [DllImport("netapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int NetShareDel(string servername, string netname, int reserved);

        /// <summary>
        /// Shares p_strPath of p_strServer as p_strShareName, followed by "$" when p_bHidden is set.
        /// p_bSingleUser limits the share to one connection. Returns the netapi32 status, 0 for success.
        /// </summary>
        public int CreateShare(string p_strServer, string p_strPath, string p_strShareName, string p_strRemark, bool p_bSingleUser, bool p_bHidden)
        {
            SHARE_INFO_2 objShareInfo = new SHARE_INFO_2();
            // A share named "Data" with p_bHidden set is created as "Data$". DeleteShare adds no
            // suffix, so a hidden share must be deleted by its full name, "$" included.
            objShareInfo.shi2_netname = p_bHidden ? p_strShareName + "$" : p_strShareName;
            objShareInfo.shi2_type = STYPE_DISKTREE;
            objShareInfo.shi2_remark = p_strRemark;
            objShareInfo.shi2_permissions = ACCESS_ALL;
            // -1 lets the share accept any number of connections.
            objShareInfo.shi2_max_uses = p_bSingleUser ? 1 : -1;
            objShareInfo.shi2_path = p_strPath;
            int iParmErr;
            // The level argument 2 tells netapi32 to read the buffer as SHARE_INFO_2, so changing
            // the struct means changing this level as well.
            int iResult = NetShareAdd(p_strServer, 2, ref objShareInfo, out iParmErr);
            if (iResult != 0)
            {
                ExceptionLogger.LogInformation("NetShareAdd " + objShareInfo.shi2_netname + " on " + p_strServer + " failed: " + iResult);
            }
            return iResult;
        }

        /// <summary>Deletes the share p_strShareName of p_strServer. Returns the netapi32 status.</summary>
        public int DeleteShare(string p_strServer, string p_strShareName)
        {
            // The last argument is reserved and passed as 0.
            int iResult = NetShareDel(p_strServer, p_strShareName, 0);
            if (iResult != 0)
            {
                ExceptionLogger.LogInformation("NetShareDel " + p_strShareName + " on " + p_strServer + " failed: " + iResult);
            }
            return iResult;
        }
    }
}
