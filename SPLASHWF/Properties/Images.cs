using System.Drawing;

namespace SplashWF.Properties
{
	/// <summary>
	/// The splash images, embedded in the assembly beside the sources; each is loaded once and drawn by every paint.
	/// </summary>
	internal static class Images
	{
		internal static readonly Bitmap SplashScreen = new Bitmap(SPLASHWF.Program.GetResource("SplashScreen.png"));

		internal static readonly Bitmap SplashScreenDemo = new Bitmap(SPLASHWF.Program.GetResource("SplashScreenDemo.png"));
	}
}
