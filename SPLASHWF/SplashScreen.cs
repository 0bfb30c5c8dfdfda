/*
 * Shows a borderless, topmost splash window that draws a full-size image in its background paint
 * and renders its notice labels as drawn text on a child panel. The first background paint samples
 * four screen pixels through GetColorAt, averages them into a patch colour, makes the panel draw
 * and starts a five-second timer. The window closes on the timer tick, a mouse press or click, or
 * a key press.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Resources;

namespace SPLASHWF
{
	public class SplashScreen : System.Windows.Forms.Form
	{
		/// <summary>
		/// Started only by the first background paint, so the five seconds count from when the
		/// window first draws.
		/// </summary>
		private System.Windows.Forms.Timer myClock;
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashScreen));
			this.panel1 = new NoticeDrawingPanel();
			this.c_label1 = new System.Windows.Forms.Label();
			this.c_label3 = new System.Windows.Forms.Label();
			this.r_label1 = new System.Windows.Forms.Label();
			this.c_label2 = new System.Windows.Forms.Label();
			this.tm_label1 = new System.Windows.Forms.Label();
			this.tm_p_label1 = new System.Windows.Forms.Label();
			this.srm_label1 = new System.Windows.Forms.Label();
			this.srm_p_label1 = new System.Windows.Forms.Label();
			this.srm_label2 = new System.Windows.Forms.Label();
			this.and_label1 = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.c_label1);
			this.panel1.Controls.Add(this.c_label3);
			this.panel1.Controls.Add(this.r_label1);
			this.panel1.Controls.Add(this.c_label2);
			this.panel1.Controls.Add(this.tm_label1);
			this.panel1.Controls.Add(this.tm_p_label1);
			this.panel1.Controls.Add(this.srm_label1);
			this.panel1.Controls.Add(this.srm_p_label1);
			this.panel1.Controls.Add(this.srm_label2);
			this.panel1.Controls.Add(this.and_label1);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
			// 
			// c_label1
			// 
			resources.ApplyResources(this.c_label1, "c_label1");
			this.c_label1.BackColor = System.Drawing.Color.Transparent;
			this.c_label1.Name = "c_label1";
			// 
			// c_label3
			// 
			resources.ApplyResources(this.c_label3, "c_label3");
			this.c_label3.BackColor = System.Drawing.Color.Transparent;
			this.c_label3.Name = "c_label3";
			// 
			// r_label1
			// 
			resources.ApplyResources(this.r_label1, "r_label1");
			this.r_label1.BackColor = System.Drawing.Color.Transparent;
			this.r_label1.Name = "r_label1";
			// 
			// c_label2
			// 
			resources.ApplyResources(this.c_label2, "c_label2");
			this.c_label2.BackColor = System.Drawing.Color.Transparent;
			this.c_label2.Name = "c_label2";
			// 
			// tm_label1
			// 
			resources.ApplyResources(this.tm_label1, "tm_label1");
			this.tm_label1.BackColor = System.Drawing.Color.Transparent;
			this.tm_label1.Name = "tm_label1";
			// 
			// tm_p_label1
			// 
			resources.ApplyResources(this.tm_p_label1, "tm_p_label1");
			this.tm_p_label1.BackColor = System.Drawing.Color.Transparent;
			this.tm_p_label1.Name = "tm_p_label1";
			// 
			// srm_label1
			// 
			resources.ApplyResources(this.srm_label1, "srm_label1");
			this.srm_label1.BackColor = System.Drawing.Color.Transparent;
			this.srm_label1.Name = "srm_label1";
			// 
			// srm_p_label1
			// 
			resources.ApplyResources(this.srm_p_label1, "srm_p_label1");
			this.srm_p_label1.BackColor = System.Drawing.Color.Transparent;
			this.srm_p_label1.Name = "srm_p_label1";
			// 
			// srm_label2
			// 
			resources.ApplyResources(this.srm_label2, "srm_label2");
			this.srm_label2.BackColor = System.Drawing.Color.Transparent;
			this.srm_label2.Cursor = System.Windows.Forms.Cursors.SizeAll;
			this.srm_label2.Name = "srm_label2";
			// 
			// and_label1
			// 
			resources.ApplyResources(this.and_label1, "and_label1");
			this.and_label1.BackColor = System.Drawing.Color.Transparent;
			this.and_label1.Name = "and_label1";
			// 
			// SplashScreen
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ControlBox = false;
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SplashScreen";
			this.ShowInTaskbar = false;
			this.TopMost = true;
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.myMouseClick);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MyKeyboardEvent);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// True until the first background paint, which alone samples the screen for the patch
		/// colour, refreshes the notice panel and starts the timer; every background paint draws
		/// the patch and the image.
		/// </summary>
		bool needToRefreshBackground;
		/// <summary>
		/// Set once by the first background paint and reused to fill the patch on every later one.
		/// </summary>
		Color patchColor;
		private System.Windows.Forms.Label and_label1;
		private System.Windows.Forms.Label srm_label2;
		private System.Windows.Forms.Label srm_p_label1;
		private System.Windows.Forms.Label tm_label1;
		private System.Windows.Forms.Label tm_p_label1;
		private System.Windows.Forms.Label srm_label1;
		private System.Windows.Forms.Label c_label1;
		private System.Windows.Forms.Label c_label2;
		private System.Windows.Forms.Label c_label3;
		private System.Windows.Forms.Label r_label1;
		private NoticeDrawingPanel panel1;
		private System.ComponentModel.IContainer components;

		private int demoMode;
		[DllImport("gdi32.dll", EntryPoint = "BitBlt", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true)]
		public static extern int BitBlt(IntPtr hDC, int x, int y, int nWidth, int nHeight,
			IntPtr hSrcDC, int xSrc, int ySrc, int dwRop);

		/// <summary>
		/// One-pixel buffer that GetColorAt overwrites on each call.
		/// </summary>
		private Bitmap screenPixel = new Bitmap(1, 1,
			System.Drawing.Imaging.PixelFormat.Format32bppArgb);

		public SplashScreen()
		{
			// Required for Windows Form Designer support
			InitializeComponent();
			myClock = new System.Windows.Forms.Timer();
			myClock.Interval = 5000; // 5 seconds
			myClock.Tick += new EventHandler(CloseSplashScreen);
			needToRefreshBackground = true;
			demoMode = 0;
		}

		public SplashScreen(int xCenter, int yCenter) : this()
		{
			// The form moves only if its left and top stay positive: a 400x300 form centred on
			// (500,400) goes to (300,250).
			if (xCenter > this.Width/2 && yCenter > this.Height/2)
			{
				this.Location = new System.Drawing.Point(xCenter - this.Width/2, yCenter - this.Height/2);
			}
		}

		/// <summary>
		/// Zero shows the normal image and any other value the demo image; it is read on each
		/// background paint.
		/// </summary>
		public void SetDemoMode(int inDemoMode)
		{
			demoMode = inDemoMode;
		}

		public void CloseSplashScreen(Object sender, EventArgs eArgs)
		{
			this.Close();
		}

		public Color GetColorAt(Point location)
		{
			using (Graphics gdest = Graphics.FromImage(screenPixel))
			{
				using (Graphics gsrc = Graphics.FromHwnd(IntPtr.Zero))
				{
					// Copies the single pixel at the given screen point from the desktop context,
					// which comes from the zero window handle, into the buffer; both contexts are
					// released before GetPixel reads it.
					IntPtr hSrcDC = gsrc.GetHdc();
					IntPtr hDC = gdest.GetHdc();
					BitBlt(hDC, 0, 0, 1, 1, hSrcDC, location.X,
						  location.Y, (int)CopyPixelOperation.SourceCopy);
					gdest.ReleaseHdc();
					gsrc.ReleaseHdc();
				}
			}
			return screenPixel.GetPixel(0, 0);

		}

		protected void myMouseClick(Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.Close();
		}

		protected void MyKeyboardEvent (Object sender, System.Windows.Forms.KeyPressEventArgs k)
		{
			// Marks the key handled before closing so it goes no further.
			k.Handled = true;
			this.Close();
		}

		/// <summary>
		/// Left empty so nothing is painted over what the background paint drew.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			Graphics g = e.Graphics;

			if (needToRefreshBackground)
			{
				Point formLocation = this.Location;
				// The samples are the corners of the 150x150 patch at (200,200), in screen
				// coordinates: with the form at (100,50) they are (300,250), (450,250), (300,400)
				// and (450,400).
				int xLeft = 200+formLocation.X;
				int yTop = 200+formLocation.Y;
				int xRight = 350+formLocation.X;
				int yBottom = 350+formLocation.Y;

				//The screen may have a window (for example a taskbar) that obscures the spot we would normally pick
				//so we sample 4 pixels away from the text and average them.
				Color c1 = GetColorAt(new Point(xLeft, yTop));
				Color c2 = GetColorAt(new Point(xRight, yTop));
				Color c3 = GetColorAt(new Point(xLeft, yBottom));
				Color c4 = GetColorAt(new Point(xRight, yBottom));
				// Integer averages stay within 0 to 255; red values 10, 20, 30 and 41 give 25.
				int R = (c1.R+c2.R+c3.R+c4.R)/4;
				int G = (c1.G+c2.G+c3.G+c4.G)/4;
				int B = (c1.B+c2.B+c3.B+c4.B)/4;

				patchColor = Color.FromArgb(R, G, B);
				needToRefreshBackground = false;
				// Makes the panel draw the notice text at once; after that it repaints on its own.
				panel1.Refresh();

				//Start a clock that lasts 5 seconds and when it stops, close the splash screen
				myClock.Start();
			}
			SolidBrush brush = new SolidBrush(patchColor);
			// The patch is filled through a separate form graphics, not e.Graphics, and the image
			// is then drawn across the whole client area through e.Graphics.
			Graphics patchGraphics = this.CreateGraphics();
			patchGraphics.FillRectangle(brush, new Rectangle(200, 200, 150, 150));
			brush.Dispose();
			patchGraphics.Dispose();
			if (demoMode !=0)
				g.DrawImage(SplashWF.Properties.Images.SplashScreenDemo, new Rectangle(0, 0, this.Width, this.Height));
			else
				g.DrawImage(SplashWF.Properties.Images.SplashScreen, new Rectangle(0,0, this.Width, this.Height));
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			Close();
		}

		private void panel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		private class NoticeDrawingPanel : DrawingArea
		{
			override protected void OnDraw()
			{
				// Each child is cast to Label, so the panel must hold only labels; each is hidden
				// and its text drawn in black Microsoft Sans Serif at the label's location.
				System.Collections.IEnumerator en = this.Controls.GetEnumerator();
				Label l;
				float fontSize;
				while (en.MoveNext())
				{
					l = (System.Windows.Forms.Label) en.Current;
					fontSize = 9.0f;
					FontStyle fs = (l.Font.Bold) ? FontStyle.Bold : FontStyle.Regular;
					l.Hide();
					l.BackColor = Color.Transparent;
					// Text containing any of these four strings is drawn 9.5pt bold; other text is
					// 9pt, bold only if the label's font is bold.
					if (l.Text.Contains("TRUEMill") || l.Text.Contains("SRM") 
						|| l.Text.Contains("Step Reduction") || l.Text.Contains("®")) 
					{
						fontSize = 9.5f;
						fs = System.Drawing.FontStyle.Bold;
					}
					DrawText (l.Text, "Microsoft Sans Serif", fontSize, fs, Brushes.Black, l.Location);
				}
			}
		}
	

	}//End of class

}
