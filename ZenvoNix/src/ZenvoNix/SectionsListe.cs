using QUATEVIA.API.PP.UTILS.BD;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace ZenvoNix
{
	/// <summary>
	/// Sections chosen from a reference list LISTE_ plus the table name, as in ConsExternes:
	/// Ajouter copies the entry chosen in the combo, Supprimer removes the selected row.
	/// </summary>
	public class SectionsListe : Sections
	{
		protected ComboBox comboBox;
		protected Button buttonAjouter;
		protected Button buttonSupprimer;
		private DataTable dtListe;
		private string sMsgDoublon;

		/// <summary>
		/// The reference list must hold at least one row, or selecting index 0 below throws.
		/// </summary>
		protected SectionsListe(Etat OEtat, AccesBD OAccesBD, string sTable, string sTitre, string sMsgDoublon) : base(OEtat, OAccesBD, sTable, "libelle_long", sTitre, 128)
		{
			this.sMsgDoublon = sMsgDoublon;
			this.comboBox = new ComboBox { BackColor = Color.LemonChiffon, DropDownStyle = ComboBoxStyle.DropDownList, ForeColor = Color.MidnightBlue, Location = new Point(128, 160), Name = "comboBox", Size = new Size(472, 21) };
			this.buttonAjouter = Sections.creeBouton("Ajouter", 32, 56, this.buttonAjouter_Click);
			this.buttonSupprimer = Sections.creeBouton("Supprimer", 32, 104, this.buttonSupprimer_Click);
			this.panel.Controls.AddRange(new Control[] { this.buttonAjouter, this.buttonSupprimer, this.comboBox });
			// Items go in in row order, so combo index i matches row i of dtListe.
			this.dtListe = OAccesBD.doREQ_SEL_DT("SELECT * FROM LISTE_" + sTable, "LISTE_" + sTable);
			foreach (DataRow dr in this.dtListe.Rows)
			{
				this.comboBox.Items.Add(dr[1]);
			}
			this.comboBox.SelectedIndex = 0;
		}

		private void buttonAjouter_Click(object sender, EventArgs e)
		{
			// Reference columns 0, 1 and 2 are code, long label and short label; duplicates are
			// detected by long label.
			DataRow dr = this.dtListe.Rows[this.comboBox.SelectedIndex];
			if (this.OAccesBDLocal.doREQ_SEL_DT("SELECT code FROM " + this.sTable + " WHERE libelle_long=@p0", this.sTable, dr[1]).Rows.Count != 0)
			{
				MessageBox.Show(this.sMsgDoublon, "ZenvoNix");
				return;
			}
			this.OAccesBDLocal.doREQ_ACT("INSERT INTO " + this.sTable + " (code,libelle_long,libelle_court) VALUES (@p0,@p1,@p2)", dr[0], dr[1], dr[2]);
			this.afficheDataGrid();
		}

		private void buttonSupprimer_Click(object sender, EventArgs e)
		{
			// Mono's grid reports row 0 even when the table is empty.
			if (this.dataGrid.CurrentRowIndex >= 0 && this.dataGrid.CurrentRowIndex < ((DataTable)this.dataGrid.DataSource).Rows.Count)
			{
				// Grid column 1 is libelle_long, so every row sharing that label is deleted.
				this.OAccesBDLocal.doREQ_ACT("DELETE FROM " + this.sTable + " WHERE libelle_long=@p0", this.dataGrid[this.dataGrid.CurrentRowIndex, 1].ToString());
				this.dataGrid.CurrentCell = new DataGridCell(0, 1);
				this.dataGrid.Refresh();
				this.afficheDataGrid();
			}
		}
	}
}
