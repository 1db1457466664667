/*
 * Drives the running program through the shared Programme fixture to generate the accounting
 * workbook, then reads the .xls with NPOI. The first test checks the filled cells and the hidden
 * columns and rows. The second checks that inconsistent declarations are refused with a message
 * and leave the workbook file unchanged byte for byte.
 */
using System.IO;
using System.Linq;
using NPOI.HSSF.UserModel;
using Xunit;
using ZenvoNix;

[Collection("Programme")]
public class ClasseurTests
{
	Programme P;
	public ClasseurTests(Programme p) { P = p; }

	/// <summary>
	/// The path is built with a '\' separator, as the program writes it.
	/// </summary>
	static string Classeur { get { return Etat.sRepTravail + "\\Etapes comptables V4.xls"; } }

	/// <summary>
	/// An empty string gives no code at all, not one empty code.
	/// </summary>
	static string[] Liste(string s) { return s == "" ? new string[0] : s.Split(','); }

	[Fact]
	public void LaGenerationRemplitLeClasseurEtMasqueCeQuiNeSertPas()
	{
		P.Declare(new[] { "931111", "931211" }, new[] { "9225" }, new[] { "93311" });
		// The click does not wait, because the program answers with a message that P.Message then
		// reads.
		P.CliqueSansAttendre(P.Fenetre, "buttonRealiserEtapesComptables");
		Assert.Contains("Etapes comptables V4.xls", P.Message());

		HSSFWorkbook wb;
		using (FileStream fs = File.OpenRead(Classeur)) wb = new HSSFWorkbook(fs);
		HSSFSheet adm = (HSSFSheet)wb.GetSheet("Données administratives");
		// NPOI rows and cells are zero-based: row 11, cell 4 is cell E12 of the sheet.
		Assert.Equal("50", adm.GetRow(11).GetCell(4).StringCellValue);
		Assert.Equal("15", adm.GetRow(20).GetCell(4).StringCellValue);
		Assert.Equal("2,25", adm.GetRow(15).GetCell(4).StringCellValue);
		Assert.Equal("1", adm.GetRow(22).GetCell(104).StringCellValue);
		Assert.Equal("1", adm.GetRow(22).GetCell(184).StringCellValue);
		Assert.False(adm.IsColumnHidden(5));
		Assert.True(adm.IsColumnHidden(6));
		Assert.True(adm.IsColumnHidden(105));

		HSSFSheet phase3 = (HSSFSheet)wb.GetSheet("Phase III Affectations hors MIG");
		// The two SAC codes may appear in either order, so they are sorted before the comparison.
		Assert.Equal(new[] { "931111", "931211" }, new[] { phase3.GetRow(8).GetCell(8).StringCellValue, phase3.GetRow(8).GetCell(9).StringCellValue }.OrderBy(s => s));
		// The header cell above a code reads "SAC " followed by that code.
		Assert.Equal("SAC " + phase3.GetRow(8).GetCell(9).StringCellValue, phase3.GetRow(7).GetCell(9).StringCellValue);
		Assert.Equal("9225", phase3.GetRow(8).GetCell(115).StringCellValue);
		Assert.Equal("93311", phase3.GetRow(8).GetCell(196).StringCellValue);
		Assert.True(phase3.IsColumnHidden(10));
		Assert.False(phase3.IsColumnHidden(9));

		HSSFSheet phase5 = (HSSFSheet)wb.GetSheet("Phase V");
		// Rows 139 and 2000 of Phase V must have zero height.
		Assert.True(phase5.GetRow(138).ZeroHeight);
		Assert.True(phase5.GetRow(1999).ZeroHeight);
	}

	[Theory]
	[InlineData("923120", "", "", "SA de réanimation non admise en SAC")]
	[InlineData("931111", "", "92244", "SAMT non admise en SAMX")]
	[InlineData("931111", "9225", "9225", "à la fois dans les SAC")]
	[InlineData("", "9225", "", "au moins une SAC")]
	public void LaGenerationRefuseDesDeclarationsIncoherentes(string sSAC, string sSAMT, string sSAMXT, string sMessage)
	{
		P.Declare(Liste(sSAC), Liste(sSAMT), Liste(sSAMXT));
		// The bytes are read before the click, so the final comparison proves the refused
		// generation wrote nothing.
		byte[] avant = File.ReadAllBytes(Classeur);
		P.CliqueSansAttendre(P.Fenetre, "buttonRealiserEtapesComptables");
		Assert.Contains(sMessage, P.Message());
		Assert.Equal(avant, File.ReadAllBytes(Classeur));
	}
}
