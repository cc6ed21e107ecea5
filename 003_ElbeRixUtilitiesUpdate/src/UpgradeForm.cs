using System;
using System.Windows.Forms;
using System.Diagnostics;

namespace ElbeRix.Utilities.Update
{
	/// <summary>
	/// Hosts an UpgradeControl.
	/// </summary>
	/// <remarks>
	///	To use this control, set the Url properties accordingly.
	/// </remarks>
	public partial class UpgradeForm : Form
	{
		// Fields
		private string _websiteUrl;

		#region Properties
		/// <summary>
		/// Identifies the URL that contains the XML-formatted version information.
		/// </summary>
		public string Url
		{
			get
			{
				return this.uxUpgradeControl.Url;
			}
			set
			{
				this.uxUpgradeControl.Url = value;
			}
		}

		/// <summary>
		/// Identifies the URL that the user can click to download the latest version.
		/// </summary>
		public string WebsiteUrl
		{
			get
			{
				return _websiteUrl;
			}
			set
			{
				_websiteUrl = value;
			}
		}

		/// <summary>
		/// Gets the UpgradeState.
		/// </summary>
		public UpgradeState UpgradeState
		{
			get
			{
				return this.uxUpgradeControl.UpgradeState;
			}
		}

		private IWin32Window ParentWindow { get; set; }

		public Version LocalVersion
		{
			get
			{
				return this.uxUpgradeControl.LocalVersion;
			}
			set
			{
				this.uxUpgradeControl.LocalVersion = value;
			}
		}
		#endregion

		/// <summary>
		/// Creates a new instance of UpgradeForm.
		/// </summary>
		public UpgradeForm()
		{
			this.InitializeComponent();
			this.UserInitializeComponent();
		}

		public UpgradeForm(Version localVersion, string checkVersionUrl, string websiteUrl, string applicationVersionKey)
		{
			this.InitializeComponent();
			this.uxUpgradeControl.LocalVersion = localVersion;
			this.Url = checkVersionUrl;
			this.WebsiteUrl = websiteUrl;
			this.uxUpgradeControl.ApplicationVersionKey = applicationVersionKey;
			this.UserInitializeComponent();
		}

		private void UserInitializeComponent()
		{
			this.uxUpgradeControl.UpgradeAvailable += new UpgradeCheckEventHandler(OnUpgradeAvailable);
			this.CreateHandle();
		}

		/// <summary>
		/// Given the update state, enables/disables buttons.
		/// </summary>
		private void RefreshView()
		{
			if (this.uxUpgradeControl.UpgradeState == UpgradeState.UpdateIsAvailable)
			{
				this.uxUpgrade.Visible = true;

				if (this.WebsiteUrl != null && this.WebsiteUrl.Length > 0)
					this.uxUpgrade.Enabled = true;
				else
					this.uxUpgrade.Enabled = false;
			}
			else
			{
				this.uxUpgrade.Enabled = true;
				this.uxUpgrade.Visible = false;
			}
		}

		/// <summary>
		/// Raised on the worker thread, so the button state is changed through Invoke; a form
		/// closed before the check ends has no button left to change.
		/// </summary>
		private void OnUpgradeAvailable(object sender, UpgradeCheckEventArgs e)
		{
			try
			{
				this.Invoke(new GenericEventHandler(this.RefreshView));
			}
			catch (InvalidOperationException) when (this.IsDisposed || !this.IsHandleCreated)
			{
			}
		}

		private void uxClose_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void uxUpgrade_Click(object sender, EventArgs e)
		{
			// Mono off Windows hands no URL given to Process.Start to a browser; xdg-open does.
			if (this.WebsiteUrl != null && Environment.OSVersion.Platform == PlatformID.Unix)
				Process.Start("xdg-open", this.WebsiteUrl);
			else if (this.WebsiteUrl != null)
				Process.Start(this.WebsiteUrl);
		}

		/// <summary>
		/// The dialog opens only if the check finds a newer version; otherwise nothing is shown.
		/// A repeated call keeps one handler.
		/// </summary>
		public void ShowDialogAsync(IWin32Window parentWindow)
		{
			this.ParentWindow = parentWindow;

			this.uxUpgradeControl.UpgradeAvailable -= new UpgradeCheckEventHandler(this.uxUpgradeControl_UpgradeAvailable);
			this.uxUpgradeControl.UpgradeAvailable += new UpgradeCheckEventHandler(this.uxUpgradeControl_UpgradeAvailable);
			this.uxUpgradeControl.CheckForUpdateAsync();
		}

		/// <summary>
		/// ShowDialog is modal, so this Invoke holds the worker thread until the dialog closes; a
		/// form closed before the check ends is not shown again.
		/// </summary>
		private void uxUpgradeControl_UpgradeAvailable(object sender, UpgradeCheckEventArgs e)
		{
			try
			{
				this.Invoke(new System.Threading.ThreadStart(ShowDialogIfHidden));
			}
			catch (InvalidOperationException) when (this.IsDisposed || !this.IsHandleCreated)
			{
			}
		}

		private void ShowDialogIfHidden()
		{
			// Skips showing the dialog when the form is already visible.
			if (!this.Visible)
			{
				if (this.ParentWindow != null)
					this.ShowDialog(this.ParentWindow);
				else
					this.ShowDialog(this.ParentWindow);
			}
		}
	}
}
