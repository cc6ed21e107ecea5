/*
 * A dialog for editing a task's expressions as grid rows, one per expression, each pairing a
 * property's display name with its expression text. On load it builds a sorted list of the task's
 * properties that can take an expression and fills the combo column with their display names. The
 * "..." column opens a single-expression editor for one row. Closing with OK rebuilds
 * ExpressionsForEdit from the rows, mapping each display name back to its property through that
 * same list. A failure restores the previous list and keeps the dialog open; success records an
 * undo item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using ElbeRix.ScriptStudio.Core.Serialization;
using ElbeRix.ScriptStudio.Core.Tasks;

namespace ElbeRix.ScriptStudio.Core.Expressions
{
	public partial class EditExpressionCollectionForm : Form
	{
		/// <summary>
		/// Set once in the constructor; the cast there means any ITaskCore that is not a TaskCore
		/// throws InvalidCastException.
		/// </summary>
		TaskCore _taskCore = null;

		internal TaskCore TaskCore
		{
			get
			{
				return this._taskCore;
			}
			private set
			{
				this._taskCore = value;
			}
		}

		/// <summary>
		/// Rebuilt on every populate call; GetDropDownItemFromText searches it, so row names
		/// resolve against the latest build.
		/// </summary>
		List<PropertyDescriptorDropDownItem> DropDownItems
		{
			get
			{
				return this._dropDownItems;
			}
		}
		List<PropertyDescriptorDropDownItem> _dropDownItems = new List<PropertyDescriptorDropDownItem>();

		public EditExpressionCollectionForm( ITaskCore taskCore )
		{
			this.InitializeComponent();
			this.TaskCore = (TaskCore) taskCore;
		}

		private void EditExpressionCollectionForm_Load( object sender, EventArgs e )
		{
			// Runs before rows are added so the combo column already holds the names those rows
			// display.
			this.PopulatePropertyDropDownItems();
			// Rows are read from Expressions, while the close handler writes ExpressionsForEdit.
			foreach ( Expression expression in this.TaskCore.Expressions )
			{
				this.uxGrid.Rows.Add( expression.DisplayName, expression.ExpressionText );
			}
		}

		private void PopulatePropertyDropDownItems()
		{
			this.PopulatePropertyDropDownItems( -1 );
		}

		/// <summary>
		/// Clears and refills both the list and the combo items, so repeated mouse-downs never
		/// duplicate entries.
		/// </summary>
		private void PopulatePropertyDropDownItems( int rowIndex )
		{
			this.DropDownItems.Clear();

			PropertyDescriptorCollection pdc = this.TaskCore.PropertiesThatCanHaveAnExpression;
			foreach ( PropertyDescriptor oldPd in pdc )
			{
				// Falls back to the descriptor's Name when the attribute is missing or empty, e.g.
				// a property "RetryCount" with [DisplayName("Retry Count")] shows "Retry Count",
				// and without the attribute shows "RetryCount".
				string displayName = oldPd.Name;
				DisplayNameAttribute dnAttr = oldPd.Attributes[typeof( DisplayNameAttribute )] as DisplayNameAttribute;
				if ( dnAttr != null && !string.IsNullOrEmpty( dnAttr.DisplayName ) )
				{
					displayName = dnAttr.DisplayName;
				}
				PropertyDescriptorDropDownItem newPd = new PropertyDescriptorDropDownItem( oldPd, displayName );
				this.DropDownItems.Add( newPd );
			}
			// List.Sort uses the items' own default comparison, which sets the combo order.
			this.DropDownItems.Sort();
			this.uxProperty.Items.Clear();

			for ( int i = 0; i < this.DropDownItems.Count; i++ )
			{
				PropertyDescriptorDropDownItem pd = (PropertyDescriptorDropDownItem) this.DropDownItems[i];

				bool mustAdd = true;

				if ( mustAdd )
				{
					// The combo stores only the display string, so a cell's value is that text and
					// must be mapped back through GetDropDownItemFromText.
					this.uxProperty.Items.Add( pd.DisplayName );
				}
			}
		}

		private void EditExpressionCollectionForm_FormClosing( object sender, FormClosingEventArgs e )
		{
			// Only an OK close writes anything; Cancel or the close box leaves ExpressionsForEdit
			// as it was.
			if ( this.DialogResult == DialogResult.OK )
			{
				// The serialized copy is taken before Clear, so it still holds the old expressions
				// for both the rollback and the undo item.
				ExpressionCollection undo = ProgramSerialization.Clone( this.TaskCore.ExpressionsForEdit );

				this.TaskCore.ExpressionsForEdit.Clear();

				foreach ( DataGridViewRow row in this.uxGrid.Rows )
				{
					string displayName = row.Cells[this.uxProperty.Name].Value as string;
					// Skips rows with no property chosen, including the grid's empty new row, even
					// if they hold expression text.
					if ( string.IsNullOrEmpty( displayName ) ) continue;
					PropertyDescriptorDropDownItem dropDownItem = this.GetDropDownItemFromText( displayName );
					string expressionText = row.Cells[this.uxExpression.Name].Value as string;
					Expression expression = new Expression( dropDownItem.Property, expressionText );
					try
					{
						this.TaskCore.ExpressionsForEdit.Add( expression );
					}
					catch ( Flee.PublicTypes.ExpressionCompileException exc )
					{
						// An undefined-name error is neither reported nor a reason to keep the
						// dialog open; every other reason shows its message. The loop goes on, so
						// several bad rows give several messages.
						if ( exc.Reason != Flee.PublicTypes.CompileExceptionReason.UndefinedName )
						{
							MessageBox.Show( "The expression is invalid for the following reason: " + exc.Message, "Edit Expression", MessageBoxButtons.OK, MessageBoxIcon.Error );
							e.Cancel = true;
						}
					}
					catch ( ArgumentNullException exc )
					{
						// Only a null text rejected from Flee is reported; any other
						// ArgumentNullException is rethrown out of FormClosing.
						if ( exc.Source.Contains( "Flee" ) && expressionText == null )
						{
							MessageBox.Show( string.Format( "The expression for property {0} is empty.  You must provide a valid expression.", dropDownItem.DisplayName ), "Edit Expression", MessageBoxButtons.OK, MessageBoxIcon.Error );
							e.Cancel = true;
						}
						else
						{
							throw;
						}
					}
				}

				// A rejected close puts the previous expressions back and records nothing; the
				// dialog stays open with the rows as they were.
				if ( e.Cancel )
				{
					this.TaskCore.ExpressionsForEdit = undo;
				}
				else
				{
					// Passes the old copy and the new list with the handler named by string, so
					// undo can swap between them.
					this.TaskCore.AddUndoItem( "Expressions Changed", this.TaskCore, "UndoExpressionsChanged", undo, this.TaskCore.ExpressionsForEdit );
				}
			}
		}

		private void uxGrid_CellContentClick( object sender, DataGridViewCellEventArgs e )
		{
			// Only the "..." button column opens the single-expression editor; other cell clicks
			// and its header are ignored.
			if ( e.RowIndex >= 0 && this.uxGrid.Columns[e.ColumnIndex].Name == this.uxEditExpression.Name )
			{
				string s = this.uxGrid.Rows[e.RowIndex].Cells[this.uxProperty.Name].Value as string;
				if ( !string.IsNullOrEmpty( s ) )
				{
					PropertyDescriptorDropDownItem dropDownItem = this.GetDropDownItemFromText( s );
					// The editor gets the snippet, the property's type and its display name to
					// check the expression against.
					EditExpressionForm expressionForm = new EditExpressionForm( this.TaskCore.ParentSnippet, dropDownItem.Property.PropertyType, dropDownItem.Property.DisplayName );
					expressionForm.Expression = this.uxGrid.Rows[e.RowIndex].Cells[this.uxExpression.Name].Value as string;
					DialogResult dr = expressionForm.ShowDialog();
					// Only OK writes back, and only to the grid cell; the task changes when this
					// dialog itself closes with OK.
					if ( dr == DialogResult.OK )
					{
						this.uxGrid.Rows[e.RowIndex].Cells[this.uxExpression.Name].Value = expressionForm.Expression;
					}
				}
				else
				{
					MessageBox.Show( "You must select a property in the Property column before you can edit the property's expression.", "Edit Property Expression", MessageBoxButtons.OK, MessageBoxIcon.Error );
				}
			}
		}

		/// <summary>
		/// Linear search for the first exact, case-sensitive match; returns null when no item has
		/// that text.
		/// </summary>
		PropertyDescriptorDropDownItem GetDropDownItemFromText( string text )
		{
			PropertyDescriptorDropDownItem retValue = null;
			foreach ( PropertyDescriptorDropDownItem pddi in this.DropDownItems )
			{
				if ( pddi.DisplayName == text )
				{
					retValue = pddi;
					break;
				}
			}
			return retValue;
		}

		private void uxGrid_CellMouseDown( object sender, DataGridViewCellMouseEventArgs e )
		{
			// Mono opens the cell's combo editor before this event and, on a rebuilt list, looks
			// up the editor's selection, throwing while nothing is selected; the open editor
			// already holds the list.
			if ( e.ColumnIndex >= 0 && this.uxGrid.Columns[e.ColumnIndex].Name == this.uxProperty.Name && !this.uxGrid.IsCurrentCellInEditMode )
			{
				// Rebuilds the list from the task's current properties before the combo opens.
				this.PopulatePropertyDropDownItems( e.RowIndex );
			}
		}

		private void uxDelete_Click( object sender, EventArgs e )
		{
			// Rows are gathered first, because removing them inside the loop would change
			// SelectedCells while it is being enumerated.
			List<DataGridViewRow> rowsToBeDeleted = new List<DataGridViewRow>();

			// A row with several selected cells is collected once.
			foreach ( DataGridViewCell cell in this.uxGrid.SelectedCells )
			{
				DataGridViewRow row = this.uxGrid.Rows[cell.RowIndex];
				// The grid cannot remove its uncommitted new row, so it is left out.
				if ( !row.IsNewRow && !rowsToBeDeleted.Contains( row ) )
				{
					rowsToBeDeleted.Add( row );
				}
			}

			foreach ( DataGridViewRow row in rowsToBeDeleted )
			{
				this.uxGrid.Rows.Remove( row );
			}
		}

		/// <summary>
		/// Handling the event, even with no body, stops the grid from showing its default error
		/// dialog, for example when a cell value is not in the combo's items.
		/// </summary>
		private void uxGrid_DataError( object sender, DataGridViewDataErrorEventArgs e )
		{
		}
	}
}
