using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using Zentevik.Obtedex.TherapyDataContainers.Utilities;

namespace Zentevik.Obtedex.TherapyDataContainers.Example
{
    /// <summary>
    /// Prints the intended leak at each pressure given, then those leaks as the raw data of a Session.
    /// Usage: dotnet run --project example -- [--hex] PRESSURE...
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            bool hexRadix = false;
            List<int> leaks = new List<int>();
            foreach (string arg in args)
            {
                if (arg == "--hex")
                {
                    hexRadix = true;
                    continue;
                }

                float pressure = float.Parse(arg, CultureInfo.InvariantCulture);
                float leak = IntendedLeakTable.GetIntendedLeakAtPressure(pressure);
                Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} cmH2O: {1} L/min", pressure, leak));
                leaks.Add((int)leak);
            }

            XmlDocument document = new XmlDocument();
            XmlElement session = document.CreateElement("Session");
            document.AppendChild(session);
            XMLUtility.ToXmlData(document, session, leaks, hexRadix);
            Console.WriteLine(document.OuterXml);
        }
    }
}
