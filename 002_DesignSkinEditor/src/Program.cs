using System;
using System.Windows.Forms;

namespace DesignSkinEditor
{
	/// <summary>
	/// Starts the skin editor on its main window.
	/// </summary>
	internal sealed class Program
	{
		[STAThread]
		private static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new DesignSkinEditor.Views.frmMain());
		}
	}
}
