/*
 * Shows the container tasks of the referenced design surface's program as a tree and keeps the
 * tree in step with that surface. The property setter moves three event subscriptions from the old
 * surface to the new one. Each of those events rebuilds the tree and reselects a node through
 * RefreshView. Clicking a node hands its container task to the surface, but mouse selection is
 * cancelled, so the highlighted node is only set from code. Setting the surface to null hides the
 * control.
 */
using System;
using System.Windows.Forms;
using ElbeRix.ScriptStudio.Core.Design;
using ElbeRix.ScriptStudio.Core.Data;
using System.IO;
using ElbeRix.ScriptStudio.Core.Tasks;
using System.ComponentModel;

namespace ElbeRix.ScriptStudio.Core.Navigation
{
    internal partial class ContainerTree : UserControl
    {
        private DesignSurface _referencedDesignSurface;
        public DesignSurface ReferencedDesignSurface
        {
            get { return _referencedDesignSurface; }
            set
            {
                // Handlers must leave the old surface first, or its events would keep rebuilding
                // this tree; removing a newly created delegate works because delegates compare
                // equal by target and method.
                if (_referencedDesignSurface != null)
                {
                    _referencedDesignSurface.ProgramSnippetChanged -= new EventHandler(ReferencedDesignSurface_ProgramSnippetChanged);
                    _referencedDesignSurface.Program.FunctionListChanged -= new ListChangedEventHandler(Program_FunctionListChanged);
                    _referencedDesignSurface.uxContainedDesignSurface.TaskAdded -= new TaskEventHandler(uxContainedDesignSurface_TaskAdded);
                }

                _referencedDesignSurface = value;

                if (_referencedDesignSurface != null)
                {
                    _referencedDesignSurface.ProgramSnippetChanged += new EventHandler(ReferencedDesignSurface_ProgramSnippetChanged);
                    _referencedDesignSurface.Program.FunctionListChanged += new ListChangedEventHandler(Program_FunctionListChanged);
                    _referencedDesignSurface.uxContainedDesignSurface.TaskAdded += new TaskEventHandler(uxContainedDesignSurface_TaskAdded);
                    // Handlers are only attached when a surface is set, so RefreshView, which
                    // reads the surface without a null check, runs only while one is present.
                    Visible = true;
                    RefreshView(true);
                }
                else
                    Visible = false;
            }
        }

        public ContainerTree()
        {
            InitializeComponent();
        }

        public ContainerTree(DesignSurface referencedDesignSurface)
        {
            InitializeComponent();

            ReferencedDesignSurface = referencedDesignSurface;
        }

        private void ReferencedDesignSurface_ProgramSnippetChanged(object sender, EventArgs e)
        {
            RefreshView(true);
        }

        private void Program_FunctionListChanged(object sender, ListChangedEventArgs e)
        {
            RefreshView(true);
        }

        private void uxContainedDesignSurface_TaskAdded(object sender, ElbeRix.ScriptStudio.Core.TaskEventArgs e)
        {
            RefreshView(true);
        }

        /// <summary>
        /// Every caller passes true, so the tree is always cleared and rebuilt before a node is
        /// selected; with false only the selection would be redone.
        /// </summary>
        private void RefreshView(bool rebuildTree)
        {
            if (rebuildTree)
            {
                uxTreeView.Nodes.Clear();
                AddTreeNodesFromSnippet(ReferencedDesignSurface.Program.ProgramSnippet, null);
                uxTreeView.ExpandAll();
            }

            UserFunction uFunc = ReferencedDesignSurface.ProgramSnippet as UserFunction;

            if (uFunc != null)
            {
                // Highlight the tree node of the user function container task.
                uxTreeView.SuspendLayout();
                SelectProperNode(uxTreeView.Nodes);
                uxTreeView.ResumeLayout();
            }
            else
            {
                // For any other snippet the first node, the file-named root, is selected if the
                // tree has one.
                if (uxTreeView.Nodes.Count > 0)
                {
                    uxTreeView.SelectedNode = uxTreeView.Nodes[0];
                }
            }
        }

        /// <summary>
        /// Only container tasks become nodes, and recursion follows each one's ChildSnippet;
        /// non-container tasks are skipped. Top-level containers hang under a single root node,
        /// which is created for the first one found and labelled with the file name, or "Root" when
        /// that is empty. They show as "Name (ID)", while nested containers show only their name. A
        /// program with no container tasks leaves the tree empty.
        /// </summary>
        private void AddTreeNodesFromSnippet(IProgramSnippet snippet, TreeNode parentNode)
        {
            TaskCore taskCore = null;
            ContainerTaskCore containerTaskCore = null;
            TreeNode newTreeNode = null;

            foreach (ITaskCore tC in snippet.Tasks)
            {
                // The hard cast throws InvalidCastException for any task that is not a TaskCore.
                taskCore = (TaskCore)tC;
                containerTaskCore = taskCore as ContainerTaskCore;

                if (containerTaskCore != null)
                {
                    newTreeNode = null;

                    if (parentNode == null)
                    {
                        TreeNode rootNode = null;
                        if (uxTreeView.Nodes.Count == 0)
                        {
                            string treeNodeText = Path.GetFileName(ReferencedDesignSurface.Filename);
                            if (string.IsNullOrEmpty(treeNodeText))
                                treeNodeText = "Root";
                            rootNode = uxTreeView.Nodes.Add(treeNodeText);
                            // A null Tag marks the root, so clicking it hands null to the surface
                            // as the parent container.
                            rootNode.Tag = null;
                        }
                        else
                        {
                            rootNode = uxTreeView.Nodes[0];
                        }
                        string nodeText = string.Format("{0} ({1})", containerTaskCore.TaskInstanceName, containerTaskCore.ID);
                        newTreeNode = rootNode.Nodes.Add(nodeText);
                    }
                    else
                    {
                        newTreeNode = parentNode.Nodes.Add(containerTaskCore.TaskInstanceName);
                    }

                    newTreeNode.Tag = containerTaskCore;
                    AddTreeNodesFromSnippet(containerTaskCore.ChildSnippet, newTreeNode);
                }
            }
        }

        /// <summary>
        /// Depth-first search for the node tagged with the contained surface's parent container; a
        /// true result stops the loops at every level above. With no parent container the root node
        /// is chosen.
        /// </summary>
        private bool SelectProperNode(TreeNodeCollection nodes)
        {
            bool result = false;
            ContainerTaskCore containerTaskCore = ReferencedDesignSurface.uxContainedDesignSurface.ParentContainerTask;

            if (containerTaskCore == null)
            {
                uxTreeView.SelectedNode = uxTreeView.Nodes[0];
                result = true;
            }
            else
            {
                ContainerTaskCore currentContainer = null;

                foreach (TreeNode tn in nodes)
                {
                    currentContainer = tn.Tag as ContainerTaskCore;

                    if (currentContainer != null && currentContainer == containerTaskCore)
                    {
                        uxTreeView.SelectedNode = tn;
                        tn.EnsureVisible();
                        result = true;
                        break;
                    }

                    // Children are searched before the next sibling, e.g. a match under the first
                    // top-level container is found before the second container is checked.
                    result = SelectProperNode(tn.Nodes);
                    if (result) break;
                }
            }

            return result;
        }

        /// <summary>
        /// Only the surface is changed here; the node highlight is left to RefreshView because
        /// BeforeSelect cancels mouse selection.
        /// </summary>
        private void uxTreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            ContainerTaskCore func = e.Node.Tag as ContainerTaskCore;
            ReferencedDesignSurface.ParentContainerTask = func;
        }

        private void uxTreeView_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            if (e.Action == TreeViewAction.ByMouse)
            {
                e.Cancel = true;
            }
        }
    }
}
