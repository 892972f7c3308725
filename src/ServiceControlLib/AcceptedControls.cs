using System;
using System.Runtime.InteropServices;

namespace ServiceControlLib
{
    /// <summary>
    /// Each member is a single bit; a service may accept several.
    /// </summary>
    [Flags]
    [ComVisible(true), Guid("32D2A566-2A8F-48EC-86B7-14ADBA794B10")]
    public enum AcceptedControls
    {
        Stop=1,
        PauseContinue=2,
        ShutDown=4,
        PreShutDown=256,
        ParamChange=8,
        NetBindChange=16,
        HardwareChange=32,
        PowerEvent=64,
        SessionChange=128,
        TimeChange=512,
        TriggerEvent=1024
    }
}
