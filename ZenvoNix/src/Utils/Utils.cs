using System;
using System.IO ;
using System.Text;
using System.Data.SqlClient ;

using Microsoft.Win32 ;
namespace Utils
{
	public class Utils
	{
		public Utils()
		{
		}

		/// <summary>
		/// Joins the strings with semicolons and no trailing separator, overwriting any existing
		/// file: {"a","b","c"} gives "a;b;c", and an empty array gives an empty file. Any
		/// exception, such as a null array or a bad path, becomes a false return.
		/// </summary>
		public static bool genereFichierDonnees(string sNomFichier,string[] donnees)	
		{
			try
			{
				// Encoding.Default is the machine's ANSI code page, so the bytes written depend on
				// the system locale.
				// The file is closed on a failed write too.
				using (System.IO.StreamWriter f    = new System.IO.StreamWriter(sNomFichier,false, System.Text.Encoding.Default))
				{
					for (int i=0;i<donnees.Length;i++)
						{
							f.Write(donnees[i]);
							// Puts the separator only between items, so the last item is not
							// followed by one.
							if (i!= donnees.Length - 1)
								f.Write(";") ;
						}

					f.Close();	
				}
			}
				catch	
			{
				return false;
			}
			return true;	
		}
	}

	public class ExcelPerso
	{
		/// <summary>
		/// Passed wherever an optional COM argument should take Excel's default.
		/// </summary>
		private static object M =System.Reflection.Missing.Value;

		public ExcelPerso()
		{
		}

		/// <summary>
		/// The two corner cells are given as (row, column); hiding EntireRow covers every row
		/// between iNumLigneDeb and iNumLigneFin. The column bounds only set the range's width.
		/// </summary>
		public  static void MasquerLignes(Excel._Worksheet feuille, int iNumLigneDeb,int iNumLigneFin,int iNumColonneDeb,int iNumColonneFin)
		{
			Excel.Range R   = feuille.get_Range(feuille.Cells[iNumLigneDeb ,iNumColonneDeb ],feuille.Cells[iNumLigneFin ,iNumColonneFin ]);

			// Locked has effect only once the sheet is protected.
			R.Locked  = true ;
			R.EntireRow.Hidden = true ;
		}
		public  static void DemasquerLignes(Excel._Worksheet feuille, int iNumLigneDeb,int iNumLigneFin,int iNumColonneDeb,int iNumColonneFin)
		{
			Excel.Range R   = feuille.get_Range(feuille.Cells[iNumLigneDeb ,iNumColonneDeb ],feuille.Cells[iNumLigneFin ,iNumColonneFin ]);

			R.Locked  = false;
			R.EntireRow.Hidden = false ;
		}
		
		public  static void MasquerColonnes(Excel._Worksheet feuille, int iNumLigneDeb,int iNumLigneFin,int iNumColonneDeb,int iNumColonneFin)
		{
			Excel.Range R   = feuille.get_Range(feuille.Cells[iNumLigneDeb ,iNumColonneDeb ],feuille.Cells[iNumLigneFin ,iNumColonneFin ]);

			R.Locked  = true ;
			R.EntireColumn.Hidden = true ;
		}
		public  static void DemasquerColonnes(Excel._Worksheet feuille, int iNumLigneDeb,int iNumLigneFin,int iNumColonneDeb,int iNumColonneFin)
		{
			Excel.Range R   = feuille.get_Range(feuille.Cells[iNumLigneDeb ,iNumColonneDeb ],feuille.Cells[iNumLigneFin ,iNumColonneFin ]);
			// Only unhides; the cells' Locked state is left as it was.
			R.EntireColumn.Hidden = false ;
		}

		public  static void EffaceZone(Excel._Worksheet feuille, int iNumLigneDeb,int iNumLigneFin,int iNumColonneDeb,int iNumColonneFin)
		{
			Excel.Range R   = feuille.get_Range(feuille.Cells[iNumLigneDeb ,iNumColonneDeb ],feuille.Cells[iNumLigneFin ,iNumColonneFin ]);
			// Removes values and formulas but keeps formatting.
			R.ClearContents();
		}



		//copy  et paste du modèle
		public  static void CopieFormats(Excel.Range r1 ,Excel.Range r2)
		{
			//copy  et paste du modèle
			r1.Copy(M);	
			// Copy goes through the clipboard, so the paste below takes whatever r1 put there.
			r2.PasteSpecial(Excel.XlPasteType.xlPasteFormats ,Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone,M,M);
		}

		public  static void CopieTout(Excel.Range r1 ,Excel.Range r2)
		{
			//copy  et paste du modèle
			r1.Copy(M);	
			r2.PasteSpecial(Excel.XlPasteType.xlPasteAll  ,Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone,M,M);
		}

		public  static void CopieModele(Excel.Range r1 ,Excel.Range r2)
		{
			//copy  et paste du modèle
			r1.Copy(M);	
			// Pastes formats only, the same paste type as CopieFormats.
			r2.PasteSpecial(Excel.XlPasteType.xlPasteFormats   ,Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone,M,M);
		}

		public  static void CopieValeurs(Excel.Range r1 ,Excel.Range r2)
		{
			//copy  et paste du modèle
			r1.Copy(M);	
			// Formulas arrive as their computed values, with number formats kept.
			r2.PasteSpecial(Excel.XlPasteType.xlPasteValuesAndNumberFormats  ,Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone,M,M);
		}

	}
}
