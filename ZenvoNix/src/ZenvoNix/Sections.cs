using QUATEVIA.API.PP.UTILS.BD;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenvoNix
{
	/// <summary>
	/// Look shared by the section dialogs, as in ConsExternes: a panel with a title, a grid of the
	/// table's code and label, and Quitter, which only hides the dialog.
	/// </summary>
	public class Sections : Form
	{
		#region membres
		protected Panel panel;
		protected Label label;
		protected DataGrid dataGrid;
		protected Button buttonQuitter;
		protected Etat OEtatLocal;
		protected AccesBD OAccesBDLocal;
		protected string sTable;
		#endregion

		#region constructeur
		protected Sections(Etat OEtat, AccesBD OAccesBD, string sTable, string sColonneLibelle, string sTitre, int iHauteurGrille)
		{
			this.OEtatLocal = OEtat;
			this.OAccesBDLocal = OAccesBD;
			this.sTable = sTable;
			// The style's MappingName is the DataTable's name, which the grid uses to pick its columns.
			DataGridTableStyle dataGridTableStyle = new DataGridTableStyle { AllowSorting = false, AlternatingBackColor = Color.Lavender, BackColor = Color.WhiteSmoke, ForeColor = Color.MidnightBlue, GridLineColor = Color.Gainsboro, HeaderBackColor = Color.MidnightBlue, HeaderForeColor = Color.WhiteSmoke, MappingName = sTable, ReadOnly = true };
			dataGridTableStyle.GridColumnStyles.Add(new DataGridTextBoxColumn { HeaderText = "Code", MappingName = "code", ReadOnly = true, Width = 60 });
			dataGridTableStyle.GridColumnStyles.Add(new DataGridTextBoxColumn { HeaderText = "Libellé", MappingName = sColonneLibelle, ReadOnly = true, Width = 370 });
			this.dataGrid = new DataGrid { AlternatingBackColor = Color.Lavender, BackColor = Color.WhiteSmoke, BackgroundColor = Color.LightGray, BorderStyle = BorderStyle.None, CaptionBackColor = Color.LightSteelBlue, CaptionForeColor = Color.MidnightBlue, FlatMode = true, Font = new Font("Tahoma", 8f), ForeColor = Color.MidnightBlue, GridLineColor = Color.Gainsboro, GridLineStyle = DataGridLineStyle.None, HeaderBackColor = Color.MidnightBlue, HeaderFont = new Font("Tahoma", 8f, FontStyle.Bold), HeaderForeColor = Color.WhiteSmoke, LinkColor = Color.Teal, Location = new Point(128, 24), Name = "dataGrid", ParentRowsBackColor = Color.Gainsboro, ParentRowsForeColor = Color.MidnightBlue, ReadOnly = true, SelectionBackColor = Color.CadetBlue, SelectionForeColor = Color.WhiteSmoke, Size = new Size(472, iHauteurGrille) };
			this.dataGrid.TableStyles.Add(dataGridTableStyle);
			this.label = new Label { Font = new Font("Microsoft Sans Serif", 9.75f), ForeColor = Color.MidnightBlue, Location = new Point(8, 16), Size = new Size(112, 40), Text = sTitre };
			this.panel = new Panel { BackColor = Color.PowderBlue, Location = new Point(8, 8), Size = new Size(616, 192) };
			this.panel.Controls.AddRange(new Control[] { this.label, this.dataGrid });
			this.buttonQuitter = Sections.creeBouton("Quitter", 552, 208, this.buttonQuitter_Click);
			base.AutoScaleBaseSize = new Size(5, 13);
			this.BackColor = Color.AliceBlue;
			base.ClientSize = new Size(640, 238);
			base.Controls.AddRange(new Control[] { this.buttonQuitter, this.panel });
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = base.GetType().Name;
			this.Text = sTitre;
		}
		#endregion

		#region fonctions
		/// <summary>
		/// A gold flat button of the dialogs, named after its text (buttonAjouter...).
		/// </summary>
		internal static Button creeBouton(string sTexte, int iX, int iY, EventHandler OClick)
		{
			Button button = new Button { BackColor = Color.Gold, FlatStyle = FlatStyle.Flat, ForeColor = Color.MidnightBlue, Location = new Point(iX, iY), Name = "button" + sTexte, Text = sTexte };
			button.Click += OClick;
			return button;
		}

		protected override void Dispose(bool disposing)
		{
			base.Hide();
		}

		public void afficheDataGrid()
		{
			this.dataGrid.DataSource = this.OAccesBDLocal.doREQ_SEL_DT("SELECT * FROM " + this.sTable, this.sTable);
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
