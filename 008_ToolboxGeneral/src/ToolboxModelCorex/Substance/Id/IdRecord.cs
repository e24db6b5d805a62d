/*
 * Holds an identifier's name, fixed when a derived type constructs it.
 */
using System;

namespace Toolbox.General.Substance.Id;

[Serializable]
public class IdRecord
{
    private readonly string _name;

    protected IdRecord(string name)
    {
        _name = name;
    }

    public string Name => _name;
}
