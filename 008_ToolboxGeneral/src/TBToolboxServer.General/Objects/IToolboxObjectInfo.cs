using Toolbox.Declarations;
using Toolbox.General.ExtraAction;

namespace Toolbox.General.Objects
{
    /// <summary>
    /// Base interface defining information dedicated to concrete instance of a calculator or a profiler.
    /// </summary>
    public interface IToolboxObjectInfo : IToolboxObjectId
    {      
        /// <summary>
        /// A flag indicating whether the calculator or profiler has specific option which can affect its performance.
        /// </summary>
        bool HasOptions { get; }

        /// <summary>
        /// A flag indicating wether the calculator or profiler have has applicability domain.
        /// <remarks>Options may or may not affect the domain .</remarks>
        /// </summary>
        bool HasDomain { get; }

        /// <summary>
        /// A flag indicating whether the current calculator or profiler can provide information, by passing a mixture to it.
        /// <remarks>If a client application is passing an mixture to an soon as it generate a mixture, and read the properties of both calculators (or profilers), which will designate whether the calculator accepts a mixture. If so, the applicaiton should pass a single chemical, since the calculator is expected to handle the solvation by implementing accordingly May not be valid for old calculators or profilers.</remarks>
        /// </summary>
        bool WorkWithMixtures { get; }

        /// <summary>
        /// A flag, indicating whether the object can bear information for tautomers
        /// </summary>
        bool WorkWithTautomericSets { get; }

        /// <summary>
        /// In case <see cref="HasOptions"/>, this property allows the <see cref="ClientModule"/> to implement the user interface about options.
        /// </summary>
        string ClientOptionsModule { get; }

        /// <summary>
        /// In case <see cref="HasDomain"/>, this property allows the <see cref="ClientModule"/> to evaluate and present an agreement between the object and the domain.
        /// </summary>
        string ClientDomainExplainer { get; }
        
        /// <summary>
        ///   In case of non-declarative implementation of an explainer for the results of calculations, 
        /// </summary>
        string ResultsExplainer { get; }

        /// <summary>
        /// The aspect explainer.
        /// </summary>
        string ClientVisualizer { get; }

        /// <summary>
        /// Additional information about the object, such as vebdor / author, disclaimer, description, and name.
        /// </summary>
        ITbObjectAbout ObjectAbout { get; }

        /// <summary>
        /// Extra actions which are allowed for existing instances of <see cref="IToolboxObjectInfo"/>.
        /// </summary>
        global::System.Collections.Generic.IEnumerable<ExtraActionInfo> ExtraActions { get; }


        /// <summary>
        /// Could be takes into account when "seeding" the database with initial values.
        /// </summary>
        bool CanBeDeleted { get; }
    }
}
