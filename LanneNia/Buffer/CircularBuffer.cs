/*
 * Stores bytes in a fixed ring. Add writes at head, and Remove, Copy and Find start from tail,
 * both being CircularIndex instances sized to the ring. The stored bytes run from tail up to, but
 * not including, head. So head equal to tail means empty, and one slot always stays free: a ring
 * of 1000 holds at most 999 bytes. A reader finds a byte with Find, copies from tail through that
 * index with Copy, then releases the same count with Remove.
 */
using System;
using System.Linq;
using System.IO;

namespace LanneNia.Buffer
{
    public class CircularBuffer
    {
        #region Private attributes
        byte[] buffer;
        CircularIndex head;
        CircularIndex tail;
        ushort length;
        #endregion

        #region Public properties
        public ushort Length { get { return length; } }
        /// <summary>
        /// Head and Tail hand out the live instances, so setting Tail.Value from outside moves the
        /// read position.
        /// </summary>
        public CircularIndex Head  {  get { return head; } }
        public CircularIndex Tail { get { return tail; } }
        public byte[] Buffer { get { return buffer; } }
        #endregion

        #region Members
        public CircularBuffer(ushort length)
        {
            buffer = new byte[length];
            head = new CircularIndex(length);
            tail = new CircularIndex(length);
            this.length = length;
        }

        /// <summary>
        /// Writes the bytes at head one by one and returns true only when every byte fitted. If
        /// head catches up with tail, head is restored and false is returned; an empty stream or
        /// one longer than the ring also gives false. E.g. ring of 10, tail 0, head 7: three bytes
        /// go to 7, 8 and 9, head wraps to 0, which equals tail, so head goes back to 7.
        /// </summary>
        public bool Add(MemoryStream data)
        {
            ushort i;
            byte[] data_buf = data.ToArray();

            bool complete = false;
            bool overflow = false;
            ushort old_head = head.Value;

            if(data_buf.Length <= length)
            {

                for (i = 0; i < data_buf.Length && complete == false; i++)
                {
                    buffer[head.Value] = data_buf[i];

                    head++;

                    if (head == tail)
                    {
                        complete = true;
                        overflow = false;
                        head.Value = old_head;
                    }
                    else if (i == data.Length - 1)
                    {
                        complete = true;
                        overflow = true;
                    }
                }
            }

            return overflow;
        }

        /// <summary>
        /// Moves tail forward up to length bytes but stops at head, so asking for more than is
        /// stored just empties the ring. Returns true whenever length is within the ring size, even
        /// if fewer bytes were stored.
        /// </summary>
        public bool Remove(ushort length)
        {
            ushort i;
            bool removed = false;

            if (length <= this.length)
            {
                for(i=0; i < length; i++)
                {
                    if (tail != head)
                        tail++;
                }
                removed = true;
            }

            return removed;
        }

        /// <summary>
        /// Accepts only indexes strictly after tail and inside the stored bytes, so an index equal
        /// to tail, or any index while head equals tail, is rejected.
        /// </summary>
        private bool IsValidIndex(CircularIndex index)
        {
            bool valid = false;

            if(tail > head)
            {
                if (index > tail && index < index.Maximum)
                    valid = true;
                else if (index < head)
                    valid = true;
            }
            else if(head > tail)
            {
                if (index > tail && index < head)
                    valid = true;

            }
            
            return valid;
        }

        /// <summary>
        /// Appends the bytes from tail through end, inclusive, to data without moving tail; when
        /// end fails IsValidIndex, nothing is written and false is returned. E.g. ring of 10, tail
        /// 8, head 3, end 1: the bytes at 8, 9, 0 and 1 are written.
        /// </summary>
        public bool Copy(ref MemoryStream data, ushort end)
        {
            bool complete = false;

            // Fresh indexes are built because ++ changes the instance it is applied to; stepping
            // tail itself would release bytes.
            CircularIndex begin = new CircularIndex(length);
            CircularIndex finish = new CircularIndex(length);

            begin.Value = tail.Value;
            finish.Value = end;

            if (IsValidIndex(finish))
            {
                while (begin != finish)
                {
                    data.WriteByte(buffer[begin.Value]);
                    begin++;
                }

                // The loop stops on reaching end, so the byte at end is written here.
                data.WriteByte(buffer[begin.Value]);

                complete = true;
            }

            return complete;
        }

        /// <summary>
        /// Scans from tail towards head and returns the first matching array position, or -1 when
        /// the value is absent or the ring is empty.
        /// </summary>
        public int Find(byte value)
        {
            bool found = false;
            int index = -1;

            CircularIndex temp_tail = new CircularIndex(Length);
            temp_tail.Value = tail.Value;

            while (temp_tail != head && found == false)
            {
                if (buffer[temp_tail.Value] == value)
                {
                    found = true;
                    index = temp_tail.Value;
                }
                else
                    temp_tail++;
            }

            return index;
        }

        /// <summary>
        /// True when index lies in the stored range from tail up to head, counting round the end of
        /// the array; false whenever head equals tail.
        /// </summary>
        private bool InBuffer(CircularIndex index)
        {
            bool in_buffer = false;

            if(head > tail)
            {
                if (index >= tail && index < head)
                    in_buffer = true;
            }
            else if(head < tail)
            {
                if ((index >= tail && index < length) || (index >= 0 && index < head))
                    in_buffer = true;
            }

            return in_buffer;
        }

        /// <summary>
        /// Like Find(byte), but starts at start_index, which must be a stored position, else -1.
        /// </summary>
        public int Find(byte value, ushort start_index)
        {
            bool found = false;
            int index = -1;

            CircularIndex temp_tail = new CircularIndex(Length);
            temp_tail.Value = start_index;

            if(InBuffer(temp_tail))
            {
                while (temp_tail != head && found == false)
                {
                    if (buffer[temp_tail.Value] == value)
                    {
                        found = true;
                        index = temp_tail.Value;
                    }
                    else
                        temp_tail++;
                }
            }

            return index;
        }
        #endregion
    }
}
