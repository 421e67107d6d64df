/*
 * Gives the viewer's code typed, culture-aware access to four strings embedded in the assembly.
 * The ResourceManager is built on first use and then reused. Each string property asks it for one
 * key in the culture set through Culture, falling back to the current UI culture while that is
 * null.
 */
namespace DicomViewer.Properties {

    /// <summary>
    /// Strongly typed access to the viewer's strings in Properties/Resources.resx (generated pattern).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources {

        /// <summary>
        /// Created lazily by ResourceManager and kept for every later lookup.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Stays null unless Culture is set, and a null culture makes GetString use the thread's
        /// current UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // No lock is taken, so two threads may each build a manager on first use. Both are
                // equivalent, and the last write is the one kept.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the embedded resources' name, or every lookup
                    // throws MissingManifestResourceException.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DicomViewer.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string echofail {
            get {
                // GetString returns null if the key is missing from the culture and all of its
                // fallbacks.
                return ResourceManager.GetString("echofail", resourceCulture);
            }
        }

        internal static string echook {
            get {
                return ResourceManager.GetString("echook", resourceCulture);
            }
        }

        internal static string networkproblem {
            get {
                return ResourceManager.GetString("networkproblem", resourceCulture);
            }
        }

        internal static string nodatamsg {
            get {
                return ResourceManager.GetString("nodatamsg", resourceCulture);
            }
        }
    }
}
