using System;
using System.Windows;

namespace TalraVex
{
	/// <summary>
	/// The start: runs the application on a new main window.
	/// </summary>
	public class App : Application
	{
		[STAThread]
		public static void Main()
		{
			new App().Run(new _9xx.MainWindow());
		}
	}
}
