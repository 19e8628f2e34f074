/*
 * Checks the conversions between enum values and their text forms: GetValue maps server text to a
 * Gender, and Newtonsoft.Json maps JSON text to NotificationType.
 */
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Newtonsoft.Json;
using Xunit;

namespace Dralevik.Mobile.Tests.Rules
{
    public class StringToEnumTests
    {
        private class Notification
        {
            public NotificationType Type { get; set; }
        }

        [Fact]
        public void TheServersGenderTextTurnsIntoTheGenderAndBack()
        {
            Assert.Equal(Gender.Male, "Male".GetValue(Gender.NotDefined));
            Assert.Equal(Gender.Female, "Female".GetValue(Gender.NotDefined));
            // The fallback passed here is Female yet the result is NotDefined, so "NA" is matched
            // as text rather than falling back; the next line shows lower-case "male" is not
            // matched.
            Assert.Equal(Gender.NotDefined, "NA".GetValue(Gender.Female));
            Assert.Equal(Gender.NotDefined, "male".GetValue(Gender.NotDefined));
            Assert.Equal(Gender.NotDefined, ((string)null).GetValue(Gender.NotDefined));

            // Each value must survive the round trip through its own description.
            foreach (var gender in new[] { Gender.NotDefined, Gender.Male, Gender.Female })
            {
                Assert.Equal(gender, gender.GetDescription().GetValue(Gender.NotDefined));
            }
        }

        [Fact]
        public void AnEnumFromJsonReadsItsMemberNameAndAnUnknownNameAsTheDefault()
        {
            Assert.Equal(NotificationType.SaleAlert, JsonConvert.DeserializeObject<Notification>("{\"Type\":\"sale_alert\"}").Type);
            // A name with no matching member is expected to read as Unknown.
            Assert.Equal(NotificationType.Unknown, JsonConvert.DeserializeObject<Notification>("{\"Type\":\"brand_new_kind\"}").Type);
            Assert.Equal("sale_alert", NotificationType.SaleAlert.GetMemberValue());
        }
    }
}
