using System;
using SQLite;

namespace Dralevik.Mobile.Storage.Models
{
    /// <summary>
    /// The single settings row of the local database. The connection provider creates it on first
    /// use, so readers can count on one row being there.
    /// </summary>
    [Table("Settings")]
    public class Settings : IBaseEntity
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public bool CongratsViewedBefore { get; set; }

        /// <summary>
        /// Counts launches that loaded a profile.
        /// </summary>
        public int CurrentAppSession { get; set; }

        public bool IsGuest { get; set; }

        public bool ShowOnboarding { get; set; }

        public bool OnboardingStarted { get; set; }

        public bool OnboardingFinished { get; set; }

        public bool OnboardingSkipped { get; set; }

        public int OnboardingStepIndex { get; set; }

        /// <summary>
        /// Time of the last retailer catalogue sync; MinValue asks for the full list.
        /// </summary>
        public DateTime RetailersUpdateDate { get; set; }

        public int SavedItemsCounter { get; set; }

        /// <summary>
        /// Feature flags as last read from the server, kept as JSON.
        /// </summary>
        public string SerializedUserFeatures { get; set; }

        public DateTime LastConfigurationUpdate { get; set; }
    }
}
