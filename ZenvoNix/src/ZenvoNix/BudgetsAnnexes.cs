using QUATEVIA.API.PP.UTILS.BD;

namespace ZenvoNix
{
	/// <summary>
	/// Annex budgets, chosen from LISTE_BUDGETS_ANNEXES.
	/// </summary>
	public class BudgetsAnnexes : SectionsListe
	{
		private static bool instance_flag = false;

		private BudgetsAnnexes(Etat OEtat, AccesBD OAccesBD) : base(OEtat, OAccesBD, "BUDGETS_ANNEXES", "Budgets Annexes", "Ce budget annexe existe déjà, il ne sera pas ajouté")
		{
		}

		/// <summary>
		/// Only the first call builds the form; later calls return null.
		/// </summary>
		public static BudgetsAnnexes getBudgetsAnnexes(Etat OEtat, AccesBD OAccesBD)
		{
			if (!BudgetsAnnexes.instance_flag)
			{
				BudgetsAnnexes.instance_flag = true;
				return new BudgetsAnnexes(OEtat, OAccesBD);
			}
			return null;
		}
	}
}
