using QUATEVIA.API.PP.UTILS.BD;

namespace ZenvoNix
{
	/// <summary>
	/// Mixed analysis sections, imported from Etat.ImportSAMXT.
	/// </summary>
	public class SAMXT : SectionsImport
	{
		private static bool instance_flag = false;

		private SAMXT(Etat OEtat, AccesBD OAccesBD) : base(OEtat, OAccesBD, "SAMXT", "SA mixtes (SAMX)")
		{
		}

		protected override string FicImport
		{
			get { return this.OEtatLocal.ImportSAMXT; }
		}

		/// <summary>
		/// Only the first call builds the form; later calls return null.
		/// </summary>
		public static SAMXT getSAMXT(Etat OEtat, AccesBD OAccesBD)
		{
			if (!SAMXT.instance_flag)
			{
				SAMXT.instance_flag = true;
				return new SAMXT(OEtat, OAccesBD);
			}
			return null;
		}
	}
}
