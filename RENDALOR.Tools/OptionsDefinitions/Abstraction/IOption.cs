namespace RENDALOR.OptionsDefinitions.Abstraction
{
    /// <summary>
    /// A set of user options.
    /// </summary>
    public interface IOption
    {
        /// <summary>
        /// Sets every option to its default.
        /// </summary>
        void SetDefaultOptions();

        /// <summary>
        /// Takes the values of the given options.
        /// </summary>
        void Update(IOption option);

        /// <summary>
        /// True when the given options hold other values than these.
        /// </summary>
        bool IsDifferentFrom(IOption option);
    }
}
