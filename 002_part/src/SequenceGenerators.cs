/*
 * Three chained lazy integer sequences, each class acting as both the sequence and its own cursor.
 * OuterSequenceIterator pulls from an AccumulatingIterator sized by its InitialLimit, and
 * AccumulatingIterator in turn pulls step values from an endless PowerSequenceIterator. Each class
 * tracks a state code: -2 when created as a sequence, 0 ready to start, 1 paused after a yield, -3
 * running with an inner cursor open, -1 finished. Advance only a cursor obtained from
 * GetEnumerator, since that call copies the public seed field into the private one the cursor
 * reads.
 */
using System;
using System.Diagnostics;
using System.Threading;

internal static partial class SequenceGenerators
{
    internal sealed partial class OuterSequenceIterator : ITypedSequence<int>, ISequence, ITypedCursor<int>, IResourceReleaser, ICursor
    {
        private int state;

        private int current;

        private int initialThreadId;

        /// <summary>
        /// Copy of InitialLimit taken in GetEnumerator; it serves both as the inner sequence's
        /// count and as the XOR mask on every value.
        /// </summary>
        private int limit;

        public int InitialLimit;

        /// <summary>
        /// Set to 7 on start and decremented per yield, so the eighth call stops even when the
        /// inner sequence still has values.
        /// </summary>
        private int remaining;

        private ITypedCursor<int> inner;

        /// <summary>
        /// The thread id lets only the first GetEnumerator call on the creating thread reuse this
        /// instance instead of allocating a new one.
        /// </summary>
        [DebuggerHidden]
        public OuterSequenceIterator(int state)
        {
            this.state = state;
            initialThreadId = Thread.CurrentThread.ManagedThreadId;
        }

        /// <summary>
        /// Yields at most seven values. On the first call it builds the inner accumulating cursor
        /// with count = limit. Each yielded value is the inner value XORed with limit, then
        /// possibly with one or two fixed masks. A later call disposes the inner cursor and stops
        /// once seven values are out.
        /// </summary>
        bool ICursor.__nc00e24ed2cf3c6e989e46e77()
        {
            try
            {
                switch (state)
                {
                    case 0:
                        state = -1;
                        remaining = 7;
                        AccumulatingIterator counts = new AccumulatingIterator(-2);
                        counts.InitialCount = limit;
                        inner = ((ITypedSequence<int>)counts).GetEnumerator();
                        state = -3;
                        break;
                    case 1:
                        state = -3;
                        if (remaining == 0)
                        {
                            ReleaseInner();
                            return false;
                        }
                        break;
                    default:
                        return false;
                }

                // If the inner sequence runs out first, fewer than seven values are produced and
                // the inner reference is cleared.
                if (inner.__nc00e24ed2cf3c6e989e46e77())
                {
                    int num = inner.__n2f03882ae34dd851fcbd7bb9() ^ limit;
                    // The second test below sees the result of this XOR. Example: inner value 1
                    // with limit 1 gives 0; its low two bits are zero, so it becomes 2005660044,
                    // whose low four bits are 12, so the second mask is skipped.
                    if ((num & 3) == 0)
                    {
                        num ^= 2005660044;
                    }
                    remaining = remaining - 1;
                    if ((num & 0xF) == 0)
                    {
                        num ^= -1189707964;
                    }
                    current = num;
                    state = 1;
                    return true;
                }
                ReleaseInner();
                inner = null;
                return false;
            }
            catch
            {
                ((IResourceReleaser)this).__n07a9e0797d0189c53dbf1c7a();
                // Before rethrowing, the instance runs its own release method; a bare throw keeps
                // the original stack trace.
                throw;
            }
        }

        /// <summary>
        /// Marks the cursor finished, then disposes the inner cursor if one was ever created.
        /// </summary>
        private void ReleaseInner()
        {
            state = -1;
            if (inner != null)
            {
                inner.__n07a9e0797d0189c53dbf1c7a();
            }
        }

        [DebuggerHidden]
        int ITypedCursor<int>.__n2f03882ae34dd851fcbd7bb9()
        {
            return current;
        }

        [DebuggerHidden]
        void ICursor.__nc29b8739a109b5e329ff16bb()
        {
            // Reset is unsupported; a fresh pass needs a new cursor from GetEnumerator.
            throw new NotSupportedException();
        }

        [DebuggerHidden]
        object ICursor.__n2f03882ae34dd851fcbd7bb9()
        {
            return current;
        }

        [DebuggerHidden]
        ITypedCursor<int> ITypedSequence<int>.GetEnumerator()
        {
            OuterSequenceIterator iterator;
            // Only a still-unenumerated instance on its creating thread hands out itself. Any
            // other request gets a new instance in state 0, so repeated or cross-thread
            // enumerations never share a position.
            if (state == -2 && initialThreadId == Thread.CurrentThread.ManagedThreadId)
            {
                state = 0;
                iterator = this;
            }
            else
            {
                iterator = new OuterSequenceIterator(0);
            }
            iterator.limit = InitialLimit;
            return iterator;
        }

        [DebuggerHidden]
        ICursor ISequence.__n1ef23462c058d5b33158be0e()
        {
            return ((ITypedSequence<int>)this).GetEnumerator();
        }
    }

    internal sealed partial class AccumulatingIterator : ITypedSequence<int>, ISequence, ITypedCursor<int>, IResourceReleaser, ICursor
    {
        private int state;

        private int current;

        private int initialThreadId;

        private int count;

        public int InitialCount;

        private int previous;

        private int value;

        private ITypedCursor<int> inner;

        private int step;

        [DebuggerHidden]
        public AccumulatingIterator(int state)
        {
            this.state = state;
            initialThreadId = Thread.CurrentThread.ManagedThreadId;
        }

        /// <summary>
        /// Yields a run of values starting at 1. Each next value is (last + previous + remaining
        /// count) XORed with (-1358275320 + step), where step is the power value fetched on the
        /// call before.
        /// </summary>
        bool ICursor.__nc00e24ed2cf3c6e989e46e77()
        {
            try
            {
                switch (state)
                {
                    case 0:
                        state = -1;
                        previous = 0;
                        value = 1;
                        inner = ((ITypedSequence<int>)new PowerSequenceIterator(-2)).GetEnumerator();
                        state = -3;
                        break;
                    case 1:
                        state = -3;
                        // Count is decremented before the test, and the first value is produced
                        // without touching it. So InitialCount 3 yields on counts 3, 2 and 1, then
                        // stops at 0.
                        count = count - 1;
                        if (count == 0)
                        {
                            ReleaseInner();
                            return false;
                        }
                        int last = value;
                        // Addition binds tighter than XOR, so this is (last + previous + count) ^
                        // (-1358275320 + step). Example with InitialCount 3: the second call has
                        // last 1, previous 0, count 2 and step 1, giving 3 ^ -1358275319.
                        value = last + previous + count ^ -1358275320 + step;
                        // Shifts the history so the next step sums the two most recent values.
                        previous = last;
                        break;
                    default:
                        return false;
                }

                if (inner.__nc00e24ed2cf3c6e989e46e77())
                {
                    // Step is read only after value has been computed, so each value mixes in the
                    // previous power element. Because the power sequence never ends, only the
                    // count stops this iterator.
                    step = inner.__n2f03882ae34dd851fcbd7bb9();
                    current = value;
                    state = 1;
                    return true;
                }
                ReleaseInner();
                inner = null;
                return false;
            }
            catch
            {
                ((IResourceReleaser)this).__n07a9e0797d0189c53dbf1c7a();
                throw;
            }
        }

        private void ReleaseInner()
        {
            state = -1;
            if (inner != null)
            {
                inner.__n07a9e0797d0189c53dbf1c7a();
            }
        }

        [DebuggerHidden]
        int ITypedCursor<int>.__n2f03882ae34dd851fcbd7bb9()
        {
            return current;
        }

        [DebuggerHidden]
        void ICursor.__nc29b8739a109b5e329ff16bb()
        {
            throw new NotSupportedException();
        }

        [DebuggerHidden]
        object ICursor.__n2f03882ae34dd851fcbd7bb9()
        {
            return current;
        }

        [DebuggerHidden]
        ITypedCursor<int> ITypedSequence<int>.GetEnumerator()
        {
            AccumulatingIterator iterator;
            if (state == -2 && initialThreadId == Thread.CurrentThread.ManagedThreadId)
            {
                state = 0;
                iterator = this;
            }
            else
            {
                iterator = new AccumulatingIterator(0);
            }
            iterator.count = InitialCount;
            return iterator;
        }

        [DebuggerHidden]
        ICursor ISequence.__n1ef23462c058d5b33158be0e()
        {
            return ((ITypedSequence<int>)this).GetEnumerator();
        }

    }

    /// <summary>
    /// Endless sequence 1, 2, 4, 8, 16, 32, then 5, 10, 20, 40 and onward. Doubling replaces 64
    /// with 5, and since 5 times a power of two is never 64, that swap happens only once.
    /// </summary>
    internal sealed class PowerSequenceIterator : ITypedSequence<int>, ISequence, ITypedCursor<int>, IResourceReleaser, ICursor
    {
        private int state;

        private int current;

        private int initialThreadId;

        private int value;

        [DebuggerHidden]
        public PowerSequenceIterator(int state)
        {
            this.state = state;
            initialThreadId = Thread.CurrentThread.ManagedThreadId;
        }

        [DebuggerHidden]
        void IResourceReleaser.__n07a9e0797d0189c53dbf1c7a()
        {
            // Setting state -2 makes any later advance return false. On the creating thread, it
            // also lets GetEnumerator hand this instance out again from the start.
            state = -2;
        }

        bool ICursor.__nc00e24ed2cf3c6e989e46e77()
        {
            switch (state)
            {
                case 0:
                    state = -1;
                    value = 1;
                    break;
                case 1:
                    state = -1;
                    value += value;
                    if (value != 64)
                    {
                        break;
                    }
                    value = 5;
                    break;
                default:
                    return false;
            }
            current = value;
            state = 1;
            return true;
        }

        [DebuggerHidden]
        int ITypedCursor<int>.__n2f03882ae34dd851fcbd7bb9()
        {
            return current;
        }

        [DebuggerHidden]
        void ICursor.__nc29b8739a109b5e329ff16bb()
        {
            throw new NotSupportedException();
        }

        [DebuggerHidden]
        object ICursor.__n2f03882ae34dd851fcbd7bb9()
        {
            return current;
        }

        [DebuggerHidden]
        ITypedCursor<int> ITypedSequence<int>.GetEnumerator()
        {
            PowerSequenceIterator iterator;
            if (state == -2 && initialThreadId == Thread.CurrentThread.ManagedThreadId)
            {
                state = 0;
                iterator = this;
            }
            else
            {
                iterator = new PowerSequenceIterator(0);
            }
            return iterator;
        }

        [DebuggerHidden]
        ICursor ISequence.__n1ef23462c058d5b33158be0e()
        {
            return ((ITypedSequence<int>)this).GetEnumerator();
        }
    }
}
