/*
 * Tests ZipLib round trips. Two files are zipped by list or by folder, with or without a password,
 * then unzipped into a new folder, and their contents must come back. A wrong or empty password,
 * or a missing file, must return false and leave nothing behind.
 */
using System.IO;
using QUATEVIA.API.PP.UTILS.ZIP;
using Xunit;

namespace Bibliotheques.Tests
{
	public class ZipLibTests : TestsTemp
	{
		readonly ZipLib oZip = new ZipLib();
		readonly string sZip, sExtrait;

		public ZipLibTests()
		{
			// The src folder must exist before Fic writes into it through the "src/..." names.
			Directory.CreateDirectory(Path.Combine(sRep, "src"));
			Fic("src/a.txt", "alpha");
			Fic("src/b.txt", "beta");
			sZip = Path.Combine(sRep, "t.zip");
			sExtrait = Path.Combine(sRep, "extrait");
		}

		// A null password means the overload without password, for both zipping and unzipping.
		[Theory]
		[InlineData(false, null)]
		[InlineData(false, "secret")]
		[InlineData(true, null)]
		[InlineData(true, "secret")]
		public void Zip_PuisUnZipFile_RestitueFichiers(bool bDossier, string sMdp)
		{
			string sSrc = Path.Combine(sRep, "src");
			string[] tFics = { Path.Combine(sSrc, "a.txt"), Path.Combine(sSrc, "b.txt") };
			Assert.True(bDossier ? (sMdp == null ? oZip.ZipFolder(sSrc, sZip) : oZip.ZipFolder(sSrc, sZip, sMdp))
				: (sMdp == null ? oZip.ZipFiles(tFics, sZip) : oZip.ZipFiles(tFics, sZip, sMdp)));
			Assert.True(sMdp == null ? oZip.UnZipFile(sZip, sExtrait) : oZip.UnZipFile(sZip, sExtrait, sMdp));
			// Trim drops the line ending that WriteAllLines added.
			Assert.Equal("alpha", File.ReadAllText(Path.Combine(sExtrait, "a.txt")).Trim());
			Assert.Equal("beta", File.ReadAllText(Path.Combine(sExtrait, "b.txt")).Trim());
		}

		[Theory]
		[InlineData("mauvais")]
		[InlineData("")]
		public void UnZipFile_MotDePasseIncorrect_Faux(string sMdp)
		{
			Assert.True(oZip.ZipFiles(new[] { Path.Combine(sRep, "src", "a.txt") }, sZip, "secret"));
			// The archive was made with "secret", so both "mauvais" and an empty password must
			// fail.
			Assert.False(oZip.UnZipFile(sZip, sExtrait, sMdp));
			Assert.False(File.Exists(Path.Combine(sExtrait, "a.txt")));
		}

		// A missing input leaves no archive behind; a missing archive is not unzipped.
		[Fact]
		public void FichierManquant_Faux()
		{
			Assert.False(oZip.ZipFiles(new[] { Path.Combine(sRep, "absent.txt") }, sZip, "secret"));
			Assert.False(File.Exists(sZip));
			Assert.False(oZip.UnZipFile(sZip, sExtrait, "secret"));
		}
	}
}
