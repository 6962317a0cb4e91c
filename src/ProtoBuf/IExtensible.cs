/*
 * IExtensible hands out an IExtension holding extra field data as raw bytes. That data is read and
 * appended through paired Begin and End stream calls.
 */
using System.IO;

namespace ProtoBuf
{
    public interface IExtensible
    {
        IExtension GetExtensionObject(bool createIfMissing);
    }


    public interface IExtension
    {
        Stream BeginAppend();
        void EndAppend(Stream stream, bool commit);
        Stream BeginQuery();
        void EndQuery(Stream stream);
        int GetLength();
    }
}
