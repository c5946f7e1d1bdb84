using System;
using System.Resources;
using VmRedistrEngine.Properties;
using VmSetupWizardUtil;

namespace VmRedistrEngine
{
    /// <summary>
    /// Maps a package ID to its settings through resource names made from the upper-cased ID plus a
    /// suffix, for example "crt10" gives CRT10_DLL. A missing resource comes back as null.
    /// </summary>
    internal class VmRedistrInfoDictionary
    {
        private ResourceManager m_resManager;

        public VmRedistrInfoDictionary()
        {
            m_resManager            = Properties.VmRedistrEngine.ResourceManager;
        }

        public string GetRedistrDllPath(string strRedistrID)
        {
            string dllPath          = string.Empty;

            dllPath                 = m_resManager.GetString(strRedistrID.ToUpperInvariant() + "_DLL");

            return dllPath;
        }

        public string GetRedistrDllVersion(string strRedistrID)
        {
            string dllVersion       = string.Empty;

            dllVersion              = m_resManager.GetString(strRedistrID.ToUpperInvariant() + "_DLL_VERSION");

            return dllVersion;
        }

        public string GetRedistrDescrption(string strRedistrID)
        {
            string description      = string.Empty;

            description = m_resManager.GetString(strRedistrID.ToUpperInvariant() + "_DESCR");

            return description;
        }

        public string GetRedistrRegPath(string strRedistrID)
        {
            string regPath          = string.Empty;

            regPath = m_resManager.GetString(strRedistrID.ToUpperInvariant() + "_REGPATH");

            return regPath;
        }

        public string GetRedistrRegKey(string strRedistrID)
        {
            string regKey           = string.Empty;

            regKey = m_resManager.GetString(strRedistrID.ToUpperInvariant() + "_REGKEY");
    
            return regKey;
        }

        public string GetRedistrRegKeyValue(string strRedistrID)
        {
            string regKeyValue      = string.Empty;

            regKeyValue             = m_resManager.GetString(strRedistrID.ToUpperInvariant() + "_REGKEY_VALUE");

            return regKeyValue;
        }

        public string GetRedistrRegKeyTarget(string strRedistrID)
        {
            string regKeyTarget     = string.Empty;

            regKeyTarget            = m_resManager.GetString(strRedistrID.ToUpperInvariant() + "_REGKEY_TARGET");

            return regKeyTarget;
        }

        public string GetRedistrInstallCommand(string strRedistrID)
        {
            string installCommand = string.Empty;

            // On 64-bit systems the 64-bit package is preferred, and the 86 package is the
            // fallback when no 64-bit entry exists.
            if (GeneralUtilProvider.IsOS64Bit())
            {
                installCommand          = m_resManager.GetString(strRedistrID.ToUpperInvariant() + "_MSI64");

                if (string.IsNullOrEmpty(installCommand))
                {
                    installCommand      = m_resManager.GetString(strRedistrID.ToUpperInvariant() + "_MSI86");
                }
            }
            else
            {
                installCommand      = m_resManager.GetString(strRedistrID.ToUpperInvariant() + "_MSI86");
            }

            return installCommand;
        }

        /// <summary>
        /// Always returns true, whatever the ID.
        /// </summary>
        public bool CanInstallRedistr(string strRedistrID)
        {
            bool result = true;

            return result;
        }

        /// <summary>
        /// Always returns true, whatever the ID.
        /// </summary>
        public bool IsRedistrSupported(string strRedistrID)
        {
            bool result = true;

            return result;
        }
    }
}
