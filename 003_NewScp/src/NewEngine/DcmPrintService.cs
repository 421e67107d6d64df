/*
 * Runs a DICOM print service over one association, accepting print and verification contexts and
 * turning a client's print session into film jobs. The association handler records which
 * presentation contexts were accepted and with which transfer syntax, and every later handler
 * looks that record up. N-CREATE on the film box builds a Paper from the requested layout and
 * registers it with ScpUtil.filmJobList under "Create". Each image box N-SET decodes its pixels
 * into a Bitmap and hands it over under "Set", and N-ACTION triggers "Get". The stmtColor and
 * filmSizeId fields carry state from N-CREATE into later requests, so N-CREATE must come before
 * the image box N-SETs.
 */
using System;
using System.Collections.Generic;
using Dicom.Log;
using Dicom.IO;
using Dicom.Network;
using Dicom.Data;
using Dicom.Network.Server;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text.RegularExpressions;
using NewScp.Utility;
using Utils;

namespace NewScp.NewEngine
{
    /// <summary>
    /// One instance serves one association, so the fields below hold per-connection state that is
    /// filled in during association negotiation and read by the DIMSE handlers.
    /// </summary>
    public class DcmPrintService : DcmServiceBase
    {
        /// <summary>
        /// Set from the associate request; callingAet is also copied onto every Paper built in
        /// N-CREATE.
        /// </summary>
        private string calledAet;
        private string callingAet;
        private string remoteIp;

        /// <summary>
        /// Kept across N-CREATE calls: a film box that omits FilmSizeID gets the value left by the
        /// previous film box on this association, or null if none had it.
        /// </summary>
        private string filmSizeId;

        /// <summary>
        /// Keyed by the accepted presentation context ID; handlers that find their presentationID
        /// missing here return without sending any response.
        /// </summary>
        private Dictionary<Byte, acceptedPS> acceptedPSs;

        /// <summary>
        /// abs selects colour or grayscale image boxes when the configuration leaves that choice
        /// open; tfs sets the encoding of response datasets and the byte order used to decode pixel
        /// data.
        /// </summary>
        private struct acceptedPS
        {
            public DicomUID abs;
            public DicomTransferSyntax tfs;
            public acceptedPS(DicomUID _abs, DicomTransferSyntax _tfs)
            {
                abs = _abs;
                tfs = _tfs;
             }
        }

        /// <summary>
        /// Accepts the first transfer syntax, in the tss order, for each proposed context of the
        /// print and verification classes, logs each choice, and replies with an associate accept.
        /// </summary>
        protected override void OnReceiveAssociateRequest(DcmAssociate association)
        {
            // Resource lookups such as Properties.Resources.rmtpar follow CurrentUICulture, so
            // this must run before the first status text is built.
            if (ScpRuntime.GetInstance().GetMyCfg().language == Language.English)
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
            }
            calledAet = association.CalledAE;
            callingAet = association.CallingAE;

            // Includes the port as well as the address, since it is the endpoint's ToString.
            remoteIp = this.Socket.RemoteEndPoint.ToString();

            ScpRuntime.GetInstance().UI.AddItemToListBox(string.Format("Remote Client {0}->{1} Request Connect!", remoteIp, callingAet));
            ScpRuntime.GetInstance().UI.SetStatusTxt(string.Format(Properties.Resources.rmtpar, remoteIp,callingAet), 1);
            // Order matters: the loop below keeps the first syntax that matches a context, so
            // implicit little endian is preferred over explicit little endian, and explicit big
            // endian comes last.
            List<DicomTransferSyntax> tss = new List<DicomTransferSyntax>() 
            {
                DicomTransferSyntax.ImplicitVRLittleEndian,
                DicomTransferSyntax.ExplicitVRLittleEndian,
                DicomTransferSyntax.ExplicitVRBigEndian,
            };

            List<DicomUID> uids = new List<DicomUID>() 
            {
                DicomUID.BasicColorPrintManagementMetaSOPClass,
                DicomUID.BasicGrayscalePrintManagementMetaSOPClass,
                DicomUID.VerificationSOPClass,
            };

            // Asynchronous operations are not negotiated, so requests are handled one at a time.
            association.NegotiateAsyncOps = false;

            LogID = association.CallingAE; 

            // The profile is looked up before the loop but applied only after the accept
            // decisions, just before the accept is sent.
            DcmAssociateProfile profile = DcmAssociateProfile.Find(association, true);

            acceptedPSs = new Dictionary<byte, acceptedPS>();

            // A context proposed for a class not in uids is never added to acceptedPSs, so later
            // requests on it are ignored.
            for (int i = 0; i < uids.Count; i++)
            {
                byte id = association.FindAbstractSyntax(uids[i]);
                if (id > 0)
                {
                    for (int j = 0; j < tss.Count; j++)
                    {
                        byte accid = association.FindAbstractSyntaxWithTransferSyntax(uids[i],tss[j]);
                        // The ContainsKey test keeps an already accepted context from being given
                        // a second, later syntax; for example, a context offering both implicit
                        // and explicit little endian is accepted with implicit.
                        if (accid > 0 && !acceptedPSs.ContainsKey(accid))
                        {
                            association.SetPresentationContextResult(accid, DcmPresContextResult.Accept);
                            association.SetAcceptedTransferSyntax(accid,tss[j]);
                            acceptedPSs.Add(accid,new acceptedPS(uids[i],tss[j]));

                            ScpRuntime.GetInstance().UI.AddItemToListBox(string.Format("Select SOPUID to be accepted:{0} DESC:{1}", uids[i].UID,uids[i].Description));
                            ScpRuntime.GetInstance().UI.AddItemToListBox(string.Format("Select TransferSyntax to be accepted:{0} DESC:{1}",tss[j].UID.UID,tss[j].UID.Description));
                        }
                    }
                }
            }

            profile.Apply(association);
            SendAssociateAccept(association);
        }


        /// <summary>
        /// Answers every verification request with Success and checks nothing.
        /// </summary>
        protected override void OnReceiveCEchoRequest(byte presentationID, ushort messageID, DcmPriority priority)
        {
            DcmStatus status = DcmStatus.Success;
            SendCEchoResponse(presentationID, messageID, status);
        }

        /// <summary>
        /// Answers any N-GET with a fixed printer status and name, whatever class or instance was
        /// asked for and whatever attributes were listed.
        /// </summary>
        protected override void OnReceiveNGetRequest(byte presentationID, ushort messageID, DicomUID requestedClass, DicomUID requestedInstance, DicomTag[] attributes)
        {
            if (acceptedPSs.ContainsKey(presentationID) == false)
                return;

            // The reply dataset is built in the transfer syntax accepted for this context.
            DcmDataset ds = new DcmDataset(acceptedPSs[presentationID].tfs);
            ds.AddElementWithValue(DicomTags.PrinterStatus, "NORMAL");
            ds.AddElementWithValue(DicomTags.PrinterStatusInfo, "NORMAL");
            ds.AddElementWithValue(DicomTags.PrinterName, "DICOMSCP-PACKAGE");

            SendNGetResponse(presentationID,messageID, requestedClass, requestedInstance, ds , DcmStatus.Success);

            ScpRuntime.GetInstance().UI.AddItemToListBox("Send Printer Status Normal!!");
        }

        /// <summary>
        /// Shows the error message in the UI before the base class handles it.
        /// </summary>
        protected override void OnNetworkError(Exception e)
        {
            ScpRuntime.GetInstance().UI.AddItemToListBox(e.Message);
            base.OnNetworkError(e);
        }

        /// <summary>
        /// Handles two created classes by their UID: the first only acknowledges the object, the
        /// second builds the film box reply, registers a film job and lists the image boxes the
        /// client must fill. Any other class gets no response.
        /// </summary>
        protected override void OnReceiveNCreateRequest(byte presentationID, ushort messageID, DicomUID affectedClass, DicomUID affectedInstance, DcmDataset dataset)
        {
            if (acceptedPSs.ContainsKey(presentationID) == false)
                return;

            switch (affectedClass.UID)
            {
                case "1.2.840.10008.5.1.1.1":
                    {
                        // A client may leave the instance UID to the provider, so one is generated
                        // here and returned in the response.
                        if (affectedInstance == null || string.IsNullOrEmpty(affectedInstance.UID))
                        {
                            // The generated UID is "2.25." followed by year, month, day, hour,
                            // minute, second and millisecond run together without padding, then a
                            // dot and the milliseconds since midnight; at 09:05:03.007 the time
                            // part is "9537" and the suffix is ".32703007".
                            string tuid = string.Format("2.25.{0}{1}{2}{3}{4}{5}{6}.{7}", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second, DateTime.Now.Millisecond, DateTime.Now.TimeOfDay.TotalMilliseconds);
                            affectedInstance = new DicomUID(tuid,"auto genenrate by scp.",DicomUidType.SOPInstance);
                        }
                        SendNCreateResponse(presentationID,messageID, affectedClass, affectedInstance, null, DcmStatus.Success);

                        ScpRuntime.GetInstance().UI.AddItemToListBox("Send N_CREATE_RSP OK!!");
                        break;
                    }
                case "1.2.840.10008.5.1.1.2":
                    {
                        string preFilmSessionuid = "";
                        string filmBoxuid = "";

                        // The referenced film session UID is read only when the whole path exists;
                        // otherwise it stays empty and an empty UID is echoed in the reply and
                        // used in the job key.
                        if (dataset != null && dataset.Contains(DicomTags.ReferencedFilmSessionSequence) &&
                            dataset.GetSQ(DicomTags.ReferencedFilmSessionSequence).SequenceItems != null &&
                            dataset.GetSQ(DicomTags.ReferencedFilmSessionSequence).SequenceItems.Count > 0 &&
                            dataset.GetSQ(DicomTags.ReferencedFilmSessionSequence).SequenceItems[0].Dataset != null &&
                            dataset.GetSQ(DicomTags.ReferencedFilmSessionSequence).SequenceItems[0].Dataset.Contains(DicomTags.ReferencedSOPInstanceUID))
                        {
                            preFilmSessionuid = ((DcmMultiStringElement)dataset.GetSQ(DicomTags.ReferencedFilmSessionSequence).SequenceItems[0].Dataset.GetUI(DicomTags.ReferencedSOPInstanceUID)).GetValue();
                        }

                        // filmBoxuid must be set on both branches because the image box instance
                        // UIDs below are built from it.
                        if (affectedInstance == null || string.IsNullOrEmpty(affectedInstance.UID))
                        {
                            string tuid = string.Format("2.25.{0}{1}{2}{3}{4}{5}{6}.{7}", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second, DateTime.Now.Millisecond, DateTime.Now.TimeOfDay.TotalMilliseconds);
                            filmBoxuid = tuid;
                            affectedInstance = new DicomUID(tuid, "auto genenrate by scp.", DicomUidType.SOPInstance);
                        }
                        else
                            filmBoxuid = affectedInstance.UID;

                        // Defaults are a single 1x1 portrait box on a film of 11.7 by 16.5, used
                        // when the request gives no parseable size or format.
                        int imageBoxCount = 1, columns = 1, rows = 1;
                        float width = 11.7f, height = 16.5f;

                        bool landscape = false;
                        Densitye densitye = Densitye.Auto;

                        // With the configuration set to Auto, the request decides:
                        // EmptyImageDensity "WHITE" gives White, and any other value, or no
                        // element, gives Black. Any other configured value overrides the request.
                        if (ScpRuntime.GetInstance().GetMyCfg().densitye ==Densitye.Auto)
                        {
                            if(dataset.Contains(DicomTags.EmptyImageDensity))
                            {
                                string emptyimgdensity = ((DcmMultiStringElement)(dataset.GetCS(DicomTags.EmptyImageDensity))).GetValue();
                                if(emptyimgdensity =="WHITE")
                                {
                                    densitye = Densitye.White;
                                }
                                else if (emptyimgdensity == "BLACK")
                                {
                                    densitye = Densitye.Black;
                                }
                                else
                                    densitye = Densitye.Black;

                            }
                            else
                            {
                                densitye = Densitye.Black;
                            }
                        }
                        else
                        {
                            densitye = ScpRuntime.GetInstance().GetMyCfg().densitye;
                        }

                        ScpRuntime.GetInstance().UI.AddItemToListBox("permanent set densitye is:"+densitye.ToString());

                        // Same rule as the empty image density, applied to BorderDensity and the
                        // densityb configuration setting.
                        Densityb densityb = Densityb.Auto;
                        if (ScpRuntime.GetInstance().GetMyCfg().densityb == Densityb.Auto)
                        {
                            if (dataset.Contains(DicomTags.BorderDensity))
                            {
                                string borderdensity = ((DcmMultiStringElement)(dataset.GetCS(DicomTags.BorderDensity))).GetValue();
                                if (borderdensity == "WHITE")
                                {
                                    densityb = Densityb.White;
                                }
                                else if (borderdensity == "BLACK")
                                {
                                    densityb = Densityb.Black;
                                }
                                else
                                    densityb = Densityb.Black;
                            }
                            else
                            {
                                densityb = Densityb.Black;
                            }
                        }
                        else
                        {
                            densityb = ScpRuntime.GetInstance().GetMyCfg().densityb;
                        }

                        ScpRuntime.GetInstance().UI.AddItemToListBox("permanent set densityb is:" + densityb.ToString());

                        // Width and height change only when the size string holds exactly two
                        // digit runs: "14INX17IN" gives width 14 and height 17, while a value with
                        // one digit run keeps the defaults.
                        if (dataset.Contains(DicomTags.FilmSizeID))
                        {
                            Regex reg = new Regex("\\d+");
                            MatchCollection ms = reg.Matches(((DcmMultiStringElement)(dataset.GetCS(DicomTags.FilmSizeID))).GetValue());
                            if (ms.Count == 2)
                            {
                                if(ms[0].Success)
                                    width = int.Parse(ms[0].Value);

                                if(ms[1].Success)
                                    height = int.Parse(ms[1].Value);
                            }

                            filmSizeId = ((DcmMultiStringElement)(dataset.GetCS(DicomTags.FilmSizeID))).GetValue().Trim();

                            ScpRuntime.GetInstance().UI.AddItemToListBox(string.Format("Film Size Is{0}", filmSizeId));
                        }

                        // Only the exact value "LANDSCAPE" sets landscape; anything else stays
                        // portrait.
                        if (dataset.Contains(DicomTags.FilmOrientation))
                        {
                            if (((DcmMultiStringElement)(dataset.GetCS(DicomTags.FilmOrientation))).GetValue() == "LANDSCAPE")
                                landscape = true;

                            ScpRuntime.GetInstance().UI.AddItemToListBox(string.Format("Film Orientation Is {0}", ((DcmMultiStringElement)(dataset.GetCS(DicomTags.FilmOrientation))).GetValue()));
                        }

                        // Only the first "columns,rows" pair is used: "STANDARD\2,3" gives columns
                        // 2, rows 3 and six image boxes. A value with no such pair keeps the 1x1
                        // default.
                        if (dataset.Contains(DicomTags.ImageDisplayFormat))
                        {
                            string format = ((DcmStringElement)(dataset.GetST(DicomTags.ImageDisplayFormat))).GetValue();

                            Regex reg = new Regex("(\\d{1,3}),(\\d{1,3})");

                            ScpRuntime.GetInstance().UI.AddItemToListBox(string.Format("Inputed Format is:{0}",format));

                            if (reg.IsMatch(format)==true)
                            {
                                Match m = reg.Match(format);
                                columns = int.Parse(m.Groups[1].Value);
                                rows = int.Parse(m.Groups[2].Value);
                                imageBoxCount = rows * columns;
                            }
                        }

                        // The reply echoes film size, orientation and display format, then adds
                        // the film session reference and one reference per image box.
                        DcmDataset rtndataset = new DcmDataset(acceptedPSs[presentationID].tfs);

                        if (dataset.Contains(DicomTags.FilmSizeID))
                        {
                            rtndataset.AddElementWithValue(DicomTags.FilmSizeID, ((DcmMultiStringElement)(dataset.GetCS(DicomTags.FilmSizeID))).GetValue());
                        }

                        if (dataset.Contains(DicomTags.FilmOrientation))
                        {
                            rtndataset.AddElementWithValue(DicomTags.FilmOrientation, ((DcmMultiStringElement)(dataset.GetCS(DicomTags.FilmOrientation))).GetValue());
                        }

                        rtndataset.AddElementWithValue(DicomTags.ImageDisplayFormat, ((DcmStringElement)(dataset.GetST(DicomTags.ImageDisplayFormat))).GetValue());

                        // Points back to the film session UID read from the request, so the client
                        // can tie the film box to its session.
                        DcmItemSequence ds = new DcmItemSequence(DicomTags.ReferencedFilmSessionSequence);

                        DcmItemSequenceItem item = new DcmItemSequenceItem();
                        item.Dataset.AddElementWithValue(DicomTags.ReferencedSOPClassUID, DicomUID.BasicFilmSessionSOPClass);
                        item.Dataset.AddElementWithValue(DicomTags.ReferencedSOPInstanceUID, preFilmSessionuid);
                        ds.AddSequenceItem(item);

                        rtndataset.AddItem(ds);

                        // The ReferencedImageBoxSequence gets one item per image box,
                        // imageBoxCount in all, in order.
                        ds = new DcmItemSequence(DicomTags.ReferencedImageBoxSequence);

                        for (int i = 0; i < imageBoxCount; i++)
                        {
                            DcmItemSequenceItem item1 = new DcmItemSequenceItem();
                            // The configured colour wins; otherwise the accepted meta class
                            // decides. The result also goes into the stmtColor field, so the image
                            // box N-SETs that follow look first for the matching image sequence.
                            if (ScpRuntime.GetInstance().GetMyCfg().stmtColor == StmtColor.Color)
                                stmtColor = StmtColor.Color;
                            else if (ScpRuntime.GetInstance().GetMyCfg().stmtColor == StmtColor.Gray)
                                stmtColor = StmtColor.Gray;
                            else
                            {
                                if (acceptedPSs[presentationID].abs == DicomUID.BasicColorPrintManagementMetaSOPClass)
                                    stmtColor = StmtColor.Color;
                                else
                                    stmtColor = StmtColor.Gray;
                            }

                            if (stmtColor == StmtColor.Color)
                                item1.Dataset.AddElementWithValue(DicomTags.ReferencedSOPClassUID, DicomUID.BasicColorImageBoxSOPClass);
                            else
                                item1.Dataset.AddElementWithValue(DicomTags.ReferencedSOPClassUID, DicomUID.BasicGrayscaleImageBoxSOPClass);
                            // Image box UIDs are the film box UID plus ".1000" and the index: with
                            // six boxes they end ".10000" to ".10005", and the eleventh box would
                            // end ".100010". N-SET requests arrive with these UIDs as
                            // requestedInstance.
                            item1.Dataset.AddElementWithValue(DicomTags.ReferencedSOPInstanceUID, filmBoxuid + ".1000" + i);
                            ds.AddSequenceItem(item1);
                        }

                        rtndataset.AddItem(ds);

                        // The Paper carries the parsed layout, both densities, the configured
                        // layout type, film size and calling AE into the job list.
                        Paper paper = new Paper(rows, columns, width, height, landscape);
                        paper.layoutType = ScpRuntime.GetInstance().GetMyCfg().layoutType;
                        paper.FilmSizeId = filmSizeId;
                        paper.CallingAet = callingAet;
                        paper.densitye = densitye;
                        paper.densityb = densityb;

                        // The job is registered under "film session UID/film box UID" before the
                        // response is sent.
                        ScpUtil.filmJobList("Create", preFilmSessionuid+"/"+filmBoxuid, paper, null, false, false);

                        ScpRuntime.GetInstance().UI.AddItemToListBox(string.Format(Properties.Resources.umjobadd, stmtColor == StmtColor.Color ? "Color" : "Gray", preFilmSessionuid, filmBoxuid));

                        // The response carries the instance UID, either the client's or the
                        // generated one, and the reply dataset with the image box references.
                        SendNCreateResponse(presentationID,messageID, affectedClass, affectedInstance, rtndataset, DcmStatus.Success);
                        ScpRuntime.GetInstance().UI.AddItemToListBox("Send NCreate_RSP OK");
                        break;
                    }
            }
        }

        /// <summary>
        /// Written in film box N-CREATE and read in image box N-SET; it starts as Color if no film
        /// box has been created yet.
        /// </summary>
        private StmtColor stmtColor = StmtColor.Color;

        /// <summary>
        /// Reset on each image box N-SET, then set by Polarity and flipped by a MONOCHROME1
        /// photometric value before being passed with the image.
        /// </summary>
        private bool colorReverse = false;

        private bool hascopyright = true;

        /// <summary>
        /// Film session sets are acknowledged unchanged. Image box sets have their pixel data
        /// decoded into a Bitmap, which is handed to the job list with the box's instance UID.
        /// Other classes get no response.
        /// </summary>
        protected override void OnReceiveNSetRequest(byte presentationID, ushort messageID, DicomUID requestedClass, DicomUID requestedInstance, DcmDataset dataset)
        {
            if (acceptedPSs.ContainsKey(presentationID) == false)
                return;

            if (requestedClass.UID == DicomUID.BasicFilmSessionSOPClass.UID)
            {
                SendNSetResponse(presentationID, messageID, requestedClass, requestedInstance, null, DcmStatus.Success);
             }else if(requestedClass.UID == DicomUID.BasicGrayscaleImageBoxSOPClass.UID
                || requestedClass.UID == DicomUID.BasicColorImageBoxSOPClass.UID)
             {
                // Filled from the image sequence item's elements while the loop walks them, and
                // read when the pixel element is reached.
                int rows = 0;
                int cols = 0;

                int bitsallocated = 0;

                int bitsstored = 0;
                short highbit = 0;

                int samplesPerPixel = 0;

                // Stays 1 unless the item provides a value of its own.
                int planarconfig = 1;

                bool pixelrepr = false;

                // The sequence tried first follows stmtColor from the last film box, and the other
                // tag is used when the first is absent. Exactly one sequence item is read, the
                // first.
                uint imageSeqTag = 0x20200110u;

                if (stmtColor == StmtColor.Color)
                {
                    imageSeqTag = 0x20200111u;
                    if (!dataset.Contains(new DicomTag(imageSeqTag)))
                         imageSeqTag = 0x20200110u;
                }
                else
                {
                    if (!dataset.Contains(new DicomTag(imageSeqTag)))
                        imageSeqTag = 0x20200111u;
                }

                // Any Polarity other than "NORMAL" requests reversed output.
                colorReverse = false;
                if(dataset.Contains(DicomTags.Polarity))
                {
                    if(((DcmMultiStringElement)(dataset.GetCS(DicomTags.Polarity ))).GetValue() !="NORMAL")
                    {
                        colorReverse = true;
                    }
                }

                // The pixel element is decoded with whatever attribute values were read before it
                // in this walk, so those elements must come earlier in the item than the pixel
                // data.
                foreach (DcmElement elem in dataset.GetSQ(new DicomTag(imageSeqTag)).SequenceItems[0].Dataset.Elements)
                {
                    // Reset for every element and never changed, so the decoder is always given
                    // slope 1 and intercept 0.
                    float rescaleSlope = 1;
                    float rescaleIntercept = 0;
                    // Cases are matched on the element's full tag value; each one parses the value
                    // string into one of the locals above.
                    switch (elem.Tag.Card)
                    {
                        case 0x00280002:
                                samplesPerPixel=int.Parse(elem.GetValueString());
                                break;
                        case 0X00280003:
                                break;
                        case 0x00280004:
                                // "RGB" forces three samples per pixel; any other photometric
                                // value forces one.
                                if(elem.GetValueString().ToUpper()=="RGB")
                                {
                                    samplesPerPixel=3;
                                }
                                else
                                {
                                    // Combines with Polarity: a MONOCHROME1 image with Polarity
                                    // "REVERSE" ends up not reversed.
                                    if(elem.GetValueString().ToUpper()=="MONOCHROME1")
                                        colorReverse = !colorReverse;
                                    
                                    samplesPerPixel = 1;
                                }
                                break;
                        case 0x00280006:
                                planarconfig = int.Parse(elem.GetValueString());
                                break;
                        case 0x00280010:
                                rows = int.Parse(elem.GetValueString());
                                break;
                        case 0x00280011:
                                cols = int.Parse(elem.GetValueString());
                                break;
                        case 0x00280100:
                                bitsallocated =  int.Parse( elem.GetValueString());
                                break;
                        case 0x00280101:
                                bitsstored = int.Parse(elem.GetValueString());
                                break;
                        case 0x00280102:
                                highbit = short.Parse(elem.GetValueString());
                                break;
                        case 0x00280103:
                                pixelrepr = int.Parse(elem.GetValueString()) != 0;
                                break;
                         case 0x7fe00010:
                                bool colorSource = false;
                                // Byte order comes from the transfer syntax accepted for this
                                // context; convertTo8 also reports through colorSource whether the
                                // decoded image is in colour.
                                Bitmap ret =  ScpUtil.convertTo8(planarconfig, elem.ByteBuffer.Reader, samplesPerPixel, acceptedPSs[presentationID].tfs.Endian == Endian.Little, pixelrepr, highbit, bitsallocated, bitsstored, rescaleSlope, rescaleIntercept, 0, 0, cols, rows, out colorSource);
                                // The image is filed under the box's instance UID, with the
                                // reverse flag and colour flag as computed above.
                                ScpUtil.filmJobList("Set", requestedInstance.UID, null, ret, colorReverse, colorSource);
                                break;
                    }
                }

                // Success is sent after the loop, once the pixel element, if any, has been decoded
                // and filed.
                SendNSetResponse(presentationID, messageID, requestedClass, requestedInstance, null, DcmStatus.Success);
                ScpRuntime.GetInstance().UI.AddItemToListBox("Send NSet_RSP OK");
            }
        }

        /// <summary>
        /// Both branches call the "Get" job list action and answer with action type 1 and Success;
        /// they differ only in the extra log line. This handler does not consult acceptedPSs.
        /// </summary>
        protected override void OnReceiveNActionRequest(byte presentationID, ushort messageID, DicomUID requestedClass, DicomUID requestedInstance, ushort actionTypeID, DcmDataset dataset)
        {
            // Compared with == on DicomUID objects, unlike the string comparisons of UID values
            // used in N-SET.
            if (requestedClass == DicomUID.BasicFilmSessionSOPClass)
            {
                ScpUtil.filmJobList("Get", null, null, null, false, false);

                SendNActionResponse(presentationID,messageID, requestedClass, requestedInstance, 1, null, DcmStatus.Success);

                ScpRuntime.GetInstance().UI.AddItemToListBox("Send NAction_RSP OK");
            }
            else
            {
                ScpUtil.filmJobList("Get", null, null, null, false, false);

                SendNActionResponse(presentationID,messageID, requestedClass, requestedInstance, 1, null, DcmStatus.Success);
            }

            ScpRuntime.GetInstance().UI.AddItemToListBox(string.Format("Printed Film By NAction OK!"));
        }

        /// <summary>
        /// Acknowledges any delete with Success; no job list entry is touched.
        /// </summary>
        protected override void OnReceiveNDeleteRequest(byte presentationID, ushort messageID, DicomUID requestedClass, DicomUID requestedInstance)
        {
            SendNDeleteResponse(presentationID,messageID, requestedClass, requestedInstance, DcmStatus.Success);
        }

        /// <summary>
        /// Only logs the end of the connection; the per-association fields are left as they are.
        /// </summary>
        protected override void OnConnectionClosed()
        {
            ScpRuntime.GetInstance().UI.AddItemToListBox("Connection Terminated!!");
        }

        /// <summary>
        /// Replies to a received abort with an abort carrying the same source and reason.
        /// </summary>
        protected override void OnReceiveAbort(DcmAbortSource source, DcmAbortReason reason)
        {
            SendAbort(source, reason);
        }
    }
}
