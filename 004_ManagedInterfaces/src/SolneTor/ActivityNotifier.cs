/*
 * Keeps two separate listener lists for subclasses to notify: one told about activity state
 * changes, the other about processing state changes. Each list is locked on itself, so work on one
 * list never waits for the other. Listeners are called synchronously on the notifying thread while
 * their list is locked.
 */
using System.Collections.Generic;

namespace SolneTor  
{
  public class ActivityNotifier : ManagedInterfaces.BindableObject {
    public interface IStateChangeListener {
      void OnActivityStateChanged();
      void OnProcessingStateChanged();
    }

    private List<IStateChangeListener> activityListeners   = new List<IStateChangeListener>();
    private List<IStateChangeListener> processingStateListeners = new List<IStateChangeListener>();
    
    public ActivityNotifier() { }

    public void AddActivityChangeListener(IStateChangeListener listener) {
      lock (activityListeners) {
        // There is no duplicate check: a listener added twice is called twice, and each Remove
        // call takes away one registration.
        activityListeners.Add(listener);
      }
    }

    public void AddProcessingStateChangeListener(IStateChangeListener listener) {
      lock (processingStateListeners) {
        processingStateListeners.Add(listener);
      }
    }

    public void RemoveActivityChangeListener(IStateChangeListener listener) {
      lock (activityListeners) {
        activityListeners.Remove(listener);
      }
    }

    public void RemoveProcessingStateChangeListener(IStateChangeListener listener) {
      lock (processingStateListeners) {
        processingStateListeners.Remove(listener);
      }
    }

    public void RemoveAllListeners() {
      lock (activityListeners) {
        activityListeners.Clear();
      }
      lock (processingStateListeners) {
        processingStateListeners.Clear();
      }
    }

    protected virtual void NotifyActivityListeners() {
      lock (activityListeners) {
          // A listener must not add or remove listeners on this list from inside its callback,
          // because the list is being enumerated.
          foreach (IStateChangeListener listener in activityListeners )
          {
              listener.OnActivityStateChanged();
          }
      }
    }

    protected void NotifyProcessingStateListeners() {
      lock (processingStateListeners) {
          foreach (IStateChangeListener listener in processingStateListeners )
          {
              listener.OnProcessingStateChanged();
          }		  

      }
    }
  }
}
