/*
 * Pairs an identifier name with an integer value, and neither changes after construction.
 */
using System;

namespace Toolbox.General.Substance.Id;

[Serializable]
public class IntegerId : IdRecord
{
    private readonly int _value;

    public IntegerId(string name, int value)
        : base(name)
    {
        _value = value;
    }

    public int Value => _value;
}
