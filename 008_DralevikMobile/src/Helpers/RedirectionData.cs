/*
 * Immutable pair of a target tab and an optional payload object, with Data defaulting to null.
 */
using Dralevik.Mobile.Enums;

namespace Dralevik.Mobile.Helpers
{
    public class RedirectionData
    {
        public TabType Tab { get; }

        public object Data { get; }

        public RedirectionData(TabType tab, object data = null)
        {
            Tab = tab;
            Data = data;
        }
    }
}
