// Plain stand-in for the e-POP host program: lists the archive named in the epop.ini beside it ([export] nomfic).
using System;
using System.IO;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;

namespace ePOP
{
	public class ePOP : Form
	{
		private TextBox textBoxArchive=new TextBox();

		public ePOP()
		{
			this.Text="e-POP";
			this.ClientSize=new System.Drawing.Size(480,360);
			textBoxArchive.Multiline=true;
			textBoxArchive.ReadOnly=true;
			textBoxArchive.ScrollBars=ScrollBars.Vertical;
			textBoxArchive.Dock=DockStyle.Fill;
			this.Controls.Add(textBoxArchive);
			try
			{
				// The path was written with '\' separators: they become '/' to open it here.
				// StartupPath is the program's own folder however it was started, a path ending in '\e-POP.exe' included.
				string sNomfic=sLitNomfic(Path.Combine(Application.StartupPath,"epop.ini")).Replace('\\','/');
				ajouteLigne(sNomfic);
				using (ZipFile OArchive=new ZipFile(sNomfic))
				{
					foreach (ZipEntry OEntree in OArchive)
					{
						ajouteLigne(OEntree.Name);
						// The data file is itself a zip: its entries are shown under it.
						if (OEntree.Name.EndsWith(".zip",StringComparison.OrdinalIgnoreCase))
						{
							using (ZipInputStream OData=new ZipInputStream(OArchive.GetInputStream(OEntree)))
							{
								for (ZipEntry OFichier=OData.GetNextEntry();OFichier!=null;OFichier=OData.GetNextEntry())
								{
									ajouteLigne("    "+OFichier.Name);
								}
							}
						}
					}
				}
				// The title names the archive once it is read whole.
				this.Text="e-POP - "+Path.GetFileName(sNomfic);
			}
			catch (Exception e)
			{
				ajouteLigne(e.Message);
			}
		}

		private void ajouteLigne(string sLigne)
		{
			textBoxArchive.AppendText(sLigne+Environment.NewLine);
		}

		private static string sLitNomfic(string sIni)
		{
			string sSection="";
			foreach (string sLigne in File.ReadAllLines(sIni))
			{
				string[] tCle=sLigne.Trim().Split(new char[]{'='},2);
				if (tCle[0].StartsWith("["))
				{
					sSection=tCle[0];
				}
				else if (tCle.Length==2 && String.Compare(sSection,"[export]",true)==0 && String.Compare(tCle[0].Trim(),"nomfic",true)==0)
				{
					return tCle[1].Trim();
				}
			}
			throw new Exception("[export] nomfic absent de "+sIni);
		}

		[STAThread]
		static void Main()
		{
			Application.Run(new ePOP());
		}
	}
}
