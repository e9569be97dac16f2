using System.Collections.Generic;
using System;

namespace System.Collections.Generic
{
    /// <summary>
    ///Define a circular buffer.
    /// </summary>
    /// <typeparam name="T">Element type of the buffer.</typeparam>
    public class CircularBuffer<T> : IEnumerable<T>
    {
        /// <summary>
        ///Capacity of the buffer.
        /// </summary>
        public int Capacity { get { return _buffer.Length; } }

        /// <summary>
        ///Used items count in the buffer.
        /// </summary>
        public int Count { get { return _count; } }

        /// <summary>
        ///Whether the buffer is empty.
        /// </summary>
        public bool IsEmpty { get { return Count <= 0; } }

        /// <summary>
        ///Whether the buffer is full.
        /// </summary>
        public bool IsFull { get { return Count >= Capacity; } }

        /// <summary>
        ///Get an item of the buffer by its index.
        /// <remarks>You can specify a value to an index to reset an item.</remarks>
        /// </summary>
        public T this[int index]
        {
            get
            {
                // Only index >= Count is rejected here. The index is relative to _start, not a raw
                // array slot.
                checkIndexOutOfRange(index);
                return _buffer[convertIndex(index)];
            }
            set
            {
                checkIndexOutOfRange(index);
                _buffer[convertIndex(index)] = value;
            }
        }



        /// <summary>
        ///Initialize an instance of the circular buffer type.
        /// </summary>
        /// <param name="capacity">Capacity of the buffer.</param>
        /// <exception cref="ArgumentOutOfRangeException">The capacity is invalid.</exception>
        public CircularBuffer(int capacity)
        {
            if (capacity <= 0)
            {
                throw new ArgumentOutOfRangeException("size", "Buffer size should be greater then 0.");
            }
            _buffer = new T[capacity];
        }



        ///<summary>
        ///Get the item from the beginning of the buffer.
        ///</summary>
        ///<exception cref="InvalidOperationException">Buffer is empty.</exception>
        public T First()
        {
            // Index 0 is always the oldest item, wherever _start sits in the array.
            checkBufferEmpty();
            return this[0];
        }

        ///<summary>
        ///Get the item from ending of the buffer.
        ///</summary>
        ///<exception cref="InvalidOperationException">Buffer is empty.</exception>
        public T Last()
        {
            checkBufferEmpty();
            // Count - 1 is the newest item, stored one slot before _end.
            return this[Count - 1];
        }

        /// <summary>
        ///Insert an item as the first one.
        /// <remarks>You can use this method to initialize starting items.</remarks>
        /// </summary>
        public void InsertFirst(T item)
        {
            // _start steps back first, so the new item lands in the slot before the current first
            // item.
            moveIndex(ref _start, false);
            _buffer[_start] = item;

            // When full, the slot just written held the last item and has been overwritten. _end
            // moves onto it and Count stays at Capacity.
            if (IsFull)
            {
                _end = _start;
                return;
            }
            _count++;
        }

        /// <summary>
        ///Insert an item as the last one.
        /// <remarks>You can use this method to initialize ending items.</remarks>
        /// </summary>
        public void InsertLast(T item)
        {
            // _end always points at the next free slot, so write first and then advance.
            _buffer[_end] = item;
            moveIndex(ref _end, true);

            // When full, _end has wrapped onto _start, so the oldest item is dropped by moving
            // _start forward. Count stays at Capacity.
            if (IsFull)
            {
                _start = _end;
                return;
            }
            _count++;
        }

        /// <summary>
        ///Remove the first item of the buffer.
        /// </summary>
        ///<exception cref="InvalidOperationException">Buffer is empty.</exception>
        public void RemoveFirst()
        {
            checkBufferEmpty();

            // The removed slot keeps its old reference until it is overwritten.
            moveIndex(ref _start, true);
            _count--;
        }

        /// <summary>
        ///Remove the last item of the buffer.
        /// </summary>
        ///<exception cref="InvalidOperationException">Buffer is empty.</exception>
        public void RemoveLast()
        {
            checkBufferEmpty();

            // Stepping _end back makes the last item's slot the next free slot.
            moveIndex(ref _end, false);
            _count--;
        }

        /// <summary>
        ///Add an item as the last one. (Stack operation)
        ///Notice: If the buffer is full, the first item will be removed first.
        /// </summary>
        public void Push(T item)
        {
            InsertLast(item);
        }

        /// <summary>
        ///Remove the last item and get it. (Stack operation)
        ///</summary>
        ///<exception cref="InvalidOperationException">Buffer is empty.</exception>
        public T Pop()
        {
            // Read before removing, because RemoveLast only moves _end.
            T item = Last();
            RemoveLast();
            return item;
        }

        /// <summary>
        ///Add an item as the last one. (Queue operation)
        /// </summary>
        public void Enqueue(T item)
        {
            InsertLast(item);
        }

        /// <summary>
        ///Remove the first item and get it. (Queue operation)
        ///</summary>
        ///<exception cref="InvalidOperationException">Buffer is empty.</exception>
        public T Dequeue()
        {
            // Read before removing, because RemoveFirst only moves _start.
            T item = First();
            RemoveFirst();
            return item;
        }



        /// <summary>
        /// Maps a logical index to an array slot, wrapping past the end of the array. With Capacity
        /// 4 and _start 3, index 0 gives slot 3 and index 2 gives 3 + 2 - 4 = 1.
        /// </summary>
        private int convertIndex(int index)
        {
            return _start + (index < Capacity - _start ? index : index - Capacity);
        }
        private void checkBufferEmpty()
        {
            if (IsEmpty)
            {
                throw new InvalidOperationException("Buffer is empty.");
            }
        }
        private void checkIndexOutOfRange(int index)
        {
            if (IsEmpty || index >= Count)
            {
                throw new IndexOutOfRangeException("Specified index does not exist.");
            }
        }
        private void moveIndex(ref int index, bool forward)
        {
            if (forward)
            {
                // Advances by one and wraps to 0 at Capacity.
                if ((index = index + 1) >= Capacity)
                {
                    index = 0;
                }
            }
            else
            {
                // Wraps from 0 to Capacity - 1 when stepping back.
                if (index <= 0)
                {
                    index = Capacity;
                }
                index--;
            }
        }



        /// <summary>
        ///Get the enumerator of the buffer.
        /// </summary>
        public System.Collections.Generic.IEnumerator<T> GetEnumerator()
        {
            // Enumerates in logical order from oldest to newest through the indexer, so wrapping
            // is handled.
            for (int i = 0; i < Count; i++)
            {
                yield return this[i];
            }
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }




        private int _start;
        private int _end;
        private T[] _buffer;
        private int _count;
    }
}
