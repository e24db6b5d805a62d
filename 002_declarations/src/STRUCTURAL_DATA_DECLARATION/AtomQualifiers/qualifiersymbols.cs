/*
 * Character constants for the opening and closing braces around Oasis qualifier text.
 */
namespace RENDALOR.MolGraph.Declarations.AtomQualifiers
{
    public static class QualifierSymbols
    {
        public const char CloseSymbol = '}';
        public const char OpenSymbol = '{';
    }
}
