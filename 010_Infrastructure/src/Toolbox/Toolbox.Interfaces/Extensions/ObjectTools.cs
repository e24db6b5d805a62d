/*
 * Conversion helpers between the plugin-side types and the Toolbox API types, covering object ids,
 * QSAR model statistics, about-information, capability flags and server modes. Each method copies
 * fields one by one into a new object of the target type, and none keeps state. Null input is
 * handled differently per method: the statistics conversions accept null and yield all-null
 * counts, ToTbObjectAbout returns null, and ToToolboxObjectAbout still builds an about object.
 */
using System;
using RENDALOR.Toolbox.Interfaces.ToolboxObjects;
using System.Linq;
using Toolbox.Declarations;
using Toolbox.Docking.Api.Objects;
using Toolbox.Docking.Api.Objects.Qsar;
using Toolbox.General;
using Toolbox.General.Data;
using Toolbox.General.Objects;
using Toolbox.General.Objects.Qsars;
using Toolbox.General.Statistics;

namespace RENDALOR.Toolbox.Interfaces.Extensions
{
	public static class ObjectTools
	{
		public static TbObjectId ToObjectId(this IToolboxObject obj)
		{
			return new TbObjectId(obj.Caption, obj.Guid, obj.Version);
		}

		public static ToolboxModelStatistics ToToolboxModelStatistics(TbQsarStatistics apiStatistics)
		{

			return new ToolboxModelStatistics
			{
				TrainingSetCount = apiStatistics?.TrainingSetCount,
				ProprietaryTrainingSetCount = apiStatistics?.ProprietaryTrainingSetCount,
				TrainingSetDataCount = apiStatistics?.TrainingSetDataCount,
				TestSetCount = apiStatistics?.TestSetCount,
				ProprietaryTestSetCount = apiStatistics?.ProprietaryTestSetCount,
				TestSetDataCount = apiStatistics?.TestSetDataCount
			};
		}

		public static TbQsarStatistics ToTbQsarStatistics(IToolboxModelStatistics statistics)
		{
			// The two proprietary counts are always passed as null, so a round trip through
			// ToToolboxModelStatistics loses them.
			return new TbQsarStatistics(trainingSetCount: statistics?.TrainingSetCount,
				proprietaryTrainingSetCount: null,
				trainingSetDataCount: statistics?.TrainingSetDataCount,
				testSetCount: statistics?.TestSetCount,
				proprietaryTestSetCount: null,
				testSetDataCount: statistics?.TestSetDataCount
			);
		}

		public static TbObjectAbout ToTbObjectAbout(this ITbObjectAbout toolboxAbout, string authors = null)
		{
			if (toolboxAbout == null)
				return null;

			var auth = toolboxAbout.Authors;
			// The authors argument is used only when the source's Authors is null or empty; a
			// non-empty source value wins.
			if (string.IsNullOrEmpty(auth)) auth = authors;

			var desc = toolboxAbout.Description; var don = toolboxAbout.Donator; var dis = toolboxAbout.Disclaimer;
			var url = toolboxAbout.Url;
			var name = toolboxAbout.Name;
			var help = toolboxAbout.HelpFile;

			// Select is deferred, so pairs are created when enumerated; a null AdditionalInfo is
			// passed on as null.
			var info = toolboxAbout.AdditionalInfo?.Select(ai => new TbObjectAboutTextPair(ai.Label, ai.Value));

			return new TbObjectAbout(desc, don, dis, auth, url, name, help, info);
		}
		public static ToolboxObjectAbout ToToolboxObjectAbout(this TbObjectAbout apiAbout)
		{
			// A null source still yields an object, built through the ITbObjectAbout constructor
			// with null.
			if (apiAbout == null)
				return new ToolboxObjectAbout((ITbObjectAbout)null);

			string desc = apiAbout.Description;
			string don = apiAbout.Donator;
			string dis = apiAbout.Disclaimer;
			string auth = apiAbout.Authors;
			string url = apiAbout.Url;
			string name = apiAbout.Name;
			string help = apiAbout.HelpFile;
			var info = apiAbout.AdditionalInfo?.Select(ai => new AboutTextPair(ai.Label, ai.Value));
			return new ToolboxObjectAbout(desc, don, dis, auth, url, name, help, info);
		}
	}

	public static class ToTbObjectFlags
	{
		public static TbObjectFlags GetFlags(this IToolboxObjectCapabilities capabilities)
		{
			// Starts with no flags and ORs in one per true capability; e.g. mixtures and
			// thread-safety true gives WorkWithMixtures | IsThreadSafe.
			TbObjectFlags flags = 0;
			if (capabilities.WorkWithMixtures)
				flags |= TbObjectFlags.WorkWithMixtures;
			if (capabilities.WorkWithTautomericSets)
				flags |= TbObjectFlags.WorkWithTautomericSets;
			if (capabilities.IsThreadSafe)
				flags |= TbObjectFlags.IsThreadSafe;
			return flags;
		}

		public static TbServerMode ToTbServerMode(this ServerMode serverMode)
		{
			switch (serverMode)
			{
				case ServerMode.Standalone:
					return TbServerMode.Standalone;
				case ServerMode.Client:
					return TbServerMode.Client;
				case ServerMode.Server:
					return TbServerMode.Server;
				// Any ServerMode value other than the three mapped ones throws ArgumentException.
				default:
					throw new ArgumentException();
			}
		}
	}
}
