/*
 * Runs a splash form as the application's main form, and opens embedded resource streams whose
 * names start with the assembly name.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.IO;

namespace SPLASHWF
{
	static class Program
	{
		private static Assembly assembly = Assembly.GetExecutingAssembly();
		private static string assemblyName = assembly.GetName().Name.Replace(' ', '_');
		public static Stream GetResource(string fileName)
		{
			
			// An assembly named "My App" turns "logo.png" into the manifest name
			// "My_App.logo.png".
			return assembly.GetManifestResourceStream(assemblyName + "." + fileName);
		}

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new SplashScreen());
		}

	}


}
