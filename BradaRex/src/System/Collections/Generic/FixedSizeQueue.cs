using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace System.Collections.Generic
{
    /// <summary>
    /// This class is implemented like <see cref="Queue{T}"/>, but keep elements amount
    /// at the same limit. When new item enqueue, the oldest one will be dequeued.
    /// </summary>
    /// <typeparam name="T">The type of item.</typeparam>
    public class FixedSizeQueue<T> : Queue<T>
    {
        /// <summary>
        /// Capacity of the queue.
        /// </summary>
        public int Capacity
        {
            get { return _capacity; }
            set
            {
                // Capacity is never below 1; 0 or negative values are stored as 1.
                if ( value < 1 )
                {
                    _capacity = 1;
                }
                else
                {
                    _capacity = value;
                }

                lock ( _lock )
                {
                    // Lowering the capacity drops the oldest items at once.
                    while ( this.Count > _capacity )
                    {
                        base.Dequeue();
                    }
                }
            }
        }

        /// <summary>
        /// True if amount of elements as equal to capacity.
        /// </summary>
        public bool IsFull
        {
            // Can be true when Count equals the capacity; Enqueue keeps Count from exceeding it.
            get { return this.Count >= _capacity; }
        }

        /// <summary>
        /// True if there are no element in queue.
        /// </summary>
        public bool IsEmpty
        {
            get { return this.Count <= 0; }
        }


        /// <summary>
        /// Object lock of child class because in update mode capacity might be changed while enqueue.
        /// </summary>
        readonly object _lock = new object();

        /// <summary>
        /// Max amount of elements in queue.
        /// </summary>
        private int _capacity = 10;

        /// <summary>
        /// Initiate the queue with given max amounts of elements.
        /// </summary>
        /// <param name="capacity">Max amounts of elements which the queue can contain.</param>
        public FixedSizeQueue( int capacity = 10 )
            : base( capacity )
        {
            Capacity = capacity;
        }

        /// <summary>
        /// Insert an item to the queue is it is not full, or dequeue an item
        /// then insert an item to the queue.
        /// </summary>
        /// <param name="item"></param>
        new public void Enqueue( T item )
        {
            // The add and the trimming are both serialised with Capacity changes.
            lock ( _lock )
            {
                base.Enqueue( item );

                // Drops from the front, so the newest items stay; capacity 3 with 1,2,3 then
                // enqueue 4 leaves 2,3,4.
                while ( this.Count > _capacity )
                {
                    base.Dequeue();
                }
            }
        }
    }
}
