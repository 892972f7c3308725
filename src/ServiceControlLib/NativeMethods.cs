/*
 * Declares the advapi32 service control manager functions, access rights, control codes and status
 * structures that the library calls through P/Invoke. Every function sets the last error, so
 * callers can build a Win32Exception or read Marshal.GetLastWin32Error right after a failed call.
 */
using System;
using System.Runtime.InteropServices;

namespace ServiceControlLib
{
    internal static class NativeMethods
    {
        public const int ERROR_ACCESS_DENIED = 5;
        public const int ERROR_MORE_DATA = 234;
        /// <summary>
        /// Access rights are bit flags combined with |. For example, IsReadonly asks for
        /// SERVICE_START | SERVICE_STOP | SERVICE_PAUSE_CONTINUE, which is 16 | 32 | 64 = 112.
        /// </summary>
        public const int SC_MANAGER_CONNECT = 1, SC_MANAGER_ENUMERATE_SERVICE = 4;
        public const int SERVICE_QUERY_CONFIG = 1, SERVICE_QUERY_STATUS = 4, SERVICE_START = 16, SERVICE_STOP = 32, SERVICE_PAUSE_CONTINUE = 64;
        public const int SERVICE_CONTROL_STOP = 1, SERVICE_CONTROL_PAUSE = 2, SERVICE_CONTROL_CONTINUE = 3;

        /// <summary>
        /// Field order and Unicode marshaling must match the entries EnumServicesStatusEx writes at
        /// info level 0. The two strings are pointers into native memory and are copied into
        /// managed strings when the struct is read.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct ENUM_SERVICE_STATUS_PROCESS
        {
            public string ServiceName;
            public string DisplayName;
            public int ServiceType, CurrentState, ControlsAccepted, Win32ExitCode, ServiceSpecificExitCode, CheckPoint, WaitHint, ProcessId, ServiceFlags;
        }

        /// <summary>
        /// Seven ints in declaration order, filled by ControlService and QueryServiceStatus;
        /// Service casts CurrentState and ControlsAccepted from this struct.
        /// </summary>
        public struct SERVICE_STATUS
        {
            public int ServiceType, CurrentState, ControlsAccepted, Win32ExitCode, ServiceSpecificExitCode, CheckPoint, WaitHint;
        }

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern IntPtr OpenSCManager(string machineName, string databaseName, int desiredAccess);

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern bool EnumServicesStatusEx(IntPtr scManager, int infoLevel, int serviceType, int serviceState, IntPtr services, int bufferSize, out int bytesNeeded, out int servicesReturned, ref int resumeHandle, string groupName);

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern IntPtr OpenService(IntPtr scManager, string serviceName, int desiredAccess);

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern bool StartService(IntPtr service, int argumentCount, IntPtr arguments);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool ControlService(IntPtr service, int control, out SERVICE_STATUS status);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool QueryServiceStatus(IntPtr service, out SERVICE_STATUS status);

        /// <summary>
        /// Takes a raw buffer rather than a struct, so the caller reads fields by byte offset.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern bool QueryServiceConfig(IntPtr service, IntPtr config, int bufferSize, out int bytesNeeded);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool CloseServiceHandle(IntPtr handle);
    }
}
