/*
 * Declares the license contract: LicenseError codes returned when a key is checked, and
 * ILicenseManager, which validates, registers, removes and lists license keys, opens the buy-now
 * and license-edit dialogs, and answers feature-level and per-key product name and version
 * queries.
 */
using System.Collections.Generic;

namespace ManagedInterfaces
{
  public enum LicenseError
  {
    /// <summary>
    /// Codes carry explicit numbers, with 0 reserved for a valid key, so a default-initialized
    /// LicenseError reads as ValidLicense.
    /// </summary>
    ValidLicense = 0,
    InvalidLicense = 1,
    LicenseIsTooOld = 2,
    BoxActivationKey = 3,
  }

  public enum EnumActionAfterLicenseOk
  {
  }

  public enum EnumBuyNowButtonStateType
  {
  }

  public interface ILicenseManager
  {
    string CurrentLicenseKey { get; }

    void openBuyNowDialog();
    void openEditLicenseDlg(LicenseEditDialogParams dialogParams);
    void removeLicense(int serialNumberIndex);
    List<LicenseData> getLicensesDisplayList();
    List<LicenseDetailedInfo> getLicensesDetailedListSorted();
    LicenseError CheckLicense(string license);
    long getHWNDParent();
    void RegisterLicense(string license, EnumActionAfterLicenseOk managedAction, string productName);
    bool IsLicenseContainingAbo();
    void ChangeView(int newView);
    int GetBestFeatureLevel(int feature);
    void OverrideStartupAndExitFlags(int overrideValueForStartup, int overrideValueForExit);
    EnumBuyNowButtonStateType AdjustBuyNowStateByLicense(EnumBuyNowButtonStateType currentState);
    void ShowBuyNowAppStart();
    int GetPreferredView();
    string GetProductNameForLicense(string key);
    string GetProductVersionForLicense(string key);
    bool IsDemoLicense();
  }
}
