/*
 * Converts Excel worksheets into semicolon-separated text files, with one method per kind of
 * sheet; a separate helper rewrites a finished text file to turn decimal commas into dots. Each
 * export method creates or overwrites the file at sPath+sNomFichier, reads single cells through
 * Range.Text (the formatted text Excel displays), joins them with ";" and writes one line per
 * column of the sheet, or a single line. For many methods the row count of a database table fixes
 * how many sheet columns are read. NbSaOK guards several exports by checking that the sheet's
 * first row holds exactly that many entries. The RESID variants also look up each entry's code in
 * the table to append stored columns. Methods share no state and can be called in any order.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using QUATEVIA.API.PP.UTILS.BD;

namespace ZenvoNix
{
	/// <summary>
	/// Stateless holder for static export routines; every sheet is read column-wise from column 2,
	/// with row 1 carrying the code of the entry in most methods.
	/// </summary>
	public class Fichiers
	{
		#region Constructeur
		/// <summary>
		/// Has nothing to set up, since every method below is static and uses only its arguments.
		/// </summary>
		public Fichiers()
		{
		}
		#endregion

		#region méthodes de classe

		/// <summary>
		/// Reads the whole input file as one string, so memory use grows with file size, then
		/// writes the transformed text to sFichierOut, overwriting it; both sides use the platform
		/// default encoding so accented characters keep their byte form.
		/// </summary>
		public static void RemplaceSeparateur(String sFichierIn,String sFichierOut)
		{
			StreamReader oFichierIn = new StreamReader(sFichierIn,Encoding.Default);
			StreamWriter oFichierOut = new StreamWriter(sFichierOut,false,Encoding.Default);
			String sLigne = oFichierIn.ReadToEnd();
			// Every comma becomes a dot, including any comma that is not a decimal separator, so
			// "1,5;2,25" becomes "1.5;2.25".
			sLigne = sLigne.Replace(',','.');
			// Excel's missing-value marker is written as zero so that numeric readers of the
			// output do not meet a non-number.
			sLigne = sLigne.Replace("#N/A","0");
			oFichierOut.Write(sLigne);
			oFichierIn.Close();
			oFichierOut.Close();
		}

		/// <summary>
		/// Returns true only when the count of consecutive non-"0" cells in row 1, starting at
		/// column iDebut and stopping at the first "0" or at column iFin, equals iNombreBase. Only
		/// the exact text "0" stops the scan, so empty cells count as entries. Example: iDebut=2,
		/// iFin=6, row 1 reads A,B,C,0,D and iNombreBase=3: the scan counts A,B,C, stops at the 0,
		/// and 3==3 gives true; with iNombreBase=4 it gives false. At most iFin-iDebut+1 cells are
		/// counted, so a table with more rows than that can never match.
		/// </summary>
		private static Boolean NbSaOK(Excel._Worksheet feuille,int iNombreBase,int iDebut, int iFin) 
		{
			int iNbElements = 0; 
			for (int i=0;(i<=(iFin-iDebut));i++)
			{ 
				// Reads one cell as a single-cell range; Text is the displayed string, so a
				// numeric 0 shown with a format such as "0.00" does not compare equal to "0".
				if (((System.String)(feuille.get_Range(feuille.Cells[1,(i+iDebut)],feuille.Cells[1,(i+iDebut)])).Text).ToString() != "0") iNbElements++; else break;
			}
			return(iNbElements == iNombreBase);
		}

		/// <summary>
		/// Writes one line per SAC row from the sheet columns 2 onward, enriched with database
		/// data; returns false if the sheet's entry count in columns 2..101 differs from the SAC
		/// row count or if any code is not found in SAC.
		/// </summary>
		public static Boolean SAC_RESID(String sNomFichier, Excel._Worksheet feuille, String sPath, AccesBD OAccesBD)
		{
			// The output file is created before any check, so an early false return still leaves
			// it overwritten and empty.
			StreamWriter OFichier = new StreamWriter(sPath+sNomFichier,false,Encoding.Default);
			// The number of SAC rows decides how many sheet columns are exported; the rows
			// themselves are only counted here, the matching is done per code below.
			DataTable dt = OAccesBD.doREQ_SEL_DT("SELECT * FROM SAC","SAC");
			if (!NbSaOK (feuille, dt.Rows.Count, 2, 101)) { OFichier.Close(); return false; }
			DataTable dt1;
			String sNumero = "";
			String sLibelleCourt = "";
			String sLigne = "";
			String sDescriptif = "";
			Boolean bOk = true;
			// Column offset: sheet entry i (0-based) lives in Excel column i+2, since column 1
			// holds row labels.
			int iDecalage = 2;
			for (int i=0;i<dt.Rows.Count;i++)
			{
				// Row 1 of the column is the code used for the database lookup and written as the
				// first field.
				sLibelleCourt = ((System.String)(feuille.get_Range(feuille.Cells[1,(i+iDecalage)],feuille.Cells[1,(i+iDecalage)])).Text).ToString();
				// Row 2 is kept apart because in the output it comes after the database column and
				// the official label, not directly after the code.
				sNumero = ((System.String)(feuille.get_Range(feuille.Cells[2,(i+iDecalage)],feuille.Cells[2,(i+iDecalage)])).Text).ToString();
				// Apostrophes in the code are doubled so the value stays one SQL string literal,
				// e.g. O'X is sent as 'O''X'.
				dt1 = OAccesBD.doREQ_SEL_DT("SELECT * FROM SAC WHERE code='"+sLibelleCourt.Replace("'","''")+"'","SAC");
				// An unknown code ends the export: lines already written stay in the file, the
				// writer is closed and false is returned; the later Close call on the same writer
				// adds nothing.
				if (dt1.Rows.Count == 0) 
				{
					OFichier.Close();
					bOk = false;
					break;
				}
				// Seven stored columns, indexes 3 to 9, are joined with ";"; a null database value
				// becomes an empty field, because DBNull converts to an empty string. When several
				// rows share the code, only the first is used.
				sDescriptif = dt1.Rows[0][3]+";"+dt1.Rows[0][4]+";"+dt1.Rows[0][5]+";"+dt1.Rows[0][6]+";"+dt1.Rows[0][7]+";"+dt1.Rows[0][8]+";"+dt1.Rows[0][9];
				// Field order is: code, database column 1, official label from the LISTE_SAC list,
				// row 2, sheet rows 3 to 26, then the seven stored columns, giving 35 fields per
				// line.
				sLigne = sLibelleCourt+";"+dt1.Rows[0][1]+";"+OAccesBD.getLibelleOfficiel(sLibelleCourt,"LISTE_SAC")+";"+sNumero
					+";"+((System.String)(feuille.get_Range(feuille.Cells[3,(i+iDecalage)],feuille.Cells[3,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[4,(i+iDecalage)],feuille.Cells[4,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[5,(i+iDecalage)],feuille.Cells[5,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[6,(i+iDecalage)],feuille.Cells[6,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[7,(i+iDecalage)],feuille.Cells[7,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[8,(i+iDecalage)],feuille.Cells[8,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[9,(i+iDecalage)],feuille.Cells[9,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[10,(i+iDecalage)],feuille.Cells[10,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[11,(i+iDecalage)],feuille.Cells[11,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[12,(i+iDecalage)],feuille.Cells[12,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[13,(i+iDecalage)],feuille.Cells[13,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[14,(i+iDecalage)],feuille.Cells[14,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[15,(i+iDecalage)],feuille.Cells[15,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[16,(i+iDecalage)],feuille.Cells[16,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[17,(i+iDecalage)],feuille.Cells[17,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[18,(i+iDecalage)],feuille.Cells[18,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[19,(i+iDecalage)],feuille.Cells[19,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[20,(i+iDecalage)],feuille.Cells[20,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[21,(i+iDecalage)],feuille.Cells[21,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[22,(i+iDecalage)],feuille.Cells[22,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[23,(i+iDecalage)],feuille.Cells[23,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[24,(i+iDecalage)],feuille.Cells[24,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[25,(i+iDecalage)],feuille.Cells[25,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[26,(i+iDecalage)],feuille.Cells[26,(i+iDecalage)])).Text).ToString()
					+";"+sDescriptif;
				OFichier.WriteLine(sLigne);
			}
			// Reached after all rows on success or after the break on failure; bOk tells which.
			OFichier.Close();
			return bOk;
		}

		/// <summary>
		/// Writes rows 1 to 14 of sheet columns 2 onward, one line per SAC row, without any count
		/// check or lookup; it always returns true.
		/// </summary>
		public static Boolean SAC_CD(String sNomFichier, Excel._Worksheet feuille, String sPath, AccesBD OAccesBD)
		{
			StreamWriter OFichier = new StreamWriter(sPath+sNomFichier,false,Encoding.Default);

			// Only the SAC row count is used: with 5 rows, columns 2 to 6 are exported.
			DataTable dt = OAccesBD.doREQ_SEL_DT("SELECT * FROM SAC","SAC");
			String sLibelleCourt = "";
			String sLigne = "";
			int iDecalage = 2;
			for (int i=0;i<dt.Rows.Count;i++)
			{
				sLibelleCourt = ((System.String)(feuille.get_Range(feuille.Cells[1,(i+iDecalage)],feuille.Cells[1,(i+iDecalage)])).Text).ToString();
				// Each line has 14 fields in row order; the code in row 1 is written as is, with
				// no database check.
				sLigne = sLibelleCourt
					+";"+((System.String)(feuille.get_Range(feuille.Cells[2,(i+iDecalage)],feuille.Cells[2,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[3,(i+iDecalage)],feuille.Cells[3,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[4,(i+iDecalage)],feuille.Cells[4,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[5,(i+iDecalage)],feuille.Cells[5,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[6,(i+iDecalage)],feuille.Cells[6,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[7,(i+iDecalage)],feuille.Cells[7,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[8,(i+iDecalage)],feuille.Cells[8,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[9,(i+iDecalage)],feuille.Cells[9,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[10,(i+iDecalage)],feuille.Cells[10,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[11,(i+iDecalage)],feuille.Cells[11,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[12,(i+iDecalage)],feuille.Cells[12,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[13,(i+iDecalage)],feuille.Cells[13,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[14,(i+iDecalage)],feuille.Cells[14,(i+iDecalage)])).Text).ToString();
				OFichier.WriteLine(sLigne);
			}
			OFichier.Close();

			return true;
		}

		/// <summary>
		/// Same flow as SAC_RESID but for the SAMXT table, with the entry count checked over
		/// columns 2..21, so at most 20 entries can pass the check.
		/// </summary>
		public static Boolean MXT_RESID(String sNomFichier, Excel._Worksheet feuille, String sPath, AccesBD OAccesBD)
		{
			StreamWriter OFichier = new StreamWriter(sPath+sNomFichier,false,Encoding.Default);
			DataTable dt = OAccesBD.doREQ_SEL_DT("SELECT * FROM SAMXT","SAMXT");
			// On a count mismatch the file is left empty and false is returned before any line is
			// written.
			if (!NbSaOK (feuille, dt.Rows.Count, 2, 21)) { OFichier.Close(); return false; }
			DataTable dt1;
			String sNumero = "";
			String sLibelleCourt = "";
			String sLigne = "";
			String sDescriptif = "";
			Boolean bOk = true;
			int iDecalage = 2;
			for (int i=0;i<dt.Rows.Count;i++)
			{
				sLibelleCourt = ((System.String)(feuille.get_Range(feuille.Cells[1,(i+iDecalage)],feuille.Cells[1,(i+iDecalage)])).Text).ToString();
				sNumero = ((System.String)(feuille.get_Range(feuille.Cells[2,(i+iDecalage)],feuille.Cells[2,(i+iDecalage)])).Text).ToString();
				// The same code lookup as for SAC, against SAMXT; a missing code stops the export
				// with false.
				dt1 = OAccesBD.doREQ_SEL_DT("SELECT * FROM SAMXT WHERE code='"+sLibelleCourt.Replace("'","''")+"'","SAMXT");
				if (dt1.Rows.Count == 0) 
				{
					OFichier.Close();
					bOk = false;
					break;
				}
				// Eight stored columns, indexes 2 to 9, form the trailing part of the line.
				sDescriptif = dt1.Rows[0][2]+";"+dt1.Rows[0][3]+";"+dt1.Rows[0][4]+";"+dt1.Rows[0][5]+";"+dt1.Rows[0][6]+";"+dt1.Rows[0][7]+";"+dt1.Rows[0][8]+";"+dt1.Rows[0][9];
				// Unlike SAC_RESID there is no database column 1 between code and official label;
				// the line is code, label from LISTE_SAMXT, row 2, rows 3 to 26, then eight stored
				// fields, 35 fields in all.
				sLigne = sLibelleCourt+";"+OAccesBD.getLibelleOfficiel(sLibelleCourt,"LISTE_SAMXT")+";"+sNumero
					+";"+((System.String)(feuille.get_Range(feuille.Cells[3,(i+iDecalage)],feuille.Cells[3,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[4,(i+iDecalage)],feuille.Cells[4,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[5,(i+iDecalage)],feuille.Cells[5,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[6,(i+iDecalage)],feuille.Cells[6,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[7,(i+iDecalage)],feuille.Cells[7,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[8,(i+iDecalage)],feuille.Cells[8,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[9,(i+iDecalage)],feuille.Cells[9,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[10,(i+iDecalage)],feuille.Cells[10,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[11,(i+iDecalage)],feuille.Cells[11,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[12,(i+iDecalage)],feuille.Cells[12,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[13,(i+iDecalage)],feuille.Cells[13,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[14,(i+iDecalage)],feuille.Cells[14,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[15,(i+iDecalage)],feuille.Cells[15,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[16,(i+iDecalage)],feuille.Cells[16,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[17,(i+iDecalage)],feuille.Cells[17,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[18,(i+iDecalage)],feuille.Cells[18,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[19,(i+iDecalage)],feuille.Cells[19,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[20,(i+iDecalage)],feuille.Cells[20,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[21,(i+iDecalage)],feuille.Cells[21,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[22,(i+iDecalage)],feuille.Cells[22,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[23,(i+iDecalage)],feuille.Cells[23,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[24,(i+iDecalage)],feuille.Cells[24,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[25,(i+iDecalage)],feuille.Cells[25,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[26,(i+iDecalage)],feuille.Cells[26,(i+iDecalage)])).Text).ToString()
					+";"+sDescriptif;
				OFichier.WriteLine(sLigne);
			}
			OFichier.Close();
			return bOk;
		}

		/// <summary>
		/// Writes rows 1 to 14 for as many columns as SAMXT has rows, with no check, and always
		/// returns true.
		/// </summary>
		public static Boolean MXT_CD(String sNomFichier, Excel._Worksheet feuille, String sPath, AccesBD OAccesBD)
		{
			StreamWriter OFichier = new StreamWriter(sPath+sNomFichier,false,Encoding.Default);

			DataTable dt = OAccesBD.doREQ_SEL_DT("SELECT * FROM SAMXT","SAMXT");
			String sLibelleCourt = "";
			String sLigne = "";
			int iDecalage = 2;
			for (int i=0;i<dt.Rows.Count;i++)
			{
				sLibelleCourt = ((System.String)(feuille.get_Range(feuille.Cells[1,(i+iDecalage)],feuille.Cells[1,(i+iDecalage)])).Text).ToString();
				// Each line holds the 14 cells of column i+2, top to bottom.
				sLigne = sLibelleCourt
					+";"+((System.String)(feuille.get_Range(feuille.Cells[2,(i+iDecalage)],feuille.Cells[2,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[3,(i+iDecalage)],feuille.Cells[3,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[4,(i+iDecalage)],feuille.Cells[4,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[5,(i+iDecalage)],feuille.Cells[5,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[6,(i+iDecalage)],feuille.Cells[6,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[7,(i+iDecalage)],feuille.Cells[7,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[8,(i+iDecalage)],feuille.Cells[8,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[9,(i+iDecalage)],feuille.Cells[9,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[10,(i+iDecalage)],feuille.Cells[10,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[11,(i+iDecalage)],feuille.Cells[11,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[12,(i+iDecalage)],feuille.Cells[12,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[13,(i+iDecalage)],feuille.Cells[13,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[14,(i+iDecalage)],feuille.Cells[14,(i+iDecalage)])).Text).ToString();
				OFichier.WriteLine(sLigne);
			}
			OFichier.Close();

			return true;
		}

		/// <summary>
		/// Same flow as SAC_RESID for the SAMT table, with the entry count checked over columns
		/// 2..81, so at most 80 entries can pass the check.
		/// </summary>
		public static Boolean MT_RESID(String sNomFichier, Excel._Worksheet feuille, String sPath, AccesBD OAccesBD)
		{
			StreamWriter OFichier = new StreamWriter(sPath+sNomFichier,false,Encoding.Default);

			DataTable dt = OAccesBD.doREQ_SEL_DT("SELECT * FROM SAMT","SAMT");
			// The writer was opened first, so on mismatch the target file exists but is empty.
			if (!NbSaOK (feuille, dt.Rows.Count, 2, 81)) { OFichier.Close(); return false; }
			DataTable dt1;
			String sNumero = "";
			String sLibelleCourt = "";
			String sLigne = "";
			String sDescriptif = "";
			Boolean bOk = true;
			int iDecalage = 2;
			for (int i=0;i<dt.Rows.Count;i++)
			{
				sLibelleCourt = ((System.String)(feuille.get_Range(feuille.Cells[1,(i+iDecalage)],feuille.Cells[1,(i+iDecalage)])).Text).ToString();
				sNumero = ((System.String)(feuille.get_Range(feuille.Cells[2,(i+iDecalage)],feuille.Cells[2,(i+iDecalage)])).Text).ToString();
				dt1 = OAccesBD.doREQ_SEL_DT("SELECT * FROM SAMT WHERE code='"+sLibelleCourt.Replace("'","''")+"'","SAMT");
				if (dt1.Rows.Count == 0) 
				{
					OFichier.Close();
					bOk = false;
					break;
				}
				// Thirteen stored columns, indexes 2 to 14, are appended; this makes MT lines the
				// widest of the three RESID exports.
				sDescriptif = dt1.Rows[0][2]+";"+dt1.Rows[0][3]+";"+dt1.Rows[0][4]+";"+dt1.Rows[0][5]+";"+dt1.Rows[0][6]+";"+dt1.Rows[0][7]+";"
					+dt1.Rows[0][8]+";"+dt1.Rows[0][9]+";"+dt1.Rows[0][10]+";"+dt1.Rows[0][11]+";"+dt1.Rows[0][12]+";"+dt1.Rows[0][13]+";"+dt1.Rows[0][14];
				// Line layout: code, label from LISTE_SAMT, row 2, rows 3 to 26, then the 13
				// stored fields, 40 fields in total.
				sLigne = sLibelleCourt+";"+OAccesBD.getLibelleOfficiel(sLibelleCourt,"LISTE_SAMT")+";"+sNumero
					+";"+((System.String)(feuille.get_Range(feuille.Cells[3,(i+iDecalage)],feuille.Cells[3,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[4,(i+iDecalage)],feuille.Cells[4,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[5,(i+iDecalage)],feuille.Cells[5,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[6,(i+iDecalage)],feuille.Cells[6,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[7,(i+iDecalage)],feuille.Cells[7,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[8,(i+iDecalage)],feuille.Cells[8,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[9,(i+iDecalage)],feuille.Cells[9,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[10,(i+iDecalage)],feuille.Cells[10,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[11,(i+iDecalage)],feuille.Cells[11,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[12,(i+iDecalage)],feuille.Cells[12,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[13,(i+iDecalage)],feuille.Cells[13,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[14,(i+iDecalage)],feuille.Cells[14,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[15,(i+iDecalage)],feuille.Cells[15,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[16,(i+iDecalage)],feuille.Cells[16,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[17,(i+iDecalage)],feuille.Cells[17,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[18,(i+iDecalage)],feuille.Cells[18,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[19,(i+iDecalage)],feuille.Cells[19,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[20,(i+iDecalage)],feuille.Cells[20,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[21,(i+iDecalage)],feuille.Cells[21,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[22,(i+iDecalage)],feuille.Cells[22,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[23,(i+iDecalage)],feuille.Cells[23,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[24,(i+iDecalage)],feuille.Cells[24,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[25,(i+iDecalage)],feuille.Cells[25,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[26,(i+iDecalage)],feuille.Cells[26,(i+iDecalage)])).Text).ToString()
					+";"+sDescriptif;
				OFichier.WriteLine(sLigne);
			}
			OFichier.Close();
			return bOk;
		}

		/// <summary>
		/// Writes rows 1 to 14 for as many columns as SAMT has rows, with no validation, and always
		/// returns true.
		/// </summary>
		public static Boolean MT_CD(String sNomFichier, Excel._Worksheet feuille, String sPath, AccesBD OAccesBD)
		{
			StreamWriter OFichier = new StreamWriter(sPath+sNomFichier,false,Encoding.Default);

			// With 3 SAMT rows, columns 2, 3 and 4 are written as three 14-field lines.
			DataTable dt = OAccesBD.doREQ_SEL_DT("SELECT * FROM SAMT","SAMT");
			String sLibelleCourt = "";
			String sLigne = "";
			int iDecalage = 2;
			for (int i=0;i<dt.Rows.Count;i++)
			{
				sLibelleCourt = ((System.String)(feuille.get_Range(feuille.Cells[1,(i+iDecalage)],feuille.Cells[1,(i+iDecalage)])).Text).ToString();
				sLigne = sLibelleCourt
					+";"+((System.String)(feuille.get_Range(feuille.Cells[2,(i+iDecalage)],feuille.Cells[2,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[3,(i+iDecalage)],feuille.Cells[3,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[4,(i+iDecalage)],feuille.Cells[4,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[5,(i+iDecalage)],feuille.Cells[5,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[6,(i+iDecalage)],feuille.Cells[6,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[7,(i+iDecalage)],feuille.Cells[7,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[8,(i+iDecalage)],feuille.Cells[8,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[9,(i+iDecalage)],feuille.Cells[9,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[10,(i+iDecalage)],feuille.Cells[10,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[11,(i+iDecalage)],feuille.Cells[11,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[12,(i+iDecalage)],feuille.Cells[12,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[13,(i+iDecalage)],feuille.Cells[13,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[14,(i+iDecalage)],feuille.Cells[14,(i+iDecalage)])).Text).ToString();
				OFichier.WriteLine(sLigne);
			}
			OFichier.Close();

			return true;
		}

		/// <summary>
		/// Exports LOGISTIQUE entries: the count is checked over columns 2..6 (at most 5 entries),
		/// each code must exist in the table, and each line holds rows 1 to 14 of the column.
		/// </summary>
		public static Boolean LM(String sNomFichier, Excel._Worksheet feuille, String sPath, AccesBD OAccesBD)
		{
			StreamWriter OFichier = new StreamWriter(sPath+sNomFichier,false,Encoding.Default);
			DataTable dt = OAccesBD.doREQ_SEL_DT("SELECT * FROM LOGISTIQUE","LOGISTIQUE");
			if (!NbSaOK (feuille, dt.Rows.Count, 2, 6)) { OFichier.Close(); return false; }
			String sLibelleCourt = "";
			String sLigne = "";
			Boolean bOk = true;
			int iDecalage = 2;
			for (int i=0;i<dt.Rows.Count;i++)
			{
				sLibelleCourt = ((System.String)(feuille.get_Range(feuille.Cells[1,(i+iDecalage)],feuille.Cells[1,(i+iDecalage)])).Text).ToString();
				// The lookup only confirms that the code exists; nothing from the returned row
				// goes into the output.
				DataTable dt1 = OAccesBD.doREQ_SEL_DT("SELECT * FROM LOGISTIQUE WHERE code='"+sLibelleCourt.Replace("'","''")+"'","LOGISTIQUE");
				// A missing code stops the export: earlier lines stay written and false is
				// returned.
				if (dt1.Rows.Count == 0) 
				{
					OFichier.Close();
					bOk = false;
					break;
				}
				sLigne = sLibelleCourt
					+";"+((System.String)(feuille.get_Range(feuille.Cells[2,(i+iDecalage)],feuille.Cells[2,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[3,(i+iDecalage)],feuille.Cells[3,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[4,(i+iDecalage)],feuille.Cells[4,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[5,(i+iDecalage)],feuille.Cells[5,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[6,(i+iDecalage)],feuille.Cells[6,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[7,(i+iDecalage)],feuille.Cells[7,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[8,(i+iDecalage)],feuille.Cells[8,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[9,(i+iDecalage)],feuille.Cells[9,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[10,(i+iDecalage)],feuille.Cells[10,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[11,(i+iDecalage)],feuille.Cells[11,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[12,(i+iDecalage)],feuille.Cells[12,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[13,(i+iDecalage)],feuille.Cells[13,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[14,(i+iDecalage)],feuille.Cells[14,(i+iDecalage)])).Text).ToString();
				OFichier.WriteLine(sLigne);
			}
			OFichier.Close();
			return bOk;
		}

		/// <summary>
		/// Writes a fixed block of sheet columns 2 to 14, each as a 14-field line of rows 1 to 14,
		/// giving 13 lines; the database is not used and the result is always true.
		/// </summary>
		public static Boolean LGG(String sNomFichier, Excel._Worksheet feuille, String sPath, AccesBD OAccesBD)
		{
			StreamWriter OFichier = new StreamWriter(sPath+sNomFichier,false,Encoding.Default);
			String sLigne = "";
			for (int i=2;i<=14;i++)
			{ 
				sLigne = ((System.String)(feuille.get_Range(feuille.Cells[1,i],feuille.Cells[1,i])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[2,i],feuille.Cells[2,i])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[3,i],feuille.Cells[3,i])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[4,i],feuille.Cells[4,i])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[5,i],feuille.Cells[5,i])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[6,i],feuille.Cells[6,i])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[7,i],feuille.Cells[7,i])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[8,i],feuille.Cells[8,i])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[9,i],feuille.Cells[9,i])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[10,i],feuille.Cells[10,i])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[11,i],feuille.Cells[11,i])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[12,i],feuille.Cells[12,i])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[13,i],feuille.Cells[13,i])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[14,i],feuille.Cells[14,i])).Text).ToString();
				OFichier.WriteLine(sLigne);
			}
			OFichier.Close();
			return true;
		}
		/// <summary>
		/// Writes a single line made of rows 1 to 8 of column 2; no check is made and the result is
		/// always true.
		/// </summary>
		public static Boolean AA(String sNomFichier, Excel._Worksheet feuille, String sPath, AccesBD OAccesBD)
		{
			StreamWriter OFichier = new StreamWriter(sPath+sNomFichier,false,Encoding.Default);
			String sLigne = "";
			sLigne = ((System.String)(feuille.get_Range(feuille.Cells[1,2],feuille.Cells[1,2])).Text).ToString()
				+";"+((System.String)(feuille.get_Range(feuille.Cells[2,2],feuille.Cells[2,2])).Text).ToString()
				+";"+((System.String)(feuille.get_Range(feuille.Cells[3,2],feuille.Cells[3,2])).Text).ToString()
				+";"+((System.String)(feuille.get_Range(feuille.Cells[4,2],feuille.Cells[4,2])).Text).ToString()
				+";"+((System.String)(feuille.get_Range(feuille.Cells[5,2],feuille.Cells[5,2])).Text).ToString()
				+";"+((System.String)(feuille.get_Range(feuille.Cells[6,2],feuille.Cells[6,2])).Text).ToString()
				+";"+((System.String)(feuille.get_Range(feuille.Cells[7,2],feuille.Cells[7,2])).Text).ToString()
				+";"+((System.String)(feuille.get_Range(feuille.Cells[8,2],feuille.Cells[8,2])).Text).ToString();
			OFichier.WriteLine(sLigne);
			OFichier.Close();
			return true;
		}

		/// <summary>
		/// Exports BUDGETS_ANNEXES entries as rows 1 to 4 of each column, after checking the entry
		/// count over columns 2..6, then always appends the fixed columns 7 to 10.
		/// </summary>
		public static Boolean PHASE5(String sNomFichier, Excel._Worksheet feuille, String sPath, AccesBD OAccesBD)
		{
			StreamWriter OFichier = new StreamWriter(sPath+sNomFichier,false,Encoding.Default);
			DataTable dt = OAccesBD.doREQ_SEL_DT("SELECT * FROM BUDGETS_ANNEXES","BUDGETS_ANNEXES");
			// At most 5 entries can pass, since only columns 2 to 6 are scanned.
			if (!NbSaOK (feuille, dt.Rows.Count, 2, 6)) { OFichier.Close(); return false; }
			String sLigne = "";
			int iDecalage = 2;
			// With 3 table rows, columns 2 to 4 are written here, columns 5 and 6 are skipped, and
			// the loop below adds 7 to 10, giving 7 lines.
			for (int i=0;i<dt.Rows.Count;i++)
			{ 
				sLigne = ((System.String)(feuille.get_Range(feuille.Cells[1,(i+iDecalage)],feuille.Cells[1,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[2,(i+iDecalage)],feuille.Cells[2,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[3,(i+iDecalage)],feuille.Cells[3,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[4,(i+iDecalage)],feuille.Cells[4,(i+iDecalage)])).Text).ToString();
				OFichier.WriteLine(sLigne);
			}
			// Columns 7 to 10 are read whatever the table size, so the file always ends with these
			// four lines.
			for (int i=7;i<=10;i++)
			{ 
				sLigne = ((System.String)(feuille.get_Range(feuille.Cells[1,i],feuille.Cells[1,i])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[2,i],feuille.Cells[2,i])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[3,i],feuille.Cells[3,i])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[4,i],feuille.Cells[4,i])).Text).ToString();
				OFichier.WriteLine(sLigne);
			}
			OFichier.Close();
			return true;
		}

		/// <summary>
		/// Exports rows 1 and 2 of each MIG entry column after checking that row 1 of columns
		/// 2..101 holds exactly as many entries as the MIG table has rows.
		/// </summary>
		public static Boolean MIG(String sNomFichier, Excel._Worksheet feuille, String sPath, AccesBD OAccesBD)
		{
			StreamWriter OFichier = new StreamWriter(sPath+sNomFichier,false,Encoding.Default);
			DataTable dt = OAccesBD.doREQ_SEL_DT("SELECT * FROM MIG","MIG");
			if (!NbSaOK (feuille, dt.Rows.Count, 2, 101)) { OFichier.Close(); return false; }
			String sLigne = "";
			int iDecalage = 2;
			for (int i=0;i<dt.Rows.Count;i++)
			{
				// Each line is two fields, the code in row 1 and the value in row 2.
				sLigne = ((System.String)(feuille.get_Range(feuille.Cells[1,(i+iDecalage)],feuille.Cells[1,(i+iDecalage)])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[2,(i+iDecalage)],feuille.Cells[2,(i+iDecalage)])).Text).ToString();
				OFichier.WriteLine(sLigne);
			}
			OFichier.Close();
			return true;
		}

		/// <summary>
		/// Writes rows 1 and 2 of the fixed columns 2 to 27, giving 26 two-field lines; it never
		/// fails on content.
		/// </summary>
		public static Boolean CD_COMPTA(String sNomFichier, Excel._Worksheet feuille, String sPath, AccesBD OAccesBD)
		{	
			StreamWriter OFichier = new StreamWriter(sPath+sNomFichier,false,Encoding.Default);
			String sLigne = "";
			for (int i=2;i<=27;i++)
			{
				sLigne = ((System.String)(feuille.get_Range(feuille.Cells[1,i],feuille.Cells[1,i])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[2,i],feuille.Cells[2,i])).Text).ToString();
				OFichier.WriteLine(sLigne);
			}
			OFichier.Close();
			return true;
		}

		/// <summary>
		/// Writes one line with the text of cell row 1, column 2, and nothing else.
		/// </summary>
		public static Boolean CNI(String sNomFichier, Excel._Worksheet feuille, String sPath, AccesBD OAccesBD)
		{
			StreamWriter OFichier = new StreamWriter(sPath+sNomFichier,false,Encoding.Default);
			String sLigne = "";
			sLigne = ((System.String)(feuille.get_Range(feuille.Cells[1,2],feuille.Cells[1,2])).Text).ToString();
			OFichier.WriteLine(sLigne);
			OFichier.Close();
			return true;
		}

		/// <summary>
		/// Unlike the other exports this reads down a column: rows 1 to 19 of column 2 are joined
		/// into one line.
		/// </summary>
		public static Boolean PND(String sNomFichier, Excel._Worksheet feuille, String sPath, AccesBD OAccesBD)
		{
			StreamWriter OFichier = new StreamWriter(sPath+sNomFichier,false,Encoding.Default);
			String sLigne = "";
			for (int i=1;i<=19;i++)
			{
				sLigne += ((System.String)(feuille.get_Range(feuille.Cells[i,2],feuille.Cells[i,2])).Text).ToString();
				// The separator is skipped after the 19th value, so the line has 19 fields and 18
				// semicolons with no trailing ";".
				if (i != 19) sLigne+=";";
			}
			OFichier.WriteLine(sLigne);
			OFichier.Close();
			return true;
		}

		/// <summary>
		/// Writes rows 1 and 2 of four consecutive blocks of columns, sized by the SAC, SAMT, SAMXT
		/// and LOGISTIQUE row counts, then a fixed block of columns 207 to 220; it has no check and
		/// always returns true.
		/// </summary>
		public static Boolean CTCAP(String sNomFichier, Excel._Worksheet feuille, String sPath, AccesBD OAccesBD)
		{
			StreamWriter OFichier = new StreamWriter(sPath+sNomFichier,false,Encoding.Default);
			DataTable dt = OAccesBD.doREQ_SEL_DT("SELECT * FROM SAC","SAC");
			String sLigne = "";
			// SAC entries start at column 2; the next block starts at 102, leaving room for 100
			// entries, the width that SAC_RESID checks.
			int iDecalage = 2;
			for (int i=0; i < dt.Rows.Count; i++)
			{
				sLigne = ((System.String)(feuille.get_Range(feuille.Cells[1,(i+iDecalage)],feuille.Cells[1,(i+iDecalage)])).Text).ToString();
				sLigne+=";"+((System.String)(feuille.get_Range(feuille.Cells[2,(i+iDecalage)],feuille.Cells[2,(i+iDecalage)])).Text).ToString();
				OFichier.WriteLine(sLigne);
			}

			dt = OAccesBD.doREQ_SEL_DT("SELECT * FROM SAMT","SAMT");
			// SAMT entries start at column 102 and the next block at 182, room for 80 entries as
			// in MT_RESID's check; a larger table would read into the SAMXT columns.
			iDecalage = 102;
			for (int i=0; i < dt.Rows.Count; i++)
			{
				sLigne = ((System.String)(feuille.get_Range(feuille.Cells[1,(i+iDecalage)],feuille.Cells[1,(i+iDecalage)])).Text).ToString();
				sLigne += ";" + ((System.String)(feuille.get_Range(feuille.Cells[2, (i + iDecalage)], feuille.Cells[2, (i + iDecalage)])).Text).ToString();
				OFichier.WriteLine(sLigne);
			}

			dt = OAccesBD.doREQ_SEL_DT("SELECT * FROM SAMXT","SAMXT");
			// SAMXT entries occupy columns 182 to 201, 20 entries, matching MXT_RESID's check.
			iDecalage = 182;
			for (int i=0; i < dt.Rows.Count; i++)
			{
				sLigne = ((System.String)(feuille.get_Range(feuille.Cells[1,(i+iDecalage)],feuille.Cells[1,(i+iDecalage)])).Text).ToString();
				sLigne+=";"+((System.String)(feuille.get_Range(feuille.Cells[2,(i+iDecalage)],feuille.Cells[2,(i+iDecalage)])).Text).ToString();
				OFichier.WriteLine(sLigne);
			}

			dt = OAccesBD.doREQ_SEL_DT("SELECT * FROM LOGISTIQUE","LOGISTIQUE");
			// LOGISTIQUE entries start at column 202 and the fixed block at 207, leaving the 5
			// entries that LM checks.
			iDecalage = 202;
			for (int i=0; i < dt.Rows.Count; i++) // pour autres produit logistiques
			{
				sLigne = ((System.String)(feuille.get_Range(feuille.Cells[1,(i+iDecalage)],feuille.Cells[1,(i+iDecalage)])).Text).ToString();
				sLigne+=";"+((System.String)(feuille.get_Range(feuille.Cells[2,(i+iDecalage)],feuille.Cells[2,(i+iDecalage)])).Text).ToString();
				OFichier.WriteLine(sLigne);
			}

			// Fourteen fixed columns follow the blocks and are always exported.
			for (int i=207;i<=220;i++) 
			{
				sLigne = ((System.String)(feuille.get_Range(feuille.Cells[1,i],feuille.Cells[1,i])).Text).ToString();
				sLigne+=";"+((System.String)(feuille.get_Range(feuille.Cells[2,i],feuille.Cells[2,i])).Text).ToString();
				OFichier.WriteLine(sLigne);
			}
			OFichier.Close();
			return true;
		}

		/// <summary>
		/// Writes rows 1 to 4 of the fixed columns 2 to 4 as three four-field lines and always
		/// returns true.
		/// </summary>
		public static Boolean TXCHARGES(String sNomFichier, Excel._Worksheet feuille, String sPath, AccesBD OAccesBD)
		{
			StreamWriter OFichier = new StreamWriter(sPath+sNomFichier,false,Encoding.Default);
			String sLigne = "";
			for (int i=2;i<=4;i++)
			{
				sLigne = ((System.String)(feuille.get_Range(feuille.Cells[1,i],feuille.Cells[1,i])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[2,i],feuille.Cells[2,i])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[3,i],feuille.Cells[3,i])).Text).ToString()
					+";"+((System.String)(feuille.get_Range(feuille.Cells[4,i],feuille.Cells[4,i])).Text).ToString();
				OFichier.WriteLine(sLigne);
			}
			OFichier.Close();
			return true;
		}

		/// <summary>
		/// Ignores the sheet and the database and writes only a line break, so the target file is
		/// created with a single empty line.
		/// </summary>
		public static Boolean PARAM(String sNomFichier, Excel._Worksheet feuille, String sPath, AccesBD OAccesBD)
		{
			StreamWriter OFichier = new StreamWriter(sPath+sNomFichier,false,Encoding.Default);
			OFichier.WriteLine("");
			OFichier.Close();
			return true;
		}

		#endregion
	}
}
