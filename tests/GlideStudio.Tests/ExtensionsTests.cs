/*
 * Checks the string conversions in GlideDesignerCore.Helpers: XML escaping of all five markup
 * characters and its reverse, color to hex without alpha, case-blind bool parsing, and integer
 * parsing that rejects trailing text.
 */
using System;
using GlideDesignerCore.Helpers;
using Xunit;

namespace GlideStudio.Tests
{
    /// <summary>
    /// The conversions that saving and opening a project rest on
    /// </summary>
    public class ExtensionsTests
    {
        [Fact]
        public void EscapeXmlRoundTripsEveryMarkupCharacter()
        {
            // The literal "&lt;" must come back as itself, so escaping turns it into "&amp;lt;".
            const string text = "A & B <\"quoted\"> 'it' &lt;";

            var escaped = text.EscapeXml();

            Assert.Equal("A &amp; B &lt;&quot;quoted&quot;&gt; &apos;it&apos; &amp;lt;", escaped);
            Assert.Equal(text, escaped.UnescapeXml());
        }

        [Fact]
        public void ColorToHexDropsAlpha()
        {
            // Alpha 10 is dropped, and 36, 255, 143 become 24, FF, 8F in uppercase.
            Assert.Equal("24FF8F", System.Drawing.Color.FromArgb(10, 36, 255, 143).ColorToHex());
        }

        [Fact]
        public void BoolsRoundTripWhateverTheCase()
        {
            Assert.Equal("True", true.BoolToString());
            Assert.Equal("False", false.BoolToString());
            Assert.True("TRUE".BoolFromString());
            Assert.True(true.BoolToString().BoolFromString());
            Assert.False("yes".BoolFromString());
        }

        [Fact]
        public void IntFromStringThrowsOnMalformedText()
        {
            Assert.Equal(-42, "-42".IntFromString());
            Assert.Throws<FormatException>(() => "12px".IntFromString());
        }
    }
}
