using System;
using System.IO;
using QUATEVIA.API.PP.UTILS;
using QUATEVIA.API.PP.UTILS.ZIP;

namespace Exemple
{
	// Runs the library calls on the user's own files:
	// Exemple <text file> <format file> <output folder> [min length] [max length]
	class Exemple
	{
		static int Main(string[] args)
		{
			if (args.Length < 3)
			{
				Console.WriteLine("Usage : Exemple <fichier texte> <fichier format> <dossier sortie> [lgMin] [lgMax]");
				return 1;
			}
			string sRepSor = Directory.CreateDirectory(args[2]).FullName;
			string sAnsi = Path.Combine(sRepSor, "ansi.txt"), sCtl = Path.Combine(sRepSor, "controle.txt"), sZip = Path.Combine(sRepSor, "exemple.zip");
			int iLgMin = args.Length > 3 ? int.Parse(args[3]) : 1, iLgMax = args.Length > 4 ? int.Parse(args[4]) : 200;
			long lNbLu, lNbIgnore, lNbErr;
			int iNbLu, iNbOK, iNbKO;

			int iRet = new Any2ansi().any2ansi(args[0], sAnsi, Path.Combine(sRepSor, "any2ansi.log"), true, iLgMin, iLgMax, out lNbLu, out lNbIgnore, out lNbErr);
			Console.WriteLine("any2ansi [" + iLgMin + ".." + iLgMax + "] : code " + iRet + ", lues " + lNbLu + ", ignorees " + lNbIgnore + ", erreurs " + lNbErr);

			// Reference files named in the format are looked up beside the format file.
			bool bRes = new CCtrlFmtFicSep(args[1]).ValidFic(sAnsi, ';', Path.GetDirectoryName(Path.GetFullPath(args[1])), Path.Combine(sRepSor, "controle.log"), sCtl, out iNbLu, out iNbOK, out iNbKO);
			Console.WriteLine("ValidFic : " + bRes + ", lues " + iNbLu + ", valides " + iNbOK + ", rejetees " + iNbKO);

			ZipLib oZip = new ZipLib();
			Console.WriteLine("ZipFiles : " + oZip.ZipFiles(new[] { sAnsi, sCtl }, sZip, "exemple"));
			Console.WriteLine("UnZipFile : " + oZip.UnZipFile(sZip, Path.Combine(sRepSor, "extrait"), "exemple"));
			return 0;
		}
	}
}
