/*
 * Startup fills a StructureMap container with the app's services and keeps any failure as a
 * message rather than letting it escape OnStartup. Other code reads the container through
 * Container and checks Error, which stays empty when setup succeeds.
 */
using System.Windows;
using StructureMap;
using System;
using System.Configuration;

namespace Toolbox.DatabaseCopy4 {
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application {
        IContainer _container = new Container();

        public string Error { get; private set; }

        public IContainer Container { get { return _container; } }

        protected override void OnStartup(StartupEventArgs e)
        {

            // Error is cleared first, so an empty value means the container was loaded without an
            // exception.
            Error = string.Empty;

            try
            {
                //Configure structure map  
                StructureMapBootstrap.LoadContainer(_container, ConfigurationManager.AppSettings["destinationDBConnStringName"]);
            }
            catch (Exception ex)
            {
                Error = ex.Message;
               
            }
        }
    }
}
