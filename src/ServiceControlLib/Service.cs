/*
 * Wraps one service, by name, on a connected ServiceController. Each operation or status read
 * opens its own service handle with only the rights it needs, makes one native call, and closes
 * the handle. A failed call becomes a Win32Exception carrying the last error. Start, Stop, Pause
 * and Resume can then poll CurrentState every 50 ms until the target state is reached or the wait
 * runs out.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;

namespace ServiceControlLib
{
    [ComVisible(true), Guid("BA512E91-ADCE-4ECE-B45D-947A014BC3E2")]
    public class Service : IService
    {
        private readonly string name;

        internal Service(ServiceController controller, string name, string displayName)
        {
            Controller = controller;
            this.name = name;
            DisplayName = displayName;
        }

        public void Start(int waitMilliseconds = 0)
        {
            Operate(NativeMethods.SERVICE_START, handle => NativeMethods.StartService(handle, 0, IntPtr.Zero), CurrentState.Running, waitMilliseconds);
        }

        public void Stop(int waitMilliseconds = 0)
        {
            Control(NativeMethods.SERVICE_STOP, NativeMethods.SERVICE_CONTROL_STOP, CurrentState.Stopped, waitMilliseconds);
        }

        public void Pause(int waitMilliseconds = 0)
        {
            Control(NativeMethods.SERVICE_PAUSE_CONTINUE, NativeMethods.SERVICE_CONTROL_PAUSE, CurrentState.Paused, waitMilliseconds);
        }

        public void Resume(int waitMilliseconds = 0)
        {
            Control(NativeMethods.SERVICE_PAUSE_CONTINUE, NativeMethods.SERVICE_CONTROL_CONTINUE, CurrentState.Running, waitMilliseconds);
        }

        public string DisplayName
        {
            get;
            private set;
        }

        public AcceptedControls AcceptedControls
        {
            get { return (AcceptedControls)QueryStatus().ControlsAccepted; }
        }

        public CurrentState CurrentState
        {
            get { return (CurrentState)QueryStatus().CurrentState; }
        }

        public StartType StartType
        {
            get
            {
                // A fixed 8192-byte buffer receives the configuration; the bytes-needed output is
                // discarded.
                IntPtr config = Marshal.AllocHGlobal(8192);
                try
                {
                    Operate(NativeMethods.SERVICE_QUERY_CONFIG, handle => NativeMethods.QueryServiceConfig(handle, config, 8192, out _));
                    // The Int32 at byte offset 4, the second 32-bit field of the configuration, is
                    // cast to StartType.
                    return (StartType)Marshal.ReadInt32(config, 4);
                }
                finally
                {
                    Marshal.FreeHGlobal(config);
                }
            }
        }

        public bool IsReadonly
        {
            get
            {
                // Probes for the start, stop and pause rights together. Only ERROR_ACCESS_DENIED
                // counts as readonly; any other open failure returns false, and a successful probe
                // handle is closed at once.
                IntPtr handle = NativeMethods.OpenService(Controller.Handle, name, NativeMethods.SERVICE_START | NativeMethods.SERVICE_STOP | NativeMethods.SERVICE_PAUSE_CONTINUE);
                if (IntPtr.Zero == handle)
                {
                    return NativeMethods.ERROR_ACCESS_DENIED == Marshal.GetLastWin32Error();
                }
                NativeMethods.CloseServiceHandle(handle);
                return false;
            }
        }

        public ServiceController Controller
        {
            get;
            private set;
        }

        private NativeMethods.SERVICE_STATUS QueryStatus()
        {
            NativeMethods.SERVICE_STATUS status = new NativeMethods.SERVICE_STATUS();
            // The lambda writes the captured status, which is returned after Operate closes the
            // handle. A failed query throws inside Operate, so an unfilled status is never
            // returned.
            Operate(NativeMethods.SERVICE_QUERY_STATUS, handle => NativeMethods.QueryServiceStatus(handle, out status));
            return status;
        }

        private void Control(int access, int control, CurrentState state, int waitMilliseconds)
        {
            Operate(access, handle => NativeMethods.ControlService(handle, control, out _), state, waitMilliseconds);
        }

        /// <summary>
        /// The state and waitMilliseconds defaults mean no waiting, which the status and config
        /// reads rely on. A false return from the operation throws before any wait, and an opened
        /// handle is closed in every case.
        /// </summary>
        private void Operate(int access, Func<IntPtr, bool> operation, CurrentState state = 0, int waitMilliseconds = 0)
        {
            IntPtr handle = NativeMethods.OpenService(Controller.Handle, name, access);
            if (IntPtr.Zero == handle)
            {
                throw new Win32Exception();
            }
            try
            {
                if (!operation(handle))
                {
                    throw new Win32Exception();
                }
            }
            finally
            {
                NativeMethods.CloseServiceHandle(handle);
            }
            // Each loop test reads CurrentState, which opens a fresh handle. Reaching the timeout
            // just ends the loop without an error: for example, Stop(5000) on a service still
            // stopping returns after about 5 s, and CurrentState then shows the pending state.
            for (Stopwatch watch = Stopwatch.StartNew(); watch.ElapsedMilliseconds < waitMilliseconds && state != CurrentState; )
            {
                Thread.Sleep(50);
            }
        }
    }
}
