/*
 * Offers the fixed drop-down choices Build, Rebuild and Clean, in that order, to a property edited
 * with DropDownEditor.
 */
using System.Collections.Generic;
using ElbeRix.ScriptStudio.Core.Design.PropertyEditors;

namespace ElbeRix.ScriptStudio.GenericTasks.Forms.PropertyEditors
{
  public class MSBuildTargetEditor : DropDownEditor
  {
    public override List<string> AddListBoxItems()
    {
      List<string> list = new List<string>();
      list.Add("Build");
      list.Add("Rebuild");
      list.Add("Clean");
      return list;
    }
  }
}
