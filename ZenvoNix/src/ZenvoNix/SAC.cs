using QUATEVIA.API.PP.UTILS.BD;

namespace ZenvoNix
{
	/// <summary>
	/// Clinical analysis sections, imported from Etat.ImportSAC.
	/// </summary>
	public class SAC : SectionsImport
	{
		private static bool instance_flag = false;

		private SAC(Etat OEtat, AccesBD OAccesBD) : base(OEtat, OAccesBD, "SAC", "SA cliniques (SAC)")
		{
		}

		protected override string FicImport
		{
			get { return this.OEtatLocal.ImportSAC; }
		}

		/// <summary>
		/// Only the first call builds the form; later calls return null.
		/// </summary>
		public static SAC getSAC(Etat OEtat, AccesBD OAccesBD)
		{
			if (!SAC.instance_flag)
			{
				SAC.instance_flag = true;
				return new SAC(OEtat, OAccesBD);
			}
			return null;
		}
	}
}
