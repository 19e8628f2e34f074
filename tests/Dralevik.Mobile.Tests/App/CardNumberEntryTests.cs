/*
 * Drives the credit card number behavior through an Entry, assigning its Text as typing would.
 * Each assignment comes back regrouped for the detected network, with an extra digit or a
 * non-digit refused and the earlier text kept.
 */
using System;
using Dralevik.Mobile.Behaviors;
using Dralevik.Mobile.Enums;
using Xamarin.Forms;
using Xunit;

namespace Dralevik.Mobile.Tests.App
{
    [Collection(AppStateCollection.Name)]
    public class CardNumberEntryTests : IDisposable
    {
        private readonly AppTestEnvironment _environment = new AppTestEnvironment();

        [Fact]
        public void TypedDigitsAreGroupedForTheirCardNetworkAndOtherCharactersRefused()
        {
            var behavior = new CreditCardNumberBehavior();
            var entry = new Entry();
            entry.Behaviors.Add(behavior);

            entry.Text = "4242424242424242";
            // Sixteen Visa digits come back in four groups of four.
            Assert.Equal("4242 4242 4242 4242", entry.Text);
            Assert.Equal(CardType.Visa, behavior.CardType);

            entry.Text = "4242 4242 4242 42429";
            // A seventeenth digit is refused, leaving the 16-digit text.
            Assert.Equal("4242 4242 4242 4242", entry.Text);

            entry.Text = "4242 4242 4242 424x";
            // The letter is refused and the previous text stays.
            Assert.Equal("4242 4242 4242 4242", entry.Text);

            entry.Text = "378282246310005";
            // The 15 Amex digits are grouped 4-6-5.
            Assert.Equal("3782 822463 10005", entry.Text);
            Assert.Equal(CardType.Amex, behavior.CardType);

            entry.Text = "2223 0031 2200 3222";
            Assert.Equal(CardType.MasterCard, behavior.CardType);

            entry.Text = "60111";
            // A Discover number is grouped while still short: five digits give a group of four and
            // a group of one.
            Assert.Equal("6011 1", entry.Text);
            Assert.Equal(CardType.Discover, behavior.CardType);
        }

        public void Dispose() => _environment.Dispose();
    }
}
