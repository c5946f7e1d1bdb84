namespace VmSetupWizardTypes.Enums
{
    /// <summary>
    /// State of one prerequisite as the engine reports it to the wizard.
    /// </summary>
    public enum VmPrereqStatus
    {
        PrereqPresent,
        PrereqDisabled,
        PrereqRebootNeeded
    }
}
