using System;
using System.Runtime.InteropServices;

namespace ServiceControlLib
{
    /// <summary>
    /// COM-visible filter for services by state; All combines Active and Inactive into 3.
    /// </summary>
    [ComVisible(true), Guid("1DF1BCA5-1BF1-4B84-84F6-2CF75C0DDC6C")]
    public enum EnumServicesState
    {
        Active=1,
        Inactive=2,
        All=Active|Inactive
    }
}
