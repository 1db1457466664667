using System.Configuration;
using System.IO;
using Xunit;
using ZenvoNix;

[Collection("Programme")]
public class DemarrageTests
{
	Programme P;
	public DemarrageTests(Programme p) { P = p; }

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
		Assert.Equal(1L, P.BD.doREQ_SEL("SELECT COUNT(*) FROM IDENTIFICATION"));
		Assert.Equal("Clinique du test", P.BD.doREQ_SEL("SELECT raison_sociale FROM IDENTIFICATION"));
	}

	[Fact]
	public void LeManuelQueLeMenuAideOuvreEstLivre()
	{
		Assert.StartsWith("%PDF", File.ReadAllText(Etat.sPathApplication + "\\doc\\Manuel.pdf"));
	}
}
