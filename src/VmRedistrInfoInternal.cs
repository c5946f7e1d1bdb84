/*
 * Mutable record for one package: SetPrereqList fills it from the dictionary, and the engine's
 * check, install and update methods read its settings.
 */
using VmSetupWizardTypes.Enums;

namespace VmRedistrEngine
{
    internal class VmRedistrInfoInternal
    {
        /// <summary>
        /// After SetPrereqList creates the record, the engine changes only this field.
        /// </summary>
        public VmPrereqStatus Status                { get; set; }
        public bool           CanEnable             { get; set; }
        public bool           IsSupported           { get; set; }

        public string         RegistryPath          { get; set; }
        public string         RegistryKey           { get; set; }
        public string         RegistryKeyValue      { get; set; }
        public string         RegistryKeyTarget     { get; set; }

        public string         Command               { get; set; }

        public string         RedistrID             { get; set; }

        public string         DllPath               { get; set; }
        public string         DllVersion            { get; set; }
    }
}
