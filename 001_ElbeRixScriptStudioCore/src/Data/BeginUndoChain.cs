namespace ElbeRix.ScriptStudio.Core.Data
{
    /// <summary>
    /// Represents the start of a logical undo/redo chain.
    /// </summary>
    /// <remarks>When working with Undo/Redo functionality, it is sometimes useful
    /// to be able to mark a 'chain' of undo/redo actions that will be applied to 
    /// the undo stack as a single logical event.
    /// 
    /// For example: If the user drags and drops a new task in design view, this will
    /// create many actions on the undo stack:
    /// 
    /// Begin undo chain/add task, remove task, add task, end undo chain.
    /// 
    /// when what we really want is a single entry on the undo stack:
    /// 
    /// add task.
    /// 
    /// By marking the chain of undo/redo actions with a unique BeginUndoChain and
    /// EndUndoChain, we can get what we want.
    /// 
    /// NOTE: Each BeginUndoChain must have a matching EndUndoChain!</remarks>
    class BeginUndoChain : RedoItem
    {
        /// <summary>
        /// Uses the empty base constructor, so it has no target or method; Apply is overridden
        /// because the base version would invoke a null MethodInfo.
        /// </summary>
        internal BeginUndoChain(string displayText)
        {
            DisplayText = displayText;
        }

        /// <summary>
        /// Does nothing, since the record only marks where a chain starts.
        /// </summary>
        internal override void Apply()
        {
            ;
        }
    }
}
