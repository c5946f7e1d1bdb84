using System.Collections.Generic;

using VmSetupWizardTypes.Enums;
using VmSetupWizardTypes.PrereqEngineTypes;

namespace VmSetupWizardTypes.Interfaces
{
    /// <summary>
    /// A prerequisite engine as the setup wizard drives it: build the list, enable what is
    /// missing, then refresh the statuses.
    /// </summary>
    public interface IPrereqEngine
    {
        List<VmPrereqInfo>   SetPrereqList(List<string> lstStringRedistList);
        List<VmPrereqStatus> EnablePrereqList();
        List<VmPrereqStatus> UpdataPrereqStatus();
    }
}
