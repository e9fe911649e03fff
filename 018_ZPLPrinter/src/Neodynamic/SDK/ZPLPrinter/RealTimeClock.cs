/*
 * A settable clock: setting Now stores a base time and restarts a stopwatch, and reading adds the
 * elapsed time.
 */
using System;
using System.Diagnostics;


namespace Neodynamic.SDK.ZPLPrinter
{
	public class RealTimeClock
	{
		DateTime _jumpTo;
		Stopwatch _internalClock = new Stopwatch();

		public RealTimeClock(){}

		public DateTime Now
		{
			get
			{
				return _jumpTo.Add(_internalClock.Elapsed);
			}
			set
			{ 
				_jumpTo = value;
				_internalClock.Reset();
				_internalClock.Start();
			}
		}
	}
}
