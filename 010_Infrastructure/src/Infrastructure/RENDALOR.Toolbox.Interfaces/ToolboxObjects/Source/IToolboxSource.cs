/*
 * Toolbox object describing a substance source: its source type, its QA flag and the underlying
 * ISubstanceSource.
 */
using Toolbox.General.Substance.QA;

namespace RENDALOR.Toolbox.Interfaces.ToolboxObjects.Source
{
    public interface IToolboxSource : IToolboxObject
    {
        SubstanceSourceType SourceType { get; }
        SubstanceSourceQaFlag SourceQaFlag { get; }
        ISubstanceSource Origin { get; }
    }
}
