using System;
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph
{
    /// <summary>
    /// A step that changes a molecule graph in place (normalisation, ring model, valence, order).
    /// </summary>
    public interface IModifyAtomAdjacentContainer
    {
        void Modify(IEditableAtomsGraph container);

        string Description();

        int Revision { get; }

        string Version { get; }

        Guid VersionId { get; }

        string Name { get; }
    }
}
