/*
 * Builds the byte forms of DICOM network messages: an association PDU, a data-transfer PDU and the
 * data elements inside it, with helpers that turn element values to and from text and name tags. A
 * DataElement gets its VR and fixed length from its tag setter, its value bytes from setValue
 * through Tags.VFencoding, and its bytes from serial, which sizes its buffer with getSerialLen and
 * recurses into child items. PDVset.serial writes a six-byte PDU header and the item header, then
 * appends each element's serial output in the order of the dictionary's keys. PDUAssociate.serial
 * writes its fields in a fixed order into a stream sized from its length field. Tags keeps a
 * static table, built by reflection once, that maps tag values back to names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using Dicom;
using NewScp.Model;

namespace NewScp.OldEngine
{
    /// <summary>
    /// Association PDU as a flat set of fields; each sub-item carries its own type and length,
    /// which serial writes as given and does not compute.
    /// </summary>
    struct PDUAssociate
    {
        public byte pduType;
        public UInt32 length;
        public UInt16 ProtocolVersion;
        public string CalledAE;
        public string CallingAE;
        public byte appType;
        public UInt16 appLength; //应用上下文长度
        public string appName; //应用上下文
        /// <summary>
        /// Only items whose used flag is set write their transfer syntax; the others are written
        /// with a fixed body in serial.
        /// </summary>
        public IList<PstItem> pstItems;
        public byte userinfoType;
        public UInt16 userinfoLength;
        public byte maxnumType;
        public UInt16 maxnumLength;
        public UInt32 maxnum; //最大pdu长度
        public byte impType;
        public UInt16 impLength;
        public string impUID; //implementation class UID
        public byte impVersionType;
        public UInt16 impVersionLength;
        public string impVersion; //implementation Version Name

        /// <summary>
        /// Writes the PDU in field order: type, a reserved byte, the 4-byte length, protocol
        /// version, two reserved bytes, both AE titles in 16-byte fields, 32 reserved bytes, then
        /// the application context, presentation contexts and user information sub-items.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] serial()
        {
            // A length of 0 returns null, not an empty array.
            if (this.length == 0)
                return null;
            // The six extra bytes are the type byte, the reserved byte and the 4-byte length
            // field, which the length itself does not count.
            MemoryStream outS = new MemoryStream((int)length + 6);
            WrappedStream buf = new WrappedStream(outS);

            buf.writeByte(pduType);
            buf.skip_write(1);
            buf.writeUint(length);
            buf.writeUshort(ProtocolVersion);
            buf.skip_write(2);
            buf.writeString(CalledAE, 16);
            buf.writeString(CallingAE, 16);
            buf.skip_write(32);

            buf.writeByte(appType);
            buf.skip_write(1);
            buf.writeUshort(appLength);
            buf.writeString(appName, 0);

            // Every item in pstItems is written, used or not; only the body differs.
            for (int i = 0; i < pstItems.Count; i++)
            {
                if (pstItems[i].used)
                {
                    buf.writeByte(pstItems[i].pstType);
                    buf.skip_write(1);
                    buf.writeUshort(pstItems[i].pstLength);
                    buf.writeByte(pstItems[i].pstID);
                    buf.skip_write(3);

                    buf.writeByte(pstItems[i].tsfType);
                    buf.skip_write(1);
                    if (pstItems[i].used)
                        buf.writeUshort(pstItems[i].tsfLength);
                    else
                        buf.writeUshort(0);
                    if (pstItems[i].used)
                        buf.writeString(pstItems[i].tsfStr, 0);

                }
                else
                {
                    buf.writeByte(pstItems[i].pstType);
                    buf.skip_write(1);
                    // The item length 8 matches the bytes written after it: the ID (1), three
                    // bytes and a four-byte sub-item header (4).
                    buf.writeUshort(8);
                    buf.writeByte(pstItems[i].pstID);
                    buf.writeBytes(new byte[3] { 0, 4, 0 });
                    buf.writeBytes(new byte[4] { 64, 0, 0, 0 });
                }
            }
            buf.writeByte(userinfoType);
            buf.skip_write(1);
            buf.writeUshort(userinfoLength);
            buf.writeByte(maxnumType);
            buf.skip_write(1);
            buf.writeUshort(maxnumLength);
            buf.writeUint(maxnum);
            buf.writeByte(impType);
            buf.skip_write(1);
            buf.writeUshort(impLength);
            buf.writeString(impUID, 0);
            buf.writeByte(impVersionType);
            buf.skip_write(1);
            buf.writeUshort(impVersionLength);
            buf.writeString(impVersion, 0);

            outS.Flush();
            // GetBuffer hands back the stream's internal array, so the result has the capacity
            // length + 6 as long as the writes fit in it.
            byte[] res = outS.GetBuffer();
            buf.close();
            outS.Close();
            return res;
        }
    }


    /// <summary>
    /// Data-transfer PDU holding a single item of one presentation context, whose elements are
    /// written in key order.
    /// </summary>
    struct PDVset
    {
        public byte pduType;
        /// <summary>
        /// pduLen and itemLen are written as given; serial does not derive them from the elements.
        /// </summary>
        public UInt32 pduLen;
        public UInt32 itemLen;
        public byte contextID;
        public byte msgControlHeader; //command of dataset
        /// <summary>
        /// SortedDictionary enumerates by ascending key, which fixes the order the elements go out
        /// in.
        /// </summary>
        public SortedDictionary<uint, DataElement> elements;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] serial()
        {
            // A zero PDU or item length returns null, so both must be set before serialising.
            if (this.pduLen == 0 || this.itemLen == 0)
                return null;
            MemoryStream outS = new MemoryStream((int)pduLen + 6);
            WrappedStream buf = new WrappedStream(outS);

            // The type byte is always written as DataTransfer (4), whatever pduType holds.
            buf.writeByte((byte)PDUTypes.DataTransfer);
            buf.skip_write(1);
            buf.writeUint(pduLen);
            buf.writeUint(itemLen);
            buf.writeByte(contextID);
            buf.writeByte(msgControlHeader);

            // Each element brings its own byte order and VR mode from its fields; nothing here
            // makes them agree.
            foreach (DataElement e in this.elements.Values)
            {
                buf.writeBytes(e.serial());
            }

            outS.Flush();
            // Only the written bytes are copied out, not the stream's whole internal buffer.
            byte[] res = new byte[outS.Length];
            Array.Copy(outS.GetBuffer(), res, outS.Length);
            buf.close();
            outS.Close();
            return res;
        }
    }

    /// <summary>
    /// One data element, either a plain value or a container of child elements. As a struct, an
    /// element read from items or from a dictionary is a copy, so setValue on it does not change
    /// the stored entry.
    /// </summary>
    struct DataElement
    {
        /// <summary>
        /// Writing _tag directly skips the VR and length lookup that the tag setter does.
        /// </summary>
        public uint _tag;

        public uint tag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._tag;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._tag = value;
                // Setting the tag derives the VR, so the tag is set before setValue, which depends
                // on VR and len.
                this.VR = VRs.GetVR(value);
                uint retLen = VRs.getLen(this.VR);
                // A VR with a fixed size gives that size as len; for a VR with no fixed size
                // (getLen returning 0), len keeps its earlier value.
                if (retLen != 0) this.len = retLen;
            }
        }
        public WrappedStream.byteOrder bytOrder;
        public bool explicitVR;
        public UInt16 VR;
        /// <summary>
        /// Length of the value before padding to even; serial rounds it up.
        /// </summary>
        public UInt32 len;
        public byte[] value;
        /// <summary>
        /// Child elements, read only when haveItems is true.
        /// </summary>
        public IList<DataElement> items;

        /// <summary>
        /// When true, value is ignored by showValue, setValue and serial.
        /// </summary>
        public bool haveItems;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public String showValue()
        {
            // A container has no text value of its own, so null is returned; so is it for an
            // element whose value is not set.
            if (this.haveItems) return null;

            if (this.value != null) return Tags.VFdecoding(VR, value, bytOrder);

            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setValue(String valStr)
        {
            if (this.haveItems) return;

            // A string VR takes its length from the text: "ABC" gives len 3, and the value is then
            // cut or padded to 3 bytes.
            if (VRs.IsStringValue(VR))
            {
                this.len = (uint)valStr.Length;
                this.value = Tags.VFencoding(VR, valStr, bytOrder, len);
            }
            else if (this.len != 0)
                this.value = Tags.VFencoding(VR, valStr, bytOrder, this.len);
            else
            {
                // With neither a string VR nor a fixed length, the encoded bytes are stored as
                // they come, and len is left as it was.
                this.value = Tags.VFencoding(VR, valStr, bytOrder);
                if (VRs.IsStringValue(VR))
                    this.len = (uint)this.value.Length;
            }

        }

        /// <summary>
        /// Serialises this element, children included, into a new array of exactly the written
        /// size.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Byte[] serial()
        {
            MemoryStream data_serial = new MemoryStream();
            serial(this, data_serial);
            byte[] res = new byte[data_serial.Length];
            Array.Copy(data_serial.GetBuffer(), res, res.Length);
            data_serial.Close();
            return res;
        }

        /// <summary>
        /// VR in IsLengthField16Bit below is the receiver's, not element's; every call in this file
        /// passes the receiver itself as element, so the two are the same.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void serial(DataElement element, MemoryStream data_serial)
        {
            // The group goes first and then the element, each in the element's byte order:
            // 0x00100020 becomes 10 00 20 00 in little endian, 00 10 00 20 in big endian.
            bool be = element.bytOrder == WrappedStream.byteOrder.bigEdition;
            // A container writes its header, each child in turn and then a delimiter, with no
            // length to fill in afterwards.
            if (element.haveItems)
            {
                data_serial.WriteByte((byte)(element._tag >> (be ? 24 : 16)));
                data_serial.WriteByte((byte)(element._tag >> (be ? 16 : 24)));
                data_serial.WriteByte((byte)(element._tag >> (be ? 8 : 0)));
                data_serial.WriteByte((byte)(element._tag >> (be ? 0 : 8)));
                // An element with items gets the undefined length 0xFFFFFFFF, after "SQ" and two
                // reserved bytes for a sequence in explicit VR. Its end is marked by the delimiter
                // written after the children.
                if (element.explicitVR && element.VR == VRs.SQ)
                    data_serial.Write(new byte[] { 0x53, 0x51, 0, 0 }, 0, 4);
                data_serial.WriteByte(0xff);
                data_serial.WriteByte(0xff);
                data_serial.WriteByte(0xff);
                data_serial.WriteByte(0xff);
                foreach (DataElement e in element.items)
                {
                    e.serial(e, data_serial);
                }
                // A sequence ends with the sequence delimiter (FFFE,E0DD), any other container
                // with the item delimiter (FFFE,E00D); both carry a zero 4-byte length.
                uint end = element.VR == VRs.SQ ? 0xfffee0ddu : 0xfffee00du;
                data_serial.WriteByte((byte)(end >> (be ? 24 : 16)));
                data_serial.WriteByte((byte)(end >> (be ? 16 : 24)));
                data_serial.WriteByte((byte)(end >> (be ? 8 : 0)));
                data_serial.WriteByte((byte)(end >> (be ? 0 : 8)));
                data_serial.WriteByte(0x00);
                data_serial.WriteByte(0x00);
                data_serial.WriteByte(0x00);
                data_serial.WriteByte(0x00);
            }
            else
            {
                // The buffer is sized by getSerialLen, which pads to an even count; an odd value
                // leaves its last byte as the array's zero. An explicit VR value of 3 bytes with
                // an 8-byte header gives 11, rounded to 12, with a length field of 4.
                byte[] data = new byte[element.getSerialLen()];
                uint value_field_len = element.len;

                if (value_field_len % 2 != 0) value_field_len += 1;

                // SQ without items still gets the undefined length 0xFFFFFFFF in its length field.
                if (element.VR == VRs.SQ)
                    value_field_len = 0xffffffff;

                data[0] = (byte)(element._tag >> (be ? 24 : 16));
                data[1] = (byte)(element._tag >> (be ? 16 : 24));
                data[2] = (byte)(element._tag >> (be ? 8 : 0));
                data[3] = (byte)(element._tag >> (be ? 0 : 8));

                if (element.explicitVR)
                {
                    // The VR's two characters, "SQ" as 53 51.
                    data[4] = (byte)(element.VR >> 8);
                    data[5] = (byte)element.VR;

                    // The short form: tag, VR and a 2-byte length at bytes 6..7, then the value
                    // from byte 8.
                    if (VRs.IsLengthField16Bit(VR))
                    {
                        if (element.bytOrder == WrappedStream.byteOrder.littleEdition)
                        {
                            data[6] = (byte)((value_field_len & 0xff) >> 0);
                            data[7] = (byte)((value_field_len & 0xff00) >> 8);
                        }
                        else
                        {
                            data[6] = (byte)((value_field_len & 0xff00) >> 8);
                            data[7] = (byte)((value_field_len & 0xff) >> 0);
                        }
                        for (int i = 0; i < element.value.Length; i++)
                            data[8 + i] = element.value[i];
                    }
                    else
                    {

                        // Bytes 6..7 stay zero (reserved); the 4-byte length is at 8..11.
                        if (element.bytOrder == WrappedStream.byteOrder.bigEdition)
                        {
                            data[8] = (byte)((value_field_len & 0xff000000) >> 24);
                            data[9] = (byte)((value_field_len & 0xff0000) >> 16);
                            data[10] = (byte)((value_field_len & 0xff00) >> 8);
                            data[11] = (byte)((value_field_len & 0xff) >> 0);
                        }
                        else
                        {
                            data[8] = (byte)((value_field_len & 0xff) >> 0);
                            data[9] = (byte)((value_field_len & 0xff00) >> 8);
                            data[10] = (byte)((value_field_len & 0xff0000) >> 16);
                            data[11] = (byte)((value_field_len & 0xff000000) >> 24);
                        }
                        if (element.value == null)
                            throw new Exception(string.Format(Res.getStrByText("valueofele"), Tags.ToHexString(element.tag)));
                        for (int i = 0; i < element.value.Length; i++)
                            data[12 + i] = element.value[i];
                    }
                }
                else
                {

                    // Implicit VR: tag, then a 4-byte length at bytes 4..7, then the value from
                    // byte 8.
                    if (element.bytOrder == WrappedStream.byteOrder.bigEdition)
                    {
                        data[4] = (byte)((value_field_len & 0xff000000) >> 24);
                        data[5] = (byte)((value_field_len & 0xff0000) >> 16);
                        data[6] = (byte)((value_field_len & 0xff00) >> 8);
                        data[7] = (byte)((value_field_len & 0xff) >> 0);
                    }
                    else
                    {
                        data[4] = (byte)((value_field_len & 0xff) >> 0);
                        data[5] = (byte)((value_field_len & 0xff00) >> 8);
                        data[6] = (byte)((value_field_len & 0xff0000) >> 16);
                        data[7] = (byte)((value_field_len & 0xff000000) >> 24);
                    }
                    if (element.value == null)
                        throw new Exception(string.Format(Res.getStrByText("valueofele"), Tags.ToHexString(element.tag)));
                    for (int i = 0; i < element.value.Length; i++)
                    {
                        data[8 + i] = element.value[i];
                    }
                }
                // Bytes not filled by tag, VR, length or value stay zero, which also covers the
                // reserved bytes and the even padding.
                data_serial.Write(data, 0, data.Length);
            }
        }


        ///<remarks>被递归调用的内部方法</remarks>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void getSerialLen_item(DataElement element, ref int len)
        {
            // A container counts its header, each child recursively and 8 bytes for the delimiter.
            // For an explicit VR SQ holding one item with one 2-byte US value, this gives 12 + (8
            // + 10 + 8) + 8 = 46.
            if (element.haveItems)
            {
                len += element.getHeaderLen();
                //item里面的一个element
                foreach (DataElement e in element.items) getSerialLen_item(e, ref len);
                //序列类型的element的结束字节
                len += 8;
            }
            else
            {
                // The count uses value.Length, not len, so the two must agree for the buffer in
                // serial to fit.
                if (element.value != null) len += (element.getHeaderLen() + element.value.Length);
                else len += element.getHeaderLen();
            }
            //be padded to make the element length even
            if (len % 2 != 0)
                len += 1;
        }

        ///<returns>返回element和子element占用的长度</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int getSerialLen()
        {
            // Starts at zero and lets getSerialLen_item add this element and all its descendants.
            int len = 0;
            getSerialLen_item(this, ref len);
            return len;
        }

        ///<returns>返回element的头长度(即除了值域的长度)</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int getHeaderLen()
        {
            // Header size only, without the value: 8 or 12 bytes by the rules below.
            int len = 0;
            int subLenOfVR = 0;

            if (this.explicitVR)
            {
                // Item and delimiter tags carry no VR, so their header is 8 bytes: tag plus a
                // 4-byte length. The long-form VRs listed take 12 bytes: tag, VR, 2 reserved bytes
                // and a 4-byte length; the others 8: tag, VR and a 2-byte length.
                if (this.tag == 0xfffee000 || this.tag == 0xfffee00d || this.tag == 0xfffee0dd)//Item or Item Delimitation or Sequence Delimitation Item
                    len = 8;
                else if (this.VR == VRs.OB || this.VR == VRs.OW || this.VR == VRs.OF || this.VR == VRs.UT || this.VR == VRs.SQ || this.VR == VRs.UN)
                    len = 12 + subLenOfVR;
                else
                    len = 8 + subLenOfVR; ;
            }
            else
            {
                // Implicit VR headers are always tag plus a 4-byte length.
                len = 8 + subLenOfVR;
            }
            return len;
        }
    }


    /// <summary>
    /// Static helpers for tag names and value text; the private constructor keeps it from being
    /// instantiated.
    /// </summary>
    class Tags
    {


        /// <summary>
        /// Builds the reverse table from value to name out of the class's public static fields.
        /// </summary>
        static Tags()
        {
            s_dict = new Hashtable(1853);
            FieldInfo[] fs = typeof(Tags).GetFields(BindingFlags.Static | BindingFlags.Public);

            foreach (FieldInfo f in fs)
            {
                string name = f.Name;
                // The cast throws for a public static field that is not a UInt32, and Add below
                // throws when two fields share a value; either failure surfaces as a
                // TypeInitializationException on the first use of Tags.
                UInt32 val = (UInt32)f.GetValue(null);
                s_dict.Add(val, name);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Tags()
        {
        }

        /// <summary>
        /// Turns value bytes into display text by VR. A string VR is decoded with Encoding.Default;
        /// numbers are read with BitConverter; other VRs come out as hex pairs such as "01-0A-FF".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string VFdecoding(ushort VR, byte[] VF, WrappedStream.byteOrder byteorder)
        {
            string buf = string.Empty;

            // After decoding, the resource string "forsub" is removed and the text trimmed, as for
            // every path.
            if (VRs.IsStringValue(VR))
            {
                buf = Encoding.Default.GetString(VF);
                return buf.Replace(Res.getStrByText("forsub"), "").Trim();
            }
            switch (VR)
            {
                case VRs.SS: // System.Int16
                    // BitConverter reads in the machine's order, so a big-endian value is reversed
                    // first to match a little-endian machine. Array.Reverse works on the caller's
                    // array, which is left reversed after the call.
                    if (byteorder == WrappedStream.byteOrder.bigEdition) Array.Reverse(VF);
                    buf = BitConverter.ToInt16(VF, 0).ToString();
                    break;
                case VRs.SL: // System.Int32
                    if (byteorder == WrappedStream.byteOrder.bigEdition) Array.Reverse(VF);
                    buf = BitConverter.ToInt32(VF, 0).ToString();
                    break;
                case VRs.US: // System.UInt16
                    if (byteorder == WrappedStream.byteOrder.bigEdition) Array.Reverse(VF);
                    buf = BitConverter.ToUInt16(VF, 0).ToString();
                    break;
                case VRs.UL: // System.UInt32
                    if (byteorder == WrappedStream.byteOrder.bigEdition) Array.Reverse(VF);
                    buf = BitConverter.ToUInt32(VF, 0).ToString();
                    break;
                // AT is read as one UInt16 from the first two bytes.
                case VRs.AT:
                    if (byteorder == WrappedStream.byteOrder.bigEdition) Array.Reverse(VF);
                    buf = BitConverter.ToUInt16(VF, 0).ToString();
                    break;
                case VRs.FL:
                    if (byteorder == WrappedStream.byteOrder.bigEdition) Array.Reverse(VF);
                    buf = BitConverter.ToSingle(VF, 0).ToString();
                    break;
                case VRs.FD:
                    if (byteorder == WrappedStream.byteOrder.bigEdition) Array.Reverse(VF);
                    buf = BitConverter.ToDouble(VF, 0).ToString();
                    break;
                case VRs.UI:
                    buf = Encoding.Default.GetString(VF);
                    break;
                case VRs.UN:
                    buf = Encoding.Default.GetString(VF);
                    break;
                case VRs.OB:
                    // For the hex-dump cases the whole array is shown, whatever its length.
                    buf = BitConverter.ToString(VF, 0);
                    break;
                case VRs.OW:
                    buf = BitConverter.ToString(VF, 0);
                    break;
                case VRs.OF:
                    buf = BitConverter.ToString(VF, 0);
                    break;
                case VRs.SQ:
                    buf = BitConverter.ToString(VF, 0);
                    break;
                case VRs.CS:
                    buf = BitConverter.ToString(VF, 0);
                    break;
                case VRs.ST:
                    buf = BitConverter.ToString(VF, 0);
                    break;
                case VRs.UT:
                    buf = BitConverter.ToString(VF, 0);
                    break;
                default:
                    buf = BitConverter.ToString(VF, 0);
                    break;
            }
            return buf.Replace(Res.getStrByText("forsub"), "").Trim();
        }

        /// <summary>
        /// Encodes the text and then fits it to exactly len bytes: a shorter result is filled with
        /// the VR's padding byte, a longer one is cut. With len 4 and 2 encoded bytes, bytes 2 and
        /// 3 become padding.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] VFencoding(ushort VR, string VF, WrappedStream.byteOrder byteorder, uint len)
        {
            byte[] padded = new byte[len];
            byte[] buf = VFencoding(VR, VF, byteorder);
            // A text that fails to parse as a number returns null instead of a padded array.
            if (buf == null) return null;
            for (int i = 0; i < padded.Length; i++)
            {
                if (i > buf.Length - 1)
                    padded[i] = VRs.GetPadding(VR);
                else
                    padded[i] = buf[i];
            }
            return padded;
        }

        /// <summary>
        /// Encodes text to value bytes: strings in the encoding named by the "defaultencode"
        /// resource, numbers by parsing and BitConverter, reversed for big-endian output.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] VFencoding(ushort VR, string VF, WrappedStream.byteOrder byteorder)
        {
            byte[] buf = null;
            if (VRs.IsStringValue(VR))
            {
                buf = Encoding.GetEncoding(Res.getStrByText("defaultencode")).GetBytes(VF);
                return buf;
            }
            switch (VR)
            {
                case VRs.SS:
                    short ssVal;
                    // A value that fails to parse leaves buf null, which is returned in either byte
                    // order. Parsing follows the current culture, including its decimal separator.
                    if (short.TryParse(VF, out ssVal))
                        buf = BitConverter.GetBytes(ssVal);
                    if (buf != null && byteorder == WrappedStream.byteOrder.bigEdition)
                        Array.Reverse(buf);
                    break;
                case VRs.US:
                    ushort usVal;
                    if (ushort.TryParse(VF, out usVal))
                        buf = BitConverter.GetBytes(usVal);
                    if (buf != null && byteorder == WrappedStream.byteOrder.bigEdition)
                        Array.Reverse(buf);
                    break;
                case VRs.SL:
                    int slVal;
                    if (int.TryParse(VF, out slVal)) buf = BitConverter.GetBytes(slVal);
                    if (buf != null && byteorder == WrappedStream.byteOrder.bigEdition) Array.Reverse(buf);
                    break;
                case VRs.UL:
                    uint ulVal;
                    if (uint.TryParse(VF, out ulVal))
                        buf = BitConverter.GetBytes(ulVal);
                    if (buf != null && byteorder == WrappedStream.byteOrder.bigEdition)
                        Array.Reverse(buf);
                    break;
                // AT is written as a single UInt16, two bytes.
                case VRs.AT:
                    ushort atVal;
                    if (ushort.TryParse(VF, out atVal))
                        buf = BitConverter.GetBytes(atVal);
                    if (buf != null && byteorder == WrappedStream.byteOrder.bigEdition)
                        Array.Reverse(buf);
                    break;
                case VRs.FL:
                    float flVal;
                    if (float.TryParse(VF, out flVal))
                        buf = BitConverter.GetBytes(flVal);
                    if (buf != null && byteorder == WrappedStream.byteOrder.bigEdition)
                        Array.Reverse(buf);
                    break;
                case VRs.FD:
                    double fdVal;
                    if (double.TryParse(VF, out fdVal))
                        buf = BitConverter.GetBytes(fdVal);
                    if (buf != null && byteorder == WrappedStream.byteOrder.bigEdition)
                        Array.Reverse(buf);
                    break;
                // Any VR not listed is encoded as text, like the string VRs.
                default:
                    buf = Encoding.GetEncoding(Res.getStrByText("defaultencode")).GetBytes(VF);
                    break;
            }
            return buf;
        }

        /// <summary>
        /// Bit 16 is the lowest bit of the group, so an odd group counts as private: 0x00090010 is
        /// private, 0x00100010 is not.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsPrivate(uint tag)
        {
            return ((tag & 0x00010000) != 0);
        }

        /// <summary>
        /// Packs a group and an element into one tag: ValueOf(0x0010, 0x0020) gives 0x00100020.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static uint ValueOf(short grTag, short elTag)
        {
            // The mask keeps a negative element, such as 0xE000 passed as a short, from setting
            // the group bits through sign extension.
            return (UInt32)((grTag << 16) | (elTag & 0xFFFF));
        }

        /// <summary>
        /// Private tags get one fixed name; every other tag is looked up in the table, and one that
        /// is missing throws ArgumentException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetName(uint tag)
        {
            if (IsPrivate(tag)) return Res.getStrByText("privtag");
            // Element 0 of any group is looked up as tag 0, so every group's element 0 shares one
            // name.
            if ((tag & 0x0000FFFF) == 0)
                tag = 0;

            if (s_dict.Contains(tag)) return (string)s_dict[tag];
            throw new System.ArgumentException(Res.getStrByText("tagnotrec") + ToHexStringWithoutTagName(tag));
        }

        /// <summary>
        /// Looks a name up as a public static field of Tags.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static uint GetTag(string name)
        {
            try
            {
                // An unknown name makes GetField return null, and the resulting exception is
                // turned into an ArgumentException with the name in its message.
                return (UInt32)(typeof(Tags).GetField(name, BindingFlags.Static | BindingFlags.Public).GetValue(null));
            }
            catch (Exception e)
            {
                throw new System.ArgumentException(Res.getStrByText("tagrecerr") + name + e.Message);
            }
        }

        /// <summary>
        /// Formats as "(0010,0020) : " plus the name; GetName throws for an unknown tag, so this
        /// does too.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToHexString(uint tag)
        {
            return string.Format("({0:x4},{1:x4})", tag >> 16, tag & 0x0000FFFF) + " : " + GetName(tag);
        }

        /// <summary>
        /// Formats the tag without any table lookup, so it does not throw for an unknown tag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToHexStringWithoutTagName(uint tag)
        {
            return string.Format("({0:x4},{1:x4})", tag >> 16, tag & 0x0000FFFF);
        }

        /// <summary>
        /// Value-to-name table filled once by the static constructor and only read afterwards.
        /// </summary>
        private static Hashtable s_dict;
    }
}
