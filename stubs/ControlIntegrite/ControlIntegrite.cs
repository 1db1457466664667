// Stand-in for the maker's ControlIntegrite.dll: SHA-1 fingerprints of files, as an upper-case hex string.
using System;
using System.IO;
using System.Security.Cryptography;

namespace UtilPOP
{
	public class ControlIntegrite
	{
		public static string CalculHashFile(string sFichier)
		{
			return CalculVersion(new string[]{sFichier});
		}

		/// <summary>
		/// One hash over the bytes of all the files, in the given order; a missing file throws.
		/// </summary>
		public static string CalculVersion(string[] tFichiers)
		{
			using (SHA1 OSha=SHA1.Create())
			{
				foreach (string sFichier in tFichiers)
				{
					byte[] tOctets=File.ReadAllBytes(sFichier);
					OSha.TransformBlock(tOctets,0,tOctets.Length,null,0);
				}
				OSha.TransformFinalBlock(new byte[0],0,0);
				return BitConverter.ToString(OSha.Hash).Replace("-","");
			}
		}
	}
}
