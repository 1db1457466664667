// Stand-in for the VB6 compatibility DirListBox: the subfolders of Path, with ".." to go up.
using System;
using System.IO;
using System.Windows.Forms;

namespace Microsoft.VisualBasic.Compatibility.VB6
{
	public class DirListBox : ListBox
	{
		private string sPath;

		public DirListBox()
		{
			Path=Directory.GetCurrentDirectory();
		}

		/// <summary>
		/// Setting it lists the folder's subfolders, sorted, after ".." when it has a parent; a folder
		/// that cannot be read throws and leaves the list as it was.
		/// </summary>
		public string Path
		{
			get { return sPath; }
			set
			{
				string sChemin=System.IO.Path.GetFullPath(value);
				string[] tDossiers=Directory.GetDirectories(sChemin);
				sPath=sChemin;
				Array.Sort(tDossiers,StringComparer.OrdinalIgnoreCase);
				Items.Clear();
				if (Directory.GetParent(sPath)!=null)
				{
					Items.Add("..");
				}
				foreach (string sDossier in tDossiers)
				{
					Items.Add(System.IO.Path.GetFileName(sDossier));
				}
			}
		}

		/// <summary>
		/// A double-click enters the chosen folder before the DoubleClick handlers run.
		/// </summary>
		protected override void OnDoubleClick(EventArgs e)
		{
			if (SelectedItem!=null)
			{
				Path=System.IO.Path.Combine(sPath,(string)SelectedItem);
			}
			base.OnDoubleClick(e);
		}
	}
}
