/*
 * Joins the four factory interfaces with an InitFactory that takes a host-side init task and
 * returns an ErrorLogInfo.
 */
using Toolbox.AddIn.SharedObjects.Monitoring;
using Toolbox.Docking.Api.Objects;

namespace Toolbox.AddIn.ScharedObjects
{
    public interface IMarshaledObjectFactory : ITbObjectFactoryExplain, ITbObjectFactory, ITbObjectFactoryTunable, ITbObjectFactoryDelete
    {
        ErrorLogInfo InitFactory(ExTbInitTask initTask);
    }
}
