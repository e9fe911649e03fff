/*
 * Yields a fixed sequence of seven ints: five constants, plus two values made by XORing seedValue
 * with a constant. State -2 means a fresh enumerable, 0 means ready, 1-7 are the steps and -1
 * means running or finished. GetEnumerator copies Seed into the enumerator, so the sequence
 * reflects Seed as it was at that moment.
 */
using System;

internal static class SequenceSource
{
	internal sealed class ValueSequenceIterator : EnumerableBase<int>, IEnumerableSource, ITypedIterator<int>, IDisposing, IStateIterator
	{
		private int state;
		private int current;
		private int initialThreadId;
		private int seedValue;
		/// <summary>
		/// Read only when GetEnumerator runs; changing it later does not affect an enumerator
		/// already handed out.
		/// </summary>
		public int Seed;
		[System.Diagnostics.DebuggerHidden]
		public ValueSequenceIterator(int initialState)
		{
			state = initialState;
			initialThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
		}
		[System.Diagnostics.DebuggerHidden]
		void IDisposing.Dispose()
		{
		}
		/// <summary>
		/// Each step sets state to -1 before producing its value and then moves to the next state.
		/// Case 7 and the default case (covering -1 and -2) return false.
		/// </summary>
		bool IStateIterator.MoveNext()
		{
			switch (state)
			{
			default:
			return false;
			case 0:
			state = -1;
			current = 1902793891;
			state = 1;
			return true;
			case 1:
			state = -1;
			current = seedValue ^ 185845899;
			state = 2;
			return true;
			case 2:
			state = -1;
			current = 1362716211;
			state = 3;
			return true;
			case 3:
			state = -1;
			current = 896703871;
			state = 4;
			return true;
			case 4:
			state = -1;
			current = 982201612;
			state = 5;
			return true;
			case 5:
			state = -1;
			current = seedValue ^ -2019536667;
			state = 6;
			return true;
			case 6:
			state = -1;
			current = -45931558;
			state = 7;
			return true;
			case 7:
			state = -1;
			return false;
			}
		}
		[System.Diagnostics.DebuggerHidden]
		int ITypedIterator<int>.Current()
		{
			return current;
		}
		[System.Diagnostics.DebuggerHidden]
		void IStateIterator.Reset()
		{
			// Reset is not supported and always throws NotSupportedException.
			throw new System.NotSupportedException();
		}
		[System.Diagnostics.DebuggerHidden]
		object IStateIterator.Current()
		{
			return current;
		}
		[System.Diagnostics.DebuggerHidden]
		ITypedIterator<int> EnumerableBase<int>.GetEnumerator()
		{
			ValueSequenceIterator iterator;
			// The enumerable hands out itself only the first time and only on the thread that
			// created it. Every other call gets a new iterator starting at state 0.
			if (state == -2 && initialThreadId == System.Threading.Thread.CurrentThread.ManagedThreadId)
			{
				state = 0;
				iterator = this;
			}
			else {
				iterator = new ValueSequenceIterator(0);
			}
			iterator.seedValue = Seed;
			return iterator;
		}
		[System.Diagnostics.DebuggerHidden]
		IStateIterator IEnumerableSource.GetIterator()
		{
			return ((EnumerableBase<int>) this).GetEnumerator();
		}
	}
}
