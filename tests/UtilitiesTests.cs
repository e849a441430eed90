/*
 * Checks two utilities through their public results: the intended leak lookup against fixed
 * pressure and leak pairs, and the XML writer that turns a data sequence into row elements under a
 * parent element. The XML tests share the Rows helper, which flattens each written row to a
 * "start-end:values" string so that whole outputs can be compared as lists.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using Xunit;
using Zentevik.Obtedex.TherapyDataContainers.Utilities;

namespace Zentevik.Obtedex.TherapyDataContainers.Tests
{
    public class IntendedLeakTableTests
    {
        [Theory]
        [InlineData(4f, 22f)]
        [InlineData(12.3f, 39f)]
        [InlineData(30f, 0f)]
        public void LooksUpTheLeakAtTheNearestHalfPressure(float pressure, float leak)
        {
            Assert.Equal(leak, IntendedLeakTable.GetIntendedLeakAtPressure(pressure));
        }
    }

    public class XMLUtilityTests
    {
        private static List<string> Rows<T>(T[] data, bool hexRadix)
        {
            XmlDocument document = new XmlDocument();
            // The Session element is never appended to the document; only its child rows are read
            // back.
            XmlElement session = document.CreateElement("Session");
            XMLUtility.ToXmlData(document, session, data, hexRadix);
            // The cast to XmlElement expects every written child to be an element, and any other
            // node type would throw here.
            return session.ChildNodes.Cast<XmlElement>()
                .Select(row => row.GetAttribute("StartIndex") + "-" + row.GetAttribute("EndIndex") + ":" + row.GetAttribute("Value"))
                .ToList();
        }

        private static string Values(int start, int count)
        {
            return string.Join(",", Enumerable.Range(start, count));
        }

        [Fact]
        public void SplitsDataIntoRowsOfFifty()
        {
            // 123 values give two full rows of fifty and a last row of 23, and EndIndex is
            // inclusive, so the last row ends at 100 + 23 - 1 = 122.
            Assert.Equal(
                new[] { "0-49:" + Values(0, 50), "50-99:" + Values(50, 50), "100-122:" + Values(100, 23) },
                Rows(Enumerable.Range(0, 123).ToArray(), false));
            // Exactly 100 values must not produce an empty third row.
            Assert.Equal(2, Rows(Enumerable.Range(0, 100).ToArray(), false).Count);
        }

        [Fact]
        public void WritesHexWithTwoDigitsAndOtherTypesAsText()
        {
            // Bytes in hex mode get 0x and two uppercase digits, so 10 becomes 0x0A.
            Assert.Equal(new[] { "0-1:0x0A,0xFF" }, Rows(new byte[] { 10, 255 }, true));
            // Floats are not turned into hex digits; they only gain the 0x prefix on their usual
            // text.
            Assert.Equal(new[] { "0-1:0x1.5,0x22" }, Rows(new[] { 1.5f, 22f }, true));
            Assert.Equal(new[] { "0-1:1.5,22" }, Rows(new[] { 1.5f, 22f }, false));
            CultureInfo culture = CultureInfo.CurrentCulture;
            // German culture uses a comma as the decimal separator, so these cases show that
            // values are written with invariant formatting. The finally block restores the culture
            // so later tests are unaffected.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal(new[] { "0-1:1.5,22" }, Rows(new[] { 1.5, 22.0 }, false));
                Assert.Equal(new[] { "0-0:0x2.5" }, Rows(new[] { 2.5m }, true));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void NullOrEmptyDataAppendsNothing()
        {
            XmlDocument document = new XmlDocument();
            XmlElement session = document.CreateElement("Session");
            // The cast gives the null argument a type so that the generic call can be resolved.
            XMLUtility.ToXmlData(document, session, (List<int>)null, false);
            XMLUtility.ToXmlData(document, session, new int[0], false);
            Assert.False(session.HasChildNodes);
        }

        [Fact]
        public void SliceHoldsTheGivenRangeWithAnInclusiveEndIndex()
        {
            XmlElement row = XMLUtility.ToXmlDataSlice(new XmlDocument(), Enumerable.Range(0, 10).ToList(), 2, 3, false);
            // With start 2 and count 3, the row covers 2, 3 and 4, so EndIndex is start + count -
            // 1.
            Assert.Equal(new[] { "2", "4", "2,3,4" }, new[] { row.GetAttribute("StartIndex"), row.GetAttribute("EndIndex"), row.GetAttribute("Value") });
        }
    }
}
