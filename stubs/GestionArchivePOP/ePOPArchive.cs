// Stand-in for the maker's GestionArchivePOP.dll: builds the archive that e-POP takes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;

namespace GestionArchivePop
{
	/// <summary>
	/// The archive holds the data file (a zip of the added files) and description.txt, one
	/// "Propriété=valeur" line for each property below.
	/// </summary>
	public class ePOPArchive
	{
		public string Annee { get; set; }
		public string ApplicationCible { get; set; }
		public string ApplicationGeneratrice { get; set; }
		public string SignatureApplicationGeneratrice { get; set; }
		public string ArchiveFilePath { get; set; }
		public string ArchiveID { get; set; }
		public string ChampPMSI { get; set; }
		public string Statut { get; set; }
		public string Finess { get; set; }
		public string Periode { get; set; }
		public string TypeArchive { get; set; }
		public string DatafileName { get; set; }
		public string Commentaire { get; set; }

		private List<string> lFichiers=new List<string>();

		public void ajoutFichier(string sFichier)
		{
			lFichiers.Add(sFichier);
		}

		public void construitArchive()
		{
			MemoryStream OData=new MemoryStream();
			using (ZipOutputStream OZip=new ZipOutputStream(OData))
			{
				OZip.IsStreamOwner=false;
				foreach (string sFichier in lFichiers)
				{
					// Entry names keep only the file name; the caller's paths mix '\' and '/'.
					ajouteEntree(OZip,sFichier.Substring(sFichier.LastIndexOfAny(new char[]{'\\','/'})+1),File.ReadAllBytes(sFichier));
				}
			}
			StringBuilder sbDescription=new StringBuilder();
			foreach (PropertyInfo OPropriete in GetType().GetProperties())
			{
				sbDescription.Append(OPropriete.Name+"="+OPropriete.GetValue(this,null)+"\r\n");
			}
			using (ZipOutputStream OArchive=new ZipOutputStream(File.Create(ArchiveFilePath)))
			{
				ajouteEntree(OArchive,DatafileName,OData.ToArray());
				ajouteEntree(OArchive,"description.txt",Encoding.Default.GetBytes(sbDescription.ToString()));
			}
		}

		private static void ajouteEntree(ZipOutputStream OZip,string sNom,byte[] tOctets)
		{
			OZip.PutNextEntry(new ZipEntry(sNom));
			OZip.Write(tOctets,0,tOctets.Length);
		}
	}
}
