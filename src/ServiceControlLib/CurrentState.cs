/*
 * Mirrors the native service states, so a raw status value is cast directly; the unnamed members
 * take 2 through 6.
 */
using System;
using System.Runtime.InteropServices;

namespace ServiceControlLib
{
    [ComVisible(true), Guid("49D91377-7275-42F2-BC7F-47B16961777C")]
    public enum CurrentState
    {
        Stopped=1,
        StartPending,
        StopPending,
        Running,
        ContinuePending,
        PausePending,
        Paused=7
    }
}
