/*
 * Fills a tree view with task types found by loading every .dll and .exe in the executing
 * assembly's folder and its subfolders, then sorts the tree. Each type is filed under the
 * backslash-separated TreePath from a throwaway instance, and the type's display name becomes a
 * leaf whose Tag holds the Type. Dragging such a leaf with the left button starts a copy drag that
 * carries the Type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using ElbeRix.ScriptStudio.Core.Tasks;

namespace ElbeRix.ScriptStudio.Core.Design
{
    /// <summary>
    /// This toolbox holds tasks which can be dragged over to the associated design surface or read only surface and run there.
    /// </summary>
    public class Toolbox : UserControl
    {
        /// <summary>
        /// Creates a new tasktree.
        /// </summary>
        public Toolbox()
        {
            InitializeComponent();
            CommonConstructor();
        }

        /// <summary>
        /// Performs the common constructor tasks for this class.
        /// </summary>
        private void CommonConstructor()
        {
            // Runs in the constructor, so every folder scan and assembly load happens when the
            // control is created.
            GatherTaskList();
            this.uxTreeView.Sort();
        }

        private void GatherTaskList()
        {
            string initialPath = Assembly.GetExecutingAssembly().Location;
            initialPath = Path.GetDirectoryName(initialPath);

            List<String> fileList = new List<string>();
            // All subfolders are searched, so a file reached twice is never expected; any loadable
            // assembly found is scanned.
            fileList.AddRange(Directory.GetFiles(initialPath, "*.dll", SearchOption.AllDirectories));
            fileList.AddRange(Directory.GetFiles(initialPath, "*.exe", SearchOption.AllDirectories));

            foreach (string file in fileList)
            {
                try
                {
                    Assembly assembly = Assembly.LoadFile(file);
                    foreach (Type assemblyType in assembly.GetTypes())
                    {
                        // GetInterface matches by the interface's simple name, so any interface
                        // named like ITaskImplementation qualifies.
                        Type isTask = assemblyType.GetInterface(typeof(ITaskImplementation).Name);
                        if (isTask != null)
                        {
                            if (!assemblyType.IsAbstract)
                            {
                                // TaskCore itself and any class derived from it are left out of
                                // the tree, as are abstract types.
                                if (assemblyType != typeof(TaskCore))
                                {
                                    if (!assemblyType.IsSubclassOf(typeof(TaskCore)))
                                    {
                                        // Needs a public parameterless constructor; the instance
                                        // is used only to read TaskTypeName and TreePath.
                                        ITaskImplementation instantiatedImplementation = Activator.CreateInstance(assemblyType) as ITaskImplementation;

                                        // A TreePath of "None", in any letter case, keeps the type
                                        // out of the tree.
                                        if (String.Compare(instantiatedImplementation.TreePath, "None", true) != 0)
                                        {
                                            AddTreeTask(assemblyType, instantiatedImplementation.TaskTypeName, instantiatedImplementation.TreePath, null);
                                        }
                                    }
                                }

                            }
                        }
                    }

                }
                catch (BadImageFormatException)
                {
                    // we have to try, because not all files in the path are scriptstudio assemblies
                }
                catch (ReflectionTypeLoadException)
                {
                    // fails on assemblies that are refering to another assembly which is not part of the 
                    // same subdirectory of this applications executing location, so we ignore it
                }
            }
        }

        /// <summary>
        /// Walks the path one backslash-separated segment per call, finding or creating a node for
        /// each segment. For "Files\Copy" and display name "Copy file", the first call takes
        /// "Files" at the top level and recurses with "Copy" under it; the second call sees the
        /// segment equals the remaining path and adds "Copy file" under "Copy". Names are matched
        /// case-insensitively, so "files" reuses "Files"; the same path and display name added
        /// twice give two leaves.
        /// </summary>
        private void AddTreeTask(Type type, String displayName, String path, TreeNode parentNode)
        {
            String treeNodeName;

            if (path.Contains(@"\"))
            {
                treeNodeName = path.Substring(0, path.IndexOf('\\'));
            }
            else
            {
                treeNodeName = path;
            }

            // Top-level nodes are searched when no parent is given.
            TreeNodeCollection referToCollection = this.uxTreeView.Nodes;
            if (parentNode != null)
                referToCollection = parentNode.Nodes;

            bool foundNode = false;
            foreach (TreeNode node in referToCollection)
            {
                if (String.Compare(node.Text, treeNodeName, true) == 0)
                {
                    parentNode = node;
                    foundNode = true;
                    break;
                }
            }

            if (!foundNode)
            {
                // The new node goes into the same collection that was just searched.
                if (parentNode == null)
                {
                    parentNode = this.uxTreeView.Nodes.Add(treeNodeName);
                }
                else
                {
                    parentNode = parentNode.Nodes.Add(treeNodeName);
                }
            }

            // A remaining backslash means more segments follow; otherwise this segment is the last
            // folder and receives the leaf.
            if (treeNodeName != path)
            {
                AddTreeTask(type, displayName, path.Substring(path.IndexOf('\\') + 1), parentNode);
            }
            else
            {
                TreeNode typeNode = parentNode.Nodes.Add(displayName);
                typeNode.Tag = type;
            }
        }

        private void uxTreeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Only the left button starts a drag, and only from nodes whose Tag is a Type, so
            // folder nodes cannot be dragged.
            if (e.Button == MouseButtons.Left && this.uxTreeView.SelectedNode != null)
            {
                TreeNode selectedNode = this.uxTreeView.SelectedNode;
                Type selectedType = selectedNode.Tag as Type;
                
                if (selectedType != null)
                    this.DoDragDrop(selectedType, DragDropEffects.Copy);
            }
        }

        private void uxTreeView_MouseDown(object sender, MouseEventArgs e)
        {
            // Selecting on mouse-down makes SelectedNode match the node under the pointer before
            // ItemDrag reads it; right clicks select too.
            TreeNode selectedNode = this.uxTreeView.GetNodeAt(e.X, e.Y);
            if (selectedNode != null)
                this.uxTreeView.SelectedNode = selectedNode;
        }

        #region Windows generated code

        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.uxTreeView = new System.Windows.Forms.TreeView();
            this.SuspendLayout();
            // 
            // uxTreeView
            // 
            this.uxTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uxTreeView.Location = new System.Drawing.Point(0, 0);
            this.uxTreeView.Name = "uxTreeView";
            this.uxTreeView.Size = new System.Drawing.Size(150, 150);
            this.uxTreeView.TabIndex = 0;
            this.uxTreeView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.uxTreeView_ItemDrag);
            this.uxTreeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.uxTreeView_MouseDown);
            // 
            // TaskTree
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uxTreeView);
            this.Name = "TaskTree";
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Folder nodes have no Tag; leaf nodes carry the task Type that a drag hands over.
        /// </summary>
        private TreeView uxTreeView;

        #endregion Component Designer generated code

        #endregion Windows generated code
    }
}
