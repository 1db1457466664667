/*
 * Modal folder picker. Choosing a drive points the folder list at that drive, and the label echoes
 * the list's current path. On OK, that path is copied into sChemin, which the caller reads through
 * sGetChemin after the dialog returns. Cancel only sets DialogResult and leaves sChemin untouched.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZenvoNix
{
	/// <summary>
	/// Description résumée de Explorateur.
	/// </summary>
	public class Explorateur : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button buttonValidation;
		private System.Windows.Forms.Button buttonAnnuler;
		private Microsoft.VisualBasic.Compatibility.VB6.DirListBox dirListBox2;
		private Microsoft.VisualBasic.Compatibility.VB6.DriveListBox driveListBox2;
		private System.Windows.Forms.Label label1;

		/// <summary>
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Empty until OK is pressed. After a cancel, sGetChemin returns "" or the path from an
		/// earlier OK on the same form.
		/// </summary>
		private string sChemin="";

		public Explorateur()
		{
			//
			// Requis pour la prise en charge du Concepteur Windows Form
			//
			InitializeComponent();
			label1.Text = dirListBox2.Path;
			// This must follow InitializeComponent, which sets a different title that this line
			// overrides.
			this.Text = "Emplacement de e-POP";

		}

		public String sGetChemin()
		{
			return sChemin;
		}

		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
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

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Explorateur));
			this.buttonValidation = new System.Windows.Forms.Button();
			this.buttonAnnuler = new System.Windows.Forms.Button();
			this.dirListBox2 = new Microsoft.VisualBasic.Compatibility.VB6.DirListBox();
			this.driveListBox2 = new Microsoft.VisualBasic.Compatibility.VB6.DriveListBox();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// buttonValidation
			// 
			this.buttonValidation.BackColor = System.Drawing.Color.Gold;
			this.buttonValidation.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonValidation.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonValidation.ForeColor = System.Drawing.Color.MidnightBlue;
			this.buttonValidation.Location = new System.Drawing.Point(64, 256);
			this.buttonValidation.Name = "buttonValidation";
			this.buttonValidation.Size = new System.Drawing.Size(80, 24);
			this.buttonValidation.TabIndex = 1;
			this.buttonValidation.Text = "OK";
			this.buttonValidation.Click += new System.EventHandler(this.buttonValidation_Click);
			// 
			// buttonAnnuler
			// 
			this.buttonAnnuler.BackColor = System.Drawing.Color.Gold;
			this.buttonAnnuler.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonAnnuler.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonAnnuler.ForeColor = System.Drawing.Color.MidnightBlue;
			this.buttonAnnuler.Location = new System.Drawing.Point(192, 256);
			this.buttonAnnuler.Name = "buttonAnnuler";
			this.buttonAnnuler.Size = new System.Drawing.Size(80, 24);
			this.buttonAnnuler.TabIndex = 2;
			this.buttonAnnuler.Text = "Annuler";
			// 
			// dirListBox2
			// 
			this.dirListBox2.ForeColor = System.Drawing.Color.Navy;
			this.dirListBox2.IntegralHeight = false;
			this.dirListBox2.Location = new System.Drawing.Point(8, 64);
			this.dirListBox2.Name = "dirListBox2";
			this.dirListBox2.Size = new System.Drawing.Size(320, 184);
			this.dirListBox2.TabIndex = 5;
			this.dirListBox2.DoubleClick += new System.EventHandler(this.dirListBox2_DoubleClick);
			// 
			// driveListBox2
			// 
			this.driveListBox2.ForeColor = System.Drawing.Color.Navy;
			this.driveListBox2.Location = new System.Drawing.Point(8, 8);
			this.driveListBox2.Name = "driveListBox2";
			this.driveListBox2.Size = new System.Drawing.Size(320, 21);
			this.driveListBox2.TabIndex = 6;
			this.driveListBox2.SelectedIndexChanged += new System.EventHandler(this.driveListBox2_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(312, 23);
			this.label1.TabIndex = 7;
			// 
			// Explorateur
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.AliceBlue;
			this.ClientSize = new System.Drawing.Size(336, 286);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.driveListBox2);
			this.Controls.Add(this.dirListBox2);
			this.Controls.Add(this.buttonAnnuler);
			this.Controls.Add(this.buttonValidation);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Explorateur";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Choisissez un répertoire";
			this.ResumeLayout(false);

		}
		#endregion

		private void buttonValidation_Click(object sender, System.EventArgs e)
		{
			// This reads the list's Path, the current folder, not merely a highlighted entry. The
			// OK button's DialogResult is what ends a ShowDialog call.
			sChemin = dirListBox2.Path;
			this.Hide();
		}

		private void driveListBox2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A new drive moves the folder list to that drive; the label follows. A drive that is
			// not ready (an empty reader, a lost network drive) is told, and the list stays.
			try
			{
				dirListBox2.Path = driveListBox2.Drive;
			}
			catch
			{
				MessageBox.Show("Le lecteur "+driveListBox2.Drive+" n'est pas prêt","Avertissement",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			label1.Text = dirListBox2.Path;
			dirListBox2.Refresh();
		}

		private void dirListBox2_DoubleClick(object sender, System.EventArgs e)
		{
			// Double-clicking is what moves the list's Path to another folder, so the label is
			// resynced here.
			label1.Text = dirListBox2.Path;
		}
	}
}
