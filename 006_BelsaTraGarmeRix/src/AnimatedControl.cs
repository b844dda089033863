/*
 * Hosts XAML children in an internal grid and keeps two animation flags. IsAnimated marks the
 * control as animating. PauseAnimation raises ShouldStopAnimation only while IsAnimated is true,
 * and StartTemporaryPausedAnimation clears it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace BelsaTra.GarmeRix {
    /// <summary>
    /// Makes child elements written inside the tag go to Children, which is the grid's collection
    /// rather than Content.
    /// </summary>
    [ContentProperty("Children")]
    public class AnimatedControl : ContentControl, IAnimationController {
        public static readonly DependencyProperty IsAnimatedProperty = DependencyProperty.Register("IsAnimated", typeof (bool), typeof (AnimatedControl), new PropertyMetadata(false, OnIsAnimatedPropertyChanged));
        public static readonly DependencyProperty ShouldStopAnimationProperty = DependencyProperty.Register("ShouldStopAnimation", typeof (bool), typeof (AnimatedControl), new PropertyMetadata(false));
        /// <summary>
        /// Created once in the constructor and set as Content, so Children is never null.
        /// </summary>
        private readonly Grid _childContainer;

        public AnimatedControl() {
            _childContainer = new Grid();
            Content = _childContainer;
        }

        public bool IsAnimated {get {return (bool) GetValue(IsAnimatedProperty);} set {SetValue(IsAnimatedProperty, value);}}

        public bool ShouldStopAnimation {get {return (bool) GetValue(ShouldStopAnimationProperty);} set {SetValue(ShouldStopAnimationProperty, value);}}

        public UIElementCollection Children {get {return _childContainer.Children;}}

        /// <summary>
        /// Left empty, so changing IsAnimated has no effect beyond the stored value.
        /// </summary>
        private static void OnIsAnimatedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {}

        public void PauseAnimation() {
            if(IsAnimated)
                ShouldStopAnimation = true;
        }

        /// <summary>
        /// Clears the flag even when IsAnimated is false.
        /// </summary>
        public void StartTemporaryPausedAnimation() {
            ShouldStopAnimation = false;
        }
    }
}
