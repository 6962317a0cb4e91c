/*
 * Holds the bytes FileSegment.GetBuffer read from its file.
 */
namespace Sellelio.Unity.Net.IO
{
    public class ByteBuffer
    {
        public byte[] Data;

        public ByteBuffer(byte[] data)
        {
            Data = data;
        }
    }
}
