/*
 * Base bindable object with a SetField helper for change notification and helpers that log "click"
 * analytics events through AnalyticsService. Every click helper builds a string dictionary of
 * event properties and logs it under PageName unless a custom page name is given. The retailer
 * helper adds its own fields and then goes through TrackClickEvent.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Dralevik.Mobile.Services;
using Xamarin.Forms;

namespace Dralevik.Mobile.ViewModels.Base
{
    public abstract class ExtendedBindableObject : BindableObject
    {
        #region Properties

        public string PageName { get; set; }

        public string PageNameAttribute { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Returns false and raises nothing when the value equals the current one by the type's
        /// default equality; propertyName defaults to the calling property's name.
        /// </summary>
        protected bool SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;

            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        public void TrackClickEvent(string elementName, IDictionary<string, string> args)
        {
            TrackClickEvent(elementName, null, args);
        }

        public void TrackClickEvent(string elementName, string sectionName = null, IDictionary<string, string> args = null)
        {
            // Copies args so the caller's dictionary isn't altered. The initializer uses Add, so
            // args that already hold "element_name" or "page_section" throw ArgumentException.
            // page_section is added even when sectionName is null.
            var eventProperties = new Dictionary<string, string>(args ?? new Dictionary<string, string>())
            {
                { "element_name", elementName },
                { "page_section", sectionName }
            };

            AnalyticsService.Instance.LogAloomaEvent("click", PageName, false, eventProperties);
        }

        public void TrackClickEventWithCustomPageName(string elementName, string pageName, IDictionary<string, string> args = null)
        {
            var eventProperties = new Dictionary<string, string>(args ?? new Dictionary<string, string>())
            {
                { "element_name", elementName }
            };

            AnalyticsService.Instance.LogAloomaEvent("click", pageName, false, eventProperties);
        }

        /// <summary>
        /// Adds four keys to args directly, so a dictionary passed in is changed and must not
        /// already contain them. Null positions or priority are stored as null values.
        /// </summary>
        public void TrackRetailerInGroupClickEvent(int retailerId, int? priority, int absolutePosition, int? relativePosition, string sectionName = null, IDictionary<string, string> args = null)
        {
            if (args == null)
            {
                args = new Dictionary<string, string>();
            }

            args.Add("retailer_id", retailerId.ToString());
            args.Add("absolute_position", absolutePosition.ToString());
            args.Add("relative_position", relativePosition?.ToString());
            args.Add("priority", priority?.ToString());

            TrackClickEvent("retailer", sectionName, args);
        }

        #endregion
    }
}
