using System;
using System.Collections.Generic;

namespace Zentevik.Obtedex.TherapyDataContainers.Utilities
{
    /// <summary>
    /// A static class to hold the intended leak table of pressure and corresponding leaks.
    /// </summary>
    public static class IntendedLeakTable
    {
        private const int PRESSURE_SCALE_FACTOR = 10;
        private static readonly IDictionary<int, int> intendedLeakTable;

        /// <summary>
        /// Static constructor to construct the intendedleak table.
        /// </summary>
        static IntendedLeakTable()
        {
            intendedLeakTable = new Dictionary<int, int>();
            // Each non-empty line must hold exactly "pressure,leak" as integers; other lines are
            // skipped, and a repeated pressure makes Add throw inside the static constructor.
            string[] strings = Resources.IntendedLeakAtPressure.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string str in strings)
            {
                string[] values = str.Split(',');
                int pressure = 0;
                int leak = 0;
                if ((values.Length == 2) && Int32.TryParse(values[0], out pressure) && Int32.TryParse(values[1], out leak))
                {
                    intendedLeakTable.Add(pressure, leak);
                }
            }
        }

        /// <summary>
        /// Looks up the intended leak given a pressure in cmh2o
        /// </summary>
        /// <param name="pressure">The pressure</param>
        /// <returns>The intended leak</returns>
        public static float GetIntendedLeakAtPressure(float pressure)
        {
            int intendedLeak = 0;
            if (intendedLeakTable != null)
            {
                // Rounds the pressure to the nearest half unit, then scales by ten; 12.3 becomes
                // 25, then 250 / 2 = 125, so table keys are pressures times ten in steps of five.
                int key = (int)Math.Round(pressure * 2) * PRESSURE_SCALE_FACTOR / 2;
                // Pressures missing from the table yield zero rather than an error.
                if (!intendedLeakTable.TryGetValue(key, out intendedLeak))
                {
                    intendedLeak = 0;
                }
            }
            return intendedLeak;
        }
    }
}
