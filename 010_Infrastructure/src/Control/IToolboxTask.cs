using System;
using System.Collections.Generic;
using Toolbox.General;
using Toolbox.General.EndpointTree;
using Toolbox.General.Substance;
using Toolbox.Docking.Api.Control;
using Toolbox.Docking.Api.Chemical;
using RENDALOR.Threading.Control;

namespace RENDALOR.Toolbox.Interfaces.Control
{
	/// <summary>
	/// Represents Toolbox task interface that provides access
	/// to Toolbox workspace objects (registered objects are accessible via
	/// IObjectSource instance (SourceInterface.ObjectSource)
	/// </summary>
	public interface IToolboxTask : ITbWorkTask, IInitTask
	{
		/// <summary>
		/// Object source to provide registered Toolbox objects.
		/// </summary>
		IObjectSource ObjectSource { get; }

		/// <summary>
		/// Toolbox formatting options that must be respected by the current task.
		/// Defines e.g. error message format.
		/// </summary>
		IToolboxFormatOptions FormatOptions { get; }

		/// <summary>
		/// Target chemical
		/// </summary>
		Chemicals.IStructure TargetStructure { get; }
	
		/// <summary>
		/// Target endpoint
		/// </summary>
		IDesignation TargetEndpoint { get; }

		/// <summary>
		/// Token, provides the possibility to check if task is canceled.
		/// </summary>
		ICancellationToken Token { get; }

		/// <summary>
		/// Creates a new sup-task
		/// </summary>
		new IToolboxTask CreateSubTask(string subTaskCaption, int subTaskMaxProgress, bool displayNumbers = true);

		/// <summary>
		/// Logs a warning
		/// </summary>
		void LogWarning(string warning);

		/// <summary>
		/// Creates a chemical from SMILES
		/// </summary>
		Chemicals.IStructure CreateStructure(string nonCanonicSmiles, out string problem);

		/// <summary>
		/// Creates a chemical from SMILES
		/// </summary>
		Chemicals.IStructure CreateStructure(int cas, string nonCanonicSmiles, IEnumerable<string> names, out string problem);

		/// <summary>
		/// Creates a chemical from InputSubstance
		/// </summary>
		Chemicals.IStructure CreateStructure(InputSubstance inputSubstance, out string problem);

		/// <summary>
		/// Generates a basket
		/// </summary>
		IWorkBasket GetWorkBasket(Chemicals.IStructure structure);

		/// <summary>
		/// Generates a basket
		/// </summary>
		IWorkBasket GetWorkBasket(Chemicals.IStructure structure, Chemicals.IStructure explicitTarget);

		/// <summary>
		/// Converts EPISuite chemical object to equivalent Toolbox object.
		/// </summary>
		Chemicals.IStructure Chem2Structure(Chemical chem);

		/// <summary>
		/// Converts Toolbox chemical object to equivalent EPISuite object.
		/// </summary>
		Chemical Structure2Chem(Chemicals.IStructure structure);	
	}
}
