/*
 * Static WPF helpers that walk visual and logical trees, build one-way bindings, compute custom
 * popup placements and load resource dictionaries. They also handle per-monitor window geometry,
 * focus, flashing, icons and browser zoom through Win32 calls. The downward searches are
 * depth-first, searching a whole child subtree before the next sibling, and return the first match
 * or null. The shared field sysDPI is the scale factor that GetMyWorkArea and GetMyScreen pass to
 * GenUtils.UnzoomRect and that ZoomWebBrowserBySysDPI squares into a zoom percentage. Several
 * window and icon helpers catch exceptions and log or drop them instead of throwing.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;
using System.Windows.Interop;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Collections.Generic;

using BelsaTra.BaseServices.DebugUtils;

namespace BelsaTra.Utils
{
    public static class GUIUtils
    {
        /// <summary>
        /// Display scale factor shared by the monitor helpers and the browser zoom. With the
        /// default of 1, the zoom step computes 100 and sends nothing.
        /// </summary>
        public static double sysDPI = 1;
        public static bool useWinXpStyleScaling = true;

        //--------------------------------------------------------------------------------
        // adapted from
        // http://www.codeproject.com/useritems/hitdetectinwpf.asp

        //--------------------------------------------------------------------------------
        public static childItem FindVisualChild<childItem>(this DependencyObject obj)
            where childItem : DependencyObject
        {
            // Pre-order search in which obj itself is never tested. Take a Grid holding a Border
            // that wraps TextBox A, followed by TextBox B: the Border fails the test, its subtree
            // yields A, and B is never reached.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);
                if (child != null && child is childItem)
                    return (childItem)child;

                childItem childOfChild = FindVisualChild<childItem>(child);
                if (childOfChild != null)
                    return childOfChild;
            }
            return null;
        }

        //--------------------------------------------------------------------------------
        // adapted from http://www.codeproject.com/useritems/VisualTreeHelperEx.asp
        public static DependencyObject FindLogicalAncestor(DependencyObject startElement, Predicate<DependencyObject> condition)
        {
            // startElement itself is tested first, so a matching start is returned unchanged. A
            // null start, or no match up to the logical root, yields null.
            DependencyObject current = startElement;
            while (current != null && !condition(current))
            {
                current = LogicalTreeHelper.GetParent(current);
            }
            return current;
        }

        /// <summary>
        /// Finds the next ancestor element of the indicated type in the logical tree.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="startElement">The start element.</param>
        /// <returns></returns>
        public static T FindLogicalAncestorByType<T>(DependencyObject startElement) where T : DependencyObject
        {
            // The cast cannot fail, because the walk returns either null or an object that passed
            // the "is T" test.
            return (T)FindLogicalAncestor(startElement, (o) => o is T);
        }

        /// <summary>
        /// Finds the specified ancestor in the visual tree.
        /// </summary>
        /// <param name="startElement">The start element.</param>
        /// <param name="condition">The condition.</param>
        /// <returns></returns>
        public static DependencyObject FindVisualAncestor(DependencyObject startElement, Predicate<DependencyObject> condition)
        {
            DependencyObject current = startElement;
            while (current != null && !condition(current))
            {
                // The condition is checked before climbing. Any object that is not a Visual,
                // including a Visual3D, ends the walk with null instead of being passed to
                // VisualTreeHelper.GetParent.
                if (current is Visual)
                    current = VisualTreeHelper.GetParent(current);
                else
                    return null;
            }
            return current;
        }

        /// <summary>
        /// Finds the next ancestor element of the indicated type in the visual tree.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="startElement">The start element.</param>
        /// <returns></returns>
        public static T FindVisualAncestorByType<T>(this DependencyObject startElement) where T : DependencyObject
        {
            return (T)FindVisualAncestor(startElement, (o) => o is T);
        }

        /// <summary>
        /// Finds the root of the logical tree.
        /// </summary>
        /// <param name="startElement">The start element.</param>
        /// <returns></returns>
        public static DependencyObject FindLogicalRoot(DependencyObject startElement)
        {
            // Keeps the last non-null object seen while climbing, so the result is null only for a
            // null start.
            DependencyObject root = null, current = startElement;
            while (current != null)
            {
                root = current;
                current = LogicalTreeHelper.GetParent(current);
            }
            return root;
        }

        /// <summary>
        /// Finds a descendant in visual tree, depth-first using top-down approach.
        /// </summary>
        /// <param name="startElement">The start element.</param>
        /// <param name="condition">The condition.</param>
        /// <returns></returns>
        public static DependencyObject FindVisualDescendant(DependencyObject startElement, Predicate<DependencyObject> condition)
        {
            if (startElement != null)
            {
                // Pre-order and inclusive: the start element is tested before any child, unlike
                // FindVisualChild, which tests only descendants.
                if (condition(startElement))
                {
                    return startElement;
                }

                int count = VisualTreeHelper.GetChildrenCount(startElement);
                for (int i = 0; i < count; i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(startElement, i);
                    DependencyObject retval = FindVisualDescendant(child, condition);
                    if (retval != null) return retval;
                }
            }
            return null;
        }

        /// <summary>
        /// Finds a descendant in visual tree, depth-first using top-down approach.
        /// Strictly according to LogicalTree.
        /// </summary>
        /// <param name="startElement">The start element.</param>
        /// <param name="condition">The condition.</param>
        /// <returns></returns>
        public static DependencyObject FindVisualDescendant_ByLogicalTree(DependencyObject startElement, Predicate<DependencyObject> condition)
        {
            if (startElement != null)
            {
                // Only Visual and Visual3D nodes are offered to the condition, but the logical
                // children of every node are still searched. A non-visual node is therefore
                // skipped as a candidate, not as a branch.
                if (startElement is Visual || startElement is System.Windows.Media.Media3D.Visual3D)
                {
                    if (condition(startElement))
                    {
                        return startElement;
                    }
                }

                foreach (var item in LogicalTreeHelper.GetChildren(startElement))
                {
                    // Logical children can be plain objects such as strings. The cast turns them
                    // into null, which the recursion treats as no match.
                    DependencyObject result = FindVisualDescendant_ByLogicalTree(item as DependencyObject, condition);
                    if (result != null)
                        return result;
                }
            }
            return null;
        }

        /// <summary>
        /// Finds the next descendant element of the indicated type in the visual tree.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="startElement">The start element.</param>
        /// <returns></returns>
        public static T FindVisualDescendantByType<T>(DependencyObject startElement) where T : DependencyObject
        {
            // The search includes startElement, so a start that is already a T is returned. The
            // cast cannot fail, since the result is null or passed "is T".
            return (T)FindVisualDescendant(startElement, (o) => o is T);
        }

        /// <summary>
        /// Finds the root of the visual tree.
        /// </summary>
        /// <param name="startElement">The start element.</param>
        /// <returns></returns>
        public static DependencyObject FindVisualRoot(DependencyObject startElement)
        {
            // Stops at the first element whose visual parent is null, which is the topmost visual
            // above startElement.
            return FindVisualAncestor(startElement, (o) => VisualTreeHelper.GetParent(o) == null);
        }

        //--------------------------------------------------------------------------------
        public static IEnumerable<Visual> GetVisualChildren(Visual parent)
        {
            // Lazy: nothing runs until enumeration starts, and the child count is read once at
            // that point.
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                Visual child = (Visual)VisualTreeHelper.GetChild(parent, i);
                yield return child;
            }
        }

        //--------------------------------------------------------------------------------
        public static bool IsVisualChildOf(DependencyObject supposedChild, DependencyObject parent)
        {
            // Searches the whole subtree below parent, not only its direct children. parent itself
            // never counts, so IsVisualChildOf(x, x) is false.
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                if (child != null && child == supposedChild)
                    return true;
                if (IsVisualChildOf(supposedChild, child))
                    return true;
            }
            return false;
        }

        //--------------------------------------------------------------------------------
        public static void RemoveAllStylesFromChildren(DependencyObject obj)
        {
            int count = VisualTreeHelper.GetChildrenCount(obj);
            for (int i = 0; i < count; i++)
            {
                // Clears the Style of every FrameworkElement at any depth below obj, while obj's
                // own style is left alone. Children that are not FrameworkElements are still
                // descended.
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);
                if (child != null)
                {
                    FrameworkElement feChild = child as FrameworkElement;
                    if (feChild != null)
                        feChild.Style = null;
                    RemoveAllStylesFromChildren(child);
                }
            }
        }

        //--------------------------------------------------------------------------------
        public static BindingBase GetControlBinding(DependencyProperty property, object control, BindingMode bindingMode = BindingMode.OneWay)
        {
            // Only the property's Name becomes the binding path, so the path is resolved by name
            // on the source object.
            return GetControlBinding(property.Name, control, bindingMode);
        }

        //--------------------------------------------------------------------------------
        public static BindingBase GetControlBinding(string property, object control, BindingMode bindingMode = BindingMode.OneWay)
        {
            // Source is the control itself, so the binding reads from that object regardless of
            // any DataContext. The mode defaults to OneWay.
            var binding = new Binding(property) { Mode = bindingMode, Source = control };
            return binding;
        }

        //--------------------------------------------------------------------------------
        public static BindingBase GetControlBindingWithConverter(DependencyProperty property, object control, IValueConverter converter, object converterParameter = null)
        {
            return GetControlBindingWithConverter(property.Name, control, converter, converterParameter);
        }

        //--------------------------------------------------------------------------------
        public static BindingBase GetControlBindingWithConverter(string property, object control, IValueConverter converter, object converterParameter = null)
        {
            // Mode is fixed at OneWay in this overload, and the converter parameter defaults to
            // null.
            var binding = new Binding(property) { Mode = BindingMode.OneWay, Source = control, Converter = converter, ConverterParameter = converterParameter };
            return binding;
        }

        /// <summary>
        /// Matches the CustomPopupPlacementCallback shape, where WPF tries the returned placements
        /// in order and prefers the first that keeps the popup on screen. offset is a struct copy,
        /// so changing it does not affect the caller. Example: a 100x30 target, a 200x150 popup and
        /// offset (0,0) give (0,30), placing the popup's top-left at the target's bottom-left. The
        /// fallback (0,-150) puts the popup's bottom edge on the target's top edge.
        /// </summary>
        public static CustomPopupPlacement[] placePopupBelowTarget(Size popupSize, Size targetSize, Point offset)
        {
            offset.Y += targetSize.Height;

            CustomPopupPlacement placement1 = new CustomPopupPlacement(offset, PopupPrimaryAxis.None);
            CustomPopupPlacement placement2 = new CustomPopupPlacement(new Point(0, -popupSize.Height), PopupPrimaryAxis.Vertical);

            return new CustomPopupPlacement[] { placement1, placement2 };
        }

        public static CustomPopupPlacement[] placePopupRightAndBelowTarget(Size popupSize, Size targetSize, Point offset)
        {
            // Aligns the popup's right edge with the target's right edge: with the numbers above,
            // X = 0 + 100 - 200 = -100. The fallback keeps X at 0, so when it is used the left
            // edges align instead.
            offset.X = offset.X + targetSize.Width - popupSize.Width;
            offset.Y += targetSize.Height;

            CustomPopupPlacement placement1 = new CustomPopupPlacement(offset, PopupPrimaryAxis.None);
            CustomPopupPlacement placement2 = new CustomPopupPlacement(new Point(0, -popupSize.Height), PopupPrimaryAxis.Vertical);

            return new CustomPopupPlacement[] { placement1, placement2 };
        }

        //--------------------------------------------------------------------------------
        public static CustomPopupPlacement[] placePopupAboveTarget(Size popupSize, Size targetSize, Point offset)
        {
            // Raises the popup by its own height so its bottom edge meets the target's top edge.
            // With a single placement there is no fallback.
            offset.Y -= popupSize.Height;

            CustomPopupPlacement placement1 = new CustomPopupPlacement(offset, PopupPrimaryAxis.None);

            return new CustomPopupPlacement[] { placement1 };
        }

        public static CustomPopupPlacement[] placePopupRightAndAboveTarget(Size popupSize, Size targetSize, Point offset)
        {
            // Right-edge alignment combined with the upward shift: a 200x150 popup over a 100x30
            // target at offset (0,0) lands at (-100,-150).
            offset.X = offset.X + targetSize.Width - popupSize.Width;
            offset.Y -= popupSize.Height;

            CustomPopupPlacement placement1 = new CustomPopupPlacement(offset, PopupPrimaryAxis.None);

            return new CustomPopupPlacement[] { placement1 };
        }

        //--------------------------------------------------------------------------------
        // loads a new resource dictionary, freeing up the path and loading the new one
        public static ResourceDictionary LoadResourceDictionaryFile(string module, string dictionaryFileName, string dictionaryFolder, ResourceDictionary oldResDict)
        {
            using (ScopedTraceNET stnet = new ScopedTraceNET("GUIUtils.LoadResourceDictionaryFile"))
            {
                ResourceDictionary rdRetVal = null;

                Uri assemblyResourceUri = null;

                try
                {
                    // The old dictionary is removed before the new one is built, so if loading
                    // then fails the application keeps neither. Callers pass back the dictionary
                    // returned last time in order to swap one for another.
                    if (oldResDict != null)
                        Application.Current.Resources.MergedDictionaries.Remove(oldResDict);

                    // An empty file name only removes oldResDict and returns null.
                    if (!string.IsNullOrEmpty(dictionaryFileName))
                    {
                        // Builds a relative pack path. Module "Lib", folder "Themes" and name
                        // "Blue" give "/Lib;component/Themes/Blue.xaml", and without a module the
                        // result is "/Themes/Blue.xaml". ".xaml" is always appended, so the name
                        // must omit it.
                        string assemblyResourcePath = "/";

                        if (!string.IsNullOrEmpty(module))
                            assemblyResourcePath += module + ";component/";

                        if (!string.IsNullOrEmpty(dictionaryFolder))
                            assemblyResourcePath += dictionaryFolder + "/";

                        assemblyResourcePath += dictionaryFileName + ".xaml";

                        assemblyResourceUri = new Uri(assemblyResourcePath, UriKind.Relative);

                        rdRetVal = Application.LoadComponent(assemblyResourceUri) as ResourceDictionary;

                        Application.Current.Resources.MergedDictionaries.Add(rdRetVal);
                    }
                }
                catch (Exception ex)
                {
                    // On any exception, the error is logged with the URI built so far (null if the
                    // failure came earlier) and whatever rdRetVal holds is returned.
                    Logger.Instance().WriteLog(LogLevels.Error, string.Format("Error in LoadSkinStylesFile for skinUri={0}: {1}", assemblyResourceUri, ex.Message));
                }
                return rdRetVal;
            }
        }

        //--------------------------------------------------------------------------------
        public static ResourceDictionary LoadResourceDictionary(string dictionaryFileName)
        {
            ResourceDictionary resDic = null;
            try
            {
                if (!string.IsNullOrEmpty(dictionaryFileName))
                {
                    // This method always loads from one fixed assembly and expects the caller to
                    // supply folder and extension. Unlike LoadResourceDictionaryFile, it does not
                    // merge the result into application resources.
                    string skinPath = @"/TormeraGUI;component/";

                    // skin skin location. Can be changeable in the future
                    skinPath += dictionaryFileName;

                    // constract Uri
                    Uri skinUri = new Uri(skinPath, UriKind.Relative);

                    // load skin file
                    resDic = Application.LoadComponent(skinUri) as ResourceDictionary;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and return null. An empty name also returns null, without
                // logging.
                Logger.Instance().WriteLog(LogLevels.Error, "Error in LoadResourceDictionary: " + ex.Message);
            }
            return resDic;
        }

        /// <summary>
        ///   Searches for a named <see cref="FrameworkElement" /> in the tree.
        /// </summary>
        /// <typeparam name="T">The type of named element to be found.</typeparam>
        /// <param name="name">The Name of the <see cref="DependencyObject" /> to find.</param>
        /// <param name="reference">The reference <see cref="DependencyObject" />.</param>
        /// <returns>
        ///   The requested <see cref="DependencyObject" /> or <c>null</c> if it was not found.
        /// </returns>
        public static T FindName<T>(string name, DependencyObject reference) where T : FrameworkElement
        {
            // An empty name is rejected with ArgumentNullException, just like a null one.
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");
            if (reference == null)
                throw new ArgumentNullException("reference");

            return FindNameInternal<T>(name, reference);
        }

        //--------------------------------------------------------------------------------
        private static T FindNameInternal<T>(string name, DependencyObject reference)
            where T : FrameworkElement
        {
            // Searches only the visual descendants of reference, in pre-order. The Name test is
            // exact and case-sensitive, and an element of the right type with another name is
            // still searched below.
            foreach (DependencyObject childObject in GetChildren(reference))
            {
                T childElement = childObject as T;
                if (childElement != null && childElement.Name == name) return childElement;

                childElement = FindNameInternal<T>(name, childObject);
                if (childElement != null) return childElement;
            }

            return null;
        }

        // We in WPF have the enumerator of GetChildren
        //--------------------------------------------------------------------------------
        private static IEnumerable<DependencyObject> GetChildren(DependencyObject reference)
        {
            int childCount = VisualTreeHelper.GetChildrenCount(reference);
            for (int i = 0; i < childCount; i++)
            {
                yield return VisualTreeHelper.GetChild(reference, i);
            }
        }

        //--------------------------------------------------------------------------------
        public static void SetWindowOwner_MainWnd(Window wnd)
        {
            // The owner is set only when an application, a main window, and a visible main window
            // all exist; otherwise wnd is unchanged. WPF throws when the owner has never been
            // shown.
            if (Application.Current != null)
            {
                if (Application.Current.MainWindow != null)
                {
                    if (Application.Current.MainWindow.IsVisible)
                        wnd.Owner = Application.Current.MainWindow;
                }
            }
        }

        // does not consider other monitors and thus is wrong: GetSystemMetrics_VirtualScreen
        //--------------------------------------------------------------------------------
        public static Rect GetMyWorkArea(Window window)
        {
            // This is the fallback if the monitor query fails or throws: the primary work area
            // from SystemParameters, shrunk by one unit each way, and not passed through
            // UnzoomRect.
            Rect workArea = SystemParameters.WorkArea;

            // hack to avoid flickering on Windows vista on moving a window between monitors
            workArea.Width -= 1;
            workArea.Height -= 1;

            try
            {
                WindowInteropHelper wih = new WindowInteropHelper(window);
                IntPtr ptrMainWnd = wih.Handle;

                //--------------------------------------------------------------------------------
                IntPtr hMonitor = User32.MonitorFromWindow(ptrMainWnd, Win32Constants.MONITOR_DEFAULTTONEAREST);
                if (hMonitor != IntPtr.Zero)
                {
                    Win32Structures.MONITORINFO monitorInfo = new Win32Structures.MONITORINFO();
                    monitorInfo.Init();
                    User32.GetMonitorInfo(hMonitor, ref monitorInfo);

                    Win32Structures.RECT monitorWorkArea = monitorInfo.WorkArea;

                    // On success, the whole rectangle is replaced by the nearest monitor's work
                    // area, dropping the one-unit shrink, and is then scaled via UnzoomRect with
                    // sysDPI. Example: left 1920 and right 3780 give a width of 1860.
                    workArea.X = monitorWorkArea.left;
                    workArea.Y = monitorWorkArea.top;
                    workArea.Width = (monitorWorkArea.right - monitorWorkArea.left); 
                    workArea.Height = (monitorWorkArea.bottom - monitorWorkArea.top); 

                    workArea = GenUtils.UnzoomRect(workArea, GUIUtils.sysDPI, true);
                }

            }
            catch (Exception)
            {
            }

            return workArea;
        }

        public static Rect GetMyScreen(Window window)
        {
            // The fallback is the primary screen size at origin (0,0). This method has no
            // try/catch, and both the fallback and the monitor rectangle go through UnzoomRect.
            Rect screen = new Rect(0, 0, SystemParameters.PrimaryScreenWidth, SystemParameters.PrimaryScreenHeight);

            //--------------------------------------------------------------------------------
            WindowInteropHelper wih = new WindowInteropHelper(window);
            IntPtr ptrMainWnd = wih.Handle;

            //--------------------------------------------------------------------------------
            IntPtr hMonitor = User32.MonitorFromWindow(ptrMainWnd, Win32Constants.MONITOR_DEFAULTTONEAREST);
            if (hMonitor != IntPtr.Zero)
            {
                Win32Structures.MONITORINFO monitorInfo = new Win32Structures.MONITORINFO();
                monitorInfo.Init();
                User32.GetMonitorInfo(hMonitor, ref monitorInfo);

                // Uses the full monitor bounds rather than the work area, so areas such as
                // taskbars are included.
                Win32Structures.RECT monitorScreen = monitorInfo.Monitor;

                screen.X = monitorScreen.left;
                screen.Y = monitorScreen.top;
                screen.Width = (monitorScreen.right - monitorScreen.left);
                screen.Height = (monitorScreen.bottom - monitorScreen.top);
            }

            return GenUtils.UnzoomRect(screen, GUIUtils.sysDPI, true);
        }

        public static Size MeasureString(TextBlock textBlock, string candidate)
        {
            // Uses the TextBlock's font family, style, weight, stretch and size, but always
            // CurrentUICulture and left-to-right flow. Padding and wrapping are ignored, and the
            // brush does not affect the size.
            FormattedText formattedText = new FormattedText(
                                                candidate,
                                                System.Globalization.CultureInfo.CurrentUICulture,
                                                System.Windows.FlowDirection.LeftToRight,
                                                new Typeface(
                                                    textBlock.FontFamily,
                                                    textBlock.FontStyle,
                                                    textBlock.FontWeight,
                                                    textBlock.FontStretch),
                                                textBlock.FontSize,
                                                System.Windows.Media.Brushes.Black);

            return new Size(formattedText.Width, formattedText.Height);
        }

        //--------------------------------------------------------------------------------
        public static void PopWindowToFront(Window wnd)
        {
            if (wnd != null)
            {
                try
                {
                    // Toggling Topmost on and then off lifts the window above others while leaving
                    // it an ordinary window. Any exception is dropped.
                    wnd.Focus();

                    if (!wnd.IsActive)
                        wnd.Activate();

                    wnd.Topmost = true;
                    wnd.Topmost = false;
                }
                catch (Exception)
                {
                }
            }
        }

        //--------------------------------------------------------------------------------
        public static void FlashWindow(Window wnd)
        {
            if (wnd != null)
            {
                try
                {
                    IntPtr pWnd = new WindowInteropHelper(wnd).Handle;
                    // With bInvert set to true, the caption flashes once. Exceptions are dropped.
                    User32.FlashWindow(pWnd, true);
                }
                catch (Exception)
                {
                }
            }
        }

        //--------------------------------------------------------------------------------
        public static bool IsMouseOverWindow(Window window, Win32Structures.POINT? pointToCheck = null)
        {
            try
            {
                Win32Structures.POINT p;
                // The point is in screen coordinates, as GetCursorPos returns and WindowFromPoint
                // expects. If the cursor cannot be read, the answer is false.
                if (pointToCheck.HasValue)
                {
                    p = pointToCheck.Value;
                }
                else
                {
                    if (!User32.GetCursorPos(out p))
                        return false;
                }

                IntPtr pointedWindow = User32.WindowFromPoint(p);

                WindowInteropHelper wih = new WindowInteropHelper(window);
                IntPtr ptrWnd = wih.Handle;

                if (pointedWindow == ptrWnd)
                    return true;

                // A point over a child window, such as a hosted native control, matches through
                // its root ancestor. Any exception also yields false.
                IntPtr topWindow = User32.GetAncestor(pointedWindow, Win32Enums.GetAncestorFlags.GetRoot);

                if (ptrWnd == topWindow)
                    return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Holds the converted application icon. Once a conversion succeeds, GetMainICO returns
        /// this handle on every later call. A failed conversion leaves it null, so the next call
        /// tries again.
        /// </summary>
        static System.Drawing.Icon mainIcon = null;

        private static BitmapFrame GetIconIntendedForApp(bool stash)
        {
            // BitmapFrame.Create throws if the chosen resource is missing, and the callers catch
            // that.
            string icoName = (stash) ? "stash.ico" : "Tormera.ico";
            Uri uri = new Uri("pack://application:,,,/Resources/" + icoName, UriKind.RelativeOrAbsolute);
            return BitmapFrame.Create(uri);
        }

        //--------------------------------------------------------------------------------
        public static void SetMainIconToWindow(Window wnd, bool stash)
        {
            try
            {
                // On failure, the error is logged and the window keeps its current icon.
                BitmapFrame imageSrc = GetIconIntendedForApp(stash);
                if (imageSrc != null)
                    wnd.Icon = imageSrc;
            }
            catch (Exception ex)
            {
                Logger.Instance().WriteLog(LogLevels.Error, "Tormera.ico missing? Window icon can't be added. " + ex.Message);
            }
        }

        //--------------------------------------------------------------------------------
        private static System.Drawing.Icon ToIcon(ImageSource imageSource)
        {
            if (imageSource == null) return null;

            // Lays the source out in an Image arranged at 32x32 and renders it into a 32x32, 96
            // DPI Pbgra32 bitmap. It then re-encodes that as PNG in memory and loads it into a
            // GDI+ Bitmap, whose GetHicon supplies the icon handle.
            Image image = new Image();
            image.Source = imageSource;
            image.Arrange(new Rect(0, 0, 32, 32));
            image.UpdateLayout();

            RenderTargetBitmap rtb = new RenderTargetBitmap(32, 32, 96, 96, PixelFormats.Pbgra32);
            rtb.Render(image);

            PngBitmapEncoder pbe = new PngBitmapEncoder();
            pbe.Frames.Add(BitmapFrame.Create(rtb));

            MemoryStream ms = new MemoryStream();
            pbe.Save(ms);

            System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(ms);

            IntPtr hIcon = bitmap.GetHicon();
            bitmap.Dispose();
            ms.Dispose();

            // do not dispose/destroy icon, neither here nor later after loading from handle:
            // the icon still belongs to the ImageSource so it is destroyed then
            // or can be destroyed using DestroyIcon method
            // see: https://msdn.microsoft.com/en-us/library/windows/desktop/ms648063.aspx

            System.Drawing.Icon icon = System.Drawing.Icon.FromHandle(hIcon);

            return icon;
        }

        public static IntPtr GetMainICO(bool stash)
        {
            if (mainIcon == null)
            {
                try
                {
                    BitmapFrame imageSrc = GetIconIntendedForApp(stash);
                    mainIcon = ToIcon(imageSrc);
                }
                catch (Exception ex)
                {
                    Logger.Instance().WriteLog(LogLevels.Error, "GetMainICO failed. " + ex.Message);
                }
            }

            // Returns IntPtr.Zero when no icon could be built.
            if (mainIcon != null)
                return mainIcon.Handle;

            return IntPtr.Zero;
        }

        //--------------------------------------------------------------------------------
        public static void WmGetMinMaxInfo_AdjustedToWorkArea(IntPtr hwnd, IntPtr lParam, Action<Win32Structures.MINMAXINFO> customSizeHandling)
        {
            //--------------------------------------------------------------------------------
            Win32Structures.MINMAXINFO mmi = (Win32Structures.MINMAXINFO)Marshal.PtrToStructure(lParam, typeof(Win32Structures.MINMAXINFO)); 

            // Adjust the maximized size and position to fit the work area of the correct monitor
            IntPtr monitor = User32.MonitorFromWindow(hwnd, Win32Constants.MONITOR_DEFAULTTONEAREST);
            // lParam must point to a MINMAXINFO structure, which is read here and written back at
            // the end. Without a monitor handle, only the callback runs.
            if (monitor != IntPtr.Zero)
            {
                //--------------------------------------------------------------------------------
                Win32Structures.MONITORINFO monitorInfo = new Win32Structures.MONITORINFO();
                monitorInfo.Init();
                User32.GetMonitorInfo(monitor, ref monitorInfo);

                //--------------------------------------------------------------------------------
                Win32Structures.RECT workArea = monitorInfo.WorkArea;
                Win32Structures.RECT monitorRect = monitorInfo.Monitor;

                // ptMaxPosition is relative to the monitor's top-left, and ptMaxSize is the work
                // area's size. Example: a monitor with left 1920 and a work area from 1980 to 3840
                // give a position x of 60 and a width of 1860. The callback receives mmi after
                // these changes.
                mmi.ptMaxPosition.x = Math.Abs(workArea.left - monitorRect.left);
                mmi.ptMaxPosition.y = Math.Abs(workArea.top - monitorRect.top);
                mmi.ptMaxSize.x = Math.Abs(workArea.right - workArea.left);
                mmi.ptMaxSize.y = Math.Abs(workArea.bottom - workArea.top);
            }

            // Set the minimun/maximum size of the user can resize the window
            if (customSizeHandling != null)
                customSizeHandling(mmi);

            // Set the values back to lParam
            Marshal.StructureToPtr(mmi, lParam, true);
        }

        //--------------------------------------------------------------------------------
        // see http://stackoverflow.com/questions/5565093/wpf-webbrowser-control-zoom
        public static void ZoomWebBrowserBySysDPI(System.Windows.Controls.WebBrowser webBrowser)
        {
            // Squares the scale factor: sysDPI 1.25 gives 100 * 1.5625 = 156.25, truncated to 156.
            // At 1 the result is 100, and nothing is sent.
            int iZoomFactor = (int)(100 * sysDPI * sysDPI);

            if (iZoomFactor != 100)
            {
                // Reads the WebBrowser's non-public ActiveX field by reflection and calls ExecWB
                // on it late-bound. A missing or null field does nothing, and any other failure is
                // logged.
                try
                {
                    //--------------------------------------------------------------------------------
                    System.Reflection.FieldInfo fi = typeof(System.Windows.Controls.WebBrowser).GetField("_axIWebBrowser2", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                    if (fi != null)
                    {
                        object oWebBrowser = fi.GetValue(webBrowser);
                        if (oWebBrowser != null)
                        {
                            oWebBrowser.GetType().InvokeMember("ExecWB",
                            System.Reflection.BindingFlags.InvokeMethod,
                            null, oWebBrowser, new object[] {
                                63,
                                0,
                                iZoomFactor,
                                IntPtr.Zero
                            });
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Instance().WriteLog(LogLevels.Error, "Error setting zoom factor: " + ex.Message);
                }
            }
        }
    }
}
