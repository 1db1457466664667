/*
 * Checks that Utils.genereFichierDonnees writes its values joined by semicolons, with none after
 * the last, and returns false when the file cannot be written.
 */
using System.IO;
using Xunit;

public class UtilsTests
{
	[Theory]
	[InlineData(new[] { "a", "b", "c" }, "a;b;c")]
	[InlineData(new[] { "seul" }, "seul")]
	[InlineData(new string[0], "")]
	public void GenereFichierDonneesSepareLesValeursSansSeparateurFinal(string[] tDonnees, string sAttendu)
	{
		string sFichier = Path.GetTempFileName();
		// Old content proves the call replaces the file rather than appending; an empty array must
		// leave it empty.
		File.WriteAllText(sFichier, "ancien contenu");
		Assert.True(Utils.Utils.genereFichierDonnees(sFichier, tDonnees));
		Assert.Equal(sAttendu, File.ReadAllText(sFichier));
	}

	[Fact]
	public void GenereFichierDonneesRendFauxQuandLeFichierNePeutEtreEcrit()
	{
		Assert.False(Utils.Utils.genereFichierDonnees(Path.Combine(Path.GetTempPath(), "absent", "x.txt"), new[] { "a" }));
	}
}
