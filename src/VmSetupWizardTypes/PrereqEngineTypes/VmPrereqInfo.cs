/*
 * Carries one prerequisite's description, status and two flags as get-only properties set once in
 * the constructor, so a row never changes after it is built.
 */
using VmSetupWizardTypes.Enums;

namespace VmSetupWizardTypes.PrereqEngineTypes
{
    /// <summary>
    /// One prerequisite row for the wizard to show.
    /// </summary>
    public class VmPrereqInfo
    {
        public string         Description   { get; }
        public VmPrereqStatus Status        { get; }
        /// <summary>
        /// Nothing in this class ties either flag to Status; the engine sets each independently.
        /// </summary>
        public bool           CanEnable     { get; }
        public bool           IsSupported   { get; }

        public VmPrereqInfo(string description, VmPrereqStatus status, bool canEnable, bool isSupported)
        {
            Description     = description;
            Status          = status;
            CanEnable       = canEnable;
            IsSupported     = isSupported;
        }
    }
}
