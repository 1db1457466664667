/*
 * Lets the user pick entries from the LISTE_ConsExternes reference table and copy them into the
 * ConsExternes table, or delete them again, with a read-only grid showing the current ConsExternes
 * rows. The constructor fills the combo from the reference table, and the add handler reads the
 * same rows back by combo index. After each insert or delete, afficheDataGrid re-queries and
 * rebinds the grid. The constructor does not call it, so the grid stays empty until a caller does.
 */
using QUATEVIA.API.PP.UTILS.BD;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace ZenvoNix
{
	/// <summary>
	/// Description de ConsExternes.
	/// </summary>
	public class ConsExternes : Form
	{
		private Button buttonQuitter;

		private static bool instance_flag = false;

		/// <summary>
		/// Kept after loading so the add handler can read columns 0, 1 and 2 of the chosen
		/// reference row.
		/// </summary>
		private DataTable dtConsExternes;

		private Etat OEtatLocal;

		private ComboBox comboBox2;

		private Button buttonSupprimer;

		private Button buttonAjouter;

		private DataGridTableStyle dataGridTableStyle2;

		private DataGridTextBoxColumn dataGridTextBoxColumn4;

		private DataGridTextBoxColumn dataGridTextBoxColumn5;

		private Panel panel2;

		private Label label2;

		private DataGrid dataGridConsExternes;

		/// <summary>
		/// Database access supplied by the caller; every query and statement in this form goes
		/// through it.
		/// </summary>
		private AccesBD OAccesBDLocal;

		/// <summary>
		/// The reference list must hold at least one row, or selecting index 0 below throws.
		/// </summary>
		private ConsExternes(Etat OEtat, AccesBD OAccesBD)
		{
			this.InitializeComponent();
			this.OEtatLocal = OEtat;
			this.OAccesBDLocal = OAccesBD;
			// Runs after InitializeComponent because it adds items to comboBox2, which that method
			// creates.
			this.loadListes();
			this.comboBox2.SelectedIndex = 0;
		}

		/// <summary>
		/// The flag is set once and never cleared in this class, so only the first call builds a
		/// form and every later call returns null.
		/// </summary>
		public static ConsExternes getConsExternes(Etat OEtat, AccesBD OAccesBD)
		{
			if (!ConsExternes.instance_flag)
			{
				ConsExternes.instance_flag = true;
				return new ConsExternes(OEtat, OAccesBD);
			}
			return null;
		}

		protected override void Dispose(bool disposing)
		{
			// Disposing only hides the form; nothing else is done here.
			base.Hide();
		}

		public void afficheDataGrid()
		{
			// Each call replaces the binding with a fresh query; the table name matches the table
			// style's MappingName, which the grid uses to pick its columns.
			this.dataGridConsExternes.DataSource = this.OAccesBDLocal.doREQ_SEL_DT("SELECT * FROM ConsExternes", "ConsExternes");
		}

		private bool loadListes()
		{
			// Items go in in row order, so combo index i matches row i of dtConsExternes; the add
			// handler relies on this.
			this.dtConsExternes = this.OAccesBDLocal.doREQ_SEL_DT("SELECT * FROM LISTE_ConsExternes", "LISTE_ConsExternes");
			for (int i = 0; i < this.dtConsExternes.Rows.Count; i++)
			{
				this.comboBox2.Items.Add(this.dtConsExternes.Rows[i][1]);
			}
			// Always returns true, and the constructor ignores the result.
			return true;
		}

		private void InitializeComponent()
		{
			ResourceManager resources = new ResourceManager(typeof(ConsExternes));
			this.buttonQuitter = new Button();
			this.dataGridConsExternes = new DataGrid();
			this.dataGridTableStyle2 = new DataGridTableStyle();
			this.dataGridTextBoxColumn4 = new DataGridTextBoxColumn();
			this.dataGridTextBoxColumn5 = new DataGridTextBoxColumn();
			this.comboBox2 = new ComboBox();
			this.buttonSupprimer = new Button();
			this.buttonAjouter = new Button();
			this.panel2 = new Panel();
			this.label2 = new Label();
			((ISupportInitialize)this.dataGridConsExternes).BeginInit();
			this.panel2.SuspendLayout();
			base.SuspendLayout();
			this.buttonQuitter.BackColor = Color.Gold;
			this.buttonQuitter.FlatStyle = FlatStyle.Flat;
			this.buttonQuitter.ForeColor = Color.MidnightBlue;
			this.buttonQuitter.Location = new Point(552, 208);
			this.buttonQuitter.Name = "buttonQuitter";
			this.buttonQuitter.TabIndex = 47;
			this.buttonQuitter.Text = "Quitter";
			this.buttonQuitter.Click += this.buttonQuitter_Click;
			this.dataGridConsExternes.AlternatingBackColor = Color.Lavender;
			this.dataGridConsExternes.BackColor = Color.WhiteSmoke;
			this.dataGridConsExternes.BackgroundColor = Color.LightGray;
			this.dataGridConsExternes.BorderStyle = BorderStyle.None;
			this.dataGridConsExternes.CaptionBackColor = Color.LightSteelBlue;
			this.dataGridConsExternes.CaptionForeColor = Color.MidnightBlue;
			this.dataGridConsExternes.DataMember = "";
			this.dataGridConsExternes.FlatMode = true;
			this.dataGridConsExternes.Font = new Font("Tahoma", 8f);
			this.dataGridConsExternes.ForeColor = Color.MidnightBlue;
			this.dataGridConsExternes.GridLineColor = Color.Gainsboro;
			this.dataGridConsExternes.GridLineStyle = DataGridLineStyle.None;
			this.dataGridConsExternes.HeaderBackColor = Color.MidnightBlue;
			this.dataGridConsExternes.HeaderFont = new Font("Tahoma", 8f, FontStyle.Bold);
			this.dataGridConsExternes.HeaderForeColor = Color.WhiteSmoke;
			this.dataGridConsExternes.LinkColor = Color.Teal;
			this.dataGridConsExternes.Location = new Point(128, 24);
			this.dataGridConsExternes.Name = "dataGridConsExternes";
			this.dataGridConsExternes.ParentRowsBackColor = Color.Gainsboro;
			this.dataGridConsExternes.ParentRowsForeColor = Color.MidnightBlue;
			this.dataGridConsExternes.ReadOnly = true;
			this.dataGridConsExternes.SelectionBackColor = Color.CadetBlue;
			this.dataGridConsExternes.SelectionForeColor = Color.WhiteSmoke;
			this.dataGridConsExternes.Size = new Size(472, 128);
			this.dataGridConsExternes.TabIndex = 48;
			this.dataGridConsExternes.TableStyles.AddRange(new DataGridTableStyle[]
			{
				this.dataGridTableStyle2
			});
			this.dataGridTableStyle2.AllowSorting = false;
			this.dataGridTableStyle2.AlternatingBackColor = Color.Lavender;
			this.dataGridTableStyle2.BackColor = Color.WhiteSmoke;
			this.dataGridTableStyle2.DataGrid = this.dataGridConsExternes;
			this.dataGridTableStyle2.ForeColor = Color.MidnightBlue;
			this.dataGridTableStyle2.GridColumnStyles.AddRange(new DataGridColumnStyle[]
			{
				this.dataGridTextBoxColumn4,
				this.dataGridTextBoxColumn5
			});
			this.dataGridTableStyle2.GridLineColor = Color.Gainsboro;
			this.dataGridTableStyle2.HeaderBackColor = Color.MidnightBlue;
			this.dataGridTableStyle2.HeaderForeColor = Color.WhiteSmoke;
			this.dataGridTableStyle2.MappingName = "ConsExternes";
			this.dataGridTableStyle2.ReadOnly = true;
			this.dataGridTextBoxColumn4.Format = "";
			this.dataGridTextBoxColumn4.FormatInfo = null;
			this.dataGridTextBoxColumn4.HeaderText = "Code";
			this.dataGridTextBoxColumn4.MappingName = "code";
			this.dataGridTextBoxColumn4.ReadOnly = true;
			this.dataGridTextBoxColumn4.Width = 60;
			this.dataGridTextBoxColumn5.Format = "";
			this.dataGridTextBoxColumn5.FormatInfo = null;
			this.dataGridTextBoxColumn5.HeaderText = "Libellé";
			this.dataGridTextBoxColumn5.MappingName = "libelle_long";
			this.dataGridTextBoxColumn5.ReadOnly = true;
			this.dataGridTextBoxColumn5.Width = 370;
			this.comboBox2.BackColor = Color.LemonChiffon;
			this.comboBox2.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBox2.ForeColor = Color.MidnightBlue;
			this.comboBox2.Location = new Point(128, 160);
			this.comboBox2.Name = "comboBox2";
			this.comboBox2.Size = new Size(472, 21);
			this.comboBox2.TabIndex = 49;
			this.buttonSupprimer.BackColor = Color.Gold;
			this.buttonSupprimer.FlatStyle = FlatStyle.Flat;
			this.buttonSupprimer.ForeColor = Color.MidnightBlue;
			this.buttonSupprimer.Location = new Point(32, 104);
			this.buttonSupprimer.Name = "buttonSupprimer";
			this.buttonSupprimer.TabIndex = 51;
			this.buttonSupprimer.Text = "Supprimer";
			this.buttonSupprimer.Click += this.buttonSupprimer_Click;
			this.buttonAjouter.BackColor = Color.Gold;
			this.buttonAjouter.FlatStyle = FlatStyle.Flat;
			this.buttonAjouter.ForeColor = Color.MidnightBlue;
			this.buttonAjouter.Location = new Point(32, 56);
			this.buttonAjouter.Name = "buttonAjouter";
			this.buttonAjouter.TabIndex = 50;
			this.buttonAjouter.Text = "Ajouter";
			this.buttonAjouter.Click += this.buttonAjouter_Click;
			this.panel2.BackColor = Color.PowderBlue;
			this.panel2.Controls.Add(this.label2);
			this.panel2.Controls.Add(this.buttonSupprimer);
			this.panel2.Controls.Add(this.buttonAjouter);
			this.panel2.Controls.Add(this.dataGridConsExternes);
			this.panel2.Controls.Add(this.comboBox2);
			this.panel2.Location = new Point(8, 8);
			this.panel2.Name = "panel2";
			this.panel2.Size = new Size(616, 192);
			this.panel2.TabIndex = 53;
			this.label2.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.label2.ForeColor = Color.MidnightBlue;
			this.label2.Location = new Point(8, 16);
			this.label2.Name = "label2";
			this.label2.Size = new Size(112, 32);
			this.label2.TabIndex = 52;
			this.label2.Text = "Consultations et soins externes";
			base.AutoScaleBaseSize = new Size(5, 13);
			this.BackColor = Color.AliceBlue;
			base.ClientSize = new Size(640, 238);
			base.Controls.Add(this.buttonQuitter);
			base.Controls.Add(this.panel2);
			base.Icon = (Icon)resources.GetObject("$this.Icon");
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "ConsExternes";
			this.Text = "Consultations et soins externes";
			((ISupportInitialize)this.dataGridConsExternes).EndInit();
			this.panel2.ResumeLayout(false);
			base.ResumeLayout(false);
		}

		private void buttonQuitter_Click(object sender, EventArgs e)
		{
			// Ends ShowDialog as Cancel: under Mono a modal dialog that is only hidden leaves the
			// main window disabled.
			base.DialogResult = DialogResult.Cancel;
			base.Hide();
		}

		private void buttonAjouter_Click(object sender, EventArgs e)
		{
			// Quotes are doubled so the label fits inside a SQL literal, e.g. l'unité becomes
			// l''unité. Duplicates are detected by long label, not by code.
			DataTable dataTable = this.OAccesBDLocal.doREQ_SEL_DT("SELECT code FROM ConsExternes WHERE libelle_long='" + this.comboBox2.Items[this.comboBox2.SelectedIndex].ToString().Replace("'", "''") + "'", "ConsExternes");
			// Any existing row with the same long label blocks the insert: a message is shown and
			// nothing is written.
			if (dataTable.Rows.Count != 0)
			{
				MessageBox.Show("Ce budget annexe existe déjà, il ne sera pas ajouté", "ZenvoNix");
				return;
			}
			string[] tValeurs = new string[3];
			// Reference columns 0, 1 and 2 are taken as code, long label and short label.
			tValeurs[0] = this.dtConsExternes.Rows[this.comboBox2.SelectedIndex][0].ToString().Replace("'", "''");
			tValeurs[1] = this.dtConsExternes.Rows[this.comboBox2.SelectedIndex][1].ToString().Replace("'", "''");
			tValeurs[2] = this.dtConsExternes.Rows[this.comboBox2.SelectedIndex][2].ToString().Replace("'", "''");
			string strSQL = "INSERT INTO ConsExternes (code,libelle_long,libelle_court) VALUES ('" + tValeurs[0] + "','" + tValeurs[1] + "','" + tValeurs[2] + "')";
			this.OAccesBDLocal.doREQ_ACT(strSQL);
			// Rebinds the grid to a fresh query so the inserted row appears.
			this.afficheDataGrid();
		}

		private void buttonSupprimer_Click(object sender, EventArgs e)
		{
			// CurrentRowIndex is -1 when the grid has no current row, and then nothing is deleted.
			if (this.dataGridConsExternes.CurrentRowIndex >= 0)
			{
				// Grid column 1 is libelle_long per the table style, so every row sharing that
				// label is deleted.
				string strSQL = "DELETE FROM ConsExternes WHERE libelle_long='" + this.dataGridConsExternes[this.dataGridConsExternes.CurrentRowIndex, 1].ToString().Replace("'", "''") + "'";
				this.OAccesBDLocal.doREQ_ACT(strSQL);
				// Moves the current cell to row 0, column 1 before the grid is repainted and
				// rebound to the reduced table.
				this.dataGridConsExternes.CurrentCell = new DataGridCell(0, 1);
				this.dataGridConsExternes.Refresh();
				this.afficheDataGrid();
			}
		}
	}
}
