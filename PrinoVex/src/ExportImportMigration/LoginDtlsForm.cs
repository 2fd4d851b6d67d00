using System.Windows.Forms;

namespace PrinoVex.ExportImportMigration
{
    /// <summary>
    /// Login details dialog; the import screen only declares a field of this type.
    /// </summary>
    public class LoginDtlsForm : Form
    {
    }
}
