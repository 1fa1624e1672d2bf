// Replacement for the BigNumber library's StdBigNumber: a whole number of any size over
// System.Numerics.BigInteger (arithmetic, comparison, digit count, plain-digit text).
using System.Globalization;
using System.Numerics;

namespace BigNumber
{
    /// <summary>An integer of any size; negative values are allowed.</summary>
    public class StdBigNumber
    {
        private readonly BigInteger value;

        /// <summary>Zero.</summary>
        public StdBigNumber()
        {
            value = BigInteger.Zero;
        }

        /// <summary>Parses plain decimal digits, with an optional leading minus sign.</summary>
        public StdBigNumber(string number)
        {
            value = BigInteger.Parse(number, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
        }

        public StdBigNumber(int number)
        {
            value = number;
        }

        private StdBigNumber(BigInteger number)
        {
            value = number;
        }

        /// <summary>How many decimal digits the absolute value has; 0 has one digit.</summary>
        public int DigitCount
        {
            get { return BigInteger.Abs(value).ToString(CultureInfo.InvariantCulture).Length; }
        }

        public static implicit operator StdBigNumber(int number) => new StdBigNumber(number);

        public static StdBigNumber operator +(StdBigNumber a, StdBigNumber b) => new StdBigNumber(a.value + b.value);

        public static StdBigNumber operator -(StdBigNumber a, StdBigNumber b) => new StdBigNumber(a.value - b.value);

        public static StdBigNumber operator *(StdBigNumber a, StdBigNumber b) => new StdBigNumber(a.value * b.value);

        /// <summary>Whole-number division, rounding toward zero.</summary>
        public static StdBigNumber operator /(StdBigNumber a, StdBigNumber b) => new StdBigNumber(BigInteger.Divide(a.value, b.value));

        public static bool operator <(StdBigNumber a, StdBigNumber b) => a.value < b.value;

        public static bool operator >(StdBigNumber a, StdBigNumber b) => a.value > b.value;

        public static bool operator <=(StdBigNumber a, StdBigNumber b) => a.value <= b.value;

        public static bool operator >=(StdBigNumber a, StdBigNumber b) => a.value >= b.value;

        public static bool operator ==(StdBigNumber a, StdBigNumber b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) return false;
            return a.value == b.value;
        }

        public static bool operator !=(StdBigNumber a, StdBigNumber b) => !(a == b);

        public override bool Equals(object obj)
        {
            StdBigNumber other = obj as StdBigNumber;
            return !ReferenceEquals(other, null) && other.value == value;
        }

        public override int GetHashCode() => value.GetHashCode();

        /// <summary>The plain decimal digits, with a leading '-' when negative.</summary>
        public override string ToString() => value.ToString("D", CultureInfo.InvariantCulture);
    }
}
