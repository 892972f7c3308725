/*
 * Turns the Start, Stop, Pause and Resume routed commands into modal operation dialogs for the
 * IService passed as the command parameter. Every instance registers with one static mediator that
 * all controllers share. When an operation finishes, OperationExecutorController broadcasts
 * ServiceOperationCompleted through that mediator, and each registered controller raises its own
 * ServiceOperationCompleted event. BaseView unregisters a controller when its window closes.
 */
using System;
using System.Windows;
using System.Windows.Input;
using ServiceControl.Views;
using ServiceControlLib;

namespace ServiceControl.Controllers
{
    public class ServiceOperationController : IColleague<ServiceOperationController>
    {
        /// <summary>
        /// Passed to the service operation as its wait, so the dialog's operation polls for up to
        /// 30 seconds for the target state.
        /// </summary>
        private const int WaitMilliseconds = 30000;
        private static readonly Mediator<ServiceOperationController> mediator = new Mediator<ServiceOperationController>();

        public static readonly RoutedUICommand Start = new RoutedUICommand("Start", "Start", typeof(ServiceOperationController));
        public static readonly RoutedUICommand Stop = new RoutedUICommand("Stop", "Stop", typeof(ServiceOperationController));
        public static readonly RoutedUICommand Pause = new RoutedUICommand("Pause", "Pause", typeof(ServiceOperationController));
        public static readonly RoutedUICommand Resume = new RoutedUICommand("Resume", "Resume", typeof(ServiceOperationController));

        public event EventHandler ServiceOperationCompleted;

        public ServiceOperationController()
        {
            CommandBindings = new CommandBindingCollection();
            // Each lambda picks the IService method for a command; for example, Stop maps to
            // s.Stop, which the dialog later calls as Stop(30000).
            Bind(Start, s => s.Start);
            Bind(Stop, s => s.Stop);
            Bind(Pause, s => s.Pause);
            Bind(Resume, s => s.Resume);
            Mediator.Register(this);
        }

        public Mediator<ServiceOperationController> Mediator
        {
            get { return mediator; }
        }

        public CommandBindingCollection CommandBindings
        {
            get;
            private set;
        }

        public void MessageNotification(string message, object args)
        {
            if (Messages.ServiceOperationCompleted == message && null != ServiceOperationCompleted)
            {
                ServiceOperationCompleted(this, EventArgs.Empty);
            }
        }

        private void Bind(RoutedUICommand command, Func<IService, Action<int>> operation)
        {
            // The command is enabled only when the parameter is an IService that is not readonly.
            // Each CanExecute query reads IsReadonly, which opens and closes a native service
            // handle.
            CommandBindings.Add(new CommandBinding(command,
                (s, e) =>
                {
                    IService service = (IService)e.Parameter;
                    new OperationExecutorView(command, () => operation(service)(WaitMilliseconds), service) { Owner = Window.GetWindow((DependencyObject)s) }.ShowDialog();
                },
                (s, e) => e.CanExecute = e.Parameter is IService && !((IService)e.Parameter).IsReadonly));
        }
    }
}
