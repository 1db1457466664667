using QUATEVIA.API.PP.UTILS.BD;

namespace ZenvoNix
{
	/// <summary>
	/// MIG and DNDR, chosen from LISTE_MIG.
	/// </summary>
	public class MIG : SectionsListe
	{
		private static bool instance_flag = false;

		private MIG(Etat OEtat, AccesBD OAccesBD) : base(OEtat, OAccesBD, "MIG", "MIG et DNDR", "Cette MIG existe déjà, elle ne sera pas ajoutée")
		{
		}

		/// <summary>
		/// Only the first call builds the form; later calls return null.
		/// </summary>
		public static MIG getMIG(Etat OEtat, AccesBD OAccesBD)
		{
			if (!MIG.instance_flag)
			{
				MIG.instance_flag = true;
				return new MIG(OEtat, OAccesBD);
			}
			return null;
		}
	}
}
