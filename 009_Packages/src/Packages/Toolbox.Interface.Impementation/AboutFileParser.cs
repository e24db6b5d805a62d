using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Toolbox.General.Objects;

namespace RENDALOR.Toolbox.Extensions
{
	/// <summary>
	/// Extra class to convert Old Plugin About format to a new About format.
	/// </summary>
	public static class AboutFileParser
	{
		/// <summary>
		/// Assmes that about file has the following format
		/// ----
		/// DESCRIPTION=Lorem ipsum dolor sit amet, consectetur adipiscing elit.
		/// DONATOR=Vivamus nec consectetur neque. Suspendisse ac consequat quam, sit amet mattis felis.
		/// DISCLAIMER=Sed a eros elementum, finibus lectus sed, ultricies lectus. Vestibulum quis nunc dignissim, viverra mi non.
		/// AUTHORS=Suspendisse potenti. Etiam vehicula dignissim euismod. Pellentesque vehicula sollicitudin justo, eget imperdiet lectus sagittis sit amet.
		/// URL=...
		/// ---
		/// </summary>
		/// <param name="fileName"></param>
		/// <param name="documentationFileName"></param>
		/// <returns></returns>
		public static ToolboxObjectAbout ParseAboutFile(string fileName, string documentationFileName)
		{
			// Lines without '=' are skipped. Each line is split at the first '=', so a value may
			// itself contain '='. Labels and values are not trimmed.
			var valuePairs = new List<Tuple<string, string>>();
			foreach (var line in File.ReadAllLines(fileName))
			{
				var idx = line.IndexOf("=", StringComparison.Ordinal);
				if (idx < 0)
					continue;
				var label = line.Substring(0, idx);
				var value = line.Substring(idx + 1);
				valuePairs.Add(new Tuple<string, string>(label, value));
			}

			// Labels match case-insensitively. When a label repeats, its last value wins.
			var dict = valuePairs
				.GroupBy(x => x.Item1, StringComparer.InvariantCultureIgnoreCase)
				.ToDictionary(g => g.Key, g => g.Last().Item2, StringComparer.InvariantCultureIgnoreCase);

			// Labels that are not main labels are kept in file order as extra pairs, repeats
			// included.
			var additionalics = valuePairs.Where(x => !ToolboxObjectAbout.IsMainLabel(x.Item1))
				.Select(x => new AboutTextPair(x.Item1, x.Item2)).ToList();
				
			
			// A missing main label becomes an empty string. The extra pairs are passed as null
			// when there are none.
			return new ToolboxObjectAbout(
				dict.TryGetValue(ToolboxObjectAbout.DescriptionStr, out var desc) ? desc : "",
				dict.TryGetValue(ToolboxObjectAbout.DonatorStr, out desc) ? desc : "",
				dict.TryGetValue(ToolboxObjectAbout.DisclaimerStr, out desc) ? desc : "",
				dict.TryGetValue(ToolboxObjectAbout.AuthorsStr, out desc) ? desc : "",
				dict.TryGetValue(ToolboxObjectAbout.UrlStr, out desc) ? desc : "",
				dict.TryGetValue(ToolboxObjectAbout.NameStr, out desc) ? desc : "",
				documentationFileName,
				additionalics.Count > 0 ? additionalics : null);

		}
	}
}
