/*
 * Checks that CopyEncoder writes DEFLATE stored blocks. Each block is a header byte holding the
 * final flag, then LEN and its ones' complement NLEN as little-endian 16-bit values, then the raw
 * bytes. The output is checked byte by byte and also by inflating it with System.IO.Compression's
 * DeflateStream, which must give back the input exactly.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Unity.IO.Compression;
using Xunit;

public class CopyEncoderTests
{
    static byte[] Data(int count)
    {
        // Gives bytes 0, 7, 14, 21 and so on, wrapping past 255 as the cast drops the high bits: i
        // = 37 gives 259, which is stored as 3.
        return Enumerable.Range(0, count).Select(i => (byte)(i * 7)).ToArray();
    }

    static byte[] Inflate(byte[] deflated, int count)
    {
        // Only the first count bytes are fed to the decoder, so the unused tail of the output
        // array is never read.
        using (MemoryStream result = new MemoryStream())
        using (DeflateStream inflate = new DeflateStream(new MemoryStream(deflated, 0, count), CompressionMode.Decompress))
        {
            inflate.CopyTo(result);
            return result.ToArray();
        }
    }

    [Fact]
    public void Writes_stored_blocks_with_header_bits_len_nlen_and_data()
    {
        byte[] data = Data(10);
        DeflateInput input = new DeflateInput { Buffer = data, StartIndex = 0, Count = 4 };
        OutputBuffer output = new OutputBuffer();
        byte[] block = new byte[100];
        output.UpdateBuffer(block);
        CopyEncoder encoder = new CopyEncoder();
        encoder.GetBlock(input, output, false);
        // The first block is not final: header byte 0, LEN 4 as 04 00, NLEN 0xFFFF minus 4 as FB
        // FF, then the data 0, 7, 14, 21.
        Assert.Equal(new byte[] { 0, 4, 0, 0xFB, 0xFF, 0, 7, 14, 21 }, block.Take(9));
        // The first call consumed all 4 bytes, leaving Count at 0 and StartIndex at 4, so adding 6
        // offers bytes 4 to 9.
        input.Count += 6;
        encoder.GetBlock(input, output, true);
        Assert.Equal(new byte[] { 1, 6, 0, 0xF9, 0xFF }, block.Skip(9).Take(5));
        Assert.Equal(0, input.Count);
        Assert.Equal(data, Inflate(block, output.BytesWritten));
    }

    [Fact]
    public void Caps_a_block_below_65536_bytes_and_to_the_free_output()
    {
        byte[] data = Data(70000);
        DeflateInput input = new DeflateInput { Buffer = data, StartIndex = 0, Count = data.Length };
        OutputBuffer output = new OutputBuffer();
        byte[] block = new byte[80000];
        output.UpdateBuffer(block);
        CopyEncoder encoder = new CopyEncoder();
        encoder.GetBlock(input, output, false);
        // With 70000 bytes in and 80000 bytes free, the first block's LEN, read little-endian from
        // bytes 1 and 2, is 65531. The final call then writes the other 4469.
        Assert.Equal(65536 - 5, BitConverter.ToUInt16(block, 1));
        encoder.GetBlock(input, output, true);
        Assert.Equal(data, Inflate(block, output.BytesWritten));

        input = new DeflateInput { Buffer = data, StartIndex = 0, Count = 100 };
        // A 20-byte output fits the 5 header bytes plus 15 data bytes, so only 15 of the 100 input
        // bytes are taken.
        output.UpdateBuffer(new byte[20]);
        encoder.GetBlock(input, output, true);
        Assert.Equal(15, input.StartIndex);
        Assert.Equal(20, output.BytesWritten);
    }
}
