/*
 * Declares the managed contract to the capture core. Listeners are told when download items appear
 * and disappear, and one stream listener follows each captured stream's lifecycle by int id.
 * AddListener can also return the current item list, so a new listener starts in step with
 * existing items.
 */
using System;
using System.Collections.Generic;
using Capture;
using ManagedInterfaces;
using System.Windows;
using SolneTor;
using System.Windows.Controls;

namespace CaptureCore
{
    // C# wrapper for managed C++ core of capture process.
    public interface ICaptureCoreManaged
    {
        void SetCaptureFeaturesStates(ICaptureFeaturesStates featureStates);
        /// <summary>
        /// When retrieveItemsList is true, the returned list gives the items that already exist,
        /// which are not announced again through OnNewDownloadItem.
        /// </summary>
        List<CaptureCoreTormeraItemBase> AddListener(ICaptureCoreManagedListener listener , bool retrieveItemsList);
        void RemoveListener(ICaptureCoreManagedListener listener);
        /// <summary>
        /// Stream listeners are set and reset one at a time, while item listeners are added to and
        /// removed from a set.
        /// </summary>
        void SetStreamListener(ICaptureCoreStreamListener streamListener);
        void ResetStreamListener(ICaptureCoreStreamListener streamListener);
        ItemsStatesInfo GetAudioItemsStatesInfo();
        ItemsStatesInfo GetVideoItemsStatesInfo();
        bool GetHideVideoLinks();
    }

    public interface ICaptureCoreManagedListener
    {
        void OnNewDownloadItem(ICaptureCoreItem coreItem, SolneTor.ManagedSolneTorState itemState);

        /// <summary>
        /// Removal carries only an int id while addition hands over the whole item, so a listener
        /// that needs the item on removal keeps its own lookup by id.
        /// </summary>
        void OnRemoveDownloadItem(int id);
    
        void AskUserToOpenBrowser(string url);
    }

    public interface ICaptureCoreStreamListener
    {
        void OnStreamCreated(int id);
        void OnStreamDestroyed(int id);
        void OnStreamStarted(int id);
        void OnStreamFinished(int id);
        void OnStreamStopped(int id);
        void OnStreamRemoved(int id);
        void OnStreamVideoWindowAttached(int id, IntPtr videoHWnd);
        void OnStreamVisibilityChanged(int id);
    }
}
