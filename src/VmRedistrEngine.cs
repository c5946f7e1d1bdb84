/*
 * Checks, installs and re-checks a set of redistributable packages for the setup wizard.
 * SetPrereqList must run first: it looks up each ID's settings through VmRedistrInfoDictionary,
 * builds the internal list and works out each starting status. EnablePrereqList and
 * UpdataPrereqStatus then walk that same list and return statuses in the same order. A package
 * counts as present by file version when a DLL version is configured, and by a registry key
 * otherwise. Installers run one at a time and block until they finish, and IDs whose install asks
 * for a reboot are kept in a warning list that lasts for the life of the instance.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

using VmSetupWizardTypes.Enums;
using VmSetupWizardTypes.Interfaces;
using VmSetupWizardTypes.PrereqEngineTypes;
using VmSetupWizardUtil;

using VmManagedSetupLib;

namespace VmRedistrEngine
{
    public class VmRedistrEngine : IPrereqEngine
    {
        /// <summary>
        /// Logging mode passed to VmMsiCommon.EnableLog before each MSI install; being static, it
        /// is shared by all engine instances.
        /// </summary>
        private static uint              m_logMode          = 8159u;

        /// <summary>
        /// UI level passed to VmMsiCommon.SetInternalUI before each MSI install, shared across
        /// instances like the log mode.
        /// </summary>
        private static int               m_internalUILevel  = 258;

        private VmRedistrInfoDictionary       m_redistrDictionary;
        /// <summary>
        /// Assigned only by SetPrereqList and null until then, so the other public methods need
        /// that call first. It holds one entry per ID that had a description, in input order.
        /// </summary>
        private List<VmRedistrInfoInternal>   m_lstRedistrInfo;
        /// <summary>
        /// IDs whose install reported a reboot. It is created once per instance and never cleared,
        /// so a rebuilt list keeps those items at reboot-needed instead of re-checking them.
        /// </summary>
        private List<string>                  m_lstWarningList;

        public VmRedistrEngine()
        {
            m_redistrDictionary = new VmRedistrInfoDictionary();
            m_lstWarningList    = new List<string>();
        }

        /// <summary>
        /// Perform enable of the corresponding redistr packages
        /// </summary>
        /// <returns>List of the redistr packages post installation statuses</returns>
        public List<VmPrereqStatus> EnablePrereqList()
        {           
            List<VmPrereqStatus> lstStatus = new List<VmPrereqStatus>();

            // One status is added per item in list order, so index i matches the i-th entry
            // returned by SetPrereqList.
            foreach (var redistr in m_lstRedistrInfo)
            {
                // Only missing packages that may be installed are run; present, reboot-pending or
                // blocked items just report their current status.
                if (redistr.Status == VmPrereqStatus.PrereqDisabled && redistr.CanEnable && redistr.IsSupported)
                {
                    // The text after the last dot picks the installer. A command with no dot
                    // yields the whole string, and any extension other than msi, msu or exe leaves
                    // isRebootNeeded false, so the item is only checked again.
                    string fileExtension    = redistr.Command.Substring(redistr.Command.LastIndexOf('.') + 1);
                    // Command is relative to the setup root; if it were an absolute path,
                    // Path.Combine would return it unchanged.
                    string fileFullPath     = Path.Combine(GeneralUtilProvider.RootPath, redistr.Command);

                    bool isRebootNeeded = false;

                    // The match is case-sensitive, so a command ending in .MSI runs no installer.
                    switch (fileExtension)
                    {
                        case "msi":
                            isRebootNeeded = PerformMSIInstallation(fileFullPath);
                            break;
                        case "msu":
                            isRebootNeeded = PerformWUSAInstallation(fileFullPath);
                            break;
                        case "exe":
                            isRebootNeeded = PerformEXEInstallation(fileFullPath);
                            break;
                    }

                    // A reboot-pending package is not re-checked, since what it installs may only
                    // take effect after restart; the ID is remembered so later SetPrereqList calls
                    // keep this status.
                    if (isRebootNeeded)
                    {
                        m_lstWarningList.Add(redistr.RedistrID);
                        redistr.Status = VmPrereqStatus.PrereqRebootNeeded;
                        lstStatus.Add(redistr.Status);
                        continue;
                    }

                    redistr.Status = PerformCheck(redistr);

                    lstStatus.Add(redistr.Status);

                    continue;
                }

                lstStatus.Add(redistr.Status);
            }

            return lstStatus;
        }

        /// <summary>
        /// Create the list of the redistr packages according to string list
        /// </summary>
        /// <param name="lstStringRedistList">List of the redistr packages id</param>
        /// <returns>Result to bind the UI</returns>
        public List<VmPrereqInfo> SetPrereqList(List<string> lstStringRedistList)
        {
            List<VmPrereqInfo> redistrList = new List<VmPrereqInfo>();

            // Each call replaces the previous list, dropping statuses set by EnablePrereqList
            // except those recorded in the warning list.
            m_lstRedistrInfo              = new List<VmRedistrInfoInternal>();

            // Binded UI data creation for successfull creation only 
            foreach (string id in lstStringRedistList)
            {
                string descr = m_redistrDictionary.GetRedistrDescription(id);

                // An ID with no description resource is left out of both lists, so the returned
                // list can be shorter than the input; duplicate IDs give duplicate entries.
                if (!string.IsNullOrEmpty(descr))
                {
                    // Internal data
                    VmRedistrInfoInternal redistrInfo        = new VmRedistrInfoInternal();

                    // Redistr dictionary instance pass redistr id
                    redistrInfo.RedistrID                    = id;

                    // Populate all properties
                    redistrInfo.RegistryKey                  = m_redistrDictionary.GetRedistrRegKey(id);
                    redistrInfo.RegistryPath                 = m_redistrDictionary.GetRedistrRegPath(id);
                    
                    redistrInfo.DllPath                      = m_redistrDictionary.GetRedistrDllPath(id);
                    redistrInfo.DllVersion                   = m_redistrDictionary.GetRedistrDllVersion(id);

                    redistrInfo.RegistryKeyValue             = m_redistrDictionary.GetRedistrRegKeyValue(id);
                    redistrInfo.RegistryKeyTarget            = m_redistrDictionary.GetRedistrRegKeyTarget(id);

                    // The check reads the fields assigned just above, so they must be set before
                    // this line.
                    redistrInfo.Status                       = (m_lstWarningList.Contains(id)) ? VmPrereqStatus.PrereqRebootNeeded :
                                                                                                 PerformCheck(redistrInfo);
                    redistrInfo.Command                      = m_redistrDictionary.GetRedistrInstallCommand(id);
                    redistrInfo.IsSupported                  = m_redistrDictionary.IsRedistrSupported(id);
                    redistrInfo.CanEnable                    = m_redistrDictionary.CanInstallRedistr(id);

                    m_lstRedistrInfo.Add(redistrInfo);
                    
                    // UI data
                    redistrList.Add(new VmPrereqInfo(
                        descr,
                        redistrInfo.Status,
                        redistrInfo.CanEnable,
                        redistrInfo.IsSupported
                        )
                    );
                }
            }

            return redistrList;
        }

        /// <summary>
        /// Returns present or disabled, never reboot-needed. A non-empty DLL version selects the
        /// file test and the registry fields are ignored; otherwise the registry test decides.
        /// </summary>
        private VmPrereqStatus PerformCheck(VmRedistrInfoInternal redistrInfo)
        {
            VmPrereqStatus redistrStatus = VmPrereqStatus.PrereqDisabled;

            if (!string.IsNullOrEmpty(redistrInfo.DllVersion))
                {
                    redistrStatus = (DllVersionCheck(redistrInfo.DllPath, redistrInfo.DllVersion)) ? VmPrereqStatus.PrereqPresent : 
                                                                                                     VmPrereqStatus.PrereqDisabled;
                }
                else
                {
                    redistrStatus = (RegistryCheck(redistrInfo.RegistryPath, redistrInfo.RegistryKey, 
                                                   redistrInfo.RegistryKeyValue, redistrInfo.RegistryKeyTarget)) ? VmPrereqStatus.PrereqPresent :
                                                                                                                    VmPrereqStatus.PrereqDisabled;
                }

            return redistrStatus;
        }

        /// <summary>
        /// Perform update of all components state in the prereq list
        /// </summary>
        /// <returns>List of the redistr packages post installation statuses</returns>
        public List<VmPrereqStatus> UpdataPrereqStatus()
        {
            List<VmPrereqStatus> lstStatus = new List<VmPrereqStatus>();

            foreach (var redistr in m_lstRedistrInfo)
            {
                // do not update the status of the necessary reboot
                if (redistr.Status != VmPrereqStatus.PrereqRebootNeeded)
                {
                    redistr.Status = PerformCheck(redistr);
                }

                lstStatus.Add(redistr.Status);
            }

            return lstStatus;
        }

        #region Redistr presence checking
        /// <summary>
        /// True when the key exists under HKLM; when a value name is given, that value read as a
        /// string must also equal the target exactly, case included.
        /// </summary>
        private bool RegistryCheck(string strRegPath, string strRegKey, string strRegKeyValue, string strRegKeyTarget)
        {
            bool result             = false;

            // No separator is added between path and key, so any backslash must already be in the
            // resource text, e.g. "SOFTWARE\A\" plus "B" gives "SOFTWARE\A\B".
            string strTotalRegPath  = strRegPath + strRegKey;
            Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(strTotalRegPath);

            if (rk != null)
            {
                if (string.IsNullOrEmpty(strRegKeyValue))
                {
                    result = true;
                }
                else
                {
                    // Convert.ToString turns a missing value into an empty string, so it matches
                    // only an empty target.
                    string sKeyValue    = Convert.ToString(rk.GetValue(strRegKeyValue));

                    if (sKeyValue == strRegKeyTarget)
                    {
                        result = true;
                    }
                }

                rk.Close();
            }

            return result;
        }

        /// <summary>
        /// True when the DLL, whose path is relative to the Windows folder, has a file version at
        /// least the target; a missing file gives false instead of an exception.
        /// </summary>
        private bool DllVersionCheck(string strDllPath, string strTargetVersion)
        {
            bool result = false;

            try
            {
                string strFileName  = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), strDllPath);
                var   info          = FileVersionInfo.GetVersionInfo(strFileName);
                // The comparison is by version, not by text, so 10.0.40219 counts as at least
                // 10.0.30319. The file's numeric version parts are used, so a DLL with no version
                // resource reads as 0.0.0.0 and text after the numbers is ignored.
                var   cur           = new Version(info.FileMajorPart, info.FileMinorPart, info.FileBuildPart, info.FilePrivatePart);
                // The target must parse as a Version of two to four dot-separated numbers, such as
                // 10.0.30319.
                var   tgt           = new Version(strTargetVersion);

                result = (cur >= tgt);
            }
            catch (FileNotFoundException)
            {
            }

            return result;
        }
        #endregion 

        #region Redistr installation
        /// <summary>
        /// Returns the value InstallProduct writes to result, which EnablePrereqList treats as
        /// reboot needed; it stays false if the call throws.
        /// </summary>
        private bool PerformMSIInstallation(string strMsiPath)
        {
            bool result         = false;

            string strAppData   = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Cyleno");
            strAppData          = Path.Combine(strAppData, "Setup");
            strAppData          = Path.Combine(strAppData, "Temp");
            // Logs for each package go to ProgramData\Cyleno\Setup\Temp, named after the
            // package, for example a.msi gives a.log.
            Directory.CreateDirectory(strAppData);

            string strLogPath   = Path.Combine(strAppData, Path.GetFileNameWithoutExtension(strMsiPath) + ".log");

            VmMsiCommon.SetInternalUI(m_internalUILevel, IntPtr.Zero);
            VmMsiCommon.EnableLog(m_logMode, strLogPath, 2u);

            try
            {
                // REBOOT=ReallySuppress is the Windows Installer property that stops the package
                // from restarting the machine itself, leaving that to the wizard.
                VmMsiCommon.InstallProduct(strMsiPath, "REBOOT=ReallySuppress", ref result);
            }
            catch (Exception) { };

            // Logging is switched off after the install, whether or not it threw, so later MSI
            // calls do not write to this package's log.
            VmMsiCommon.EnableLog(0u, "", 0u);

            return result;
        }

        /// <summary>
        /// Installs an .msu update silently through wusa.exe and blocks until it ends. Returns true
        /// only for exit code 3010; any other code returns false, whether success or failure, and
        /// the caller then re-checks the package.
        /// </summary>
        private bool PerformWUSAInstallation(string strMsuPath)
        {
            Process wusa                        = new Process();
            wusa.StartInfo.FileName             = "wusa.exe";
            wusa.StartInfo.Arguments            = "/quiet /norestart \"" + strMsuPath + "\"";
            wusa.StartInfo.UseShellExecute      = false;
            wusa.StartInfo.RedirectStandardOutput = false;
            wusa.StartInfo.CreateNoWindow       = true;

            wusa.Start();
            wusa.WaitForExit();

            int exitCode                        = wusa.ExitCode;
            wusa.Dispose();

            return (exitCode == 3010);
        }

        /// <summary>
        /// Runs the installer itself with the same quiet, no-restart switches, so the package must
        /// accept them; the exit-code rule matches PerformWUSAInstallation.
        /// </summary>
        private bool PerformEXEInstallation(string strExePath)
        {
            Process exe                         = new Process();
            exe.StartInfo.FileName              = strExePath;
            exe.StartInfo.Arguments             = "/quiet /norestart";
            exe.StartInfo.UseShellExecute       = false;
            exe.StartInfo.RedirectStandardOutput = false;
            exe.StartInfo.CreateNoWindow        = true;

            exe.Start();
            exe.WaitForExit();

            int exitCode                        = exe.ExitCode;
            exe.Dispose();

            return (exitCode == 3010);
        }

        #endregion

    }
}
