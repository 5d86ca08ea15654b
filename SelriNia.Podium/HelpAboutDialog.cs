/*
 * Builds an About dialog whose controls are first laid out by InitializeComponent with placeholder
 * text, then relabelled by the constructor from the PodiumStrings resources. The product line
 * depends on ProgramSettings.IsSystemLapTimer. The OK button is both AcceptButton and
 * CancelButton, so Enter and Escape each close the dialog with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SelriNia.Podium
{
	/// <summary>
	/// Dialog showing program version, system type and copyright information
	/// </summary>
	public class HelpAboutDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox picLogo;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Label lblCopyright;
		private System.Windows.Forms.Label lblVersion;
		private System.Windows.Forms.Label lblSystemType;
        private System.Resources.ResourceManager ResMgr;
    
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public HelpAboutDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Must run after InitializeComponent, because the designer's placeholder texts would
            // otherwise overwrite the resource strings.
            ResMgr = new System.Resources.ResourceManager("SelriNia.Podium.PodiumStrings", typeof(PodiumPlus).Assembly);

            this.Text = ResMgr.GetString("frmHelpAbout");
            lblVersion.Text = ResMgr.GetString("ProgramName") + " " + ResMgr.GetString("Version");

            // The "for " prefix stays a literal, not a resource string, and the product name is
            // appended to it.
            lblSystemType.Text = "for ";
            if (ProgramSettings.IsSystemLapTimer)
            {
                lblSystemType.Text += ResMgr.GetString("lblProductRCA40");
            }
            else
            {
                lblSystemType.Text += ResMgr.GetString("lblProductSWIS10");
            }

            lblCopyright.Text = ResMgr.GetString("lblCopyright");
            btnOK.Text = ResMgr.GetString("btnOK");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are disposed only on explicit disposal, not from a finalizer.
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
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(HelpAboutDialog));
			this.picLogo = new System.Windows.Forms.PictureBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.lblCopyright = new System.Windows.Forms.Label();
			this.lblVersion = new System.Windows.Forms.Label();
			this.lblSystemType = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// picLogo
			// 
			this.picLogo.BackColor = System.Drawing.Color.White;
			this.picLogo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picLogo.Image = ((System.Drawing.Bitmap)(resources.GetObject("picLogo.Image")));
			this.picLogo.Location = new System.Drawing.Point(16, 8);
			this.picLogo.Name = "picLogo";
			this.picLogo.Size = new System.Drawing.Size(72, 56);
			this.picLogo.TabIndex = 0;
			this.picLogo.TabStop = false;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(216, 80);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			// 
			// lblCopyright
			// 
			this.lblCopyright.Location = new System.Drawing.Point(104, 48);
			this.lblCopyright.Name = "lblCopyright";
			this.lblCopyright.Size = new System.Drawing.Size(200, 16);
			this.lblCopyright.TabIndex = 2;
			this.lblCopyright.Text = "Copyright (C) 2003 SelriNia Limited.";
			this.lblCopyright.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblVersion
			// 
			this.lblVersion.Location = new System.Drawing.Point(104, 8);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new System.Drawing.Size(200, 16);
			this.lblVersion.TabIndex = 3;
			this.lblVersion.Text = "Podium Version 1.0.0";
			this.lblVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblSystemType
			// 
			this.lblSystemType.Location = new System.Drawing.Point(104, 24);
			this.lblSystemType.Name = "lblSystemType";
			this.lblSystemType.Size = new System.Drawing.Size(200, 16);
			this.lblSystemType.TabIndex = 4;
			this.lblSystemType.Text = "for <system type>";
			this.lblSystemType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// HelpAboutDialog
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnOK;
			this.ClientSize = new System.Drawing.Size(306, 120);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.lblSystemType,
																		  this.lblVersion,
																		  this.lblCopyright,
																		  this.btnOK,
																		  this.picLogo});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "HelpAboutDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "HelpAboutDialog";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
