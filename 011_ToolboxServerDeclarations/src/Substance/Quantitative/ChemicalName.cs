namespace RENDALOR.Toolbox.Server.Declarations.Substance.Quantitative
{
    /// <summary>
    /// Represents a name of a substance structure.
    /// </summary>
    /// <remarks>
    /// Every name has a name and also name type.
    /// </remarks>
    public class ChemicalName
    {
        /// <summary>
        /// The ID of the name (can be missing if this is a new instance)
        /// </summary>
        protected int? Cid;

        /// <summary>
        /// The name of the structure
        /// </summary>
        protected string CName;

        /// <summary>
        /// The type of the name
        /// </summary>
        protected NameType CNameType;

        ///<summary>
        ///The initializer of the instance
        ///</summary>
        ///<param name="name">name of the structure</param>
        protected ChemicalName(string name)
        {
            // A null Cid marks a name not yet stored; ID then reads as -1.
            Cid = null;
            // This constructor leaves CNameType at the enum's default value; the public
            // constructors set it.
            CName = name;
        }

        /// <summary>
        /// The initializer of the instance
        /// </summary>
        /// <param name="name">The name of the structure</param>
        /// <param name="nameType">The type of the structure name.</param>
        public ChemicalName(string name, NameType nameType) : this(name)
        {
            CNameType = nameType;
        }

        /// <summary>
        /// The initializer.
        /// </summary>
        /// <param name="id">The ID of the name</param>
        /// <param name="name">The name.</param>
        /// <param name="nameType">Type of the name.</param>
        public ChemicalName(int id, string name, NameType nameType) : this(name, nameType)
        {
            CNameType = nameType;
            // Only this constructor gives the name an ID. Derived classes can also set it through
            // the protected ID setter.
            Cid = id;
        }

        public NameType NameType { get { return this.CNameType; } }
        public int ID { get { return Cid.GetValueOrDefault(-1); } protected set { Cid = value; } }
        public string Name { get { return this.CName; } }
    }
}
