/*
 * One click record with a string id, an optional creation time, and its store as an
 * ExtendedStoreModel.
 */
using System;

namespace Dralevik.Mobile.Models.ResponseModels.Wallet
{
    public class CashbackClickModel
    {
        public string Id { get; set; }

        public DateTime? CreatedAt { get; set; }

        public ExtendedStoreModel Rule { get; set; }
    }
}
