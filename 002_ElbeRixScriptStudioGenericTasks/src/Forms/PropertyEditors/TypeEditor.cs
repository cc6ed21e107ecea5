/*
 * Offers a fixed drop-down of fifteen .NET type names for a property edited with DropDownEditor.
 */
using System;
using System.Collections.Generic;
using ElbeRix.ScriptStudio.Core.Design.PropertyEditors;

namespace ElbeRix.ScriptStudio.GenericTasks.Forms.PropertyEditors
{
  public class TypeEditor : DropDownEditor
  {
    public override List<string> AddListBoxItems()
    {

      // Entries are full type names such as System.Int32 and System.DBNull rather than C#
      // keywords, listed in the order added.
      List<string> list = new List<string>();
      list.Add(typeof(bool).FullName);
      list.Add(typeof(byte).FullName);
      list.Add(typeof(char).FullName);
      list.Add(typeof(DateTime).FullName);
      list.Add(typeof(DBNull).FullName);
      list.Add(typeof(double).FullName);
      list.Add(typeof(Int16).FullName);
      list.Add(typeof(Int32).FullName);
      list.Add(typeof(Int64).FullName);
      list.Add(typeof(object).FullName);
      list.Add(typeof(sbyte).FullName);
      list.Add(typeof(Single).FullName);
      list.Add(typeof(string).FullName);
      list.Add(typeof(UInt32).FullName);
      list.Add(typeof(UInt64).FullName);
      return list;
    }
  }
}
