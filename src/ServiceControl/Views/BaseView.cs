/*
 * Gives each window its own controller of type T as data context, adopts the controller's command
 * bindings, and unregisters it from the shared mediator when the window closes.
 */
using System.Windows;
using ServiceControl.Controllers;

namespace ServiceControl.Views
{
    public class BaseView<T> : Window where T : ServiceOperationController, new()
    {
        public BaseView()
        {
            Controller = new T();
            DataContext = Controller;
            CommandBindings.AddRange(Controller.CommandBindings);
            Closed += (s, e) => Controller.Mediator.Unregister(Controller);
        }

        public T Controller
        {
            get;
            private set;
        }
    }
}
