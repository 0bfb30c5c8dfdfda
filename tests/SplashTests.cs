/*
 * Drives the splash three ways: as its own process under mono, as a form run on a private STA
 * thread, and through ManagedClass.ShowSplashScreen. Each probe runs about two seconds after
 * start, while the window is up, and reads screen pixels through one shared SplashScreen's
 * GetColorAt. Elapsed-time ranges then check how long the splash lived.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ManagedDll;
using SPLASHWF;
using Xunit;

public class SplashTests
{
	// The flat colours of the two placeholder images.
	static readonly Color Normal = Color.FromArgb(70, 110, 160), Demo = Color.FromArgb(160, 90, 60);
	/// <summary>
	/// Used only to read screen colours; this instance is never run itself.
	/// </summary>
	static readonly SplashScreen reader = new SplashScreen();

	static bool Shows(Color colour, int x, int y)
	{
		// Compares packed ARGB values, because Color equality also weighs whether a colour is
		// named.
		return reader.GetColorAt(new Point(x, y)).ToArgb() == colour.ToArgb();
	}

	// Starts SplashWF.exe as a user does, calls probe while it shows and returns the seconds it ran.
	static double StartSplashWF(Action probe)
	{
		Stopwatch watch = Stopwatch.StartNew();
		Process splash = Process.Start("mono", "\"" + typeof(SplashScreen).Assembly.Location + "\"");
		Thread.Sleep(2000);
		probe();
		// The eight-second bound makes a hung splash fail the test instead of blocking it.
		Assert.True(splash.WaitForExit(8000));
		Assert.Equal(0, splash.ExitCode);
		return watch.Elapsed.TotalSeconds;
	}

	static void Xdotool(string arguments)
	{
		Process.Start("xdotool", arguments).WaitForExit();
	}

	// Runs the form's message loop on an STA thread of its own, as ManagedClass does, calls probe
	// while it shows and returns the seconds the loop ran.
	static double Run(Form form, Action probe)
	{
		Stopwatch watch = Stopwatch.StartNew();
		Thread thread = new Thread(() => Application.Run(form));
		thread.SetApartmentState(ApartmentState.STA);
		// If Join times out, a loop that never ends does not keep the test process alive.
		thread.IsBackground = true;
		thread.Start();
		Thread.Sleep(2000);
		probe();
		Assert.True(thread.Join(8000));
		return watch.Elapsed.TotalSeconds;
	}

	[Fact]
	public void SplashDrawsItsImageAtTheCornerAndClosesItselfOnItsClock()
	{
		double seconds = StartSplashWF(() => Assert.True(Shows(Normal, 20, 20)));
		Assert.InRange(seconds, 4.5, 8);
	}

	[Fact]
	public void ClickOrKeyClosesTheSplashAtOnce()
	{
		// The probe fires at two seconds, so a prompt close lands under 3.5; a splash that ignored
		// input would run past it.
		Assert.InRange(StartSplashWF(() => Xdotool("mousemove 300 50 click 1")), 1, 3.5);
		Assert.InRange(StartSplashWF(() => Xdotool("mousemove 300 50 key a")), 1, 3.5);
	}

	[Fact]
	public void GetColorAtReadsTheWindowUnderThePoint()
	{
		Form form = new Form();
		form.StartPosition = FormStartPosition.Manual;
		form.Location = new Point(600, 100);
		form.BackColor = Color.FromArgb(192, 128, 64);
		Run(form, () =>
		{
			Assert.True(Shows(form.BackColor, 650, 150));
			// Close has to run on the form's own thread, or Join waits out its eight seconds.
			form.Invoke(new MethodInvoker(form.Close));
		});
	}

	[Fact]
	public void NoticePanelHidesItsLabelsAndDrawsTheirText()
	{
		SplashScreen splash = new SplashScreen();
		Control panel = splash.Controls[0];
		Run(splash, () =>
		{
			foreach (Control label in panel.Controls)
			{
				Assert.False(label.Visible);
				Point corner = panel.PointToScreen(label.Location);
				// A pixel darker than 0.3 on the label's middle row shows its text was drawn on
				// the panel, even though the label is hidden.
				int dark = Enumerable.Range(0, label.Width).Count(x =>
					reader.GetColorAt(new Point(corner.X + x, corner.Y + label.Height / 2)).GetBrightness() < 0.3);
				Assert.True(dark > 0, label.Text);
			}
		});
	}

	[Fact]
	public void CentredSplashIsCentredAndClosesItselfOnItsClock()
	{
		double seconds = Run(new SplashScreen(500, 400), () =>
		{
			// Centre 500,400 and corner 300,250 give half-sizes 200 and 150: inside the corner the
			// image shows, outside it does not.
			Assert.True(Shows(Normal, 300 + 20, 250 + 20));
			Assert.False(Shows(Normal, 300 - 5, 250 - 5));
		});
		Assert.InRange(seconds, 4.5, 8);
	}

	[Fact]
	public async Task ShowSplashScreenCentresTheDemoSplashAndReturnsAfterSec()
	{
		Stopwatch watch = Stopwatch.StartNew();
		// Runs on its own task because ShowSplashScreen blocks; centre 600,400 with the same
		// half-sizes puts the corner at 400,250.
		Task<bool> demoShown = Task.Run(() => { Thread.Sleep(1000); return Shows(Demo, 400 + 20, 250 + 20); });
		Assert.Equal(0, new ManagedClass().ShowSplashScreen(600, 400, 2, 1));
		Assert.InRange(watch.Elapsed.TotalSeconds, 1.8, 4);
		Assert.True(await demoShown);
	}

	[Fact]
	public void CloseSplashScreenFromAnotherThreadEndsTheSplash()
	{
		ManagedClass managed = new ManagedClass();
		Stopwatch watch = Stopwatch.StartNew();
		Task.Run(() => { Thread.Sleep(1500); managed.CloseSplashScreen(null, EventArgs.Empty); });
		// With sec at 10, returning within three seconds shows the 1.5-second close ended the
		// wait.
		Assert.Equal(0, managed.ShowSplashScreen(500, 400, 10, 0));
		Assert.InRange(watch.Elapsed.TotalSeconds, 1.4, 3);
	}
}
