/*
 * A BindingList of Expression objects that reports change notification as supported; the internal
 * constructor limits creation to this assembly.
 */
using System;
using System.ComponentModel;
using ElbeRix.ScriptStudio.Core.Serialization;
using ElbeRix.ScriptStudio.Core.Tasks;

namespace ElbeRix.ScriptStudio.Core.Expressions
{
	[Serializable]
	public class ExpressionCollection : BindingList<Expression>
    {
		const string _version = "1";

		internal ExpressionCollection()
		{
			this.CommonConstructor();
		}
		private void CommonConstructor()
		{
		}

		protected override void RemoveItem( int index )
		{
			base.RemoveItem( index );
		}

		protected override bool SupportsChangeNotificationCore
		{
			get
			{
				return true;
			}
		}
	}
}
