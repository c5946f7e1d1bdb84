namespace VmRedistrEngine.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class VmRedistrEngine {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal VmRedistrEngine() {
        }
        
        /// <summary>
        ///   Возврат кэшированного экземпляра ResourceManager, используемого этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("VmRedistrEngine.Properties.VmRedistrEngine", typeof(VmRedistrEngine).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string CRT10_DESCR {
            get {
                return ResourceManager.GetString("CRT10_DESCR", resourceCulture);
            }
        }
        
        internal static string CRT10_DLL {
            get {
                return ResourceManager.GetString("CRT10_DLL", resourceCulture);
            }
        }
        
        internal static string CRT10_DLL_VERSION {
            get {
                return ResourceManager.GetString("CRT10_DLL_VERSION", resourceCulture);
            }
        }
        
        internal static string CRT10_MSI64 {
            get {
                return ResourceManager.GetString("CRT10_MSI64", resourceCulture);
            }
        }
        
        internal static string PS20_DESCR {
            get {
                return ResourceManager.GetString("PS20_DESCR", resourceCulture);
            }
        }
        
        internal static string PS20_MSI64 {
            get {
                return ResourceManager.GetString("PS20_MSI64", resourceCulture);
            }
        }
        
        internal static string PS20_REGKEY {
            get {
                return ResourceManager.GetString("PS20_REGKEY", resourceCulture);
            }
        }
        
        internal static string PS20_REGKEY_TARGET {
            get {
                return ResourceManager.GetString("PS20_REGKEY_TARGET", resourceCulture);
            }
        }
        
        internal static string PS20_REGKEY_VALUE {
            get {
                return ResourceManager.GetString("PS20_REGKEY_VALUE", resourceCulture);
            }
        }
        
        internal static string PS20_REGPATH {
            get {
                return ResourceManager.GetString("PS20_REGPATH", resourceCulture);
            }
        }
        
        internal static string SQLCLI_DESCR {
            get {
                return ResourceManager.GetString("SQLCLI_DESCR", resourceCulture);
            }
        }
        
        internal static string SQLCLI_MSI64 {
            get {
                return ResourceManager.GetString("SQLCLI_MSI64", resourceCulture);
            }
        }
        
        internal static string SQLCLI_MSI86 {
            get {
                return ResourceManager.GetString("SQLCLI_MSI86", resourceCulture);
            }
        }
        
        internal static string SQLCLI_REGKEY {
            get {
                return ResourceManager.GetString("SQLCLI_REGKEY", resourceCulture);
            }
        }
        
        internal static string SQLCLI_REGPATH {
            get {
                return ResourceManager.GetString("SQLCLI_REGPATH", resourceCulture);
            }
        }
        
        internal static string SQLCLR_DESCR {
            get {
                return ResourceManager.GetString("SQLCLR_DESCR", resourceCulture);
            }
        }
        
        internal static string SQLCLR_MSI64 {
            get {
                return ResourceManager.GetString("SQLCLR_MSI64", resourceCulture);
            }
        }
        
        internal static string SQLCLR_MSI86 {
            get {
                return ResourceManager.GetString("SQLCLR_MSI86", resourceCulture);
            }
        }
        
        internal static string SQLCLR_REGKEY {
            get {
                return ResourceManager.GetString("SQLCLR_REGKEY", resourceCulture);
            }
        }
        
        internal static string SQLCLR_REGPATH {
            get {
                return ResourceManager.GetString("SQLCLR_REGPATH", resourceCulture);
            }
        }
        
        internal static string SQLSMO_DESCR {
            get {
                return ResourceManager.GetString("SQLSMO_DESCR", resourceCulture);
            }
        }
        
        internal static string SQLSMO_MSI64 {
            get {
                return ResourceManager.GetString("SQLSMO_MSI64", resourceCulture);
            }
        }
        
        internal static string SQLSMO_MSI86 {
            get {
                return ResourceManager.GetString("SQLSMO_MSI86", resourceCulture);
            }
        }
        
        internal static string SQLSMO_REGKEY {
            get {
                return ResourceManager.GetString("SQLSMO_REGKEY", resourceCulture);
            }
        }
        
        internal static string SQLSMO_REGPATH {
            get {
                return ResourceManager.GetString("SQLSMO_REGPATH", resourceCulture);
            }
        }
    }
}
