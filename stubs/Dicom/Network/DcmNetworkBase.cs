// Stand-in for the DICOM toolkit's network layer (namespace Dicom.Network), written from the callers:
// one association over one socket. It reads PDUs, joins P-DATA-TF fragments into DIMSE messages and
// hands them to the virtual On... handlers; the Send... methods write requests and responses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Dicom.Data;

namespace Dicom.Network
{
    public abstract class DcmNetworkBase
    {
        public Socket Socket { get; private set; }
        public string LogID { get; set; } = "";
        public DcmAssociate Associate { get; private set; }

        Stream stream;
        bool closed;
        ushort messageId;
        readonly object sendLock = new object();
        readonly MemoryStream commandBuffer = new MemoryStream(), dataBuffer = new MemoryStream();
        DcmCommand command;
        /// <summary>Requests sent and not answered yet, by message ID.</summary>
        internal readonly Dictionary<ushort, DcmCommand> pending = new Dictionary<ushort, DcmCommand>();
        /// <summary>Set once the connection is closed; Released tells whether it ended by an A-RELEASE.</summary>
        internal readonly ManualResetEvent done = new ManualResetEvent(false);
        internal bool Released;

        public ushort NextMessageID() => ++messageId;

        /// <summary>Runs the connection on the calling thread until it closes; start runs first (the client's OnConnected).</summary>
        internal void Run(Socket socket, Action start)
        {
            try
            {
                Socket = socket;
                stream = new NetworkStream(socket);
                start?.Invoke();
                var header = new byte[6];
                while (!closed && ReadFull(header, true))
                {
                    var body = new byte[DcmPdu.U32(header, 2)];
                    ReadFull(body, false);
                    HandlePdu(header[0], body);
                }
            }
            catch (Exception e)
            {
                if (!closed) { Fail(e); try { SendAbort(DcmAbortSource.ServiceProvider, DcmAbortReason.NotSpecified); } catch (Exception) { } }
            }
            finally { Close(); }
        }

        internal void Fail(Exception e) => OnNetworkError(e);

        bool ReadFull(byte[] b, bool eofAllowed)
        {
            for (int o = 0; o < b.Length;)
            {
                int r = stream.Read(b, o, b.Length - o);
                if (r <= 0)
                {
                    if (o == 0 && eofAllowed) return false;
                    throw new IOException("Connection closed inside a PDU");
                }
                o += r;
            }
            return true;
        }

        void Write(byte type, byte[] body)
        {
            var pdu = DcmPdu.Make(type, body);
            lock (sendLock) stream.Write(pdu, 0, pdu.Length);
        }

        internal void Close()
        {
            if (closed) return;
            closed = true;
            try { Socket?.Shutdown(SocketShutdown.Both); } catch (Exception) { }
            Socket?.Close();
            try { OnConnectionClosed(); } finally { done.Set(); }
        }

        void HandlePdu(byte type, byte[] body)
        {
            switch (type)
            {
                case DcmPdu.AssociateRQ: Associate = DcmPdu.ParseAssociate(body, null); OnReceiveAssociateRequest(Associate); break;
                case DcmPdu.AssociateAC: DcmPdu.ParseAssociate(body, Associate); OnReceiveAssociateAccept(Associate); AfterResponse(); break;
                case DcmPdu.AssociateRJ: OnReceiveAssociateReject(body[1], body[2], body[3]); Close(); break;
                case DcmPdu.PDataTF: PData(body); break;
                case DcmPdu.ReleaseRQ: Write(DcmPdu.ReleaseRP, new byte[4]); Released = true; Close(); break;
                case DcmPdu.ReleaseRP: Released = true; Close(); break;
                case DcmPdu.Abort: OnReceiveAbort((DcmAbortSource)body[2], (DcmAbortReason)body[3]); Close(); break;
                default: SendAbort(DcmAbortSource.ServiceProvider, DcmAbortReason.UnrecognizedPDU); break;
            }
        }

        /// <summary>Each PDV item: length, context ID, control header (bit 0 command, bit 1 last fragment), fragment.</summary>
        void PData(byte[] b)
        {
            for (int i = 0; i + 6 <= b.Length;)
            {
                int len = (int)DcmPdu.U32(b, i);
                byte pcid = b[i + 4], mch = b[i + 5];
                var buffer = (mch & 1) != 0 ? commandBuffer : dataBuffer;
                buffer.Write(b, i + 6, len - 2);
                i += 4 + len;
                if ((mch & 2) == 0) continue;
                var bytes = buffer.ToArray();
                buffer.SetLength(0);
                if ((mch & 1) != 0)
                {
                    command = DcmCommand.Decode(bytes);
                    if (command.GetUS(DcmCommand.DataSetType) == DcmCommand.NoDataSet) Dispatch(pcid, command, null);
                }
                else Dispatch(pcid, command, DcmDataset.Decode(bytes, Associate.GetTransferSyntax(pcid, 0)));
            }
        }

        void Dispatch(byte pc, DcmCommand c, DcmDataset ds)
        {
            ushort field = c.GetUS(DcmCommand.CommandField);
            ushort id = c.GetUS(DcmCommand.MessageID);
            DicomUID cls = c.GetUI(DcmCommand.AffectedSOPClassUID) ?? c.GetUI(DcmCommand.RequestedSOPClassUID);
            DicomUID inst = c.GetUI(DcmCommand.AffectedSOPInstanceUID) ?? c.GetUI(DcmCommand.RequestedSOPInstanceUID);
            ushort action = c.GetUS(DcmCommand.ActionTypeID);
            DcmStatus status = null;
            if ((field & 0x8000) != 0)
            {
                // A response answers the request with this ID; what it leaves out is taken from that request.
                id = c.GetUS(DcmCommand.MessageIDBeingRespondedTo);
                status = DcmStatus.Lookup(c.GetUS(DcmCommand.Status));
                if (pending.TryGetValue(id, out var rq))
                {
                    pending.Remove(id);
                    cls = cls ?? rq.GetUI(DcmCommand.AffectedSOPClassUID) ?? rq.GetUI(DcmCommand.RequestedSOPClassUID);
                    inst = inst ?? rq.GetUI(DcmCommand.AffectedSOPInstanceUID) ?? rq.GetUI(DcmCommand.RequestedSOPInstanceUID);
                    if (!c.Has(DcmCommand.ActionTypeID)) action = rq.GetUS(DcmCommand.ActionTypeID);
                }
            }
            switch (field)
            {
                case 0x0030: OnReceiveCEchoRequest(pc, id, (DcmPriority)c.GetUS(DcmCommand.Priority)); break;
                case 0x0110: OnReceiveNGetRequest(pc, id, cls, inst, c.GetAT(DcmCommand.AttributeIdentifierList)); break;
                case 0x0120: OnReceiveNSetRequest(pc, id, cls, inst, ds); break;
                case 0x0130: OnReceiveNActionRequest(pc, id, cls, inst, action, ds); break;
                case 0x0140: OnReceiveNCreateRequest(pc, id, cls, inst, ds); break;
                case 0x0150: OnReceiveNDeleteRequest(pc, id, cls, inst); break;
                case 0x8030: OnReceiveCEchoResponse(pc, id, status); break;
                case 0x8110: OnReceiveNGetResponse(pc, id, cls, inst, ds, status); break;
                case 0x8120: OnReceiveNSetResponse(pc, id, cls, inst, ds, status); break;
                case 0x8130: OnReceiveNActionResponse(pc, id, cls, inst, action, ds, status); break;
                case 0x8140: OnReceiveNCreateResponse(pc, id, cls, inst, ds, status); break;
                case 0x8150: OnReceiveNDeleteResponse(pc, id, cls, inst, status); break;
                // Every other command field ends here with an abort in this stub, including
                // C-STORE, C-FIND, C-MOVE, C-GET and N-EVENT-REPORT, because the stub has no
                // handler for them. The toolkit's network base routes each of those to its own
                // overridable OnReceive method.
                default: SendAbort(DcmAbortSource.ServiceProvider, DcmAbortReason.NotSpecified); return;
            }
            if (status != null) AfterResponse();
        }

        /// <summary>Called after an A-ASSOCIATE-AC or a response has been handled (the client releases when nothing is pending).</summary>
        internal virtual void AfterResponse() { }

        #region Sending
        void SendDimse(byte pc, DcmCommand c, DcmDataset ds)
        {
            byte[] data = ds?.Encode(Associate.GetTransferSyntax(pc, 0));
            c.SetUS(DcmCommand.DataSetType, data == null ? DcmCommand.NoDataSet : (ushort)0x0000);
            int max = Associate.RemoteMaximumPduLength == 0 ? 1 << 20 : (int)Associate.RemoteMaximumPduLength;
            lock (sendLock)
            {
                SendFragments(pc, c.Encode(), true, max);
                if (data != null) SendFragments(pc, data, false, max);
            }
        }

        /// <summary>One PDV per P-DATA-TF; the PDU's variable field (6 bytes of PDV header + fragment) never exceeds the peer's maximum.</summary>
        void SendFragments(byte pc, byte[] bytes, bool isCommand, int max)
        {
            int size = max - 6, offset = 0;
            do
            {
                int n = Math.Min(size, bytes.Length - offset);
                var body = new byte[6 + n];
                body[0] = (byte)((n + 2) >> 24); body[1] = (byte)((n + 2) >> 16); body[2] = (byte)((n + 2) >> 8); body[3] = (byte)(n + 2);
                body[4] = pc;
                body[5] = (byte)((isCommand ? 1 : 0) | (offset + n == bytes.Length ? 2 : 0));
                Array.Copy(bytes, offset, body, 6, n);
                Write(DcmPdu.PDataTF, body);
                offset += n;
            } while (offset < bytes.Length);
        }

        void SendRequest(byte pc, ushort field, ushort id, uint classTag, DicomUID cls, uint instanceTag, DicomUID inst, DcmDataset ds, Action<DcmCommand> more = null)
        {
            var c = new DcmCommand();
            c.SetUI(classTag, cls); c.SetUS(DcmCommand.CommandField, field); c.SetUS(DcmCommand.MessageID, id); c.SetUI(instanceTag, inst);
            more?.Invoke(c);
            pending[id] = c;
            SendDimse(pc, c, ds);
        }

        void SendResponse(byte pc, ushort field, ushort id, DicomUID cls, DicomUID inst, DcmDataset ds, DcmStatus status, ushort? action = null)
        {
            var c = new DcmCommand();
            c.SetUI(DcmCommand.AffectedSOPClassUID, cls); c.SetUS(DcmCommand.CommandField, field); c.SetUS(DcmCommand.MessageIDBeingRespondedTo, id);
            c.SetUS(DcmCommand.Status, status.Code); c.SetUI(DcmCommand.AffectedSOPInstanceUID, inst);
            if (action != null) c.SetUS(DcmCommand.ActionTypeID, action.Value);
            SendDimse(pc, c, ds);
        }

        protected void SendAssociateRequest(DcmAssociate association) { Associate = association; Write(DcmPdu.AssociateRQ, DcmPdu.EncodeAssociate(association, false)); }
        protected void SendAssociateAccept(DcmAssociate association) => Write(DcmPdu.AssociateAC, DcmPdu.EncodeAssociate(association, true));
        /// <summary>A-ASSOCIATE-RJ (PS3.8 9.3.4): result 1 permanent / 2 transient, source 1-3, reason by source.</summary>
        protected void SendAssociateReject(byte result, byte source, byte reason) { Write(DcmPdu.AssociateRJ, new byte[] { 0, result, source, reason }); Close(); }
        protected void SendReleaseRequest() => Write(DcmPdu.ReleaseRQ, new byte[4]);
        protected void SendAbort(DcmAbortSource source, DcmAbortReason reason)
        {
            try { Write(DcmPdu.Abort, new byte[] { 0, 0, (byte)source, (byte)reason }); }
            catch (Exception) { }
            Close();
        }

        protected void SendCEchoRequest(byte presentationID, ushort messageID, DcmPriority priority) =>
            SendRequest(presentationID, 0x0030, messageID, DcmCommand.AffectedSOPClassUID, Associate.GetAbstractSyntax(presentationID), 0, null, null);
        protected void SendNGetRequest(byte presentationID, ushort messageID, DicomUID requestedClass, DicomUID requestedInstance, DicomTag[] attributes) =>
            SendRequest(presentationID, 0x0110, messageID, DcmCommand.RequestedSOPClassUID, requestedClass, DcmCommand.RequestedSOPInstanceUID, requestedInstance, null, c => c.SetAT(DcmCommand.AttributeIdentifierList, attributes));
        protected void SendNSetRequest(byte presentationID, ushort messageID, DicomUID requestedClass, DicomUID requestedInstance, DcmDataset dataset) =>
            SendRequest(presentationID, 0x0120, messageID, DcmCommand.RequestedSOPClassUID, requestedClass, DcmCommand.RequestedSOPInstanceUID, requestedInstance, dataset);
        protected void SendNActionRequest(byte presentationID, ushort messageID, DicomUID requestedClass, DicomUID requestedInstance, ushort actionTypeID, DcmDataset dataset) =>
            SendRequest(presentationID, 0x0130, messageID, DcmCommand.RequestedSOPClassUID, requestedClass, DcmCommand.RequestedSOPInstanceUID, requestedInstance, dataset, c => c.SetUS(DcmCommand.ActionTypeID, actionTypeID));
        protected void SendNCreateRequest(byte presentationID, ushort messageID, DicomUID affectedClass, DicomUID affectedInstance, DcmDataset dataset) =>
            SendRequest(presentationID, 0x0140, messageID, DcmCommand.AffectedSOPClassUID, affectedClass, DcmCommand.AffectedSOPInstanceUID, affectedInstance, dataset);
        protected void SendNDeleteRequest(byte presentationID, ushort messageID, DicomUID requestedClass, DicomUID requestedInstance) =>
            SendRequest(presentationID, 0x0150, messageID, DcmCommand.RequestedSOPClassUID, requestedClass, DcmCommand.RequestedSOPInstanceUID, requestedInstance, null);

        protected void SendCEchoResponse(byte presentationID, ushort messageID, DcmStatus status) =>
            SendResponse(presentationID, 0x8030, messageID, Associate.GetAbstractSyntax(presentationID), null, null, status);
        protected void SendNGetResponse(byte presentationID, ushort messageID, DicomUID affectedClass, DicomUID affectedInstance, DcmDataset dataset, DcmStatus status) =>
            SendResponse(presentationID, 0x8110, messageID, affectedClass, affectedInstance, dataset, status);
        protected void SendNSetResponse(byte presentationID, ushort messageID, DicomUID affectedClass, DicomUID affectedInstance, DcmDataset dataset, DcmStatus status) =>
            SendResponse(presentationID, 0x8120, messageID, affectedClass, affectedInstance, dataset, status);
        protected void SendNActionResponse(byte presentationID, ushort messageID, DicomUID affectedClass, DicomUID affectedInstance, ushort actionTypeID, DcmDataset dataset, DcmStatus status) =>
            SendResponse(presentationID, 0x8130, messageID, affectedClass, affectedInstance, dataset, status, actionTypeID);
        protected void SendNCreateResponse(byte presentationID, ushort messageID, DicomUID affectedClass, DicomUID affectedInstance, DcmDataset dataset, DcmStatus status) =>
            SendResponse(presentationID, 0x8140, messageID, affectedClass, affectedInstance, dataset, status);
        protected void SendNDeleteResponse(byte presentationID, ushort messageID, DicomUID affectedClass, DicomUID affectedInstance, DcmStatus status) =>
            SendResponse(presentationID, 0x8150, messageID, affectedClass, affectedInstance, null, status);
        #endregion

        #region Handlers
        /// <summary>Without an override the association is rejected (permanent, service user, no reason given).</summary>
        protected virtual void OnReceiveAssociateRequest(DcmAssociate association) => SendAssociateReject(1, 1, 1);
        protected virtual void OnReceiveAssociateAccept(DcmAssociate association) { }
        protected virtual void OnReceiveAssociateReject(byte result, byte source, byte reason) { }
        protected virtual void OnReceiveAbort(DcmAbortSource source, DcmAbortReason reason) { }
        protected virtual void OnNetworkError(Exception e) { }
        protected virtual void OnConnectionClosed() { }

        // Requests the service does not handle get the DIMSE failure "unrecognized operation"; an echo is answered with success.
        protected virtual void OnReceiveCEchoRequest(byte presentationID, ushort messageID, DcmPriority priority) => SendCEchoResponse(presentationID, messageID, DcmStatus.Success);
        protected virtual void OnReceiveNGetRequest(byte presentationID, ushort messageID, DicomUID requestedClass, DicomUID requestedInstance, DicomTag[] attributes) =>
            SendNGetResponse(presentationID, messageID, requestedClass, requestedInstance, null, DcmStatus.UnrecognizedOperation);
        protected virtual void OnReceiveNSetRequest(byte presentationID, ushort messageID, DicomUID requestedClass, DicomUID requestedInstance, DcmDataset dataset) =>
            SendNSetResponse(presentationID, messageID, requestedClass, requestedInstance, null, DcmStatus.UnrecognizedOperation);
        protected virtual void OnReceiveNActionRequest(byte presentationID, ushort messageID, DicomUID requestedClass, DicomUID requestedInstance, ushort actionTypeID, DcmDataset dataset) =>
            SendNActionResponse(presentationID, messageID, requestedClass, requestedInstance, actionTypeID, null, DcmStatus.UnrecognizedOperation);
        protected virtual void OnReceiveNCreateRequest(byte presentationID, ushort messageID, DicomUID affectedClass, DicomUID affectedInstance, DcmDataset dataset) =>
            SendNCreateResponse(presentationID, messageID, affectedClass, affectedInstance, null, DcmStatus.UnrecognizedOperation);
        protected virtual void OnReceiveNDeleteRequest(byte presentationID, ushort messageID, DicomUID requestedClass, DicomUID requestedInstance) =>
            SendNDeleteResponse(presentationID, messageID, requestedClass, requestedInstance, DcmStatus.UnrecognizedOperation);

        protected virtual void OnReceiveCEchoResponse(byte presentationID, ushort messageIdRespondedTo, DcmStatus status) { }
        protected virtual void OnReceiveNGetResponse(byte presentationID, ushort messageIdRespondedTo, DicomUID affectedClass, DicomUID affectedInstance, DcmDataset dataset, DcmStatus status) { }
        protected virtual void OnReceiveNSetResponse(byte presentationID, ushort messageIdRespondedTo, DicomUID affectedClass, DicomUID affectedInstance, DcmDataset dataset, DcmStatus status) { }
        protected virtual void OnReceiveNActionResponse(byte presentationID, ushort messageIdRespondedTo, DicomUID affectedClass, DicomUID affectedInstance, ushort actionTypeID, DcmDataset dataset, DcmStatus status) { }
        protected virtual void OnReceiveNCreateResponse(byte presentationID, ushort messageIdRespondedTo, DicomUID affectedClass, DicomUID affectedInstance, DcmDataset dataset, DcmStatus status) { }
        protected virtual void OnReceiveNDeleteResponse(byte presentationID, ushort messageIdRespondedTo, DicomUID affectedClass, DicomUID affectedInstance, DcmStatus status) { }
        #endregion
    }
}
