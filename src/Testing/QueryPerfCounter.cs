/*
 * Times code with the Windows high-resolution counter. The constructor reads the tick rate once,
 * Start and Stop record counter values, and Duration turns the difference into nanoseconds per
 * iteration.
 */
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace GalveDex.Testing
{
	public class QueryPerfCounter
	{
		private long start;
		private long stop;
		private long frequency;
		private decimal multiplier = new decimal(1000000000.0);

		[DllImport("kernel32.dll")]
		private static extern bool QueryPerformanceCounter(out long lpPerformanceCount);

		[DllImport("kernel32.dll")] 
		private static extern bool QueryPerformanceFrequency(out long lpFrequency);

		public QueryPerfCounter()
		{
			if(QueryPerformanceFrequency(out frequency) == false)
			{
				throw new Win32Exception();
			}
		}

		public void Start()
		{
			QueryPerformanceCounter(out start);
		}

		public void Stop()
		{
			QueryPerformanceCounter(out stop);
		}

		public double Duration(int iterations)
		{
			// E.g. 3000 ticks at 3,000,000 ticks per second over 1 iteration give 1,000,000 ns.
			return ((stop - start) * (double)multiplier / frequency) / iterations;
		}
	}
}
