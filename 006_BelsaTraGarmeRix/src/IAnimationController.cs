namespace BelsaTra.GarmeRix {
    /// <summary>
    /// Controls the animation of a control: whether it animates, and pausing and resuming it.
    /// </summary>
    public interface IAnimationController {
        bool IsAnimated { get; set; }

        void PauseAnimation();

        void StartTemporaryPausedAnimation();
    }
}
