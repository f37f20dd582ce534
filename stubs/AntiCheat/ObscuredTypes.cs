// Stand-in for Anti-Cheat Toolkit (CodeStage.AntiCheat.ObscuredTypes): numbers kept XORed with a
// per-value key in memory, converting implicitly to and from their plain types.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredInt : IEquatable<ObscuredInt>
    {
        /// <summary>
        /// The value is only XORed with a random key here; the toolkit's obscured types can also
        /// report tampering through ObscuredCheatingDetector, which nothing here does.
        /// </summary>
        int key, hidden;

        public ObscuredInt(int value) { key = Random.Shared.Next(); hidden = value ^ key; }

        public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
        public static implicit operator int(ObscuredInt o) { return o.hidden ^ o.key; }

        public bool Equals(ObscuredInt other) { return (int)this == (int)other; }
        public override bool Equals(object obj) { return obj is ObscuredInt o && Equals(o); }
        public override int GetHashCode() { return ((int)this).GetHashCode(); }
        public override string ToString() { return ((int)this).ToString(); }
    }

    [Serializable]
    public struct ObscuredFloat : IEquatable<ObscuredFloat>
    {
        int key, hidden;

        public ObscuredFloat(float value) { key = Random.Shared.Next(); hidden = BitConverter.SingleToInt32Bits(value) ^ key; }

        public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
        public static implicit operator float(ObscuredFloat o) { return BitConverter.Int32BitsToSingle(o.hidden ^ o.key); }

        public bool Equals(ObscuredFloat other) { return ((float)this).Equals((float)other); }
        public override bool Equals(object obj) { return obj is ObscuredFloat o && Equals(o); }
        public override int GetHashCode() { return ((float)this).GetHashCode(); }
        public override string ToString() { return ((float)this).ToString(); }
    }
}
