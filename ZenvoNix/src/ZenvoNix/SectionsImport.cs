using QUATEVIA.API.PP.UTILS;
using QUATEVIA.API.PP.UTILS.BD;
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace ZenvoNix
{
	/// <summary>
	/// SAC, SAMT and SAMXT: the table's sections and Importer, which replaces them with the valid
	/// lines of the import file. The format file is fmt\ plus the table name in lower case.
	/// </summary>
	public abstract class SectionsImport : Sections
	{
		protected Button buttonImporter;

		protected SectionsImport(Etat OEtat, AccesBD OAccesBD, string sTable, string sTitre) : base(OEtat, OAccesBD, sTable, "libelle_saisi", sTitre, 160)
		{
			this.buttonImporter = Sections.creeBouton("Importer", 32, 56, this.buttonImporter_Click);
			this.panel.Controls.Add(this.buttonImporter);
		}

		/// <summary>
		/// The import file named by Etat, read at each import.
		/// </summary>
		protected abstract string FicImport { get; }

		private void buttonImporter_Click(object sender, EventArgs e)
		{
			string sFicImport = this.FicImport;
			if (!File.Exists(sFicImport))
			{
				MessageBox.Show("Le fichier " + sFicImport + " est introuvable", "ZenvoNix");
				return;
			}
			// The log and the checked lines are written next to the import file.
			string sFicLog = Path.ChangeExtension(sFicImport, ".log");
			string sFicOK = Path.ChangeExtension(sFicImport, ".ok");
			int iNbLu, iNbOK, iNbKO;
			new CCtrlFmtFicSep(Etat.sPathApplication + "\\fmt\\" + this.sTable.ToLower() + ".fmt").ValidFic(sFicImport, ';', Etat.sPathApplication + "\\fmt", sFicLog, sFicOK, out iNbLu, out iNbOK, out iNbKO);
			// Fields are in the table's column order; the column types say how each one converts.
			DataColumnCollection colonnes = this.OAccesBDLocal.doREQ_SEL_DT("SELECT * FROM " + this.sTable + " WHERE 1=0", this.sTable).Columns;
			string[] tParametres = new string[colonnes.Count];
			for (int i = 0; i < colonnes.Count; i++)
			{
				tParametres[i] = "@p" + i;
			}
			string sReq = "INSERT INTO " + this.sTable + " VALUES (" + string.Join(",", tParametres) + ")";
			this.OAccesBDLocal.doREQ_ACT("DELETE FROM " + this.sTable);
			int iNbImporte = 0;
			StreamWriter swLog = new StreamWriter(sFicLog, true, Encoding.Default);
			foreach (string sLigne in File.ReadAllLines(sFicOK, Encoding.Default))
			{
				string[] tChamps = sLigne.Split(';');
				object[] tValeurs = new object[tChamps.Length];
				for (int i = 0; i < tChamps.Length; i++)
				{
					string sChamp = tChamps[i].Trim();
					Type type = colonnes[i].DataType;
					tValeurs[i] = type == typeof(int) ? (object)int.Parse(sChamp) : type == typeof(decimal) ? (object)decimal.Parse(sChamp.Replace(',', '.'), CultureInfo.InvariantCulture) : sChamp;
				}
				// The code is the key: a line repeating a code already imported is refused.
				if (this.OAccesBDLocal.doREQ_ACT(sReq, tValeurs) == 1)
				{
					iNbImporte++;
				}
				else
				{
					swLog.WriteLine("[" + sLigne + "]");
					swLog.WriteLine("  Code en double, ligne non importée.");
				}
			}
			swLog.Close();
			this.afficheDataGrid();
			MessageBox.Show(iNbImporte + " ligne(s) importée(s), " + (iNbLu - iNbImporte) + " ligne(s) rejetée(s), voir le journal " + sFicLog, "ZenvoNix");
		}
	}
}
