using System;
using System.Runtime.InteropServices;

namespace ServiceControlLib
{
    /// <summary>
    /// COM-visible contract for one service: four state-change operations that each take a wait
    /// time in milliseconds, and read-only properties for its display name, accepted controls,
    /// state, start type, read-only flag and owning controller. DispId attributes fix the COM
    /// dispatch number of each member.
    /// </summary>
    [ComVisible(true), Guid("0E932B5E-4040-45FD-845E-F5BAE11AD495")]
    public interface IService
    {
        [DispId(1)]
        void Start([In]int waitMilliseconds = 0);
        [DispId(2)]
        void Stop([In]int waitMilliseconds = 0);
        [DispId(3)]
        void Pause([In]int waitMilliseconds = 0);
        [DispId(4)]
        void Resume([In]int waitMilliseconds = 0);

        [DispId(6)]
        string DisplayName { [return: MarshalAsAttribute(UnmanagedType.BStr)] get; }
        [DispId(8)]
        AcceptedControls AcceptedControls { get; }
        [DispId(9)]
        CurrentState CurrentState { get; }
        [DispId(10)]
        StartType StartType { get; }

        #region readonly

        [DispId(17)]
        bool IsReadonly { get; }

        /// <summary>
        /// Typed as the ServiceController class but marshaled to COM as an interface pointer.
        /// </summary>
        [DispId(18)]
        ServiceController Controller { [return: MarshalAsAttribute(UnmanagedType.Interface)] get; }

        #endregion readonly        
    }
}
