/*
 * Declares the kinds of substance name; Regular, listed first, has the default value zero.
 */
namespace RENDALOR.Toolbox.Server.Declarations.Substance.Quantitative
{
    public enum NameType
    {
        Regular,
        Iupack,
        Synonyms
    }
}
