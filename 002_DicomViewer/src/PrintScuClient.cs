/*
 * Prints the viewer's current image as a DICOM Basic Color Print Management user, driven entirely
 * by the network callbacks of DcmClientBase. Once the socket connects it requests an association,
 * and each reply then triggers the next request: N-CREATE of the film session, N-CREATE of the
 * film box, N-SET of the image box with the pixel data, N-ACTION print on the film box, and
 * N-DELETE of the film session. The session and film box UIDs returned by the peer are kept in
 * fields between callbacks. Aet_remote and jobId are set before Connect, and the job is removed
 * from DcmViewerRuntime.joblist when the connection closes.
 */
using System;
using System.Threading;

using Dicom;

using Dicom.Network.Client;
using Dicom.Network;
using Dicom.Data;
using Dicom.IO;
using System.Drawing;


using System.Net.Sockets;
using Utils;
using System.Globalization;

namespace DicomViewer
{
    public class PrintScuClient : DcmClientBase
    {
        #region 私有变量
  
        string             aet_remote ;
        Guid               jobid      ;

        /// <summary>
        /// These hold instance UIDs returned by the peer: the film box UID is the target of the
        /// print action and the session UID is the target of the final delete.
        /// </summary>
        DicomUID           filmbox_uid;
        DicomUID           session_uid;
        
        #endregion

        #region Public Members
        public string Aet_remote
        {
            get { return aet_remote; }
            set { aet_remote = value; }
        }
        protected override void OnConnected()
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");

            DcmAssociate Assoc = new DcmAssociate();
            // Only the color print meta SOP class with implicit VR little endian is offered, so
            // every later message uses this one presentation context.
            byte id      = Assoc.AddPresentationContext(DicomUID.BasicColorPrintManagementMetaSOPClass);
            Assoc.AddTransferSyntax(id, DicomTransferSyntax.ImplicitVRLittleEndian);
            Assoc.CalledAE = Aet_remote;
            Assoc.CallingAE = "printscu";
            Assoc.MaximumPduLength = 16384;
            this.SendAssociateRequest(Assoc);

        }
        #endregion
        #region protected overrides

        /// <summary>
        /// 接受关联回应
        /// </summary>
        /// <param name="association"></param>
        protected override void OnReceiveAssociateAccept(DcmAssociate association)
        {
            // The context id is looked up again from the accepted association, and the dataset
            // uses the first transfer syntax listed for that context.
            byte id = association.FindAbstractSyntax(DicomUID.BasicColorPrintManagementMetaSOPClass);
            DcmDataset ds = new DcmDataset(association.GetTransferSyntax(id, 0));

            // Asks for one copy, film destination FILE and an empty medium type. The instance UID
            // sent is generated here, but the affected instance in the reply is what gets stored.
            ds.AddElementWithValue(DicomTags.NumberOfCopies, 1);
            ds.AddElementWithValue(DicomTags.Priority,(ushort)1);
            ds.AddElementWithValue(DicomTags.MediumType, string.Empty);
            ds.AddElementWithValue(DicomTags.FilmDestination, "FILE");
            this.SendNCreateRequest(id, NextMessageID(), DicomUID.BasicFilmSessionSOPClass,DicomUID.Generate(),ds );
        }

        protected override void OnReceiveNCreateResponse(byte presentationID, ushort messageIdRespondedTo, DicomUID affectedClass, DicomUID affectedInstance, DcmDataset dataset, DcmStatus status)
        {
            // Responses are told apart by SOP class; a response for any other class ends the chain
            // here.
            if (affectedClass==DicomUID.BasicFilmSessionSOPClass)
            {
                session_uid = affectedInstance;

                DcmDataset ds = new DcmDataset();
                // STANDARD\1,1 lays the film out as a single image box, which is the one box
                // filled below.
                ds.AddElementWithValue(DicomTags.ImageDisplayFormat,        "STANDARD\\1,1");
                ds.AddElementWithValue(DicomTags.FilmOrientation,           "PORTRAIT");
                ds.AddElementWithValue(DicomTags.FilmSizeID,                "8INX10IN");
                ds.AddElementWithValue(DicomTags.MagnificationType,         "NONE");
                ds.AddElementWithValue(DicomTags.ConfigurationInformation,  "bit_depth=24");
                
                // The film box is tied to its session through the Referenced Film Session
                // Sequence, using the session UID just received.
                DcmItemSequence seq = new DcmItemSequence(DicomTags.ReferencedFilmSessionSequence);
                DcmItemSequenceItem  item = new DcmItemSequenceItem();
                item.Dataset.AddElementWithValue(DicomTags.ReferencedSOPClassUID, Dicom.Data.DicomUID.BasicFilmSessionSOPClass);
                item.Dataset.AddElementWithValue(DicomTags.ReferencedSOPInstanceUID, affectedInstance.UID);
                seq.AddSequenceItem(item);
                ds.AddItem(seq);
                
                this.SendNCreateRequest(presentationID, NextMessageID(), Dicom.Data.DicomUID.BasicFilmBoxSOPClass, DicomUID.Generate(), ds);          
            }
            else if (affectedClass==DicomUID.BasicFilmBoxSOPClass)
            {
                // Kept as the target of the later print request; the set goes to the image box that
                // the reply names in its Referenced Image Box Sequence.
                filmbox_uid = affectedInstance;

                DcmDataset ds = new DcmDataset();
                ds.AddElementWithValue(DicomTags.ImageBoxPosition,  (ushort)1);
                ds.AddElementWithValue(DicomTags.Polarity,          "NORMAL");

                DcmItemSequence seq = new DcmItemSequence(DicomTags.BasicColorImageSequence);
                DcmItemSequenceItem item = new DcmItemSequenceItem();
                 Bitmap bitmap = null;
                // Without a current image, a 1x1 placeholder is printed. The cast requires
                // currentImg to be a Bitmap.
                if (DcmViewerRuntime.currentImg==null)bitmap = new Bitmap(1,1); else bitmap = (Bitmap)DcmViewerRuntime.currentImg; 
                    
                // Pixels are packed row by row as interleaved R, G, B bytes, matching
                // PlanarConfiguration 0. For example, an image 2 wide and 3 high yields 18 bytes,
                // with pixel (1,0) at bytes 3 to 5.
                byte[] data = new byte[(bitmap.Height * bitmap.Width * 3)];
                int k = 0;
                for (int j = 0; j < bitmap.Height; j++)
                {
                    for (int i = 0; i < bitmap.Width; i++)
                    {
                        Color pixel = bitmap.GetPixel(i, j);
                        data[k++] = pixel.R;
                        data[k++] = pixel.G;
                        data[k++] = pixel.B;
                    }
                }
                item.Dataset.AddElementWithValue(DicomTags.SamplesPerPixel, (ushort)3);
                item.Dataset.AddElementWithValue(DicomTags.PhotometricInterpretation, "RGB");                
                item.Dataset.AddElementWithValue(DicomTags.PlanarConfiguration, (ushort)0);
                // Rows and Columns are written as ushort, so each side of the image must fit in 16
                // bits.
                item.Dataset.AddElementWithValue(DicomTags.Rows,                          (ushort)bitmap.Height);
                item.Dataset.AddElementWithValue(DicomTags.Columns,                       (ushort)bitmap.Width);
                item.Dataset.AddElementWithValue(DicomTags.BitsAllocated,                 (ushort)8);
                item.Dataset.AddElementWithValue(DicomTags.BitsStored,                    (ushort)8);
                item.Dataset.AddElementWithValue(DicomTags.HighBit,                       (ushort)7);

                ByteBuffer buffer = new ByteBuffer(data);
                DcmItem pixelData = new DcmOtherByte(DicomTags.PixelData, 0, DicomTransferSyntax.ImplicitVRLittleEndian.Endian, buffer);
                item.Dataset.AddItem(pixelData);
                // Only the placeholder made here is disposed; currentImg belongs to
                // DcmViewerRuntime.
                if (DcmViewerRuntime.currentImg == null) bitmap.Dispose();

                seq.AddSequenceItem(item);
                ds.AddItem(seq);
                // The image box UID comes from the first item of the Referenced Image Box Sequence
                // in the film box reply, so that reply must carry at least one item.
                DicomUID imagebox_uid = DicomUID.Lookup(dataset.GetSQ(DicomTags.ReferencedImageBoxSequence).SequenceItems[0].Dataset.GetUI(DicomTags.ReferencedSOPInstanceUID).GetValue());
                this.SendNSetRequest(presentationID, NextMessageID(), DicomUID.BasicColorImageBoxSOPClass, imagebox_uid, ds);         
            }

        }

        protected override void OnReceiveNSetResponse(byte presentationID, ushort messageIdRespondedTo, DicomUID affectedClass, DicomUID affectedInstance, DcmDataset dataset, DcmStatus status)
        {
            // Action type 1 on the stored film box UID is the print request.
            this.SendNActionRequest(presentationID, NextMessageID(), Dicom.Data.DicomUID.BasicFilmBoxSOPClass, filmbox_uid, 1,null);
        }

        protected override void OnReceiveNActionResponse(byte presentationID, ushort messageIdRespondedTo, DicomUID affectedClass, DicomUID affectedInstance, ushort actionTypeID, DcmDataset dataset, DcmStatus status)
        {
            // Deleting the film session after the print reply is the last request of the exchange.
            this.SendNDeleteRequest(presentationID, NextMessageID(), DicomUID.BasicFilmSessionSOPClass, session_uid);
        }

        /// <summary>
        /// jobId
        /// </summary>
        public Guid jobId
        {
            get { return jobid; }
            set { jobid = value; }
        }

        /// <summary>
        /// 断开连接处理函数
        /// </summary>
        protected override void OnConnectionClosed()
        {
            // Any close, after success or failure alike, removes this job's entry and refreshes
            // the form's list.
            DcmViewerRuntime.setJoblist(jobId,"","sub");
            base.OnConnectionClosed();
        }

        #endregion
    }
}
