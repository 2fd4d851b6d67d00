using System;
using System.IO;

namespace PrinoVex.ExportImportMigration
{
    /// <summary>
    /// Checks whether a computer's share can be reached.
    /// </summary>
    public class NetShare
    {
        /// <summary>True when the share p_strShareName of p_strHostPath (for example "\\PC1", "C$") can be opened.</summary>
        public bool IsShareOnline(string p_strHostPath, string p_strShareName)
        {
            try
            {
                return Directory.Exists(p_strHostPath + "\\" + p_strShareName);
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogError("NetShare", "IsShareOnline", ex);
                return false;
            }
        }
    }
}
