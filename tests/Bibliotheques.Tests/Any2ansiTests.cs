/*
 * Checks the Any2ansi line copier: the short form copies every line, while the full form sends
 * each line to the output or to the log by its length, counts lines read, ignored and in error,
 * and returns a code when a file cannot be opened or created. Every input is written with Fic into
 * the test's own temp folder.
 */
using System.IO;
using QUATEVIA.API.PP.UTILS;
using Xunit;

namespace Bibliotheques.Tests
{
	public class Any2ansiTests : TestsTemp
	{
		readonly Any2ansi oConv = new Any2ansi();

		[Fact]
		public void any2ansi_CopieToutesLesLignes()
		{
			string sSor = Path.Combine(sRep, "sor.txt");
			// The empty middle line is still copied: the short form applies no length bounds.
			Assert.Equal(0, oConv.any2ansi(Fic("ent.txt", "a", "", "abcdef"), sSor));
			Assert.Equal(new[] { "a", "", "abcdef" }, File.ReadAllLines(sSor));
		}

		// Bounds 3..5 are inclusive: lengths 3 and 5 are copied, 2 and 6 go to the log.
		[Fact]
		public void any2ansi_BornesInclusives_CopieOuJournalise()
		{
			string sSor = Path.Combine(sRep, "sor.txt"), sLog = Path.Combine(sRep, "log.txt");
			long lNbLu, lNbIgnore, lNbErr;
			Assert.Equal(0, oConv.any2ansi(Fic("ent.txt", "ab", "abc", "abcde", "abcdef"), sSor, sLog, true, 3, 5, out lNbLu, out lNbIgnore, out lNbErr));
			Assert.Equal(new[] { "abc", "abcde" }, File.ReadAllLines(sSor));
			Assert.Equal(new[] { "ab", "abcdef" }, File.ReadAllLines(sLog));
			// The counts come back in the order read, ignored, errors: 4 lines read, none ignored,
			// and 2 out of bounds.
			Assert.Equal(new long[] { 4, 0, 2 }, new[] { lNbLu, lNbIgnore, lNbErr });
		}

		[Theory]
		[InlineData(true, 1, 0)]
		[InlineData(false, 0, 1)]
		public void any2ansi_LigneVide_IgnoreeOuErreur(bool bIgnoreVide, long lIgnoreAttendu, long lErrAttendu)
		{
			long lNbLu, lNbIgnore, lNbErr;
			// "abc" is within 1..5. The empty line, with length 0 below the lower bound, is
			// counted as ignored when empty lines are ignored and as an error otherwise.
			oConv.any2ansi(Fic("ent.txt", "abc", ""), Path.Combine(sRep, "sor.txt"), Path.Combine(sRep, "log.txt"), bIgnoreVide, 1, 5, out lNbLu, out lNbIgnore, out lNbErr);
			Assert.Equal(new long[] { 2, lIgnoreAttendu, lErrAttendu }, new[] { lNbLu, lNbIgnore, lNbErr });
		}

		// 1: missing input, 2: output cannot be created, 3: log cannot be created (a folder stands in the way).
		[Theory]
		[InlineData("absent.txt", "sor.txt", "log.txt", 1)]
		[InlineData("ent.txt", "dossier", "log.txt", 2)]
		[InlineData("ent.txt", "sor.txt", "dossier", 3)]
		public void any2ansi_CodesRetourErreur(string sEnt, string sSor, string sLog, int iAttendu)
		{
			long lNbLu, lNbIgnore, lNbErr;
			// The input and the folder are always created, so only the one path named in the case
			// fails.
			Fic("ent.txt", "abc");
			Directory.CreateDirectory(Path.Combine(sRep, "dossier"));
			Assert.Equal(iAttendu, oConv.any2ansi(Path.Combine(sRep, sEnt), Path.Combine(sRep, sSor), Path.Combine(sRep, sLog), true, 1, 5, out lNbLu, out lNbIgnore, out lNbErr));
		}
	}
}
