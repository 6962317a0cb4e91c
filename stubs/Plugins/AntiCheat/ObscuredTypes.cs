// Working replacement for the Anti-Cheat Toolkit's ObscuredInt/ObscuredFloat/ObscuredBool: the value is kept XOR-ed with a random per-instance key.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>
    /// Only XOR-masks the value; the Anti-Cheat Toolkit's obscured types also keep a decoy copy and
    /// report mismatches to their cheating detector, and nothing here detects tampering.
    /// </summary>
    public struct ObscuredInt : IEquatable<ObscuredInt>
    {
        int key;
        int hidden;

        ObscuredInt(int value)
        {
            key = Random.Shared.Next(int.MinValue, int.MaxValue);
            hidden = value ^ key;
        }

        int Value { get { return hidden ^ key; } }

        public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
        public static implicit operator int(ObscuredInt value) { return value.Value; }
        public static ObscuredInt operator ++(ObscuredInt input) { return new ObscuredInt(input.Value + 1); }
        public static ObscuredInt operator --(ObscuredInt input) { return new ObscuredInt(input.Value - 1); }

        public bool Equals(ObscuredInt other) { return Value == other.Value; }
        public override bool Equals(object obj) { return obj is ObscuredInt && Equals((ObscuredInt)obj); }
        public override int GetHashCode() { return Value.GetHashCode(); }
        public override string ToString() { return Value.ToString(); }
    }

    public struct ObscuredFloat : IEquatable<ObscuredFloat>
    {
        int key;
        int hidden;

        ObscuredFloat(float value)
        {
            key = Random.Shared.Next(int.MinValue, int.MaxValue);
            hidden = BitConverter.SingleToInt32Bits(value) ^ key;
        }

        float Value { get { return BitConverter.Int32BitsToSingle(hidden ^ key); } }

        public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
        public static implicit operator float(ObscuredFloat value) { return value.Value; }

        public bool Equals(ObscuredFloat other) { return Value.Equals(other.Value); }
        public override bool Equals(object obj) { return obj is ObscuredFloat && Equals((ObscuredFloat)obj); }
        public override int GetHashCode() { return Value.GetHashCode(); }
        public override string ToString() { return Value.ToString(); }
    }

    public struct ObscuredBool : IEquatable<ObscuredBool>
    {
        int key;
        int hidden;

        ObscuredBool(bool value)
        {
            key = Random.Shared.Next(int.MinValue, int.MaxValue);
            hidden = (value ? 1 : 0) ^ key;
        }

        bool Value { get { return (hidden ^ key) != 0; } }

        public static implicit operator ObscuredBool(bool value) { return new ObscuredBool(value); }
        public static implicit operator bool(ObscuredBool value) { return value.Value; }

        public bool Equals(ObscuredBool other) { return Value == other.Value; }
        public override bool Equals(object obj) { return obj is ObscuredBool && Equals((ObscuredBool)obj); }
        public override int GetHashCode() { return Value.GetHashCode(); }
        public override string ToString() { return Value.ToString(); }
    }
}
