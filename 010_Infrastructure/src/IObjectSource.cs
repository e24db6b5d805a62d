using System.Collections.Generic;
using System;
using Toolbox.Docking.Api.Control;
using RENDALOR.Toolbox.Interfaces.ToolboxObjects;
using RENDALOR.Toolbox.Interfaces.Control;
using Toolbox.Docking.Api.Objects;
using Toolbox.General;
using Toolbox.General.Objects;
using RENDALOR.Toolbox.Interfaces.ToolboxObjects.Calculators;

namespace RENDALOR.Toolbox.Interfaces
{
	/// <summary>
	/// This is an interface for classes which provide any plugin objects.
	/// Classes IDocScript and IExecScript are such providers, both of them
	/// get access to Toolbox objects through IObjectSource 
	/// instance (SourceInterface.ObjectSource)
	/// </summary>
	public interface IObjectSource : ITbCalcService, ITbObjectCatalog, IObjectsCatalog
	{
		/// <summary>
		/// Stereo mode of the workspace.
		/// </summary>
		StereoMode WorkSpaceMode { get; }

		/// <summary>
		/// Returns reference (casted if necessary) to the required plugin object.
		/// </summary>
		/// <typeparam name="T">Type of the required object, which have to
		/// implement IToolboxObject interface.</typeparam>
		/// <param name="guid">GUID of the required plugin object.</param>
		/// <returns>Reference to the required object or null, when such object
		/// does not exist.</returns>
		T GetObject<T>(Guid guid)
			where T : IToolboxObject;

		/// <summary>
		/// Returns reference (casted if necessary) to an object of required type
		/// </summary>
		/// <typeparam name="T">Type of the required object, which have to
		/// implement IToolboxObject interface.</typeparam>
		/// <param name="guid">GUID of the required plugin object.</param>
		/// <param name="options">Options string for the object, on some querry interfaces, can be null.</param>
		/// <returns>Reference to the required object or null, when such object
		/// does not exist.</returns>
		T GetObject<T>(Guid guid, string options)
			where T : IToolboxObject;


		/// <summary>
		/// Returns reference (casted if necessary) to the required plugin object
		/// with options flags initialized by Toolbox object's defaults, obtained in the scopus of the task
		/// </summary>
		T GetObject<T>(IToolboxObjectId objId, IToolboxTask task)
			where T : IToolboxObject;

		/// <summary>
		/// Returns reference (casted if necessary) to the required plugin object
		/// </summary>
		T GetObject<T>(IToolboxObjectId objId, IToolboxTask task, string options)
			where T : IToolboxObject;

		/// <summary>
		/// Returns reference (casted if necessary) to the required plugin object
		/// </summary>
		T GetObject<T>(TbObjectId objId, IToolboxTask task, string options)
			where T : IToolboxObject;

		/// <summary>
		/// Gets Toolbox calculator for a given parameter
		/// </summary>
		/// <param name="parameter">Parameter name</param>
		/// <param name="task">Task, working with the calculator</param>
		/// <param name="options">Options</param>
		IToolboxCalculator GetCalculatorForParameter(string parameter, IToolboxTask task, string options = null);

		/// <summary>
		/// Sets default options for an object given by GUID.
		/// </summary>
		/// <param name="objectGuid">GUID of the object to set default options</param>
		/// <param name="options">Options to be set</param>
		/// <param name="tbTask">Parent task</param>
		void SetDefaultOptions(Guid objectGuid, string options, IToolboxTask tbTask);

		/// <summary>
		/// Gets default options for an object given by GUID, no sub task is needed
		/// </summary>
		string GetDefaultOptions(Guid objectGuid, IToolboxTask task);

		/// <summary>
		/// Returns warnings raised during plug-in initialization.
		/// </summary>
		/// <returns>A collection of warning strings.</returns>
		IReadOnlyList<string> InitErrorLog { get; }

		/// <summary>
		/// Registers a Toolbox object so it becomes callable.
		/// </summary>
		/// <param name="tbObject">Toolbox object</param>
		/// <param name="tbTask">Parent task</param>
		void RegisterToolboxObject(ref IToolboxObject tbObject, IToolboxTask tbTask);


		/// <summary>
		/// Unregisters a Toolbox object so it becomes uncallable.
		/// </summary>
		/// <param name="tbObject">Toolbox object</param>
		/// <param name="tbTask">Parent task</param>
		
		bool UnRegisterToolboxObject(IToolboxObject tbObject, bool force, out Dictionary<IToolboxObject, string> disagreedObjects, IToolboxTask tbTask);

		/// <summary>
		/// Updates a Toolbox callable object. Creates new instance of the
		/// object that reflects the new state of the owner.
		/// </summary>
		/// <param name="tbObject">Toolbox object to be updated</param>
		/// <param name="tbTask">Parent task</param>
		IToolboxObject UpdateToolboxObject(Guid tbObject, IToolboxTask tbTask);
	}

	/// <summary>
	/// Catalog access without object instances: infos, units and SMILES handling. IInitTask exposes
	/// only this as ObjectCatalog. IToolboxTask adds the full IObjectSource, which extends this
	/// interface. Code that holds just an IInitTask can therefore read catalog information but not
	/// get instances.
	/// </summary>
	public interface IObjectsCatalog: ITbObjectCatalog
	{
		/// <summary>
		/// Read from the catalog, so code that holds only an IInitTask can still branch on the
		/// server mode.
		/// </summary>
		ServerMode ServerMode { get; }

		/// <summary>
		/// Returned as a read-only list typed by T. IToolboxObjectInfo is the constraint, so any
		/// info subtype can be requested.
		/// </summary>
		IReadOnlyList<T> ObjectInfos<T>() where T : IToolboxObjectInfo;

		/// <summary>
		/// Looks up one info by the object GUID, the same GUID that IObjectSource.GetObject takes.
		/// </summary>
		T ObjectInfo<T>(Guid guid) where T : IToolboxObjectInfo;

		/// <summary>
		/// Unit families come from the RENDALOR.UoM types, the same ones IDataDescriptor uses for
		/// Unit and UnitFamily.
		/// </summary>
		UoM.Interfaces.IFamilyGroup UnitsManager { get; }

		/// <summary>
		/// C# resolves System in the enclosing namespaces before the global one. Renaming or adding
		/// namespaces there can change which type this binds to.
		/// </summary>
		System.ISmilesUnifier SmilesUnifier { get; }
	}
}
