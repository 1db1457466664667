using QUATEVIA.API.PP.UTILS.BD;

namespace ZenvoNix
{
	/// <summary>
	/// Clinical activities outside MCO, chosen from LISTE_ACTIVITESCLINIQUES.
	/// </summary>
	public class ActivitesCliniques : SectionsListe
	{
		private static bool instance_flag = false;

		private ActivitesCliniques(Etat OEtat, AccesBD OAccesBD) : base(OEtat, OAccesBD, "ACTIVITESCLINIQUES", "Activités Cliniques hors MCO", "Cette activité clinique existe déjà, elle ne sera pas ajoutée")
		{
		}

		/// <summary>
		/// Only the first call builds the form; later calls return null.
		/// </summary>
		public static ActivitesCliniques getActivitesCliniques(Etat OEtat, AccesBD OAccesBD)
		{
			if (!ActivitesCliniques.instance_flag)
			{
				ActivitesCliniques.instance_flag = true;
				return new ActivitesCliniques(OEtat, OAccesBD);
			}
			return null;
		}
	}
}
