using System;
using System.ComponentModel;

namespace ViewModelBase
{
    /// <summary>
    /// View model base, used for data binding 
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged, IDisposable
    {
        #region Members

        /// <summary>
        /// Property changed event , sends notification to the UI to update it's self.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Property change event, to be call ever time a property has changed
        /// </summary>
        /// <param name="propertyName"></param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so a subscriber removed on another thread
            // between the null check and the call cannot cause a null invocation.
            var handler = PropertyChanged;
            if (handler != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }

       
        #region IDispose

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // Dispose only forwards to OnDispose. Subclasses release resources by overriding
            // OnDispose, and the base version does nothing.
            OnDispose();
        }

        /// <summary>
        /// On dispose method,called when disposing 
        /// </summary>
        protected virtual void OnDispose()
        { }

        #endregion



        #endregion


    }
}
