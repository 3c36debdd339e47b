namespace ProgressBar.Utils {
    /// <summary>
    /// Something whose value can be raised by a given amount.
    /// </summary>
    public interface IIncrementable {
        /// <summary>
        /// Implementations decide how to treat a negative or zero inc.
        /// </summary>
        void IncrementValue(float inc);
    }
}
