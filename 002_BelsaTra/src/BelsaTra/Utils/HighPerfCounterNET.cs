/*
 * Times named sections of code with the Windows performance counter, keeping the pass count, the
 * total time and the longest pass in ticks. HpcHelperNET keeps one counter per name per thread,
 * starts it in its constructor and stops it in Dispose, so a using block times its body. DumpHpcs
 * then logs each counter on the calling thread that has been started, largest total first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using log4net;

namespace BelsaTra.Utils
{
    public class HighPerfCounterNET
    {
        string m_name;
        bool m_started;
        long m_count;
        long m_total;
        long m_max;
        long m_lastStart;
        long m_frequency;

        public HighPerfCounterNET( string name )
        {
            m_name = name;
            m_started = false;
            Kernel32.QueryPerformanceFrequency( out m_frequency );
        }

        /// <summary>
        /// The count goes up on Start, so a Start with no Stop after it is counted but adds no
        /// time.
        /// </summary>
        public void Start()
        {
            m_started = true;
            ++m_count;
            Kernel32.QueryPerformanceCounter( out m_lastStart );
        }

        public void Stop()
        {
            m_started = false;
            long now = 0;

            Kernel32.QueryPerformanceCounter( out now );

            // Ticks elapsed since the last Start. A Stop with no earlier Start measures from 0,
            // either at first use or after Reset.
            long currentPass = now - m_lastStart;
            m_total += currentPass;
            if ( currentPass > m_max )
                m_max = currentPass;
        }

        public void Reset()
        {
            m_started = false;
            m_count = 0;
            m_total = 0;
            m_max = 0;
            m_lastStart = 0;
        }

        public override string ToString()
        {
            return String.Format( "{0}\t{1}\t{2:#,0.000}\t{3:#,0.000}\t{4}", m_name, m_count, AverageMillis(), MaxMillis(), TotalMillis() );
        }

        /// <summary>
        /// Ticks become milliseconds as 1000 × ticks ÷ ticks per second. With a frequency of
        /// 10,000,000 and 25,000,000 total ticks over 5 passes, the total is 2500 ms and the
        /// average is 500 ms. With no passes this is 0 ÷ 0, which gives NaN.
        /// </summary>
        public double AverageMillis()
        {
            return ( 1000d * m_total / m_frequency / m_count );
        }

        public double MaxMillis()
        {
            return ( 1000d * m_max / m_frequency );
        }

        public int TotalMillis()
        {
            // The result is truncated to int, so 2500.9 ms reports as 2500.
            return ( int )( 1000d * m_total / m_frequency );
        }

        public long Count()
        {
            return m_count;
        }
    }

    public class HpcHelperNET : IDisposable
    {
        HighPerfCounterNET m_counter;

        /// <summary>
        /// ThreadStatic gives each thread its own dictionary, and the field starts as null on every
        /// thread. That is why Counters creates the dictionary lazily on first use.
        /// </summary>
        [ThreadStatic]
        private static Dictionary<string, HighPerfCounterNET> counters;

        public HpcHelperNET( string name )
        {
            m_counter = GetHpc( name );
            m_counter.Start();
        }

        public void Dispose()
        {
            m_counter.Stop();
        }

        public static HighPerfCounterNET GetHpc( string name )
        {
            if ( !Counters.ContainsKey( name ) )
            {
                HighPerfCounterNET newCounter = new HighPerfCounterNET( name );
                Counters[ name ] = newCounter;
                return newCounter;
            }
            else
            {
                return Counters[ name ];
            }
        }

        private static Dictionary<string, HighPerfCounterNET> Counters
        {
            get
            {
                if ( counters == null )
                {
                    counters = new Dictionary<string, HighPerfCounterNET>();
                }
                return counters;
            }
        }

        public static void ResetHpcs()
        {
            foreach ( HighPerfCounterNET hpc in Counters.Values )
            {
                hpc.Reset();
            }
        }

        public static void DumpHpcs()
        {
            ILog logger = LogManager.GetLogger( "Profile" );
            foreach ( HighPerfCounterNET hpc in Counters.Values.OrderByDescending( c => c.TotalMillis() ) )
            {
                if ( hpc != null && hpc.Count() > 0 )
                    logger.Info( hpc.ToString() );
            }
        }
    }
}
