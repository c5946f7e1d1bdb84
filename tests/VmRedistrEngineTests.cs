/*
 * These tests share machine-wide state: HKLM keys, a DLL path under the Windows folder, and files
 * in the program's folder. That is why the whole assembly runs serially. xUnit builds a new class
 * instance per test, so each test gets a fresh engine, and Dispose removes every key and file
 * recorded in the two lists. Each test first sets the engine's list through Check or
 * SetPrereqList, then enables or refreshes that list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

using Microsoft.Win32;
using Xunit;

using VmSetupWizardTypes.Enums;
using VmSetupWizardTypes.Interfaces;
using VmSetupWizardUtil;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VmRedistrEngine.Tests
{
    /// <summary>
    /// Drives the engine as the wizard does, against the registry, files beside the program and
    /// the stand-ins for the Windows Installer and wusa.exe. Each test removes what it makes.
    /// </summary>
    public class VmRedistrEngineTests : IDisposable
    {
        private const string PS20_KEY   = @"SOFTWARE\Microsoft\PowerShell\1\PowerShellEngine";
        /// <summary>
        /// Merely creating this key makes sqlclr present. The ps20 key also needs PowerShellVersion
        /// set to "2.0", as the first test shows.
        /// </summary>
        private const string SQLCLR_KEY = @"SOFTWARE\Microsoft\Microsoft SQL Server\RefCount\SQLSysClrTypes";

        /// <summary>
        /// The crt10 status is decided by the file version of whatever lies at this path.
        /// </summary>
        private static readonly string CrtDllPath = Path.GetFullPath(Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.Windows), @"System32\msvcr100.dll"));

        /// <summary>
        /// Holds only the highest newly created part of each path. Deleting that tree removes every
        /// level made below it.
        /// </summary>
        private readonly List<string> m_madeKeys  = new List<string>();
        private readonly List<string> m_madeFiles = new List<string>();

        private readonly IPrereqEngine m_engine   = new VmRedistrEngine();

        public void Dispose()
        {
            // Passing false means a key that is already gone raises no error.
            foreach (string key in m_madeKeys)
                Registry.LocalMachine.DeleteSubKeyTree(key, false);
            foreach (string file in m_madeFiles)
                File.Delete(file);
        }

        /// <summary>
        /// Creates the key, and remembers the highest part of its path that did not exist yet.
        /// </summary>
        private RegistryKey MakeKey(string path)
        {
            string[] parts = path.Split('\\');
            // Walks the path from the top down. For PS20_KEY, if "SOFTWARE\Microsoft" exists but
            // "SOFTWARE\Microsoft\PowerShell" does not, it records the latter and stops. If the
            // whole path already exists, nothing is recorded and the key survives cleanup.
            for (int i = 1; i <= parts.Length; i++)
            {
                string part = string.Join(@"\", parts, 0, i);
                using (RegistryKey existing = Registry.LocalMachine.OpenSubKey(part))
                {
                    if (existing == null)
                    {
                        // Inserting at the front makes Dispose delete later-made trees first.
                        m_madeKeys.Insert(0, part);
                        break;
                    }
                }
            }
            // Opens the key if it exists, otherwise creates it, and returns it writable. The
            // caller disposes it.
            return Registry.LocalMachine.CreateSubKey(path);
        }

        private string MakePackage(string fileName, string text = "")
        {
            // Packages go where the engine looks for bundled installers.
            string path = Path.Combine(GeneralUtilProvider.RootPath, fileName);
            File.WriteAllText(path, text);
            m_madeFiles.Add(path);
            return path;
        }

        private List<VmPrereqStatus> Check(params string[] ids)
        {
            // Keeps only the statuses, in row order.
            return m_engine.SetPrereqList(ids.ToList()).Select(row => row.Status).ToList();
        }

        /// <summary>
        /// Compares as lists: under Mono, xunit misreads an array of enum values as ints.
        /// </summary>
        private static void AssertStatuses(IEnumerable<VmPrereqStatus> actual, params VmPrereqStatus[] expected)
        {
            Assert.Equal(expected.ToList(), actual.ToList());
        }

        [Fact]
        public void Check_ReportsKnownPackagesByRegistry()
        {
            // Kept open so the version value can be changed later in the test.
            using (RegistryKey ps20 = MakeKey(PS20_KEY))
            {
                MakeKey(SQLCLR_KEY).Dispose();
                ps20.SetValue("PowerShellVersion", "2.0");

                // The unknown id yields no row, so only two rows come back.
                var rows = m_engine.SetPrereqList(new List<string> { "ps20", "sqlclr", "nosuchid" });

                Assert.Equal(new[] { "Windows PowerShell 2.0", "Microsoft SQL Server 2008 R2 System CLR Types" },
                             rows.Select(row => row.Description));
                Assert.All(rows, row => Assert.Equal(VmPrereqStatus.PrereqPresent, row.Status));

                // Lowering the version turns ps20 disabled, so the value is checked, not only the
                // key.
                ps20.SetValue("PowerShellVersion", "1.0");
                AssertStatuses(Check("ps20"), VmPrereqStatus.PrereqDisabled);
            }
        }

        [Fact]
        public void Check_DecidesCrt10ByDllFileVersion()
        {
            AssertStatuses(Check("crt10"), VmPrereqStatus.PrereqDisabled);

            // Recorded before the file is written, so cleanup covers it.
            m_madeFiles.Add(CrtDllPath);
            File.WriteAllText(CrtDllPath, "no version resource");
            AssertStatuses(Check("crt10"), VmPrereqStatus.PrereqDisabled);

            File.Copy(typeof(object).Assembly.Location, CrtDllPath, true);
            // A file with a version resource that is not the right version still counts as
            // disabled.
            AssertStatuses(Check("crt10"), VmPrereqStatus.PrereqDisabled);

            File.Copy(typeof(VmRedistrEngineTests).Assembly.Location, CrtDllPath, true);
            AssertStatuses(Check("crt10"), VmPrereqStatus.PrereqPresent);
        }

        [Fact]
        public void Refresh_SeesKeyThatAppears()
        {
            AssertStatuses(Check("sqlclr"), VmPrereqStatus.PrereqDisabled);

            MakeKey(SQLCLR_KEY).Dispose();

            // The refresh probes again without a new SetPrereqList.
            AssertStatuses(m_engine.UpdataPrereqStatus(), VmPrereqStatus.PrereqPresent);
        }

        [Fact]
        public void Enable_Msi_NeedsRebootAndKeepsIt()
        {
            string package = MakePackage("SQLSysClrTypes_x64.msi");
            string log     = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                                          "Cyleno", "Setup", "Temp", "SQLSysClrTypes_x64.log");
            m_madeFiles.Add(log);

            AssertStatuses(Check("sqlclr"), VmPrereqStatus.PrereqDisabled);
            AssertStatuses(m_engine.EnablePrereqList(), VmPrereqStatus.PrereqRebootNeeded);
            // The log shows the package path, the REBOOT property and the 3010 result.
            Assert.Contains(package + ", REBOOT=ReallySuppress, 3010", File.ReadAllText(log));

            MakeKey(SQLCLR_KEY).Dispose();
            // Once a reboot is needed, the engine keeps that status even after the key appears, on
            // a new check and on refresh.
            AssertStatuses(Check("sqlclr"), VmPrereqStatus.PrereqRebootNeeded);
            AssertStatuses(m_engine.UpdataPrereqStatus(), VmPrereqStatus.PrereqRebootNeeded);
        }

        [Fact]
        public void Enable_MsiMissing_StaysDisabled()
        {
            Check("sqlclr");

            // No package file lies beside the program, so the row stays disabled.
            AssertStatuses(m_engine.EnablePrereqList(), VmPrereqStatus.PrereqDisabled);
        }

        [Fact]
        public void Enable_Exe_IsProbedAgain()
        {
            m_madeFiles.Add(CrtDllPath);
            // The script copies this assembly to the DLL path, which then probes as present.
            string package = MakePackage("vcredist_x64.exe", "#!/bin/sh\ncp '" +
                typeof(VmRedistrEngineTests).Assembly.Location + "' '" + CrtDllPath + "'\n");
            // Waits so the script is executable before the engine runs it.
            Process.Start("chmod", "+x \"" + package + "\"").WaitForExit();

            AssertStatuses(Check("crt10"), VmPrereqStatus.PrereqDisabled);
            AssertStatuses(m_engine.EnablePrereqList(), VmPrereqStatus.PrereqPresent);
        }

        [Fact]
        public void Enable_Msu_RunsWusaAndIsProbedAgain()
        {
            MakePackage("Windows6.0-KB968930-x64.msu");

            AssertStatuses(Check("ps20"), VmPrereqStatus.PrereqDisabled);
            // No PowerShell key appears after wusa, so probing again still finds ps20 disabled.
            AssertStatuses(m_engine.EnablePrereqList(), VmPrereqStatus.PrereqDisabled);
        }
    }
}
