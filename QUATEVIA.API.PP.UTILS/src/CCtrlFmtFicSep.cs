/*
 * Loads an XML format description into an ordered list of field definitions, then checks text
 * records against it, either fixed-width (fields cut by running widths, total length must equal
 * TailleEnr) or split on a separator character. Each field is aligned and upper-cased, then
 * checked natively (any, or a ddmmyyyy date), by regular expression, or against a list of codes in
 * an XML reference file under a base directory. Results pass through shared fields: CtlChamp
 * writes ResFmt and MsgErr for one field, ValidFmtEnr assembles ResFmt for the record and prefixes
 * MsgErr, and ValidFic reads both after each line to write the output and log files. The file-path
 * constructor must run before any validation, since it builds the field list.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;




namespace QUATEVIA.API.PP.UTILS
{
	 

	public class CCtrlFmtFicSep
	{

		/// <summary>
		/// Field definitions in format-file order; null until the file-path constructor runs, and
		/// every validation method reads it.
		/// </summary>
		private ArrayList	aFmtFic;
		private string	    sLibelle = "";
		private string		sCodeFmt = "";
		/// <summary>
		/// Expected fixed-width record length, summed from each taille value read by the
		/// constructor.
		/// </summary>
		private int			iTailleEnr = 0;
		/// <summary>
		/// Reason for the last rejection: cleared by CtlChamp at each field, then prefixed with the
		/// format and field name by ValidFmtEnr.
		/// </summary>
		private string      sMsgErr = "";
		/// <summary>
		/// Holds one field's aligned form after CtlChamp, then the whole reformatted record after
		/// ValidFmtEnr; ValidFic writes it to the output file for accepted records.
		/// </summary>
		private string  	sResFmt = "";


		/// <summary>
		/// Leaves the field list unset, so only the plain properties work on an instance built this
		/// way.
		/// </summary>
		public CCtrlFmtFicSep()
		{}


//PROPERTIES
#region PROPERTIES

		//Libelle
		public string Libelle
		{
			get
			{
				return sLibelle;
			}
			set
			{
				sLibelle = value;
			}
		}

		//CodeFmt
		public string CodeFmt
		{
			get
			{
				return sCodeFmt;
			}
			set
			{
				sCodeFmt = value;
			}
		}

		//TailleEnr
		public int TailleEnr
		{
			get
			{
				return iTailleEnr;
			}
			set
			{
				iTailleEnr = value;
			}
		}
		
		//FmtFic
		public CChampFmtFic this[ int i ]
		{
			get
			{
				return (CChampFmtFic)aFmtFic[i];
			}
			set
			{
				aFmtFic[i] = value;
			}
		}

		//MsgErr
		public string MsgErr
		{
			get
			{
				return sMsgErr;
			}
			set
			{
				sMsgErr = value;
			}
		}
		
		//ResFmt
		public string ResFmt
		{
			get
			{
				return sResFmt;
			}
			set
			{
				sResFmt = value;
			}
		}
#endregion

	   

//INTERFACE
#region INTERFACE
		public CCtrlFmtFicSep(string sFicFmt)
		{   
			CChampFmtFic champ= null;
			FileInfo ff = new FileInfo(sFicFmt);

            if (ff.Exists)
            {
                aFmtFic = new ArrayList();
                StreamReader sr = new StreamReader(sFicFmt, Encoding.Default);
                
                XmlTextReader r = new XmlTextReader(sr);
                // With no resolver, DTDs and external entities referenced by the format file are
                // not fetched.
                r.XmlResolver = null;

                // The root element must be named format; otherwise no field is loaded, and a
                // fixed-width check then accepts only empty lines while a separator check rejects
                // every line.
                if (r.MoveToContent() == XmlNodeType.Element && r.Name == "format")
                {
                    Libelle = r.GetAttribute("libelle");
                    CodeFmt = r.GetAttribute("code");

                    // Each champ element is expected to hold taille, typectl, refctl and cadrage
                    // in that order; the field is added only when all four are found.
                    while (!(r.EOF))
                    {
                        if (r.MoveToContent() == XmlNodeType.Element && r.Name == "champ")
                        {
                            champ = new CChampFmtFic();
                            champ.NomChamp = r.GetAttribute("libelle");

                            // Moves past the champ start tag so MoveToContent lands on its first
                            // child.
                            r.Read();
                            if (r.MoveToContent() == XmlNodeType.Element && r.Name == "taille")
                            {

                                // A non-numeric width makes Convert.ToInt32 throw out of the
                                // constructor.
                                champ.Taille = Convert.ToInt32(r.ReadElementString());
                                TailleEnr += champ.Taille;

                                r.Read();
                                if (r.MoveToContent() == XmlNodeType.Element && r.Name == "typectl")
                                {
                                    champ.TypeCtl = r.ReadElementString();
                                    r.Read();

                                    if (r.MoveToContent() == XmlNodeType.Element && r.Name == "refctl")
                                    {
                                        // The attribute is read before ReadElementString, because
                                        // reading the element moves the reader off its attributes.
                                        String sTailleRefCtl = r.GetAttribute("taillectl");

                                        if (sTailleRefCtl != null)
                                        { champ.TailleRefCtl = Convert.ToInt32(sTailleRefCtl); }
                                        else
                                        { champ.TailleRefCtl = -1; }

                                        champ.RefCtl = r.ReadElementString();
                                        r.Read();

                                        if (r.MoveToContent() == XmlNodeType.Element && r.Name == "cadrage")
                                        {
                                            champ.Cadrage = r.ReadElementString();
                                            // The only place a field joins the list, once cadrage
                                            // has been read.
                                            aFmtFic.Add(champ);
                                        }
                                        else
                                        { r.Read(); }
                                    }
                                    else
                                    { r.Read(); }
                                }
                                else
                                { r.Read(); }
                            }
                            else
                            { r.Read(); }
                        }
                        else
                        { r.Read(); }
                    }
                }
                else
                {  r.Read(); }

                r.Close();
                sr.Close();
            }
            else
            {
                throw new FileNotFoundException("Fichier de format [" + sFicFmt + "] introuvable.");
            }
	    }
				 

		

		/// <summary>
		/// Runs the fixed-width check, then, if every field passed, reads fields 2 and 3 of the
		/// reformatted record as ddmmyyyy dates and requires them to lie inside the reference
		/// period.
		/// </summary>
		public bool ValidFmtEnr(string sEnrFic, string dDateDebRef, string dDateFinRef, string sRepBaseRef)
		{
			int iPos = 0;
			int iNoChamp = 0;
			bool bRes = true;
			StringBuilder sBEnrEnt = new StringBuilder("");
			StringBuilder sBRes = new StringBuilder("");

			// A wrong length rejects the record before any field is cut, so Substring below stays
			// within the line.
			if (sEnrFic.Length != TailleEnr)
			{
				MsgErr = "[Format "+ CodeFmt + " (" + Libelle + ")]->" + "Taille enregistrement incorrecte(" + sEnrFic.Length + " trouvee, " + TailleEnr + " attendue).";
				return false;
			}
			
			// Stops at the first failing field, so MsgErr names only that field.
			while(iNoChamp < aFmtFic.Count && bRes == true)
			{
				// Field i starts at the sum of the earlier widths: widths 3 and 5 give characters
				// 0 to 2 and 3 to 7.
				sBEnrEnt.Append(sEnrFic.Substring(iPos, this[ iNoChamp ].Taille));
				iPos += this[ iNoChamp ].Taille;

				// CtlChamp overwrites ResFmt with this field's aligned form, which is appended
				// just below.
				bRes = bRes && CtlChamp(sBEnrEnt.ToString(), this[ iNoChamp ], sRepBaseRef);												 
				                               
                if (bRes)
				{
					sBRes.Append(ResFmt);
				}
				else
				{
					this.MsgErr = "[Format : " + CodeFmt + " (" + Libelle + ")]" + "[Champs : " + this[ iNoChamp ].NomChamp + "]->" + MsgErr;
				}
                           
                iNoChamp++;
				sBEnrEnt.Remove(0, sBEnrEnt.Length);
			}

			// On failure ResFmt holds only the fields before the failing one; ValidFic writes
			// ResFmt only for accepted records.
			ResFmt = sBRes.ToString();
			sBRes.Remove(0, sBRes.Length);

			// The dates are read from the reformatted record, so droite or gauche alignment has
			// already been applied to them.
			if (bRes)
			{ bRes = TestBornesDates(ResFmt, dDateDebRef, dDateFinRef); }


			return bRes;
		}
		



		/// <summary>
		/// Same fixed-width check and reformatting as the overload above, without the period test.
		/// </summary>
		public bool ValidFmtEnr(string sEnrFic, string sRepBaseRef)
		{
			int iPos = 0;
			int iNoChamp = 0;
			bool bRes = true;
			StringBuilder sBEnrEnt = new StringBuilder("");
			StringBuilder sBRes = new StringBuilder("");
						 
			if (sEnrFic.Length != TailleEnr)
			{
				MsgErr = "[Format "+ CodeFmt + " (" + Libelle + ")]->" + "Taille enregistrement incorrecte(" + sEnrFic.Length + " trouvee, " + TailleEnr + " attendue).";
				return false;
			}
			
			while(iNoChamp < aFmtFic.Count && bRes == true)
			{
				sBEnrEnt.Append(sEnrFic.Substring(iPos, this[ iNoChamp ].Taille));
				iPos += this[ iNoChamp ].Taille;

				bRes = bRes && CtlChamp(sBEnrEnt.ToString(), this[ iNoChamp ], sRepBaseRef);
				                
		        
				if (bRes)
				{
					sBRes.Append(ResFmt);
				}
				else
				{
					this.MsgErr = "[Format : " + CodeFmt + " (" + Libelle + ")]" + "[Champs : " + this[ iNoChamp ].NomChamp + "]->" + MsgErr;
				}
						
						
				iNoChamp++;
				sBEnrEnt.Remove(0, sBEnrEnt.Length);
			}

			ResFmt = sBRes.ToString();
			sBRes.Remove(0, sBRes.Length);

			return bRes;
		}
		
		/// <summary>
		/// Separator form: only the field count is checked, not widths, and the output is the raw
		/// line upper-cased rather than the aligned fields.
		/// </summary>
		public bool ValidFmtEnr(string sEnrFic, char sCharSep, string sRepBaseRef)
		{
			int iNoChamp = 0;
			bool bRes = true;

			// Split keeps empty entries, so "A;B;" with ';' gives three fields, the last one
			// empty.
			String[] sChamps = sEnrFic.Split(sCharSep);
			StringBuilder sBEnrEnt = new StringBuilder("");
												   

			if (sChamps.Length != aFmtFic.Count)
			{
				MsgErr = "[Format " + CodeFmt + " (" + Libelle + ")]->" + "Nombre de champs incorrect(" + sChamps.Length + " trouve, " + aFmtFic.Count + " attendu).";
				return false;
			}
			
			while(iNoChamp < aFmtFic.Count && bRes == true)
			{
				sBEnrEnt.Append(sChamps[iNoChamp]);

				// Trimmed before the check, so even exact alignment sees the value without
				// surrounding spaces.
				bRes = bRes && CtlChamp(sBEnrEnt.ToString().Trim(), this[ iNoChamp ], sRepBaseRef);

				if (!bRes)
				{
					MsgErr = "[Format : " + CodeFmt + " (" + Libelle + ")]" + "[Champs : " + this[ iNoChamp ].NomChamp + "]->" + MsgErr;
				}
						
				iNoChamp++;
				sBEnrEnt.Remove(0, sBEnrEnt.Length);
			}

            // Set on success and failure alike.
            ResFmt = sEnrFic.ToUpper();

			return bRes;
		}
		
		/// <summary>
		/// Checks each line with the period overload, writes ResFmt of every accepted line to the
		/// output file and the line number, raw line and message of every rejected one to the log;
		/// returns true only when all lines pass, and true with zero counts for an empty file.
		/// </summary>
		public bool ValidFic( string sNomFic, string dDateDebRef, string dDateFinRef, string sRepBaseRef, string sFicLog, string sFicSor, out int iNbLu, out int iNbOK, out int iNbKO)
		{
			string sEnrLu = "";
			StreamReader srFicEnt = null;
			StreamWriter swFicLog = null, swFicSor = null;
			
			bool bRes = true;
			bool bEnrOK = true;

			iNbLu = 0;
			iNbOK = 0;
			iNbKO = 0;

			try
			{
				srFicEnt = new StreamReader(sNomFic, Encoding.Default);
				// FileMode.Create truncates an existing log or output file.
				swFicLog = new StreamWriter(new FileStream(sFicLog, FileMode.Create, FileAccess.Write), Encoding.Default);
				swFicSor = new StreamWriter(new FileStream(sFicSor, FileMode.Create, FileAccess.Write), Encoding.Default);
				
				while((sEnrLu = srFicEnt.ReadLine()) != null)
				{
					iNbLu++;
					bEnrOK = ValidFmtEnr(sEnrLu, dDateDebRef, dDateFinRef, sRepBaseRef);

					if (bEnrOK)
					{
						iNbOK++;
						swFicSor.WriteLine(ResFmt);
					}
					else
					{
						iNbKO++;
						swFicLog.WriteLine("[Ligne " + iNbLu.ToString() + "][" + sEnrLu + "]");
						swFicLog.WriteLine("  " + MsgErr);
					}

					// Once a line fails the result stays false; until then it follows the current
					// line.
					bRes = !bRes?false:bEnrOK;
				}

				swFicSor.Close();
				swFicLog.Close();
				srFicEnt.Close();
	
				return bRes;
			}
			catch(Exception e)
			{
				// The streams are closed first, so the files are not left open and the lines
				// already checked stay written; rethrowing this way resets the stack trace.
				if (swFicSor != null) swFicSor.Close();
				if (swFicLog != null) swFicLog.Close();
				if (srFicEnt != null) srFicEnt.Close();
				throw e;

			}
		}
		
		/// <summary>
		/// Same line loop as above using the fixed-width check without the period test.
		/// </summary>
		public bool ValidFic( string sNomFic, string sRepBaseRef, string sFicLog, string sFicSor, out int iNbLu, out int iNbOK, out int iNbKO)
		{
			string sEnrLu = "";
			StreamReader srFicEnt = null;
			StreamWriter swFicLog = null, swFicSor = null;
			
			bool bRes = true;
			bool bEnrOK = true;

			iNbLu = 0;
			iNbOK = 0;
			iNbKO = 0;

			try
			{
				srFicEnt = new StreamReader(sNomFic, Encoding.Default);
				swFicLog = new StreamWriter(new FileStream(sFicLog, FileMode.Create, FileAccess.Write), Encoding.Default);
				swFicSor = new StreamWriter(new FileStream(sFicSor, FileMode.Create, FileAccess.Write), Encoding.Default);
				
				while((sEnrLu = srFicEnt.ReadLine()) != null)
				{
					iNbLu++;
					bEnrOK = ValidFmtEnr(sEnrLu, sRepBaseRef);

					if (bEnrOK)
					{
						iNbOK++;
						swFicSor.WriteLine(ResFmt);
					}
					else
					{
						iNbKO++;
						swFicLog.WriteLine("[Ligne " + iNbLu.ToString() + "][" + sEnrLu + "]");
						swFicLog.WriteLine("  " + MsgErr);
					}

					bRes = !bRes?false:bEnrOK;
				}

				swFicSor.Close();
				swFicLog.Close();
				srFicEnt.Close();
	
				return bRes;
			}
			catch(Exception e)
			{
				// Closing before rethrowing keeps the lines already processed in the output and
				// log files.
				if (swFicSor != null) swFicSor.Close();
				if (swFicLog != null) swFicLog.Close();
				if (srFicEnt != null) srFicEnt.Close();
				throw e;

			}
		}
		
		/// <summary>
		/// Same line loop using the separator check; any exception, such as a missing reference
		/// file, ends the whole run after the streams are closed.
		/// </summary>
		public bool ValidFic( string sNomFic, char sCharSep, string sRepBaseRef, string sFicLog, string sFicSor, out int iNbLu, out int iNbOK, out int iNbKO)
		{
			string sEnrLu = "";
			StreamReader srFicEnt = null;
			StreamWriter swFicLog = null, swFicSor = null;
			
			bool bRes = true;
			bool bEnrOK = true;

			iNbLu = 0;
			iNbOK = 0;
			iNbKO = 0;

			try
			{
				srFicEnt = new StreamReader(sNomFic, Encoding.Default);
				swFicLog = new StreamWriter(new FileStream(sFicLog, FileMode.Create, FileAccess.Write), Encoding.Default);
				swFicSor = new StreamWriter(new FileStream(sFicSor, FileMode.Create, FileAccess.Write), Encoding.Default);
				
				while((sEnrLu = srFicEnt.ReadLine()) != null)
				{
					iNbLu++;
					bEnrOK = ValidFmtEnr(sEnrLu, sCharSep, sRepBaseRef);

					if (bEnrOK)
					{
						iNbOK++;
						swFicSor.WriteLine(ResFmt);
					}
					else
					{
						iNbKO++;
						swFicLog.WriteLine("[Ligne " + iNbLu.ToString() + "][" + sEnrLu + "]");
						swFicLog.WriteLine("  " + MsgErr);
					}

					bRes = !bRes?false:bEnrOK;
				}

				swFicSor.Close();
				swFicLog.Close();
				srFicEnt.Close();
	
				return bRes;
			}
			catch(Exception e)
			{
				if (swFicSor != null) swFicSor.Close();
				if (swFicLog != null) swFicLog.Close();
				if (srFicEnt != null) srFicEnt.Close();
				throw e;

			}
		}

#endregion

//METHODES INTERNES
#region METHODES INTERNES
		private bool CtlChamp(string sChpATester, CChampFmtFic fmt, string sRepBaseRef)
		{
			string sValChamp = "";
			bool bRes = true;
			// Cleared first so that an empty message at the end means no specific reason was set
			// and the generic one applies.
			MsgErr = "";

			// Alignment builds the output: exact and any unknown value keep the text as is; droite
			// trims then pads on the left, so " 42 " with width 5 becomes "   42"; gauche pads on
			// the right instead. Padding never shortens a longer value.
			switch(fmt.Cadrage)
			{
				case "exact":
					sValChamp = sChpATester.ToUpper();
					ResFmt = sChpATester.ToUpper();
					break;
				case "droite":
					sValChamp = sChpATester.Trim().ToUpper();
					ResFmt = sValChamp.PadLeft(fmt.Taille).ToUpper();
					break;
				case "gauche":
					sValChamp = sChpATester.Trim().ToUpper();
					ResFmt = sValChamp.PadRight(fmt.Taille).ToUpper();
					break;
				default:
					sValChamp = sChpATester.ToUpper();
					ResFmt = sChpATester.ToUpper();
					break;
			}
			
			switch(fmt.TypeCtl)
			{
				// The checks below use sValChamp, which is trimmed for droite and gauche, not the
				// padded output.
				case "natif":
					switch(fmt.RefCtl)
					{
						case "any":
							bRes = true;
							break;
						
						// Reads day, month and year from the first eight characters; a shorter
						// value makes Substring throw, and an impossible date such as day 31 of
						// month 2 makes DateTime throw, both giving false. Characters after the
						// eighth are ignored.
						case "date":
							int j = 0, m = 0, a = 0;
							
							try
							{
								j = Convert.ToInt32(sValChamp.Substring(0, 2));
								m = Convert.ToInt32(sValChamp.Substring(2, 2));
								a = Convert.ToInt32(sValChamp.Substring(4, 4));

								System.DateTime dt = new System.DateTime(a, m, j);
					
							}
							catch
							{
								bRes = false;
							}
							break;
						default:
							// Writes the backing field directly, which is the same as setting
							// MsgErr.
							sMsgErr = "Type reference controle inconnu.";
							return false;
					}
					break;
				case "regex":
					// IsMatch finds the pattern anywhere in the value unless it is anchored; an
					// invalid pattern throws out of this method and through ValidFic.
					Regex rx = new Regex(fmt.RefCtl);
					bRes = rx.IsMatch(sValChamp);
					break;
				case "ref":
					// The reference path is the base directory joined with a backslash.
					FileInfo ff = new FileInfo(sRepBaseRef + "\\" + fmt.RefCtl);
					if (ff.Exists)
					{
                        if (fmt.TailleRefCtl != -1)
                        {
                            // Only the first TailleRefCtl characters are compared; a shorter value
                            // is rejected.
                            bRes = sValChamp.Length >= fmt.TailleRefCtl && IsValDansRef(sValChamp.Substring(0, fmt.TailleRefCtl), sRepBaseRef + "\\" + fmt.RefCtl);
                        }
                        else
                        {
						// The whole upper-cased value is compared to each code.
						bRes = IsValDansRef(sValChamp, sRepBaseRef + "\\" + fmt.RefCtl);
                        }
                        
                        if (bRes == false)
						{
							MsgErr = sValChamp + " n'est pas une valeur autorisee.";
						}
					}
					else
					{
						MsgErr = "Fichier de reférences (" + sRepBaseRef + "\\" + fmt.RefCtl + ") introuvable.";
						// A missing reference file throws rather than rejecting the line, so one
						// missing file stops a whole ValidFic run.
						throw new FileNotFoundException("Fichier de reference [" + sRepBaseRef + "\\" + fmt.RefCtl + "] introuvable.");
					}
					break;
				default:
					MsgErr = "Type de contrôle inconnu.";
					return false;
			}

			// Reached when a check failed without setting its own message, as date and regex
			// failures do.
			if (bRes==false && sMsgErr.Length == 0)
			{ MsgErr = "Format incorrect."; }

			return bRes;
		}
		
		/// <summary>
		/// Requires the record's start and end to lie within the reference period and start to be
		/// strictly before end, so a record whose start equals its end fails.
		/// </summary>
		private bool TestBornesDates(string sEnr, string dDateDebRef, string dDateFinRef)
		{
			// Fields 2 and 3 are the third and fourth in the format, read at their fixed-width
			// positions.
			String dDateDebEnr = RecupChp(sEnr, 2);
			String dDateFinEnr = RecupChp(sEnr, 3);
			bool bRes = true;
			
			try
			{
				System.DateTime dtDebEnr = new System.DateTime(Convert.ToInt32(dDateDebEnr.Substring(4, 4)), 
																			   Convert.ToInt32(dDateDebEnr.Substring(2, 2)), 
																			   Convert.ToInt32(dDateDebEnr.Substring(0, 2)));

				System.DateTime dtFinEnr = new System.DateTime(Convert.ToInt32(dDateFinEnr.Substring(4, 4)), 
																			   Convert.ToInt32(dDateFinEnr.Substring(2, 2)), 
																			   Convert.ToInt32(dDateFinEnr.Substring(0, 2)));

				System.DateTime dtDebRef = new System.DateTime(Convert.ToInt32(dDateDebRef.Substring(4, 4)), 
																			   Convert.ToInt32(dDateDebRef.Substring(2, 2)), 
																			   Convert.ToInt32(dDateDebRef.Substring(0, 2)));

				System.DateTime dtFinRef = new System.DateTime(Convert.ToInt32(dDateFinRef.Substring(4, 4)), 
																			   Convert.ToInt32(dDateFinRef.Substring(2, 2)), 
																			   Convert.ToInt32(dDateFinRef.Substring(0, 2)));



				bRes = (dtDebEnr >= dtDebRef) &&
					   (dtDebEnr <= dtFinRef) &&
					   (dtFinEnr >= dtDebRef) &&
					   (dtFinEnr <= dtFinRef) &&
					   (dtDebEnr < dtFinEnr);


				if (bRes == false)
				{
					// This message carries its own format prefix, since ValidFmtEnr only prefixes
					// failures from field checks.
					MsgErr = "[Format : " + CodeFmt + " (" + Libelle + ")]" + "[Champs : dates periode]->dates de periode incoherentes.";
				} 

			}
			catch
			{
				// Any parse failure, including in the reference dates passed in, yields the same
				// date-format message.
				bRes = false;
				MsgErr = "Format date incorrect.";
			}

			return bRes;                           
		}
						
		/// <summary>
		/// Returns field iNoChp by summing earlier widths: widths 4, 2, 8, 8 put field 2 at offset
		/// 6 with length 8.
		/// </summary>
		private string RecupChp(string sEnr, int iNoChp)
		{
			int iPos = 0;

			for(int i=0; i<iNoChp; i++)
			{ iPos += this[ i ].Taille; }

			return sEnr.Substring(iPos, this[ iNoChp ].Taille);
		}

		/// <summary>
		/// Opens and parses the reference file on every call, comparing the value with the trimmed
		/// text of each code element and stopping at the first exact, case-sensitive match.
		/// </summary>
		private bool IsValDansRef(string sValRech, string sFicRef)
		{   
            bool bRes = false;

			StreamReader sRd = new StreamReader(sFicRef, Encoding.Default);
			XmlTextReader r = new XmlTextReader(sRd);
			// As in the constructor, DTDs and external entities in the reference file are not
			// fetched.
			r.XmlResolver = null;
	
			while(!(r.EOF) && !bRes)
			{
				// Because field values are upper-cased before this call, codes written in lower
				// case never match.
				if (r.MoveToContent() == XmlNodeType.Element && r.Name == "code")
				{ bRes = (sValRech == r.ReadElementString().Trim()); }
				else
				{ r.Read(); }
			}
		
			r.Close();
			sRd.Close();
	
			// False when the file holds no code element or none equals the value.
			return bRes;

		}	
#endregion
	}
}
