/*
 * Groups notifications under one retailer with its id, name, domain and nullable stakes;
 * Notifications stays null if absent.
 */
using System.Collections.Generic;

namespace Dralevik.Mobile.Models.ResponseModel.Notifications
{
    public class RetailerNotificationResponseModel
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Domain { get; set; }

        public double? Stake { get; set; }

        public double? PlusStake { get; set; }

        public List<NotificationModel> Notifications { get; set; }
    }
}
