/*
 * Stacks the real text box, a grey placeholder box and a label in one grid cell and switches which
 * one shows as focus and text change. The real text box is the only input: its TextChanged drives
 * the read-only HasText, whose callback works with the focus handlers to choose the visible layer.
 * When the box is unfocused, has text and DisplayContent is set, the typed text is painted in the
 * background colour and the label shows instead; the next focus restores it. Style properties are
 * forwarded to the inner parts, with AlarmingState choosing the real text box's style.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using BelsaTra.Utils;

namespace BelsaTra.GarmeRix {
    /// <summary>
    /// WPFInfoTextBox.xaml 的交互逻辑
    /// </summary>
    public partial class WPFInfoTextBox : UserControl {
        #region Fields
        /// <summary>
        /// Set when focus arrives while the left button is held, so select-all waits for the
        /// release. It is cleared by that release or once the user drags out a selection of their
        /// own.
        /// </summary>
        bool canSelect = false;
        /// <summary>
        /// The real text box's foreground, saved while its text is painted in the background colour
        /// behind the label. Null means no swap is in effect, which is why focus restores it only
        /// once.
        /// </summary>
        Brush foregroundOfNormalTextBox = null;

        /// <summary>
        /// All property fields in this region are registered in the static constructor below.
        /// </summary>
        public static readonly DependencyProperty NormalTextProperty;
        public static readonly DependencyProperty GrayedTextProperty;
        public static readonly DependencyProperty ClearButtonTooltipProperty;

        // Style Properties
        public static readonly DependencyProperty GrayedTextBoxStyleProperty;
        public static readonly DependencyProperty NormalTextBoxStyleProperty;
        /// <summary>
        /// Used in place of NormalTextBoxStyle on the real text box while AlarmingState is true.
        /// </summary>
        public static readonly DependencyProperty AlarmingStateNormalTextBoxStyleProperty;
        public static readonly DependencyProperty XButtonStyleProperty;

        // HasText Property
        private static readonly DependencyPropertyKey HasTextPropertyKey;
        /// <summary>
        /// Read-only to callers. Only textBoxNormal_TextChanged sets it, through the private
        /// HasTextPropertyKey.
        /// </summary>
        public static readonly DependencyProperty HasTextProperty;

        public static readonly DependencyProperty HasXButtonProperty;
        public static readonly DependencyProperty AlarmingStateProperty;
        /// <summary>
        /// When true, the clear button also moves keyboard focus into the real text box. The
        /// default is false.
        /// </summary>
        public static readonly DependencyProperty FocusTextBoxWhenClearProperty;
        #endregion

        #region ctor
        static WPFInfoTextBox() {
            NormalTextProperty = DependencyProperty.Register("NormalText", typeof(string), typeof(WPFInfoTextBox), new PropertyMetadata(string.Empty));
            GrayedTextProperty = DependencyProperty.Register("GrayedText", typeof(string), typeof(WPFInfoTextBox), new PropertyMetadata(string.Empty));
            ClearButtonTooltipProperty = DependencyProperty.Register("ClearButtonTooltip", typeof(string), typeof(WPFInfoTextBox), new PropertyMetadata(string.Empty));

            GrayedTextBoxStyleProperty = DependencyProperty.Register("GrayedTextBoxStyle", typeof(Style), typeof(WPFInfoTextBox),
                new FrameworkPropertyMetadata((Style)null, OnGrayedTextBoxStylePropertyChanged));
            NormalTextBoxStyleProperty = DependencyProperty.Register("NormalTextBoxStyle", typeof(Style), typeof(WPFInfoTextBox),
                new FrameworkPropertyMetadata((Style)null, OnNormalTextBoxStylePropertyChanged));
            AlarmingStateNormalTextBoxStyleProperty = DependencyProperty.Register("AlarmingStateNormalTextBoxStyle", typeof(Style), typeof(WPFInfoTextBox),
                new FrameworkPropertyMetadata((Style)null, OnAlarmingStateNormalTextBoxStylePropertyChanged));
            XButtonStyleProperty = DependencyProperty.Register("XButtonStyle", typeof(Style), typeof(WPFInfoTextBox),
                new FrameworkPropertyMetadata((Style)null, OnXButtonStylePropertyChanged));

            HasTextPropertyKey = DependencyProperty.RegisterReadOnly("HasText", typeof(bool), typeof(WPFInfoTextBox),
                new PropertyMetadata(false, OnHasTextPropertyChanged));
            HasTextProperty = HasTextPropertyKey.DependencyProperty;

            HasXButtonProperty = DependencyProperty.Register("HasXButton", typeof(bool), typeof(WPFInfoTextBox),
                new FrameworkPropertyMetadata((bool)false, OnHasXButtonPropertyChanged));
            AlarmingStateProperty = DependencyProperty.Register("AlarmingState", typeof(bool), typeof(WPFInfoTextBox),
                new FrameworkPropertyMetadata(false, OnAlarmingStatePropertyChanged));
            FocusTextBoxWhenClearProperty = DependencyProperty.Register("FocusTextBoxWhenClear", typeof(bool), typeof(WPFInfoTextBox),
                new FrameworkPropertyMetadata((bool)false));
        }

        public WPFInfoTextBox() {
            // InitializeComponent assigns textBoxNormal, textBoxGrayed, labelDisplayContent and
            // buttonClear, which every callback and handler below uses.
            using (new HpcHelperNET("WPFInfoTextBox.ctor")) {
                InitializeComponent();
            }
        }
        #endregion

        #region Properties

        public string NormalText {
            get {
                return (string)GetValue(NormalTextProperty);
            }
            set {
                SetValue(NormalTextProperty, value);
            }
        }

        public string GrayedText {
            get {
                return (string)GetValue(GrayedTextProperty);
            }
            set {
                SetValue(GrayedTextProperty, value);
            }
        }

        public string ClearButtonTooltip {
            get {
                return (string)GetValue(ClearButtonTooltipProperty);
            }
            set {
                SetValue(ClearButtonTooltipProperty, value);
            }
        }

        public Style GrayedTextBoxStyle {
            get {
                return (Style)GetValue(GrayedTextBoxStyleProperty);
            }
            set {
                SetValue(GrayedTextBoxStyleProperty, value);
            }
        }

        private static void OnGrayedTextBoxStylePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            var wzTextbox = d as WPFInfoTextBox;
            // Only a non-null Style is applied, so clearing GrayedTextBoxStyle leaves the last
            // style on the placeholder box.
            if (e.NewValue is Style) {
                wzTextbox.textBoxGrayed.Style = e.NewValue as Style;
            }
        }

        public Style NormalTextBoxStyle {
            get {
                return (Style)GetValue(NormalTextBoxStyleProperty);
            }
            set {
                SetValue(NormalTextBoxStyleProperty, value);
            }
        }

        private static void OnNormalTextBoxStylePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            var wzTextBox = d as WPFInfoTextBox;
            // Applied at once only outside the alarming state. Otherwise the value waits until
            // OnAlarmingStatePropertyChanged applies it when AlarmingState turns false.
            if (e.NewValue is Style && !wzTextBox.AlarmingState) {
                wzTextBox.textBoxNormal.Style = e.NewValue as Style;
            }
        }

        public Style AlarmingStateNormalTextBoxStyle {
            get {
                return (Style)GetValue(AlarmingStateNormalTextBoxStyleProperty);
            }
            set {
                SetValue(AlarmingStateNormalTextBoxStyleProperty, value);
            }
        }

        private static void OnAlarmingStateNormalTextBoxStylePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            var wzTextBox = d as WPFInfoTextBox;
            // Mirrors the normal-style rule: the value is always stored, but it reaches the real
            // text box only while AlarmingState is true.
            if (e.NewValue is Style && wzTextBox.AlarmingState) {
                wzTextBox.textBoxNormal.Style = e.NewValue as Style;
            }
        }

        public Style XButtonStyle {
            get {
                return (Style)GetValue(XButtonStyleProperty);
            }
            set {
                SetValue(XButtonStyleProperty, value);
            }
        }

        private static void OnXButtonStylePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            var wzTextbox = d as WPFInfoTextBox;
            if (e.NewValue is Style) {
                wzTextbox.buttonClear.Style = e.NewValue as Style;
            }
        }

        public bool HasText {
            get {
                return (bool)GetValue(HasTextProperty);
            }
        }

        /// <summary>
        /// Runs only when HasText flips. Gaining text hides the placeholder, and if the box is
        /// unfocused with DisplayContent set, the typed text is hidden behind the label. Losing
        /// text while unfocused shows the placeholder when GrayedText is non-empty and the label
        /// otherwise. While the box is focused, the focus handlers decide what shows instead.
        /// </summary>
        private static void OnHasTextPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            var wzTextbox = d as WPFInfoTextBox;
            if ((bool)e.NewValue) {
                wzTextbox.textBoxGrayed.Visibility = Visibility.Hidden;
                if (!wzTextbox.textBoxNormal.IsKeyboardFocused && wzTextbox.labelDisplayContent.Content != null) {
                    // Kept when the text is already hidden, so the saved colour stays the real one.
                    wzTextbox.foregroundOfNormalTextBox = wzTextbox.foregroundOfNormalTextBox ?? wzTextbox.textBoxNormal.Foreground;
                    // Painting the text in its background colour hides it while the box keeps its
                    // size and place under the label; GotKeyboardFocus undoes this.
                    wzTextbox.textBoxNormal.Foreground = wzTextbox.textBoxNormal.Background;
                    wzTextbox.labelDisplayContent.Visibility = Visibility.Visible;
                }
            } else {
                if (!wzTextbox.textBoxNormal.IsKeyboardFocused) {
                    if (string.IsNullOrEmpty(wzTextbox.textBoxGrayed.Text)) {
                        wzTextbox.textBoxGrayed.Visibility = Visibility.Hidden;
                        wzTextbox.labelDisplayContent.Visibility = Visibility.Visible;
                    } else {
                        wzTextbox.textBoxGrayed.Visibility = Visibility.Visible;
                        wzTextbox.labelDisplayContent.Visibility = Visibility.Hidden;
                    }
                }
            }
        }

        public bool HasXButton {
            get {
                return (bool)GetValue(HasXButtonProperty);
            }
            set {
                SetValue(HasXButtonProperty, value);
            }
        }

        private static void OnHasXButtonPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            var wzTextbox = d as WPFInfoTextBox;
            if ((bool)e.NewValue) {
                wzTextbox.buttonClear.Visibility = Visibility.Visible;
            } else {
                wzTextbox.buttonClear.Visibility = Visibility.Collapsed;
            }
        }

        public bool AlarmingState {
            get {
                return (bool)GetValue(AlarmingStateProperty);
            }
            set {
                SetValue(AlarmingStateProperty, value);
            }
        }

        private static void OnAlarmingStatePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            var wzTextbox = d as WPFInfoTextBox;
            // Switches to the style for the new state even when that style is null, which clears
            // the real text box's style. For example, turning AlarmingState on with no
            // AlarmingStateNormalTextBoxStyle set leaves the box with no style.
            wzTextbox.textBoxNormal.Style = wzTextbox.AlarmingState ? wzTextbox.AlarmingStateNormalTextBoxStyle : wzTextbox.NormalTextBoxStyle;
        }

        public bool FocusTextBoxWhenClear {
            get {
                return (bool)GetValue(FocusTextBoxWhenClearProperty);
            }
            set {
                SetValue(FocusTextBoxWhenClearProperty, value);
            }
        }

        public WPFTextBox TextBoxNormal {
            get {
                return textBoxNormal;
            }
        }

        public WPFTextBox TextBoxGrayed {
            get {
                return textBoxGrayed;
            }
        }

        public WPFButton ButtonClear {
            get {
                return buttonClear;
            }
        }

        /// <summary>
        /// Content shown over the real text box while it is unfocused and has text. Setting it does
        /// not by itself change the visible layer; that happens on the next focus change or HasText
        /// flip.
        /// </summary>
        public object DisplayContent {
            get {
                return labelDisplayContent.Content;
            }
            set {
                labelDisplayContent.Content = value;
            }
        }
        #endregion

        /// <summary>
        /// The comparison skips a redundant write, so the HasText callback runs only on an
        /// empty/non-empty flip. For example, typing "a" then "b" into an empty box triggers it
        /// only for "a". NormalText is then copied from the text box on every change.
        /// </summary>
        private void textBoxNormal_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e) {
            var hasText = textBoxNormal.Text.Length > 0;
            if (hasText != HasText) {
                SetValue(HasTextPropertyKey, hasText);
            }
            NormalText = textBoxNormal.Text;
        }

        /// <summary>
        /// Focus gained with the left button up, such as by Tab or a Focus() call, selects all at
        /// once. With the button down, the coming release would drop the selection, so select-all
        /// is deferred to textBoxNormal_PreviewMouseLeftButtonUp through canSelect.
        /// </summary>
        private void textBoxNormal_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e) {
            if (textBoxNormal.Text.Length > 0) {
                if (Mouse.LeftButton != MouseButtonState.Pressed) {
                    textBoxNormal.SelectAll();
                } else {
                    canSelect = true;
                }
            }
            // While focused, only the real text box shows, with its own foreground.
            textBoxGrayed.Visibility = Visibility.Hidden;
            labelDisplayContent.Visibility = Visibility.Hidden;
            if (foregroundOfNormalTextBox != null) {
                textBoxNormal.Foreground = foregroundOfNormalTextBox;
                foregroundOfNormalTextBox = null;
            }
        }

        /// <summary>
        /// Leaving focus while empty shows the placeholder; leaving with text and DisplayContent
        /// set hides the text behind the label. Text without DisplayContent stays plainly visible.
        /// </summary>
        private void textBoxNormal_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e) {
            if (!HasText) {
                textBoxGrayed.Visibility = Visibility.Visible;
            } else if (labelDisplayContent.Content != null) {
                foregroundOfNormalTextBox = textBoxNormal.Foreground;
                textBoxNormal.Foreground = textBoxNormal.Background;
                labelDisplayContent.Visibility = Visibility.Visible;
            }
        }

        private void textBoxNormal_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            if (canSelect) {
                textBoxNormal.SelectAll();
                textBoxNormal.ReleaseMouseCapture();
                canSelect = false;
                // Because the release is marked handled, the text box's own release handling is
                // skipped, which is why the capture taken at the press is released above by hand.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Assigning empty text runs textBoxNormal_TextChanged, which turns HasText false and
        /// brings back the placeholder or label if the box is unfocused.
        /// </summary>
        private void buttonClear_Click(object sender, RoutedEventArgs e) {
            if (textBoxNormal.Text.Length > 0) {
                textBoxNormal.Text = string.Empty;
            }
            if (FocusTextBoxWhenClear) {
                textBoxNormal.Focus();
            }
        }

        /// <summary>
        /// A drag during the focusing click leaves a non-empty selection, and clearing canSelect
        /// keeps that selection instead of replacing it with select-all on release.
        /// </summary>
        private void textBoxNormal_SelectionChanged(object sender, RoutedEventArgs e) {
            if (textBoxNormal.SelectionLength != 0) {
                canSelect = false;
            }
        }

        /// <summary>
        /// Reports the inner real text box's focus, not this control's, and hides the inherited
        /// IsKeyboardFocused property behind a method of the same name.
        /// </summary>
        public bool IsKeyboardFocused() {
            return textBoxNormal.IsKeyboardFocused;
        }
    }
}
