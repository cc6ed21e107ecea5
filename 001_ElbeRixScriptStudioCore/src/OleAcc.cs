/*
 * Imports Oleacc's call that gets a window's accessible object from a window handle, an object ID
 * and an interface ID.
 */
using System;
using System.Runtime.InteropServices;

namespace ElbeRix.ScriptStudio.Core
{	
	internal class OleAcc
	{
		[DllImport("Oleacc.dll")]
		internal static extern int AccessibleObjectFromWindow(System.Int32 windowHandle, System.Int32 objectID, UUID refID, IntPtr accessibleObject);
    }
}
