/*
 * Undo entry used on the redo side, carrying a link back to the UndoItem it pairs with. The
 * parameterless constructor resolves no method, which suits subclasses that override Apply, such
 * as the undo chain markers. The other constructor always passes a null redo link to the base.
 */
namespace ElbeRix.ScriptStudio.Core.Data
{
    internal class RedoItem : UndoItem
    {
        #region Public methods
        internal UndoItem UndoItem
        {
            get { return _undoItem; }
            set { _undoItem = value; }
        }
        private UndoItem _undoItem;
        #endregion Public methods

        #region Constructors
        internal RedoItem()
        { }

        internal RedoItem(string displayText, object objectInstance, string methodOrPropertyName,
            params object[] arguments)
            : base(displayText, null, objectInstance, methodOrPropertyName, arguments)
        { }
        #endregion Constructors
    }
}
