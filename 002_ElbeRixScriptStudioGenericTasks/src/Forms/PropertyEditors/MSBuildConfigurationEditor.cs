/*
 * Offers the fixed drop-down choices Debug and Release, in that order, to a property edited with
 * DropDownEditor.
 */
using System.Collections.Generic;
using ElbeRix.ScriptStudio.Core.Design.PropertyEditors;

namespace ElbeRix.ScriptStudio.GenericTasks.Forms.PropertyEditors {
	public class MSBuildConfigurationEditor: DropDownEditor {
    public override List<string> AddListBoxItems() {
      List<string> list = new List<string>();
      list.Add("Debug");
      list.Add("Release");
      return list;
    }
  }
}
