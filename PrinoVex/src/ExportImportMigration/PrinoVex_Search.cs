/*
 * Hosts a SearchUsrCntrl, docked to fill the form's only panel, and hands its results back to the
 * ImportToMailBoxUsrCntrl that opened the dialog. On close, if the static ObjectHolder flag is
 * set, the selected files and the share-deletion table are copied onto that parent. ArryFiles and
 * DeleteShare query the control afresh on each call rather than returning a stored copy.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using PrinoVex.ImportMigration;

namespace PrinoVex.ExportImportMigration
{
    public class PrinoVex_Search : System.Windows.Forms.Form
    {

        public SearchUsrCntrl m_objUserCntrl;
        private ImportToMailBoxUsrCntrl m_objParentForm;
        private System.ComponentModel.IContainer components;
		public System.Windows.Forms.Panel MainPanelSrch;
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public PrinoVex_Search(ImportToMailBoxUsrCntrl objParentFrm)
		{
			// InitializeComponent must run first because it creates MainPanelSrch, which
			// OpenSearchCntrl fills; reversing the two calls would dereference a null panel.
			InitializeComponent();
			OpenSearchCntrl();
			m_objParentForm = objParentFrm;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OpenSearchCntrl()
		{
			// Clearing first means a repeat call replaces the hosted control instead of stacking a
			// second one in the panel.
			MainPanelSrch.Controls.Clear();
			m_objUserCntrl = new SearchUsrCntrl(this);
			m_objUserCntrl.Dock = DockStyle.Fill;
			MainPanelSrch.Controls.Add(m_objUserCntrl);
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ArrayList ArryFiles()
        {
            return m_objUserCntrl.SelectedFiles();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Hashtable DeleteShare()
        {
            return m_objUserCntrl.ShareDel();
        }
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void PrinoVex_Search_FormClosed(object sender, FormClosedEventArgs e)
		{
			// No exception from the copy leaves this handler. If ShareDel throws after
			// SelectedFiles succeeds, the parent gets the new file list but keeps its old share
			// table.
			try
			{
				// When the static flag is false, the parent's m_FilesSelected and m_hsShareDel
				// keep whatever they held before the dialog opened.
				if (PrinoVex.ImportMigration.ObjectHolder.isDoneClickOfSearchUNCcntrlForm)
				{
					m_objParentForm.m_FilesSelected = m_objUserCntrl.SelectedFiles();
					m_objParentForm.m_hsShareDel = m_objUserCntrl.ShareDel();
				}
			}
            catch (Exception)
			{
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		#region Windows Form Designer generated code
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinoVex_Search));
			this.MainPanelSrch = new System.Windows.Forms.Panel();
			this.SuspendLayout();

			this.MainPanelSrch.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MainPanelSrch.Location = new System.Drawing.Point(0, 0);
			this.MainPanelSrch.Name = "MainPanelSrch";
			this.MainPanelSrch.Size = new System.Drawing.Size(774, 506);
			this.MainPanelSrch.TabIndex = 0;
			// 
			// PrinoVex_Search
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7.0F, 13.0F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(774, 506);
			this.Controls.Add(this.MainPanelSrch);
			this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PrinoVex_Search";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Search";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PrinoVex_Search_FormClosed);
			this.ResumeLayout(false);

		}
		
		#endregion
    }
}
