/*
 * Shows the opening options screen and, from its one button, replaces itself in the main form's
 * mainPanel with a new ImportToMailBoxUsrCntrl, passing on the form and the demo flag it was
 * given. It makes the swap directly on the public mainPanel, with the same clear-then-add steps as
 * MainForm.showScreen.
 */
using System;
using System.Windows.Forms;
using PrinoVex.ExportImportMigration;

namespace PrinoVex.ImportMigration
{
    /// <summary>
    /// The options screen the program opens on; its one option opens the PST import screen.
    /// </summary>
    public class MigrationOptionUsrControl : UserControl
    {
        private MainForm m_objMainForm;
        private bool m_bIsDemoVersion;
        private Panel topPanel;
        private Label lblHeader;
        private SysFramework.Tools.SysButton.SysButton btnImportToMailbox;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MigrationOptionUsrControl(MainForm p_objMainForm, bool p_bIsDemoVersion)
        {
            InitializeComponent();
            m_objMainForm = p_objMainForm;
            m_bIsDemoVersion = p_bIsDemoVersion;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnImportToMailbox_Click(object sender, EventArgs e)
        {
            try
            {
                // The new screen is built before Clear runs, so if its constructor throws, the
                // options screen stays in place and the error is only logged.
                ImportToMailBoxUsrCntrl importUsrCntrl = new ImportToMailBoxUsrCntrl(m_objMainForm, m_bIsDemoVersion);
                importUsrCntrl.Dock = DockStyle.Fill;
                m_objMainForm.mainPanel.Controls.Clear();
                m_objMainForm.mainPanel.Controls.Add(importUsrCntrl);
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogError("MigrationOptionUsrControl", "btnImportToMailbox_Click", ex);
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// The header strip docks Top at 30 pixels high, while the button is placed at a fixed
        /// position. The 839 width matches MainForm's client width, and Fill docking overrides this
        /// size once the control is added.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.topPanel = new System.Windows.Forms.Panel();
            this.lblHeader = new System.Windows.Forms.Label();
            this.btnImportToMailbox = new SysFramework.Tools.SysButton.SysButton();
            this.topPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // topPanel
            // 
            this.topPanel.BackgroundImage = global::PrinoVex.ImportMigration.Properties.Resources.sectionheader;
            this.topPanel.Controls.Add(this.lblHeader);
            this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(839, 30);
            // 
            // lblHeader
            // 
            this.lblHeader.AutoSize = true;
            this.lblHeader.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblHeader.BackColor = System.Drawing.Color.Transparent;
            this.lblHeader.ForeColor = System.Drawing.Color.White;
            this.lblHeader.Location = new System.Drawing.Point(2, 8);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Text = "Select Migration Option";
            // 
            // btnImportToMailbox
            // 
            this.btnImportToMailbox.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.btnImportToMailbox.Location = new System.Drawing.Point(40, 70);
            this.btnImportToMailbox.Name = "btnImportToMailbox";
            this.btnImportToMailbox.Size = new System.Drawing.Size(420, 40);
            this.btnImportToMailbox.Text = "Import MS Outlook PST file(s) to Exchange Mailbox(es)";
            this.btnImportToMailbox.Click += new System.EventHandler(this.btnImportToMailbox_Click);
            // 
            // MigrationOptionUsrControl
            // 
            this.BackgroundImage = global::PrinoVex.ImportMigration.Properties.Resources.back;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.btnImportToMailbox);
            this.Controls.Add(this.topPanel);
            this.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.Name = "MigrationOptionUsrControl";
            this.Size = new System.Drawing.Size(839, 484);
            this.topPanel.ResumeLayout(false);
            this.topPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
