using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;

using RENDALOR.MolGraph.Algorithms.Data;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.SMILES.AtomQualifiers;

namespace RENDALOR.MolGraph.SMILES.Data
{
    /// <summary>
    /// Specialized NodeHelper for SMILEGenerator
    /// </summary>
    public class NodeHelperGenerateSMILES<TK, T> : NodeHelper<TK, T>
    {
        private void SetSmilesType(SMILESNotationType sType)
        {
        }
        /// <summary>
        /// Holder
        /// </summary>
        public int RingNumber { get; set; }

        /// <summary>
        /// <para>
        /// <example>Holder
        /// </example>
        /// </para>
        /// </summary>
        public int Depth { get; set; }

        /// <summary>
        /// <para>
        /// <example>
        ///     Get the SMILES types, if in future required to use other version it would be afforded.
        /// </example>
        /// </para>
        /// </summary>
        public SMILESNotationType SMILESType { get { return AtomQualifiersContainer.SMILESType; } set { AtomQualifiersContainer.SMILESType = value; } }

        /// <summary>
        /// <para>
        /// <example>
        ///     Holder for SMILES type data containing all types of atom primitives needs to connect in our case we only provide for 
        ///     oasis and daylight
        /// </example>
        /// </para>
        /// </summary>
        public AtomQualifiersDescription AtomQualifiersContainer { get; set; }

        /// <summary>
        /// <para>
        /// <example> A global property storing all required holder for the qualifiers of atom or other type of connected base nodes if
        /// required in future
        /// </example>
        /// </para>
        /// </summary>
        public Declarations.AtomQualifierList AtomQualifiers { get { return AtomQualifiersContainer.OasisQualifiers; } }

        /// <summary>
        /// <para>
        /// <example> It returns a provider which provides the query string for the smiles type given; i.e. Oasis or Daylight etc</example>
        /// </para>
        /// </summary>
        public ISMILESCodeProvider SMILESCodeProvider { get; set; }


        /// <summary>
        /// <para>
        /// <example> Holder for traversal Nodes which needs to parsed and added to the StringBuilder</example>
        /// </para>
        /// </summary>
        public System.Collections.Generic.ICollection<KeyValuePair<TK, T>> InfoCollection
        {
            // This exposes the base NodeInfo as key/value pairs.
            get { return NodeInfo; }
        }


        /// <summary>
        /// The default is Daylight, with Oasis qualifiers None and Daylight qualifiers Unknown.
        /// </summary>
        public NodeHelperGenerateSMILES() : this(new AtomQualifiersDescription(SMILESNotationType.Daylight))
        {
        }

        /// <summary>
        /// <para>
        /// <example>Initialize using the descriptor provided</example>
        /// </para>
        /// </summary>
        /// <param name="desc"></param>
        public NodeHelperGenerateSMILES(AtomQualifiersDescription desc)
        {
            RingNumber = 0;
            Depth = 0;

            // The descriptor is held by reference. SMILESType and AtomQualifiers read and write
            // through it, so a null descriptor makes both throw, and setting SMILESType changes
            // the shared descriptor.
            AtomQualifiersContainer = desc;
        }

        public void Reset()
        {
            // This zeroes only the counters. The descriptor and SMILESCodeProvider are kept.
            RingNumber = 0;
            Depth = 0;
        }


    }
}
