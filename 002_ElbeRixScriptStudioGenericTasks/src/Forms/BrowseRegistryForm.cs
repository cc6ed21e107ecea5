using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;

namespace ElbeRix.ScriptStudio.GenericTasks.Forms
{
    public partial class BrowseRegistryForm : Form
    {
        RegistryHive _hive;
        public RegistryHive Hive
        {
            get { return _hive; }
            set { _hive = value; }
        }

        string _keyPath;
        public string KeyPath
        {
            get { return _keyPath; }
            set { _keyPath = value; }
        }

        string _valueName;
        public string ValueName
        {
            get { return _valueName; }
            set { _valueName = value; }
        }

        public BrowseRegistryForm()
        {
            InitializeComponent();
            CommonConstructor();            
        }

        void CommonConstructor()
        {
            

        }
                
       
        /// <summary>
        /// Fills the value list with each value name and its RegistryValueKind for the selected
        /// key, then closes the key.
        /// </summary>
        private void uxTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            uxValuesList.Items.Clear();
            var wKey = GetKeyFromNode(e.Node);
            // A key that has vanished or cannot be read shows no values.
            if (wKey == null)
            {
                return;
            }
            var wValueNames = wKey.GetValueNames();

            foreach (var wValueName in wValueNames)
            {
                var wItem = uxValuesList.Items.Add(wValueName);
                // Image 1 is the value icon in uxImageList.
                wItem.ImageIndex = 1;

                var wValueKind = wKey.GetValueKind(wValueName);
                wItem.SubItems.Add(wValueKind.ToString());
            }

            wKey.Close();
        }

        /// <summary>
        /// Subkeys are loaded only on the first expand. A single child named "Dummy" marks a node
        /// that has not been loaded yet.
        /// </summary>
        private void uxTree_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if ((e.Node.Nodes.Count == 1) && (e.Node.Nodes[0].Text == "Dummy"))
            {
                e.Node.Nodes[0].Remove();
                var wKey = GetKeyFromNode(e.Node);
                // A key that has vanished or cannot be read has no subkeys to show.
                if (wKey == null)
                {
                    return;
                }
                var wSubKeyNames = wKey.GetSubKeyNames();

                List<string> wSortedSubKeyNames = new List<string>(wSubKeyNames);
                wSortedSubKeyNames.Sort();

                foreach (var wSubKeyName in wSortedSubKeyNames)
                {
                    var wNode = e.Node.Nodes.Add(wSubKeyName);
                    // Every subkey gets a placeholder so it shows as expandable without reading
                    // its children first.
                    wNode.Nodes.Add("Dummy");
                }

                wKey.Close();
            }
        }

        /// <summary>
        /// Builds a path from the root down, for example CurrentUser, Software and X give
        /// "CurrentUser\Software\X", with registry separators on every platform.
        /// </summary>
        string GetPathFromNode(TreeNode node)
        {
            string wPath = "";
            for (var i = node; i != null; i = i.Parent)
            {
                wPath = (wPath.Length == 0) ? i.Text : i.Text + @"\" + wPath;
            }

            return wPath;
        }

        /// <summary>
        /// The first segment must be the name of a RegistryHive member, since Enum.Parse throws for
        /// anything else.
        /// </summary>
        RegistryKey GetKeyFromPath(string path)
        {
            var wHiveKeyString = path;
            if (path.Contains(@"\"))
            {
                wHiveKeyString = path.Substring(0, path.IndexOf('\\'));
            }

            var wHiveKey = (RegistryHive)Enum.Parse(typeof(RegistryHive), wHiveKeyString);

            var wHive = RegistryTask.GetKeyFromHive(wHiveKey);

            var wSubKeyPath = "";
            if (path.Contains(@"\"))
            {
                // What follows the first separator is the subkey path, and it may end in a
                // separator.
                wSubKeyPath = path.Substring(path.IndexOf('\\') + 1);
            }

            var wKey = wHive;
            if (wSubKeyPath.Length > 0)
            {
                try
                {
                    wKey = wHive.OpenSubKey(wSubKeyPath);
                }
                catch (System.Security.SecurityException)
                {
                    // A key the user may not read is treated as one that cannot be opened.
                    wKey = null;
                }
                // When a subkey is opened, the hive key is closed here; otherwise the hive key
                // itself is returned for the caller to close.
                wHive.Close();
            }

            return wKey;
        }

        RegistryKey GetKeyFromNode(TreeNode node)
        {
            var wPath = GetPathFromNode(node);
            var wKey = GetKeyFromPath(wPath);
            return wKey;
        }

        /// <summary>
        /// Walks the tree down along Hive and KeyPath, expanding and selecting each level. It stops
        /// at the first segment that has no single exact match.
        /// </summary>
        private void BrowseRegistryForm_Load(object sender, EventArgs e)
        {

            List<string> wPathParts = new List<string>();
            wPathParts.Add(Hive.ToString());

            if (!string.IsNullOrEmpty(KeyPath))
            {
                var wKeyParts = KeyPath.Split(new char[] { @"\"[0] });
                wPathParts.AddRange(wKeyParts);
            }

            var wThisLevelNodes = uxTree.Nodes;
            foreach (var wPathPart in wPathParts)
            {
                List<TreeNode> wMatchingNodes = new List<TreeNode>();
                foreach (TreeNode wThisLevelNode in wThisLevelNodes)
                {
                    if (wThisLevelNode.Text == wPathPart)
                    {
                        wMatchingNodes.Add(wThisLevelNode);
                    }
                }

                if (wMatchingNodes.Count != 1)
                {
                    break;
                }

                // Expand fills the children through BeforeExpand, so the next level can be
                // searched; selecting the node fills the value list for the match below.
                wMatchingNodes[0].Expand();
                uxTree.SelectedNode = wMatchingNodes[0];
                wThisLevelNodes = wMatchingNodes[0].Nodes;
            }

            // The value is preselected only when exactly one list item has that exact name.
            if ((uxTree.SelectedNode != null) && (!string.IsNullOrEmpty(this.ValueName)))
            {
                List<ListViewItem> wMatchingItems = new List<ListViewItem>();

                foreach (ListViewItem wListViewItem in uxValuesList.Items)
                {
                    if (wListViewItem.Text == ValueName)
                    {
                        wMatchingItems.Add(wListViewItem);
                    }
                }

                if (wMatchingItems.Count == 1)
                {
                    wMatchingItems[0].Selected = true;
                }
            }

        }

        /// <summary>
        /// Writes the selection back into Hive, KeyPath and ValueName on every close, Cancel
        /// included. With no node selected, this falls back to CurrentUser and an empty key path.
        /// </summary>
        private void BrowseRegistryForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (uxTree.SelectedNode != null)
            {
                var wPath = GetPathFromNode(uxTree.SelectedNode);
                var wHiveKeyString = wPath;
                if (wPath.Contains(@"\"))
                {
                    wHiveKeyString = wPath.Substring(0, wPath.IndexOf('\\'));
                }

                this.Hive = (RegistryHive)Enum.Parse(typeof(RegistryHive), wHiveKeyString);

                var wSubKeyPath = "";
                if (wPath.Contains(@"\"))
                {
                    // KeyPath keeps any trailing separator produced by GetPathFromNode.
                    wSubKeyPath = wPath.Substring(wPath.IndexOf('\\') + 1);
                }
                this.KeyPath = wSubKeyPath;
            }
            else
            {
                this.Hive = RegistryHive.CurrentUser;
                this.KeyPath = "";
            }

            if (uxValuesList.SelectedItems.Count > 0)
            {
                this.ValueName = uxValuesList.SelectedItems[0].Text;
            }
            else
            {
                this.ValueName = "";
            }
        }
    }
}
