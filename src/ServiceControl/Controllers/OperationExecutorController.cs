using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace ServiceControl.Controllers
{
    public class OperationExecutorController : ServiceDetailsController
    {
        public RoutedUICommand Command
        {
            get;
            set;
        }

        public Action Operation
        {
            get;
            set;
        }

        /// <summary>
        /// Runs on the UI thread; an exception of the operation goes on to the dispatcher after the colleagues are told.
        /// </summary>
        public async void ExecuteServiceCommand()
        {
            try
            {
                await Task.Run(Operation);
            }
            finally
            {
                Mediator.NotifyColleagues(Messages.ServiceOperationCompleted, Service);
            }
        }
    }
}
