/*
 * Builds user-facing messages about data and chemicals withheld from reports and exports because
 * they are restricted or marked private, and holds a terms-and-conditions footnote in two layouts.
 * The message methods pick their wording by which counts are zero.
 */
using System;
using Toolbox.General.ChemicalList;

namespace Toolbox.General.Restrictions
{
  public static class RestrictionsMessages
  {
    /// <summary>
    /// {0} marks both break points around the document address. The wrapped and single-line forms
    /// below fill it with a newline or a space.
    /// </summary>
    public const string ECHAExportFootNotesTemplate =
      "In using the information from the ‘REACH Study Results’, you agree to be bound by the following terms and conditions{0}(https://iuclid6.echa.europa.eu/documents/21812392/21895143/reach_study_results-terms_and_conditions_en.pdf){0}which will apply mutatis mutandis.";

    public const string ECHATermsAndConditionsURI =
      "https://iuclid6.echa.europa.eu/documents/21812392/21895143/reach_study_results-terms_and_conditions_en.pdf";

    public static string CommonRestrictionsMessage(int chemsCount, int dataCount)
    {
      // Picks the sentence by which count is zero: (0, 5) gives a data-points-only message, (3, 0)
      // a chemicals-only one, and (3, 5) names both. When both counts are zero, the data-points
      // form with 0 is returned.
      if (chemsCount == 0)
        return string.Format(
          "Due to restrictions {0} data points are not available in report content or in supplementary files",
          dataCount);
      if (dataCount == 0)
        return string.Format(
          "Due to restrictions {0} chemicals are not available in report content or in supplementary files",
          chemsCount);

      return string.Format(
        "Due to restrictions {0} chemicals and {1} data points are not available in report content or in supplementary files",
        chemsCount, dataCount);
    }
 
    public static string DataMatrixExportMessage(int? dataCount, int chemCount, int restrictedChemCount, int restrictedChemLimit)
    {
      // A null or zero data count drops the data-point clause. The second line is filled only when
      // restricted chemicals were exported: for example, 2 with limit 10 gives "2 restricted
      // chemicals without data were exported (quota of 10)". Otherwise it is empty after the
      // newline.
      if (dataCount == null || dataCount == 0)
        return string.Format(
          "{0} chemical(s) were marked private and not exported." + Environment.NewLine + "{1}",
          chemCount, restrictedChemCount > 0 ? $"{restrictedChemCount} restricted chemicals without data were exported (quota of {restrictedChemLimit})" : "");
      return string.Format(
        "{0} data point(s) and {1} chemical(s) were marked private and not exported." + Environment.NewLine + "{2}",
        dataCount, chemCount, restrictedChemCount > 0 ? $"{restrictedChemCount} restricted chemicals without data were exported (quota of {restrictedChemLimit})" : "");
    }

    public static string ListExportMessage(int allChemical, int restrictedChemicals)
    {
      // Zero restricted chemicals yields an empty string, not a message.
      return restrictedChemicals == 0
        ? string.Empty
        : string.Format("{0} chemical(s) out of {1} were marked private and not exported.", restrictedChemicals,
          allChemical);
    }

    public static string ECHAExportFootNotesWrapped =
      string.Format(ECHAExportFootNotesTemplate, Environment.NewLine);

    public static string ECHAExportFootNotesSingleLine =
      string.Format(ECHAExportFootNotesTemplate, " ");
  }
}
