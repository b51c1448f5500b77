/*
 * Change-event arguments whose OldItems can be set after construction. The setter writes the
 * private _oldItems field of the framework base class through reflection. If that field doesn't
 * exist, GetField returns null and SetValue throws a NullReferenceException.
 */
using System.Collections;
using System.Collections.Specialized;

namespace ObservableCollectionExtention
{
    public class NotifyCollectionChangedEventArgsEx : NotifyCollectionChangedEventArgs
    {
        public NotifyCollectionChangedEventArgsEx(NotifyCollectionChangedAction action) : base(action)
        {
            
        }

        public NotifyCollectionChangedEventArgsEx(NotifyCollectionChangedAction action, IList items) : base(action, items)
        {
            
        }

        /// <summary>
        /// Because this property hides the base one with new, the setter is reachable only through
        /// a reference typed as this class.
        /// </summary>
        public new IList OldItems
        {
            get
            {
                return base.OldItems;
            }
            set
            {
                typeof(NotifyCollectionChangedEventArgs).GetField("_oldItems", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(this, value);
            }
        }
         
    }
   
}
