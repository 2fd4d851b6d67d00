/*
 * Polls ObjectHolder.obj_isCopyDone every 200 ms with a WinForms timer, whose ticks run on the UI
 * thread, and closes the dialog once a worker has set the flag. The dialog has no control box, so
 * in this code the flag is its only way to close.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PrinoVex.ImportMigration
{
    /// <summary>
    /// The "please wait" dialog: shows ObjectHolder.obj_ProcessingTextMsg and closes itself once
    /// ObjectHolder.obj_isCopyDone is set.
    /// </summary>
    public class Processing : Form
    {
        private Label lblMessage;
        private Timer tmrCheckDone;
        private System.ComponentModel.IContainer components;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Processing()
        {
            InitializeComponent();
            // The message is read only once, so later changes to obj_ProcessingTextMsg don't reach
            // the label.
            lblMessage.Text = ObjectHolder.obj_ProcessingTextMsg;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void tmrCheckDone_Tick(object sender, EventArgs e)
        {
            // The timer keeps running: Mono's modal loop ends on the message after Close.
            if (ObjectHolder.obj_isCopyDone)
            {
                // Nothing here resets the flag, so a dialog shown while the flag is still true
                // closes on its first tick.
                Close();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // components owns tmrCheckDone, so disposing it stops and frees the timer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblMessage = new System.Windows.Forms.Label();
            this.tmrCheckDone = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMessage.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblMessage.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tmrCheckDone
            // 
            this.tmrCheckDone.Enabled = true;
            this.tmrCheckDone.Interval = 200;
            this.tmrCheckDone.Tick += new System.EventHandler(this.tmrCheckDone_Tick);
            // 
            // Processing
            // 
            this.ClientSize = new System.Drawing.Size(300, 80);
            this.ControlBox = false;
            this.Controls.Add(this.lblMessage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "Processing";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = MessageClass.strAppTitle;
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        #endregion
    }
}
