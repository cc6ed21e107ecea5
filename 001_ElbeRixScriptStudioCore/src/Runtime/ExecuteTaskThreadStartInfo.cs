/*
 * Bundles a task and the path of its parent task into one object, so both can travel as a single
 * argument.
 */
using ElbeRix.ScriptStudio.Core.Tasks;
using ElbeRix.ScriptStudio.Core.Data;

namespace ElbeRix.ScriptStudio.Core.Runtime
{
	internal class ExecuteTaskThreadStartInfo
	{
		private ITaskCore _taskCore;
		internal ITaskCore TaskCore
		{
			get { return _taskCore; }
			set	{ _taskCore = value; }
		}

		private string _parentTaskPath;
		internal string ParentTaskPath
		{
			get { return _parentTaskPath; }
			set	{ _parentTaskPath = value; }
		}


	}
}
