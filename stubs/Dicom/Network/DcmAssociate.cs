// Stand-in for the DICOM toolkit's network layer (namespace Dicom.Network), written from the callers:
// association parameters (PS3.8 A-ASSOCIATE), presentation contexts, DIMSE status and the small enums.
using System.Collections.Generic;
using System.Linq;
using Dicom.Data;

namespace Dicom.Network
{
    public enum DcmSocketType { TCP }

    /// <summary>DIMSE priority (PS3.7 E.1, Priority (0000,0700)).</summary>
    public enum DcmPriority : ushort { Medium = 0, High = 1, Low = 2 }

    /// <summary>Result/Reason of a presentation context in the A-ASSOCIATE-AC (PS3.8 9.3.3.2); Proposed = not decided yet.</summary>
    public enum DcmPresContextResult : byte { Accept = 0, RejectUser = 1, RejectNoReason = 2, RejectAbstractSyntaxNotSupported = 3, RejectTransferSyntaxesNotSupported = 4, Proposed = 255 }

    /// <summary>A-ABORT source and reason (PS3.8 9.3.8).</summary>
    public enum DcmAbortSource : byte { ServiceUser = 0, Reserved = 1, ServiceProvider = 2 }
    public enum DcmAbortReason : byte { NotSpecified = 0, UnrecognizedPDU = 1, UnexpectedPDU = 2, Reserved = 3, UnrecognizedPDUParameter = 4, UnexpectedPDUParameter = 5, InvalidPDUParameter = 6 }

    public enum DcmState { Success, Warning, Failure, Cancel, Pending }

    /// <summary>A DIMSE status code (PS3.7 C); equal when the codes are equal.</summary>
    public class DcmStatus
    {
        public DcmStatus(ushort code, DcmState state, string description) { Code = code; State = state; Description = description; }
        public ushort Code { get; }
        public DcmState State { get; }
        public string Description { get; }

        public static readonly DcmStatus Success = new DcmStatus(0x0000, DcmState.Success, "Success");
        public static readonly DcmStatus Cancel = new DcmStatus(0xFE00, DcmState.Cancel, "Cancel");
        public static readonly DcmStatus Pending = new DcmStatus(0xFF00, DcmState.Pending, "Pending");
        public static readonly DcmStatus ProcessingFailure = new DcmStatus(0x0110, DcmState.Failure, "Processing failure");
        public static readonly DcmStatus NoSuchObjectInstance = new DcmStatus(0x0112, DcmState.Failure, "No such object instance");
        public static readonly DcmStatus NoSuchSOPClass = new DcmStatus(0x0118, DcmState.Failure, "No such SOP class");
        public static readonly DcmStatus UnrecognizedOperation = new DcmStatus(0x0211, DcmState.Failure, "Unrecognized operation");
        static readonly DcmStatus[] known = { Success, Cancel, Pending, ProcessingFailure, NoSuchObjectInstance, NoSuchSOPClass, UnrecognizedOperation };

        /// <summary>The status for a received code; an unlisted code gets its state from its range.</summary>
        public static DcmStatus Lookup(ushort code)
        {
            var s = known.FirstOrDefault(k => k.Code == code);
            if (s != null) return s;
            var state = code == 0x0001 || (code >> 12) == 0xB ? DcmState.Warning : code == 0xFF01 ? DcmState.Pending : DcmState.Failure;
            return new DcmStatus(code, state, state + string.Format(" 0x{0:X4}", code));
        }

        public override bool Equals(object obj) => obj is DcmStatus s && s.Code == Code;
        public override int GetHashCode() => Code;
        public static bool operator ==(DcmStatus a, DcmStatus b) => ReferenceEquals(a, b) || (!ReferenceEquals(a, null) && a.Equals(b));
        public static bool operator !=(DcmStatus a, DcmStatus b) => !(a == b);
        public override string ToString() => string.Format("0x{0:X4} {1}", Code, Description);
    }

    /// <summary>One presentation context: the proposed transfer syntaxes, after acceptance only the accepted one.</summary>
    public class DcmPresContext
    {
        public byte ID { get; set; }
        public DicomUID AbstractSyntax { get; set; }
        public DcmPresContextResult Result { get; set; } = DcmPresContextResult.Proposed;
        public List<DicomTransferSyntax> TransferSyntaxes { get; } = new List<DicomTransferSyntax>();
    }

    /// <summary>The parameters of an association as requested or accepted.</summary>
    public class DcmAssociate
    {
        public string CalledAE { get; set; } = "ANY-SCP";
        public string CallingAE { get; set; } = "ANY-SCU";
        /// <summary>The largest P-DATA-TF variable field this side receives (announced in its own RQ or AC).</summary>
        public uint MaximumPduLength { get; set; } = 16384;
        /// <summary>The largest the peer receives, from its RQ or AC (0 = no limit); sent fragments stay within it.</summary>
        public uint RemoteMaximumPduLength { get; set; }
        public bool NegotiateAsyncOps { get; set; }
        /// <summary>Asynchronous operations window (PS3.7 D.3.3.3) as proposed by the peer.</summary>
        public ushort AsyncOpsInvoked { get; set; } = 1;
        public ushort AsyncOpsPerformed { get; set; } = 1;
        public string RemoteImplementationClassUID { get; set; }
        public string RemoteImplementationVersion { get; set; }
        public List<DcmPresContext> PresentationContexts { get; } = new List<DcmPresContext>();

        public DcmPresContext GetPresentationContext(byte pcid) => PresentationContexts.First(p => p.ID == pcid);

        /// <summary>Adds a context with the next odd ID and returns that ID.</summary>
        public byte AddPresentationContext(DicomUID abstractSyntax)
        {
            byte id = (byte)(PresentationContexts.Count == 0 ? 1 : PresentationContexts.Max(p => p.ID) + 2);
            PresentationContexts.Add(new DcmPresContext { ID = id, AbstractSyntax = abstractSyntax });
            return id;
        }

        public void AddTransferSyntax(byte pcid, DicomTransferSyntax ts) => GetPresentationContext(pcid).TransferSyntaxes.Add(ts);

        /// <summary>The ID of an accepted context for this abstract syntax, else of the first proposing it, else 0.</summary>
        public byte FindAbstractSyntax(DicomUID abstractSyntax)
        {
            var all = PresentationContexts.Where(p => p.AbstractSyntax == abstractSyntax).ToList();
            return (all.FirstOrDefault(p => p.Result == DcmPresContextResult.Accept) ?? all.FirstOrDefault())?.ID ?? 0;
        }

        public byte FindAbstractSyntaxWithTransferSyntax(DicomUID abstractSyntax, DicomTransferSyntax ts) =>
            PresentationContexts.FirstOrDefault(p => p.AbstractSyntax == abstractSyntax && p.TransferSyntaxes.Contains(ts))?.ID ?? 0;

        public void SetPresentationContextResult(byte pcid, DcmPresContextResult result) => GetPresentationContext(pcid).Result = result;
        public DcmPresContextResult GetPresentationContextResult(byte pcid) => GetPresentationContext(pcid).Result;

        public void SetAcceptedTransferSyntax(byte pcid, DicomTransferSyntax ts)
        {
            var pc = GetPresentationContext(pcid);
            pc.TransferSyntaxes.Clear();
            pc.TransferSyntaxes.Add(ts);
        }

        public DicomTransferSyntax GetTransferSyntax(byte pcid, int index) => GetPresentationContext(pcid).TransferSyntaxes[index];
        public DicomUID GetAbstractSyntax(byte pcid) => GetPresentationContext(pcid).AbstractSyntax;
    }

    /// <summary>Completes an association answer: every context that no one accepted is rejected with the reason that fits it.</summary>
    public class DcmAssociateProfile
    {
        public string CalledAE { get; set; }
        public string CallingAE { get; set; }

        /// <summary>No profiles are registered, so with create a fresh profile for these AE titles comes back, else null.</summary>
        public static DcmAssociateProfile Find(DcmAssociate associate, bool create) =>
            create ? new DcmAssociateProfile { CalledAE = associate.CalledAE, CallingAE = associate.CallingAE } : null;

        public void Apply(DcmAssociate associate)
        {
            foreach (var pc in associate.PresentationContexts.Where(p => p.Result == DcmPresContextResult.Proposed))
                pc.Result = associate.PresentationContexts.Any(p => p.Result == DcmPresContextResult.Accept && p.AbstractSyntax == pc.AbstractSyntax)
                    ? DcmPresContextResult.RejectTransferSyntaxesNotSupported : DcmPresContextResult.RejectAbstractSyntaxNotSupported;
        }
    }
}
