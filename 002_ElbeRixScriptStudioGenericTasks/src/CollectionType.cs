/*
 * Lists the kinds of collection a task can work on. Each member except None carries a Description
 * attribute with a readable label.
 */
namespace ElbeRix.ScriptStudio.GenericTasks
{
    using System;
    using System.ComponentModel;


    public enum CollectionType
    {
        None,
        [Description("IEnumerable Object")]
        IEnumerableObject,
        [Description("DataTable (from System.Data)")]
        DataTable,
        [Description("File Collection")]
        Files
    }
}
