// Stand-in for the app's two backends: the seed data, the in-memory state and the rules that
// compute item prices, stock markers, alerts and wallet figures from them.
using System.Globalization;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Server
{
    public class Seed
    {
        public JsonObject AppVersion { get; set; }
        public JsonObject Health { get; set; }
        public Dictionary<string, CurrencySeed> Currencies { get; set; }
        public double WelcomeBonus { get; set; }
        public double MinimalWithdrawAmount { get; set; }
        public int CashbackConfirmationDays { get; set; }
        public int DaysBetweenPayouts { get; set; }
        public JsonObject Features { get; set; }
        public List<GroupSeed> Groups { get; set; }
        public List<CategorySeed> Categories { get; set; }
        public List<RetailerSeed> Retailers { get; set; }
        public List<string> BlockedShopOfferDomains { get; set; }
        public Dictionary<string, string> TaxRates { get; set; }
        public List<CouponSeed> Coupons { get; set; }
        public List<AdSeed> TextAds { get; set; }
        public List<AdSeed> Deals { get; set; }
        public List<AdSeed> Advertisements { get; set; }
        public List<PlanSeed> PrelaunchPlans { get; set; }
        public List<ProductSeed> Products { get; set; }
    }

    public class CurrencySeed
    {
        public string Symbol { get; set; }
        public double Rate { get; set; }
    }

    public class GroupSeed
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Slug { get; set; }
    }

    public class CategorySeed : GroupSeed
    {
        public int Position { get; set; }
    }

    public class RetailerSeed
    {
        public int Id { get; set; }
        public int SelfId { get; set; }
        public string Name { get; set; }
        public string Domain { get; set; }
        public int Priority { get; set; }
        public double? Stake { get; set; }
        public double? PlusStake { get; set; }
        public List<string> Groups { get; set; }
        public List<int> CategoryIds { get; set; }
        public string Description { get; set; }
        public string SpecialTAndC { get; set; }
        public string WhatHappensNext { get; set; }
        public List<JsonObject> Faq { get; set; }
        public bool StorePageAvailable { get; set; }
        public bool KarmaGives { get; set; }
        public double CreatedDay { get; set; }
        public double UpdatedDay { get; set; }
        public double? CheckoutDiscount { get; set; }
        public List<JsonObject> Shipping { get; set; }
    }

    public class CouponSeed
    {
        public int Id { get; set; }
        public int RetailerId { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public int OfferType { get; set; }
        public double? Rate { get; set; }
        public int Popularity { get; set; }
        public double CreatedDay { get; set; }
        public double? LastSuccessDay { get; set; }
    }

    public class AdSeed
    {
        public int AdPackageId { get; set; }
        public int RetailerId { get; set; }
        public string Type { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string H2Text { get; set; }
        public string Link { get; set; }
        public double CreatedDay { get; set; }
    }

    public class PlanSeed
    {
        public int Id { get; set; }
        public double? Price { get; set; }
        public double? PriceMonthly { get; set; }
        public string Period { get; set; }
    }

    public class ProductSeed
    {
        public int Id { get; set; }
        public string Domain { get; set; }
        public string Path { get; set; }
        public string Name { get; set; }
        public string Brand { get; set; }
        public string Category { get; set; }
        public string Description { get; set; }
        public string CouponText { get; set; }
        public Dictionary<string, List<string>> Properties { get; set; }
        public List<PricePoint> History { get; set; }
        public List<ReviewSeed> Reviews { get; set; }
    }

    public class PricePoint
    {
        public double Day { get; set; }
        public double Price { get; set; }
        public string Stock { get; set; }
    }

    public class ReviewSeed
    {
        public string Author { get; set; }
        public double Rating { get; set; }
        public string Content { get; set; }
        public double Day { get; set; }
    }

    public class PayPalAccount
    {
        public string Email { get; set; }
        public string FullName { get; set; }
        public bool Confirmed { get; set; }
        public string ConfirmToken { get; set; }
    }

    public class Earning
    {
        public string Id { get; set; }
        public DateTime CreatedAt { get; set; }
        public string Type { get; set; }
        public double Value { get; set; }
        public double Price { get; set; }
        public int? RetailerId { get; set; }
        public string ClickId { get; set; }
        public string OrderId { get; set; }
        public bool Checkout { get; set; }
        public DateTime ConfirmAt { get; set; }
    }

    public class Click
    {
        public string Id { get; set; }
        public DateTime CreatedAt { get; set; }
        public int RetailerId { get; set; }
    }

    public class Payout
    {
        public DateTime ConfirmedAt { get; set; }
        public double Value { get; set; }
    }

    public class Bonus
    {
        public long Id { get; set; }
        public string Kind { get; set; }
        public double Value { get; set; }
        public bool Shown { get; set; }
    }

    public class UserList
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }

    public class Item
    {
        public int Id { get; set; }
        public int ProductId { get; set; }
        public DateTime CreatedAt { get; set; }
        public double SavedPrice { get; set; }
        public bool Favorite { get; set; }
        public bool Fulfilled { get; set; }
        public bool PreventNotifications { get; set; }
        public string NotifyWhen { get; set; } = "any";
        public Dictionary<string, string> Properties { get; set; } = new Dictionary<string, string>();
        public List<int> ListIds { get; set; } = new List<int>();
        public string Url { get; set; }
    }

    public class Notification
    {
        public int Id { get; set; }
        public string Uuid { get; set; }
        public string Type { get; set; }
        public int ItemId { get; set; }
        public DateTime CreatedAt { get; set; }
        public bool Seen { get; set; }
        public DateTime? RemindAt { get; set; }
    }

    public class Card
    {
        public long Id { get; set; }
        public string LastFourDigits { get; set; }
        public int CardType { get; set; }
        public JsonObject Address { get; set; }
        public string Expiration { get; set; }
        public bool IsDefault { get; set; }
        public string ExternalId { get; set; }
    }

    public class Order
    {
        public int Id { get; set; }
        public double Amount { get; set; }
        public double Subtotal { get; set; }
        public string Currency { get; set; }
        public string Status { get; set; }
        public string Name { get; set; }
        public int Quantity { get; set; }
        public string Url { get; set; }
        public DateTime CreatedAt { get; set; }
        public int RetailerId { get; set; }
        public Dictionary<string, string> Properties { get; set; }
    }

    public class User
    {
        public int Id { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string Name { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Gender { get; set; } = "NA";
        public DateTime? Birthday { get; set; }
        public DateTime CreatedAt { get; set; }
        public bool Guest { get; set; }
        public string Token { get; set; }
        public string UserToken { get; set; }
        public string Provider { get; set; }
        public string Uid { get; set; }
        public string PreferredCurrency { get; set; } = "USD";
        public string CountryCode { get; set; }
        public JsonObject Options { get; set; }
        public bool? AcceptedCookies { get; set; }
        public int? PrelaunchPlanId { get; set; }
        public bool TutorialFinished { get; set; }
        public bool CongratsPopupViewed { get; set; }
        public string DeviceToken { get; set; }
        public string AppsflyerUid { get; set; }
        public string ResetToken { get; set; }
        public PayPalAccount PayPal { get; set; }
        public int TotalTagsEver { get; set; }
        public List<int> FavoriteRetailers { get; } = new List<int>();
        public List<Click> Visits { get; } = new List<Click>();
        public List<Click> Clicks { get; } = new List<Click>();
        public List<Earning> Earnings { get; } = new List<Earning>();
        public List<Payout> Payouts { get; } = new List<Payout>();
        public List<Bonus> Bonuses { get; } = new List<Bonus>();
        public List<UserList> Lists { get; } = new List<UserList>();
        public List<Item> Items { get; } = new List<Item>();
        public List<Notification> Notifications { get; } = new List<Notification>();
        public HashSet<string> NotificationKeys { get; } = new HashSet<string>();
        public List<Card> Cards { get; } = new List<Card>();
        public List<JsonObject> Addresses { get; } = new List<JsonObject>();
        public List<Order> Orders { get; } = new List<Order>();
        public List<JsonObject> Feedback { get; } = new List<JsonObject>();
        public List<Session> Sessions { get; } = new List<Session>();
    }

    public class Session
    {
        public int Id { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        public DateTime LastActivityAt { get; set; }
        public DateTime UpdatedAt { get; set; }
        public int UserId { get; set; }
        public string Source { get; set; }
        public string Platform { get; set; }
        public string PlatformVersion { get; set; }
        public string Os { get; set; }
        public string OsVersion { get; set; }
        public string Browser { get; set; }
        public string BrowserVersion { get; set; }
        public string ScreenResolution { get; set; }
    }

    public class Email
    {
        public string To { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string Token { get; set; }
        public DateTime SentAt { get; set; }
    }

    public class ProductState
    {
        public double Price { get; set; }
        public string Stock { get; set; }
        public DateTime At { get; set; }
    }

    public class State
    {
        public static readonly JsonSerializerOptions SnakeJson = new JsonSerializerOptions
        {
            PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower,
            PropertyNameCaseInsensitive = true
        };

        private int _nextId = 1000;

        public State(Seed seed)
        {
            Seed = seed;
            Epoch = DateTime.UtcNow;
            Features = (JsonObject)seed.Features.DeepClone();
            AppVersion = (JsonObject)seed.AppVersion.DeepClone();
        }

        public Seed Seed { get; }
        public DateTime Epoch { get; }
        public TimeSpan ClockOffset { get; set; }
        public DateTime Now => DateTime.UtcNow + ClockOffset;
        public JsonObject Features { get; set; }
        public JsonObject AppVersion { get; set; }
        public List<User> Users { get; } = new List<User>();
        public List<Email> Outbox { get; } = new List<Email>();
        public HashSet<string> ApprovedCards { get; } = new HashSet<string>();
        public bool ApproveAllCards { get; set; }
        public Dictionary<string, JsonObject> OAuthCodes { get; } = new Dictionary<string, JsonObject>();
        public Dictionary<string, JsonObject> PaymentMethods { get; } = new Dictionary<string, JsonObject>();

        public static State Load(string path)
        {
            var seed = JsonSerializer.Deserialize<Seed>(File.ReadAllText(path), SnakeJson);
            return new State(seed);
        }

        public int NextId() => ++_nextId;

        public static string NewToken(int bytes = 24) => System.Convert.ToHexString(RandomNumberGenerator.GetBytes(bytes)).ToLowerInvariant();

        public DateTime At(double day) => Epoch.AddDays(day);

        public User FindByToken(string token) => string.IsNullOrEmpty(token) ? null : Users.FirstOrDefault(u => u.Token == token);

        public User FindByEmail(string email) => string.IsNullOrEmpty(email) ? null : Users.FirstOrDefault(u => string.Equals(u.Email, email.Trim(), StringComparison.OrdinalIgnoreCase));

        // The app sends either the retailer's id or its regional self_id; both are accepted.
        public RetailerSeed Retailer(int id) => Seed.Retailers.FirstOrDefault(r => r.SelfId == id) ?? Seed.Retailers.FirstOrDefault(r => r.Id == id);

        public RetailerSeed RetailerByHost(string host)
        {
            var bare = NormalizeHost(host);
            return Seed.Retailers.FirstOrDefault(r => bare == r.Domain || bare.EndsWith("." + r.Domain));
        }

        public static string NormalizeHost(string host)
        {
            host = (host ?? string.Empty).ToLowerInvariant();
            return host.StartsWith("www.") ? host.Substring(4) : host;
        }

        public ProductSeed Product(int id) => Seed.Products.FirstOrDefault(p => p.Id == id);

        public ProductSeed ProductByUrl(Uri uri)
        {
            var host = NormalizeHost(uri.Host);
            var path = uri.AbsolutePath.TrimEnd('/');
            return Seed.Products.FirstOrDefault(p => p.Domain == host && string.Equals(p.Path.TrimEnd('/'), path, StringComparison.OrdinalIgnoreCase));
        }

        public static string ProductUrl(ProductSeed product) => $"https://{product.Domain}{product.Path}";

        public User NewUser(bool guest)
        {
            var user = new User
            {
                Id = NextId(),
                Guest = guest,
                CreatedAt = Now,
                Token = NewToken(),
                UserToken = NewToken(),
                CountryCode = (string)Seed.Health["country_code"],
                Options = DefaultOptions()
            };
            Users.Add(user);
            return user;
        }

        public void GrantWelcomeBonus(User user)
        {
            if (Seed.WelcomeBonus <= 0 || user.Bonuses.Any(b => b.Kind == "welcome"))
            {
                return;
            }

            user.Bonuses.Add(new Bonus { Id = NextId(), Kind = "welcome", Value = Seed.WelcomeBonus });
            user.Earnings.Add(new Earning { Id = $"bonus-{NextId()}", CreatedAt = Now, ConfirmAt = Now, Type = "bonus", Value = Seed.WelcomeBonus });
        }

        private JsonObject DefaultOptions()
        {
            var options = new JsonObject { ["id"] = NextId(), ["text_alerts"] = null, ["personalized_sales_alerts"] = true, ["tormetor_available"] = null };
            foreach (var key in new[]
            {
                "email_alerts", "email_updates", "enable_web_push_notification", "enable_mobile_sale_notifications",
                "enable_mobile_back_in_stock_notifications", "enable_mobile_low_in_stock_notifications", "partners_news",
                "send_promotions", "send_coupons", "enable_mobile_push_notifications", "send_back_in_stock", "send_low_in_stock",
                "personalized_sales_alerts_mobile", "send_back_in_stock_mobile", "send_low_in_stock_mobile", "send_promotions_mobile",
                "send_account_information", "send_account_information_mobile"
            })
            {
                options[key] = true;
            }

            return options;
        }

        // Merges a guest's saved data into the account it signs in to, then drops the guest.
        public void MergeGuest(User target, int? guestId)
        {
            var guest = Users.FirstOrDefault(u => u.Id == guestId && u.Guest && u != target);
            if (guest == null)
            {
                return;
            }

            foreach (var list in guest.Lists)
            {
                var same = target.Lists.FirstOrDefault(l => string.Equals(l.Name, list.Name, StringComparison.OrdinalIgnoreCase));
                if (same != null)
                {
                    guest.Items.ForEach(i => i.ListIds = i.ListIds.Select(id => id == list.Id ? same.Id : id).ToList());
                }
                else
                {
                    target.Lists.Add(list);
                }
            }

            foreach (var item in guest.Items.Where(i => target.Items.All(t => t.ProductId != i.ProductId)))
            {
                target.Items.Add(item);
            }

            target.TotalTagsEver += guest.TotalTagsEver;
            target.FavoriteRetailers.AddRange(guest.FavoriteRetailers.Except(target.FavoriteRetailers));
            target.Visits.AddRange(guest.Visits);
            target.Clicks.AddRange(guest.Clicks);
            target.Earnings.AddRange(guest.Earnings);
            Users.Remove(guest);
        }

        public string SendEmail(string to, string subject, string bodyFormat)
        {
            var token = NewToken(16);
            var email = new Email { To = to, Subject = subject, Body = string.Format(bodyFormat, token), Token = token, SentAt = Now };
            Outbox.Add(email);
            Console.WriteLine($"[mail] to {to}: {subject} -- {email.Body}");
            return token;
        }

        public ProductState StateAt(ProductSeed product, DateTime time)
        {
            var points = product.History.OrderBy(p => p.Day).ToList();
            var point = points.LastOrDefault(p => At(p.Day) <= time) ?? points.First();
            return new ProductState { Price = point.Price, Stock = point.Stock, At = At(point.Day) };
        }

        public ProductState Current(ProductSeed product) => StateAt(product, Now);

        public static bool InStock(string stock) => stock != "out_of_stock";

        public bool OnSale(Item item, ProductSeed product) => Current(product).Price < item.SavedPrice;

        public bool BackInStock(Item item, ProductSeed product)
        {
            if (!InStock(Current(product).Stock))
            {
                return false;
            }

            return !InStock(StateAt(product, item.CreatedAt).Stock) ||
                   product.History.Any(p => !InStock(p.Stock) && At(p.Day) > item.CreatedAt && At(p.Day) <= Now);
        }

        public bool LowInStock(ProductSeed product) => Current(product).Stock == "low_in_stock";

        public string Marker(Item item, ProductSeed product)
        {
            var current = Current(product);
            if (!InStock(current.Stock))
            {
                return "Out Of Stock";
            }

            if (BackInStock(item, product))
            {
                return "Back In Stock";
            }

            if (current.Stock == "low_in_stock")
            {
                return "Low In Stock";
            }

            return OnSale(item, product) ? "On Sale" : null;
        }

        public CurrencySeed Currency(string code) => Seed.Currencies.TryGetValue(code ?? "USD", out var currency) ? currency : Seed.Currencies["USD"];

        public double Convert(double usd, string currency) => Math.Round(usd * Currency(currency).Rate, 2);

        public object PriceInfo(double amount, string currency)
        {
            var rounded = Math.Round(amount, 2);
            var integer = Math.Floor(rounded);
            return new
            {
                Full = rounded,
                Integer = integer.ToString(CultureInfo.InvariantCulture),
                Fraction = ((int)Math.Round((rounded - integer) * 100)).ToString("00", CultureInfo.InvariantCulture),
                Humanized = Currency(currency).Symbol + rounded.ToString("N2", CultureInfo.InvariantCulture)
            };
        }

        public object PriceModel(double savedUsd, double currentUsd, string currency)
        {
            return new
            {
                Price = PriceInfo(Convert(currentUsd, currency), currency),
                OriginalPrice = PriceInfo(Convert(savedUsd, currency), currency),
                CurrentPrice = PriceInfo(Convert(currentUsd, currency), currency),
                Currency = new { Name = currency, Symbol = Currency(currency).Symbol },
                OriginalCurrency = "USD"
            };
        }

        // Turns the price and stock history of every saved item into alerts: a price drop past the
        // item's notify_when threshold, a return to stock, or stock running low, each once.
        public void SyncNotifications(User user)
        {
            foreach (var item in user.Items.Where(i => !i.PreventNotifications && !i.Fulfilled))
            {
                var product = Product(item.ProductId);
                var previous = StateAt(product, item.CreatedAt);
                foreach (var point in product.History.OrderBy(p => p.Day).Where(p => At(p.Day) > item.CreatedAt && At(p.Day) <= Now))
                {
                    string type = null;
                    if (!InStock(previous.Stock) && InStock(point.Stock))
                    {
                        type = OptionOn(user, "enable_mobile_back_in_stock_notifications") ? "back_in_stock_alert" : null;
                    }
                    else if (previous.Stock == "in_stock" && point.Stock == "low_in_stock")
                    {
                        type = OptionOn(user, "enable_mobile_low_in_stock_notifications") ? "low_in_stock_alert" : null;
                    }
                    else if (point.Price < previous.Price && DropReaches(item, point.Price))
                    {
                        type = OptionOn(user, "enable_mobile_sale_notifications") ? "sale_alert" : null;
                    }

                    var key = $"{item.Id}:{point.Day.ToString(CultureInfo.InvariantCulture)}:{type}";
                    if (type != null && user.NotificationKeys.Add(key))
                    {
                        user.Notifications.Add(new Notification { Id = NextId(), Uuid = Guid.NewGuid().ToString(), Type = type, ItemId = item.Id, CreatedAt = At(point.Day) });
                    }

                    previous = new ProductState { Price = point.Price, Stock = point.Stock, At = At(point.Day) };
                }
            }

            foreach (var notification in user.Notifications.Where(n => n.RemindAt.HasValue && n.RemindAt <= Now))
            {
                notification.CreatedAt = notification.RemindAt.Value;
                notification.RemindAt = null;
                notification.Seen = false;
            }
        }

        private static bool OptionOn(User user, string key) => user.Options[key]?.GetValue<bool>() ?? true;

        private static bool DropReaches(Item item, double price)
        {
            var drop = item.SavedPrice <= 0 ? 0 : (item.SavedPrice - price) / item.SavedPrice * 100;
            return item.NotifyWhen switch
            {
                "25" => drop >= 25,
                "50" => drop >= 50,
                _ => drop > 0
            };
        }

        public double ConfirmedBalance(User user)
        {
            var confirmed = user.Earnings.Where(e => EarningState(e) == "confirmed").Sum(e => e.Value);
            return Math.Round(confirmed - user.Payouts.Sum(p => p.Value), 2);
        }

        public double PendingBalance(User user) => Math.Round(user.Earnings.Where(e => EarningState(e) == "pending").Sum(e => e.Value), 2);

        public string EarningState(Earning earning) => earning.ConfirmAt <= Now ? "confirmed" : "pending";
    }
}
