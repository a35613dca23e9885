/*
 * Writes one stored deflate block per call, taking as many input bytes as fit in both the output
 * buffer and the block size limit. GetBlock writes the block header, aligns to a byte boundary,
 * writes the length and its complement through WriteLenNLen, then copies the bytes and consumes
 * them from the input.
 */
namespace Unity.IO.Compression
{
    using System;

    internal class CopyEncoder
    {
		// Stores uncompressed output as deflate blocks (type 0)
		// Max header size = 3 bits padding + 3 bits header + 32 bits (LEN and NLEN)
        // Extra byte for detecting full buffer
        private const int PaddingSize = 5;
		private const int MaxUncompressedBlockSize = 65536;

		public CopyEncoder()
		{
		}

		public void GetBlock(DeflateInput input, OutputBuffer output, bool isFinal)
		{
            int bytes = 0;
            if (input != null)
            {
                // With null input the count stays 0 and an empty block is written; the cap is
                // 65536 - 5 = 65531 bytes.
                bytes = Math.Min(input.Count, output.FreeBytes - PaddingSize - output.BitsInBuffer);
                if (bytes > MaxUncompressedBlockSize - PaddingSize)
                {
                    bytes = MaxUncompressedBlockSize - PaddingSize;
                }
            }

            if (isFinal)
            {
                output.WriteBits(3, 0b001);
            }
            else
            {
                output.WriteBits(3, 0b000);
            }
            // LEN in a stored block must start on a byte boundary, so any bits left after the
            // header are padded out.
            output.FlushBits();

            WriteLenNLen((ushort)bytes, output);

            if (input != null && bytes > 0)
            {
                output.WriteBytes(input.Buffer, input.StartIndex, bytes);
                input.ConsumeBytes(bytes);
            }
        }

		private void WriteLenNLen(ushort len, OutputBuffer output)
		{
            output.WriteUInt16(len);

            // NLEN is the one's complement of LEN: a LEN of 100 (0x0064) gives 0xFF9B.
            output.WriteUInt16((ushort)~len);
        }
	}
}
