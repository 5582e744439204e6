/*
 * Wraps a non-negative database version number in a struct whose default value means "no version
 * set". The number is stored plus one, so a zero-filled struct reads as -1 and IsSet is false.
 * Equality, ordering and the int comparison operators all compare Value, so an unset version
 * behaves like -1. Arithmetic goes through Add and Subtract, and the + and - operators refuse an
 * unset operand.
 */
using System;
using GallaTor.Extensions;

namespace GallaTor.Data
{
    [Serializable]
    public struct DBVersion : IEquatable<DBVersion>
    {
        /// <summary>
        /// Example: new DBVersion(5) stores 6, so Value reads 5. A negative value throws, so a
        /// constructed version is always set.
        /// </summary>
        public DBVersion(int value)
        {
            if (value < 0)
            { throw new InvalidOperationException(CB_Data.DBVersion_New_InvalidOperationException); }
            _version = value + 1;
        }

        /// <summary>
        /// _version holds Value plus one, so default(DBVersion) has _version 0, Value -1 and IsSet
        /// false.
        /// </summary>
        private const int VERSIONNOTSET = -1;
        private int _version;
        public bool IsSet => Value > VERSIONNOTSET;

        public int Value => _version - 1;

        /// <summary>
        /// The struct parameter is a copy, so Subtract changes only the returned value and not the
        /// caller's variable. The + operator below works the same way with Add.
        /// </summary>
        public static DBVersion operator -(DBVersion vers, int number)
        {
            if (vers == default(DBVersion))
            {
                throw new ArgumentNullException(nameof(vers));
            }
            vers.Subtract(number);
            return vers;
        }

        public static Boolean operator !=(DBVersion vers1, DBVersion vers2)
        {
            return !vers1.Equals(vers2);
        }

        /// <summary>
        /// The int overloads compare against Value, so an unset version equals -1.
        /// </summary>
        public static Boolean operator !=(DBVersion obj1, Int32 obj2)
        {
            return !(obj1.Value == obj2);
        }

        public static DBVersion operator +(DBVersion vers, int number)
        {
            if (vers == default(DBVersion))
            {
                throw new ArgumentNullException(nameof(vers));
            }

            vers.Add(number);
            return vers;
        }

        public static Boolean operator <(DBVersion vers1, DBVersion vers2)
        {
            return vers1.Value < vers2.Value;
        }

        public static Boolean operator <(DBVersion vers, int number)
        {
            return vers.Value < number;
        }

        public static Boolean operator <=(DBVersion vers1, DBVersion vers2)
        {
            return vers1.Value <= vers2.Value;
        }

        public static Boolean operator <=(DBVersion vers, int number)
        {
            return vers.Value <= number;
        }

        public static Boolean operator ==(DBVersion vers1, DBVersion vers2)
        {
            return vers1.Equals(vers2);
        }

        public static Boolean operator ==(DBVersion obj1, Int32 obj2)
        {
            return obj1.Value == obj2;
        }

        public static Boolean operator >(DBVersion vers1, DBVersion vers2)
        {
            return vers1.Value > vers2.Value;
        }

        public static Boolean operator >(DBVersion vers, int number)
        {
            return vers.Value > number;
        }

        public static Boolean operator >=(DBVersion vers1, DBVersion vers2)
        {
            return vers1.Value >= vers2.Value;
        }

        public static Boolean operator >=(DBVersion vers, int number)
        {
            return vers.Value >= number;
        }

        /// <summary>
        /// Unlike Subtract, Add has no lower-bound check.
        /// </summary>
        public void Add(int other)
        {
            _version += other;
        }

        public int Compare(DBVersion other)
        {
            return Value.CompareTo(other.Value);
        }

        public int Compare(int other)
        {
            return Value.CompareTo(other);
        }

        public override Boolean Equals(Object obj)
        {
            return obj switch
            {
                DBVersion vers => Equals(vers),
                _ => false
            };
        }

        public Boolean Equals(DBVersion other)
        {
            return Value == other.Value;
        }

        public override int GetHashCode()
        {
            // Hashing _version agrees with Equals, since Value is always _version minus one.
            return _version.GetHashCode();
        }

        public void Subtract(int other)
        {
            // Example: with Value 3, Subtract(3) leaves Value 0, but Subtract(4) throws before
            // _version changes.
            if (Value < other)
            {
                throw new InvalidOperationException(CB_Data.DBVersion_New_InvalidOperationException);
            }
            _version -= other;
        }

        public override string ToString()
        {
            // An unset version prints "N/A" instead of -1.
            return IsSet ? Value.ToNumberInvariantString() : "N/A";
        }
    }
}
