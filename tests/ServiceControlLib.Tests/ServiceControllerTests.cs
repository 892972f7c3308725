/*
 * Exercises ServiceController and Service against the service manager of the machine running the
 * tests, so the expected names, states and error codes describe that machine's services. Several
 * tests change real service state by starting, stopping, pausing and resuming services.
 */
using System.ComponentModel;
using System.Linq;
using ServiceControlLib;
using Xunit;

namespace ServiceControlLib.Tests
{
    public class ServiceControllerTests
    {
        /// <summary>
        /// Connects to the local machine with a null name and requires exactly one service with the
        /// given display name; Single throws on none or on several.
        /// </summary>
        private static IService Find(string displayName)
        {
            ServiceController controller = new ServiceController();
            controller.Connect(null);
            return controller.GetServices().Single(s => displayName == s.DisplayName);
        }

        private static string[] Names(IServiceCollection services)
        {
            return services.Select(s => s.DisplayName).ToArray();
        }

        [Fact]
        public void ConnectsAndListsByTypeAndState()
        {
            ServiceController controller = new ServiceController();
            controller.Connect("localhost");
            Assert.True(controller.IsConnected);
            Assert.Equal("localhost", controller.MachineName);
            // With the defaults, services in any state are listed, in the order the native
            // enumeration returns them.
            Assert.Equal(new[] { "Print Spooler", "DHCP Client", "Windows Time", "Server", "Fax", "Windows Event Log" }, Names(controller.GetServices()));
            Assert.Equal(new[] { "TCP/IP Protocol Driver" }, Names(controller.GetServices(EnumServicesType.Drivers)));
            Assert.Contains("Windows Event Log", Names(controller.GetServices(state: EnumServicesState.Active)));
            Assert.DoesNotContain("Fax", Names(controller.GetServices(state: EnumServicesState.Active)));
            Assert.Contains("Fax", Names(controller.GetServices(state: EnumServicesState.Inactive)));
            Assert.DoesNotContain("Windows Event Log", Names(controller.GetServices(state: EnumServicesState.Inactive)));
        }

        [Fact]
        public void ReadsServiceProperties()
        {
            IService service = Find("DHCP Client");
            Assert.Equal(CurrentState.Running, service.CurrentState);
            Assert.Equal(StartType.Auto, service.StartType);
            Assert.Equal("Stop, ShutDown", service.AcceptedControls.ToString());
            Assert.False(service.IsReadonly);
            Assert.True(service.Controller.IsConnected);
        }

        [Fact]
        public void StartsAndWaits()
        {
            IService service = Find("Windows Time");
            service.Start(5000);
            Assert.Equal(CurrentState.Running, service.CurrentState);
        }

        [Fact]
        public void StopsAndWaits()
        {
            IService service = Find("Print Spooler");
            service.Stop(5000);
            Assert.Equal(CurrentState.Stopped, service.CurrentState);
        }

        [Fact]
        public void PausesAndResumes()
        {
            IService service = Find("Server");
            // Without a wait, Pause returns right after the control call, so the pending state is
            // still visible. The later calls wait up to 5 s for the target state.
            service.Pause();
            Assert.Equal(CurrentState.PausePending, service.CurrentState);
            service.Resume(5000);
            Assert.Equal(CurrentState.Running, service.CurrentState);
            service.Pause(5000);
            Assert.Equal(CurrentState.Paused, service.CurrentState);
        }

        [Fact]
        public void ClosesTheConnection()
        {
            ServiceController controller = new ServiceController();
            controller.Connect("");
            controller.Close();
            Assert.False(controller.IsConnected);
            // With Handle back at zero, the enumeration fails with an error other than
            // ERROR_MORE_DATA, so GetServices throws.
            Assert.Throws<Win32Exception>(() => controller.GetServices());
        }

        [Fact]
        public void UnknownMachineIsNotConnected()
        {
            ServiceController controller = new ServiceController();
            // Connect throws with the native error code. IsConnected stays false because Connect
            // closed the old handle before the open failed.
            Assert.Equal(1722, Assert.Throws<Win32Exception>(() => controller.Connect("nowhere")).NativeErrorCode);
            Assert.False(controller.IsConnected);
        }

        [Fact]
        public void RefusedOperationsThrowTheNativeError()
        {
            IService service = Find("DHCP Client");
            // A refused native call surfaces its error as Win32Exception.NativeErrorCode.
            Assert.Equal(1056, Assert.Throws<Win32Exception>(() => service.Start()).NativeErrorCode);
            Assert.Equal(1052, Assert.Throws<Win32Exception>(() => service.Pause()).NativeErrorCode);
        }

        [Fact]
        public void ReadonlyServiceRefusesStart()
        {
            IService service = Find("Windows Event Log");
            // The access probe fails with ERROR_ACCESS_DENIED, and Start's own OpenService then
            // fails with the same code, 5.
            Assert.True(service.IsReadonly);
            Assert.Equal(5, Assert.Throws<Win32Exception>(() => service.Start()).NativeErrorCode);
        }
    }
}
