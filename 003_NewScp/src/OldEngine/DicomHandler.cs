/*
 * Runs one DICOM upper-layer association for a print server, answering verification, printer, film
 * session, film box and image box requests over a WrappedStream. run reads each PDU header and
 * dispatches: an association request goes to associateAC, which negotiates presentation contexts,
 * and P-DATA-TF PDUs go to dataTransfer, which decodes a command set through pdvDataRead and calls
 * the handler that matches its SOP class and command field. Handlers build response command sets,
 * and where the request announces a data set, they read it from the stream themselves before or
 * after replying. Encoding state (bytOrder, ExplicitVR, pstContextId, tsfpduLen, tsfpduCheckFlg)
 * is shared through fields and rewritten by each read, so calls must follow the order in which
 * bytes arrive. Film session and film box UIDs, the layout and the colour mode persist between
 * requests so later image box and action requests can build and queue the film through
 * ScpUtil.filmJobList.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using NewScp.Properties;
using NewScp.Utility;

namespace NewScp.OldEngine
{
    class DicomHandler
    {
        /// <summary>
        /// Connection stream for the association; set by run and used for every read and write,
        /// including data sets pulled in by the handlers.
        /// </summary>
        WrappedStream stream;
        /// <summary>
        /// VR mode for decoding the next element headers; readItemHeader uses it to choose explicit
        /// or implicit header parsing, and pdvDataRead resets it per PDV.
        /// </summary>
        bool ExplicitVR;

        /// <summary>
        /// Byte order used to decode elements and to build response elements; pdvDataRead forces
        /// little-endian for command sets and takes the context's order for data sets.
        /// </summary>
        WrappedStream.byteOrder bytOrder;
        public String calledAET;
        public String callingAET;
        /// <summary>
        /// Presentation context ID of the last decoded command; every response PDV is sent on this
        /// context.
        /// </summary>
        byte pstContextId;
        /// <summary>
        /// Film session SOP instance UID, either echoed from the N-CREATE request or generated
        /// there; the film box N-CREATE reads it for its references and job key.
        /// </summary>
        String filmSessionUID;


        IDictionary<uint, DataElement> filmSessionData;
        IDictionary<uint, DataElement> filmBoxData;

        /// <summary>
        /// Maps each proposed presentation context ID to its abstract syntax string; rebuilt on
        /// every association request and read when the colour mode comes from the negotiated
        /// context.
        /// </summary>
        IDictionary<byte, String> pstItems;

        /// <summary>
        /// Film built by the last film box N-CREATE; its row and column counts size the raw image
        /// parse in the image box N-SET.
        /// </summary>
        Paper film;
        String filmSizeId;

        /// <summary>
        /// Accepted presentation contexts keyed by ID, each holding the byte order and VR mode
        /// negotiated for data sets on that context.
        /// </summary>
        Dictionary<byte, PresentationInfo> pstContextIds = new Dictionary<byte, PresentationInfo>();
        /// <summary>
        /// Colour mode chosen for the last image boxes created; the image box N-SET uses it as the
        /// default image sequence tag.
        /// </summary>
        StmtColor stmtColor = StmtColor.Color;
        /// <summary>
        /// Length field of the P-DATA-TF PDU currently being read; pdvDataRead_step checks PDV item
        /// lengths against it.
        /// </summary>
        uint tsfpduLen;
        /// <summary>
        /// True when the last PDV read filled its PDU to the end, so a following data set starts
        /// with a new PDU header that must be consumed first.
        /// </summary>
        bool tsfpduCheckFlg;
        string ipStr;
        public MainUI UI;
        bool hascopyright;
        bool colorReverse;
        /// <summary>
        /// Stores the peer address for status text and starts without a film box ID, so image
        /// requests before a film box N-CREATE have no box to attach to.
        /// </summary>
        public DicomHandler(String ip)
        {
            filmSizeId = "";
            ipStr = ip;
            hascopyright = true;
            colorReverse = false;
            filmBoxId = null;
        }

        /// <summary>
        /// Reads PDUs until one ends the association; each PDU header is a type byte, a reserved
        /// byte and a 4-byte length, and the handler consumes the body.
        /// </summary>
        public void run(WrappedStream _stream)
        {
            stream = _stream;
            bool over = false;
            // Each association starts in grayscale mode until a film box N-CREATE chooses
            // otherwise.
            stmtColor = StmtColor.Gray;
            while (!over)
            {
                // Cleared before each PDU so a stale flag from the previous PDU cannot make a
                // handler read an extra PDU header.
                tsfpduCheckFlg = false;
                PDUTypes type = (PDUTypes)stream.readByte();
                // Skips the reserved byte between the PDU type and its length.
                stream.skip(1);
                uint length = stream.readUint();
                switch (type)
                {
                    case PDUTypes.AssociateRQ:
                        // associateAC always returns false, so the loop continues after sending
                        // the acceptance.
                        over=associateAC(length);
                        break;
                    case PDUTypes.DataTransfer:
                        tsfpduLen = length;
                        // Returns true only when a P-DATA-TF arrives whose first complete PDV is a
                        // data set rather than a command, which ends the loop.
                        over = dataTransfer(length);
                        break;
                    case PDUTypes.AssociateReleaseRQ:
                        // Consumes the release request body and sends the release reply; the loop
                        // ends whatever release returns.
                        over = release(length);
                        over = true;
                        UI.AddItemToListBox(Resources.asrq);
                        break;
                    case PDUTypes.AssociateAbort:
                        over = true;
                        UI.AddItemToListBox(Resources.asrq);
                        break;
                    // Any other PDU type ends the association without a reply.
                    default:
                        over = true;
                        UI.AddItemToListBox(Resources.uipdu);
                        break;
                }

            }

            // Leaves the stream repositioned once the association is over.
            stream.resetPosition();
        }

        /// <summary>
        /// Decodes a full command set, then picks a handler by the SOP class UID in the command and
        /// the command field; if nothing matches, no reply is sent and the loop continues.
        /// </summary>
        public bool dataTransfer(uint length)
        {
            byte ctx=0;
            pdvType tp = pdvType.command;
            // pdvDataRead may read several fragments and PDU headers; ctx and tp are only set from
            // the last fragment.
            IDictionary<uint, DataElement> elements = pdvDataRead(ref ctx,ref tp);
            // Responses go back on the context of this command, so handlers rely on this being set
            // before they run.
            pstContextId = ctx;
            if (tp == pdvType.command)
            {
                ushort command = 0;
                // Command Field (0000,0100); a missing field throws from the dictionary indexer.
                byte[] value = elements[0x0100].value;
                // Command sets are decoded little-endian, so this reversal only applies if
                // bytOrder was left big-endian.
                if (bytOrder == WrappedStream.byteOrder.bigEdition)
                    Array.Reverse(value);
                command = BitConverter.ToUInt16(value, 0);
               
                //C-ECHO-RQ command
                if (((elements.ContainsKey(0x02) && elements[0x02].showValue() == Resources.ECHO) && command == (int)CommandTypes.CECHO_RQ))
                {
                    Verification_CECHORSP(elements);
                }
                //N-GET-RQ command
                else if (((elements.ContainsKey(0x03) && elements[0x03].showValue() == Resources.Printer) && (command == (int)CommandTypes.NGET_RQ)))
                {
                    Printer_NGETRSP(elements);
                }
                //N-CREATE-RQ command(Session)
                else if (((elements.ContainsKey(0x02) && elements[0x02].showValue() == Resources.BasicFilmSession) && (command == (int)CommandTypes.NCREATE_RQ)))
                {
                    BasicFilmSession_NCREATERSP(elements);
                }
                //N-CREATE-RQ command(FilmBox)
                else if (((elements.ContainsKey(0x02) && elements[0x02].showValue() == Resources.BasicFilmBox) && (command == (int)CommandTypes.NCREATE_RQ)))
                {
                    BasicFilmBoxSOP_NCREATERSP(elements);
                }
                //N-SET-RQ command(Image)
                else if (((elements.ContainsKey(0x03) && elements[0x03].showValue() == Resources.BasicGrayscaleImageBox) && (command == (int)CommandTypes.NSET_RQ)))
                {
                    BasicGrayscaleImageBox_NSETRSP(elements);
                }
                else if (((elements.ContainsKey(0x03) && elements[0x03].showValue() == Resources.BasicColorImageBox) && (command == (int)CommandTypes.NSET_RQ)))
                {
                    BasicGrayscaleImageBox_NSETRSP(elements);
                }
                //N-ACTION-RQ command
                else if ((elements.ContainsKey(0x03) && (command == (int)CommandTypes.NACTION_RQ)))
                {
                    BasicFilmBoxSOP_NACTIONRSP(elements);
                }
                //N-DELETE-RQ command(Session)
                else if (((elements.ContainsKey(0x03) && elements[0x03].showValue() == Resources.BasicFilmSession) && (command == (int)CommandTypes.NDELETE_RQ)))
                {
                    BasicFilmSession_NDELETERSP(elements);
                }
                //N-DELETE-RQ command(FilmBox)
                else if (((elements.ContainsKey(0x03) && elements[0x03].showValue() == Resources.BasicFilmBox) && (command == (int)CommandTypes.NDELETE_RQ)))
                {
                    BasicFilmBoxSOP_NDELETERSP(elements);
                }
            }
            else
                return true;
            return false;
        }


        /// <summary>
        /// Answers C-ECHO with a command-only response: class, response code, the request's message
        /// ID as the ID responded to, no data set and success status.
        /// </summary>
        public void Verification_CECHORSP(IDictionary<uint,DataElement> elements)
        {
            // All handlers share this shape: fill a SortedDictionary so elements serialize in tag
            // order, sum each element's serial length, then prepend the group length.
            PDVset PDV = new PDVset();
            PDV.pduType = (byte)PDUTypes.DataTransfer;
            PDV.contextID=pstContextId;
            PDV.msgControlHeader = 0x03; //Command|The last fragment
            PDV.elements = new SortedDictionary<uint, DataElement>();
            DataElement element = new DataElement();
            element.bytOrder = bytOrder;

            // Running byte count of every command element after the group length element; it
            // becomes the group length value.
            int messageLen = 0;

            element.tag = 0x00000002;
            element.setValue(Resources.ECHO);
            PDV.elements.Add(0x00000002, element);
            messageLen += element.getSerialLen();

            element.tag = 0x00000100;
            element.setValue(((int)CommandTypes.CECHO_RSP).ToString());
            PDV.elements.Add(0x00000100, element);
            messageLen += element.getSerialLen();


            element.tag = 0x120;
            // Message ID Being Responded To (0000,0120) takes the request's Message ID
            // (0000,0110), which the request must carry.
            element.setValue(elements[0x0110].showValue());
            PDV.elements.Add(0x00000120, element);
            messageLen += element.getSerialLen();

            element.tag = 0x00000800;
            element.setValue(((int)CommandDataSetTypes.NULL).ToString());
            PDV.elements.Add(0x00000800, element);
            messageLen += element.getSerialLen();

            element.tag = 0x00000900;
            element.setValue(((int)Statuses.SUCCESS).ToString());
            PDV.elements.Add(0x00000900, element);
            messageLen += element.getSerialLen();

            element.tag = 0x00000000;
            // Group length (0000,0000) counts only the elements after it, so it is added last and
            // its own bytes stay out of messageLen.
            element.setValue((messageLen).ToString());
            PDV.elements.Add(0x00000000, element);
            // The 14 extra bytes are the 12-byte implicit group length element plus the context ID
            // and control header; for example 80 bytes of elements give itemLen 94.
            PDV.itemLen = (uint)(14 + messageLen);
            // pduLen adds the 4-byte PDV item length field, so 94 becomes 98.
            PDV.pduLen = PDV.itemLen + 4;


            stream.writeBytes(PDV.serial());

            UI.AddItemToListBox(string.Format(Resources.ec, elements[0x110].showValue()));
        }

        /// <summary>
        /// Answers N-GET on the printer with a command PDV announcing a data set, then a separate
        /// data PDV with printer status attributes, written in that order.
        /// </summary>
        public void Printer_NGETRSP(IDictionary<uint, DataElement> elements)
        {
            //Command
            PDVset PDV = new PDVset();
            PDV.pduType = (byte)PDUTypes.DataTransfer;
            PDV.contextID=pstContextId;
            PDV.msgControlHeader = 0x03; //Command|The last fragment
            PDV.elements = new SortedDictionary<uint, DataElement>();
            DataElement element = new DataElement();
            element.bytOrder = bytOrder;

            int messageLen = 0;

            element.tag = 0x00000002;
            element.setValue(Resources.Printer);
            PDV.elements.Add(0x00000002, element);
            messageLen += element.getSerialLen();

            element.tag = 0x00000100;
            element.setValue(((int)CommandTypes.NGET_RSP).ToString());
            PDV.elements.Add(0x00000100, element);
            messageLen += element.getSerialLen();

            //refer SOP
            element.tag = 0x00000120;
            element.setValue(elements[0x0110].showValue());
            PDV.elements.Add(0x00000120, element);
            messageLen += element.getSerialLen();

            //Indicates absence(0101H)or presence(0102H)of a Data Set
            element.tag = 0x00000800;
            // The data set type value says a data set follows, so the second PDV must be sent
            // after this one.
            element.setValue(((int)CommandDataSetTypes.IS_NOT_NULL).ToString());
            PDV.elements.Add(0x00000800, element);
            messageLen += element.getSerialLen();

            //The result of the Significant Operation
            element.tag = 0x00000900;
            element.setValue(((int)Statuses.SUCCESS).ToString());
            PDV.elements.Add(0x00000900, element);
            messageLen += element.getSerialLen();

            //Indicates refer SOP--AE~RA
            element.tag = 0x1000;
            // The affected instance UID echoes Requested SOP Instance UID (0000,1001); a request
            // without it throws here before anything is written.
            element.setValue(elements[0x00001001].showValue());
            PDV.elements.Add(0x1000, element);
            messageLen += element.getSerialLen();

            element.tag = 0x00000000;
            element.setValue((messageLen).ToString());
            PDV.elements.Add(0x00000000, element);
            PDV.itemLen = (uint)(14 + messageLen);
            PDV.pduLen = PDV.itemLen + 4;

            //write
            stream.writeBytes(PDV.serial());

            //Data
            PDV = new PDVset();
            PDV.pduType = (byte)PDUTypes.DataTransfer;
            PDV.contextID=pstContextId;
            PDV.msgControlHeader = 0x02; //Data|The last fragment
            PDV.elements = new SortedDictionary<uint, DataElement>();

            messageLen = 0;
            // The data set is encoded with the byte order and VR mode negotiated for the context,
            // not the implicit little-endian of the command.
            element.bytOrder = pstContextIds[pstContextId].ByteOrder;
            element.explicitVR = pstContextIds[pstContextId].ExplicitVR;
            // Printer status (2110,0010), status info (2110,0020) and printer name (2110,0030) are
            // filled from resource values.
            element.tag = 0x21100010;
            element.setValue(Resources.MONOCHROME1);
            PDV.elements.Add(0x21100010, element);
            messageLen += element.getSerialLen();


            element.tag = 0x21100020;
            element.setValue(Resources.MONOCHROME1);
            PDV.elements.Add(0x21100020, element);
            messageLen += element.getSerialLen();


            element.tag = 0x21100030;
            element.setValue(Resources.St);
            PDV.elements.Add(0x21100030, element);
            messageLen += element.getSerialLen();

            // A data PDV has no group length element, so only the context ID and control header
            // bytes are added.
            PDV.itemLen = (uint)(2 + messageLen);
            PDV.pduLen = PDV.itemLen + 4;
            stream.writeBytes(PDV.serial());

            UI.AddItemToListBox(string.Format(Resources.nge, elements[0x110].showValue()));
        }

        /// <summary>
        /// Replies to film session N-CREATE, fixing the session UID for later film boxes, then
        /// reads the session data set if the request announced one.
        /// </summary>
        public void BasicFilmSession_NCREATERSP(IDictionary<uint, DataElement> elements)
        {
            //filmSessionUID
            PDVset PDV = new PDVset();
            PDV.pduType = (byte)PDUTypes.DataTransfer;
            PDV.contextID=pstContextId;
            PDV.msgControlHeader = 0x03; //Command|The last fragment
            PDV.elements = new SortedDictionary<uint, DataElement>();
            DataElement element = new DataElement();
            element.bytOrder = bytOrder;

            int messageLen = 0;

            //uid
            element.tag = 0x00000002;
            element.setValue(Resources.BasicFilmSession);
            PDV.elements.Add(0x00000002, element);
            messageLen += element.getSerialLen();

            element.tag = 0x00000100;
            element.setValue(((int)CommandTypes.NCREATE_RSP).ToString());
            PDV.elements.Add(0x00000100, element);
            messageLen += element.getSerialLen();

            element.tag = 0x00000120; //messageId
            element.setValue(elements[0x0110].showValue());
            PDV.elements.Add(0x00000120, element);
            messageLen += element.getSerialLen();

            element.tag = 0x00000800;
            element.setValue(((int)CommandDataSetTypes.NULL).ToString());
            PDV.elements.Add(0x00000800, element);
            messageLen += element.getSerialLen();

            element.tag = 0x00000900;
            element.setValue(((int)Statuses.SUCCESS).ToString());
            PDV.elements.Add(0x00000900, element);
            messageLen += element.getSerialLen();

            // A request without Affected SOP Instance UID (0000,1000), or with an empty one, gets
            // a UID built from the current date and time through a format resource.
            if (!elements.ContainsKey(0x00001000) || String.IsNullOrEmpty(elements[0x00001000].showValue()))
            {
                // The values are year, month, day, hour, minute, second, millisecond and
                // milliseconds since midnight, in that order, for the format's placeholders.
                string uid = string.Format(Resources.dkCNmpslK, new object[] { DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second, DateTime.Now.Millisecond, DateTime.Now.TimeOfDay.TotalMilliseconds });
                element.tag = 0x00001000;
                element.setValue(uid);
                PDV.elements.Add(0x00001000, element);
                messageLen += element.getSerialLen();
                filmSessionUID = uid;
            }
            else
            {

                element.tag = 0x00001000;
                element.setValue(elements[0x00001000].showValue());
                PDV.elements.Add(0x00001000, element);
                messageLen += element.getSerialLen();
                filmSessionUID = elements[0x00001000].showValue();
            }

            element.tag = 0x00000000;
            element.setValue((messageLen).ToString());
            PDV.elements.Add(0x00000000, element);
            PDV.itemLen = (uint)(14 + messageLen);
            PDV.pduLen = PDV.itemLen + 4;

            // The response goes out before the request's data set is read, so the peer's data PDV
            // is still waiting on the stream.
            stream.writeBytes(PDV.serial());

            //filmSessionData
            IDictionary<uint, DataElement> filmSessionData;
            // Command Data Set Type (0000,0800) differs from the null value when a data set
            // follows the command.
            if ((elements.ContainsKey(0x0800) && elements[0x0800].showValue() != ((int)CommandDataSetTypes.NULL).ToString()))
            {
                // When the command PDV did not fill its PDU, the data PDV follows in the same PDU
                // and can be read directly.
                if (!tsfpduCheckFlg)
                {
                    byte contextId = 0;
                    pdvType pdvKind = pdvType.data;
                    filmSessionData = pdvDataRead(ref contextId, ref pdvKind);
                    if (pdvKind == pdvType.data)
                        this.filmSessionData = filmSessionData;
                }
                else
                {
                    // Otherwise a new P-DATA-TF header comes first; its type is read but not
                    // checked, and its length bounds the PDV that follows.
                    PDUTypes type = (PDUTypes)stream.readByte();
                    stream.skip(1);
                    uint length = stream.readUint();
                    tsfpduLen = length;

                    byte contextId = 0;
                    pdvType pdvKind = pdvType.data;
                    filmSessionData = pdvDataRead(ref contextId, ref pdvKind);
                    if (pdvKind == pdvType.data)
                        this.filmSessionData = filmSessionData; 
                }

            }

            UI.AddItemToListBox(string.Format(Resources.nge2, elements[0x110].showValue()));
            UI.AddItemToListBox(string.Format(Resources.nge3, filmSessionUID));
        }

        /// <summary>
        /// Replies to film box N-CREATE: sends the command, reads the film box data set, works out
        /// densities, film size, orientation and layout, builds the reference sequences, queues a
        /// new film and then sends the data PDV.
        /// </summary>
        public void BasicFilmBoxSOP_NCREATERSP(IDictionary<uint, DataElement> elements)
        {
            PDVset PDV = new PDVset();
            PDV.pduType = (byte)PDUTypes.DataTransfer;
            PDV.contextID=pstContextId;
            PDV.msgControlHeader = 0x03; //Command|The last fragment
            PDV.elements = new SortedDictionary<uint, DataElement>();
            DataElement element = new DataElement();
            element.bytOrder = bytOrder;

            int messageLen = 0;

            element.tag = 0x00000002;
            element.setValue(Resources.BasicFilmBox);
            PDV.elements.Add(0x00000002, element);
            messageLen += element.getSerialLen();

            element.tag = 0x00000100;
            element.setValue(((int)CommandTypes.NCREATE_RSP).ToString());
            PDV.elements.Add(0x00000100, element);
            messageLen += element.getSerialLen();

            element.tag = 0x00000120; //messageId
            element.setValue(elements[0x0110].showValue());
            PDV.elements.Add(0x00000120, element);
            messageLen += element.getSerialLen();

            element.tag = 0x00000800;
            element.setValue(((int)CommandDataSetTypes.IS_NOT_NULL).ToString());
            PDV.elements.Add(0x00000800, element);
            messageLen += element.getSerialLen();

            element.tag = 0x00000900;
            element.setValue(((int)Statuses.SUCCESS).ToString());
            PDV.elements.Add(0x00000900, element);
            messageLen += element.getSerialLen();

            // Same UID rule as for the film session: echo the requested UID or generate one from
            // the current time, and keep it in filmBoxId for image requests.
            if (!elements.ContainsKey(0x00001000) || String.IsNullOrEmpty(elements[0x00001000].showValue()))
            {
                filmBoxId = string.Format(Resources.filmBoxUidFormat, new object[] { DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second, DateTime.Now.Millisecond, DateTime.Now.TimeOfDay.TotalMilliseconds });
                element.tag = 0x00001000;
                element.setValue(filmBoxId);
                PDV.elements.Add(0x00001000, element);
                messageLen += element.getSerialLen();
            }
            else
            {
                element.tag = 0x00001000;
                element.setValue(elements[0x00001000].showValue());
                PDV.elements.Add(0x00001000, element);
                messageLen += element.getSerialLen();
                filmBoxId = elements[0x00001000].showValue();
            }

            element.tag = 0x00000000;
            element.setValue((messageLen).ToString());
            PDV.elements.Add(0x00000000, element);
            PDV.itemLen = (uint)(14 + messageLen);
            PDV.pduLen = PDV.itemLen + 4;

            stream.writeBytes(PDV.serial());

            PDVset DATAPDV = new PDVset();
            DATAPDV.pduType = (byte)PDUTypes.DataTransfer;
            DATAPDV.contextID=pstContextId;
            DATAPDV.msgControlHeader = 0x02; //Data|The last fragment
            DATAPDV.elements = new SortedDictionary<uint, DataElement>();
            int dataMessageLen = 0;
            // A fresh element is used for the data PDV so later changes cannot reach the command
            // elements already serialized.
            element = new DataElement();
            element.bytOrder = bytOrder;

            uint length;
            byte contextId;
            pdvType pdvKind;
            IDictionary<uint,DataElement> dataSet;
            if ((elements.ContainsKey(0x0800) && elements[0x0800].showValue() != ((int)CommandDataSetTypes.NULL).ToString()))
            {
                contextId = 0;
                pdvKind = pdvType.data;
                dataSet = null;
                if (!tsfpduCheckFlg)
                {
                    dataSet = pdvDataRead(ref contextId, ref pdvKind);
                }
                else
                {
                    PDUTypes type = (PDUTypes)stream.readByte();
                    stream.skip(1);
                    length = stream.readUint();
                    tsfpduLen = length;

                    dataSet = pdvDataRead(ref contextId, ref pdvKind);
                }

                // Defaults apply when the data set lacks a value: one image box and a 10 by 14
                // film.
                int rows = 1;
                int cols = 1;
                int imageBoxCount = 1;
                int filmWidth = 10;
                int filmHeight = 14;


                if (pdvKind == pdvType.data)
                {
                    filmBoxData = dataSet;

                    Densitye densitye = Densitye.Auto;
                    // With densities set to Auto in the configuration, Empty Image Density
                    // (2010,0110) from the request decides; a missing or unmatched value falls
                    // back to Black.
                    if (ScpRuntime.GetInstance().GetMyCfg().densitye == Densitye.Auto)
                    {
                        if (filmBoxData.ContainsKey(0x20100110))
                        {
                            string dens = filmBoxData[0x20100110].showValue();
                            if (dens == Resources.BLACK)
                            {
                                densitye = Densitye.Black;
                            }
                            else if (dens == Resources.WHITE)
                            {
                                densitye = Densitye.White;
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
                    ScpRuntime.GetInstance().UI.AddItemToListBox(Resources.rorCneso + densitye.ToString());

                    Densityb densityb = Densityb.Auto;
                    // Border density follows the same rule using Border Density (2010,0100).
                    if (ScpRuntime.GetInstance().GetMyCfg().densityb == Densityb.Auto)
                    {
                        if (filmBoxData.ContainsKey(0x20100100))
                        {
                            string dens = filmBoxData[0x20100100].showValue();
                            if (dens == Resources.BLACK)
                            {
                                densityb = Densityb.Black;
                            }
                            else if (dens == Resources.WHITE)
                            {
                                densityb = Densityb.White;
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
                    ScpRuntime.GetInstance().UI.AddItemToListBox(Resources.rrnber + densityb.ToString());

                    // Film Size ID (2010,0050) must contain exactly two numbers; for a value like
                    // 14INX17IN the regex finds 14 and 17, so width is 14 and height 17.
                    if (filmBoxData.ContainsKey(0x20100050))
                    {
                        System.Text.RegularExpressions.Regex filmSizeReg = new System.Text.RegularExpressions.Regex(@"\d+");
                        System.Text.RegularExpressions.MatchCollection filmSizeMatches = filmSizeReg.Matches(filmBoxData[0x20100050].showValue());
                        if (filmSizeMatches.Count == 2)
                        {
                            if (filmSizeMatches[0].Success)
                                filmWidth = Int32.Parse(filmSizeMatches[0].Value);
                            if (filmSizeMatches[1].Success)
                                filmHeight = Int32.Parse(filmSizeMatches[1].Value);

                            // filmSizeId keeps the last size accepted; a value that does not give
                            // two numbers leaves the previous one and the default dimensions.
                            filmSizeId = filmBoxData[0x20100050].showValue();
                            UI.AddItemToListBox(string.Format(Resources.or, filmBoxData[0x20100050].showValue()));
                        }

                        // The request's own element is echoed into the response data set, whether
                        // or not it could be parsed.
                        DATAPDV.elements.Add(filmBoxData[0x20100050].tag, filmBoxData[0x20100050]);
                        dataMessageLen += filmBoxData[0x20100050].getSerialLen();
                    }
                    else
                        UI.AddItemToListBox(Resources.rnhpat);

                    bool landscape = false;
                    if (filmBoxData.ContainsKey(0x20100040))
                    {
                        // Landscape is set only when Film Orientation (2010,0040) equals the
                        // Resources.Auto string; any other value keeps portrait.
                        if (filmBoxData[0x20100040].showValue() == Resources.Auto)
                            landscape = true;
                        DATAPDV.elements.Add(filmBoxData[0x20100040].tag, filmBoxData[0x20100040]);
                        dataMessageLen += filmBoxData[0x20100040].getSerialLen();
                    }
 
                    // The layout, the reference sequences, the film job and the data PDV are
                    // produced only when Image Display Format (2010,0010) is present.
                    if (filmBoxData.ContainsKey(0x20100010))
                    {
                        // Matches a backslash followed by two comma-separated numbers, for example
                        // STANDARD\2,3, which gives cols 2, rows 3 and 6 image boxes; a
                        // non-matching value keeps one box.
                        System.Text.RegularExpressions.Regex displayFormatReg = new System.Text.RegularExpressions.Regex(@"\\(\d+),(\d+)");
                        if (displayFormatReg.IsMatch(filmBoxData[0x20100010].showValue()))
                        {
                            System.Text.RegularExpressions.Match mc = displayFormatReg.Match(filmBoxData[0x20100010].showValue());
                            cols = Int32.Parse(mc.Groups[1].Value);
                            rows = Int32.Parse(mc.Groups[2].Value);
                            imageBoxCount = rows * cols;
                        }


                        DATAPDV.elements.Add(filmBoxData[0x20100010].tag, filmBoxData[0x20100010]);
                        dataMessageLen += filmBoxData[0x20100010].getSerialLen();

                        //place image
                        DataElement filmSessionSeq = new DataElement();
                        filmSessionSeq.tag = 0x20100500;
                        filmSessionSeq.explicitVR = ExplicitVR;
                        filmSessionSeq.bytOrder = bytOrder;
                        filmSessionSeq.haveItems = true;
                        filmSessionSeq.items = new List<DataElement>();

                        DataElement filmSessionItem = new DataElement();
                        filmSessionItem.tag = 0xfffee000;
                        filmSessionItem.explicitVR = ExplicitVR;
                        filmSessionItem.bytOrder = bytOrder;
                        filmSessionItem.haveItems = true;
                        filmSessionItem.items = new List<DataElement>();

                        DataElement filmSessionClassUid = new DataElement();
                        filmSessionClassUid.tag = 0x00081150;
                        filmSessionClassUid.explicitVR = ExplicitVR;
                        filmSessionClassUid.bytOrder = bytOrder;
                        filmSessionClassUid.setValue(Resources.BasicFilmSession);
                        filmSessionItem.items.Add(filmSessionClassUid);

                        DataElement filmSessionInstanceUid = new DataElement();
                        filmSessionInstanceUid.tag = 0x00081155;
                        filmSessionInstanceUid.explicitVR = ExplicitVR;
                        filmSessionInstanceUid.bytOrder = bytOrder;
                        filmSessionInstanceUid.setValue(filmSessionUID);
                        filmSessionItem.items.Add(filmSessionInstanceUid);
                        filmSessionSeq.items.Add(filmSessionItem);
                        // Added only when the request did not already carry this sequence, since
                        // SortedDictionary.Add throws on a duplicate key.
                        if (!filmBoxData.ContainsKey(0x20100500))
                        {
                            DATAPDV.elements.Add(0x20100500, filmSessionSeq);
                            dataMessageLen += filmSessionSeq.getSerialLen();
                        }


                        // Referenced Image Box Sequence (2010,0510) gets one item per image box,
                        // so the peer learns an instance UID to use in each image box N-SET.
                        DataElement imageBoxSeq = new DataElement();
                        imageBoxSeq.tag = 0x20100510;
                        imageBoxSeq.explicitVR = ExplicitVR;
                        imageBoxSeq.bytOrder = bytOrder;
                        imageBoxSeq.haveItems = true;
                        imageBoxSeq.items = new List<DataElement>();
                        for (int i = 0; i < imageBoxCount; i++)
                        {
                            DataElement imageBoxItem = new DataElement();
                            imageBoxItem.tag = 0xfffee000;
                            imageBoxItem.explicitVR = ExplicitVR;
                            imageBoxItem.bytOrder = bytOrder;
                            imageBoxItem.haveItems = true;
                            imageBoxItem.items = new List<DataElement>();

                            DataElement imageBoxClassUid = new DataElement();
                            imageBoxClassUid.tag = 0x00081150;
                            imageBoxClassUid.explicitVR = ExplicitVR;
                            imageBoxClassUid.bytOrder = bytOrder;
                            // Configured Color or Gray wins; otherwise the mode follows whether
                            // the abstract syntax of the current context equals Resources.rmrdr.
                            if (ScpRuntime.GetInstance().GetMyCfg().stmtColor == StmtColor.Color)
                                stmtColor = StmtColor.Color;
                            else if (ScpRuntime.GetInstance().GetMyCfg().stmtColor == StmtColor.Gray)
                                stmtColor = StmtColor.Gray;
                            else
                            {
                                // pstItems must hold the current context ID; a context missing
                                // from the last association request throws here.
                                if (pstItems[pstContextId] == Resources.rmrdr)
                                    stmtColor = StmtColor.Color;
                                else
                                    stmtColor = StmtColor.Gray;
                            }

                            if (stmtColor == StmtColor.Color)
                                imageBoxClassUid.setValue(Resources.BasicColorImageBox);
                            else
                                imageBoxClassUid.setValue(Resources.BasicGrayscaleImageBox);
                            imageBoxItem.items.Add(imageBoxClassUid);

                            DataElement imageBoxInstanceUid = new DataElement();
                            imageBoxInstanceUid.tag = 0x00081155;
                            imageBoxInstanceUid.explicitVR = ExplicitVR;
                            imageBoxInstanceUid.bytOrder = bytOrder;
                            // Box instance UIDs are filmBoxId, a fixed suffix and the zero-based
                            // index, so with 6 boxes they end in 0 to 5.
                            imageBoxInstanceUid.setValue(filmBoxId + "1.2.410.200030" + i);
                            imageBoxItem.items.Add(imageBoxInstanceUid);

                            imageBoxSeq.items.Add(imageBoxItem);
                        }
                        // Same duplicate rule as the film session sequence: a sequence already in
                        // the request is echoed instead of this one.
                        if (!filmBoxData.ContainsKey(0x20100510))
                        {
                            DATAPDV.elements.Add(0x20100510, imageBoxSeq);
                            dataMessageLen += imageBoxSeq.getSerialLen();
                        }

                        // The data PDV is serialized now but written only after the film has been
                        // created and queued.
                        DATAPDV.itemLen = (uint)(2 + dataMessageLen);
                        DATAPDV.pduLen = DATAPDV.itemLen + 4;
                        byte[] msg = DATAPDV.serial();

                        //generate a image
                        film = new Paper(rows, cols, filmWidth, filmHeight, landscape);
                        film.layoutType=ScpRuntime.GetInstance().GetMyCfg().layoutType;
                        film.FilmSizeId = filmSizeId;
                        film.CallingAet = callingAET;
                        film.densitye = densitye;
                        film.densityb = densityb;
                        // The film is queued under the session UID and film box ID joined by
                        // Resources.zxh; image boxes are later queued under filmBoxId alone.
                        ScpUtil.filmJobList(Resources.h, filmSessionUID + Resources.zxh + filmBoxId, film, null, false, false);

                        stream.writeBytes(msg);

                        UI.AddItemToListBox(string.Format(Resources.cedrtc, filmBoxData[0x20100010].showValue()));
                        UI.AddItemToListBox(string.Format(Resources.fc, filmSessionUID));
                    }
                    else
                    {
                        // A data set announced by the command but read back as a command PDV
                        // aborts the request with an exception.
                        throw new Exception(Resources.cre);
                    }
                }
               
            }
            UI.AddItemToListBox(string.Format(Resources.nge4, elements[0x110].showValue()));
        }
         /// <summary>
         /// ID of the current film box; null until the first film box N-CREATE, and replaced by
         /// each new one.
         /// </summary>
         string filmBoxId = null;

        /// <summary>
        /// Handles N-SET on grayscale and colour image boxes: prepares the reply, reads the image
        /// data set, turns its pixel data into bitmaps for the current film box, and only then
        /// writes the reply.
        /// </summary>
        public void BasicGrayscaleImageBox_NSETRSP(IDictionary<uint, DataElement> elements)
        {
            PDVset PDV = new PDVset();
            PDV.pduType = (byte)PDUTypes.DataTransfer;

            PDV.contextID=pstContextId;

            PDV.msgControlHeader = 0x03; //Command|The last fragment
            PDV.elements = new SortedDictionary<uint, DataElement>();
            DataElement element = new DataElement();
            element.bytOrder = bytOrder;

            int messageLen = 0;

            element.tag = 0x00000002;
            // The response's affected class is the request's Requested SOP Class UID, so one
            // method serves both box types.
            element.setValue(elements[0x0003].showValue());
            PDV.elements.Add(0x00000002, element);
            messageLen += element.getSerialLen();

            element.tag = 0x00000100;
            element.setValue(((int)CommandTypes.NSET_RSP).ToString());
            PDV.elements.Add(0x00000100, element);
            messageLen += element.getSerialLen();

            element.tag = 0x00000120; //messageId
            element.setValue(elements[0x0110].showValue());
            PDV.elements.Add(0x00000120, element);
            messageLen += element.getSerialLen();

            element.tag = 0x00000800;
            element.setValue(((int)CommandDataSetTypes.NULL).ToString());
            PDV.elements.Add(0x00000800, element);
            messageLen += element.getSerialLen();

            element.tag = 0x00000900;
            element.setValue(((int)Statuses.SUCCESS).ToString());
            PDV.elements.Add(0x00000900, element);
            messageLen += element.getSerialLen();

            element.tag = 0x00001000;
            element.setValue(elements[0x1001].showValue());
            PDV.elements.Add(0x00001000, element);
            messageLen += element.getSerialLen();

            element.tag = 0x00000000;
            element.setValue((messageLen).ToString());
            PDV.elements.Add(0x00000000, element);
            PDV.itemLen = (uint)(14 + messageLen);
            PDV.pduLen = PDV.itemLen + 4;
            // Reset per image, then set from Polarity and flipped by photometric interpretation,
            // so each image starts in normal contrast.
            colorReverse = false;
            uint length;
            byte contextId;
            pdvType pdvKind;
            IDictionary<uint,DataElement> dataSet;
            if ((elements.ContainsKey(0x0800) && elements[0x0800].showValue() != ((int)CommandDataSetTypes.NULL).ToString()))
            {
                contextId = 0;
                pdvKind = pdvType.data;
                dataSet = null;
                if (!tsfpduCheckFlg)
                {
                    dataSet = pdvDataRead(ref contextId, ref pdvKind);
                }
                else
                {
                    PDUTypes type = (PDUTypes)stream.readByte();
                    stream.skip(1);
                    length = stream.readUint();
                    tsfpduLen = length;

                    dataSet = pdvDataRead(ref contextId, ref pdvKind);
                }

                if (pdvKind == pdvType.data)
                {
                    int row = 0; int col = 0; int bitsAllocated = 0; int bitsStored = 0; short highBit = 0;
                    int planarConfig = 1;
                    int samplesPerPixel = 0;
                    bool signedPixels = false;
                    #region image reconstruction
                    // Default image sequence: Basic Grayscale Image Sequence (2020,0110), or Basic
                    // Color Image Sequence (2020,0111) in colour mode; whichever sequence the data
                    // set actually holds takes priority below.
                    uint imageSeqTag = 0x20200110;

                    if (stmtColor == StmtColor.Color)
                        imageSeqTag = 0x20200111;

                    // Polarity (2020,0020) present with a value other than the MONOCHROME1
                    // resource string sets reversal on.
                    if ((dataSet.ContainsKey(0x20200020) &&
                          (dataSet[0x20200020].showValue() != Resources.MONOCHROME1)))
                    {
                        colorReverse = true;
                    }
                    if (dataSet.ContainsKey(0x20200111))
                        imageSeqTag = 0x20200111;
                    else if (dataSet.ContainsKey(0x20200110))
                        imageSeqTag = 0x20200110;
 
                    // Decoded nested items are read directly; a sequence with no nested elements
                    // is parsed from its raw bytes instead. A data set with neither sequence tag
                    // throws at the indexer.
                    if ((dataSet[imageSeqTag].items != null) && (dataSet[imageSeqTag].items[0].items != null))
                    {
                        UI.AddItemToListBox(Resources.ed);
                        // Only the first item of the sequence is read, and pixel attributes must
                        // come before Pixel Data (7FE0,0010), because conversion uses the values
                        // seen so far.
                        foreach (DataElement item in dataSet[imageSeqTag].items[0].items)
                        {
                            // Rescale is fixed at slope 1 and intercept 0 for every element.
                            float rescaleSlope = 1;
                            float rescaleIntercept = 0;
                            switch (item.tag)
                            {
                                case 0x280010:
                                    {
                                        row = Int32.Parse(item.showValue());
                                        break;
                                    }
                                case 0x280011:
                                    {
                                        col = Int32.Parse(item.showValue());
                                        break;
                                    }
                                case 0x280002:
                                    {
                                        samplesPerPixel = Int32.Parse(item.showValue());
                                        break;
                                    }
                                case 0x280004:
                                    {
                                        // Photometric interpretation equal to Resources.rmag sets
                                        // 3 samples; any other value sets 1, and a value equal to
                                        // Resources.snugg also flips colour reversal.
                                        if (item.showValue().ToUpper() == Resources.rmag)
                                            samplesPerPixel = 3;
                                        else
                                        {
                                            if (item.showValue().ToUpper() == Resources.snugg)
                                                colorReverse = !colorReverse;
                                            samplesPerPixel = 1;
                                        }
                                        break;
                                    }
                                case 0x280006:
                                    {
                                        planarConfig = Int32.Parse(item.showValue());
                                        break;
                                    }
                                case 0x280100:
                                    {
                                        bitsAllocated = Int32.Parse(item.showValue());
                                        break;
                                    }
                                case 0x280101:
                                    {
                                        bitsStored = Int32.Parse(item.showValue());
                                        break;
                                    }
                                case 0x280102:
                                    {
                                        highBit = Int16.Parse(item.showValue());
                                        break;
                                    }
                                case 0x280103:
                                    {
                                        // Pixel Representation (0028,0103) is nonzero for signed
                                        // pixels.
                                        signedPixels = Int32.Parse(item.showValue()) != 0;
                                        break;
                                    }
                                case 0x7fe00010:
                                    {
                                        MemoryStream ms = new MemoryStream(item.value);
                                        BinaryReader reader = new BinaryReader(ms);
                                        bool colorSource;
                                        // The fourth argument is true for a little-endian
                                        // transfer, so pixel bytes are read in the negotiated
                                        // order.
                                        Bitmap bt = ScpUtil.convertTo8(planarConfig, reader, samplesPerPixel, bytOrder != WrappedStream.byteOrder.bigEdition, signedPixels, highBit, bitsAllocated, bitsStored, rescaleSlope, rescaleIntercept, 0, 0, col, row, out colorSource);
                                        // Each converted bitmap is handed to the film job list
                                        // against the current filmBoxId with its reversal and
                                        // colour flags.
                                        ScpUtil.filmJobList("Set", filmBoxId, null, bt, colorReverse, colorSource);
                                        reader.Close();
                                        ms.Close();
                                        break;
                                    }
                            }
                        }
                    }
                    else
                    {
                        UI.AddItemToListBox(Resources.erqo);
                        // The raw sequence value is split into film.row * film.col images, so a
                        // film box N-CREATE with a display format must have come before.
                        getImgfromStream(dataSet[imageSeqTag].value, film.row * film.col);
                    }
                    #endregion
                }

            }
            // The reply is written only after the data set is consumed, so a failure in conversion
            // sends no response.
            stream.writeBytes(PDV.serial());

            UI.AddItemToListBox(string.Format(Resources.gmms, elements[0x110].showValue()));
        }

        /// <summary>
        /// Answers N-ACTION for a film box or a film session; for a session it also consumes the
        /// announced data set, and in both cases it then queues the print command.
        /// </summary>
        public void BasicFilmBoxSOP_NACTIONRSP(IDictionary<uint, DataElement> elements)
        {
            PDVset PDV = new PDVset();
            PDV.pduType = (byte)PDUTypes.DataTransfer;
            PDV.contextID=pstContextId;
            PDV.msgControlHeader = 0x03; //Command|The last fragment
            PDV.elements = new SortedDictionary<uint, DataElement>();
            DataElement element = new DataElement();
            element.bytOrder = bytOrder;

            int messageLen = 0;

            element.tag = 0x00000002;
            bool printAction = false;
            // elements[3] is Requested SOP Class UID (0000,0003); anything other than film box is
            // treated as a film session action.
            if (elements[3].showValue() == Resources.BasicFilmBox)
            {
                element.setValue(Resources.BasicFilmBox);
                UI.AddItemToListBox(string.Format(Resources.ssa));
            }
            else
            {
                printAction = true;
                element.setValue(Resources.BasicFilmSession);
                UI.AddItemToListBox(string.Format(Resources.sbaa));

                // The session's data set is read only to clear it from the stream; its contents
                // are not used.
                if ((elements.ContainsKey(0x0800) && elements[0x0800].showValue() != ((int)CommandDataSetTypes.NULL).ToString()))
                {
                    byte contextId = 0;
                    pdvType pdvKind = pdvType.data;
                    IDictionary<uint, DataElement> dataSet = null;
                    if (!tsfpduCheckFlg)
                    {
                        dataSet = pdvDataRead(ref contextId,ref pdvKind);
                    }
                    else
                    {
                        // A new PDU header is read first when the command PDV filled its PDU, as
                        // in the other handlers.
                        PDUTypes type = (PDUTypes)stream.readByte();
                        stream.skip(1);
                        uint length = stream.readUint();
                        tsfpduLen = length;

                        dataSet = pdvDataRead(ref contextId,ref pdvKind);
                    }
                }
            }

            PDV.elements.Add(0x00000002, element);
            messageLen += element.getSerialLen();

            element.tag = 0x00000100;
            element.setValue(((int)CommandTypes.NACTION_RSP).ToString());
            PDV.elements.Add(0x00000100, element);
            messageLen += element.getSerialLen();

            element.tag = 0x00000120; //messageId
            element.setValue(elements[0x0110].showValue());
            PDV.elements.Add(0x00000120, element);
            messageLen += element.getSerialLen();

            element.tag = 0x00000800;
            element.setValue(((int)CommandDataSetTypes.NULL).ToString());
            PDV.elements.Add(0x00000800, element);
            messageLen += element.getSerialLen();

            element.tag = 0x00000900;
            element.setValue(((int)Statuses.SUCCESS).ToString());
            PDV.elements.Add(0x00000900, element);
            messageLen += element.getSerialLen();

            element.tag = 0x00001000;
            element.setValue(elements[0x1001].showValue());
            PDV.elements.Add(0x00001000, element);
            messageLen += element.getSerialLen();

            // Action Type ID (0000,1008) is always answered as 1.
            element.tag = 0x00001008;
            element.setValue(1.ToString());
            PDV.elements.Add(0x00001008, element);
            messageLen += element.getSerialLen();

            element.tag = 0x00000000;
            element.setValue((messageLen).ToString());
            PDV.elements.Add(0x00000000, element);
            PDV.itemLen = (uint)(14 + messageLen);
            PDV.pduLen = PDV.itemLen + 4;

            stream.writeBytes(PDV.serial());
            // The print command is queued after the reply is written, so the peer gets success
            // before printing starts.
            ScpUtil.filmJobList(Resources.printCmd, null, null, null, false, false);

            UI.AddItemToListBox(string.Format(Resources.gmme, elements[0x110].showValue()));
        }

        /// <summary>
        /// Replies to N-DELETE of a film box with success and the requested instance UID; no film
        /// state is cleared here.
        /// </summary>
        public void BasicFilmBoxSOP_NDELETERSP(IDictionary<uint, DataElement> elements)
        {
            PDVset PDV = new PDVset();
            PDV.pduType = (byte)PDUTypes.DataTransfer;
            PDV.contextID=pstContextId;
            PDV.msgControlHeader = 0x03; //Command|The last fragment
            PDV.elements = new SortedDictionary<uint, DataElement>();
            DataElement element = new DataElement();
            element.bytOrder = bytOrder;

            int messageLen = 0;

            element.tag = 0x00000002;
            element.setValue(Resources.BasicFilmBox);
            PDV.elements.Add(0x00000002, element);
            messageLen += element.getSerialLen();

            element.tag = 0x00000100;
            element.setValue(((int)CommandTypes.NDELETE_RSP).ToString());
            PDV.elements.Add(0x00000100, element);
            messageLen += element.getSerialLen();

            element.tag = 0x00000120; //messageId
            element.setValue(elements[0x0110].showValue());
            PDV.elements.Add(0x00000120, element);
            messageLen += element.getSerialLen();

            element.tag = 0x00000800;
            element.setValue(((int)CommandDataSetTypes.NULL).ToString());
            PDV.elements.Add(0x00000800, element);
            messageLen += element.getSerialLen();

            element.tag = 0x00000900;
            element.setValue(((int)Statuses.SUCCESS).ToString());
            PDV.elements.Add(0x00000900, element);
            messageLen += element.getSerialLen();

            element.tag = 0x00001000;
            element.setValue(elements[0x1001].showValue());
            PDV.elements.Add(0x00001000, element);
            messageLen += element.getSerialLen();

            element.tag = 0x00000000;
            element.setValue((messageLen).ToString());
            PDV.elements.Add(0x00000000, element);
            PDV.itemLen = (uint)(14 + messageLen);
            PDV.pduLen = PDV.itemLen + 4;

            stream.writeBytes(PDV.serial());
            UI.AddItemToListBox(string.Format(Resources.gmmed, elements[0x110].showValue()));
        }

        /// <summary>
        /// Replies to N-DELETE of a film session with success; filmSessionUID and stored data stay
        /// as they are.
        /// </summary>
        public void BasicFilmSession_NDELETERSP(IDictionary<uint, DataElement> elements)
        {
            PDVset PDV = new PDVset();
            PDV.pduType = (byte)PDUTypes.DataTransfer;
            PDV.contextID=pstContextId;
            PDV.msgControlHeader = 0x03; //Command|The last fragment
            PDV.elements = new SortedDictionary<uint, DataElement>();
            DataElement element = new DataElement();
            element.bytOrder = bytOrder;

            int messageLen = 0;

            element.tag = 0x00000002;
            element.setValue(Resources.BasicFilmSession);
            PDV.elements.Add(0x00000002, element);
            messageLen += element.getSerialLen();

            element.tag = 0x00000100;
            element.setValue(((int)CommandTypes.NDELETE_RSP).ToString());
            PDV.elements.Add(0x00000100, element);
            messageLen += element.getSerialLen();

            element.tag = 0x00000120; //messageId
            element.setValue(elements[0x0110].showValue());
            PDV.elements.Add(0x00000120, element);
            messageLen += element.getSerialLen();

            element.tag = 0x00000800;
            element.setValue(((int)CommandDataSetTypes.NULL).ToString());
            PDV.elements.Add(0x00000800, element);
            messageLen += element.getSerialLen();

            element.tag = 0x00000900;
            element.setValue(((int)Statuses.SUCCESS).ToString());
            PDV.elements.Add(0x00000900, element);
            messageLen += element.getSerialLen();

            element.tag = 0x00001000;
            element.setValue(elements[0x1001].showValue());
            PDV.elements.Add(0x00001000, element);
            messageLen += element.getSerialLen();

            element.tag = 0x00000000;
            element.setValue((messageLen).ToString());
            PDV.elements.Add(0x00000000, element);
            PDV.itemLen = (uint)(14 + messageLen);
            PDV.pduLen = PDV.itemLen + 4;

            stream.writeBytes(PDV.serial());
            UI.AddItemToListBox(string.Format(Resources.gsmsed, elements[0x110].showValue()));
        }

        /// <summary>
        /// Collects PDV fragments into one buffer until a fragment marked last arrives, then
        /// decodes the buffer as a dictionary of elements keyed by tag.
        /// </summary>
        public IDictionary<uint, DataElement> pdvDataRead(ref byte ctxtId, ref pdvType pdvtype)
        {
            MemoryStream pdvBuffer = new MemoryStream();
            bool haveSet = false;
            do
            {
                haveSet = pdvDataRead_step(pdvBuffer,ref ctxtId,ref pdvtype);

                #region tran 
                // Encoding is chosen per fragment: command sets are always decoded implicit
                // little-endian, and data sets use the settings of their context.
                if (pstContextIds.ContainsKey(ctxtId))
                {
                    // A command set is always implicit VR little endian; data sets follow the context.
                    bytOrder = pdvtype == pdvType.command ? WrappedStream.byteOrder.littleEdition : pstContextIds[ctxtId].ByteOrder;
                    ExplicitVR = pdvtype != pdvType.command && pstContextIds[ctxtId].ExplicitVR;
                }
                #endregion
                // After a non-last fragment the next bytes are read as a new PDU header; if that
                // PDU is not P-DATA-TF, reading stops and the fragments collected so far are
                // decoded.
                if (!haveSet)
                {
                    PDUTypes pduType = (PDUTypes)stream.readByte();
                    if (pduType != PDUTypes.DataTransfer)
                        break;
                    
                    // Skips the reserved byte, then records the new PDU's length for the next
                    // length check.
                    stream.skip(1);
                    tsfpduLen = stream.readUint();
                }
            }
            while (!haveSet);

            // Decoding uses bytOrder and ExplicitVR as set from the last fragment.
            IDictionary<uint, DataElement> msg = pdvDecoding(pdvBuffer);
            pdvBuffer.Close();
            return msg;
        }

        /// <summary>
        /// pdv decodeing
        /// </summary>
        public bool pdvDataRead_step(MemoryStream pdvBuffer, ref byte ctxtId, ref pdvType pdvtype)
        {
            // A PDV item is a 4-byte length, a context ID byte, a control header byte and length -
            // 2 bytes of data.
            uint length = stream.readUint();
            // The length must cover the two header bytes and fit in the PDU after its own 4-byte
            // field; the tsfpduLen < 4 test keeps tsfpduLen - 4 from wrapping around as an
            // unsigned value.
            if (length < 2 || tsfpduLen < 4 || length > tsfpduLen - 4)
                throw new InvalidDataException("Invalid PDV item length: " + length);
            byte pdvContextId = stream.readByte();
            byte msgControlHeader = stream.readByte();
            // With a PDU length of 100, an item length of 96 uses it up (96 + 4 = 100), so the
            // flag is set and the next PDV needs a new PDU header; an item length of 50 leaves
            // room and clears it.
            if ((length + 4) < tsfpduLen)
                tsfpduCheckFlg = false;
            else
                tsfpduCheckFlg = true;
            // Control header bit 1 marks the last fragment and bit 0 marks a command; 0x03 is a
            // last command fragment and 0x02 a last data fragment.
            bool isLast = ((msgControlHeader & 0x02) >> 1) == 0x01;
            bool isCommand = (msgControlHeader & 0x01) != 0;
            // A fragment of length 2 carries only the header bytes and adds nothing to the buffer.
            if (length - 2 != 0)
            {
                byte[] datas = stream.readBytes(((int)length - 2));
                pdvBuffer.Write(datas, 0, datas.Length);
            }
            // PDU and PDV header fields are big-endian, so the connection stream is left in that
            // order for the next header read.
            stream.byteorder = WrappedStream.byteOrder.bigEdition;
            // Context ID and PDV type are reported only on the last fragment; earlier fragments
            // leave the caller's values unchanged.
            if (isLast)
            {
                ctxtId = pdvContextId;
                pdvtype = (isCommand ? pdvType.command : pdvType.data);
            }

            return isLast;
        }

        /// <summary>
        /// Reads elements from the start of the buffer until its end and stores each under its tag;
        /// a repeated tag at top level throws from Dictionary.Add.
        /// </summary>
        public IDictionary<uint, DataElement> pdvDecoding(MemoryStream pdvBuffer)
        {
            pdvBuffer.Seek(0, SeekOrigin.Begin);
            WrappedStream pdv_stream = new WrappedStream(pdvBuffer, bytOrder);
            IDictionary<uint, DataElement> rslts = new Dictionary<uint, DataElement>();
            while (pdv_stream.getPosition() < pdvBuffer.Length)
            {
                DataElement element = readItemHeader(pdv_stream);
                readItem(ref element, pdv_stream);
                rslts.Add(element.tag, element); 
            }
            pdv_stream.close();
            return rslts;
        }

        /// <summary>
        /// Fills in an element's contents: undefined-length sequences and items are read as lists
        /// of child elements, anything else as raw value bytes.
        /// </summary>
        public void readItem(ref DataElement item, WrappedStream pdv_stream)
        {
            #region  sequence read
            if (((item.VR == VRs.SQ) &&
                item.len == 0xffffffff)
                || item.tag == 0xfffee000)
            {
                // An item of defined length ends after its length, the others at their delimiter.
                long end = item.len == 0xffffffff ? long.MaxValue : pdv_stream.getPosition() + item.len;
                item.haveItems = true;
                item.items = new List<DataElement>();
                while (pdv_stream.getPosition() < end)
                {
                    DataElement element = readItemHeader(pdv_stream);
                    // A tag of 0xFFFFFFFF ends the read at once, without the delimiter skip below.
                    if (element.tag == 0xffffffff)
                    {
                        return;
                    }
                    else if (element.tag == 0xfffee0dd || element.tag == 0xfffee00d)
                    {
                        // The delimiter header is rewound so the skip after the loop consumes it
                        // together with the enclosing item or sequence.
                        pdv_stream.seek(-element.getHeaderLen(), SeekOrigin.Current);
                        break;
                    }

                    // Only undefined-length sequences and items recurse; a sequence of defined
                    // length is kept as raw bytes.
                    if (((element.VR == VRs.SQ) &&
                       element.len == 0xffffffff)
                       || element.tag == 0xfffee000)
                    {
                        readItem(ref element, pdv_stream);
                        item.items.Add(element);
                    }
                    else
                    {
                        element.value = pdv_stream.readBytes((int)element.len);
                        item.items.Add(element);
                    }
                }

                // An undefined-length sequence or item is closed by an 8-byte delimiter, a 4-byte
                // tag and a 4-byte zero length, which is skipped here.
                if ((item.VR == VRs.SQ) &&
                    (item.len == 0xffffffff))
                {
                    pdv_stream.skip(8);
                }
                else if (item.tag == 0xfffee000 && item.len == 0xffffffff)
                {
                    pdv_stream.skip(8);
                }
            }
            #endregion
            else
                item.value = pdv_stream.readBytes((int)item.len);
        }

        /// <summary>
        /// Reads one element header: the tag, and depending on the tag and VR mode, the VR and a
        /// 2-byte or 4-byte length; the value is left for the caller.
        /// </summary>
        public DataElement readItemHeader(WrappedStream pdv_stream)
        {

            DataElement element = new DataElement();
            element.bytOrder = this.bytOrder;
            element.explicitVR = ExplicitVR;
            element.tag = pdv_stream.readTag();

            #region item
            // 0xFFFFFFFF is returned with only the tag read, and callers treat it as an end
            // marker.
            if (element.tag == 0xffffffff)
            {

            }
            else if (element.tag == 0xfffee000)
            {
                // An item tag (FFFE,E000) carries only a 4-byte length, which may be 0xFFFFFFFF
                // for an undefined length.
                element.len = pdv_stream.readUint();
            }
            else if (element.tag == 0xfffee00d ||
                     element.tag == 0xfffee0dd)
            {
                //定界项
                element.len = 0;
                // Item and sequence delimiters carry a 4-byte zero length that is skipped and
                // recorded as 0.
                pdv_stream.skip(4);
            }
            else if (ExplicitVR)
            {
                byte[] vrBytes = pdv_stream.readBytes(2);
                // The two VR characters are reversed before conversion, so on a little-endian host
                // "OB" becomes 0x4F42 with the first character in the high byte, the form the VRs
                // constants are compared against.
                Array.Reverse(vrBytes);
                element.VR = BitConverter.ToUInt16(vrBytes, 0);
                // These VRs have 2 reserved bytes and a 4-byte length in explicit encoding; all
                // others have a 2-byte length.
                if (element.VR == VRs.OB
                    || element.VR == VRs.OW
                    || element.VR == VRs.OF
                    || element.VR == VRs.UT
                    || element.VR == VRs.SQ
                    || element.VR == VRs.UN)
                {
                    pdv_stream.skip(2);//跳过2位
                    element.len = pdv_stream.readUint();
                }
                else
                {
                    element.len = pdv_stream.readUshort();
                }
            }
            else
            {
                // Implicit encoding has no VR on the wire, so it is looked up from the tag, and
                // the length is always 4 bytes.
                element.VR = VRs.GetVR(element.tag);
                if (element.tag == 0xfffee000)
                    element.len = 0xffffffff;
                else if (element.tag == 0xfffee00d || element.tag == 0xfffee0dd)
                    element.len = 0;
                else
                    element.len = pdv_stream.readUint();
            }
            #endregion
            return element;
        }

        /// <summary>
        /// Consumes the release request body and answers with a 10-byte release reply: type 0x06, a
        /// reserved byte, a 4-byte length of 4 and 4 reserved bytes.
        /// </summary>
        public bool release(uint length)
        {
            stream.readBytes((int)length);
            byte[] releaseRsp = new byte[10] { 0x06, 0x00, 0x00, 0x00, 0x00, 0x04, 0x00, 0x00, 0x00, 0x00 };
            stream.writeBytes(releaseRsp);
            return true;
        }

        /// <summary>
        /// Parses an association request body after the 6-byte PDU header into a PDUAssociate,
        /// marking each presentation context as accepted or not and choosing one transfer syntax
        /// for it.
        /// </summary>
        public PDUAssociate associateRQ_decoding(uint length)
        {
            int messageLen = 0;
            PDUAssociate am = new PDUAssociate();
            am.pduType = (byte)PDUTypes.AssociateRQ;
            am.length = length;
            // Fixed part: protocol version, 2 reserved bytes, 16-byte called and calling AE titles
            // (trimmed) and 32 reserved bytes.
            am.ProtocolVersion = stream.readUshort();
            stream.skip(2);
            am.CalledAE = stream.readString(16).Trim();
            am.CallingAE = stream.readString(16).Trim();
            stream.skip(32);
            messageLen += 74;

            // Application context item: type, reserved byte, 2-byte length and name; it is assumed
            // to come first.
            am.appType = stream.readByte();
            stream.skip(1);
            am.appLength = stream.readUshort();
            am.appName = stream.readString(am.appLength);
            messageLen += 4 + am.appLength;

            byte pstType = stream.readByte();
            byte subItemType;
            int itemLength = 0;
            ushort subItemLength;
            am.pstItems = new List<PstItem>();
            pstItems = new Dictionary<byte, string>();
            // Reads presentation context items while the next item type is the presentation
            // context type; the first other type byte is already consumed when the loop ends.
            while (pstType == (byte)PDUTypes.PresentationContext)
            {
                PstItem pst = new PstItem();
                pst.pstType = pstType;
                stream.skip(1);
                pst.pstLength = stream.readUshort();
                pst.pstID = stream.readByte();
                // Skips the reserved bytes after the context ID before the sub-items start.
                stream.skip(3);
                if (pst.pstLength > 0)
                {
                    List<string> tsfitems = new List<string>();
                    itemLength = 0;
                    do
                    {
                        subItemType = stream.readByte();
                        stream.skip(1);
                        subItemLength = stream.readUshort();
                        switch (subItemType)
                        {
                            // Abstract syntax sub-item: the context is accepted only for the three
                            // abstract syntaxes listed; the ID and syntax are stored in pstItems,
                            // and a repeated context ID throws from Dictionary.Add.
                            case 0x30:
                                pst.absType = 0x30;
                                pst.absLength = subItemLength;
                                pst.absStr = stream.readString(pst.absLength);
                                if (pst.absStr == Resources.rmrdr
                                    || pst.absStr == Resources.rimrd
                                    || pst.absStr == Resources.ECHO)
                                    pst.used = true;
                                else
                                    pst.used = false;
                                pstItems.Add(pst.pstID, pst.absStr);
                                break;
                            // Transfer syntax sub-items are all collected, since a context may
                            // propose several.
                            case 0x40:
                                pst.tsfType = 0x40;
                                pst.tsfLength = subItemLength;
                                pst.tsfStr = stream.readString(pst.tsfLength);
                                tsfitems.Add(pst.tsfStr);
                                break;
                            default:
                                stream.skip(subItemLength);
                                break;
                        }
                        // Each sub-item takes its length plus a 4-byte header.
                        itemLength += subItemLength + 4;
                    } while (itemLength + 4 < pst.pstLength);

                    // Whatever the proposal order, Resources.acasg is preferred, then
                    // Resources.isrt, then Resources.eleit.
                    bool isStd = false; bool isImg = false; bool isRet = false;
                    for (int i = 0; i < tsfitems.Count; i++)
                    {
                        if (tsfitems[i] == Resources.acasg)
                        {
                            isStd = true;   
                        }
                        else if (tsfitems[i] == Resources.isrt)
                        {
                            isImg = true;
                        }
                        else if (tsfitems[i] == Resources.eleit)
                        {
                            isRet = true;
                        }
                    }
                    if (isStd)
                    {
                        pst.tsfLength = (ushort)Resources.acasg.Length;
                        pst.tsfStr = Resources.acasg;
                    }
                    else if (isImg)
                    {
                        pst.tsfLength = (ushort)Resources.isrt.Length;
                        pst.tsfStr = Resources.isrt;
                    }
                    else if (isRet)
                    {
                        pst.tsfLength = (ushort)Resources.eleit.Length;
                        pst.tsfStr = Resources.eleit;
                    }
                    else
                        pst.used = false;
                }

                am.pstItems.Add(pst);
                messageLen += 4 + pst.pstLength;
                pstType = stream.readByte();
            }

            subItemType = 0; itemLength = 0; subItemLength = 0;
            // User information item: 0x51 is maximum length, 0x52 implementation class UID and
            // 0x55 implementation version name; other sub-items are skipped by length.
            if (pstType == (byte)PDUTypes.UserInformation)
            {
                am.userinfoType = (byte)PDUTypes.UserInformation;
                stream.skip(1);
                am.userinfoLength = stream.readUshort();
                if (am.userinfoLength > 0)
                {
                    do
                    {
                        subItemType = stream.readByte();
                        stream.skip(1);
                        subItemLength = stream.readUshort();
                        switch (subItemType)
                        {
                            case 0x51:
                                am.maxnumType = 0x51;
                                am.maxnumLength = subItemLength;
                                // The maximum length value is read as 4 bytes regardless of the
                                // sub-item length field.
                                am.maxnum = stream.readUint();
                                break;
                            case 0x52:
                                am.impType = 0x52;
                                am.impLength = subItemLength;
                                am.impUID = stream.readString(am.impLength);
                                break;
                            case 0x55:
                                am.impVersionType = 0x55;
                                am.impVersionLength = subItemLength;
                                am.impVersion = stream.readString(am.impVersionLength);
                                break;
                            default:
                                stream.skip(subItemLength);
                                break;
                        }
                        itemLength += subItemLength + 4;
                    } while (itemLength < am.userinfoLength);
                }
                messageLen += 4 + am.userinfoLength;
            }
            // The parsed request is returned; associateAC uses it to build the acceptance.
            return am;
        }

        /// <summary>
        /// Decodes the association request, records the encoding of every accepted context, and
        /// sends an acceptance echoing the request's application context and AE titles with one
        /// result item per proposed context.
        /// </summary>
        public bool associateAC(uint length)
        {
            // Contexts from an earlier association on this handler are discarded.
            pstContextIds = new Dictionary<byte, PresentationInfo>();

            PDUAssociate am_rq = associateRQ_decoding(length);
            int messageLen = 0;
            for (int i = 0; i < am_rq.pstItems.Count; i++)
            {
                if (am_rq.pstItems[i].used)
                {
                    PresentationInfo info = new PresentationInfo();
                    info.Pid = am_rq.pstItems[i].pstID;
                    info.AbsStr = am_rq.pstItems[i].absStr;
                    info.TsfStr = am_rq.pstItems[i].tsfStr;
                    string tsf = am_rq.pstItems[i].tsfStr;
                    // Resources.acasg means little-endian implicit VR, Resources.isrt
                    // little-endian explicit VR and Resources.eleit big-endian explicit VR; the
                    // shared fields end with the values of the last accepted context.
                    if (tsf == Resources.acasg)
                    {
                        bytOrder = WrappedStream.byteOrder.littleEdition;
                        ExplicitVR = false;
                        info.ByteOrder = WrappedStream.byteOrder.littleEdition;
                        info.ExplicitVR = false;
                    }
                    else if (tsf == Resources.isrt)
                    {
                        bytOrder = WrappedStream.byteOrder.littleEdition;
                        ExplicitVR = true;
                        info.ByteOrder = WrappedStream.byteOrder.littleEdition;
                        info.ExplicitVR = true;
                    }
                    else if (tsf == Resources.eleit)
                    {
                        bytOrder = WrappedStream.byteOrder.bigEdition;
                        ExplicitVR = true;
                        info.ByteOrder = WrappedStream.byteOrder.bigEdition;
                        info.ExplicitVR = true;
                    }
                    // When an ID is proposed twice, the first accepted entry is kept.
                    if (!pstContextIds.ContainsKey(info.Pid))
                        pstContextIds.Add(info.Pid, info);
                    // The current context becomes the last accepted one, until a command arrives
                    // on another context.
                    pstContextId = am_rq.pstItems[i].pstID;
                }
                UI.AddItemToListBox(string.Format(Resources.dg, am_rq.pstItems[i].absStr, am_rq.pstItems[i].tsfStr));
            }

            #region 
            calledAET = am_rq.CalledAE;
            callingAET = am_rq.CallingAE;
            PDUAssociate am = new PDUAssociate();
            am.appType = (byte)PDUTypes.ApplicationContext;
            am.appLength = am_rq.appLength;
            am.appName = am_rq.appName;
            am.pstItems = new List<PstItem>();
            for (int i = 0; i < am_rq.pstItems.Count; i++)
            {
                PstItem pst = new PstItem();
                pst.tsfType = 0x40;
                // Rejected contexts get an empty transfer syntax sub-item.
                if (am_rq.pstItems[i].used)
                {
                    pst.tsfLength = am_rq.pstItems[i].tsfLength;
                    pst.tsfStr = am_rq.pstItems[i].tsfStr;
                }
                else
                {
                    pst.tsfLength = 0;
                    pst.tsfStr = string.Empty;
                }
                pst.pstType = 0x21;
                // Item length is 4 bytes of ID, reserved, result and reserved, plus the 4-byte
                // transfer syntax sub-item header and its text length.
                pst.pstLength = (ushort)(4 + (4 + am_rq.pstItems[i].tsfLength));
                pst.pstID = am_rq.pstItems[i].pstID;
                pst.used = am_rq.pstItems[i].used;
                am.pstItems.Add(pst);
            }
            am.userinfoType = (byte)PDUTypes.UserInformation;
            am.maxnumType = 0x51;
            am.maxnumLength = 0x04;
            // Maximum PDU length offered to the peer: 0x4000, that is 16384 bytes.
            am.maxnum = 0x4000;
            am.impType = 0x52;
            am.impLength = (ushort)Resources.als.Length;
            am.impUID = Resources.als;
            am.impVersionType = 0x55;
            // The version name length is fixed at 11, so Resources.liRi must be 11 characters for
            // the item length to match the bytes written.
            am.impVersionLength = 0x0B;
            am.impVersion = Resources.liRi;
            // 12 covers the three 4-byte sub-item headers; for example 4 + 11 + 20 gives 47.
            am.userinfoLength = (ushort)(12 + am.maxnumLength + am.impVersionLength + am.impLength);

            am.pduType = (byte)PDUTypes.AssociateAC;
            am.ProtocolVersion = am_rq.ProtocolVersion;
            am.CalledAE = am_rq.CalledAE;
            am.CallingAE = am_rq.CallingAE;
            // 68 is the fixed part after the PDU header; each item adds its length plus a 4-byte
            // header.
            am.length = 68 + (am.appLength + 4u) + (am.userinfoLength + 4u);
            for (int i = 0; i < am.pstItems.Count; i++)
            {
                if (am.pstItems[i].used)
                    am.length += (ushort)(am.pstItems[i].pstLength + 4);
                else
                    am.length += 12;
            }
            #endregion
            stream.writeBytes(am.serial());
            UI.AddItemToListBox(string.Format(Resources.aac, callingAET));
            UI.SetStatusTxt(string.Format(Resources.rmtpar, ipStr, callingAET), 1);

            // Returns false so run keeps reading PDUs on the association.
            return false;
        }

        /// <summary>
        /// Parses images from the raw bytes of an image sequence whose items were not decoded,
        /// converting each Pixel Data element it finds and queueing the bitmap for the current film
        /// box.
        /// </summary>
        public void getImgfromStream(byte[] srcData,int imageCount)
        {
            Bitmap[] imgs = new Bitmap[imageCount];
            MemoryStream ms = new MemoryStream(srcData);
            // Starts past the first 8 bytes, a 4-byte item tag and a 4-byte length, so parsing
            // begins at the item's first element.
            ms.Seek(8, SeekOrigin.Begin);
            // readLength tracks the bytes consumed so parsing stops at the end of srcData; it
            // counts the 8 skipped bytes.
            int readLength = 8;
            WrappedStream pdv_stream = new WrappedStream(ms, bytOrder);
            int row = 0; int col = 0; int bitsAllocated = 0; int bitsStored = 0; short highBit = 0; uint count = 0;
            int planarConfig = 1;
            int samplesPerPixel = 0;
            bool signedPixels=false;
            while (true)
            {
                DataElement element = readItemHeader(pdv_stream);
                // Elements with a defined length have their value read and counted by serial
                // length; undefined-length headers are counted as 8 bytes with no value.
                if (element.len != 0xffffffff)
                {
                    element.value=pdv_stream.readBytes((int)element.len);
                    readLength += element.getSerialLen();
                }
                else
                    readLength += 8;

                switch (element.tag)
                {
                    case 0x280010:
                        {
                            row = Int32.Parse(element.showValue());
                            break;
                        }
                    case 0x280011:
                        {
                            col = Int32.Parse(element.showValue());
                            break;
                        }
                    case 0x280002:
                        {
                            samplesPerPixel = Int32.Parse(element.showValue());
                            break;
                        }
                    case 0x280004:
                        {
                            if (element.showValue().ToUpper() == Resources.rmag)
                                samplesPerPixel = 3;
                            else
                            {
                                // A photometric interpretation equal to Resources.snugg flips
                                // colorReverse, which carries over from the N-SET call, so two
                                // such images flip it back.
                                if (element.showValue().ToUpper() == Resources.snugg)
                                    colorReverse = !colorReverse;
                                samplesPerPixel = 1;
                            }
                            break;
                        }
                    case 0x280006:
                        {
                            planarConfig = Int32.Parse(element.showValue());
                            break;
                        }
                    case 0x280100:
                        {
                            bitsAllocated = Int32.Parse(element.showValue());
                            break;
                        }
                    case 0x280101:
                        {
                            bitsStored = Int32.Parse(element.showValue());
                            break;
                        }
                    case 0x280102:
                        {
                            highBit = Int16.Parse(element.showValue());
                            break;
                        }
                    case 0x280103:
                        {
                            signedPixels = Int32.Parse(element.showValue()) != 0;
                            break;
                        }
                    case 0x7fe00010:
                        {
                            MemoryStream pixdata = new MemoryStream(element.value);
                            BinaryReader reader = new BinaryReader(pixdata);
                            bool colorSource;
                            // Same conversion as in the image box N-SET, with rescale slope 1 and
                            // intercept 0 passed directly.
                            Bitmap bt = ScpUtil.convertTo8(planarConfig, reader, samplesPerPixel, bytOrder != WrappedStream.byteOrder.bigEdition, signedPixels, highBit, bitsAllocated, bitsStored, 1, 0, 0, 0, col, row, out colorSource);
                            // Every image parsed here goes to the same filmBoxId, in the order it
                            // appears in the bytes.
                            ScpUtil.filmJobList("Set", filmBoxId, null, bt, colorReverse, colorSource);
                            reader.Close();
                            pixdata.Close();
                            UI.AddItemToListBox(Resources.pipr + count);
                            count++;
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
                // The loop ends only by this check, so it relies on the serial lengths adding up
                // to the bytes actually read.
                if (readLength >= srcData.Length)
                    break;
            }
            pdv_stream.close();
        }
    }
}
