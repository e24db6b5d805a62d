using System;

namespace RENDALOR.MolGraph.Facades
{
    /// <summary>
    /// Which rings a ring query keeps; Any keeps every ring, the other flags must all hold.
    /// </summary>
    [Flags]
    public enum RingCaptureOptions
    {
        Any = 1,
        Aromatic = 1 << 1,
        NonAromatic = 1 << 2,
        Saturated = 1 << 3,
        Unsaturated = 1 << 4,
        SaturatedOrAromatic = 1 << 5,
        CarbonOnly = 1 << 6,
        NitrogenContaining = 1 << 7,
        HeteroatomContaining = 1 << 8,
    }
}
