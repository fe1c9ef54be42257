namespace GalvoLio.DotNet.Licensing.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GalvoLio.DotNet.Licensing.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースに対し、
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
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

        internal static string AdditionalAttributes {
            get {
                return ResourceManager.GetString("AdditionalAttributes", resourceCulture);
            }
        }

        internal static string AdditionalAttributesDescription {
            get {
                return ResourceManager.GetString("AdditionalAttributesDescription", resourceCulture);
            }
        }

        internal static string Customer {
            get {
                return ResourceManager.GetString("Customer", resourceCulture);
            }
        }

        internal static string CustomerEmail {
            get {
                return ResourceManager.GetString("CustomerEmail", resourceCulture);
            }
        }

        internal static string CustomerEmailDescription {
            get {
                return ResourceManager.GetString("CustomerEmailDescription", resourceCulture);
            }
        }

        internal static string CustomerName {
            get {
                return ResourceManager.GetString("CustomerName", resourceCulture);
            }
        }

        internal static string CustomerNameDescription {
            get {
                return ResourceManager.GetString("CustomerNameDescription", resourceCulture);
            }
        }

        internal static string EmptyDescriptorName {
            get {
                return ResourceManager.GetString("EmptyDescriptorName", resourceCulture);
            }
        }

        internal static string Encryption {
            get {
                return ResourceManager.GetString("Encryption", resourceCulture);
            }
        }

        internal static string ExpirationDate {
            get {
                return ResourceManager.GetString("ExpirationDate", resourceCulture);
            }
        }

        internal static string ExpirationDateDescription {
            get {
                return ResourceManager.GetString("ExpirationDateDescription", resourceCulture);
            }
        }

        internal static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }

        internal static string PassPhrase {
            get {
                return ResourceManager.GetString("PassPhrase", resourceCulture);
            }
        }

        internal static string PassPhraseDescription {
            get {
                return ResourceManager.GetString("PassPhraseDescription", resourceCulture);
            }
        }

        internal static string PrivateKey {
            get {
                return ResourceManager.GetString("PrivateKey", resourceCulture);
            }
        }

        internal static string PrivateKeyDescription {
            get {
                return ResourceManager.GetString("PrivateKeyDescription", resourceCulture);
            }
        }

        internal static string Product {
            get {
                return ResourceManager.GetString("Product", resourceCulture);
            }
        }

        internal static string ProductFeatures {
            get {
                return ResourceManager.GetString("ProductFeatures", resourceCulture);
            }
        }

        internal static string ProductFeaturesDescription {
            get {
                return ResourceManager.GetString("ProductFeaturesDescription", resourceCulture);
            }
        }

        internal static string PublicKey {
            get {
                return ResourceManager.GetString("PublicKey", resourceCulture);
            }
        }

        internal static string PublicKeyDescription {
            get {
                return ResourceManager.GetString("PublicKeyDescription", resourceCulture);
            }
        }

        internal static string Quantity {
            get {
                return ResourceManager.GetString("Quantity", resourceCulture);
            }
        }

        internal static string QuantityDescription {
            get {
                return ResourceManager.GetString("QuantityDescription", resourceCulture);
            }
        }

        internal static string Value {
            get {
                return ResourceManager.GetString("Value", resourceCulture);
            }
        }
    }
}
