/*
 * Pairs a PropertyDescriptor with the text to show for it in a drop-down. ToString returns that
 * text, so list controls display it, and CompareTo orders items alphabetically by it.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace ElbeRix.ScriptStudio.Core.Expressions
{
	[DebuggerDisplay( "{DisplayName}" )]
	internal class PropertyDescriptorDropDownItem : IComparable<PropertyDescriptorDropDownItem>
	{
		internal PropertyDescriptorDropDownItem(PropertyDescriptor property, string displayName)
		{
			Property = property;
			DisplayName = displayName;
		}

		private PropertyDescriptor _property;
		internal PropertyDescriptor Property
		{
			get { return _property; }
			private set	{ _property = value; }
		}

		private string _displayName;
		internal string DisplayName
		{
			get { return _displayName; }
			private set	{ _displayName = value; }
		}

		/// <summary>
		/// List controls call ToString to render items, so this is what the user sees.
		/// </summary>
		public override string ToString()
		{
			return DisplayName;
		}

		#region IComparable<PropertyDescriptorDropDownItem> Members

		public int CompareTo(PropertyDescriptorDropDownItem other)
		{
			// string.Compare here is culture-sensitive and case-sensitive, and a null other
			// throws.
			return string.Compare(this.DisplayName, other.DisplayName);
		}

		#endregion
	}
}
