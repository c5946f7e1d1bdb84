using System;
using System.Runtime.InteropServices;

namespace VmManagedSetupLib
{
    /// <summary>
    /// Thin wrapper over the Windows Installer (msi.dll).
    /// </summary>
    public static class VmMsiCommon
    {
        private const uint ERROR_SUCCESS_REBOOT_REQUIRED = 3010u;

        [DllImport("msi.dll", CharSet = CharSet.Auto)]
        private static extern int MsiSetInternalUI(int dwUILevel, IntPtr phWnd);

        [DllImport("msi.dll", CharSet = CharSet.Auto)]
        private static extern uint MsiEnableLog(uint dwLogMode, string szLogFile, uint dwLogAttributes);

        [DllImport("msi.dll", CharSet = CharSet.Auto)]
        private static extern uint MsiInstallProduct(string szPackagePath, string szCommandLine);

        /// <returns>The UI level that was in force before</returns>
        public static int SetInternalUI(int uiLevel, IntPtr window)
        {
            return MsiSetInternalUI(uiLevel, window);
        }

        public static uint EnableLog(uint logMode, string logFile, uint logAttributes)
        {
            return MsiEnableLog(logMode, logFile, logAttributes);
        }

        /// <summary>
        /// Installs the package; rebootRequired is set when the Windows Installer answers 3010.
        /// </summary>
        /// <returns>The Windows Installer's error code</returns>
        public static uint InstallProduct(string package, string commandLine, ref bool rebootRequired)
        {
            uint result     = MsiInstallProduct(package, commandLine);

            rebootRequired  = (result == ERROR_SUCCESS_REBOOT_REQUIRED);

            return result;
        }
    }
}
