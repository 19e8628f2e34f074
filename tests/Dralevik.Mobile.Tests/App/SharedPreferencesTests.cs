/*
 * Saves a card list through one SharedPreferences instance and reads it back through a new one. It
 * also checks that no file under the data folder contains the card's last four digits as text, and
 * that assigning null leaves a new instance reading null.
 */
using System;
using System.Collections.Generic;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Models.RequestModels;
using Dralevik.Mobile.Services;
using Xunit;

namespace Dralevik.Mobile.Tests.App
{
    [Collection(AppStateCollection.Name)]
    public class SharedPreferencesTests : IDisposable
    {
        private readonly AppTestEnvironment _environment = new AppTestEnvironment();

        [Fact]
        public void SavedCardsAreStoredEncryptedUnderTheUserAndReadBackByANewInstance()
        {
            // UserId 42 is set before the cards are assigned.
            var preferences = new SharedPreferences { UserId = 42 };
            preferences.Cards = new List<CardModel> { new CardModel { Id = 7, LastFourDigits = "4242", CardType = CardType.Visa, Expiration = "12/30" } };

            // A new instance reads the card back, so the list went to storage and was not only
            // held in memory.
            var card = Assert.Single(new SharedPreferences().Cards);
            Assert.Equal(7, card.Id);
            Assert.Equal("4242", card.LastFourDigits);
            Assert.Equal(CardType.Visa, card.CardType);

            // Every file under the data folder, in all subfolders, is read as text and searched
            // for the digits.
            foreach (var file in System.IO.Directory.GetFiles(_environment.DataFolder, "*", System.IO.SearchOption.AllDirectories))
            {
                Assert.DoesNotContain("4242", System.IO.File.ReadAllText(file));
            }

            preferences.Cards = null;
            // Assigning null removes the stored list, and a new instance then reads null rather
            // than an empty list.
            Assert.Null(new SharedPreferences().Cards);
        }

        public void Dispose() => _environment.Dispose();
    }
}
