/*
 * Identifies a substance by a single Guid, Hash.
 */
using System;
using Toolbox.General.Data;
using Toolbox.General.EndpointTree.Endpoint;

namespace Toolbox.General.Substance
{
    public interface ISubstanceIdentity
    {
        Guid Hash { get; }
    }
}
