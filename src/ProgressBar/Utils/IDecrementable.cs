namespace ProgressBar.Utils {
    /// <summary>
    /// Something whose value can be lowered by a given amount.
    /// </summary>
    public interface IDecrementable {
        /// <summary>
        /// Implementations decide how to treat a negative or zero dec.
        /// </summary>
        void DecrementValue(float dec);
    }
}
