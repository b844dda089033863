using System;

namespace ManagedInterfaces
{
	public enum ECloseButtonAction
	{
	}

	public interface IWpfGuiEventsHandler
	{
		IntPtr HwndSourceHookHandler(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled);

		// activate tab programmatically or to restore the last tab saved when switching skin on the fly
		ETabButtonsSelection ActiveTab { get; set; }

		// collect in portal what to do when close button is clicked 
		ECloseButtonAction CloseButtonAction { get; set; }

		// user feelings show or hide PostProcessingQueue area
		void SaveAppWindowState(int ppqHeight);

		bool IsAllowingDisturbingCO(); // used in CO (Converter) for condition to start audio download in native WPP_PPQ if not yet started by the user
    // used to allow PODM_CO_checkPPQ() to decide if native WPP_PPQ (and its details at bottom of mainframe) shows PPQ or "TormeraDownloader"
    // return false is Converter dialog MF_WPF or global (current) setting.

    // used by nativeWPP_PPQ::hideMassRipping(), meaning is: ?skipSmallWindowSituation;
    // see nativeWPP_PPQ::decideToDisplayMassRipping()
    // newer skins will not react specific for small window, so is only about portal providing default of true,
    // or skins that for shure should not display the additional hint
    bool hideMassRipping();
  }
}
