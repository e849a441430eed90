using System.IO;

namespace Zentevik.Obtedex.TherapyDataContainers
{
    /// <summary>
    /// A static class to hold the text resources that ship inside this assembly.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// The intended leak table, one "pressure,leak" line per pressure, read from the embedded
        /// IntendedLeakAtPressure.csv.
        /// </summary>
        internal static string IntendedLeakAtPressure
        {
            get
            {
                using (Stream stream = typeof(Resources).Assembly.GetManifestResourceStream("IntendedLeakAtPressure.csv"))
                using (StreamReader reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }
}
