/*
 * Holds one set of configuration values in memory as a plain property bag: nineteen private
 * fields, each exposed through a get/set property that reads or writes that field directly. No
 * setter validates, converts or raises a notification, so whatever a caller assigns is stored as
 * is and read back unchanged. Nothing is loaded or saved here. An object starts with language
 * defaults until its properties are set: zero for numbers, the zero value for enums, false for
 * flags, and null for strings and the curve list. Instances share no state with one another, so
 * two ConfigEntity objects can hold different settings side by side.
 */
namespace NewScp.Utility
{
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class ConfigEntity
    {
        /// <summary>
        /// Enum-typed settings such as this one hold the enum's zero value until assigned, and the
        /// getter returns that value even if it matches no named member.
        /// </summary>
        private PrinterPik printerPikValue;
        private StmtColor stmtColorValue;
        /// <summary>
        /// No range check is made here; any int, including zero or a negative number, is kept
        /// exactly as assigned.
        /// </summary>
        private int portValue;
        /// <summary>
        /// False until set, like every bool field in this class.
        /// </summary>
        private bool uilockonValue;
        private LogLevel logLevelValue;
        /// <summary>
        /// Held as the plain string it was given. It is null until assigned, and an empty string is
        /// stored just as readily as any other value.
        /// </summary>
        private string uilockpwdValue;
        private OutputType outputTypeValue;
        private bool reverseImgValue;
        private Engine engineValue;
        /// <summary>
        /// An int with no bounds or overflow guard here, so any arithmetic on it happens in
        /// callers.
        /// </summary>
        private int printbillValue;
        /// <summary>
        /// Kept as a string rather than a date type, so no parsing or format check happens on
        /// assignment. Callers that read it must agree on the format themselves.
        /// </summary>
        private string lastprintdateValue;
        private LayoutType layoutTypeValue;
        /// <summary>
        /// Null until a list is assigned. The class never creates one, so readers must check for
        /// null before using it.
        /// </summary>
        private SortedList<int, int> curveControlPointsValue;
        /// <summary>
        /// isOEM and oemTitle are independent fields, so setting one neither changes nor requires
        /// the other.
        /// </summary>
        private bool isOEMValue;
        private string oemTitleValue;
        /// <summary>
        /// licweb and licstr are stored as given; nothing here checks them or combines them.
        /// </summary>
        private string licwebValue;
        private string licstrValue;
        private Utils.LicHardwareTypeEnum licHardwareTypeValue;
        private string imgPathValue;

        /// <summary>
        /// Only triggers the module initializer. It sets no field, so every property keeps its
        /// default until assigned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConfigEntity()
        {
            NewScp.Startup.ModuleInitializer.Initialize();
        }

        public PrinterPik printerPik
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.printerPikValue;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.printerPikValue = value;
            }
        }

        public StmtColor stmtColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.stmtColorValue;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.stmtColorValue = value;
            }
        }

        public int port
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.portValue;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.portValue = value;
            }
        }
        public bool uilockon
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.uilockonValue;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.uilockonValue = value;
            }
        }

        public LogLevel logLevel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.logLevelValue;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.logLevelValue = value;
            }
        }

        public string uilockpwd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.uilockpwdValue;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.uilockpwdValue = value;
            }
        }

        public OutputType outputType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.outputTypeValue;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.outputTypeValue = value;
            }
        }

        public bool reverseImg
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.reverseImgValue;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.reverseImgValue = value;
            }
        }

        public Engine engine
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.engineValue;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.engineValue = value;
            }
        }

        public int printbill
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.printbillValue;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.printbillValue = value;
            }
        }

        public string lastprintdate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.lastprintdateValue;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.lastprintdateValue = value;
            }
        }

        public LayoutType layoutType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.layoutTypeValue;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.layoutTypeValue = value;
            }
        }

        /// <summary>
        /// Returns the stored list reference itself, not a copy, so adding or removing points
        /// through the getter changes the list seen by every holder of this object. The setter
        /// likewise keeps the caller's own instance. Because it is a SortedList, entries stay
        /// ordered by key and Add rejects a duplicate key.
        /// </summary>
        public SortedList<int, int> CurveControlPoints
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.curveControlPointsValue;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.curveControlPointsValue = value;
            }
        }

        public bool isOEM
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isOEMValue;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.isOEMValue = value;
            }
        }

        public string oemTitle
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.oemTitleValue;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.oemTitleValue = value;
            }
        }

        public string licweb
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.licwebValue;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.licwebValue = value;
            }
        }

        public string licstr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.licstrValue;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.licstrValue = value;
            }
        }

        /// <summary>
        /// The type is nested in Utils; this property only stores and returns the value.
        /// </summary>
        public Utils.LicHardwareTypeEnum LicHardwareType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.licHardwareTypeValue;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.licHardwareTypeValue = value;
            }
        }

        /// <summary>
        /// Any path string is kept verbatim. Whether the path exists, or is well formed, is not
        /// checked here.
        /// </summary>
        public string ImgPath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.imgPathValue;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.imgPathValue = value;
            }
        }
    }
}
