/*
 * Collects Exchange connection details in a modal dialog and hands them back through public
 * fields. The six text boxes are built in a loop from s_arrLabels, and OK copies them, trimmed,
 * into the string fields by index. The caller reads m_bIsSuccessfull after the dialog closes to
 * know whether those values can be used.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SysFramework.Tools.SysButton;

namespace PrinoVex.ExportImportMigration
{
    /// <summary>
    /// Asks for the Exchange and directory details that user creation needs. m_bIsSuccessfull is
    /// true only after OK with the server, the domain and the mail store filled in.
    /// </summary>
    public class ExchangeDtlsForm : Form
    {
        public bool m_bIsSuccessfull;
        public string m_strServerName;
        public string m_strDomainName;
        public string m_strUserName;
        public string m_strMailStoreName;
        public string m_strOUPath;
        public string m_strSysMailboxPath;
        public string m_strExchServerName;
        public string m_strHomeMDBPath;
        public string m_strHomeMTAPath;
        public string m_strExchHomeServerName;

        /// <summary>
        /// The order here fixes each box's index in m_arrFields, and btnOk_Click reads the boxes by
        /// number, so inserting or reordering a label means changing those indexes too.
        /// </summary>
        private static readonly string[] s_arrLabels = { "Server Name", "Domain Name", "Mail Store Name",
            "Home MDB Path", "Home MTA Path", "Exchange Home Server Name" };
        private TextBox[] m_arrFields;
        private SysButton btnOk;
        private SysButton btnCancel;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ExchangeDtlsForm()
        {
            InitializeComponent();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnOk_Click(object sender, EventArgs e)
        {
            m_strServerName = m_arrFields[0].Text.Trim();
            m_strDomainName = m_arrFields[1].Text.Trim();
            m_strMailStoreName = m_arrFields[2].Text.Trim();
            m_strHomeMDBPath = m_arrFields[3].Text.Trim();
            m_strHomeMTAPath = m_arrFields[4].Text.Trim();
            m_strExchHomeServerName = m_arrFields[5].Text.Trim();
            // Only the first three boxes are required; the two paths and the home server may stay
            // empty. A value of only spaces counts as empty because of the Trim above.
            if (m_strServerName == "" || m_strDomainName == "" || m_strMailStoreName == "")
            {
                PrinoVex.Gadgets.Util.ShowAlert(MessageClass.strCompanyName, MessageClass.strAppTitle, "Please enter the server name, the domain name and the mail store name.", PrinoVex.Gadgets.Choice.OK, PrinoVex.Gadgets.IconType.Stop);
                // The dialog stays open so the user can correct the input, and m_bIsSuccessfull
                // keeps whatever value it had.
                return;
            }
            m_bIsSuccessfull = true;
            Close();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closing with the window's close box skips this handler, so m_bIsSuccessfull keeps
            // its earlier value.
            m_bIsSuccessfull = false;
            Close();
        }

        #region Windows Form Designer generated code

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.btnOk = new SysFramework.Tools.SysButton.SysButton();
            this.btnCancel = new SysFramework.Tools.SysButton.SysButton();
            this.m_arrFields = new TextBox[s_arrLabels.Length];
            this.SuspendLayout();
            for (int i = 0; i < s_arrLabels.Length; i++)
            {
                Label lblField = new Label();
                lblField.Location = new Point(12, 15 + i * 28);
                lblField.Size = new Size(190, 20);
                lblField.Text = s_arrLabels[i];
                this.m_arrFields[i] = new TextBox();
                this.m_arrFields[i].Location = new Point(205, 12 + i * 28);
                this.m_arrFields[i].Name = "txt" + s_arrLabels[i].Replace(" ", "");
                this.m_arrFields[i].Size = new Size(260, 21);
                this.Controls.Add(lblField);
                this.Controls.Add(this.m_arrFields[i]);
            }
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(259, 185);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(100, 28);
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(365, 185);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 28);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // ExchangeDtlsForm
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(480, 225);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExchangeDtlsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Exchange Details";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
