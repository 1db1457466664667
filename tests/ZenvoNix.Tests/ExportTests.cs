/*
 * Checks the two exports. The Aramis export must give a password-protected zip holding the SA
 * list, its manifest and the establishment data. The e-POP export must fill the e-PMSI folder and
 * the archive, write epop.ini, and start e-POP, which is found through /proc and closed after its
 * title shows the archive. A workbook whose exports disagree with the declarations must stop the
 * e-POP export.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using QUATEVIA.API.PP.UTILS.ZIP;
using UtilPOP;
using Xunit;
using ZenvoNix;

[Collection("Programme")]
public class ExportTests
{
	Programme P;
	public ExportTests(Programme p) { P = p; }

	/// <summary>
	/// These are the suffixes of the files expected in the e-PMSI folder, each named
	/// finess.2007.12.suffix.
	/// </summary>
	static readonly string[] tFichiers = { "EC.XLS", "SAC_RESID", "SAC_CD", "MXT_RESID", "MXT_CD", "MT_RESID", "MT_CD", "LM", "LGG", "AA", "PHASE5", "MIG", "CD_COMPTA", "CNI", "PND", "CTCAP", "TXCHARGES" };

	/// <summary>Fills the export sheets as the user does: the SAC codes, then "0" after each list.</summary>
	static void RemplitExports(params string[] tSAC)
	{
		string sClasseur = Etat.sRepTravail + "\\Etapes comptables V4.xls";
		HSSFWorkbook wb;
		using (FileStream fs = File.OpenRead(sClasseur)) wb = new HSSFWorkbook(fs);
		foreach (string sFeuille in new[] { "SAC_RESID", "MXT_RESID", "MT_RESID", "LM", "PHASE5", "MIG" })
		{
			ISheet feuille = wb.GetSheet(sFeuille);
			// Row 0 is created when the sheet has none.
			IRow ligne = feuille.GetRow(0) ?? feuille.CreateRow(0);
			string[] tCodes = sFeuille == "SAC_RESID" ? tSAC : new string[0];
			// The loop runs one past the last code to write the closing "0". For tSAC =
			// {"931111"}, SAC_RESID gets B1 = "931111" and C1 = "0", and every other sheet gets B1
			// = "0".
			for (int i = 0; i <= tCodes.Length; i++)
				ligne.CreateCell(i + 1).SetCellValue(i < tCodes.Length ? tCodes[i] : "0");
		}
		using (FileStream fs = File.Create(sClasseur)) wb.Write(fs);
	}

	[Fact]
	public void ExportAramisZippeLaListeDesSALeManifesteEtLesDonnees()
	{
		P.Declare(new[] { "931111" }, new[] { "9225" }, new[] { "93311" });
		P.BD.doREQ_ACT("UPDATE IDENTIFICATION SET finess=@p0, raison_sociale=@p1, partiel='oui', dgf='non'", "123456789", "Clinique A");
		P.CliqueSansAttendre(P.Fenetre, "buttonExportZenvoNix");
		Assert.Contains("SA_ZENVONIX.ZIP", P.Message());

		string sDossier = Path.Combine(Path.GetTempPath(), "aramis");
		// The password is read from the main window's sPassword field.
		Assert.True(new ZipLib().UnZipFile(Etat.sRepExportAramis + "SA_ZENVONIX.ZIP", sDossier, (string)Programme.Champ(P.Fenetre, "sPassword")));
		// There is one line per declared SA: code, type and label.
		Assert.Equal(new[] { "931111;SAC;SAC 931111 (HC)", "9225;SAMT;SAMT 9225", "93311;SAMX;SAMX 93311" }, File.ReadAllLines(sDossier + "/SA_ZENVONIX.TXT"));
		// The manifest's first line must equal the hash of the SA list file.
		Assert.Equal(ControlIntegrite.CalculHashFile(sDossier + "/SA_ZENVONIX.TXT"), File.ReadAllLines(sDossier + "/manifeste.mnf")[0]);
		// Skip(1) leaves out the first line of Data.TXT.
		Assert.Equal(new[] { "123456789", "Clinique A", "partiel", "prive" }, File.ReadAllLines(sDossier + "/Data.TXT").Skip(1));
		Assert.False(File.Exists(Etat.sRepExportAramis + "SA_ZENVONIX.TXT"));
	}

	/// <summary>The e-POP that the program started: the child of this process that runs e-POP.exe.</summary>
	static Process EpopLance()
	{
		foreach (Process p in Process.GetProcesses())
		{
			try
			{
				// In /proc/<pid>/stat, the text after the ')' that closes the command name reads "
				// state ppid ...". Splitting it on ' ' puts the parent id at index 2.
				string sParent = File.ReadAllText("/proc/" + p.Id + "/stat").Split(')')[1].Split(' ')[2];
				if (sParent == Process.GetCurrentProcess().Id.ToString() && File.ReadAllText("/proc/" + p.Id + "/cmdline").Contains("e-POP.exe"))
					return p;
			}
			catch (IOException) { }
		}
		return null;
	}

	[Fact]
	public void AjoutEpopEcritLesFichiersEtLArchivePuisLanceEpop()
	{
		P.Declare(new[] { "931111" }, new string[0], new string[0]);
		P.BD.doREQ_ACT("UPDATE IDENTIFICATION SET finess=@p0", "123456789");
		RemplitExports("931111");
		string sEpop = Etat.sPathApplication + "/e-POP";
		// epop.ini is deleted, so waiting for it below proves the export wrote it again.
		File.Delete(sEpop + "/epop.ini");

		P.CliqueSansAttendre(P.Fenetre, "buttonAjoutePOP");
		Assert.Contains("répertoire par défaut", P.Message());
		Form oExplorateur = P.Attend(f => f is Explorateur);
		var oDossiers = (Microsoft.VisualBasic.Compatibility.VB6.DirListBox)Programme.Champ(oExplorateur, "dirListBox2");
		// A drive that is not ready, such as a lost network drive, is told and the folder list stays.
		string sAvant = P.Sur(() => oDossiers.Path);
		// BeginInvoke does not wait, because picking the absent drive shows a message box that
		// P.Message reads.
		P.Fenetre.BeginInvoke((Action)(() =>
		{
			ComboBox oLecteurs = (ComboBox)Programme.Champ(oExplorateur, "driveListBox2");
			oLecteurs.SelectedIndex = oLecteurs.Items.Add("/absent/");
		}));
		Assert.Contains("n'est pas prêt", P.Message());
		Assert.Equal(sAvant, P.Sur(() => oDossiers.Path));
		// The e-POP folder is chosen as the destination.
		P.Sur(() => oDossiers.Path = sEpop);
		P.Clique(oExplorateur, "buttonValidation");

		// Waits until the rewritten epop.ini names zenvonix.zip.
		Programme.Attendre(() => File.Exists(sEpop + "/epop.ini") && File.ReadAllText(sEpop + "/epop.ini").Contains("zenvonix.zip"));
		Process oEpop = null;
		Programme.Attendre(() => (oEpop = EpopLance()) != null);
		try
		{
			// e-POP's title names the archive once it has read it from its epop.ini.
			Programme.Attendre(() => { Process p = Process.Start(new ProcessStartInfo("xdotool", "search --name \"^e-POP - zenvonix.zip$\"") { UseShellExecute = false, RedirectStandardOutput = true }); p.WaitForExit(); return p.ExitCode == 0; });
		}
		finally { oEpop.Kill(); oEpop.WaitForExit(); }
		// Every expected file must exist for finess 123456789 and period 2007.12.
		foreach (string sFichier in tFichiers)
			Assert.True(File.Exists(Etat.sRepEpmsi + "123456789.2007.12." + sFichier), sFichier);
		Assert.StartsWith("931111;SAC 931111;Médecine générale;", File.ReadAllLines(Etat.sRepEpmsi + "123456789.2007.12.SAC_RESID")[0]);
		Assert.True(File.Exists(Etat.sRepTravail + "zenvonix.zip"));
	}

	[Fact]
	public void UnClasseurDecaleDesDeclarationsArreteLAjoutEpop()
	{
		// Two SAC are declared, but the workbook lists only one, so the export must report a
		// synchronisation problem.
		P.Declare(new[] { "931111", "931211" }, new string[0], new string[0]);
		RemplitExports("931111");
		P.CliqueSansAttendre(P.Fenetre, "buttonAjoutePOP");
		Assert.StartsWith("Problème de synchronisation", P.Message());
	}
}
