using System;
using System.Linq;
using System.Text;
using System.Net.Sockets;
using System.IO;

namespace NewScp.OldEngine
{
    /// <summary>
    /// Reads and writes primitive values on one underlying stream, swapping bytes when byteorder is
    /// bigEdition so the wire order matches. Reads advance the private position counter; writes
    /// never do.
    /// </summary>
    class WrappedStream
    {
        int position = 0;
        NetworkStream stream;
        /// <summary>
        /// 流
        /// </summary>
        BinaryReader br;
        BinaryWriter bw;
        public enum byteOrder {
           littleEdition,
           bigEdition
        }

        /// <summary>
        /// Defaults to big-endian; only the constructors taking a byteOrder argument change it.
        /// </summary>
        public byteOrder byteorder = byteOrder.bigEdition;
        public WrappedStream(NetworkStream _stream) {
            position = 0;
            this.stream = _stream;
            br = new BinaryReader(_stream);
            bw = new BinaryWriter(_stream);
            position = 0;
        }
        /// <summary>
        /// Only the two NetworkStream constructors store the stream, so canRead and dump throw
        /// NullReferenceException for objects built on any other stream.
        /// </summary>
        public WrappedStream(NetworkStream _stream,byteOrder _order)
        {
            position = 0;
            this.stream = _stream;
            br = new BinaryReader(_stream);

            bw = new BinaryWriter(_stream);
            this.byteorder = _order;
            position = 0;
        }
        public WrappedStream(MemoryStream _stream) {
            position = 0;
            br = new BinaryReader(_stream);

            bw = new BinaryWriter(_stream);
            position = 0;
        }
        public WrappedStream(MemoryStream _stream, byteOrder _order)
        {
            position = 0;
            br = new BinaryReader(_stream);

            bw = new BinaryWriter(_stream);
            this.byteorder = _order;
            position = 0;
        }

        public WrappedStream(FileStream _stream, byteOrder _order)
        {
            position = 0;
            br = new BinaryReader(_stream);

            bw = new BinaryWriter(_stream);
            this.byteorder = _order;
            position = 0;
        }
        /// <summary>
        /// 跳转
        /// </summary>
        /// <param name="offset"></param>
        /// <param name="origin"></param>
        /// <returns></returns>
        public long seek(long offset, SeekOrigin origin)
        {
            // Throws when the base stream cannot seek, which is always the case for a
            // NetworkStream.
            if (br.BaseStream.CanSeek)
                return br.BaseStream.Seek(offset, origin);
            else
                throw new System.Exception("无法设置位置");
        }

        /// <summary>
        /// Does nothing on a non-seekable stream, so the position counter is kept as well.
        /// </summary>
        public void resetPosition() {
            if (br.BaseStream.CanSeek) { 
                br.BaseStream.Seek(0, SeekOrigin.Begin);
                position = 0;
            }
        }

        public bool canRead() {

          
            // DataAvailable only reports bytes already buffered, so false does not mean the peer
            // has finished sending.
            return stream.DataAvailable;
        }

        /// <summary>
        /// Returns the base stream position, not the private counter, and returns 0 for a
        /// non-seekable stream.
        /// </summary>
        public long getPosition() {
            if (br.BaseStream.CanSeek)
            {
                return br.BaseStream.Position;
            }
            return 0;
        }
        /*
         * 关闭流
         */
        public void close() {
            // Closing the reader also closes the shared base stream, so the writer and the stream
            // become unusable too.
            br.Close(); bw.Close();
        }
        /// <summary>
        /// 跳过字节
        /// </summary>
        /// <param name="count">字节数</param>
        public void skip(int count){
            // ReadBytes may return fewer than count bytes at end of stream, but the counter still
            // advances by the full count.
            br.ReadBytes(count);
            position += count;
        }
        /// <summary>
        ///  //写入填充字节
        /// </summary>
        /// <param name="count"></param>
        public void skip_write(int count)
        {
            // Writes count zero bytes. A count of 0 writes nothing.
            byte[] _val = new byte[count];
            writeBytes(_val);
        }
        /// <summary>
        /// 读取16位无符号整数
        /// </summary>
        /// <returns></returns>
        public ushort readUshort() {
            byte[] _val = br.ReadBytes(2);
            position += 2;
            if (byteorder == byteOrder.bigEdition)
            {
                // BitConverter uses the host order, little-endian on Windows, so big-endian input
                // is reversed first. For example, bytes 01 02 give 0x0102.
                Array.Reverse(_val);
            }

            
            // A short read of fewer than 2 bytes at end of stream makes ToUInt16 throw
            // ArgumentException.
            return BitConverter.ToUInt16(_val, 0);
        }
        /// <summary>
        /// 写16位无符号整数
        /// </summary>
        /// <param name="val"></param>
        public void writeUshort(ushort val) {
            byte[] _val = BitConverter.GetBytes(val);
            if (byteorder == byteOrder.bigEdition)
            {
                // GetBytes returns the host order, so the bytes are reversed to send the high byte
                // first.
                Array.Reverse(_val, 0, 2);
            }
            bw.Write(_val,0, 2);
        }

        /// <summary>
        /// 读取16位整数
        /// </summary>
        /// <returns></returns>
        public short readShort()
        {
            byte[] _val = br.ReadBytes(2);
            position += 2;
            if (byteorder == byteOrder.bigEdition)
            {
                Array.Reverse(_val);
            }

            return BitConverter.ToInt16(_val, 0);
        }

        /// <summary>
        /// 写入16位整数
        /// </summary>
        /// <param name="val"></param>
        public void writeShort(short val)
        {
            byte[] _val = BitConverter.GetBytes(val);
            if (byteorder == byteOrder.bigEdition)
            {
                Array.Reverse(_val, 0, 2);
            }
            bw.Write(_val, 0, 2);
        }
        /// <summary>
        /// 读取32位无符号整数
        /// </summary>
        /// <returns></returns>
        public uint readUint()
        {
            byte[] _val = br.ReadBytes(4);
            position += 4;
            if (byteorder == byteOrder.bigEdition)
            {
                Array.Reverse(_val);
            }
            return BitConverter.ToUInt32(_val, 0);

        }
        /// <summary>
        /// 写32位无符号整数
        /// </summary>
        /// <param name="val"></param>
        public void writeUint(uint val)
        {
            byte[] _val = BitConverter.GetBytes(val);
            if (byteorder == byteOrder.bigEdition)
            {
                Array.Reverse(_val, 0, 4);
            }
            bw.Write(_val, 0, 4);
        }

        /// <summary>
        /// 读取32位整数
        /// </summary>
        /// <returns></returns>
        public int readInt()
        {
            byte[] _val = br.ReadBytes(4);
            position += 4;
            if (byteorder == byteOrder.bigEdition)
            {
                Array.Reverse(_val);
            }

            return BitConverter.ToInt32(_val, 0);
        }

        /// <summary>
        /// 写入32位整数
        /// </summary>
        /// <param name="val"></param>
        public void writeInt(int val)
        {
            byte[] _val = BitConverter.GetBytes(val);
            if (byteorder == byteOrder.bigEdition)
            {
                Array.Reverse(_val, 0, 4);
            }
            bw.Write(_val, 0, 4);
        }
        /// <summary>
        /// 读取float
        /// </summary>
        /// <returns></returns>
        public float readSingle()
        {
            byte[] _val = br.ReadBytes(4);
            position += 4;
            if (byteorder == byteOrder.bigEdition)
            {
                Array.Reverse(_val);
            }

            return BitConverter.ToSingle(_val, 0);
        }
        /// <summary>
        /// 写入float类型
        /// </summary>
        /// <param name="val"></param>
        public void writeSingle(float val)
        {
            byte[] _val = BitConverter.GetBytes(val);
            if (byteorder == byteOrder.bigEdition)
            {
                Array.Reverse(_val, 0, 4);
            }
            bw.Write(_val, 0, 4);
        }
        /// <summary>
        /// 读取double
        /// </summary>
        /// <returns></returns>
        public double readDouble()
        {
            byte[] _val = br.ReadBytes(8);
            position += 8;
            if (byteorder == byteOrder.bigEdition)
            {
                Array.Reverse(_val);
            }

            return BitConverter.ToDouble(_val, 0);
        }

        /// <summary>
        /// 写入double
        /// </summary>
        /// <param name="val"></param>
        public void writeDouble(double val)
        {
            byte[] _val = BitConverter.GetBytes(val);
            if (byteorder == byteOrder.bigEdition)
            {
                Array.Reverse(_val, 0, 8);
            }
            bw.Write(_val, 0, 8);
        }
        /// <summary>
        /// 读取字节
        /// </summary>
        /// <returns></returns>
        public byte readByte()
        {
            // Throws EndOfStreamException at end of stream, unlike ReadBytes, which returns a
            // short array.
            byte _val = br.ReadByte();
            position += 1;
            return _val;
        }
        /// <summary>
        /// 写入字节
        /// </summary>
        /// <param name="val"></param>
        public void writeByte(byte val)
        {
            bw.Write(val);
        }
        /// <summary>
        /// 读取 数组
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        public byte[] readBytes(int count)
        {
            byte[] _val = br.ReadBytes(count);
            position += count;
            return _val;
        }
        /// <summary>
        /// 写入所有字节
        /// </summary>
        /// <param name="val"></param>
        public void writeBytes(byte[] val)
        {
            bw.Write(val,0, val.Length);
        }
        /// <summary>
        /// 写入字节数组
        /// </summary>
        /// <param name="val"></param>
        public void writeBytes(byte[] val,int offset,int length)
        {
            bw.Write(val, offset, length);
        }
        /// <summary>
        /// 读取ascii字符串
        /// </summary>
        /// <returns></returns>
        public string readString(int count)
        {
            // Zero or a negative count returns an empty string without reading.
            if (count <= 0) return "";
            byte[] _val = new byte[count];
            // Read may return fewer bytes than requested, so only the _got bytes received are
            // decoded and counted.
            int _got = br.Read(_val, 0, count);
            position += _got;
            // Every NUL is removed, not only trailing padding, so a NUL-padded field comes back at
            // its text length.
            return Encoding.GetEncoding("ascii").GetString(_val, 0, _got).Replace("\0", "");


        }
        /// <summary>
        /// 读取一个dicom标签
        /// </summary>
        /// <returns>大小端 已经处理过了 返回的是标准的 DICOM标签(高16位 组号  低16位 元素号) 读取Ushort组号高16位  读取Ushort元素号 低16位  拼接即可</returns>
        public uint readTag()
        {
            byte[] _val = br.ReadBytes(4);
            // A read of fewer than 4 bytes means end of stream, and uint.MaxValue reports it.
            if (_val.Length < 4) return uint.MaxValue;
            if (byteorder == byteOrder.littleEdition)
            {
                Array.Reverse(_val, 0, 2);
                Array.Reverse(_val, 2, 2);
            }

            // Little endian: the two per-half reversals plus this full reversal leave the bytes in
            // host little-endian layout, with the group in the high 16 bits; big endian needs only
            // the full reversal.
            Array.Reverse(_val);
            position += 4;
            return BitConverter.ToUInt32(_val, 0);


        }
        public byte[] dump(int n)
        {
            byte[] _buffer = new byte[n];
            // Reads straight from the NetworkStream, bypassing the reader's buffer and the
            // position counter. Read may fill fewer than n bytes, so it is repeated until all n
            // are in; only an end of stream leaves the rest zero.
            int got = 0, c;
            while (got < n && (c = stream.Read(_buffer, got, n - got)) > 0) got += c;
            return _buffer;
        }
        /// <summary>
        /// 写入dicom标签
        /// </summary>
        /// <param name="tag"></param>
        public void writeTag(uint tag)
        {
            // Reversing the host little-endian bytes puts the tag out big-endian, for example
            // 0x00080016 becomes 00 08 00 16; little endian then swaps each half, 08 00 16 00,
            // the group/element layout readTag expects.
            byte[] _val = BitConverter.GetBytes(tag);
            Array.Reverse(_val);
            if (byteorder == byteOrder.littleEdition)
            {
                Array.Reverse(_val, 0, 2);
                Array.Reverse(_val, 2, 2);
            }
            writeBytes(_val);

        }
        /// <summary>
        /// 写入字符串
        /// </summary>
        /// <param name="str"></param>
        /// <param name="length"></param>
        public void writeString(string str,int length)
        {
            //不允许溢出
            if (length == 0)
            {
                writeBytes(Encoding.GetEncoding("ascii").GetBytes(str));

                return;
            }
            byte[] buffer = new byte[length];
            byte[] _text = Encoding.GetEncoding("ascii").GetBytes(str);
            // Copies up to length bytes of text and zero-pads the rest. For example, "AB" with
            // length 4 gives 41 42 00 00, and longer text is cut off.
            for (int i = 0; i < buffer.Length; i++)
            {
                if (i + 1 > _text.Length)
                {
                    buffer[i] = 0;
                    continue;
                }
                else
                {
                    buffer[i] = _text[i];

                }
            }
            bw.Write(buffer, 0, length);
        }


    }
}
