/*
 * Collects window handles by passing a managed callback to user32's window enumeration, either
 * over top-level windows or over the children of one parent. Each GetWindows call first replaces
 * Items with a fresh collection, which the callback then fills in the order user32 reports
 * handles. The default OnWindowEnum adds every handle it is given.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace ElbeRix.ScriptStudio.Core
{
	internal class EnumWindows
	{	
		private EnumWindowsCollection items;
            
		internal EnumWindowsCollection Items
		{
			get
			{
				return items;
			}
		}

		internal void GetWindows()
		{						
			items = new EnumWindowsCollection();    
			UnManagedMethods.EnumWindows(new EnumWindowsProc(this.WindowEnum), 0);
		}

		internal void GetWindows(IntPtr hWndParent)
		{			
			items = new EnumWindowsCollection();
			UnManagedMethods.EnumChildWindows(hWndParent, new EnumWindowsProc(this.WindowEnum), 0);
		}

		/// <summary>
		/// Turns OnWindowEnum's bool into the nonzero or zero result user32 expects; a zero result
		/// ends the enumeration early.
		/// </summary>
		private int WindowEnum(IntPtr hWnd, int lParam)
		{
			if (OnWindowEnum(hWnd))
			{
				return 1;
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// An override may filter handles or return false to stop after this one; the base adds
		/// each handle and continues.
		/// </summary>
		protected internal virtual bool OnWindowEnum(IntPtr hWnd)
		{   
			items.Add(hWnd);
			return true;	
		}

		private class UnManagedMethods
		{
			[DllImport("user32")]
			internal static extern int EnumWindows(EnumWindowsProc lpEnumFunc, int lParam);

			[DllImport("user32")]
			internal static extern int EnumChildWindows(IntPtr hWndParent, EnumWindowsProc lpEnumFunc, int lParam);
		}

		private delegate int EnumWindowsProc(IntPtr hwnd, int lParam);
	}

	internal class EnumWindowsCollection : System.Collections.ReadOnlyCollectionBase
	{
		internal void Add(IntPtr hWnd)
		{
			EnumWindowsItem newItem = new EnumWindowsItem(hWnd);
			InnerList.Add(newItem);
		}
		internal EnumWindowsItem this[int index]
		{
			get 
			{
				return (EnumWindowsItem)InnerList[index];
			}
		}
	}
}
