/*
 * Enumerable of services as returned by GetServices; it declares no members beyond IEnumerable of
 * IService.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ServiceControlLib
{
    [ComVisible(true), Guid("0F91A51A-0369-41E5-97DD-63227A6E4660")]
    public interface IServiceCollection : IEnumerable<IService>
    {
    }
}
