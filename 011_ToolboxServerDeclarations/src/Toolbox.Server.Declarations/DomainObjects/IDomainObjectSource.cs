namespace RENDALOR.Toolbox.Server.Declarations.DomainObjects
{
    using global::Toolbox.Declarations;
    using global::Toolbox.Docking.Api.Control;
    using global::Toolbox.General;


    using RENDALOR.Toolbox.Interfaces;
    using RENDALOR.Toolbox.Interfaces.Data;
    using RENDALOR.Toolbox.Interfaces.ToolboxObjects;
    using RENDALOR.Toolbox.Server.Declarations.Interfaces;
    using RENDALOR.Toolbox.Server.Declarations.Ontology;

    using global::StructureMap;

    ///<summary>
    /// This interface distinguishes Domain specific IObjectSource. This interface
    /// is not visible on other server side objects directly (see IDomainTask.DomainObjectSource)
    ///</summary>
    public interface IDomainObjectSource : IObjectSource, ITbCalcService, ITbObjectCatalog, IObjectsCatalog
    {
        /// <summary>
        /// blocks until the given object is fully initialized
        /// </summary>
        /// <param name="tbObject"></param>
        void WaitToInitialize(IToolboxObject tbObject);
        /// <summary>
        /// Returns the data provider for the given stereo mode, so one source can serve several
        /// modes.
        /// </summary>
        ITbExpDataProvider GetDataProvider(StereoMode mode);

        /// <summary>
        /// StructureMap container this source resolves its services from.
        /// </summary>
        IContainer Container { get; }

        /// <summary>
        /// Domain ontology service, which extends IOntologyService with position and metadata
        /// lookups.
        /// </summary>
        IDomainOntologyService DomainOntologyService { get; }
    }
}
