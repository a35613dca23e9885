namespace Unity.IO.Compression
{
    /// <summary>
    /// The part of an input array still to be encoded.
    /// </summary>
    internal class DeflateInput
    {
        public byte[] Buffer { get; set; }
        public int StartIndex { get; set; }
        public int Count { get; set; }

        public void ConsumeBytes(int n)
        {
            StartIndex += n;
            Count -= n;
        }
    }
}
