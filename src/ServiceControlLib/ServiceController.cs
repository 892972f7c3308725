/*
 * Holds one service control manager handle for a machine and lists its services as Service
 * objects, which use this handle for their own calls. Connect must succeed before GetServices or
 * any Service call. Close releases the handle and marks the controller disconnected, and Connect
 * closes any earlier handle first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace ServiceControlLib
{
    [ComVisible(true), Guid("69B81171-1B7A-447B-AB1A-6B1A9445793F")]
    public class ServiceController : IServiceController
    {
        /// <summary>
        /// Private list type that satisfies IServiceCollection for GetServices.
        /// </summary>
        private class ServiceCollection : List<IService>, IServiceCollection
        {
        }

        internal IntPtr Handle
        {
            get;
            private set;
        }

        public bool IsConnected
        {
            get { return IntPtr.Zero != Handle; }
        }

        public string MachineName
        {
            get;
            private set;
        }

        public void Connect(string MachineName)
        {
            // Closing first means a failed open leaves Handle at zero, so IsConnected is false
            // after the exception.
            Close();
            // A null machine name opens the local machine's manager. The requested rights allow
            // connecting and enumerating services.
            IntPtr handle = NativeMethods.OpenSCManager(MachineName, null, NativeMethods.SC_MANAGER_CONNECT | NativeMethods.SC_MANAGER_ENUMERATE_SERVICE);
            if (IntPtr.Zero == handle)
            {
                throw new Win32Exception();
            }
            Handle = handle;
            this.MachineName = MachineName;
        }

        public IServiceCollection GetServices(EnumServicesType type = EnumServicesType.Services, EnumServicesState state = EnumServicesState.All)
        {
            ServiceCollection services = new ServiceCollection();
            int needed = 0, count, resume = 0;
            IntPtr buffer = IntPtr.Zero;
            try
            {
                // Sizing loop: the first call has no buffer and size 0, so it fails with
                // ERROR_MORE_DATA and sets needed. The buffer is then reallocated to needed bytes
                // and the call repeated; any other error throws.
                while (!NativeMethods.EnumServicesStatusEx(Handle, 0, (int)type, (int)state, buffer, needed, out needed, out count, ref resume, null))
                {
                    if (NativeMethods.ERROR_MORE_DATA != Marshal.GetLastWin32Error())
                    {
                        throw new Win32Exception();
                    }
                    Marshal.FreeHGlobal(buffer);
                    buffer = Marshal.AllocHGlobal(needed);
                }
                int size = Marshal.SizeOf<NativeMethods.ENUM_SERVICE_STATUS_PROCESS>();
                for (int i = 0; i < count; i++)
                {
                    // Entries sit back to back at the struct's marshaled size, so entry i starts
                    // at buffer + i * size.
                    NativeMethods.ENUM_SERVICE_STATUS_PROCESS entry = Marshal.PtrToStructure<NativeMethods.ENUM_SERVICE_STATUS_PROCESS>(buffer + i * size);
                    services.Add(new Service(this, entry.ServiceName, entry.DisplayName));
                }
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
            return services;
        }

        public void Close()
        {
            if (IsConnected)
            {
                NativeMethods.CloseServiceHandle(Handle);
                Handle = IntPtr.Zero;
            }
        }
    }
}
