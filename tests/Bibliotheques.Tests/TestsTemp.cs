/*
 * Gives each test instance a fresh, randomly named folder under the temp path and a helper that
 * writes lines into a file there. xUnit calls Dispose after each test, which deletes the folder
 * and everything in it.
 */
using System;
using System.IO;

namespace Bibliotheques.Tests
{
	// Each test gets its own temp folder, removed afterwards.
	public abstract class TestsTemp : IDisposable
	{
		protected readonly string sRep = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

		protected string Fic(string sNom, params string[] tLignes)
		{
			string sFic = Path.Combine(sRep, sNom);
			File.WriteAllLines(sFic, tLignes);
			return sFic;
		}

		public void Dispose()
		{
			Directory.Delete(sRep, true);
		}
	}
}
