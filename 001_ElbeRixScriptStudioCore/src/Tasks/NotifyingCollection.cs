using System;
using System.ComponentModel;

namespace ElbeRix.ScriptStudio.Core.Tasks
{
    /// <summary>
    /// A BindingList that also raises ListChanging before an item is added, removed or replaced,
    /// or before the list is cleared, while the list still holds the old items.
    /// </summary>
    [Serializable]
    public class NotifyingCollection<T> : BindingList<T>
    {
        [field: NonSerialized]
        public event ListChangedEventHandler ListChanging;

        protected virtual void OnListChanging(ListChangedEventArgs e)
        {
            if (ListChanging != null)
            {
                ListChanging(this, e);
            }
        }

        protected override void InsertItem(int index, T item)
        {
            OnListChanging(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            OnListChanging(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
            base.RemoveItem(index);
        }

        protected override void SetItem(int index, T item)
        {
            OnListChanging(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
            base.SetItem(index, item);
        }

        protected override void ClearItems()
        {
            OnListChanging(new ListChangedEventArgs(ListChangedType.Reset, -1));
            base.ClearItems();
        }
    }
}
