/*
 * Pairs an identifier name with a string value, and neither changes after construction.
 */
using System;

namespace Toolbox.General.Substance.Id;

[Serializable]
public class StringId : IdRecord
{
    private readonly string _value;

    public StringId(string name, string value)
        : base(name)
    {
        _value = value;
    }

    public string Value => _value;
}
