using System;
using System.Runtime.InteropServices;

namespace ServiceControlLib
{
    /// <summary>
    /// COM-visible choice of which kind of entry to enumerate: drivers or services.
    /// </summary>
    [ComVisible(true), Guid("D9F77F05-98F6-4C8B-8898-3C28592307F6")]
    public enum EnumServicesType
    {
        Drivers =11 ,
        Services=48
    }
}
