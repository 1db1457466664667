using QUATEVIA.API.PP.UTILS.BD;

namespace ZenvoNix
{
	/// <summary>
	/// Medico-technical analysis sections, imported from Etat.ImportSAMT.
	/// </summary>
	public class SAMT : SectionsImport
	{
		private static bool instance_flag = false;

		private SAMT(Etat OEtat, AccesBD OAccesBD) : base(OEtat, OAccesBD, "SAMT", "SA médico-techniques (SAMT)")
		{
		}

		protected override string FicImport
		{
			get { return this.OEtatLocal.ImportSAMT; }
		}

		/// <summary>
		/// Only the first call builds the form; later calls return null.
		/// </summary>
		public static SAMT getSAMT(Etat OEtat, AccesBD OAccesBD)
		{
			if (!SAMT.instance_flag)
			{
				SAMT.instance_flag = true;
				return new SAMT(OEtat, OAccesBD);
			}
			return null;
		}
	}
}
