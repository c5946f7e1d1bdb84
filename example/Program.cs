using System;
using System.Collections.Generic;
using System.Linq;

using VmSetupWizardTypes.Enums;
using VmSetupWizardTypes.Interfaces;

namespace Example
{
    /// <summary>
    /// Does the wizard's part: checks the packages named on the command line, enables the
    /// missing ones and refreshes their statuses.
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            IPrereqEngine engine = new VmRedistrEngine.VmRedistrEngine();

            foreach (var row in engine.SetPrereqList(args.ToList()))
            {
                Console.WriteLine("{0} | {1} | can enable: {2} | supported: {3}",
                                  row.Description, row.Status, row.CanEnable, row.IsSupported);
            }

            Print("after enabling", engine.EnablePrereqList());
            Print("after refresh", engine.UpdataPrereqStatus());
        }

        private static void Print(string title, List<VmPrereqStatus> lstStatus)
        {
            Console.WriteLine(title + ": " + string.Join(", ", lstStatus));
        }
    }
}
