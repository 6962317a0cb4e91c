/*
 * BinaryWriter whose numeric writes follow a chosen byte order. A flag records whether that order
 * is the reverse of the host's, and when it is, each overridden Write takes BitConverter's
 * host-order bytes, reverses them and writes them raw. When the flag is off, every call goes
 * straight to BinaryWriter. The Create factories return a plain BinaryWriter when the requested
 * order already matches the host, and this class otherwise. Types with no override here, such as
 * decimal, char and string, are written by BinaryWriter unchanged.
 */
using System;
using System.IO;
using System.Text;

namespace Sellelio.Unity.Net.IO
{
    public class EndianBinaryWriter : BinaryWriter
    {
        /// <summary>
        /// True only when the configured order is the reverse of the host's; it is set through
        /// Endian.
        /// </summary>
        private bool SwapBytes = false;

        /// <summary>
        /// Without an Endian argument, SwapBytes keeps its false initializer, so output stays in
        /// host byte order.
        /// </summary>
        public EndianBinaryWriter(Stream output) : base(output) { }
        public EndianBinaryWriter(Stream output, Encoding encoding) : base(output, encoding) { }
        public EndianBinaryWriter(Stream output, Endian endian) : base(output)
        {
            this.Endian = endian;
        }
        public EndianBinaryWriter(Stream output, Encoding encoding, Endian endian) : base(output, encoding)
        {
            this.Endian = endian;
        }

        /// <summary>
        /// Returns the cheapest writer. When endian equals the host's order (Little on a
        /// little-endian host, Big on a big-endian one), no swapping is needed and a plain
        /// BinaryWriter is returned. Any other value gets an EndianBinaryWriter, whose Endian
        /// setter decides whether to swap.
        /// </summary>
        public static BinaryWriter Create(Stream output, Endian endian)
        {
            if (null == output)
            {
                throw new ArgumentNullException("output");
            }

            if (null == endian)
            {
                throw new ArgumentNullException("endian");
            }

            if (BitConverter.IsLittleEndian)
            {
                if (Endian.Little == endian)
                {
                    return new BinaryWriter(output);
                }
                else
                {
                    return new EndianBinaryWriter(output, endian);
                }
            }
            else
            {
                if (Endian.Big == endian)
                {
                    return new BinaryWriter(output);
                }
                else
                {
                    return new EndianBinaryWriter(output, endian);
                }
            }
        }

        /// <summary>
        /// A null encoding falls back to the two-argument Create and so to BinaryWriter's default
        /// encoding. Otherwise the same host-order choice is made, with the encoding passed on.
        /// </summary>
        public static BinaryWriter Create(Stream output, Encoding encoding, Endian endian)
        {
            if (null == encoding)
            {
                return Create(output, endian);
            }

            if (null == output)
            {
                throw new ArgumentNullException("output");
            }

            if (null == endian)
            {
                throw new ArgumentNullException("endian");
            }

            if (BitConverter.IsLittleEndian)
            {
                if (Endian.Little == endian)
                {
                    return new BinaryWriter(output, encoding);
                }
                else
                {
                    return new EndianBinaryWriter(output, encoding, endian);
                }
            }
            else
            {
                if (Endian.Big == endian)
                {
                    return new BinaryWriter(output, encoding);
                }
                else
                {
                    return new EndianBinaryWriter(output, encoding, endian);
                }
            }
        }

        /// <summary>
        /// Same mapping as DynamicBuffer.Endian: the getter derives Big or Little from SwapBytes
        /// and the host order, and the setter turns swapping on only for the order opposite the
        /// host's.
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

        /// <summary>
        /// Reverses the array in place, then writes the bytes as-is through
        /// BinaryWriter.Write(byte[]). Every caller passes a fresh array from
        /// BitConverter.GetBytes, so no other code sees the reversal.
        /// </summary>
        private void WriteInternal(byte[] Buffer)
        {
            if (this.SwapBytes)
            {
                Array.Reverse(Buffer);
            }

            base.Write(Buffer);
        }

        public override void Write(double value)
        {
            if (this.SwapBytes)
            {
                var bytes = BitConverter.GetBytes(value);
                this.WriteInternal(bytes);
            }
            else
            {
                base.Write(value);
            }
        }

        public override void Write(float value)
        {
            if (this.SwapBytes)
            {
                var bytes = BitConverter.GetBytes(value);
                this.WriteInternal(bytes);
            }
            else
            {
                base.Write(value);
            }
        }

        /// <summary>
        /// Example: with Endian.Big on a little-endian host, writing the int 1 gets {01,00,00,00}
        /// from BitConverter, which is reversed to 00 00 00 01 before it reaches the stream.
        /// </summary>
        public override void Write(int value)
        {
            if (this.SwapBytes)
            {
                var bytes = BitConverter.GetBytes(value);
                this.WriteInternal(bytes);
            }
            else
            {
                base.Write(value);
            }
        }

        public override void Write(long value)
        {
            if (this.SwapBytes)
            {
                var bytes = BitConverter.GetBytes(value);
                this.WriteInternal(bytes);
            }
            else
            {
                base.Write(value);
            }
        }

        public override void Write(short value)
        {
            if (this.SwapBytes)
            {
                var bytes = BitConverter.GetBytes(value);

                this.WriteInternal(bytes);
            }
            else
            {
                base.Write(value);
            }
        }

        public override void Write(uint value)
        {
            if (this.SwapBytes)
            {
                var bytes = BitConverter.GetBytes(value);
                this.WriteInternal(bytes);
            }
            else
            {
                base.Write(value);
            }
        }

        public override void Write(ulong value)
        {
            if (this.SwapBytes)
            {
                var bytes = BitConverter.GetBytes(value);

                this.WriteInternal(bytes);
            }
            else
            {
                base.Write(value);
            }
        }


        public override void Write(ushort value)
        {
            if (this.SwapBytes)
            {
                var bytes = BitConverter.GetBytes(value);

                this.WriteInternal(bytes);
            }
            else
            {
                base.Write(value);
            }
        }
    }
}
