using QUATEVIA.API.PP.UTILS.BD;

namespace ZenvoNix
{
	/// <summary>
	/// Medical logistics sections, chosen from LISTE_LOGISTIQUE.
	/// </summary>
	public class LogistiqueSI2 : SectionsListe
	{
		private static bool instance_flag = false;

		private LogistiqueSI2(Etat OEtat, AccesBD OAccesBD) : base(OEtat, OAccesBD, "LOGISTIQUE", "Logistique Médicale", "Cette section de logistique médicale existe déjà, elle ne sera pas ajoutée")
		{
		}

		/// <summary>
		/// Only the first call builds the form; later calls return null.
		/// </summary>
		public static LogistiqueSI2 getLogistiqueSI2(Etat OEtat, AccesBD OAccesBD)
		{
			if (!LogistiqueSI2.instance_flag)
			{
				LogistiqueSI2.instance_flag = true;
				return new LogistiqueSI2(OEtat, OAccesBD);
			}
			return null;
		}
	}
}
