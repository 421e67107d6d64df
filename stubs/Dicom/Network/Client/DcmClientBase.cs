// Stand-in for the DICOM toolkit's network layer (namespace Dicom.Network.Client), written from the callers:
// the requestor side. Connect runs the association on a background thread; the subclass proposes the
// association in OnConnected and chains its requests from the response handlers. When a response has
// been handled and no request is left unanswered, the association is released.
using System;
using System.Net.Sockets;
using System.Threading;
using Dicom.Data;

namespace Dicom.Network.Client
{
    public class DcmClientBase : DcmNetworkBase
    {
        bool releasing;

        /// <summary>Returns at once; a connection failure goes to OnNetworkError and OnConnectionClosed.</summary>
        public void Connect(string host, int port, DcmSocketType type)
        {
            new Thread(() =>
            {
                Socket socket;
                try
                {
                    var tcp = new TcpClient();
                    tcp.Connect(host, port);
                    socket = tcp.Client;
                }
                catch (Exception e) { Fail(e); Close(); return; }
                Run(socket, OnConnected);
            }) { IsBackground = true }.Start();
        }

        /// <summary>Blocks until the connection is closed; true when it ended by an A-RELEASE, false on a network failure, rejection or abort.</summary>
        public bool Wait()
        {
            done.WaitOne();
            return Released;
        }

        protected virtual void OnConnected() { }

        internal override void AfterResponse()
        {
            if (pending.Count == 0 && !releasing && !done.WaitOne(0)) { releasing = true; SendReleaseRequest(); }
        }
    }

    public delegate void DcmResponseCallback(byte presentationID, ushort messageID, DcmStatus status);

    /// <summary>Verification SCU: proposes the Verification SOP class, sends one C-ECHO and hands the answer to OnCEchoResponse.</summary>
    public class CEchoClient : DcmClientBase
    {
        public string CallingAE { get; set; } = "ECHOSCU";
        public string CalledAE { get; set; } = "ANY-SCP";
        public DcmResponseCallback OnCEchoResponse;

        protected override void OnConnected()
        {
            var association = new DcmAssociate { CalledAE = CalledAE, CallingAE = CallingAE };
            byte id = association.AddPresentationContext(DicomUID.VerificationSOPClass);
            association.AddTransferSyntax(id, DicomTransferSyntax.ExplicitVRLittleEndian);
            association.AddTransferSyntax(id, DicomTransferSyntax.ImplicitVRLittleEndian);
            SendAssociateRequest(association);
        }

        /// <summary>When the peer did not accept verification there is nothing to ask, so the association is aborted.</summary>
        protected override void OnReceiveAssociateAccept(DcmAssociate association)
        {
            byte id = association.FindAbstractSyntax(DicomUID.VerificationSOPClass);
            if (id != 0 && association.GetPresentationContextResult(id) == DcmPresContextResult.Accept)
                SendCEchoRequest(id, NextMessageID(), DcmPriority.Medium);
            else
                SendAbort(DcmAbortSource.ServiceUser, DcmAbortReason.NotSpecified);
        }

        protected override void OnReceiveCEchoResponse(byte presentationID, ushort messageIdRespondedTo, DcmStatus status) =>
            OnCEchoResponse?.Invoke(presentationID, messageIdRespondedTo, status);
    }
}
