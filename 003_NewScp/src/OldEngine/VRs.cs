using System.Collections.Generic;

// The tests drive the engine's element coding directly.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("NewScp.Tests")]

namespace NewScp.OldEngine
{
    /// <summary>
    /// Value representations as readItemHeader builds them from explicit VR bytes: first character
    /// in the high byte, so "SQ" is 0x5351. GetVR gives the VR of a tag for implicit VR streams.
    /// </summary>
    static class VRs
    {
        public const ushort AE = 0x4145, AS = 0x4153, AT = 0x4154, CS = 0x4353, DA = 0x4441, DS = 0x4453, DT = 0x4454,
            FD = 0x4644, FL = 0x464C, IS = 0x4953, LO = 0x4C4F, LT = 0x4C54, OB = 0x4F42, OF = 0x4F46, OW = 0x4F57,
            PN = 0x504E, SH = 0x5348, SL = 0x534C, SQ = 0x5351, SS = 0x5353, ST = 0x5354, TM = 0x544D, UI = 0x5549,
            UL = 0x554C, UN = 0x554E, US = 0x5553, UT = 0x5554;

        // Command group and the print management tags the engine reads and writes.
        static readonly Dictionary<uint, ushort> dict = new Dictionary<uint, ushort>
        {
            { 0x00000002, UI }, { 0x00000003, UI }, { 0x00000100, US }, { 0x00000110, US }, { 0x00000120, US },
            { 0x00000600, AE }, { 0x00000700, US }, { 0x00000800, US }, { 0x00000900, US }, { 0x00000901, AT },
            { 0x00000902, LO }, { 0x00000903, US }, { 0x00001000, UI }, { 0x00001001, UI }, { 0x00001002, US },
            { 0x00001005, AT }, { 0x00001008, US }, { 0x00001020, US }, { 0x00001021, US }, { 0x00001022, US },
            { 0x00001023, US }, { 0x00001030, AE }, { 0x00001031, US },
            { 0x00080005, CS }, { 0x00080016, UI }, { 0x00080018, UI }, { 0x00081150, UI }, { 0x00081155, UI },
            { 0x00280002, US }, { 0x00280004, CS }, { 0x00280006, US }, { 0x00280010, US }, { 0x00280011, US },
            { 0x00280034, IS }, { 0x00280100, US }, { 0x00280101, US }, { 0x00280102, US }, { 0x00280103, US },
            { 0x20000010, IS }, { 0x20000020, CS }, { 0x20000030, CS }, { 0x20000040, CS }, { 0x20000050, LO },
            { 0x20000060, IS }, { 0x20000061, IS }, { 0x200000A0, US }, { 0x200000A1, US }, { 0x20000500, SQ },
            { 0x20100010, ST }, { 0x20100030, CS }, { 0x20100040, CS }, { 0x20100050, CS }, { 0x20100052, CS },
            { 0x20100054, CS }, { 0x20100060, CS }, { 0x20100080, CS }, { 0x201000A6, CS }, { 0x201000A7, CS },
            { 0x201000A8, CS }, { 0x201000A9, CS }, { 0x20100100, CS }, { 0x20100110, CS }, { 0x20100120, US },
            { 0x20100130, US }, { 0x20100140, CS }, { 0x20100150, ST }, { 0x20100152, LT }, { 0x20100154, IS },
            { 0x2010015E, US }, { 0x20100160, US }, { 0x20100376, DS }, { 0x20100500, SQ }, { 0x20100510, SQ },
            { 0x20100520, SQ },
            { 0x20200010, US }, { 0x20200020, CS }, { 0x20200030, DS }, { 0x20200040, CS }, { 0x20200050, CS },
            { 0x202000A0, CS }, { 0x202000A2, CS }, { 0x20200110, SQ }, { 0x20200111, SQ }, { 0x20200130, SQ },
            { 0x20200140, SQ },
            { 0x20500010, SQ }, { 0x20500020, CS }, { 0x20500500, SQ },
            { 0x21000020, CS }, { 0x21000030, CS }, { 0x21000040, DA }, { 0x21000050, TM }, { 0x21000070, AE },
            { 0x21000140, AE }, { 0x21000160, SH }, { 0x21000170, IS },
            { 0x21100010, CS }, { 0x21100020, CS }, { 0x21100030, LO }, { 0x21100099, SH },
            { 0x7FE00010, OW },
        };

        public static ushort GetVR(uint tag)
        {
            ushort vr;
            if (dict.TryGetValue(tag, out vr)) return vr;
            // Group length (gggg,0000) is always UL; anything else unknown, item tags included, is UN.
            return (tag & 0xFFFF) == 0 ? UL : UN;
        }

        public static bool IsStringValue(ushort vr)
        {
            switch (vr)
            {
                case AE: case AS: case CS: case DA: case DS: case DT: case IS: case LO: case LT:
                case PN: case SH: case ST: case TM: case UI: case UT:
                    return true;
            }
            return false;
        }

        // The explicit VR header has a 2-byte length except for the VRs getHeaderLen and
        // readItemHeader list with a 4-byte one.
        public static bool IsLengthField16Bit(ushort vr)
        {
            return vr != OB && vr != OW && vr != OF && vr != UT && vr != SQ && vr != UN;
        }

        // UI values are padded with NUL, the other strings with a space, binary values with 0.
        public static byte GetPadding(ushort vr)
        {
            return (byte)(vr != UI && IsStringValue(vr) ? 0x20 : 0x00);
        }

        // Fixed value length of the binary VRs; 0 for the VRs whose length follows the value.
        public static uint getLen(ushort vr)
        {
            switch (vr)
            {
                case US: case SS: return 2;
                case UL: case SL: case FL: case AT: return 4;
                case FD: return 8;
            }
            return 0;
        }
    }

    /// <summary>DIMSE command field (0000,0100) values.</summary>
    enum CommandTypes
    {
        CSTORE_RQ = 0x0001, CSTORE_RSP = 0x8001,
        CGET_RQ = 0x0010, CGET_RSP = 0x8010,
        CFIND_RQ = 0x0020, CFIND_RSP = 0x8020,
        CMOVE_RQ = 0x0021, CMOVE_RSP = 0x8021,
        CECHO_RQ = 0x0030, CECHO_RSP = 0x8030,
        NEVENTREPORT_RQ = 0x0100, NEVENTREPORT_RSP = 0x8100,
        NGET_RQ = 0x0110, NGET_RSP = 0x8110,
        NSET_RQ = 0x0120, NSET_RSP = 0x8120,
        NACTION_RQ = 0x0130, NACTION_RSP = 0x8130,
        NCREATE_RQ = 0x0140, NCREATE_RSP = 0x8140,
        NDELETE_RQ = 0x0150, NDELETE_RSP = 0x8150,
        CCANCEL_RQ = 0x0FFF
    }

    /// <summary>Command Data Set Type (0000,0800): 0101H means no data set follows.</summary>
    enum CommandDataSetTypes
    {
        NULL = 0x0101,
        IS_NOT_NULL = 0x0102
    }

    /// <summary>DIMSE status (0000,0900) values.</summary>
    enum Statuses
    {
        SUCCESS = 0x0000,
        PROCESSING_FAILURE = 0x0110,
        NO_SUCH_SOP_INSTANCE = 0x0112,
        NO_SUCH_SOP_CLASS = 0x0118,
        UNRECOGNIZED_OPERATION = 0x0211,
        CANCEL = 0xFE00,
        PENDING = 0xFF00
    }
}
