/*
 * Gives WPF view models a base that raises PropertyChanged and keeps a small per-object list of
 * routed-event handlers. Derived setters call SetAndNotify, which stores a changed value and then
 * calls Notify. Notify raises PropertyChanged with a cached event-args object and then calls the
 * AfterPropertyChanged hook. DelayedNotify and UIDelayedNotify post that same Notify call to a
 * dispatcher instead of raising it at once. RaiseEvent invokes the stored routed-event handlers
 * directly rather than routing them through the WPF element tree.
 */
using System;
using BelsaTra.Utils;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Windows.Threading;
using System.Windows;

namespace ManagedInterfaces
{
  public class BindableObject : INotifyPropertyChanged
  {

    /// <summary>
    /// Shared by all instances and guarded by a lock on typeof(BindableObject), so each property
    /// name gets one PropertyChangedEventArgs object for the life of the process.
    /// </summary>
    private static readonly Dictionary<String, PropertyChangedEventArgs> eventArgCache;
    private const string ERROR_MSG = "{0} is not a public property of {1}";

    /// <summary>
    /// Guards eventHandlersMap in AddEventHandler, RemoveEventHandler and RaiseEvent. The map is
    /// created by the first AddEventHandler, so it stays null on objects that never register a
    /// handler.
    /// </summary>
    private readonly object eventHandlersMapLock = new object();

    // https://msdn.microsoft.com/en-us/library/ms745952.aspx#RoutedEvents_OwnerClass_Registration
    // https://msdn.microsoft.com/de-de/library/ms597875.aspx
    private Dictionary<RoutedEvent, List<RoutedEventHandler>> eventHandlersMap;

    static BindableObject()
    {
      eventArgCache = new Dictionary<String, PropertyChangedEventArgs>();
    }

    public BindableObject() { }

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Returns the cached args for a name, creating and storing them on the first request. A null
    /// or empty name throws ArgumentException and is never cached.
    /// </summary>
    public static PropertyChangedEventArgs GetPropertyChangedEventArgs(String propertyName)
    {
      if (string.IsNullOrEmpty(propertyName))
        throw new ArgumentException("propertyName cannot be null or empty.");

      PropertyChangedEventArgs args;
      lock (typeof(BindableObject))
      {
        var hasEventArg = eventArgCache.ContainsKey(propertyName);
        if (!hasEventArg)
        {
            eventArgCache.Add(propertyName, new PropertyChangedEventArgs(propertyName));
        }
        args = eventArgCache[propertyName];
      }
      return args;
    }
    //*****************************************************************************
    public void AddEventHandler(RoutedEvent routedEvent, RoutedEventHandler eventHandler)
    {
      lock (eventHandlersMapLock)
      {
        if (eventHandlersMap == null)
        {
	      eventHandlersMap = new Dictionary<RoutedEvent, List<RoutedEventHandler>>();
	    }
        if (!eventHandlersMap.ContainsKey(routedEvent))
        {
          eventHandlersMap.Add(routedEvent, new List<RoutedEventHandler>());
        }
        var eventHandlers = eventHandlersMap[routedEvent];

        // Registering the same handler twice for one event has no effect, so RaiseEvent calls it
        // only once.
        if (!eventHandlers.Contains(eventHandler))
        {
          eventHandlers.Add(eventHandler);
        }
      }
    }
    //*****************************************************************************
    public void RemoveEventHandler(RoutedEvent routedEvent, RoutedEventHandler eventHandler)
    {
      lock (eventHandlersMapLock)
      {
        if (eventHandlersMap == null)
        {
          return;
        }
        if (!eventHandlersMap.ContainsKey(routedEvent))
        {
          return;
        }
        var eventHandlers = eventHandlersMap[routedEvent];
	    // Removing a handler that was never added leaves the list unchanged.
	    eventHandlers.Remove(eventHandler);
	}
    }
    //*****************************************************************************
    public void RaiseEvent(RoutedEventArgs eventArgs)
    {
      lock (eventHandlersMapLock)
      {
        if (eventHandlersMap == null)
        {
	      return;
	    }
        RoutedEvent routedEvent = eventArgs.RoutedEvent;
	    if (!eventHandlersMap.ContainsKey(routedEvent))
        {
	      return;
	    }
        var eventHandlers = eventHandlersMap[routedEvent];

        // Handlers run in registration order while the lock is held. A handler must not add or
        // remove handlers for the same event, because this list is being enumerated.
        foreach( var eventHandler in eventHandlers) {
          eventHandler(this, eventArgs);
        }
      }
    }
    //*****************************************************************************
    protected void NotifyAll() {
      // Copying the delegate first means that a handler removed on another thread after the null
      // check cannot leave a null delegate to invoke.
      var temp = PropertyChanged;
      if (temp == null) return;

      // A null property name tells bindings that every property may have changed. Unlike Notify,
      // this path does not call AfterPropertyChanged.
      PropertyChangedEventArgs args = new PropertyChangedEventArgs(null);
      temp(this, args);
    }

    protected void Notify(String propertyName)
    {
      var temp = PropertyChanged;
      if (temp != null) {
        PropertyChangedEventArgs args = GetPropertyChangedEventArgs(propertyName); 
        temp(this, args);
      }
      // Runs even when nothing is subscribed to PropertyChanged, so derived classes see every
      // change. A null or empty name throws only when there is a subscriber, because only then are
      // event args fetched.
      AfterPropertyChanged(propertyName);
    }

    protected void Notify<T>(Expression<Func<T>> propertyExpression)
    {
      // Passes the name that PropertySupport.ExtractPropertyName derives from the expression on to
      // Notify, so both overloads end in the same path.
      String propertyName = PropertySupport.ExtractPropertyName(propertyExpression);
      Notify(propertyName); 
    }
   

    // PURPOSE: Common getter/setter code for property updates in classes derived from BindableObject
    // USE (Ex.): SetAndNotify (ref someVar, someValue, "MessageStatus");
    // OUT:     returns "false", if no change was made to var

    protected bool SetAndNotify<VarType>(ref VarType var, VarType value, string propName)
    {
      // Compares with Equals. Null to null is no change, while null to a value, or a value to
      // anything unequal including null, stores the new value and notifies. Example: var "a" and
      // value "a" returns false with no event; var "a" and value null stores null and raises the
      // event. For non-nullable value types var is never null, so only Equals decides.
      if (((var == null) && (value != null))
        || ((var != null) && !var.Equals(value))
        )
      {
        var = value;
        Notify(propName);
        return true;
      }
      return false;
    }

    protected bool SetAndNotify<VarType>(ref VarType var, VarType value, string propName, string prop1)
    {
      // The extra names are raised only if the main property actually changed, and only after its
      // own event.
      if (SetAndNotify(ref var, value, propName))
      {
        Notify(prop1);
        return true;
      }
      return false;
    }
  
    protected bool SetAndNotify<VarType>(ref VarType var, VarType value, string propName, string prop1, string prop2)
    {
      if (SetAndNotify(ref var, value, propName))
      {
        Notify(prop1);
        Notify(prop2);
        return true;
      }
      return false;
    }
  
    // Called at the very end of Notify()
    protected virtual void AfterPropertyChanged(String propertyName)
    {

    }

    protected void DelayedNotify(String propertyName)
    {
      // Dispatcher.CurrentDispatcher belongs to the calling thread, so the event is raised later
      // on that same thread, and only once that thread's dispatcher processes its queue.
      Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => 
      {
        Notify(propertyName);
      }));
    }

    protected void DelayedNotify<T>(Expression<Func<T>> propertyExpression)
    {
      String propertyName = PropertySupport.ExtractPropertyName(propertyExpression);
      DelayedNotify(propertyName);
    }

    protected void UIDelayedNotify(String propertyName)
    {
        // Posts to UIDispatcher.Dispatcher instead of the calling thread's dispatcher, so the
        // event is raised on that dispatcher's thread whichever thread calls.
        UIDispatcher.Dispatcher.BeginInvoke(new Action(() => { Notify(propertyName); }), null);
    }

    [System.Diagnostics.Conditional("DEBUG")]
    private void VerifyProperty(string propertyName)
    {
      Type type = this.GetType();
      var pInfo = type.GetProperty(propertyName);
      if (pInfo == null)
      {
        var error = string.Format(ERROR_MSG, propertyName, type.FullName);
        var dump  = new System.Diagnostics.StackTrace();
      }
    }
  }
}
