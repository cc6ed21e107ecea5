using System;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;

namespace ElbeRix.Utilities.Update
{
	internal delegate void GenericEventHandler();

	/// <summary>
	/// User control that can be used to display update information to users.
	/// </summary>
	/// <remarks>
	///	To use this control, insert it on a form, set its Url, LocalVersion, and
	/// ApplicationName properties.  You can also set its colors as well
	/// to make it look more native to your application.
	/// </remarks>
	/// <example>
	/// this.uxUpdateNotifier.LocalVersion = Assembly.GetCallingAssembly().GetName().Version;
	/// </example>
	public partial class UpgradeControl : UserControl
	{
		UpgradeCheckEventHandler _updateCheckCompleted;
		UpgradeCheckEventHandler _updateAvailable;

		private readonly Color TextColor = Color.Black;
		private readonly Color VersionColor = Color.Blue;
		private readonly Color StatusColor = Color.Red;

		// Fields
		private string _applicationName = "this application";
		private object _syncObject = new object();

		#region Events

		/// <summary>
		/// Occurs when when the upgrade check is completed, but before the UpgradeAvailable event.
		/// </summary>
		public event UpgradeCheckEventHandler UpgradeCheckCompleted
		{
			add
			{
				_updateCheckCompleted += value;
			}
			remove
			{
				_updateCheckCompleted -= value;
			}
		}

		/// <summary>
		/// Ocurrs when when the upgrade check is completed, but after the UpgradeCheckCompleted event.
		/// </summary>
		public event UpgradeCheckEventHandler UpgradeAvailable
		{
			add
			{
				_updateAvailable += value;
			}
			remove
			{
				_updateAvailable -= value;
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// Identifies the URL that contains the XML-formatted version information.  May also be the
		/// user-friendly download page URL.
		/// </summary>
		public string Url
		{
			get
			{
				return uxUpgradeComponent.Url;
			}
			set
			{
				uxUpgradeComponent.Url = value;
			}
		}

		/// <summary>
		/// Gets the UpgradeState.
		/// </summary>
		public UpgradeState UpgradeState
		{
			get
			{
				return uxUpgradeComponent.UpgradeState;
			}
		}

		/// <summary>
		/// Gets or sets the application name.  Defaults to "this application".
		/// </summary>
		public string ApplicationName
		{
			get
			{
				return _applicationName;
			}
			set
			{
				_applicationName = value;
			}
		}

		/// <summary>
		/// Specifies the root element of the XML doc to look for the version information.
		/// If not set, we will recursively look for the latest version.
		/// </summary>
		public string ApplicationVersionKey
		{
			get
			{
				return uxUpgradeComponent.ApplicationVersionKey;
			}
			set
			{
				uxUpgradeComponent.ApplicationVersionKey = value;
			}
		}

		/// <summary>
		/// Provides an object that we can synchronize against for thread-safety while drawing.
		/// </summary>
		public object SyncObject
		{
			get
			{
				return _syncObject;
			}
			set
			{
				_syncObject = value;
			}
		}

		/// <summary>
		/// Gets the local version.
		/// </summary>
		public Version LocalVersion
		{
			get
			{
				return this.uxUpgradeComponent.LocalVersion;
			}
			set
			{
				this.uxUpgradeComponent.LocalVersion = value;
			}
		}
		#endregion

		/// <summary>
		/// Creates a new instance of UpgradeControl.
		/// </summary>
		public UpgradeControl()
		{
			this.InitializeComponent();
			this.UserInitializeComponent();
		}

		public UpgradeControl(Version localVersion, string url)
		{
			this.InitializeComponent();
			this.Url = url;
			this.LocalVersion = localVersion;
			this.UserInitializeComponent();
		}

		/// <summary>
		/// Starts the check on a new thread and returns at once. The results arrive through the
		/// UpgradeCheckCompleted and UpgradeAvailable events, raised on that worker thread.
		/// </summary>
		public void CheckForUpdateAsync()
		{
			this.uxUpgradeComponent.CheckForUpdateAsync();
		}

		/// <summary>
		/// Marshalling back with Invoke needs a window handle. Creating it here lets a check that
		/// finishes before the control is shown still reach the UI thread.
		/// </summary>
		private void UserInitializeComponent()
		{
			this.uxUpgradeComponent.UpgradeCheckCompleted += new UpgradeCheckEventHandler(OnUpgradeCheckCompleted);
			this.uxUpgradeComponent.UpgradeAvailable += new UpgradeCheckEventHandler(OnUpgradeAvailable);
			this.CreateHandle();
		}

		private void UpgradeControl_Load(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Adds the initial version text.
		/// </summary>
		private void AddInitialInformation()
		{
			this.uxText.Text = "";
			this.uxText.SelectionColor = this.TextColor;
			this.uxText.AppendText("Your Current Version:\t");

			this.uxText.SelectionColor = this.VersionColor;
			// A null LocalVersion leaves the version blank instead of failing.
			if (this.uxUpgradeComponent.LocalVersion != null)
				this.uxText.AppendText(uxUpgradeComponent.LocalVersion.ToString());

			this.uxText.SelectionColor = this.TextColor;
			this.uxText.AppendText("\nLatest Version:\t\t");
		}

		/// <summary>
		/// Runs on the UI thread through Invoke. A failed check shows only the error and the Url.
		/// Otherwise LatestVersion is expected to be set, because the component only leaves
		/// CheckFailed once it has parsed a version.
		/// </summary>
		private void AddSecondaryInformation(object sender, UpgradeCheckEventArgs e)
		{
			// SyncObject can be replaced from outside, so several controls can share one lock for
			// their drawing.
			lock (this.SyncObject)
			{
				if (e.UpgradeState == UpgradeState.CheckFailed)
				{
					this.uxText.SelectionColor = StatusColor;
					this.uxText.AppendText("Error\n\n");

					this.uxText.AppendText("Check for update failed.  Could not reach \"" + this.Url + "\".");
				}
				else
				{
					this.uxText.SelectionColor = this.VersionColor;
					this.uxText.AppendText(this.uxUpgradeComponent.LatestVersion.ToString());
					this.uxText.AppendText("\n\n");

					if (e.UpgradeState == UpgradeState.UpdateIsAvailable)
					{
						this.uxText.SelectionColor = this.TextColor;
						this.uxText.AppendText("There is a newer version of " + this.ApplicationName + " available.  Click the Upgrade button below to get the latest version.");
					}
					else
					{
						this.uxText.SelectionColor = this.TextColor;
						this.uxText.AppendText("You are already running the latest version of " + this.ApplicationName + " and do not need to upgrade.");
					}
				}

				// The handler list is copied to a local first, so a handler removed on another
				// thread cannot null it between the test and the call. Subscribers are called on
				// the UI thread while the lock is held.
				var handlers = this._updateCheckCompleted;
				if (handlers != null)
				{
					handlers(sender, e);
				}
			}
		}

		/// <summary>
		/// Raised on the check's worker thread. Each Invoke blocks that thread until the UI thread
		/// has finished the step, which keeps the clear-then-append order. A control closed before
		/// the check ends has nothing left to show it on.
		/// </summary>
		private void OnUpgradeCheckCompleted(object sender, UpgradeCheckEventArgs e)
		{
			try
			{
				this.Invoke(new GenericEventHandler(this.AddInitialInformation));
				this.Invoke(new UpgradeCheckEventHandler(this.AddSecondaryInformation), new object[] { sender, e });
			}
			catch (InvalidOperationException) when (this.IsDisposed || !this.IsHandleCreated)
			{
			}
		}

		/// <summary>
		/// Forwarded without Invoke, so subscribers run on the worker thread.
		/// </summary>
		private void OnUpgradeAvailable(object sender, UpgradeCheckEventArgs e)
		{
			var handlers = this._updateAvailable;
			if (handlers != null)
			{
				handlers(sender, e);
			}
		}

		/// <summary>
		/// Starts a fresh check every time the box becomes visible, except in the designer.
		/// "Checking..." is overwritten by the reset that runs when the result arrives.
		/// </summary>
		private void uxText_VisibleChanged(object sender, EventArgs e)
		{
			if (this.Visible)
			{
				this.AddInitialInformation();
				if (!this.DesignMode)
				{
					this.uxText.SelectionColor = this.StatusColor;
					this.uxText.AppendText("Checking...");
					this.uxUpgradeComponent.CheckForUpdateAsync();
				}
			}
		}
	}
}
