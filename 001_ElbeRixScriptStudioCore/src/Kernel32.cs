/*
 * Imports kernel32's GetLastError to read the error code of a failed native call.
 */
using System.Runtime.InteropServices;

namespace ElbeRix.ScriptStudio.Core
{
	internal class Kernel32
	{
		[DllImport("kernel32.dll", SetLastError=true)]
		internal static extern int GetLastError();
	}
}
