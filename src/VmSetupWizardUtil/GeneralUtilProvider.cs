using System;

namespace VmSetupWizardUtil
{
    public static class GeneralUtilProvider
    {
        /// <summary>
        /// The folder of the running setup program, where the bundled packages lie.
        /// </summary>
        public static string RootPath
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }

        public static bool IsOS64Bit()
        {
            return Environment.Is64BitOperatingSystem;
        }
    }
}
