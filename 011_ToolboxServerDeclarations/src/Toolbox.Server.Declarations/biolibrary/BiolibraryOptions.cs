using System;
using System.Collections.Generic;
using RENDALOR.OptionsDefinitions.Abstraction;

namespace RENDALOR.Toolbox.Server.Declarations.BioLibrary
{
  /// <summary>
  /// Options of the bio library.
  /// </summary>
  /// <seealso cref="System.ICloneable" />
  /// <seealso cref="IOption" />
  [Serializable]
  public class BiolibraryOptions : IOption, ICloneable
  {
    /// <summary>
    /// Biolibrary accepts list of strings per action - this is key to apps
    /// </summary>
    public Dictionary<string, List<string>> BiolibraryApplicationSettings = new Dictionary<string, List<string>>();

    /// <summary>
    /// Gets the encoded object from it's current values.
    /// </summary>
    /// <value>
    /// The encoded object.
    /// </value>
    public string EncodedObject
    {
      // Reading encodes the current values and assigning decodes into this instance, so this
      // property always agrees with EncodeToString and DecodeFromString.
      get => EncodeToString();
      set => DecodeFromString(value);
    }

    /// <summary>
    /// Encodes to string.
    /// </summary>
    /// <returns></returns>
    public string EncodeToString()
    {
       
      return "";
    }

    /// <summary>
    /// Decodes from string.
    /// </summary>
    /// <param name="options">The options.</param>
    public void DecodeFromString(string options)
    {

    }

    /// <summary>
    /// Sets the default options.
    /// </summary>
    public void SetDefaultOptions()
    {
      
    }

    /// <summary>
    /// Sets values from the given <see cref="T:RENDALOR.OptionsDefinitions.Abstraction.IOption" />.
    /// </summary>
    /// <param name="option">The option.</param>
    public void Update(IOption option)
    {
      
    }

    /// <summary>
    /// Determines whether this instance has different values from the given <see cref="T:RENDALOR.OptionsDefinitions.Abstraction.IOption" />.
    /// </summary>
    /// <param name="option">The option.</param>
    /// <returns><c>true</c> if this instance has different values than the given <paramref name="option" />, <c>false</c> otherwise.</returns>
    public bool IsDifferentFrom(IOption option)
    {
        // Anything that is not a BiolibraryOptions, null included, counts as different; otherwise
        // only the encoded strings are compared.
        return !(option is BiolibraryOptions) || (((BiolibraryOptions)option).EncodeToString() != EncodeToString());
    }

    /// <summary>
    /// Clones this instance.
    /// </summary>
    /// <returns></returns>
    public object Clone()
    {
      // The copy is built from the encoded form, so it holds only what EncodeToString writes and
      // gets its own BiolibraryApplicationSettings dictionary.
      var option = new BiolibraryOptions();
      option.DecodeFromString(EncodeToString());
      return option;
    }
  }
}
