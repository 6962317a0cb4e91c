/*
 * Byte order of a buffer or writer: the Little and Big instances, LocalMachine (the host's), and
 * Swap, which reverses the bytes of a number.
 */
using System;

namespace Sellelio.Unity.Net.IO
{
    public class Endian
    {
        public static readonly Endian Little = new Endian();
        public static readonly Endian Big = new Endian();
        public static readonly Endian LocalMachine = BitConverter.IsLittleEndian ? Little : Big;

        public static short Swap(short value) { return (short)Swap((ushort)value); }
        public static ushort Swap(ushort value) { return (ushort)((value >> 8) | (value << 8)); }
        public static int Swap(int value) { return (int)Swap((uint)value); }
        public static uint Swap(uint value) { return ((uint)Swap((ushort)value) << 16) | Swap((ushort)(value >> 16)); }
        public static long Swap(long value) { return (long)Swap((ulong)value); }
        public static ulong Swap(ulong value) { return ((ulong)Swap((uint)value) << 32) | Swap((uint)(value >> 32)); }
        public static float Swap(float value) { return BitConverter.Int32BitsToSingle(Swap(BitConverter.SingleToInt32Bits(value))); }
        public static double Swap(double value) { return BitConverter.Int64BitsToDouble(Swap(BitConverter.DoubleToInt64Bits(value))); }
    }
}
