/*
 * Contract that exposes a collection object together with the CollectionType that says how to
 * treat it.
 */
namespace ElbeRix.ScriptStudio.GenericTasks.Forms.PropertyEditors
{
    using System;


    public interface ICollectionVariableEditorSubject
    {
        CollectionType CollectionType { get; }
        Object CollectionObject { get; }
    }
}
