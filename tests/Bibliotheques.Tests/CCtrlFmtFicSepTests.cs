/*
 * Tests CCtrlFmtFicSep against a four-field format written to a temp .fmt file. It covers
 * fixed-width and separated records, single records and whole files, period checks on the dates,
 * missing format or reference files, and prefix lookup. The constructor writes the format and its
 * codes.xml reference before each test. ValidFic writes accepted records to the output file and
 * rejected ones to the log. It returns the read, accepted and rejected counts through out
 * parameters.
 */
using System.IO;
using QUATEVIA.API.PP.UTILS;
using Xunit;

namespace Bibliotheques.Tests
{
	// Format: code (3, regex), finess (9, reference file), debut and fin (8 each, DDMMYYYY dates).
	public class CCtrlFmtFicSepTests : TestsTemp
	{
		/// <summary>
		/// A record that passes every check, 3+9+8+8 = 28 characters: ABC | 123456789 | 01012024 |
		/// 31122024.
		/// </summary>
		const string ENR = "ABC1234567890101202431122024";
		readonly string sFmt, sLog, sSor;
		readonly CCtrlFmtFicSep oCtl;
		int iNbLu, iNbOK, iNbKO;

		public CCtrlFmtFicSepTests()
		{
			// The reference file named in refctl is looked up in the folder passed to each
			// validation. The tests pass sRep, where codes.xml is written.
			sFmt = Fic("t.fmt", "<format libelle=\"Test\" code=\"T\">", Champ("code", 3, "regex", "^[A-Z]{3}$"), Champ("finess", 9, "ref", "codes.xml"),
				Champ("debut", 8, "natif", "date"), Champ("fin", 8, "natif", "date"), "</format>");
			// Only the finess 123456789 is allowed.
			Fic("codes.xml", "<codes>", "<code>123456789</code>", "</codes>");
			sLog = Path.Combine(sRep, "log.txt");
			sSor = Path.Combine(sRep, "sor.txt");
			oCtl = new CCtrlFmtFicSep(sFmt);
		}

		static string Champ(string sNom, int iTaille, string sType, string sRef)
		{
			// Builds one field element with its size, check type, check reference and exact
			// alignment.
			return "<champ libelle=\"" + sNom + "\">\n<taille>" + iTaille + "</taille>\n<typectl>" + sType + "</typectl>\n<refctl>" + sRef + "</refctl>\n<cadrage>exact</cadrage>\n</champ>";
		}

		[Fact]
		public void ValidFic_LargeurFixe_TrieEnregistrements()
		{
			Assert.False(oCtl.ValidFic(Fic("ent.txt", ENR.ToLower(), "ABC"), sRep, sLog, sSor, out iNbLu, out iNbOK, out iNbKO));
			Assert.Equal(new[] { 2, 1, 1 }, new[] { iNbLu, iNbOK, iNbKO });
			Assert.Equal(new[] { ENR }, File.ReadAllLines(sSor));
			Assert.StartsWith("[Ligne 2][ABC]", File.ReadAllText(sLog));
		}

		[Fact]
		public void ValidFic_Date_Valide()
		{
			// This overload also takes the period start and end.
			Assert.True(oCtl.ValidFic(Fic("ent.txt", ENR), "01012024", "31122024", sRep, sLog, sSor, out iNbLu, out iNbOK, out iNbKO));
			Assert.Equal(new[] { 1, 1, 0 }, new[] { iNbLu, iNbOK, iNbKO });
		}

		[Fact]
		public void ValidFic_Separe_Valide()
		{
			// The separated overload checks each ';' field and writes the record in upper case.
			Assert.True(oCtl.ValidFic(Fic("ent.txt", "abc;123456789;01012024;31122024"), ';', sRep, sLog, sSor, out iNbLu, out iNbOK, out iNbKO));
			Assert.Equal(new[] { "ABC;123456789;01012024;31122024" }, File.ReadAllLines(sSor));
		}

		/// <summary>
		/// The cases are 26 characters, a code failing the regex, a finess missing from codes.xml,
		/// and a start date of 31022024, which is not a real date. The valid case checks only that
		/// MsgErr exists, since every string contains "".
		/// </summary>
		[Theory]
		[InlineData(ENR, true, "")]
		[InlineData("ABC12345678901012024311220", false, "Taille enregistrement incorrecte")]
		[InlineData("AB11234567890101202431122024", false, "[Champs : code]->Format incorrect.")]
		[InlineData("ABC9999999990101202431122024", false, "999999999 n'est pas une valeur autorisee.")]
		[InlineData("ABC1234567893102202431122024", false, "[Champs : debut]->Format incorrect.")]
		public void ValidFmtEnr_LargeurFixe_Controles(string sEnr, bool bAttendu, string sMsg)
		{
			Assert.Equal(bAttendu, oCtl.ValidFmtEnr(sEnr, sRep));
			Assert.Contains(sMsg, oCtl.MsgErr);
		}

		/// <summary>
		/// Spaces around the fields are accepted. A missing fourth field, or a last field of 7
		/// characters, is rejected.
		/// </summary>
		[Theory]
		[InlineData(" abc ; 123456789 ;01012024;31122024", true)]
		[InlineData("ABC;123456789;01012024", false)]
		[InlineData("ABC;123456789;01012024;3112202", false)]
		public void ValidFmtEnr_Separe_Controles(string sEnr, bool bAttendu)
		{
			Assert.Equal(bAttendu, oCtl.ValidFmtEnr(sEnr, ';', sRep));
		}

		// Both record dates must lie within the period and the start must come before the end.
		[Theory]
		[InlineData("0101202431122024", true)]
		[InlineData("3112202331122024", false)]
		[InlineData("0101202401012025", false)]
		[InlineData("3112202401012024", false)]
		public void ValidFmtEnr_Date_Periode(string sDates, bool bAttendu)
		{
			Assert.Equal(bAttendu, oCtl.ValidFmtEnr("ABC123456789" + sDates, "01012024", "31122024", sRep));
		}

		[Fact]
		public void FormatManquant_Exception()
		{
			// The format file is read as soon as the object is built.
			Assert.Throws<FileNotFoundException>(() => new CCtrlFmtFicSep(Path.Combine(sRep, "absent.fmt")));
		}

		// A missing reference file stops the validation of the file (0: fixed width, 1: with the
		// period, 2: separated); the log is closed with the line rejected before it.
		[Theory]
		[InlineData(0)]
		[InlineData(1)]
		[InlineData(2)]
		public void ReferenceManquante_ExceptionEtJournalEcrit(int iForme)
		{
			string sAbsent = Path.Combine(sRep, "absent");
			// The first line, "ABC", fails on size before any reference lookup, so it is logged.
			// The second line needs the reference and throws.
			string sEnt = Fic("ent.txt", "ABC", iForme == 2 ? "ABC;123456789;01012024;31122024" : ENR);
			Assert.Throws<FileNotFoundException>(() => iForme == 0 ? oCtl.ValidFic(sEnt, sAbsent, sLog, sSor, out iNbLu, out iNbOK, out iNbKO)
				: iForme == 1 ? oCtl.ValidFic(sEnt, "01012024", "31122024", sAbsent, sLog, sSor, out iNbLu, out iNbOK, out iNbKO)
				: oCtl.ValidFic(sEnt, ';', sAbsent, sLog, sSor, out iNbLu, out iNbOK, out iNbKO));
			Assert.StartsWith("[Ligne 1][ABC]", File.ReadAllText(sLog));
		}

		// With taillectl, only the value's first characters are looked up; a shorter value is rejected.
		[Fact]
		public void ValidFic_PrefixeReference_ValeurCourteRejetee()
		{
			// taillectl="3" limits the lookup to the value's first 3 characters.
			CCtrlFmtFicSep oCtlPrefixe = new CCtrlFmtFicSep(Fic("p.fmt", "<format libelle=\"Prefixe\" code=\"P\">", "<champ libelle=\"finess\">",
				"<taille>9</taille>", "<typectl>ref</typectl>", "<refctl taillectl=\"3\">prefixes.xml</refctl>", "<cadrage>exact</cadrage>", "</champ>", "</format>"));
			Fic("prefixes.xml", "<codes>", "<code>123</code>", "</codes>");
			// "12" is shorter than the 3-character prefix and is rejected. "123456789" matches
			// through its prefix "123".
			Assert.False(oCtlPrefixe.ValidFic(Fic("ent.txt", "12", "123456789"), ';', sRep, sLog, sSor, out iNbLu, out iNbOK, out iNbKO));
			Assert.Equal(new[] { 2, 1, 1 }, new[] { iNbLu, iNbOK, iNbKO });
			Assert.Equal(new[] { "123456789" }, File.ReadAllLines(sSor));
			Assert.Contains("12 n'est pas une valeur autorisee.", File.ReadAllText(sLog));
		}
	}
}
