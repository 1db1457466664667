/*
 * Holds one field's description as read from a format file: name, width, control kind, control
 * reference, reference width and alignment; CCtrlFmtFicSep fills these and reads them when
 * checking each field.
 */
namespace QUATEVIA.API.PP.UTILS
{
	public class CChampFmtFic
	{
//PROPERTIES
#region PROPERTIES

		//NomChamp
		private string	sNomChamp = "";
		public string NomChamp
		{
			get{return sNomChamp;}
			set{sNomChamp = value;}
		}

		//Taille
		private int		iTaille = 0; 
		public int Taille
		{
			get{return iTaille;}
			set{iTaille = value;}
		}

		//TypeCtl
		private string	sTypeCtl = "";
		public string TypeCtl
		{
			get{return sTypeCtl;}
			set{sTypeCtl = value;}
		}

		//RefCtl
		private string  sRefCtl = "";
		public string RefCtl
		{
			get{return sRefCtl;}
			set{sRefCtl = value;}
		}

		//TailleRefCtl
		private int		iTailleRefCtl = 0;
		/// <summary>
		/// Set to -1 by the format reader when no taillectl attribute is given, which makes the
		/// reference check compare the whole value.
		/// </summary>
		public int TailleRefCtl
		{
			get{return iTailleRefCtl;}
			set{iTailleRefCtl = value;}
		}

		//Cadrage
		private string	sCadrage = "";
		public string Cadrage
		{
			get{return sCadrage;}
			set{sCadrage = value;}
		}
#endregion
	}
}
