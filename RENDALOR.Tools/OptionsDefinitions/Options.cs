using System;
using RENDALOR.OptionsDefinitions.Abstraction;

namespace RENDALOR.OptionsDefinitions
{
    /// <summary>
    /// Base of a set of user options that can be copied.
    /// </summary>
    [Serializable]
    public abstract class Options : IOption, ICloneable
    {
        public abstract void SetDefaultOptions();

        public abstract void Update(IOption option);

        public abstract bool IsDifferentFrom(IOption option);

        public abstract object Clone();
    }
}
