/*
 * Builds a centred window whose only control is a read-only grid pairing each mailbox name with a
 * status image; it has no logic of its own, so callers fill dgviewCreateUser directly.
 */
using System.Windows.Forms;

namespace PrinoVex.ExportImportMigration
{
    /// <summary>
    /// Lists the mailbox users being created, with a status picture for each.
    /// </summary>
    public class CreateUserStatusForm : Form
    {
        public DataGridView dgviewCreateUser;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CreateUserStatusForm()
        {
            InitializeComponent();
        }

        #region Windows Form Designer generated code

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.dgviewCreateUser = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dgviewCreateUser)).BeginInit();
            this.SuspendLayout();
            // 
            // dgviewCreateUser
            // 
            this.dgviewCreateUser.AllowUserToAddRows = false;
            this.dgviewCreateUser.Columns.Add(new DataGridViewTextBoxColumn { Name = "colMailboxName", HeaderText = "Mailbox Name", Width = 250 });
            this.dgviewCreateUser.Columns.Add(new DataGridViewImageColumn { Name = "colStatus", HeaderText = "Status" });
            this.dgviewCreateUser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgviewCreateUser.Name = "dgviewCreateUser";
            this.dgviewCreateUser.ReadOnly = true;
            this.dgviewCreateUser.RowHeadersVisible = false;
            // 
            // CreateUserStatusForm
            // 
            this.ClientSize = new System.Drawing.Size(400, 250);
            this.Controls.Add(this.dgviewCreateUser);
            this.Name = "CreateUserStatusForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Create User Status";
            ((System.ComponentModel.ISupportInitialize)(this.dgviewCreateUser)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
