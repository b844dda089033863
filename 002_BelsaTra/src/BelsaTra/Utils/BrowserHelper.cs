/*
 * Opens a URL through Process.Start and, if that raises a Win32Exception, tries again by launching
 * IExplore.exe with the URL. Any other failure, including a failed fallback, shows a message box
 * and then rethrows to the caller.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace BelsaTra.Utils
{
    public class BrowserHelper
    {
        public static void OpenUrl(string url)
        {
            try
            {
                Process.Start(url);
            }
            catch (Win32Exception)
            {
                // If the fallback fails, it reports and rethrows from inside this catch, so the
                // catch below does not run and the user sees only one message.
                TryOpenUrlWithIE(url);
            }
            catch (Exception ex)
            {
                ReportError(url, ex);
                throw;
            }
        }

        private static void TryOpenUrlWithIE(string url)
        {
            try
            {
                ProcessStartInfo startInfo = new ProcessStartInfo("IExplore.exe", url);
                Process.Start(startInfo);
            }
            catch (Exception ex)
            {
                ReportError(url, ex);
                throw;
            }
        }

        private static void ReportError(string url, Exception ex)
        {
            // Built-in text, kept unless the resource dictionary loads and contains the localized
            // key.
            string strError = "Failed to open browser. Please, visit http://www.vendor.example manually.";
            try
            {
                // A load failure, or a null result from the cast, ends in the empty catch, so the
                // built-in text is shown.
                ResourceDictionary dict = Application.LoadComponent(new Uri("Utils;component/UtilsResources.xaml", System.UriKind.Relative)) as ResourceDictionary;
                if (dict.Contains("BrowserHelper_ErrorOpenBrowserFailed"))
                {
                    strError = dict["BrowserHelper_ErrorOpenBrowserFailed"] as string;
                }
            }
            catch (Exception)
            { }

            MessageBox.Show(strError, "Tormera Error");
        }
    }
}
