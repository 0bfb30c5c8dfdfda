using System.Drawing;

namespace SplashWF.Properties
{
	/// <summary>
	/// The splash images, embedded in the assembly beside the sources.
	/// </summary>
	internal static class Images
	{
		internal static Bitmap SplashScreen
		{
			get { return new Bitmap(SPLASHWF.Program.GetResource("SplashScreen.png")); }
		}

		internal static Bitmap SplashScreenDemo
		{
			get { return new Bitmap(SPLASHWF.Program.GetResource("SplashScreenDemo.png")); }
		}
	}
}
