namespace RENDALOR.MolGraph.Declarations.Search
{
    /// <summary>
    /// Describes the direction of a four-member ring that would arise from mapping down one branch of the query.
    /// </summary>
    public enum BindingDirection
    {
        /// <summary>
        /// 0 is not a member, so a default BindingDirection equals neither Left nor Right.
        /// </summary>
        Left = 1,
        Right = 3
    }
}
