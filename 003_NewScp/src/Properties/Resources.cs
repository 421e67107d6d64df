/*
 * Exposes the assembly's embedded resources as static, strongly typed properties. Each resource
 * property goes through one lazily created ResourceManager, bound to the base name
 * NewScp.Properties.Resources in this assembly. Each passes its own literal key together with the
 * shared resourceCulture value, so assigning Culture once changes the language of every later
 * lookup. String properties call GetString, and image and icon properties call GetObject and cast
 * the result to Bitmap or Icon. Nothing beyond the manager is stored here, so every property read
 * runs a fresh lookup against the manager's per-culture resource sets.
 */
namespace NewScp.Properties {

		/// <summary>
		/// The attribute marks the class as output of the strongly typed resource builder, so hand
		/// edits are replaced whenever that tool regenerates it from its resource file.
		/// DebuggerNonUserCode makes the debugger step over these members under Just My Code. Every
		/// useful member is static, and the internal constructor only lets code in this assembly
		/// create an instance, which carries no state of its own.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]

		internal class Resources {
        
        /// <summary>
        /// Holds the single ResourceManager once the ResourceManager getter first runs, and is null
        /// until then. Every resource property reaches the embedded data only through this
        /// instance, by way of that getter.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// The culture passed to every lookup, null by default. While it is null, ResourceManager
        /// uses the calling thread's CurrentUICulture at the moment of each call. Because the field
        /// is static, one assignment affects lookups on every thread.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// NoInlining keeps the constructor as a call of its own. The same attribute sits on every
        /// getter and setter here, so each one stays a distinct stack frame instead of being folded
        /// into its caller by the JIT.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal Resources() {
        }
        
        /// <summary>
        /// EditorBrowsable Advanced lets editors hide this member from ordinary completion lists.
        /// It changes nothing at run time.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                // Creation is lazy: the manager is built on the first read of ResourceManager or
                // of any resource property, not when the type loads, and it is reused afterwards.
                // ReferenceEquals compares references directly, so no overloaded equality operator
                // takes part in the check.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must equal the embedded manifest resource name without its
                    // .resources suffix. If the namespace or the resource file is renamed without
                    // updating this string, lookups throw MissingManifestResourceException because
                    // no neutral resource set can be found. typeof(Resources).Assembly ties the
                    // lookup to the assembly that contains this class, whoever the caller is.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("NewScp.Properties.Resources", typeof(Resources).Assembly);
                    // Building into a local first means the field only ever holds a fully
                    // constructed manager.
                    resourceMan = temp;
                }
                // Returns the stored instance. Nothing here resets the field to null, so after the
                // first read the same manager serves every later lookup.
                return resourceMan;
            }
        }
        
        /// <summary>
        /// Sets the UI culture used by every lookup in the properties below. For example, with
        /// Culture null and a thread whose CurrentUICulture is de-DE, a lookup searches de-DE, then
        /// de, then the neutral resources in this assembly. Setting Culture to fr-FR makes the same
        /// lookup search fr-FR, then fr, then the neutral resources, whatever the thread's culture
        /// is.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                // Returns null until a caller assigns a culture. Null here means "follow the
                // current thread", not "use the invariant culture".
                return resourceCulture;
            }
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                // The new value takes effect on the next property read only. Strings or images
                // already returned keep the culture they were loaded with, and assigning null
                // restores the per-thread behaviour.
                resourceCulture = value;
            }
        }

        /// <summary>
        /// GetString looks up the literal key "aac" in the resource set for the chosen culture and
        /// walks the fallback chain. It returns null if no set in the chain defines the key, and
        /// throws InvalidOperationException if the stored value is not a string.
        /// </summary>
        internal static string aac {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("aac", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key "acasg" is matched case-sensitively, because IgnoreCase is never set on the
        /// manager. A resource stored as "Acasg" would not be found, and the property would return
        /// null.
        /// </summary>
        internal static string acasg {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("acasg", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the key "als". The key is the string literal, not the property name, so renaming
        /// this property leaves the lookup unchanged, while editing the literal changes it.
        /// </summary>
        internal static string als {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("als", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each read repeats the lookup for "asrq". The manager keeps loaded resource sets per
        /// culture, so a repeat costs a table search rather than a reload of the resources.
        /// </summary>
        internal static string asrq {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("asrq", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key "Auto" is distinct from "densityb_Auto", "densitye_Auto" and "stmtColor_Auto"
        /// below. Each has its own entry, so changing one text leaves the others as they were.
        /// </summary>
        internal static string Auto {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("Auto", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns whatever string is stored under "BasicColorImageBox". The value comes from the
        /// resources, not from the property name, so the text that comes back can differ from the
        /// name.
        /// </summary>
        internal static string BasicColorImageBox {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("BasicColorImageBox", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up "BasicFilmBox" with resourceCulture. When Culture is null, the thread's UI
        /// culture decides which localized value, if any, is returned.
        /// </summary>
        internal static string BasicFilmBox {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("BasicFilmBox", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the string under the key "BasicFilmSession". If neither the culture-specific
        /// resources nor the neutral resources define it, the result is null and no exception is
        /// raised.
        /// </summary>
        internal static string BasicFilmSession {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("BasicFilmSession", resourceCulture);
            }
        }
        
        /// <summary>
        /// Follows the same lookup path as "BasicColorImageBox" but reads a separate entry. Keys
        /// that share a prefix are never merged or matched partially.
        /// </summary>
        internal static string BasicGrayscaleImageBox {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("BasicGrayscaleImageBox", resourceCulture);
            }
        }
        
				/// <summary>
				/// Returns the text under "billingindicator", matched in lower case exactly as
				/// written. "BillingIndicator" would be a different key and would not match.
				/// </summary>
				internal static string billingindicator {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("billingindicator", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches "billingunlimited" fresh on every read, so a change to Culture between two reads
        /// can make them return different text.
        /// </summary>
        internal static string billingunlimited {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("billingunlimited", resourceCulture);
            }
        }
        
        /// <summary>
        /// The upper-case key "BLACK" is a separate entry from "densityb_Black" and
        /// "densitye_Black", which differ from it in both case and prefix.
        /// </summary>
        internal static string BLACK {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("BLACK", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the key "cedrtc" through the shared manager and culture. The result is null if the
        /// key is absent from every resource set in the fallback chain.
        /// </summary>
        internal static string cedrtc {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("cedrtc", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up "counter". The manager checks the specific culture, then its parent, then the
        /// neutral set, and returns the first match it finds.
        /// </summary>
        internal static string counter {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("counter", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the key "cre". The string is returned exactly as the resources hold it for the
        /// chosen culture; no trimming or formatting is applied here.
        /// </summary>
        internal static string cre {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("cre", resourceCulture);
            }
        }
        
        /// <summary>
        /// Three densityb_ keys are read independently, so each can be resolved at a different
        /// fallback level. For example, with Culture fr-FR, if only "densityb_Auto" is defined in
        /// an fr set, it comes from fr, while "densityb_Black" falls through to the neutral set.
        /// </summary>
        internal static string densityb_Auto {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("densityb_Auto", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "densityb_Black". Unlike "BLACK" it is mixed case, and because matching is
        /// case-sensitive the two keys never alias.
        /// </summary>
        internal static string densityb_Black {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("densityb_Black", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "densityb_White", which is independent of "WHITE" and "densitye_White". The result
        /// is null if the key is absent from every set.
        /// </summary>
        internal static string densityb_White {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("densityb_White", resourceCulture);
            }
        }
        
        /// <summary>
        /// The densitye_ keys parallel the densityb_ keys one for one. The one-letter difference in
        /// the prefix makes them separate entries, so swapping b and e in a key silently reads the
        /// other group's text.
        /// </summary>
        internal static string densitye_Auto {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("densitye_Auto", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up "densitye_Black" with the shared culture. A missing key returns null rather
        /// than throwing.
        /// </summary>
        internal static string densitye_Black {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("densitye_Black", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "densitye_White". Like every string property here, it throws
        /// InvalidOperationException if the entry holds an object that is not a string.
        /// </summary>
        internal static string densitye_White {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("densitye_White", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the key "dg" through the shared manager and culture.
        /// </summary>
        internal static string dg {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("dg", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key "dkCNmpslK" is mixed case, and every capital must match exactly for the lookup
        /// to succeed.
        /// </summary>
        internal static string dkCNmpslK {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("dkCNmpslK", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the key "ec". It is lower case, so it is a different entry from "ECHO" and from
        /// any "EC".
        /// </summary>
        internal static string ec {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ec", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the upper-case key "ECHO". The lookup compares whole keys only, so this entry has
        /// no link to "ec".
        /// </summary>
        internal static string ECHO {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ECHO", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the key "ed" through the shared manager and culture.
        /// </summary>
        internal static string ed {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ed", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "eleit" anew on each access. No value is kept in this class between reads.
        /// </summary>
        internal static string eleit {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("eleit", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "engine_Innovation". It and "engine_Tradition" are separate entries that are
        /// resolved independently.
        /// </summary>
        internal static string engine_Innovation {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("engine_Innovation", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "engine_Tradition". If Culture names a culture that has no satellite resources,
        /// the neutral value is returned.
        /// </summary>
        internal static string engine_Tradition {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("engine_Tradition", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the key "erqo". The result is null if no set in the chain defines it.
        /// </summary>
        internal static string erqo {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("erqo", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the key "fc" through the shared manager and culture.
        /// </summary>
        internal static string fc {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("fc", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the raw string stored under "filmBoxUidFormat". No placeholders are filled or
        /// checked here, so any formatting and its argument count are left to the code that uses
        /// the result.
        /// </summary>
        internal static string filmBoxUidFormat {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("filmBoxUidFormat", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each funCheck key has a two-digit suffix and is read as a separate entry. "funCheck00"
        /// and "funCheck01" share only the prefix.
        /// </summary>
        internal static string funCheck00 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("funCheck00", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "funCheck01". The suffix is literal text, so "funCheck1" would not match this
        /// entry.
        /// </summary>
        internal static string funCheck01 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("funCheck01", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "funCheck02" with the shared culture. The result is null if the key is absent from
        /// every set.
        /// </summary>
        internal static string funCheck02 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("funCheck02", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "funCheck10". The leading digit groups these keys only by name; the lookup treats
        /// them as unrelated strings.
        /// </summary>
        internal static string funCheck10 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("funCheck10", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "funCheck11" through the shared manager. The culture in effect at the moment of
        /// the call picks the text.
        /// </summary>
        internal static string funCheck11 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("funCheck11", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "funCheck12". A non-string value under this key makes GetString throw
        /// InvalidOperationException.
        /// </summary>
        internal static string funCheck12 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("funCheck12", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "funCheck20" independently of the other funCheck keys.
        /// </summary>
        internal static string funCheck20 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("funCheck20", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "funCheck30". Each read is a fresh lookup, so Culture changes are reflected at
        /// once.
        /// </summary>
        internal static string funCheck30 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("funCheck30", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "funCheck31". The result is null if no set in the fallback chain defines it.
        /// </summary>
        internal static string funCheck31 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("funCheck31", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "funCheck32". It is matched case-sensitively, like every key here.
        /// </summary>
        internal static string funCheck32 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("funCheck32", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "funCheck40" with resourceCulture, or with the thread's UI culture while that
        /// field is null.
        /// </summary>
        internal static string funCheck40 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("funCheck40", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "funCheck41" through the shared manager and culture.
        /// </summary>
        internal static string funCheck41 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("funCheck41", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "funCheck42". Localized sets can override it while the neutral resources supply
        /// the fallback.
        /// </summary>
        internal static string funCheck42 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("funCheck42", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "funCheck50" independently of the neighbouring funCheck5x keys.
        /// </summary>
        internal static string funCheck50 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("funCheck50", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "funCheck51". The result is null if no set defines it.
        /// </summary>
        internal static string funCheck51 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("funCheck51", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "funCheck52" through the shared manager and culture.
        /// </summary>
        internal static string funCheck52 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("funCheck52", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "funCheck60". The two-digit suffix must match exactly.
        /// </summary>
        internal static string funCheck60 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("funCheck60", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "funCheck70" with the shared culture.
        /// </summary>
        internal static string funCheck70 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("funCheck70", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "funCheck71". Each access performs its own lookup.
        /// </summary>
        internal static string funCheck71 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("funCheck71", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "funCheck72". A non-string entry makes the call throw.
        /// </summary>
        internal static string funCheck72 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("funCheck72", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "funCheck90" through the shared manager and culture.
        /// </summary>
        internal static string funCheck90 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("funCheck90", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "funCheck91". The result is null if the key is absent across the fallback chain.
        /// </summary>
        internal static string funCheck91 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("funCheck91", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "funCheck92", matched character for character.
        /// </summary>
        internal static string funCheck92 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("funCheck92", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "funCheckMsg". It has no digit suffix, so it is a separate entry from the numbered
        /// funCheck keys even though it shares their prefix.
        /// </summary>
        internal static string funCheckMsg {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("funCheckMsg", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the key "gmme". The lookup compares whole keys, so it never returns the text of
        /// "gmmed", which merely extends this key by one letter.
        /// </summary>
        internal static string gmme {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("gmme", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "gmmed". It is a separate entry from "gmme" and "gmms".
        /// </summary>
        internal static string gmmed {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("gmmed", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the key "gmms" through the shared manager and culture.
        /// </summary>
        internal static string gmms {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("gmms", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "gsmsed". The result is null if no set in the chain defines it.
        /// </summary>
        internal static string gsmsed {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("gsmsed", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the key "h" through the shared manager and culture.
        /// </summary>
        internal static string h {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("h", resourceCulture);
            }
        }
        
        /// <summary>
        /// GetObject returns the deserialized object stored under "icon", and the cast turns it
        /// into an Icon. A missing key yields null, which the cast passes through unchanged. An
        /// entry of any other type, such as a Bitmap, makes the cast throw InvalidCastException.
        /// </summary>
        internal static global::System.Drawing.Icon icon {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject("icon", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        /// Loads "iconRun" as an Icon. It is a separate entry from "iconRunBeta", so replacing one
        /// image leaves the other as it was.
        /// </summary>
        internal static global::System.Drawing.Icon iconRun {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject("iconRun", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        /// Loads "iconRunBeta" and casts it to Icon. The stored entry must really be an Icon for
        /// the cast to succeed.
        /// </summary>
        internal static global::System.Drawing.Icon iconRunBeta {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject("iconRunBeta", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        /// Loads "iconStop" as an Icon. Culture applies to objects too, so a localized set can
        /// supply a different image under the same key.
        /// </summary>
        internal static global::System.Drawing.Icon iconStop {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject("iconStop", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        /// Loads "iconStopBeta" as an Icon. The result is null if no set defines the key.
        /// </summary>
        internal static global::System.Drawing.Icon iconStopBeta {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject("iconStopBeta", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        /// Loads "info" and casts it to Bitmap. System.Drawing must be loadable at run time,
        /// because both the deserialization and the cast need the Bitmap type.
        /// </summary>
        internal static global::System.Drawing.Bitmap info {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject("info", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Reads the key "isrt" through the shared manager and culture.
        /// </summary>
        internal static string isrt {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("isrt", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "langsmsg". The result is null if the key is absent from every set.
        /// </summary>
        internal static string langsmsg {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("langsmsg", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "layoutType_Center". The three layoutType_ keys are separate entries, each
        /// resolved on its own.
        /// </summary>
        internal static string layoutType_Center {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("layoutType_Center", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "layoutType_Down" with the shared culture.
        /// </summary>
        internal static string layoutType_Down {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("layoutType_Down", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "layoutType_Up", matched case-sensitively.
        /// </summary>
        internal static string layoutType_Up {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("layoutType_Up", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "licHardwareType_LicCode". It and the other licHardwareType_ keys are separate
        /// entries.
        /// </summary>
        internal static string licHardwareType_LicCode {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("licHardwareType_LicCode", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "licHardwareType_RFMeter"; the capitals in the suffix must match exactly.
        /// </summary>
        internal static string licHardwareType_RFMeter {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("licHardwareType_RFMeter", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "licHardwareType_USBKey" through the shared manager.
        /// </summary>
        internal static string licHardwareType_USBKey {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("licHardwareType_USBKey", resourceCulture);
            }
        }
        
        /// <summary>
        /// Loads "lict" and casts it to Bitmap. A non-bitmap entry makes the cast throw
        /// InvalidCastException.
        /// </summary>
        internal static global::System.Drawing.Bitmap lict {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject("lict", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Reads "lictype0". The digit is part of the key text, so "lictype0", "lictype1" and
        /// "lictype2" are unrelated entries.
        /// </summary>
        internal static string lictype0 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("lictype0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "lictype1" with the shared culture.
        /// </summary>
        internal static string lictype1 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("lictype1", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "lictype2". The result is null if no set defines it.
        /// </summary>
        internal static string lictype2 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("lictype2", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the mixed-case key "liRi", which must match exactly.
        /// </summary>
        internal static string liRi {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("liRi", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "loginpwder" through the shared manager and culture.
        /// </summary>
        internal static string loginpwder {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("loginpwder", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "logLevel_Hi". It is a different entry from "logLevel_Hiest", because keys are
        /// compared whole, never by prefix.
        /// </summary>
        internal static string logLevel_Hi {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("logLevel_Hi", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "logLevel_Hiest" with the shared culture.
        /// </summary>
        internal static string logLevel_Hiest {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("logLevel_Hiest", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "logLevel_Low". The result is null if no set defines it.
        /// </summary>
        internal static string logLevel_Low {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("logLevel_Low", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "logLevel_Mid", matched case-sensitively.
        /// </summary>
        internal static string logLevel_Mid {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("logLevel_Mid", resourceCulture);
            }
        }
        
        /// <summary>
        /// Loads "logo" and casts it to Bitmap. A missing key returns null.
        /// </summary>
        internal static global::System.Drawing.Bitmap logo {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject("logo", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Loads "lut" as a Bitmap. It follows the same culture fallback as the string entries.
        /// </summary>
        internal static global::System.Drawing.Bitmap lut {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject("lut", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Reads "MONOCHROME1" exactly as written, upper case and trailing digit included.
        /// </summary>
        internal static string MONOCHROME1 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("MONOCHROME1", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "nge". It is unrelated to "nge2", "nge3" and "nge4", because the numeric suffixes
        /// are part of each key.
        /// </summary>
        internal static string nge {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("nge", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "nge2" through the shared manager and culture.
        /// </summary>
        internal static string nge2 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("nge2", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "nge3". The result is null if the key is absent from every set.
        /// </summary>
        internal static string nge3 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("nge3", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "nge4" with the shared culture.
        /// </summary>
        internal static string nge4 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("nge4", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the key "nos". It is a separate entry from "umfilenos" and "umlocknos", which only
        /// end with the same letters.
        /// </summary>
        internal static string nos {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("nos", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "notistr". It is a different entry from "notistrfree", which extends this key.
        /// </summary>
        internal static string notistr {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("notistr", resourceCulture);
            }
        }

				/// <summary>
				/// Reads "notistrfree" through the shared manager and culture.
				/// </summary>
				internal static string notistrfree {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("notistrfree", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the key "or" through the shared manager and culture.
        /// </summary>
        internal static string or {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("or", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "outputType_File". It is distinct from the longer "outputType_FileAndMachine"
        /// keys, because matching never works by prefix.
        /// </summary>
        internal static string outputType_File {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("outputType_File", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "outputType_FileAndMachine". It is a separate entry from
        /// "outputType_FileAndMachineStamp".
        /// </summary>
        internal static string outputType_FileAndMachine {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("outputType_FileAndMachine", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "outputType_FileAndMachineStamp" with the shared culture.
        /// </summary>
        internal static string outputType_FileAndMachineStamp {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("outputType_FileAndMachineStamp", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "outputType_Machine". The result is null if no set defines it.
        /// </summary>
        internal static string outputType_Machine {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("outputType_Machine", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the key "pipr" through the shared manager and culture.
        /// </summary>
        internal static string pipr {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("pipr", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "portconflict". Like every key here, it is looked up afresh on each access.
        /// </summary>
        internal static string portconflict {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("portconflict", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "printCmd". The result is null if the key is absent from every set.
        /// </summary>
        internal static string printCmd {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("printCmd", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the capitalized key "Printer", which is unrelated to the lower-case "printerPik_"
        /// keys.
        /// </summary>
        internal static string Printer {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("Printer", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "printerPik_Aetitle". The "printerPik_" keys are separate entries.
        /// </summary>
        internal static string printerPik_Aetitle {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("printerPik_Aetitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "printerPik_Default" with the shared culture.
        /// </summary>
        internal static string printerPik_Default {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("printerPik_Default", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "printerPik_Loop" through the shared manager.
        /// </summary>
        internal static string printerPik_Loop {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("printerPik_Loop", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "printerPik_SizeArgs". The string is returned raw; nothing here checks what it
        /// contains.
        /// </summary>
        internal static string printerPik_SizeArgs {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("printerPik_SizeArgs", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "readych". It and "readyen" are two separate keys, each resolved through the same
        /// culture rather than chosen by it.
        /// </summary>
        internal static string readych {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("readych", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "readyen". Culture still drives the fallback for this key, independently of
        /// "readych".
        /// </summary>
        internal static string readyen {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("readyen", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the key "rimrd" through the shared manager and culture.
        /// </summary>
        internal static string rimrd {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("rimrd", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "rmag". The result is null if no set defines it.
        /// </summary>
        internal static string rmag {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("rmag", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "rmrdr", matched case-sensitively.
        /// </summary>
        internal static string rmrdr {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("rmrdr", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "rmtpar" with the shared culture.
        /// </summary>
        internal static string rmtpar {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("rmtpar", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "rnhpat" through the shared manager.
        /// </summary>
        internal static string rnhpat {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("rnhpat", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the mixed-case key "rorCneso", which must match exactly.
        /// </summary>
        internal static string rorCneso {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("rorCneso", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "rrnber". The result is null if the key is absent from every set.
        /// </summary>
        internal static string rrnber {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("rrnber", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "runningstatusnotok". It is a separate entry from "runningstatusok", because keys
        /// are never matched partially.
        /// </summary>
        internal static string runningstatusnotok {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("runningstatusnotok", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "runningstatusok" with the shared culture.
        /// </summary>
        internal static string runningstatusok {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("runningstatusok", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the key "sbaa" through the shared manager and culture.
        /// </summary>
        internal static string sbaa {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("sbaa", resourceCulture);
            }
        }
        
        /// <summary>
        /// Loads the bitmap under a non-ASCII key. The literal must match the stored name character
        /// for character, or GetObject returns null.
        /// </summary>
        internal static global::System.Drawing.Bitmap scp图标1 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject("scp图标1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Loads the next numbered bitmap in the same series. The digit is part of the key.
        /// </summary>
        internal static global::System.Drawing.Bitmap scp图标2 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject("scp图标2", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Loads the bitmap for this key and casts it to Bitmap. A non-bitmap entry throws
        /// InvalidCastException.
        /// </summary>
        internal static global::System.Drawing.Bitmap scp图标3 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject("scp图标3", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Loads the bitmap for this key. It is a separate entry from the longer key that follows.
        /// </summary>
        internal static global::System.Drawing.Bitmap scp图标4 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject("scp图标4", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The key contains three underscores exactly as written. The lookup string matches the
        /// property name here, and a difference in any character, underscores included, makes
        /// GetObject return null before the cast.
        /// </summary>
        internal static global::System.Drawing.Bitmap scp图标4___副本 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject("scp图标4___副本", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Loads the bitmap for this key with the shared culture.
        /// </summary>
        internal static global::System.Drawing.Bitmap scp图标5 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject("scp图标5", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Loads "Server" as a Bitmap. It is unrelated to "Server1" and "Server2", because the
        /// digits are part of those keys.
        /// </summary>
        internal static global::System.Drawing.Bitmap Server {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject("Server", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Loads "Server1" as a Bitmap. A missing key returns null.
        /// </summary>
        internal static global::System.Drawing.Bitmap Server1 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject("Server1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Loads "Server2" and casts it to Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap Server2 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject("Server2", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Loads "setting" as a Bitmap. The result is null if no set defines it.
        /// </summary>
        internal static global::System.Drawing.Bitmap setting {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject("setting", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Reads the key "snugg" through the shared manager and culture.
        /// </summary>
        internal static string snugg {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("snugg", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "ssa", matched case-sensitively.
        /// </summary>
        internal static string ssa {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ssa", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the key "St". It is unrelated to the bitmap key "start", because keys are compared
        /// whole and by case.
        /// </summary>
        internal static string St {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("St", resourceCulture);
            }
        }
        
				/// <summary>
				/// Loads "start", all lower case, as a Bitmap. It is a different entry from the
				/// string key "umstart".
				/// </summary>
				internal static global::System.Drawing.Bitmap start {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject("start", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Reads "stmtColor_Auto". It is separate from the plain key "Auto".
        /// </summary>
        internal static string stmtColor_Auto {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("stmtColor_Auto", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "stmtColor_Color" with the shared culture.
        /// </summary>
        internal static string stmtColor_Color {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("stmtColor_Color", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "stmtColor_Gray". The result is null if no set defines it.
        /// </summary>
        internal static string stmtColor_Gray {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("stmtColor_Gray", resourceCulture);
            }
        }

				/// <summary>
				/// Loads "Stop", with a capital S, as a Bitmap. It is separate from the Icon key
				/// "iconStop" and from the string key "umstop".
				/// </summary>
				internal static global::System.Drawing.Bitmap Stop {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject("Stop", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Reads the key "stptip" through the shared manager and culture.
        /// </summary>
        internal static string stptip {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("stptip", resourceCulture);
            }
        }
        
        /// <summary>
        /// Loads "tolock" as a Bitmap. It and "tounlock" are independent entries.
        /// </summary>
        internal static global::System.Drawing.Bitmap tolock {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject("tolock", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Loads "tounlock" and casts it to Bitmap. A missing key returns null.
        /// </summary>
        internal static global::System.Drawing.Bitmap tounlock {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject("tounlock", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Reads the key "uipdu" through the shared manager and culture.
        /// </summary>
        internal static string uipdu {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("uipdu", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "umaepar". The "um" prefix groups keys by name only; the lookup treats each one as
        /// unrelated.
        /// </summary>
        internal static string umaepar {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("umaepar", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "umbover" with the shared culture.
        /// </summary>
        internal static string umbover {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("umbover", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "umchfail". It is a separate entry from "umchpok".
        /// </summary>
        internal static string umchfail {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("umchfail", resourceCulture);
            }
        }

        /// <summary>
        /// Reads "umchpok". The result is null if no set defines it.
        /// </summary>
        internal static string umchpok {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("umchpok", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "umconpar" through the shared manager.
        /// </summary>
        internal static string umconpar {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("umconpar", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "umcopyrightmsg". The string is returned as stored for the chosen culture.
        /// </summary>
        internal static string umcopyrightmsg {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("umcopyrightmsg", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "umerror", matched case-sensitively.
        /// </summary>
        internal static string umerror {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("umerror", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "umfanpixno". It and "umfanpixsho" and "umfanpixyes" are three unrelated entries.
        /// </summary>
        internal static string umfanpixno {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("umfanpixno", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "umfanpixsho" with the shared culture.
        /// </summary>
        internal static string umfanpixsho {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("umfanpixsho", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "umfanpixyes" through the shared manager.
        /// </summary>
        internal static string umfanpixyes {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("umfanpixyes", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "umfile". It is a different entry from "umfilenos", because prefixes never match.
        /// </summary>
        internal static string umfile {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("umfile", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "umfilenos". The result is null if the key is absent from every set.
        /// </summary>
        internal static string umfilenos {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("umfilenos", resourceCulture);
            }
        }

				/// <summary>
				/// Reads "umhardware" with the shared culture.
				/// </summary>
				internal static string umhardware {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("umhardware", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "umjobadd" through the shared manager and culture.
        /// </summary>
        internal static string umjobadd {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("umjobadd", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "umleftbilling". It is separate from the "billing" keys above, because matching is
        /// on the whole key.
        /// </summary>
        internal static string umleftbilling {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("umleftbilling", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "umlocknos". The result is null if no set defines it.
        /// </summary>
        internal static string umlocknos {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("umlocknos", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "umprtcounternos". It is unrelated to the plain "counter" key.
        /// </summary>
        internal static string umprtcounternos {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("umprtcounternos", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "umprtok" with the shared culture.
        /// </summary>
        internal static string umprtok {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("umprtok", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "umrpcer" through the shared manager.
        /// </summary>
        internal static string umrpcer {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("umrpcer", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "umstart". It is a string entry, separate from the Bitmap key "start".
        /// </summary>
        internal static string umstart {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("umstart", resourceCulture);
            }
        }

				/// <summary>
				/// Reads "umstop". It is separate from the Bitmap "Stop" and the Icon "iconStop".
				/// </summary>
				internal static string umstop {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("umstop", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "umversion". Each read looks it up again for the current culture.
        /// </summary>
        internal static string umversion {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("umversion", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the upper-case key "WHITE". It is distinct from "densityb_White" and
        /// "densitye_White".
        /// </summary>
        internal static string WHITE {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("WHITE", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the key "zxh" through the shared manager and culture.
        /// </summary>
        internal static string zxh {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("zxh", resourceCulture);
            }
        }
        
        /// <summary>
        /// Loads the bitmap under a non-ASCII key that matches the property name exactly. A missing
        /// entry returns null, and a non-bitmap entry makes the cast throw.
        /// </summary>
        internal static global::System.Drawing.Bitmap 未命名 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject("未命名", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Loads the resource under this non-ASCII key and casts it to Icon, not Bitmap. The stored
        /// entry must therefore be an icon, or InvalidCastException is thrown.
        /// </summary>
        internal static global::System.Drawing.Icon 榜辰 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject("榜辰", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
    }
}
