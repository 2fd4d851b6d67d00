/*
 * Keeps one screen at a time in mainPanel and swaps it when the tool strip's buttons are clicked.
 * The constructor and Home build a new MigrationOptionUsrControl, and Migration builds a new
 * ImportToMailBoxUsrCntrl. Each screen is handed this form and m_bIsDemoVersion, and showScreen
 * puts it in place.
 */
using System;
using System.Windows.Forms;
using PrinoVex.ExportImportMigration;

namespace PrinoVex.ImportMigration
{
    /// <summary>
    /// The program's window: a tool strip (Home, Migration) over mainPanel, which holds the current
    /// screen. The program is the demo version.
    /// </summary>
    public class MainForm : Form
    {
        public ToolStripButton homeToolStripButton;
        public ToolStripButton toolStrpMigrationBtn;
        /// <summary>
        /// Public so that a screen can swap the content itself, as MigrationOptionUsrControl does.
        /// </summary>
        public Panel mainPanel;
        /// <summary>Set to 1 before the program closes the form itself.</summary>
        public int m_flg_Close;
        private ToolStrip mainToolStrip;
        private bool m_bIsDemoVersion = true;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MainForm()
        {
            InitializeComponent();
            showScreen(new MigrationOptionUsrControl(this, m_bIsDemoVersion));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void showScreen(UserControl p_objScreen)
        {
            try
            {
                // Clearing first leaves the panel holding only the new screen; every click builds
                // a fresh screen, so nothing a screen held survives navigation.
                mainPanel.Controls.Clear();
                p_objScreen.Dock = DockStyle.Fill;
                mainPanel.Controls.Add(p_objScreen);
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogError("MainForm", "showScreen", ex);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void homeToolStripButton_Click(object sender, EventArgs e)
        {
            showScreen(new MigrationOptionUsrControl(this, m_bIsDemoVersion));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void toolStrpMigrationBtn_Click(object sender, EventArgs e)
        {
            showScreen(new ImportToMailBoxUsrCntrl(this, m_bIsDemoVersion));
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// mainPanel is added before mainToolStrip because WinForms docks the later-added control
        /// first: the strip, docked Top by default, takes its row and the Fill panel gets what is
        /// left.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.mainToolStrip = new System.Windows.Forms.ToolStrip();
            this.homeToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStrpMigrationBtn = new System.Windows.Forms.ToolStripButton();
            this.mainPanel = new System.Windows.Forms.Panel();
            this.mainToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainToolStrip
            // 
            this.mainToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.homeToolStripButton,
            this.toolStrpMigrationBtn});
            this.mainToolStrip.Name = "mainToolStrip";
            // 
            // homeToolStripButton
            // 
            this.homeToolStripButton.Name = "homeToolStripButton";
            this.homeToolStripButton.Text = "Home";
            this.homeToolStripButton.Click += new System.EventHandler(this.homeToolStripButton_Click);
            // 
            // toolStrpMigrationBtn
            // 
            this.toolStrpMigrationBtn.Name = "toolStrpMigrationBtn";
            this.toolStrpMigrationBtn.Text = "Migration";
            this.toolStrpMigrationBtn.Click += new System.EventHandler(this.toolStrpMigrationBtn_Click);
            // 
            // mainPanel
            // 
            this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPanel.Name = "mainPanel";
            // 
            // MainForm
            // 
            this.ClientSize = new System.Drawing.Size(839, 509);
            this.Controls.Add(this.mainPanel);
            this.Controls.Add(this.mainToolStrip);
            this.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = MessageClass.strAppTitle;
            this.mainToolStrip.ResumeLayout(false);
            this.mainToolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
