/*
 * Extends the operation controller with a settable IService whose details it handles.
 */
using ServiceControlLib;

namespace ServiceControl.Controllers
{
    public class ServiceDetailsController : ServiceOperationController
    {
        public ServiceControlLib.IService Service
        {
            get;
            set;
        }
    }
}
