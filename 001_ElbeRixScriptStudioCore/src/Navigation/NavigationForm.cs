/*
 * A borderless popup hosting a BirdsEyeView of a design surface. It re-raises the view's
 * ReleaseCapture event as its own and closes on mouse up. BeginCapture and ViewportCenterOnScreen
 * are passed through to the view.
 */
using System.Drawing;
using System.Windows.Forms;
using ElbeRix.ScriptStudio.Core.Design;
using System;

namespace ElbeRix.ScriptStudio.Core.Navigation
{
	public partial class NavigationForm : Form
	{		
		/// <summary>
		/// Builds the form without a view, so ViewportCenterOnScreen and BeginCapture would throw
		/// on an instance created this way.
		/// </summary>
		public NavigationForm()
		{ 
			InitializeComponent();
		}

		public NavigationForm(DesignSurface referencedDesignSurface)
		{
			InitializeComponent();
			BirdsEyeView = new BirdsEyeView(referencedDesignSurface, false);
			BirdsEyeView.Dock = DockStyle.Fill;
			BirdsEyeView.ReleaseCapture += new EventHandler(BirdsEyeView_ReleaseCapture);
			this.Controls.Add(BirdsEyeView);
		}

		internal event EventHandler ReleaseCapture;
		private void BirdsEyeView_ReleaseCapture(object sender, EventArgs e)
		{
			// The event is raised only when a subscriber exists, with this form as the sender
			// instead of the view.
			if (ReleaseCapture != null)
			{
				ReleaseCapture(this, e);
			}
		}

		private BirdsEyeView _birdsEyeView;
		private BirdsEyeView BirdsEyeView
		{
			get { return _birdsEyeView; }
			set { _birdsEyeView = value; }
		}

		public Point ViewportCenterOnScreen
		{
			get 
			{
				return BirdsEyeView.ViewportCenterOnScreen;
			}
		}

		private void NavigationForm_MouseUp(object sender, MouseEventArgs e)
		{
			// The MouseUp handler is wired in InitializeComponent, so releasing the mouse ends the
			// popup.
			this.Close();
		}
		internal void BeginCapture()
		{
			BirdsEyeView.BeginCapture();
		}
	}
}
