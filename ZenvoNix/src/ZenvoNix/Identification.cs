/*
 * Loads the IDENTIFICATION row into two text boxes and three check boxes each time the form
 * becomes visible, and writes them back when Valider is clicked. Check boxes are stored as the
 * strings "oui" and "non". After saving, the same values are copied into Etat fields, so other
 * code sees them without rereading the table. Only one instance is ever built, and closing it only
 * hides it, so the same form is reshown and reloaded each time.
 */
using QUATEVIA.API.PP.UTILS.BD;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace ZenvoNix
{
	/// <summary>
	/// The establishment's identification: shows the IDENTIFICATION row each time the dialog
	/// opens; Valider saves it and copies it into Etat.
	/// </summary>
	public class Identification : Form
	{
		#region membres
		/// <summary>
		/// Static and never reset, so after the first call getIdentification returns null; callers
		/// must keep the first reference.
		/// </summary>
		private static bool instance_flag = false;
		private Panel panel;
		private TextBox textBoxFiness;
		private TextBox textBoxRaisonSociale;
		private CheckBox checkBoxDGF;
		private CheckBox checkBoxPlateau;
		private CheckBox checkBoxPartiel;
		private Button buttonValider;
		private Button buttonQuitter;
		private Etat OEtatLocal;
		private AccesBD OAccesBDLocal;
		#endregion

		#region constructeur
		private Identification(Etat OEtat, AccesBD OAccesBD)
		{
			this.OEtatLocal = OEtat;
			this.OAccesBDLocal = OAccesBD;
			Font font = new Font("Microsoft Sans Serif", 9.75f);
			// Lengths follow the IDENTIFICATION columns.
			this.textBoxFiness = new TextBox { BackColor = Color.LemonChiffon, ForeColor = Color.MidnightBlue, Location = new Point(144, 16), MaxLength = 9, Name = "textBoxFiness", Size = new Size(96, 20) };
			this.textBoxRaisonSociale = new TextBox { BackColor = Color.LemonChiffon, ForeColor = Color.MidnightBlue, Location = new Point(144, 48), MaxLength = 100, Name = "textBoxRaisonSociale", Size = new Size(264, 20) };
			this.checkBoxDGF = new CheckBox { Font = font, ForeColor = Color.MidnightBlue, Location = new Point(144, 80), Name = "checkBoxDGF", Size = new Size(264, 24), Text = "Etablissement ex-DGF" };
			this.checkBoxPlateau = new CheckBox { Font = font, ForeColor = Color.MidnightBlue, Location = new Point(144, 104), Name = "checkBoxPlateau", Size = new Size(264, 24), Text = "Plateau médico-technique" };
			this.checkBoxPartiel = new CheckBox { Font = font, ForeColor = Color.MidnightBlue, Location = new Point(144, 128), Name = "checkBoxPartiel", Size = new Size(264, 24), Text = "Etablissement partiel" };
			this.panel = new Panel { BackColor = Color.PowderBlue, Location = new Point(8, 8), Size = new Size(424, 160) };
			this.panel.Controls.AddRange(new Control[]
			{
				new Label { Font = font, ForeColor = Color.MidnightBlue, Location = new Point(8, 16), Size = new Size(128, 20), Text = "N° FINESS" },
				new Label { Font = font, ForeColor = Color.MidnightBlue, Location = new Point(8, 48), Size = new Size(128, 20), Text = "Raison sociale" },
				this.textBoxFiness, this.textBoxRaisonSociale, this.checkBoxDGF, this.checkBoxPlateau, this.checkBoxPartiel
			});
			// Buttons sit at y 176, just under the panel, which spans y 8 to 168.
			this.buttonValider = Sections.creeBouton("Valider", 264, 176, this.buttonValider_Click);
			this.buttonQuitter = Sections.creeBouton("Quitter", 352, 176, this.buttonQuitter_Click);
			base.AutoScaleBaseSize = new Size(5, 13);
			this.BackColor = Color.AliceBlue;
			base.ClientSize = new Size(440, 206);
			base.Controls.AddRange(new Control[] { this.buttonValider, this.buttonQuitter, this.panel });
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "Identification";
			this.Text = "Identification";
		}

		/// <summary>
		/// Only the first call builds the form; later calls return null.
		/// </summary>
		public static Identification getIdentification(Etat OEtat, AccesBD OAccesBD)
		{
			if (!Identification.instance_flag)
			{
				Identification.instance_flag = true;
				return new Identification(OEtat, OAccesBD);
			}
			return null;
		}
		#endregion

		#region événements
		/// <summary>
		/// Closing only hides the form and base.Dispose is not called here, so the single instance
		/// stays usable for later openings.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Hide();
		}

		/// <summary>
		/// Fires on both show and hide, and only the visible case reloads, so edits left with
		/// Quitter are replaced by the stored values at the next opening.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (base.Visible)
			{
				// IDENTIFICATION holds one row; only the exact text "oui" counts as true.
				DataRow dr = this.OAccesBDLocal.doREQ_SEL_DT("SELECT finess,raison_sociale,dgf,plateau,partiel FROM IDENTIFICATION", "Identification").Rows[0];
				this.textBoxFiness.Text = dr[0].ToString();
				this.textBoxRaisonSociale.Text = dr[1].ToString();
				this.checkBoxDGF.Checked = dr[2].ToString() == "oui";
				this.checkBoxPlateau.Checked = dr[3].ToString() == "oui";
				this.checkBoxPartiel.Checked = dr[4].ToString() == "oui";
			}
		}

		private void buttonValider_Click(object sender, EventArgs e)
		{
			// With no WHERE clause, every row of IDENTIFICATION takes these values; Etat below is
			// updated whatever doREQ_ACT returns, including -1 for a failed statement.
			this.OAccesBDLocal.doREQ_ACT("UPDATE IDENTIFICATION SET finess=@p0, raison_sociale=@p1, dgf=@p2, plateau=@p3, partiel=@p4", this.textBoxFiness.Text, this.textBoxRaisonSociale.Text, this.checkBoxDGF.Checked ? "oui" : "non", this.checkBoxPlateau.Checked ? "oui" : "non", this.checkBoxPartiel.Checked ? "oui" : "non");
			this.OEtatLocal.sFiness = this.textBoxFiness.Text;
			this.OEtatLocal.sRaisonSociale = this.textBoxRaisonSociale.Text;
			// bPublic takes the ex-DGF box.
			this.OEtatLocal.bPublic = this.checkBoxDGF.Checked;
			this.OEtatLocal.bPlateauMedTec = this.checkBoxPlateau.Checked;
			this.OEtatLocal.bPartiel = this.checkBoxPartiel.Checked;
			// Closing goes through Quitter, so a caller of ShowDialog gets Cancel even after a
			// save.
			this.buttonQuitter_Click(sender, e);
		}

		private void buttonQuitter_Click(object sender, EventArgs e)
		{
			// Mono's Hide alone ends a modal dialog but leaves the main window disabled; a dialog
			// result ends it cleanly.
			base.DialogResult = DialogResult.Cancel;
			base.Hide();
		}
		#endregion
	}
}
