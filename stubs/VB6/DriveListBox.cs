// Stand-in for the VB6 compatibility DriveListBox: the machine's drive roots ("/" on Linux), first one selected.
using System;
using System.IO;
using System.Windows.Forms;

namespace Microsoft.VisualBasic.Compatibility.VB6
{
	public class DriveListBox : ComboBox
	{
		public DriveListBox()
		{
			DropDownStyle=ComboBoxStyle.DropDownList;
			foreach (DriveInfo ODrive in DriveInfo.GetDrives())
			{
				Items.Add(ODrive.Name);
			}
			SelectedIndex=0;
		}

		public string Drive
		{
			get { return (string)SelectedItem; }
		}
	}
}
