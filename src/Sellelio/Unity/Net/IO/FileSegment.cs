/*
 * Names a byte range inside a file by path, start offset and length, and reads that range from
 * disk on demand. Each accessor opens a fresh read-only stream through OpenStream, so nothing
 * stays open between calls.
 */
using System;
using System.IO;

namespace Sellelio.Unity.Net.IO
{
    public class FileSegment
    {
        string _fileName;
        long _position;
        long _length;

        public FileSegment(string fileName, long position, long length)
        {
            this.FileName = fileName;
            this.Position = position;
            this.Length = length;
        }

        public string FileName
        {
            get { return _fileName; }
            private set { this._fileName = value; }
        }

        public long Position
        {
            get { return _position; }
            private set { this._position = value; }
        }

        public long Length
        {
            get { return _length; }
            private set { this._length = value; }
        }

        /// <summary>
        /// Opens a new read-only stream positioned at Position; the caller owns it and must dispose
        /// it.
        /// </summary>
        public FileStream OpenStream()
        {
            var stream = File.OpenRead(FileName);
            stream.Seek(Position, SeekOrigin.Begin);
            return stream;
        }

        public byte[] GetData()
        {
            byte[] data = new byte[Length];
            using (var stream = OpenStream())
            {
                int total = 0;
                while (total < (int)Length)
                {
                    int n = stream.Read(data, total, (int)Length - total);
                    if (n == 0)
                        throw new EndOfStreamException();
                    total += n;
                }
                stream.Close();
            }
            return data;
        }

        /// <summary>
        /// Copies the range into s through a 64 KiB buffer, requesting at most the bytes still owed
        /// on each pass. The stream s is left open, and its position advances by the bytes written.
        /// </summary>
        public void WriteTo(Stream s)
        {
            using (var input = OpenStream())
            {
                byte[] buffer = new byte[0x10000];
                int toRead = (int)Length;
                while (toRead > 0)
                {
                    int cbRead = Math.Min(toRead, buffer.Length);
                    cbRead = input.Read(buffer, 0, cbRead);
                    if (cbRead == 0)
                        throw new EndOfStreamException();
                    s.Write(buffer, 0, cbRead);
                    toRead -= cbRead;
                }
                input.Close();
            }
        }

        /// <summary>
        /// Wraps the bytes from GetData in a ByteBuffer, so the file is read again on every call.
        /// </summary>
        public ByteBuffer GetBuffer()
        {
            return new ByteBuffer(GetData());
        }
    }
}
