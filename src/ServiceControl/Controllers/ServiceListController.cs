/*
 * Drives a service list window. One Connect command toggles between two actions: opening the
 * service control manager on MachineName and listing its services, or closing it and clearing the
 * list. The start, stop, pause and resume bindings come from ServiceOperationController.
 */
using System;
using System.Windows;
using System.Windows.Input;
using ServiceControl.Misc;
using ServiceControlLib;

namespace ServiceControl.Controllers
{
    public class ServiceListController : ServiceOperationController
    {
        public static readonly RoutedCommand Connect = new RoutedCommand("Connect", typeof(ServiceListController));

        public ServiceListController()
        {
            MachineName = Environment.MachineName;
            ServiceController = new ServiceController();
            // The command acts on IsConnected and then refreshes the sender's bindings in the
            // finally, even when Connect or GetServices throws. The refresh is needed because
            // these properties raise no change notifications.
            CommandBindings.Add(new CommandBinding(Connect, (s, e) =>
            {
                try
                {
                    if (IsConnected)
                    {
                        ServiceController.Close();
                        Services = null;
                    }
                    else
                    {
                        ServiceController.Connect(MachineName);
                        Services = ServiceController.GetServices();
                    }
                }
                finally
                {
                    ((DependencyObject)s).UpdateBindingTargetsRecursive();
                }
            }));
        }

        public string MachineName
        {
            get;
            set;
        }

        public ServiceController ServiceController
        {
            get;
            private set;
        }

        public bool IsConnected
        {
            get { return ServiceController.IsConnected; }
        }

        public IServiceCollection Services
        {
            get;
            private set;
        }
    }
}
