/*
 * A bindable list of Variable objects with name lookup and property-based sorting. Lookup and
 * Contains scan the list linearly, comparing names by exact, case-sensitive equality. Sorting
 * copies the items, sorts the copy with PropertyComparer on the chosen property, then removes and
 * re-adds each item, so bound controls see a ListChanged event for every move. Sort(string,
 * direction) turns a property name into a PropertyDescriptor and then goes down the same path that
 * data binding uses.
 */
using System;
using System.ComponentModel;
using ElbeRix.ScriptStudio.Core.Serialization;
using System.Security.Permissions;
using System.Collections.Generic;

namespace ElbeRix.ScriptStudio.Core.Expressions
{
    /// <summary>
    /// Manages retrieval for variables. You can make changes directly to the variable as it returns it by reference.
    /// </summary>
	[Serializable()]
	public class VariableCollection : BindingList<Variable>
	{
		const string _version = "1";

		/// <summary>
		/// Returns the first variable whose name matches exactly, or null when none does; lookups
		/// are case-sensitive, so "Count" does not find "count".
		/// </summary>
		public Variable this[string name]
		{
			get
			{
				Variable variable = null;
				foreach (Variable variableInCollection in this)
				{
					if (variableInCollection.Name == name)
					{
						variable = variableInCollection;
						break;
					}
				}
				return variable;
			}
		} 

		#region Sorting Support
		private ListSortDirection _sortDirection;
		private ListSortDirection SortDirection
		{
			get { return _sortDirection; }
			set { _sortDirection = value; }
		}
		
		protected override bool SupportsSortingCore
		{
			get { return true; }
		}

		/// <summary>
		/// BindingList has no in-place sort, so the sorted copy is written back by removing each
		/// item and appending it in sorted order. With three items that is three removals and three
		/// additions, each raising ListChanged.
		/// </summary>
		protected override void ApplySortCore(System.ComponentModel.PropertyDescriptor property, ListSortDirection direction)
		{
			List<Variable> toBeSorted = new List<Variable>(this);
			PropertyComparer<Variable> comparer = new PropertyComparer<Variable>(property.Name, direction);
			toBeSorted.Sort(new PropertyComparer<Variable>(property.Name, direction));
			// Recorded so that SortDirectionCore can report the direction of the last sort.
			SortDirection = direction;

			foreach (Variable entry in toBeSorted)
			{
				base.Remove(entry);
			}
			foreach (Variable entry in toBeSorted)
			{
				base.Add(entry);
			}			
		}

		protected override System.ComponentModel.ListSortDirection SortDirectionCore
		{
			get { return SortDirection; }
		}

		protected override bool IsSortedCore
		{
			get { return base.IsSortedCore; }
		}

		protected override void RemoveSortCore()
		{
			base.RemoveSortCore();
		}

		protected override System.ComponentModel.PropertyDescriptor SortPropertyCore
		{
			get { return base.SortPropertyCore; }
		}

		/// <summary>
		/// Matches the property name exactly against Variable's public properties, for example
		/// Sort("Name", ListSortDirection.Ascending). An unknown name throws
		/// ArgumentOutOfRangeException before the list changes.
		/// </summary>
		public void Sort(string property, ListSortDirection direction)
		{
			PropertyDescriptorCollection propertyDescriptors = TypeDescriptor.GetProperties(typeof(Variable));
			PropertyDescriptor propertyDescriptorForSorting = null;
			foreach (PropertyDescriptor descriptor in propertyDescriptors)
			{
				if (descriptor.Name == property)
				{
					propertyDescriptorForSorting = descriptor;
					break;
				}
			}
			if (propertyDescriptorForSorting != null)
			{
				this.ApplySortCore(propertyDescriptorForSorting, direction);
			}
			else
				throw new ArgumentOutOfRangeException("property", property, "There is no property in type Variable with the name '" + property + "'.");
		}
		
		#endregion
		/// <summary>
		/// This method checks if the variable name is already in use
		/// </summary>
		public bool Contains(string variableName)
		{
			// Uses the same exact, case-sensitive comparison as the string indexer.
			bool result = false;
			foreach (Variable variableInCollection in this)
			{
				if (variableInCollection.Name == variableName)
				{
					result = true; 
					break;
				}
			}			
			return result;
		}
	}
}
