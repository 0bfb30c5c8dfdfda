using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace ManagedDll
{
    public class ManagedClass
    {
        SPLASHWF.SplashScreen splashScreen;
        System.Windows.Forms.Timer myClock;
        private static Thread ms_oThread = null;

        private int  m_xCenter;
        private int  m_yCenter;
        private int  m_demoMode;
        private int  m_sec;

        public ManagedClass() {   }

        //--------------------------------------------------
        /// <summary>
        /// Show window
        /// </summary>
        /// <param name="xCenter"> parent window center X</param>
        /// <param name="yCenter"> parent window center Y</param>
        /// <returns></returns>
        public int ShowSplashScreen(int xCenter, int yCenter, int sec, int demoMode) {
            m_xCenter = xCenter;
            m_yCenter = yCenter;
            m_demoMode = demoMode;
            m_sec = sec;
            ms_oThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.RunInThread));
            // A background thread cannot keep the process alive on its own.
            ms_oThread.IsBackground = true;

            // Windows Forms needs a single-threaded apartment on the thread that runs the message
            // loop.
            ms_oThread.ApartmentState = ApartmentState.STA;
            ms_oThread.Name = "Splash";
            ms_oThread.Start();
            // Blocks the caller until the splash form's message loop ends, so ShowSplashScreen
            // returns only after the splash is closed; the always-0 result carries no status.
            ms_oThread.Join();

            return 0;
        }

        /// <summary>
        /// Run window in thread
        /// </summary>
        private void RunInThread() {

            using (splashScreen = new SPLASHWF.SplashScreen()) {
                splashScreen.SetDemoMode(m_demoMode);
                // Centres the form on the given point: with a 400x300 form and centre (800, 600)
                // the top-left becomes (600, 450).
                splashScreen.Location = new Point(m_xCenter - splashScreen.Width / 2, m_yCenter - splashScreen.Height / 2); //pozycja splash screen względem okna flagowego
                //Start a clock that lasts sec seconds and when it stops, close the splash screen
                myClock = new System.Windows.Forms.Timer();
                myClock.Interval = m_sec * 1000;
                myClock.Tick += new EventHandler(CloseSplashScreen);
                myClock.Start();
                // Runs this thread's own message loop; the using block disposes the form once the
                // loop exits.
                Application.Run(splashScreen);
            }
        }

        //--------------------------------------------------
        /// <summary>
        /// Close window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eArgs"></param>
         public void CloseSplashScreen(System.Object sender, System.EventArgs eArgs)
        {   // Closes the splash on its own thread, so that a host thread may call this as well.
            splashScreen.Invoke(new MethodInvoker(splashScreen.Close));
        }
    }
}
