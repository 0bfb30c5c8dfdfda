using System;

namespace SplashHost
{
    /// <summary>
    /// Stand-in for the host program that loads ManagedDll.dll: it shows the splash centred on
    /// a point, as the host centres it on its own window, and prints what ShowSplashScreen returns.
    /// Usage: SplashHost.exe xCenter yCenter sec demoMode
    /// </summary>
    class Host
    {
        static void Main(string[] args)
        {
            ManagedDll.ManagedClass managed = new ManagedDll.ManagedClass();
            Console.WriteLine(managed.ShowSplashScreen(int.Parse(args[0]), int.Parse(args[1]), int.Parse(args[2]), int.Parse(args[3])));
        }
    }
}
