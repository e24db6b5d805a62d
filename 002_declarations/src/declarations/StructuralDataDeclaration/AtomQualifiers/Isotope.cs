namespace RENDALOR.MolGraph.Declarations.AtomQualifiers
{
    public enum Isotope
    {
        None = 0,

        /// <summary> Isotope </summary>
        lbl
    }
}
