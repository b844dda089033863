using System.Threading;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Threading;


namespace PluginsManager
{
    /// <summary>
    /// This class is used instead of the general purpose .Net ObservableCollection (System.Collections.ObjectModel). 
    /// The issue is that the .Net collection sends update notifications on the same thread where it was modified. 
    /// If one thread adds an element in the collection, the notification thread will dispatch later the event 
    /// in the same thread. Unfortunately this can cause deadlocks, for example when the dispatched event causes 
    /// some UI elements to change their properties, like IsVisible, and therefore triggers layouting on the UI 
    /// thread, while the sending thread awaits for the completion of the event dispatching and waits on a lock 
    /// to be released by the UI thread. In this class, the OnCollectionChanged event is dispatch (_post) into 
    /// the UI thread.
    /// </summary>
    public class MTObservableCollection<T> : ObservableCollection<T>
    {
		private SynchronizationContext dispatcher;

        /// <summary>
        /// Runs on UI thread
        /// </summary>
        public void Init()
        {
            dispatcher = SynchronizationContext.Current;
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            this.dispatcher.Post((b) => base.OnCollectionChanged((NotifyCollectionChangedEventArgs)b), e);
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            this.dispatcher.Post((b) => base.OnPropertyChanged((PropertyChangedEventArgs)b), e);
        }
    }
}
