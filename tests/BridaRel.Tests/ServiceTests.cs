/*
 * Checks Service1's helpers: the greeting, an encrypt and decrypt round trip with a key, today's
 * Shamsi date and a weekday name. The class joins no xUnit collection, so it gets no
 * DatabaseFixture.
 */
using System;
using System.Globalization;
using Xunit;

namespace BridaRel.Tests
{
    public class ServiceTests
    {
        private readonly Service1 _service = new Service1();

        [Fact]
        public void HelloWorld_Greets()
        {
            Assert.Equal("Hello World", _service.HelloWorld());
        }

        [Theory]
        [InlineData("سلام دنیا")]
        [InlineData("Hello, world")]
        public void Encrypt_ThenDecrypt_GivesTheTextBack(string text)
        {
            // The same key is used on both sides. Both the Persian and the ASCII text must come
            // back unchanged, and the cipher must differ from the input.
            string cipher = _service.Encrypt(text, "rahe-raz");
            Assert.NotEqual(text, cipher);
            Assert.Equal(text, _service.Decrypt(cipher, "rahe-raz"));
        }

        [Fact]
        public void GetCurrentShamsiDateFromServer_GivesTodaysShamsiDate()
        {
            PersianCalendar calendar = new PersianCalendar();
            DateTime now = DateTime.Now;
            // The expected date is built with PersianCalendar as year/month/day, with the year
            // padded to four digits and the month and day to two.
            string expected = string.Format("{0:0000}/{1:00}/{2:00}", calendar.GetYear(now), calendar.GetMonth(now), calendar.GetDayOfMonth(now));
            Assert.Equal(expected, _service.GetCurrentShamsiDateFromServer());
        }

        /// <summary>
        /// The expected name must match exactly, including its inner and trailing spaces.
        /// </summary>
        [Fact]
        public void RetDayOfWeak_NamesTheWeekday()
        {
            // 1403/01/01 (20 March 2024) was a Wednesday: چهارشنبه
            Assert.Equal("چهار شنبه ", _service.RetDayOfWeak("1403/01/01"));
        }
    }
}
