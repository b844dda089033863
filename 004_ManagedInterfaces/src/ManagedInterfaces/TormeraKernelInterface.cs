using System.Collections.Generic;
using System.Windows;

namespace ManagedInterfaces
{
	public class SkinFrameStrings
	{
		 public string skin;
		 public string displayedValue;
	}

	public class ZoomFactorStrings
	{
		  public string displayedText;
		  public int    zoomToApply;
		  public bool   isGrayed;
		  public bool   isCurrent;
	}

	public abstract class ITormeraKernel
	{
		// if <true>then CanClose will show a dialog asking the user and the user can Cancel
		// if <false>then CanClose will not show any dialog and just return possible status information
		public abstract bool CanExitApp();

		// note that ExitTormera doesn't allow the user to cancel if askUserAboutRunningActivities == false
		public abstract void ExitTormera(bool askUserAboutRunningActivities);

		// SUT #176 
		public abstract void restartTormera();

		// method that switches the tab
		public abstract bool allowSwitchToTab( ETabButtonsSelection tabSelection ,  bool sendStatistics );

		// re-laying out the Gui
		public abstract void reloadSkin(bool relayoutGui);

		public abstract void applyNewLanguage();

		public abstract void showAboutDialog();

		public abstract void ShowRadioStationsRestrictionsDialog();

		public abstract void ShowWishlistSettingsDialog();

		public abstract void InvokeHelp( string section );

		// for Gui skin options
		public abstract List<SkinFrameStrings> getAvailableSkinList();

		// for the UserFeedback URL
		public abstract string getFeedbackUrl();

		// for providing the correct zoom factors
		public abstract List<ZoomFactorStrings> getZoomFactorList();
		public abstract void setUserZoom( int newVal );

		// for Gui version information text
		public abstract string getOwnAppVersionString();

		public abstract void onDeviceBecameUnavailable( string deviceName );

		public abstract void onDeviceBecameAvailable();

		public abstract void onStopAllButtonClicked();

        public abstract ITormeraInterfaces GetTormeraInterfaces();
		
		public abstract InterfacesCollector GetTormeraInterfacesCollector();

        public abstract void OnPingWarning();
        
        public abstract void OnPingError();

        public abstract void ShowFilterSettingsAdvancedDialog();

        public abstract void ShowNegativeFilterDialog();

        public abstract bool IsTabAllowed(ETabButtonsSelection tab);

        public abstract ILicenseManager getLicenseManager();

        //Tormera Notifier
        public abstract bool IsTormeraNotifierRunning();

        public abstract void StartTormeraNotifier();

        public abstract void OnTormeraNotifierReady(System.IntPtr hWnd);

        public abstract void StopTormeraNotifier();

        public abstract void addTormeraNotifierListener(ITormeraNotifierListener listener);

        public abstract void removeTormeraNotifierListener(ITormeraNotifierListener listener);

        public abstract void SetAskUserBeforeExitApp(bool askUserAboutRunningActivities);

        public abstract bool AreSearchPluginsLoaded();


        public abstract void ShowWishJobDialogSimple(object datamodel, bool? fromOptions);

        public abstract void ShowWishJobDialogAdvanced(object datamodel, bool? fromOptions);

        public abstract void ShowWishJobDialogLastUsed(object datamodel, bool? fromOptions);

        public abstract bool ShowRadioRestrictionsWishHuntingWarningMessage(Window parent);

		public abstract void DumpHeapAllocs( string header );

        public abstract void DumpAllHpcs(string header);		
        
        public abstract void ResetAllHpcs(string header);

		public abstract void HideShowLeftPaneTabs();
	}
}
