/*
 * Wraps a ushort position in a ring of a given size. ++ steps it and returns to 0 on reaching the
 * size, and the Value setter ignores values not below the size. The increment changes the instance
 * in place, so every holder of the same reference sees the move. Equality and ordering look only
 * at the stored values, with no account of wrapping. An implicit conversion lets an index stand
 * wherever a ushort is expected, as in array subscripts.
 */
using System;

namespace LanneNia.Buffer
{
    public class CircularIndex
    {
        #region Private attributes
        /// <summary>
        /// Size of the ring; valid values run from 0 to maximum - 1.
        /// </summary>
        private ushort maximum;
        private ushort value;
        #endregion

        #region Public methods
        /// <summary>
        /// Value starts at 0.
        /// </summary>
        public CircularIndex(ushort maximum)
        {
            this.maximum = maximum;
        }

        #region Operator overrides
		
		#region Implicit
        public static implicit operator ushort(CircularIndex index)
        {
            return index.Value;
        }
        #endregion

        /// <summary>
        /// E.g. with maximum 5: 3 becomes 4, then 0. Returns the same instance, so head++ leaves
        /// head pointing at the changed object.
        /// </summary>
        public static CircularIndex operator ++(CircularIndex index1)
        {
            index1.value++;

            if (index1.value >= index1.maximum)
                index1.value = 0;

            return index1;
        }

        /// <summary>
        /// The same reference, including two nulls, is equal; one null is unequal; otherwise the
        /// values are compared.
        /// </summary>
        public static bool operator ==(CircularIndex index1, CircularIndex index2)
        {
            bool equal_to = false;

            if ((object)index1 == (object)index2)
                equal_to = true;
            else if ((object)index1 == null || (object)index2 == null)
                equal_to = false;
            else
                equal_to = (index1.value == index2.value);

            return equal_to;
        }

        /// <summary>
        /// The negation of ==: true when only one side is null.
        /// </summary>
        public static bool operator !=(CircularIndex index1, CircularIndex index2)
        {
            bool not_equal_to = false;

            if ((object)index1 == (object)index2)
                not_equal_to = false;
            else if ((object)index1 == null || (object)index2 == null)
                not_equal_to = true;
            else
                not_equal_to = !(index1.value == index2.value);

            return not_equal_to;
        }

        /// <summary>
        /// Compares raw values only: with maximum 10, position 9 is greater than 1 even when 1
        /// follows 9 round the ring. Any null gives false.
        /// </summary>
        public static bool operator >(CircularIndex index1, CircularIndex index2)
        {
            bool greater_than = false;

            if ((object)index1 == (object)index2)
                greater_than = false;
            else if ((object)index1 == null || (object)index2 == null)
                greater_than = false;
            else
                greater_than = (index1.value > index2.value);

            return greater_than;
        }

        public static bool operator <(CircularIndex index1, CircularIndex index2)
        {
            bool less_than = false;

            if ((object)index1 == (object)index2)
                less_than = false;
            else if ((object)index1 == null || (object)index2 == null)
                less_than = false;
            else
                less_than = (index1.value < index2.value);

            return less_than;
        }

        /// <summary>
        /// Returns true for the same instance, whose value equals itself.
        /// </summary>
        public static bool operator >=(CircularIndex index1, CircularIndex index2)
        {
            bool greater_than = false;

            if ((object)index1 == (object)index2)
                greater_than = true;
            else if ((object)index1 == null || (object)index2 == null)
                greater_than = false;
            else
                greater_than = (index1.value >= index2.value);

            return greater_than;
        }

        public static bool operator <=(CircularIndex index1, CircularIndex index2)
        {
            bool less_than = false;

            if ((object)index1 == (object)index2)
                less_than = true;
            else if ((object)index1 == null || (object)index2 == null)
                less_than = false;
            else
                less_than = (index1.value <= index2.value);

            return less_than;
        }

        /// <summary>
        /// Agrees with == for two non-null indexes; maximum is ignored, so indexes of different
        /// ring sizes with the same value are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            // If parameter is null return false.
            if (obj == null)
            {
                return false;
            }

            // If parameter cannot be cast to CircularIndex return false.
            CircularIndex p = obj as CircularIndex;
            if ((object)p == null)
            {
                return false;
            }

            // Return true if the fields match:
            return (value == p.value);
        }

        /// <summary>
        /// A constant keeps equal instances hashing alike, since Equals uses the changeable value.
        /// </summary>
        public override int GetHashCode()
        {
            return 0;
        }
        #endregion
        #endregion

        #region Get/Set
        /// <summary>
        /// Out-of-range values are dropped without an error, keeping the old value.
        /// </summary>
        private void SetValue(ushort value)
        {
            if (value < maximum)
                this.value = value;
        }
        #endregion

        #region Public properties
        public ushort Value { get { return value; } set { SetValue(value); } }
        public ushort Maximum { get { return maximum; } }
        #endregion
    }
}
