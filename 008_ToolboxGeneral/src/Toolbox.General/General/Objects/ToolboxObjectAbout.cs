/*
 * Holds the descriptive information for a toolbox object: fixed fields such as description,
 * authors, URL and help file, plus optional extra label/value pairs. All of them are serializable
 * as data-contract members in a fixed order. Both constructors fill the fields and then run
 * Validate, but the copying constructor does so only when given a non-null source. Validate checks
 * the help file as an existing file or an absolute URI, and each line of the URL field as a
 * well-formed URI. IsMainLabel tells whether a label names one of the fixed fields, with an
 * optional trailing number.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;

namespace Toolbox.General.Objects
{
  [Serializable]
  [DataContract(Name = "AboutTextPair", Namespace = "http://schemas.datacontract.org/2004/07/Toolbox.Declarations.Objects")]
  public sealed class AboutTextPair
  {
    [DataMember(Order = 0)] private readonly string _label;

    [DataMember(Order = 1)] private readonly string _value;

    public AboutTextPair(string label, string value)
    {
      _label = label;
      _value = value;
    }

    public string Label => _label;

    public string Value => _value;
  }

  [Serializable]
  [DataContract(Name = "ToolboxObjectAbout",
    Namespace = "http://schemas.datacontract.org/2004/07/Toolbox.Declarations.Objects")]
  public sealed class ToolboxObjectAbout : ITbObjectAbout
  {
    public static string DescriptionStr = "Description";

    public static string DonatorStr = "Donator";

    public static string DisclaimerStr = "Disclaimer";

    public static string AuthorsStr = "Authors";

    public static string UrlStr = "URL";

    public static string NameStr = "Name";

    /// <summary>
    /// The six fixed labels that IsMainLabel matches, ignoring case.
    /// </summary>
    private static readonly HashSet<string> _mainLabels =
      new HashSet<string>(StringComparer.InvariantCultureIgnoreCase) { DescriptionStr, DonatorStr, DisclaimerStr, AuthorsStr, UrlStr, NameStr };

    /// <summary>
    /// Written into six text fields, but not the help file, when the copying constructor receives
    /// null.
    /// </summary>
    private const string NullProvided = "NULL provided";

    [DataMember(Order = 0)] private readonly List<AboutTextPair> _additional;

    [DataMember(Order = 1)] private string _authors;

    [DataMember(Order = 2)] private string _description;

    [DataMember(Order = 3)] private string _disclaimer;

    [DataMember(Order = 4)] private string _donator;

    [DataMember(Order = 5)] private string _name;

    [DataMember(Order = 6)] private string _url;

    [DataMember(Order = 7)] private string _helpFile;

    public ToolboxObjectAbout(string description, string donator, string disclaimer, string authors, string url,
       string name, string helpFile, IEnumerable<AboutTextPair> additionalInfo = null)
    {
      Description = description;
      Donator = donator;
      Disclaimer = disclaimer;
      Authors = authors;
      Url = url;
      Name = name;
      HelpFile = helpFile;
      if (additionalInfo != null)
      {
        // An array argument is reused as is, and any other sequence is materialized once. An empty
        // sequence leaves _additional null.
        var additionalInfoArray = additionalInfo as AboutTextPair[] ?? additionalInfo.ToArray();
        if (additionalInfoArray.Any())
          _additional = new List<AboutTextPair>(additionalInfoArray);
      }
      Validate();
    }

    public ToolboxObjectAbout(ITbObjectAbout objectAbout)
    {
      if (objectAbout == null)
      {
        // Validate is not called in this branch, and HelpFile stays null.
        Description = Donator = Disclaimer = Authors = Url = Name = NullProvided;
      }
      else
      {
        Description = objectAbout.Description;
        Donator = objectAbout.Donator;
        Disclaimer = objectAbout.Disclaimer;
        Authors = objectAbout.Authors;
        Url = objectAbout.Url;
        var otherAdditional = objectAbout.AdditionalInfo;
        Name = objectAbout.Name;
        HelpFile = objectAbout.HelpFile;
        // Copies only a non-empty list, so an empty source leaves _additional null, as the other
        // constructor does.
        if (otherAdditional.Any())
          _additional = otherAdditional.ToList();
        Validate();
      }
    }

    private void Validate()
    {
      try
      {
        // A help file passes when it is an existing path or, failing that, an absolute URI. Blank
        // values are not checked.
        if (!string.IsNullOrWhiteSpace(HelpFile))
        {
          if (!File.Exists(HelpFile))
          {
            Uri outVal;
            if (!Uri.TryCreate(HelpFile, UriKind.Absolute, out outVal) || outVal == null)
            {
              throw new ArgumentException("Invalid \"HelpFile\" " + Name);
            }
          }
        }
        if (!string.IsNullOrWhiteSpace(Url))
        {
          // The URL field may hold several addresses on separate lines, and each non-empty line is
          // checked on its own as a relative or absolute URI.
          var urls = Url.Split(new []{'\n','\r'}, StringSplitOptions.RemoveEmptyEntries);
          foreach (var url in urls)
          {
            if (!Uri.IsWellFormedUriString(url, UriKind.RelativeOrAbsolute))
              throw new ArgumentException("Invalid \"Url\" " + Name);
          }
        }
      }
      catch (Exception)
      {
      }
    }

    public string Description
    {
      get => _description;
      set => _description = value;
    }

    public string Donator
    {
      get => _donator;
      set => _donator = value;
    }

    public string Disclaimer
    {
      get => _disclaimer;
      set => _disclaimer = value;
    }

    public string Authors
    {
      get => _authors;
      private set => _authors = value;
    }

    public string Url
    {
      get => _url;
      set => _url = value;
    }

    public string Name
    {
      get => _name;
      private set => _name = value;
    }

    public string HelpFile
    {
      get => _helpFile;
      private set => _helpFile = value;
    }

    /// <summary>
    /// Never null, because a missing list reads as a new empty list on each access.
    /// </summary>
    public IReadOnlyList<AboutTextPair> AdditionalInfo => _additional ?? new List<AboutTextPair>();

    public static ToolboxObjectAbout NotImplemented(object obj)
    {
      // Uses the object's full type name as the description and leaves URL and help file null, so
      // Validate has nothing to check.
      return new ToolboxObjectAbout(obj.GetType().FullName, "Not Implemented", "Not Implemented",
        "Not Implemented", null, "Not Implemented", null);
    }
    public static bool IsMainLabel(string label)
    {

      if (_mainLabels.Contains(label)) return true;

      // Strips trailing digits one at a time and retries the set each time. So "Authors2" and
      // "url10" count as main labels, but "Name2x" does not, because its last character is not a
      // digit. An empty label returns false.
      while (label != string.Empty)
      {
        var finalChar = label[label.Length - 1];
        if (!char.IsDigit(finalChar))
        {
          break;
        }
        label = label.Remove(label.Length - 1, 1);
        if (_mainLabels.Contains(label)) return true;

      }

      return false;

    }

  }
}
