using System;
using System.Runtime.InteropServices;

namespace ServiceControlLib
{
    /// <summary>
    /// COM-visible contract for a connection to one machine's services: connect by machine name,
    /// query the connection, enumerate services and close.
    /// </summary>
    [ComVisible(true), Guid("860BCCB6-6D3D-41D6-A202-CF72A3DCC387")]
    public interface IServiceController
    {
        [DispId(3)]
        void Connect([In, MarshalAs(UnmanagedType.BStr)] string MachineName);

        [DispId(4)]
        bool IsConnected { get; }
        [DispId(5)]
        string MachineName { [return: MarshalAsAttribute(UnmanagedType.BStr)] get; }

        /// <summary>
        /// Called with no arguments, it lists services in every state, since All is Active and
        /// Inactive together.
        /// </summary>
        [DispId(6)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IServiceCollection GetServices([In] EnumServicesType type = EnumServicesType.Services, [In] EnumServicesState state = EnumServicesState.All);

        [DispId(7)]
        void Close();
    }
}
