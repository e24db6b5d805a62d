using System;
using System.Collections.Generic;
using Toolbox.Docking.Api.Data;

namespace Toolbox.Docking.Api.Chemical
{   
    /// <summary>
    /// Chemical model core. ToDictionary returning and FromDictionary accepting factories can be
    /// designed outside the core of the data model.
    /// </summary>
    [Serializable]
    public sealed class ChemicalWithData
    {
        /// <summary>
        /// Not optional chemical CAS number.
        /// </summary>
        public int CasNumber { get; }
        /// <summary>
        /// Maybe no chemical compound name is available.
        /// </summary>
        public IReadOnlyList<string> ChemicalNames { get; }
        /// <summary>
        /// Not optional chemical SMILES.
        /// </summary>
        public string Smiles { get; }
        /// <summary>
        /// Maybe no data is available, not a problem.
        /// </summary>
        public TbDescribedData[] XValues { get; }
        /// <summary>
        /// Maybe no data is available, not a problem.
        /// </summary>
        public TbDescribedData YValue { get; }

        /// <summary>
        /// An immutable instance constructor.
        /// </summary>
        /// <param name="cas">Not optional chemical CAS number.</param>
        /// <param name="names">Maybe no chemical compound name is available.</param>
        /// <param name="smiles">Not optional chemical SMILES.</param>
        /// <param name="xValues">Maybe no data is available, not a problem.</param>
        /// <param name="yValue">Maybe no data is available, not a problem.</param>
        public ChemicalWithData(int cas, IEnumerable<string> names, string smiles, TbDescribedData[] xValues, TbDescribedData yValue)
        {
            // The CAS number is a plain int, and nothing here checks its range or format.
            CasNumber = cas;
            // The names are copied into a new list, so later changes to the caller's sequence do
            // not show here. A null sequence throws ArgumentNullException from the List
            // constructor, so pass an empty sequence when no name is known.
            ChemicalNames = new List<string>(names);
            Smiles = smiles;
            // The array and the data objects are kept by reference, not copied. Later changes to
            // the caller's xValues array show through XValues, and a null is stored as is.
            XValues = xValues;
            YValue = yValue;
        }
    }
}
