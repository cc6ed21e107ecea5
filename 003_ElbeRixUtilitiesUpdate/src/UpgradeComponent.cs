using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net;
using System.Text.RegularExpressions;
using System.IO;
using System.Threading;
using System.Reflection;

namespace ElbeRix.Utilities.Update
{
	public enum UpgradeState
	{
		/// <summary>
		/// CheckNotPerformed shares the value 0 with None, so the two compare equal.
		/// </summary>
		None = 0,

		#region Obsolete
		CheckNotPerformed = 0,
		#endregion

		CheckFailed = 1,
		UpdateNotAvailable = 2,
		UpdateIsAvailable = 3
	}

	/// <summary>
	/// Defines the upgrade check delegates that get invoked when the upgrade check either starts or completes.
	/// </summary>
	/// <param name="sender">
	/// The sending object.
	/// </param>
	/// <param name="e">
	/// Additional arguments about the event.
	/// </param>
	public delegate void UpgradeCheckEventHandler(object sender, UpgradeCheckEventArgs e);

	public partial class UpgradeComponent : Component
	{
		// Events
		UpgradeCheckEventHandler _updateCheckCompleted;
		UpgradeCheckEventHandler _updateAvailable;

		// Fields
		private string _url;
		private int timeout = 30000; // 30 second timeout
		private Version _localVersion;
		private Version _latestVersion;
		private string _applicationVersionKey;
		private UpgradeState _upgradeState = UpgradeState.None;

		#region Events
		/// <summary>
		/// Occurs when the upgrade check completes -- before the UpgradeAvailable event.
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
		/// Occurs when the upgrade check completes and there is a new upgrade available -- after the UpgradeCheckCompleted event.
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
				return _url;
			}
			set
			{
				_url = value;
				if (_url != null && !_url.StartsWith("http://") && !_url.StartsWith("https://"))
					_url = "http://" + _url;
			}
		}

		/// <summary>
		/// Gets or sets the timeout, in milliseconds, to wait before the request for the version update information times out.  Defaults to 30 seconds.
		/// </summary>
		public int Timeout
		{
			get
			{
				return this.timeout;
			}
			set
			{
				this.timeout = value;
			}
		}

		/// <summary>
		/// Gets whether an update is available.  This method must use the http protocol to retrieve version information.
		/// </summary>
		/// <returns>
		/// An upgrade state
		/// </returns>
		public UpgradeState UpdateAvailable
		{
			get
			{
				return IsUpdateAvailable();
			}
		}

		public UpgradeState UpgradeState
		{
			get
			{
				return this._upgradeState;
			}
			private set
			{
				this._upgradeState = value;
			}
		}

		/// <summary>
		/// Gets or sets the local version.
		/// </summary>
		public Version LocalVersion
		{
			get
			{
				return this._localVersion;
			}
			set
			{
				this._localVersion = value;
			}
		}

		public Version LatestVersion
		{
			get
			{
				return this._latestVersion;
			}
			set
			{
				this._latestVersion = value;
			}
		}

		public string ApplicationVersionKey
		{
			get
			{
				return this._applicationVersionKey;
			}
			set
			{
				this._applicationVersionKey = value;
			}
		}
		#endregion

		#region Constructors
		/// <summary>
		/// Creates a new UpgradeComponent.
		/// </summary>
		public UpgradeComponent()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Creates a new UpgradeComponent.
		/// </summary>
		/// <param name="container">A container for the component.</param>
		public UpgradeComponent(IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);

			InitializeComponent();
		}
		#endregion

		// Methods
		#region Private Methods

		#region IsUpdateAvailable
		/// <summary>
		/// Gets whether an update is available.  This method must use the http protocol to retrieve version information.
		/// </summary>
		/// <returns>
		/// The upgrade state.
		/// </returns>
		private UpgradeState IsUpdateAvailable()
		{
			// Starts at CheckFailed, so an empty response or a response with no matching version
			// also reports CheckFailed. The checks for a missing Url or LocalVersion sit outside
			// the try, so their exceptions reach the caller.
			this.UpgradeState = UpgradeState.CheckFailed;
			if (Url == null || Url.Length == 0)
				throw new InvalidOperationException("You must set the Url property before calling IsUpdateAvailable().");

			if (LocalVersion == null)
				throw new InvalidOperationException("You must set the Version property before calling IsUpdateAvailable().");

			HttpWebRequest http = (HttpWebRequest)HttpWebRequest.Create(Url);
			http.Timeout = this.Timeout;

			HttpWebResponse httpResponse = null;
			StreamReader sr = null;

			try
			{
				httpResponse = (HttpWebResponse)http.GetResponse();
				Stream responseStream = httpResponse.GetResponseStream();
				sr = new StreamReader(responseStream);

				string data = sr.ReadToEnd();

				string pattern = @"(?<Version>(\d+\.\d+\.)(\d+)(\.\d+))";
				if (!string.IsNullOrEmpty(this.ApplicationVersionKey))
					pattern = "<" + this.ApplicationVersionKey + ">" + pattern + "</" + this.ApplicationVersionKey + ">";

				Regex re = new Regex(pattern, RegexOptions.CultureInvariant | RegexOptions.ExplicitCapture);

				Match m = re.Match(data);
				if (m.Success)
				{
					string version = m.Groups["Version"].Captures[0].Value;
					Version availableVersion = new Version(version);

					this.UpgradeState = UpgradeState.UpdateNotAvailable;

					this.LatestVersion = availableVersion;

					if (this.LatestVersion > this.LocalVersion)
						this.UpgradeState = UpgradeState.UpdateIsAvailable;
				}
			}
			catch (System.Net.ProtocolViolationException)
			{
				this.UpgradeState = UpgradeState.CheckFailed;
			}
			catch (WebException)
			{
				this.UpgradeState = UpgradeState.CheckFailed;
			}
			catch (InvalidOperationException)
			{
				this.UpgradeState = UpgradeState.CheckFailed;
			}
			finally
			{
				if (httpResponse != null)
					httpResponse.Close();

				if (sr != null)
					sr.Dispose();
			}

			return this.UpgradeState;
		}
		#endregion

		private void CheckForUpdateThreadProc()
		{
			// With no Url or LocalVersion there is nothing to check; no caller is there to be told.
			try
			{
				this.CheckForUpdateInternal();
			}
			catch (InvalidOperationException) when (Url == null || Url.Length == 0 || LocalVersion == null)
			{
			}
		}

		/// <summary>
		/// Returns the state of the upgrade check.
		/// </summary>
		/// <returns>
		/// The upgrade state.
		/// </returns>
		private UpgradeState CheckForUpdateInternal()
		{
			// Runs the blocking request on the calling thread. UpgradeCheckCompleted always fires,
			// and UpgradeAvailable fires after it only for UpdateIsAvailable. Both fire on the
			// same thread.
			UpgradeState state = UpdateAvailable;

			{

				var handlers = this._updateCheckCompleted;
				if (handlers != null)
				{
					var ea = new UpgradeCheckEventArgs(LocalVersion, LatestVersion, this.UpgradeState);
					handlers(this, ea);
				}

				handlers = this._updateAvailable;
				if (handlers != null && this.UpgradeState == UpgradeState.UpdateIsAvailable)
				{
					var ea = new UpgradeCheckEventArgs(LocalVersion, LatestVersion, this.UpgradeState);
					handlers(this, ea);
				}
			}

			return state;
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Returns the state of the upgrade check.
		/// </summary>
		/// <returns>
		/// The upgrade state.
		/// </returns>
		public UpgradeState CheckForUpdate()
		{
			return this.CheckForUpdateInternal();
		}

		/// <summary>
		/// Begins a check of the upgrade state
		/// </summary>
		public void CheckForUpdateAsync()
		{
			Thread thread = new Thread(new ThreadStart(CheckForUpdateThreadProc));
			// The check does not keep the application running after it quits.
			thread.IsBackground = true;
			thread.Start();
		}

		/// <summary>
		/// Gets the calling assembly's version 
		/// </summary>
		/// <returns>A version.</returns>
		public static Version GetLocalVersion()
		{
			// Reports the version of the assembly that calls this method, not of this library.
			return Assembly.GetCallingAssembly().GetName().Version;
		}
		#endregion
	}
}
