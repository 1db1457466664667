using System;
using System.IO;
using System.Text;
  

namespace QUATEVIA.API.PP.UTILS
{
	public class Any2ansi
	{
		public Any2ansi()
		{
		}

//INTERFACE
#region INTERFACE

		public int any2ansi(string sFicEnt, string sFicSor, string sFicLog, bool bIgnoreVide, int iLgMin, int iLgMax, out long lNbLu, out long lNbIgnore, out long lNbErr)
		{
			// Counters are reset first so every out parameter is assigned even when an early
			// return code is produced.
			lNbLu = lNbIgnore = lNbErr = 0;

			try
			{
				StreamReader sr = new StreamReader(sFicEnt, Encoding.Default);

				try
				{
					StreamWriter sw = new StreamWriter(sFicSor, false, Encoding.Default);
					StreamWriter sl = null;

					try
					{
						sl = new StreamWriter(sFicLog, false, Encoding.Default);

						String l = null;

						while ((l = sr.ReadLine()) != null)
						{
							lNbLu++;
							// A line is copied only when its length lies within the inclusive
							// bounds iLgMin..iLgMax; with iLgMin 0 and iLgMax 80, an 80-character
							// line passes and an 81-character one goes to the log.
							if (iLgMin <= l.Length && l.Length <= iLgMax)
							{
								//chaine valide
								sw.WriteLine(l);
							}
							else
							{
								// Empty lines are counted as ignored only when the flag is set;
								// otherwise they count as errors like any other out-of-range line.
								if (bIgnoreVide && l.Length==0)
								{
									//ligne vide
									lNbIgnore ++;
								}
								else
								{
									//chaine invalide
									lNbErr ++;
									sl.WriteLine(l);
								}
							}
						}

						sl.Close();
					}
					catch
					{
						// Any exception inside this block, including read or write failures after
						// the log opened, yields 3, not only a failure to create the log.
						return 3;//erreur creation fichier de log
					}
					finally
					{
						// The output and log writers are closed here on every path, so a return
						// code of 3 still flushes what was already written.
						sw.Close();
						if (sl != null) sl.Close();
					}
				}
				catch
				{
					return 2;//erreur creation fichier de sortie
				}
				finally
				{
					sr.Close();
				}
			}
			catch
			{
				// Returns 0 on success, 1, 2 or 3 depending on which nesting level caught the
				// exception.
				return 1;//erreur ouverture fichier d'entrée
			}

			return 0;
		}

		/// <summary>
		/// Copies every line unchanged, with no length filter and no log; return codes 1 and 2 as
		/// in the other overload.
		/// </summary>
		public int any2ansi(string sFicEnt, string sFicSor)
		{
			try
			{
				StreamReader sr = new StreamReader(sFicEnt, Encoding.Default);
				StreamWriter sw = null;
				
				try
				{
					sw = new StreamWriter(sFicSor, false, Encoding.Default);

					String l = null;

					while ((l = sr.ReadLine()) != null)
					{
						sw.WriteLine(l);
					}

					sw.Close();
				}
				catch
				{
					return 2;//erreur creation fichier de sortie
				}
				finally
				{
					sr.Close();
					// Closed on an error too, so what was already copied is written.
					if (sw != null) sw.Close();
				}
			}
			catch
			{
				return 1;//erreur ouverture fichier d'entrée
			}

			return 0;
		}


#endregion
	}
}
