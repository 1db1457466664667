/*
 * Checks the result of the first start: the configured folders, schema.ini, the workbook and the
 * visible main window. It also checks that running the database script again keeps existing data.
 * The program is then started the way a user starts it, and its Quitter window, clicked through
 * xdotool, must end the process. Finally, the shipped manual must be a PDF.
 */
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;
using ZenvoNix;

[Collection("Programme")]
public class DemarrageTests
{
	Programme P;
	public DemarrageTests(Programme p) { P = p; }

	/// <summary>
	/// Each configured path is an app setting appended to Etat.sPathFichiers.
	/// </summary>
	static string Chemin(string sCle) { return Etat.sPathFichiers + ConfigurationSettings.AppSettings[sCle]; }

	[Fact]
	public void UnPremierDemarrageInstalleToutEtLeSuivantGardeLesDonnees()
	{
		foreach (string sCle in new[] { "REP_TRAVAIL", "REP_BD", "REP_EXPORT_ARAMIS", "REP_SAUVEGARDE" })
			Assert.True(Directory.Exists(Chemin(sCle)), sCle);
		Assert.StartsWith("[SAC.txt]", File.ReadAllText(Chemin("SHEMA_INI")));
		Assert.True(File.Exists(Chemin("REP_TRAVAIL") + ConfigurationSettings.AppSettings["FILE_ETAPES"]));
		Assert.True(P.Sur(() => P.Fenetre.Visible));

		// Each start runs the database script again: it must keep what is there.
		P.BD.doREQ_ACT("UPDATE IDENTIFICATION SET raison_sociale=@p0", "Clinique du test");
		P.BD.CreateDB(Etat.sPathApplication + "\\ressources\\");
		// A count of 1 shows that the script added no second IDENTIFICATION row.
		Assert.Equal(1L, P.BD.doREQ_SEL("SELECT COUNT(*) FROM IDENTIFICATION"));
		Assert.Equal("Clinique du test", P.BD.doREQ_SEL("SELECT raison_sociale FROM IDENTIFICATION"));
	}

	/// <summary>The visible windows whose title matches, as xdotool finds them.</summary>
	static string[] Fenetres(string sTitre)
	{
		// xdotool prints one window id per line for the visible windows whose name matches the
		// pattern.
		Process p = Process.Start(new ProcessStartInfo("xdotool", "search --onlyvisible --name \"" + sTitre + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
		string sSortie = p.StandardOutput.ReadToEnd();
		p.WaitForExit();
		return sSortie.Split(new[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
	}

	[Fact]
	public void QuitterFermeLeProgramme()
	{
		// The program started as the user starts it, on a window of its own beside the tests' one.
		string[] tAvant = Fenetres("^Quitter$");
		Process oProgramme = Process.Start(new ProcessStartInfo("bash", "\"" + Etat.sPathApplication + "/../run.sh\"") { UseShellExecute = false });
		try
		{
			string[] tQuitter = null;
			// Windows named Quitter that existed before the start are removed, so only the new
			// program's window is kept.
			Programme.Attendre(() => (tQuitter = Fenetres("^Quitter$").Except(tAvant).ToArray()).Length > 0);
			Process.Start("xdotool", "mousemove --window " + tQuitter[0] + " 10 10 click 1").WaitForExit();
			Assert.True(oProgramme.WaitForExit(30000), "Quitter ne ferme pas le programme");
		}
		finally
		{
			// Runs on success or failure, so the started program never outlives the test.
			if (!oProgramme.HasExited) oProgramme.Kill();
		}
	}

	[Fact]
	public void LeManuelQueLeMenuAideOuvreEstLivre()
	{
		// A PDF file begins with "%PDF".
		Assert.StartsWith("%PDF", File.ReadAllText(Etat.sPathApplication + "\\doc\\Manuel.pdf"));
	}
}
