using RENDALOR.UoM.Interfaces;
using Toolbox.General.EndpointTree;

namespace Toolbox.General.Objects
{
    /// <summary>
    /// Interface defining information dedicated to concrete instance of QSAR models.
    /// </summary>
    public interface IQsarToolboxObjectInfo:IToolboxObjectInfo
    {
        /// <summary>
        /// Unlike the other members this one is settable, so the designation can be reassigned
        /// after creation.
        /// </summary>
        Designation Position { get; set; }

        IUnitInfo Unit { get; }
        
        IQualitativeFamily Scale { get; }
        
        bool CanBeEdited { get; }

        bool CanBeExported { get; }

        bool SlowCalculations { get; }
        
        string AgreementInfo { get; }         
    }
}
