/*
 * Collects up to 128 integer samples per statistic and summarizes them as count, min, 15th, 50th
 * and 85th percentile, max and mean. UsageStatistics keeps one of these per aggregated key and
 * puts its ToString text into the report.
 */
namespace BaseServicesNet.UsageStatistics
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    class Aggregator
    {
        const int MAX_VALUES = 128;
        List<int> listOfValues;

        public Aggregator()
        {
            listOfValues = new List<int>();
        }
        public Aggregator(int value)
        {
            listOfValues = new List<int>();
            listOfValues.Add(value);
        }

        public void Add(int value)
        {
            // Samples past the 128th are dropped, so the summary covers only the first 128 values
            // reported.
            if (listOfValues.Count < MAX_VALUES)
            {
                listOfValues.Add(value);
            }
        }
        public void GetAggregatedValues(out int count, out int min, out int p15, out int p50, out int p85, out int max, out double avg)
        {
            if (listOfValues.Count == 0)
            {
                count = min = p15 = p50 = p85 = max = 0;
                avg = 0;
                return;
            }
            listOfValues.Sort();
            count = listOfValues.Count;

            min = listOfValues[0];
            // we follow this convention for percentiles: the element pX chosen s.t. (1-X) percentage of the data is higher
            p15 = listOfValues[(int)(count * 0.15)];
            p50 = listOfValues[(int)(count * 0.50)];
            p85 = listOfValues[(int)(count * 0.85)];
            max = listOfValues[count-1];

            avg = listOfValues.Average();
        }

        public override string ToString()
        {
            int count, min, p15, p50, p85, max;
            double avg;
            GetAggregatedValues(out count, out min, out p15, out p50, out p85, out max, out avg);
            // Values 1 through 10 give "10 1 2 6 9 10 5.5".
            return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3} {4} {5} {6:F1}", count, min, p15, p50, p85, max, avg);
        }
    }
}
