using System;
using System.Runtime.InteropServices;

namespace BradaRex
{
    public static class WindowsSleepManager
    {

        [DllImport("kernel32.dll", EntryPoint = "SetThreadExecutionState")]
        private static extern ExecutionState SetThreadExecutionState(ExecutionState flags);
        /// <summary>
        /// With both flags true, only Continuous is set, clearing earlier requests so the system
        /// and display may sleep again.
        /// </summary>
        public static bool ChangeSleepMode(bool allowCloseMonitor = false, bool allowSleep = false)
        {
            // Continuous keeps the state until the next call instead of one idle-timer reset.
            var target = ExecutionState.Continuous;
            if (!allowCloseMonitor)
                target |= ExecutionState.DisplayRequired;
            if (!allowSleep)
                target |= ExecutionState.SystemRequired;

            var result = SetThreadExecutionState(target);
            // SetThreadExecutionState returns the previous state, or 0 when the call failed.
            return result != ExecutionState.Unknown;
        }

        #region Private definitions

        [FlagsAttribute]
        private enum ExecutionState : uint
        {
            Unknown = 0,        // if funciton call failed
            SystemRequired = 0x00000001, // prevents system sleep
            DisplayRequired = 0x00000002, // prevents display sleep
            UserPresent = 0x00000004, // resets display and the system idle timers
            AwayModeRequired = 0x00000040, // enables away mode. Must be used with "Continuous"
            Continuous = 0x80000000, // apply state continously until the next call
        }
        #endregion
    }
}
