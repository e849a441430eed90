using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;

namespace Zentevik.Obtedex.TherapyDataContainers.Utilities
{
    /// <summary>
    /// This class serializes to and from .NET XML objects
    /// </summary>
    public static class XMLUtility
    {
        private const int NUMBER_OF_VALUES_IN_THE_ROW = 50;

        /// <summary>
        /// For array
        /// Converts the supplied raw data into raw data in XML format. The resulting data is added to
        /// the suppplied XmlElement. The XmlElement is normally intended to be the Session node.
        /// </summary>
        /// <param name="document">The XmlDocument being formed.</param>
        /// <param name="xmlElement">The XmlElment to whch this data is to be added.</param>
        /// <param name="data">The data to be serialized into this element.</param>
        /// <param name="hexRadix">Whether the output should be in hex or decimal.</param>
        public static void ToXmlData<T>(XmlDocument document, XmlElement xmlElement, T[] data, bool hexRadix)
        {
            // Copies the array into a list so both overloads share the same row splitting.
            List<T> dataList = new List<T>(data);
            ToXmlData<T>(document, xmlElement, dataList, hexRadix);
        }

        /// <summary>
        /// For list
        /// Converts the supplied raw data into raw data in XML format. The resulting data is added to
        /// the suppplied XmlElement. The XmlElement is normally intended to be the Session node.
        /// </summary>
        /// <param name="document">The XmlDocument being formed.</param>
        /// <param name="xmlElement">The XmlElment to whch this data is to be added.</param>
        /// <param name="data">The data to be serialized into this element.</param>
        /// <param name="hexRadix">Whether the output should be in hex or decimal.</param>
        public static void ToXmlData<T>(XmlDocument document, XmlElement xmlElement, List<T> data, bool hexRadix)
        {
            // Null or empty data appends nothing to the element.
            if ((data != null) && (data.Count > 0))
            {
                // Splits the data into full rows of fifty plus one shorter row; 123 values give
                // two full rows and a final row of 23.
                int divideCount = data.Count / NUMBER_OF_VALUES_IN_THE_ROW;
                int remainder = data.Count - (divideCount * NUMBER_OF_VALUES_IN_THE_ROW);
                for (int i = 0; i < divideCount; i++)
                {
                    xmlElement.AppendChild(
                        ToXmlDataSlice<T>(
                            document, data, i * NUMBER_OF_VALUES_IN_THE_ROW, NUMBER_OF_VALUES_IN_THE_ROW, hexRadix));
                }

                // A count that is an exact multiple of fifty adds no empty trailing row.
                if (remainder != 0)
                {
                    xmlElement.AppendChild(
                        ToXmlDataSlice<T>(
                            document, data, divideCount * NUMBER_OF_VALUES_IN_THE_ROW, remainder, hexRadix));
                }
            }
        }

        /// <summary>
        /// Returns a slice of the data as an element whose attributes hold the values.
        /// </summary>
        /// <param name="document">The XmlDocument being formed.</param>
        /// <param name="data">The data to be serialized into this element.</param>
        /// <param name="startingIndex">Starting index</param>
        /// <param name="length">Length to query to end</param>
        /// <param name="hexRadix">Whether the output should be in hex or decimal.</param>
        /// <returns>The resulting element (a slice)</returns>
        public static XmlElement ToXmlDataSlice<T>(XmlDocument document, List<T> data, int startingIndex, int length, bool hexRadix)
        {
            XmlElement element = null;
            // GetRange throws when startingIndex and length run past the end of the list.
            List<T> range = data.GetRange(startingIndex, length);
            if ((range != null) && (range.Count > 0))
            {
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < range.Count; i++)
                {
                    if (hexRadix)
                    {
                        sb.Append("0x");
                        // X2 pads to at least two hex digits and only applies to integral types;
                        // floats, doubles and decimals, which reject it, and types that are not
                        // formattable print their normal text, with a point as decimal separator.
                        sb.Append(range[i] is float or double or decimal ? string.Format(CultureInfo.InvariantCulture, "{0}", range[i]) : string.Format("{0:X2}", range[i]));
                    }
                    else
                    {
                        // Invariant culture keeps a point as decimal separator, apart from the commas.
                        sb.Append(string.Format(CultureInfo.InvariantCulture, "{0}", range[i]));
                    }

                    // Values are comma separated with no trailing comma after the last one.
                    if (i < range.Count - 1)
                    {
                        sb.Append(",");
                    }
                }

                element = document.CreateElement("RawData");
                element.SetAttribute("StartIndex", startingIndex.ToString());
                // EndIndex is inclusive, so a row starting at 50 with 50 values reports 50 to 99.
                element.SetAttribute("EndIndex", ((startingIndex + length) - 1).ToString());
                element.SetAttribute("Value", sb.ToString());
            }

            // Null is returned when length is zero, and AppendChild in the callers would then
            // fail, so they only pass positive lengths.
            return element;
        }
    }
}
