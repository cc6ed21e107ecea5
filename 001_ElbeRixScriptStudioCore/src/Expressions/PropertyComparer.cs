/*
 * Compares two instances of T by the value of one public property found by reflection, so a list
 * can be sorted on a property chosen by name at runtime; descending order is obtained by swapping
 * the arguments.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;
using System.Reflection;

namespace ElbeRix.ScriptStudio.Core.Expressions
{
	public class PropertyComparer<T> : IComparer<T>
	{
		private PropertyInfo _property;
		private PropertyInfo Property
		{
			get { return _property; }
			set	{ _property = value; }
		}

		private ListSortDirection _sortDirection;
		private ListSortDirection SortDirection
		{
			get { return _sortDirection; }
			set	{ _sortDirection = value; }
		}

		public PropertyComparer(string sortProperty, ListSortDirection sortDirection)
		{
			// If T has no public property with this exact name, _property stays null and every
			// later Compare call throws.
			_property = typeof(T).GetProperty(sortProperty);
			_sortDirection = sortDirection;			
		}

		public int Compare(T x, T y)
		{			
			object valueX = Property.GetValue(x, null);
			object valueY = Property.GetValue(y, null);

			// Comparer.Default uses IComparable on the values and orders null before any non-null
			// value; for example, with Ascending, 2 vs 5 gives a negative result, and with
			// Descending a positive one.
			if (SortDirection == ListSortDirection.Ascending)
				return Comparer.Default.Compare(valueX, valueY);
			else
				return Comparer.Default.Compare(valueY, valueX);
		}
	}
}
