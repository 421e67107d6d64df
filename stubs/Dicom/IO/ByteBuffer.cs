// Stand-in for the DICOM toolkit the project imports (namespace Dicom.IO), written from the callers.
using System;
using System.IO;

namespace Dicom.IO
{
    public enum Endian { Little, Big }

    /// <summary>Raw value bytes of an element, in the byte order given by Endian.</summary>
    public class ByteBuffer
    {
        private byte[] data;
        public ByteBuffer(byte[] data) : this(data, Endian.Little) { }
        public ByteBuffer(byte[] data, Endian endian) { this.data = data ?? new byte[0]; Endian = endian; }
        public Endian Endian { get; set; }
        public int Length => data.Length;
        public byte[] ToBytes() => data;
        /// <summary>A reader over the raw bytes, positioned at the start.</summary>
        public BinaryReader Reader => new BinaryReader(new MemoryStream(data, false));
    }
}
