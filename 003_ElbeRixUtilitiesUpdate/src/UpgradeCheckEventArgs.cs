using System;

namespace ElbeRix.Utilities.Update
{
    /// <summary>
    /// Provides information for the UpgradeCheck delegates.
    /// </summary>
    public class UpgradeCheckEventArgs
    {
        private Version _availableVersion;
        private Version _localVersion;
        private UpgradeState _upgradeState;

        /// <summary>
        /// Gets the available version.
        /// </summary>
        /// <value>
        /// A version.
        /// </value>
        public Version AvailableVersion
        {
            get
            {
                return _availableVersion;
            }
        }

        /// <summary>
        /// Gets the local version.
        /// </summary>
        public Version LocalVersion
        {
            get
            {
                return _localVersion;
            }
        }

        /// <summary>
        /// Gets the current state of the upgrade.
        /// </summary>
        public UpgradeState UpgradeState
        {
            get
            {
                return _upgradeState;
            }
        }

        /// <summary>
        /// Creates a new UpgradeCheckEventArgs.
        /// </summary>
        /// <param name="localVersion">The current local version.</param>
        /// <param name="availableVersion">The latest available version.</param>
        /// <param name="upgradeState">The current upgrade state.</param>
        public UpgradeCheckEventArgs(Version localVersion, Version availableVersion, UpgradeState upgradeState)
        {
            _availableVersion = availableVersion;
            _localVersion = localVersion;
            _upgradeState = upgradeState;
        }
    }
}
