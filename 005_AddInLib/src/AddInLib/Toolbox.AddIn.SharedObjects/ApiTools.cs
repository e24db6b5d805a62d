/*
 * Extension methods that translate between the ServerMode and TbServerMode enums, one method for
 * each direction. The plug-in catalog uses ToTbServerMode on the mode it reads from the host
 * catalog.
 */
using System;
using Toolbox.Declarations;
using Toolbox.General;

namespace Toolbox.AddIn.ScharedObjects
{
    public static class ApiTools
    {
        public static TbServerMode ToTbServerMode(this ServerMode serverMode)
        {
            switch (serverMode)
            {
                case ServerMode.Standalone:
                    return TbServerMode.Standalone;
                case ServerMode.Server:
                    return TbServerMode.Server;
                case ServerMode.Client:
                    return TbServerMode.Client;
                default:
                    // Any value other than the three named members, such as a cast integer, throws
                    // an ArgumentException with no message.
                    throw new ArgumentException();
            }
        }

        public static ServerMode ToServerMode(this TbServerMode serverMode)
        {
            switch (serverMode)
            {
                case TbServerMode.Standalone:
                    return ServerMode.Standalone;
                case TbServerMode.Server:
                    return ServerMode.Server;
                case TbServerMode.Client:
                    return ServerMode.Client;
                default:
                    throw new ArgumentException();
            }
        }
    }
}
