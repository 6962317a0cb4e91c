/*
 * Growable byte array with separate read and write positions. Writes append at WriterIndex and
 * enlarge the array when space runs out, and reads consume from ReaderIndex without passing
 * WriterIndex. Multi-byte numbers go through BitConverter in host order and are reversed when the
 * chosen Endian differs from the host, so values written and read with the same Endian come back
 * unchanged. Strings are a 16-bit length prefix followed by bytes in the buffer's Encoding. PickUp
 * moves unread data to the front so the array can be refilled, and Duplicate shares the array with
 * its own positions.
 */
using System;
using System.Text;

namespace Sellelio.Unity.Net.IO
{
    public class DynamicBuffer : IDisposable
    {
        /// <summary>
        /// Array size used by the parameterless constructor; it is a mutable static, so changing it
        /// affects only buffers created afterwards.
        /// </summary>
        public static int DEFAULT_CAPACITY = 4096;
        /// <summary>
        /// Next byte to read; the bytes from here up to _writerIndex are the readable data.
        /// </summary>
        private int _readerIndex;
        /// <summary>
        /// Next free slot; the bytes from here to the array's end can be written without growing.
        /// </summary>
        private int _writerIndex;
        protected byte[] _data;
        private Endian _endian;
        private Encoding _encoding;

        /// <summary>
        /// Keeps the given array itself rather than a copy, so the caller and the buffer see each
        /// other's changes until EnsureWritableBytes replaces it. Both indexes start at zero, so
        /// the supplied bytes count as readable only once WriterIndex is moved, as the
        /// three-argument wrappedBuffer does.
        /// </summary>
        public DynamicBuffer(byte[] data, Endian endian, Encoding encoding)
        {
            _data = data;
            Endian = endian;
            _encoding = encoding;
        }

        public DynamicBuffer(byte[] data, Endian endian) : this(data, endian, DefaultEncoding.Default)
        {

        }

        public DynamicBuffer(byte[] data) : this(data, Endian.LocalMachine, DefaultEncoding.Default)
        {

        }

        public DynamicBuffer(int capacity, Endian endian, Encoding encoding) : this(new byte[capacity], endian, encoding)
        {
        }

        public DynamicBuffer(int capacity, Endian endian) : this(capacity, endian, DefaultEncoding.Default)
        {

        }

        public DynamicBuffer(int capacity) : this(capacity, Endian.LocalMachine)
        {

        }

        public DynamicBuffer() : this(DEFAULT_CAPACITY)
        {

        }

        public byte[] Data
        {
            get { return _data; }
        }

        public int Capacity
        {
            get {
                if (_data != null)
                {
                    return _data.Length;
                }

                return 0;
            }
        }

        /// <summary>
        /// The setters store values unchecked; ReadableBytes, WritableBytes and every read assume 0
        /// &lt;= ReaderIndex &lt;= WriterIndex &lt;= Capacity.
        /// </summary>
        public int ReaderIndex
        {
            get { return _readerIndex; }
            set
            {
                _readerIndex = value;
            }
        }

        public int WriterIndex
        {
            get { return _writerIndex; }
            set
            {
                _writerIndex = value;
            }
        }

        public int WritableBytes
        {
            get
            {
                return Capacity - _writerIndex;
            }
        }

        public int ReadableBytes
        {
            get
            {
                return _writerIndex - _readerIndex;
            }
        }

        /// <summary>
        /// Stored only as SwapBytes relative to BitConverter.IsLittleEndian: on a little-endian
        /// host, setting Big turns swapping on and any other value turns it off. The getter
        /// therefore always reports Big or Little, never the value that was set.
        /// </summary>
        public Endian Endian
        {
            get
            {
                if (BitConverter.IsLittleEndian)
                {
                    return SwapBytes ? Endian.Big : Endian.Little;
                }
                else
                {
                    return SwapBytes ? Endian.Little : Endian.Big;
                }
            }
            set
            {
                if (BitConverter.IsLittleEndian)
                {
                    this.SwapBytes = Endian.Big == value;
                }
                else
                {
                    SwapBytes = Endian.Little == value;
                }
            }
        }

        public bool CanRead(int size)
        {
            return ReadableBytes >= size;
        }

        public bool CanWrite(int size)
        {
            return WritableBytes >= size;
        }

        /// <summary>
        /// Grows by _increases, or by the current length when that is zero or less, or by size if
        /// size is larger still. Example: a full 4096-byte array needing 100 more grows by 4096 to
        /// 8192, while a 16-byte array needing 100 grows by 100 to 116. Old contents keep their
        /// offsets, so both indexes stay valid.
        /// </summary>
        public void EnsureWritableBytes(int size)
        {
            if (WritableBytes >= size)
                return;
            int increases = _increases;
            if (increases <= 0)
            {
                increases = _data.Length;
            }

            if (size > increases)
            {
                increases = size;
            }

            byte[] react = new byte[_data.Length + increases];

            _data.CopyTo(react, 0);
            _data = react;
        }

        /// <summary>
        /// True when the buffer's byte order is the reverse of the host's; every multi-byte read
        /// and write checks it.
        /// </summary>
        bool SwapBytes = false;
        /// <summary>
        /// Growth step for EnsureWritableBytes; zero or less means the array doubles.
        /// </summary>
        private int _increases;

        public byte ReadByte()
        {
            if (false == CanRead(DataTypeSizeConstants.BYTE))
            {
                throw new OutOfBoundsException("Not enough data to read size : " + DataTypeSizeConstants.BYTE);
            }

            var result = _data[_readerIndex];
            _readerIndex += DataTypeSizeConstants.BYTE;

            return result;
        }

        /// <summary>
        /// Each numeric read follows this pattern. If too few bytes are readable, it throws
        /// OutOfBoundsException and leaves ReaderIndex unchanged. Otherwise BitConverter decodes
        /// host order at ReaderIndex, Endian.Swap is applied when SwapBytes is set, and the index
        /// advances by the type's size.
        /// </summary>
        public short ReadInt16()
        {
            if (false == CanRead(DataTypeSizeConstants.SHORT))
            {
                throw new OutOfBoundsException("Not enough data to read size : " + DataTypeSizeConstants.SHORT);
            }

            short result = BitConverter.ToInt16(_data, _readerIndex);
            if (SwapBytes)
            {
                result = Endian.Swap(result);
            }

            _readerIndex += DataTypeSizeConstants.SHORT;
            return result;
        }

        public ushort ReadUInt16()
        {
            if (false == CanRead(DataTypeSizeConstants.SHORT))
            {
                throw new OutOfBoundsException("Not enough data to read size : " + DataTypeSizeConstants.SHORT);
            }

            ushort result = BitConverter.ToUInt16(_data, _readerIndex);
            if (SwapBytes)
            {
                result = Endian.Swap(result);
            }

            _readerIndex += DataTypeSizeConstants.SHORT;
            return result;
        }

        public int ReadInt32()
        {
            if (false == CanRead(DataTypeSizeConstants.INTEGER))
            {
                throw new OutOfBoundsException("Not enough data to read size : " + DataTypeSizeConstants.INTEGER);
            }

            int result = BitConverter.ToInt32(_data, _readerIndex);
            if (SwapBytes)
            {
                result = Endian.Swap(result);
            }

            _readerIndex += DataTypeSizeConstants.INTEGER;
            return result;
        }

        public uint ReadUInt32()
        {
            if (false == CanRead(DataTypeSizeConstants.INTEGER))
            {
                throw new OutOfBoundsException("Not enough data to read size : " + DataTypeSizeConstants.INTEGER);
            }

            uint result = BitConverter.ToUInt32(_data, _readerIndex);
            if (SwapBytes)
            {
                result = Endian.Swap(result);
            }

            _readerIndex += DataTypeSizeConstants.INTEGER;
            return result;
        }

        public long ReadInt64()
        {
            if (false == CanRead(DataTypeSizeConstants.LONG))
            {
                throw new OutOfBoundsException("Not enough data to read size : " + DataTypeSizeConstants.LONG);
            }

            long result = BitConverter.ToInt64(_data, _readerIndex);
            if (SwapBytes)
            {
                result = Endian.Swap(result);
            }

            _readerIndex += DataTypeSizeConstants.LONG;
            return result;
        }

        public ulong ReadUInt64()
        {
            if (false == CanRead(DataTypeSizeConstants.LONG))
            {
                throw new OutOfBoundsException("Not enough data to read size : " + DataTypeSizeConstants.LONG);
            }

            ulong result = BitConverter.ToUInt64(_data, _readerIndex);
            if (SwapBytes)
            {
                result = Endian.Swap(result);
            }

            _readerIndex += DataTypeSizeConstants.LONG;
            return result;
        }

        public float ReadSingle()
        {
            if (false == CanRead(DataTypeSizeConstants.FLOAT))
            {
                throw new OutOfBoundsException("Not enough data to read size : " + DataTypeSizeConstants.FLOAT);
            }

            float result = BitConverter.ToSingle(_data, _readerIndex);
            if (SwapBytes)
            {
                result = Endian.Swap(result);
            }

            _readerIndex += DataTypeSizeConstants.FLOAT;
            return result;
        }

        public double ReadDouble()
        {
            if (false == CanRead(DataTypeSizeConstants.DOUBLE))
            {
                throw new OutOfBoundsException("Not enough data to read size : " + DataTypeSizeConstants.DOUBLE);
            }

            double result = BitConverter.ToDouble(_data, _readerIndex);
            if (SwapBytes)
            {
                result = Endian.Swap(result);
            }

            _readerIndex += DataTypeSizeConstants.DOUBLE;
            return result;
        }

        /// <summary>
        /// Grows first, then appends BitConverter output, reversed when SwapBytes is set. Example:
        /// Write((short)0x0102) on a little-endian host yields {0x02, 0x01}, and with Endian.Big
        /// the reversed copy stores 0x01 then 0x02.
        /// </summary>
        protected void PushBytesWithSwap(byte[] data)
        {
            EnsureWritableBytes(data.Length);

            if (SwapBytes)
            {
                for (int i = data.Length - 1; i >= 0; i--)
                {
                    _data[_writerIndex++] = data[i];
                }
            }
            else
            {
                for (int i = 0; i < data.Length; i++)
                {
                    _data[_writerIndex++] = data[i];
                }
            }
        }

        /// <summary>
        /// Numeric writes mirror the reads: host-order bytes from BitConverter go through
        /// PushBytesWithSwap, so reading back with the same Endian returns the same value.
        /// </summary>
        public void Write(short value)
        {
            var arr = BitConverter.GetBytes(value);
            PushBytesWithSwap(arr);
        }

        public void Write(int value)
        {
            var arr = BitConverter.GetBytes(value);
            PushBytesWithSwap(arr);
        }
        public void Write(long value)
        {
            var arr = BitConverter.GetBytes(value);
            PushBytesWithSwap(arr);
        }


        public void Write(ushort value)
        {
            var arr = BitConverter.GetBytes(value);
            PushBytesWithSwap(arr);
        }
        public void Write(uint value)
        {
            var arr = BitConverter.GetBytes(value);
            PushBytesWithSwap(arr);
        }
        public void Write(float value)
        {
            var arr = BitConverter.GetBytes(value);
            PushBytesWithSwap(arr);
        }
        public void Write(double value)
        {
            var arr = BitConverter.GetBytes(value);
            PushBytesWithSwap(arr);
        }

        /// <summary>
        /// Reads the 16-bit length prefix in buffer byte order, then decodes that many bytes with
        /// the buffer's Encoding. A negative prefix, or one longer than the readable bytes, throws
        /// after the prefix's two bytes are already consumed, so ReaderIndex is left just past the
        /// prefix.
        /// </summary>
        public string ReadString()
        {
            short length = ReadInt16();
            if (length < 0 || false == CanRead(length))
            {
                throw new OutOfBoundsException("Not enough data to read size : " + length);
            }

            var result = _encoding.GetString(_data, _readerIndex, length);
            _readerIndex += length;
            return result;
        }

        public void WriteByte(byte value)
        {
            EnsureWritableBytes(DataTypeSizeConstants.BYTE);
            _data[_writerIndex++] = value;
        }

        /// <summary>
        /// Returns a fresh copy of the bytes; a length of 0 yields an empty array and leaves the
        /// index where it was.
        /// </summary>
        public byte[] ReadBytes(int length)
        {
            if (length < 0 || false == CanRead(length))
            {
                throw new OutOfBoundsException("Not enough data to read size : " + length);
            }

            byte[] bytes = new byte[length];

            Array.Copy(_data, _readerIndex, bytes, 0, length);
            _readerIndex += length;
            return bytes;
        }

        public void Write(byte[] value)
        {
            EnsureWritableBytes(value.Length);
            for (int i = 0; i < value.Length; i++)
            {
                _data[_writerIndex++] = value[i];
            }
        }

        /// <summary>
        /// Copies value[offset] through value[offset + count - 1] as-is, with no swapping; growing
        /// before the loop means it never runs out of room.
        /// </summary>
        public void Write(byte[] value, int offset, int count)
        {
            EnsureWritableBytes(count);

            for (int i = 0; i < count; i++)
            {
                _data[_writerIndex++] = value[offset + i];
            }
        }

        /// <summary>
        /// The prefix counts encoded bytes, not characters. It goes through Write(short), so it
        /// gets the same swapping ReadString expects, while the text bytes themselves are never
        /// swapped.
        /// </summary>
        public void Write(string value)
        {
            byte[] data = _encoding.GetBytes(value);
            Write((short)data.Length);
            Write(data);
        }

        public void Write(DynamicBuffer buffer)
        {
            Write(buffer.Data, buffer.ReaderIndex, buffer.ReadableBytes);
        }

        public static DynamicBuffer wrappedBuffer(byte[] data)
        {
            return new DynamicBuffer(data);
        }

        /// <summary>
        /// Marks data[startIndex] up to data[startIndex + count - 1] as readable without copying,
        /// using Endian.LocalMachine from the one-argument constructor.
        /// </summary>
        public static DynamicBuffer wrappedBuffer(byte[] data, int startIndex, int count)
        {
            return new DynamicBuffer(data)
            {
                ReaderIndex = startIndex,
                WriterIndex = startIndex + count
            };
        }


        /// <summary>
        /// Shares the backing array with its own indexes, byte order and encoding. Writes through
        /// either buffer show in both until one of them grows, after which they hold different
        /// arrays.
        /// </summary>
        public DynamicBuffer Duplicate()
        {
            DynamicBuffer buffer = new DynamicBuffer(_data, Endian, _encoding);
            buffer.WriterIndex = _writerIndex;
            buffer.ReaderIndex = _readerIndex;
            return buffer;
        }

        /// <summary> 捡起，将剩余无法读取的数据移动到起始位置进行重置</summary>
        public void PickUp()
        {
            // Example: with ReaderIndex 10 and WriterIndex 25, the 15 unread bytes move to offsets
            // 0 to 14, leaving ReaderIndex 0 and WriterIndex 15. Copying front to back cannot
            // overwrite a byte before it is copied, because the destination never lies ahead of
            // the source.
            int index = 0;
            for (int i = _readerIndex; i < _writerIndex; i++)
            {
                _data[index] = _data[i];

                index++;
            }
            _readerIndex = 0;
            _writerIndex = index;
        }

        /// <summary>
        /// Nothing to release; the buffer holds only a managed array.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
