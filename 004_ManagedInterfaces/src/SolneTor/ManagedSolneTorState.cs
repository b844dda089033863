/*
 * Tracks the state of one item for the user interface: an activity state, a processing stage,
 * progress, status texts and one pending command. Setting ProcessingState drives the activity
 * state. Changing the activity state resets progress, toggles the progress bar and informs the
 * activity listeners. PropertyChanged events keep bindings such as Icon and IsDownloading current.
 * RequestAction and getRequestedAction pass one pending command from the caller to the code that
 * carries it out.
 */
using System;
using System.Drawing;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using ManagedInterfaces;

namespace SolneTor
{
  public class ManagedSolneTorState : ActivityNotifier {

    /// <summary>
    /// StopThenRemove is handed out in two steps by getRequestedAction.
    /// </summary>
    public enum Action { None, Start, Stop, Remove, Forward2MOP, StopThenRemove };

    private int                  progress;
				  
    private ActivityStateType    activityState;
    private ProcessingStateType  processingState;
    private ProcessingStateType  backgroundBitmap = ProcessingStateType.Init;
    private string               statusTooltip;
    private string               processingStatus;
    private bool                 isProcessing;
    private bool                 isProgressBarVisible = false;

    /// <summary>
    /// Holds at most one pending command; a later RequestAction overwrites one that has not been
    /// read.
    /// </summary>
    private Action               requestedAction = Action.None;

    private string               tormeraID = String.Empty;

    public ManagedSolneTorState() 
    { 
    }

    private void Reset() {
      activityState    = ActivityStateType.Inactive;
      this.ProcessingState   = ProcessingStateType.Init;
      this.BackgroundBitmap = ProcessingStateType.Init;
      this.Progress    = 0;
      this.ProcessingStatus   = String.Empty;
      this.StatusTooltip      = String.Empty;
      TormeraID        = String.Empty;
    }

    public bool isRunning() 
    {
      return (ActivityStateType.Running == activityState);
    }

    public bool IsInMO
    {
      get
      {
        return ProcessingStateType.Finished == processingState;
      }
    }

    public string TormeraID
    {
      // Unique ID of this item owned by core: address of item
      get
      {
        return tormeraID;
      }

      set
      {
        tormeraID = value;
      }
    }


    public int Progress {
      get {
        // Failed and stopped items always report 100, whatever is stored. Otherwise, values of
        // zero or below read as 0; for example, a stored -5 reads 0.
        if (IsFailed  || IsStopped)
        {
            return 100; // fake, since we do not have a progress any more (because streamripper only got one for the complete station activity)
        }

        if (progress <= 0)
        {
            return 0;
        }
        else
        {
            return progress;
        }
      }
      set {
        if (progress != value) {
          // A positive value first switches the item to Running, and that state change resets
          // progress to 0. The new value is stored only afterwards, so it is not lost. Example: an
          // inactive item with 30 stored, set to 50, passes through 0 and ends at 50, raising
          // Progress twice.
          if (value > 0)
          {
            this.SetActivityState(ActivityStateType.Running);
          }
          progress = value;
          Notify("Progress");
        }
      }
    }

    public ActivityStateType ActivityState {
      get {
        return this.activityState;
      }
    }

    public void SetActivityState(ActivityStateType value) {
      if (activityState != value) {
        // Computed before the new value is stored, so both entering and leaving Failed or Stopped
        // raise the matching event.
        bool isFailed  = activityState == ActivityStateType.Failed || value == ActivityStateType.Failed;
        bool isStopped = activityState == ActivityStateType.Stopped || value == ActivityStateType.Stopped;
        activityState = value;
        Notify("ActivityState");
        Notify("Icon");
        Notify("IsDownloading");

        if (isFailed) {
          Notify("IsFailed");
        }

        if (isStopped) {
          Notify("IsStopped");
        }

        // Every state except Inactive shows the progress bar, and every change of activity state
        // restarts progress at 0.
        this.IsProgressBarVisible = (activityState != ActivityStateType.Inactive);
        this.Progress = 0;

        NotifyActivityListeners();
      }
    }

    public bool IsFailed {
      get {
        return activityState == ActivityStateType.Failed;
      }
    }

    public bool IsStopped {
      get {
        return activityState == ActivityStateType.Stopped;
      }
    }

    public ProcessingStateType ProcessingState {
      get { return processingState; }
      set {
        if (processingState != value) {
          // Leaving one of these working stages stores it in BackgroundBitmap, which keeps the
          // last such stage while the item is in a later one. Example: going from Downloading to
          // Cutting sets BackgroundBitmap to Downloading.
          if (ProcessingStateType.Inactive == processingState ||
              ProcessingStateType.Caching  == processingState ||
              ProcessingStateType.Downloading == processingState ||
              ProcessingStateType.Cutting == processingState ||
              ProcessingStateType.Converting == processingState ||
              ProcessingStateType.MovingToMO == processingState
              ) {
            this.BackgroundBitmap = processingState;
          }

          processingState = value;
          // Inactive and Finished both make the item inactive; any other stage, including Init,
          // makes it running.
          if (ProcessingStateType.Inactive == processingState) {
            this.SetActivityState(ActivityStateType.Inactive);
          } else if (ProcessingStateType.Finished == processingState) {
            this.SetActivityState(ActivityStateType.Inactive);
            //when process finishes, check if the file is moved 
            Notify("IsInMO");
          } else {
            this.SetActivityState(ActivityStateType.Running);
          }

          // Listeners and bindings are told only after the activity state has been set, so they
          // see the new activity state.
          NotifyProcessingStateListeners();
          Notify("ProcessingState");
          Notify("Icon");
          Notify("IsDownloading");
        }
      }
    }

    public ProcessingStateType BackgroundBitmap {
      get {
        return this.backgroundBitmap;
      }
      set {
        SetAndNotify(ref backgroundBitmap, value, "BackgroundBitmap");
      }
    }

    public IconType Icon {
      get {
        // Checked in priority order: Finished wins over Failed, and any activity other than
        // Running shows Idle.
        if (ProcessingStateType.Finished == processingState) {
          return IconType.Finished;
        }
        if (ActivityStateType.Failed == activityState) {
          return IconType.Failed;
        }
        if( ActivityStateType.Running == activityState ) {
          switch (processingState) {
            case ProcessingStateType.Init:
            case ProcessingStateType.Caching:
            case ProcessingStateType.Cached:
              return IconType.Idle;
            case ProcessingStateType.Queued:
              return IconType.QueuedForDownloading;
            case ProcessingStateType.Downloading:
              return IconType.Downloading;
            // Any other stage while running, such as Cutting, Converting or MovingToMO, shows the
            // post-processing icon.
            default:
              return IconType.PostProcessing;
          }
        }
        return IconType.Idle;
      }
    }

    public string StatusTooltip {
      get { return statusTooltip; }
      set { SetAndNotify(ref statusTooltip, value, "StatusTooltip"); }
    }

    public string ProcessingStatus {
      get { return processingStatus; }
      set { SetAndNotify(ref processingStatus, value, "ProcessingStatus"); }
    }

    public bool IsProcessing {
      get { return isProcessing; }
      set { SetAndNotify(ref isProcessing, value, "IsProcessing"); }
    }

    public bool IsProgressBarVisible {
      get { return this.isProgressBarVisible; }
      set { SetAndNotify(ref isProgressBarVisible, value, "IsProgressBarVisible"); }
    }

    public bool isDownloading() {
      return ((ProcessingStateType.Downloading == processingState) && (ActivityStateType.Running == activityState));
    }

    public bool IsDownloading {
      get { return isDownloading(); }
    }

    public bool isPastDownloading() {
      // Compares the enum's underlying values, so the result depends on declaration order in
      // ProcessingStateType: any stage declared after Downloading counts as past it.
      return (processingState > ProcessingStateType.Downloading);
    }

    public void RequestAction( Action newAction )
    {
        this.requestedAction = newAction;
    }

    /// <summary>
    /// Hands out the pending command and clears it. StopThenRemove comes back as Stop and leaves
    /// Remove pending, so the next call returns Remove and the one after that returns None.
    /// </summary>
    public Action getRequestedAction()
    {
        Action result = Action.None;

        if (Action.None != this.requestedAction)
        {
            if (Action.StopThenRemove == this.requestedAction)
            {
                result = Action.Stop;
                this.requestedAction = Action.Remove;
            }
            else
            {
                result = this.requestedAction;
                this.requestedAction = Action.None;
            }
        }

        return result;
    }
  }
} /* namespace SolneTor */
