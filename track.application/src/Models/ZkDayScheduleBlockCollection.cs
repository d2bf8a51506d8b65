/*
 * Keeps an ordered list of ZkDayScheduleBlock items in an internal ArrayList. It offers a typed
 * API and an explicit non-generic IList API that forwards to it. Position in the list is the block
 * number used when schedules are written out, so index 0 is block 1. Both APIs store only non-null
 * ZkDayScheduleBlock items: nulls and other types are rejected, ignored, or reported as absent.
 */
using System;
using System.Collections;

namespace track.application.Models
{
    public class ZkDayScheduleBlockCollection : IList
    {
        private ArrayList arrList = new ArrayList();

        #region IList Members

        bool IList.IsReadOnly
        {
            get { return (IsReadOnly); }
        }

        public bool IsReadOnly
        {
            get { return (arrList.IsReadOnly); }
        }

        /// <summary>
        /// Setting null is ignored without error. Index checks are left to ArrayList, which throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public ZkDayScheduleBlock this[int index]
        {
            get { return ((ZkDayScheduleBlock)arrList[index]); }
            set
            {
                if (value != null)
                    arrList[index] = value;
            }
        }

        object IList.this[int index]
        {
            get { return (arrList[index]); }
            // A value that is null or not a ZkDayScheduleBlock is dropped without error, and the
            // slot keeps its old item.
            set
            {
                if (value != null)
                {
                    ZkDayScheduleBlock byv = value as ZkDayScheduleBlock;
                    if (byv != null)
                        arrList[index] = byv;
                }
            }
        }

        void IList.RemoveAt(int index)
        {
            this.RemoveAt(index);
        }

        public void RemoveAt(int index)
        {
            arrList.RemoveAt(index);
        }

        /// <summary>
        /// Throws on null, whereas Add returns -1 for null.
        /// </summary>
        public void Insert(int index, ZkDayScheduleBlock value)
        {
            if (value == null)
                throw new ArgumentNullException("value");
            arrList.Insert(index, value);
        }

        void IList.Remove(object value)
        {
            if (value == null)
                return;

            ZkDayScheduleBlock byv = value as ZkDayScheduleBlock;
            if (byv == null)
                return;

            this.Remove(byv);
        }

        /// <summary>
        /// Removes the first item equal to value. ZkDayScheduleBlock does not override Equals, so
        /// this compares references. Nothing happens if the value is null or absent.
        /// </summary>
        public void Remove(ZkDayScheduleBlock value)
        {
            if (value == null)
                return;

            arrList.Remove(value);
        }

        bool IList.Contains(object value)
        {
            if (value == null)
                return false;

            ZkDayScheduleBlock byv = value as ZkDayScheduleBlock;
            if (byv == null)
                return false;

            return this.Contains(byv);
        }

        public bool Contains(ZkDayScheduleBlock value)
        {
            if (value == null)
                return false;
            return arrList.Contains(value);
        }

        void IList.Clear()
        {
            this.Clear();
        }

        public void Clear()
        {
            arrList.Clear();
        }

        int IList.IndexOf(object value)
        {
            if (value == null)
                return -1;

            ZkDayScheduleBlock byv = value as ZkDayScheduleBlock;
            if (byv == null)
                return -1;

            return this.IndexOf(byv);
        }

        public int IndexOf(ZkDayScheduleBlock value)
        {
            if (value == null)
                return -1;

            return arrList.IndexOf(value);
        }

        /// <summary>
        /// Throws for null and for any other type, unlike IList.Add, which returns -1 for a value
        /// of the wrong type.
        /// </summary>
        void IList.Insert(int index, object value)
        {
            if (value == null)
                throw new ArgumentNullException("value");
            ZkDayScheduleBlock byv = value as ZkDayScheduleBlock;
            if (byv == null)
                throw new ArgumentException("Invalid type", "value");
            this.Insert(index, byv);
        }

        /// <summary>
        /// Null throws ArgumentNullException, but a value of another type returns -1 without being
        /// added.
        /// </summary>
        int IList.Add(object value)
        {
            if (value == null)
                throw new ArgumentNullException("value");
            ZkDayScheduleBlock byv = value as ZkDayScheduleBlock;
            if (byv == null)
                return -1;

            return this.Add(byv);
        }

        /// <summary>
        /// Returns the new index from ArrayList, or -1 for null without adding anything.
        /// </summary>
        public int Add(ZkDayScheduleBlock value)
        {
            if (value == null)
                return -1;

            return arrList.Add(value);
        }

        bool IList.IsFixedSize
        {
            get { return (this.IsFixedSize); }
        }

        public bool IsFixedSize
        {
            get { return (arrList.IsFixedSize); }
        }

        #endregion

        #region ICollection Members

        public bool IsSynchronized
        {
            get { return (arrList.IsSynchronized); }
        }

        public int Count
        {
            get { return (arrList.Count); }
        }

        public void CopyTo(Array array, int index)
        {
            arrList.CopyTo(array, index);
        }

        /// <summary>
        /// Returns the collection itself as the lock object, while IsSynchronized reports the inner
        /// list's flag.
        /// </summary>
        public object SyncRoot
        {
            get { return (this); }
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Yields items typed as object, so a foreach with a ZkDayScheduleBlock variable casts each
        /// one.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return arrList.GetEnumerator();
        }

        #endregion
    }
}
