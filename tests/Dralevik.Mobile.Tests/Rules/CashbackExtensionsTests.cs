/*
 * Checks GetCashbackPlusValue on a nullable double: the base times 2.7, a fraction from 0.8 up
 * rounded up and any lower fraction dropped, a cap at 99, and null for no cashback.
 */
using Dralevik.Mobile.Extensions;
using Xunit;

namespace Dralevik.Mobile.Tests.Rules
{
    public class CashbackExtensionsTests
    {
        [Theory]
        [InlineData(3.0, 8.0)]    // 8.1: the fraction under 0.8 is dropped
        [InlineData(4.0, 11.0)]   // 10.8: a fraction of 0.8 rounds up
        [InlineData(1.0, 2.0)]    // 2.7
        [InlineData(5.5, 15.0)]   // 14.85
        [InlineData(36.0, 97.0)]  // 97.2
        [InlineData(40.0, 99.0)]  // 108: capped
        [InlineData(0.0, 0.0)]
        public void PlusValueIsTheBaseTimesTwoPointSevenRoundedUpFromPointEightAndCapped(double cashback, double expected)
        {
            // The cast to double? selects the nullable extension that the app calls.
            Assert.Equal(expected, ((double?)cashback).GetCashbackPlusValue());
        }

        [Fact]
        public void NoCashbackHasNoPlusValue()
        {
            // No cashback gives null, not 0.
            Assert.Null(((double?)null).GetCashbackPlusValue());
        }
    }
}
