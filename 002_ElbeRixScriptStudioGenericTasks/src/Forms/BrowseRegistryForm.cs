/*
 * A modal browser for registry keys and values. The caller sets Hive, KeyPath and ValueName before
 * showing the form and reads the same properties after it closes. The tree starts with one node
 * per hive, each holding a "Dummy" child. Expanding a node replaces that placeholder with its
 * sorted subkeys, and each subkey gets its own placeholder, so keys are read only when opened. A
 * node maps to a registry key by joining the node texts into a path whose first part names a
 * RegistryHive member. Load walks down to the preset key, and FormClosing writes the selection
 * back.
 */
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
        /// <summary>
        /// Input before the form is shown and output after it closes. FormClosing overwrites it and
        /// falls back to CurrentUser when no node is selected.
        /// </summary>
        RegistryHive _hive;
        public RegistryHive Hive
        {
            get { return _hive; }
            set { _hive = value; }
        }

        /// <summary>
        /// The subkey path below Hive, with backslash separators such as "Software\X"; an empty
        /// string means the hive itself.
        /// </summary>
        string _keyPath;
        public string KeyPath
        {
            get { return _keyPath; }
            set { _keyPath = value; }
        }

        /// <summary>
        /// After the form closes, an empty string means no value was selected.
        /// </summary>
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
                
       
        private void uxTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Cleared first, so a key that cannot be read leaves an empty list rather than the
            // previous key's values.
            uxValuesList.Items.Clear();
            var key = GetKeyFromNode(e.Node);
            // A key that has vanished or cannot be read shows no values.
            if (key == null)
            {
                return;
            }
            var valueNames = key.GetValueNames();

            foreach (var valueName in valueNames)
            {
                var item = uxValuesList.Items.Add(valueName);
                // Image 1 marks values, while tree nodes use image 0.
                item.ImageIndex = 1;

                var valueKind = key.GetValueKind(valueName);
                item.SubItems.Add(valueKind.ToString());
            }

            // Releases the key opened by GetKeyFromNode, which opens a fresh key on every call.
            key.Close();
        }

        private void uxTree_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            // Only a node whose sole child is the placeholder is still unloaded; once loaded, the
            // test fails and subkeys are not read again.
            if ((e.Node.Nodes.Count == 1) && (e.Node.Nodes[0].Text == "Dummy"))
            {
                // The placeholder is removed before the key is read, so a key that cannot be
                // opened expands to no children.
                e.Node.Nodes[0].Remove();
                var key = GetKeyFromNode(e.Node);
                // A key that has vanished or cannot be read has no subkeys to show.
                if (key == null)
                {
                    return;
                }
                var subKeyNames = key.GetSubKeyNames();

                List<string> sortedSubKeyNames = new List<string>(subKeyNames);
                sortedSubKeyNames.Sort();

                foreach (var subKeyName in sortedSubKeyNames)
                {
                    var node = e.Node.Nodes.Add(subKeyName);
                    // The placeholder child shows an expand mark and lets this subkey load on
                    // demand.
                    node.Nodes.Add("Dummy");
                }

                key.Close();
            }
        }

        /// <summary>
        /// Builds a path from the root down, for example CurrentUser, Software and X give
        /// "CurrentUser\Software\X", with registry separators on every platform.
        /// </summary>
        string GetPathFromNode(TreeNode node)
        {
            string path = "";
            for (var i = node; i != null; i = i.Parent)
            {
                // Each step prepends the parent's text, so the hive name ends up first.
                path = (path.Length == 0) ? i.Text : i.Text + @"\" + path;
            }

            return path;
        }

        RegistryKey GetKeyFromPath(string path)
        {
            var hiveKeyString = path;
            if (path.Contains(@"\"))
            {
                hiveKeyString = path.Substring(0, path.IndexOf('\\'));
            }

            // The text must match a RegistryHive member name exactly, otherwise Enum.Parse throws
            // ArgumentException; this is why the root nodes carry member names.
            var hiveKey = (RegistryHive)Enum.Parse(typeof(RegistryHive), hiveKeyString);

            var hive = RegistryTask.GetKeyFromHive(hiveKey);

            var subKeyPath = "";
            if (path.Contains(@"\"))
            {
                // For example, "CurrentUser\Software\X" gives "Software\X".
                subKeyPath = path.Substring(path.IndexOf('\\') + 1);
            }

            var key = hive;
            // With no subkey, the open hive key itself is returned and the caller closes it.
            if (subKeyPath.Length > 0)
            {
                try
                {
                    key = hive.OpenSubKey(subKeyPath);
                }
                catch (System.Security.SecurityException)
                {
                    // A key the user may not read is treated as one that cannot be opened.
                    key = null;
                }
                // The hive key is closed whether or not the subkey opened; only the returned
                // subkey stays open.
                hive.Close();
            }

            return key;
        }

        RegistryKey GetKeyFromNode(TreeNode node)
        {
            var path = GetPathFromNode(node);
            return GetKeyFromPath(path);
        }

        private void BrowseRegistryForm_Load(object sender, EventArgs e)
        {

            // For example, Hive CurrentUser and KeyPath "Software\X" give the parts CurrentUser,
            // Software and X.
            List<string> pathParts = new List<string>();
            pathParts.Add(Hive.ToString());

            if (!string.IsNullOrEmpty(KeyPath))
            {
                var keyParts = KeyPath.Split(new char[] { @"\"[0] });
                pathParts.AddRange(keyParts);
            }

            var thisLevelNodes = uxTree.Nodes;
            foreach (var pathPart in pathParts)
            {
                List<TreeNode> matchingNodes = new List<TreeNode>();
                foreach (TreeNode thisLevelNode in thisLevelNodes)
                {
                    if (thisLevelNode.Text == pathPart)
                    {
                        matchingNodes.Add(thisLevelNode);
                    }
                }

                // No match, or more than one, stops the walk and leaves the deepest matched node
                // selected.
                if (matchingNodes.Count != 1)
                {
                    break;
                }

                // Expand raises BeforeExpand, which loads the children searched on the next pass.
                // Selecting the node raises AfterSelect, which fills the value list that the
                // ValueName lookup below depends on.
                matchingNodes[0].Expand();
                uxTree.SelectedNode = matchingNodes[0];
                thisLevelNodes = matchingNodes[0].Nodes;
            }

            if ((uxTree.SelectedNode != null) && (!string.IsNullOrEmpty(this.ValueName)))
            {
                List<ListViewItem> matchingItems = new List<ListViewItem>();

                foreach (ListViewItem listViewItem in uxValuesList.Items)
                {
                    if (listViewItem.Text == ValueName)
                    {
                        matchingItems.Add(listViewItem);
                    }
                }

                if (matchingItems.Count == 1)
                {
                    matchingItems[0].Selected = true;
                }
            }

        }

        private void BrowseRegistryForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on OK and Cancel alike, so all three properties always reflect the selection at
            // close.
            if (uxTree.SelectedNode != null)
            {
                var path = GetPathFromNode(uxTree.SelectedNode);
                var hiveKeyString = path;
                if (path.Contains(@"\"))
                {
                    hiveKeyString = path.Substring(0, path.IndexOf('\\'));
                }

                // The path is split the same way as in GetKeyFromPath: the hive name comes before
                // the first separator and the subkey path after it.
                this.Hive = (RegistryHive)Enum.Parse(typeof(RegistryHive), hiveKeyString);

                var subKeyPath = "";
                if (path.Contains(@"\"))
                {
                    subKeyPath = path.Substring(path.IndexOf('\\') + 1);
                }
                this.KeyPath = subKeyPath;
            }
            else
            {
                this.Hive = RegistryHive.CurrentUser;
                this.KeyPath = "";
            }

            if (uxValuesList.SelectedItems.Count > 0)
            {
                // Only the first selected value is reported.
                this.ValueName = uxValuesList.SelectedItems[0].Text;
            }
            else
            {
                this.ValueName = "";
            }
        }
    }
}
