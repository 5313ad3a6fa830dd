using System;
using System.Windows.Forms;
using ElneFen.SyvonixDAL;

namespace ElneFen
{
	/// <summary>
	/// Opens the list file named by the first argument and shows the export dialog on it.
	/// </summary>
	internal sealed class Program
	{
		[STAThread]
		private static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			if (args.Length == 0)
			{
				MessageBox.Show("Usage: ElneFen.exe <list file>");
				return;
			}
			ISyvonixList list = ListFactory.GetList(args[0]);
			if (list.LastException != null)
			{
				MessageBox.Show(list.LastException.Message);
				return;
			}
			new FrmExports(list).ShowDialog();
		}
	}
}
