/*
 * Dialog for editing an expression that will be evaluated as a given property type. Every text
 * change, and every change to the snippet's local variable list, re-evaluates the text against the
 * snippet's variables and shows either the value or the exception message. Text gets in by typing,
 * by double-clicking a grid variable or tree node, or by dragging a tree node; all non-typed paths
 * go through InsertTextIntoExpression. The closing handler detaches the snippet so that later list
 * changes no longer reach the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ElbeRix.ScriptStudio.Core.Data;
using ElbeRix.ScriptStudio.Core.Design;
using ElbeRix.ScriptStudio.Core.Exceptions;

namespace ElbeRix.ScriptStudio.Core.Expressions
{
    internal partial class EditExpressionForm : Form
    {
        private ProgramSnippet _programSnippet;
        private Type _propertyType;
        private string _propertyDisplayName;

        /// <summary>
        /// The setter moves the list-changed subscription from the old snippet to the new one and
        /// passes the snippet to the variable grid; assigning null only unhooks.
        /// </summary>
        private ProgramSnippet ProgramSnippet
        {
            get { return _programSnippet; }
            set
            {
                if (_programSnippet != null)
                    _programSnippet.LocalVariableListChanged -= new ListChangedEventHandler(ProgramSnippet_LocalVariableListChanged);
                _programSnippet = value;
                uxVariableGrid.ProgramSnippet = _programSnippet;
                if (_programSnippet != null)
                    _programSnippet.LocalVariableListChanged += new ListChangedEventHandler(ProgramSnippet_LocalVariableListChanged);
            }
        }

        private Type PropertyType
        {
            get { return _propertyType; }
            set { _propertyType = value; }
        }

        private string PropertyDisplayName
        {
            get { return _propertyDisplayName; }
            set { _propertyDisplayName = value; }
        }

        /// <summary>
        /// The dialog's result, read straight from the text box; setting it fires TextChanged and
        /// so re-evaluates.
        /// </summary>
        internal string Expression
        {
            get { return uxExpression.Text; }
            set { uxExpression.Text = value; }
        }

        public EditExpressionForm()
        {
            InitializeComponent();
            CommonConstruction();
        }

        internal EditExpressionForm(ProgramSnippet snippet, Type propertyType, string propertyDisplayName)
        {
            // InitializeComponent must run before the ProgramSnippet setter, because that setter
            // writes to uxVariableGrid.
            InitializeComponent();
            CommonConstruction();
            ProgramSnippet = snippet;
            PropertyType = propertyType;
            PropertyDisplayName = propertyDisplayName;
        }

        private void CommonConstruction()
        {
            // With the grid's own double-click behavior turned off, a double-click inserts the
            // variable's name through the handler below.
            uxVariableGrid.DisableDefaultDoubleClickBehavior = true;
            uxVariableGrid.VariableDoubleClick += new VariableEventHandler(uxVariableGrid_VariableDoubleClick);
        }

        private void EditExpressionForm_Load(object sender, EventArgs e)
        {
            // For example, display name "Count" with type Int32 gives "Count (Int32)".
            uxTitle.Text = string.Format("{0} ({1})", PropertyDisplayName, PropertyType.Name);
        }

        private void EditExpressionForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Lets go of the snippet, whose variable changes during a run would otherwise keep
            // refreshing this closed dialog; under Mono its handle is gone and Invoke throws.
            ProgramSnippet = null;
        }

        private void uxExpression_Validating(object sender, CancelEventArgs e)
        {
        }

        private void uxExpression_TextChanged(object sender, EventArgs e)
        {
            RefreshView();
        }

        private object EvaluateExpression()
        {
            // Variables of every scope are supplied, so any variable the snippet lists may be
            // referenced; exceptions propagate to RefreshView.
            return ExpressionUtility.EvaluateExpression(PropertyType, uxExpression.Text, ProgramSnippet.GetVariables(VariableScopes.All));
        }

        private bool uxVariableGrid_VariableDoubleClick(object sender, VariableEventArgs e)
        {
            InsertTextIntoExpression(uxVariableGrid.SelectedVariable.Name);

            return false;
        }

        private void uxTree_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            string text = e.Node.Text;

            // A tree label such as "^  --  Power:  x ^ y" is cut at "-- " and trimmed, so only "^"
            // is inserted; labels without the marker, such as "cast(<value>, <type>)", go in
            // whole.
            if (text.Contains("-- "))
            {
                text = text.Remove(text.IndexOf("-- "));
                text = text.Trim();
            }

            InsertTextIntoExpression(text);
        }

        private void InsertTextIntoExpression(string text)
        {
            string expression;

            // Replaces the selection and puts the caret after the new text. For example, with
            // "a+b", "a" selected and text "x", the result is "x+b" and the caret lands at 1.
            int start = uxExpression.SelectionStart;
            expression = uxExpression.Text.Remove(start, uxExpression.SelectionLength);
            expression = expression.Insert(start, text);
            uxExpression.Text = expression;
            uxExpression.Select(start + text.Length, 0);
        }

        private void ProgramSnippet_LocalVariableListChanged(object sender, ListChangedEventArgs e)
        {
            RefreshView();
        }

        private void RefreshView()
        {
            string text = "Expression";

            try
            {
                object result = EvaluateExpression();

                text = string.Format("Expression (result = '{0}')", result);
            }
            catch (Exception ex)
            {
                // Failed evaluations show their message in place of the result instead of escaping
                // the event handler.
                text = string.Format("Expression ({0})", ex.Message);
            }

            uxExpressionResult.Text = text;
        }

        private void uxTree_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // ItemDrag reads SelectedNode rather than the dragged item, which is why MouseDown
            // selects the node under the pointer first.
            if (e.Button == MouseButtons.Left && uxTree.SelectedNode != null)
            {
                TreeNode node = uxTree.SelectedNode;
                string text = node.Text;

                if (text.Contains("-- "))
                {
                    text = text.Remove(text.IndexOf("-- "));
                    text = text.Trim();
                }

                DoDragDrop(text, DragDropEffects.Copy);
            }
        }

        private void uxTree_MouseDown(object sender, MouseEventArgs e)
        {
            TreeNode node = uxTree.GetNodeAt(e.X, e.Y);

            if (node != null)
            {
                uxTree.SelectedNode = node;
            }
        }

        private void uxExpression_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;

            // Only a source offering exactly Copy with text data is accepted; for anything else
            // the effect stays None and the drop is refused.
            if (e.AllowedEffect == DragDropEffects.Copy)
            {
                string s = e.Data.GetData(DataFormats.Text) as string;

                if (s != null)
                {
                    e.Effect = DragDropEffects.Copy;
                }
            }
        }

        private void uxExpression_DragDrop(object sender, DragEventArgs e)
        {
            if (e.AllowedEffect == DragDropEffects.Copy)
            {
                string s = e.Data.GetData(DataFormats.Text) as string;

                if (s != null)
                {
                    // The text goes in at the current selection, not at the drop point.
                    InsertTextIntoExpression(s);
                }
            }
        }
    }
}
