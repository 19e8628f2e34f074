/*
 * Pairs a card type with its mask string.
 */
using System;
using Dralevik.Mobile.Enums;

namespace Dralevik.Mobile.Models
{
    public class CardTypeMask
    {
        public CardType Type { get; set; }
        public string Mask { get; set; }
    }
}
