/*
 * Wraps a chemical's Guid identifier, taken directly or copied from another IChem, as a
 * serializable value.
 */
using System;


namespace Toolbox.General.Server
{
  [Serializable]
  public class ChemId : IChem
  {
    private Guid id;

    public Guid Id
    {
      get
      {
        return id;
      }
      private set
      {
        id = value;
      }
    }

    public ChemId(Guid chemId)
    {
      id = chemId;
    }

    public ChemId(IChem chem)
    {
      id = chem.Id;
    }

   
  }
}
