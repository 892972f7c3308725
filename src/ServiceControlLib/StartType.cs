using System;
using System.Runtime.InteropServices;

namespace ServiceControlLib
{
    /// <summary>
    /// COM-visible start modes; with no explicit values, Boot is 0 and Disabled is 4.
    /// </summary>
    [ComVisible(true), Guid("75970140-62FD-4A9D-BC8D-A18AB2E04236")]
    public enum StartType
    {
        Boot, System, Auto, Manual, Disabled
    }
}
