namespace RENDALOR.MolGraph.Declarations.AtomQualifiers
{
    public enum Isotope
    {
        /// <summary>
        /// lbl is 1, undefined equals None (0), and Defined is -1.
        /// </summary>
        None = 0,

        /// <summary> Isotope </summary>
        lbl,

        undefined = None,

        /// <summary> Key of the isotope-label qualifier </summary>
        Defined = -1,
    }
}
