/*
 * Declares a disposable writer whose single Update call takes a sequence of UnifiedDataCollection
 * and returns nothing.
 */
using System.Collections.Generic;
using RENDALOR.Toolbox.Server.Declarations.Data.DataQueryHelpers.DataUnification;

namespace RENDALOR.Toolbox.Server.Declarations.Repositories
{
    public interface IDataUnifierPersistance : System.IDisposable
    {
        void Update(IEnumerable<UnifiedDataCollection> data);
    }
}
