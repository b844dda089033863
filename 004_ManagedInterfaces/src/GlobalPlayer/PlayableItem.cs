/*
 * Serves as the base for anything the player can play. It tracks playable, playing, error and
 * video flags and the texts shown for the item, and raises PropertyChanged for the flags and texts
 * that bindings read. CanStartPlay is derived from the playable and playing flags. An empty
 * Headline or PlayerDisplayName falls back to a default headline that subclasses set. Subclasses
 * override onPlayingStateChanged to react after playback starts or stops.
 */
using System;
using ManagedInterfaces;
using SolneTor;

namespace GlobalPlayer
{
  public class PlayableItem : BindableObject, IItemDisplayDataProvider
  {
    /// <summary>
    /// Built through the protected constructor, so, unlike items made with the public constructor,
    /// both control flags stay false.
    /// </summary>
    public static PlayableItem DummyItem = new PlayableItem("DUMMY PLAYABLE ITEM");
    protected string id4Logging = null;

    protected bool hasVideoContent       = false;
    private   bool isPlayable            = true;
    protected bool isPlaying             = false;
    private   bool playbackErrorOccured  = false;
    protected string headline            = null;
    protected string playerDisplayName   = String.Empty;
    private   String defaultHeadline      = null;

    public PlayableItem() {
      ShowMuteVolumePauseShuffleControls = true;
      ShowViewportControls = false;
    }

    /// <summary>
    /// Uses PlayerDisplayName, which already falls back to the default headline; if that is also
    /// empty, it uses the logging name given to the protected constructor. Example: for DummyItem,
    /// with no names set, this returns "DUMMY PLAYABLE ITEM".
    /// </summary>
    public String Id4Logging {
      get {
        string itemName = this.PlayerDisplayName;
        if (String.IsNullOrEmpty(itemName))
        {
          itemName = id4Logging;
        }
        return itemName;
      }
    }

    protected PlayableItem(String name4logger) {
      id4Logging = name4logger;
    }

    public virtual ItemDisplayData getDisplayItem() {
      // Returns null when the object is not also an ItemDisplayData.
      return this as ItemDisplayData;
    }

    public virtual bool IsPlayable {
      get { return isPlayable; }
      set {
        if (isPlayable != value) {
          isPlayable = value;
          // Only CanStartPlay is raised here; no event names IsPlayable itself.
          Notify("CanStartPlay");
        }
      }
    }
    public virtual bool CanStartPlay {
      get { return isPlayable && !isPlaying;}
    }

    public virtual bool IsVideo {
      get { return hasVideoContent; }
      // Changing this raises no event.
      set { hasVideoContent = value; }
    }

    public bool ShowMuteVolumePauseShuffleControls { get; protected set; }
    public bool ShowViewportControls               { get; protected set; }

    public virtual bool IsPlaying {
      get { return isPlaying; }
      set {
        if (isPlaying != value) {
          isPlaying = value;
          Notify("IsPlaying");
          Notify("CanStartPlay");

          // Stopping playback clears the error flag, raising its event if it was set, before the
          // hook runs.
          if (!value) {
              PlaybackErrorOccured = false;
          }

          onPlayingStateChanged();
        }
      }
    }

    protected virtual void onPlayingStateChanged() { }
    
    public virtual bool PlaybackErrorOccured {
      get { return playbackErrorOccured; }
      set {
        if (playbackErrorOccured != value) {
          playbackErrorOccured = value;
          Notify("PlaybackErrorOccured");
        }
      }
    }

    public virtual String Headline {
      get {
        if (String.IsNullOrEmpty(headline)) {
          return defaultHeadline;
        }
        return headline;
      }
      set {
        if (headline != value ) {
          headline = value;
          Notify("Headline");
        }
      }
    }

    public virtual String PlayerDisplayName {
      get {
        if (String.IsNullOrEmpty(playerDisplayName))
        {
          return defaultHeadline;
        }
        return playerDisplayName;
      }
      set {
        if (playerDisplayName != value)
        {
          playerDisplayName = value;
          Notify("PlayerDisplayName");
        } 
      }
    }

    protected String DefaultHeadline {
      get { return defaultHeadline; }
      set {
        if (defaultHeadline != value) {
          defaultHeadline = value;
          // The shown values change only where the item's own text is empty, so events are raised
          // just for those properties.
          if (String.IsNullOrEmpty(headline)) {
            Notify("Headline");
          }
          if (String.IsNullOrEmpty(playerDisplayName))
          {
            Notify("PlayerDisplayName");
          }
        }
      }
    }
  }
}
