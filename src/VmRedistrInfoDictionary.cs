/*
 * Maps a package ID to its settings, which are stored as string resources. Each lookup uppercases
 * the ID with the invariant culture and appends a suffix, so "sqlclr" with _REGPATH reads
 * SQLCLR_REGPATH. ResourceManager.GetString returns null for a name with no entry, which callers
 * treat as not configured.
 */
using System;
using System.Resources;
using VmRedistrEngine.Properties;
using VmSetupWizardUtil;

namespace VmRedistrEngine
{
    internal class VmRedistrInfoDictionary
    {
        /// <summary>
        /// The shared manager from the generated resource class; no culture is passed, so lookups
        /// use the current UI culture.
        /// </summary>
        private ResourceManager m_resManager;

        public VmRedistrInfoDictionary()
        {
            m_resManager            = Properties.VmRedistrEngine.ResourceManager;
        }

        public string GetRedistrDllPath(string strRedistrID)
        {
            return m_resManager.GetString(strRedistrID.ToUpperInvariant() + "_DLL");
        }

        public string GetRedistrDllVersion(string strRedistrID)
        {
            return m_resManager.GetString(strRedistrID.ToUpperInvariant() + "_DLL_VERSION");
        }

        public string GetRedistrDescription(string strRedistrID)
        {
            return m_resManager.GetString(strRedistrID.ToUpperInvariant() + "_DESCR");
        }

        public string GetRedistrRegPath(string strRedistrID)
        {
            return m_resManager.GetString(strRedistrID.ToUpperInvariant() + "_REGPATH");
        }

        public string GetRedistrRegKey(string strRedistrID)
        {
            return m_resManager.GetString(strRedistrID.ToUpperInvariant() + "_REGKEY");
        }

        public string GetRedistrRegKeyValue(string strRedistrID)
        {
            return m_resManager.GetString(strRedistrID.ToUpperInvariant() + "_REGKEY_VALUE");
        }

        public string GetRedistrRegKeyTarget(string strRedistrID)
        {
            return m_resManager.GetString(strRedistrID.ToUpperInvariant() + "_REGKEY_TARGET");
        }

        /// <summary>
        /// On a 64-bit OS the _MSI64 entry wins and _MSI86 is the fallback; a 32-bit OS reads only
        /// _MSI86. SQLCLI has both entries, so a 64-bit OS gets SQLCLI_MSI64.
        /// </summary>
        public string GetRedistrInstallCommand(string strRedistrID)
        {
            string installCommand = string.Empty;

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
        /// Returns true for every ID, as does IsRedistrSupported below, so neither flag ever blocks
        /// an install.
        /// </summary>
        public bool CanInstallRedistr(string strRedistrID)
        {
            return true;
        }

        public bool IsRedistrSupported(string strRedistrID)
        {
            return true;
        }
    }
}
