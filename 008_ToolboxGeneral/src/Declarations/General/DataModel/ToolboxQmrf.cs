/*
 * Holds a caption, a version and a content location as a serializable user-data record. The values
 * are set through plain properties or copied one by one from another instance.
 */
using System;

namespace Toolbox.General.Objects.Qsars
{
  [Serializable]
  public class ToolboxQmrf : UserData, IToolboxQmrf
  {
    private string _caption;

    private Version _version;

    private string _contentLocation;

    public ToolboxQmrf()
    {
    }

    /// <summary>
    /// Copies the three values from other, and a null other throws before any field is set.
    /// </summary>
    public ToolboxQmrf(IToolboxQmrf other) : this(other.Caption, other.Version, other.ContentLocation)
    {
    }

    public ToolboxQmrf(string caption, Version version, string contentLocation)
    {
      Caption = caption;
      Version = version;
      ContentLocation = contentLocation;
    }

    public string Caption
    {
      get => _caption;
      set => _caption = value;
    }

    public Version Version
    {
      get => _version;
      set => _version = value;
    }

    public string ContentLocation
    {
      get => _contentLocation;
      set => _contentLocation = value;
    }


  }
}
