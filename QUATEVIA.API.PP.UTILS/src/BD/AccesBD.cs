using System;
using System.Data;
using System.IO;
using System.Text;
using Npgsql;

namespace QUATEVIA.API.PP.UTILS.BD
{
	/// <summary>
	/// Data access over the PostgreSQL server named by the connection string. Values are passed
	/// as parameters @p0, @p1... in the order given.
	/// </summary>
	public class AccesBD
	{
		private string sConnexion;

		private AccesBD(string sConnexion)
		{
			this.sConnexion = sConnexion;
		}

		public static AccesBD getAccesBD(string sConnexion)
		{
			return new AccesBD(sConnexion);
		}

		private NpgsqlCommand creeCommande(NpgsqlConnection cnx, string sReq, object[] tValeurs)
		{
			NpgsqlCommand cmd = new NpgsqlCommand(sReq, cnx);
			for (int i = 0; i < tValeurs.Length; i++)
			{
				cmd.Parameters.AddWithValue("p" + i, tValeurs[i] ?? DBNull.Value);
			}
			return cmd;
		}

		/// <summary>
		/// Returns the rows of the query as a DataTable named sNomTable.
		/// </summary>
		public DataTable doREQ_SEL_DT(string sReq, string sNomTable, params object[] tValeurs)
		{
			DataTable dt = new DataTable(sNomTable);
			using (NpgsqlConnection cnx = new NpgsqlConnection(sConnexion))
			using (NpgsqlDataAdapter da = new NpgsqlDataAdapter(creeCommande(cnx, sReq, tValeurs)))
			{
				da.Fill(dt);
			}
			return dt;
		}

		/// <summary>
		/// Runs a statement and returns the number of rows it touched; a statement that fails
		/// (such as dropping a table that is not there) returns -1 and does not stop the caller.
		/// </summary>
		public int doREQ_ACT(string sReq, params object[] tValeurs)
		{
			try
			{
				using (NpgsqlConnection cnx = new NpgsqlConnection(sConnexion))
				{
					cnx.Open();
					return creeCommande(cnx, sReq, tValeurs).ExecuteNonQuery();
				}
			}
			catch (NpgsqlException)
			{
				return -1;
			}
		}

		/// <summary>
		/// Returns the first value of the first row, or null when there is no row.
		/// </summary>
		public object doREQ_SEL(string sReq, params object[] tValeurs)
		{
			using (NpgsqlConnection cnx = new NpgsqlConnection(sConnexion))
			{
				cnx.Open();
				return creeCommande(cnx, sReq, tValeurs).ExecuteScalar();
			}
		}

		/// <summary>
		/// The long label of a code in a reference list (LISTE_SAC...), "" when the code is not there.
		/// </summary>
		public string getLibelleOfficiel(string sCode, string sTableListe)
		{
			object o = doREQ_SEL("SELECT libelle_long FROM " + sTableListe + " WHERE code=@p0", sCode);
			return o == null ? "" : o.ToString();
		}

		/// <summary>
		/// Runs the database script CreateDB.sql of the folder: it creates the tables and
		/// reference rows that are missing and keeps the data there is.
		/// </summary>
		public void CreateDB(string sRepScript)
		{
			string sScript = File.ReadAllText(sRepScript + "CreateDB.sql", Encoding.UTF8);
			using (NpgsqlConnection cnx = new NpgsqlConnection(sConnexion))
			{
				cnx.Open();
				new NpgsqlCommand(sScript, cnx).ExecuteNonQuery();
			}
		}
	}
}
