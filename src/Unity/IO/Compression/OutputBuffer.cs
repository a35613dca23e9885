namespace Unity.IO.Compression
{
    using System;

    /// <summary>
    /// Writes bits and bytes into a caller's output array, bits least significant first as deflate packs them.
    /// </summary>
    internal class OutputBuffer
    {
        private byte[] byteBuffer;
        private int pos;
        private uint bitBuf;
        private int bitCount;

        public void UpdateBuffer(byte[] output)
        {
            byteBuffer = output;
            pos = 0;
        }

        public int BytesWritten { get { return pos; } }

        public int FreeBytes { get { return byteBuffer.Length - pos; } }

        // Bits written but not yet stored as a whole byte.
        public int BitsInBuffer { get { return bitCount; } }

        public void WriteBits(int n, uint bits)
        {
            bitBuf |= bits << bitCount;
            bitCount += n;
            while (bitCount >= 8)
            {
                byteBuffer[pos++] = (byte)bitBuf;
                bitBuf >>= 8;
                bitCount -= 8;
            }
        }

        // Pads the pending bits with zeros out to a whole byte.
        public void FlushBits()
        {
            if (bitCount > 0)
            {
                byteBuffer[pos++] = (byte)bitBuf;
            }
            bitBuf = 0;
            bitCount = 0;
        }

        public void WriteUInt16(ushort value)
        {
            byteBuffer[pos++] = (byte)value;
            byteBuffer[pos++] = (byte)(value >> 8);
        }

        public void WriteBytes(byte[] bytes, int offset, int count)
        {
            Array.Copy(bytes, offset, byteBuffer, pos, count);
            pos += count;
        }
    }
}
