// Stand-in for the checkout ("Java") API under /ws/: payment info, cards, addresses, shipping
// rates, supported stores, the product scraper and orders; and for the billing API the app
// reaches through Stripe.net, which declines every card unless a test approved it.
using System.Globalization;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.WebUtilities;

namespace Server
{
    public static class CheckoutEndpoints
    {
        private const string UserPath = "tormetor/v3/user/{userId:int}/device/{deviceId}";

        public static void Map(IEndpointRouteBuilder ws, StateHolder holder)
        {
            ws.On("GET", UserPath, holder, r => WithUser(r, user => Http.Java(new
            {
                Cards = user.Cards.Select(CardModel),
                Addresses = user.Addresses
            })));
            ws.On("POST", UserPath + "/address", holder, r => WithUser(r, user => SaveAddress(r, user, null)));
            ws.On("PUT", UserPath + "/address/{addressId:long}", holder, r => WithUser(r, user =>
            {
                var address = user.Addresses.FirstOrDefault(a => (long)a["id"] == AddressId(r));
                return address == null ? Http.JavaError(404, null, "Address not found.") : SaveAddress(r, user, address);
            }));
            ws.On("DELETE", UserPath + "/address/{addressId:long}", holder, r => WithUser(r, user =>
            {
                var address = user.Addresses.FirstOrDefault(a => (long)a["id"] == AddressId(r));
                if (address == null)
                {
                    return Http.JavaError(404, null, "Address not found.");
                }

                user.Addresses.Remove(address);
                if ((bool)address["isDefault"] && user.Addresses.Count > 0)
                {
                    user.Addresses[0]["isDefault"] = true;
                }

                return Http.Java(message: "Address deleted.");
            }));
            ws.On("PUT", UserPath + "/payment-method/{cardId:long}/address", holder, r => WithUser(r, user =>
            {
                var card = user.Cards.FirstOrDefault(c => c.Id == CardId(r));
                if (card == null)
                {
                    return Http.JavaError(404, null, "Card not found.");
                }

                var (address, error) = ValidAddress(r.State, r.Body, card.Address?["id"]?.GetValue<long>() ?? r.State.NextId(), "billing");
                if (error != null)
                {
                    return error;
                }

                card.Address = address;
                return Http.Java(CardModel(card));
            }));
            ws.On("POST", UserPath + "/payment-method", holder, r => WithUser(r, user => AddCard(r, user)));
            ws.On("DELETE", UserPath + "/payment-method/{cardId:long}", holder, r => WithUser(r, user =>
            {
                var card = user.Cards.FirstOrDefault(c => c.Id == CardId(r));
                if (card == null)
                {
                    return Http.JavaError(404, null, "Card not found.");
                }

                user.Cards.Remove(card);
                if (card.IsDefault && user.Cards.Count > 0)
                {
                    user.Cards[0].IsDefault = true;
                }

                return Http.Java(message: "Card deleted.");
            }));
            ws.On("POST", UserPath + "/purchase", holder, r => WithUser(r, user => Purchase(r, user)));
            ws.On("GET", "tormetor/v3/app-info/rule/{ruleId:int}", holder, r =>
            {
                var retailer = r.State.Retailer(r.Route("ruleId"));
                return retailer?.CheckoutDiscount == null
                    ? Http.JavaError(400, "url_not_supported", "This store does not support checkout in the app.")
                    : Http.Java(ShippingRates(retailer));
            });
            ws.On("GET", "tormetor/v3/app-info/tormetor-rule", holder, r => Http.Java(r.State.Seed.Retailers.Where(s => s.CheckoutDiscount != null)
                .Select(s => new Dictionary<string, object> { ["id"] = s.SelfId, ["rule-id"] = s.Id, ["name"] = s.Name, ["discount"] = s.CheckoutDiscount })));
            ws.On("GET", "tormetor/v3/scraper", holder, r =>
            {
                // The app puts the URL into the query unencoded, so everything after "url=" is it.
                var query = r.Ctx.Request.QueryString.Value ?? string.Empty;
                var index = query.IndexOf("url=", StringComparison.Ordinal);
                var url = index < 0 ? string.Empty : Uri.UnescapeDataString(query.Substring(index + 4));
                var retailer = Uri.TryCreate(url, UriKind.Absolute, out var uri) ? r.State.RetailerByHost(uri.Host) : null;
                return retailer?.CheckoutDiscount == null
                    ? Http.JavaError(200, "url_not_supported", "This store does not support checkout in the app.")
                    : Http.Java(message: retailer.Name);
            });
            ws.On("POST", "tormetor/v3/scraper", holder, r => Scrape(r, r.RawBody?.Trim(), null));
            ws.On("POST", "tormetor/v4/scraper", holder, r => Scrape(r, r.Str("url"), r.Body?["properties"] as JsonObject));
            ws.On("GET", "api/util/v1/generror", holder, r =>
                Results.Json(new Dictionary<string, object> { ["valid"] = false, ["errorCode"] = r.Q("mc"), ["message"] = r.Q("mt") }, Http.Plain, statusCode: Math.Clamp(r.QInt("c", 400), 200, 599)));
        }

        public static void MapOrders(IEndpointRouteBuilder api, StateHolder holder)
        {
            api.On("GET", "v3/my/tormetor_purchases", holder, r =>
            {
                if (r.User == null)
                {
                    return Http.SignInFirst();
                }

                var orders = r.User.Orders.OrderByDescending(o => o.CreatedAt).AsEnumerable();
                if (r.Has("page"))
                {
                    orders = orders.Page(r.Paging());
                }

                return Http.Wrapped(orders.Select(o =>
                {
                    var retailer = r.State.Retailer(o.RetailerId);
                    return new
                    {
                        o.Id,
                        FinalAmount = o.Amount.ToString("0.00", CultureInfo.InvariantCulture),
                        InitialAmount = o.Subtotal.ToString("0.00", CultureInfo.InvariantCulture),
                        o.Currency,
                        o.Status,
                        ItemName = o.Name,
                        o.Quantity,
                        o.Url,
                        o.CreatedAt,
                        RetailerName = retailer.Name,
                        RetailerLogo = Http.Image(r, "retailer", retailer.Id),
                        TagProperties = o.Properties
                    };
                }));
            });
        }

        public static void MapBilling(IEndpointRouteBuilder app, StateHolder holder)
        {
            app.On("POST", "/stripe/v1/payment_methods", holder, CreatePaymentMethod);
        }

        private static IResult WithUser(Req r, Func<User, IResult> handler)
        {
            if (r.User == null || r.User.Id != r.Route("userId"))
            {
                return Http.JavaError(401, "unauthorized", "You need to sign in first.");
            }

            return handler(r.User);
        }

        private static long AddressId(Req r) => long.TryParse(r.RouteText("addressId"), out var id) ? id : 0;

        private static long CardId(Req r) => long.TryParse(r.RouteText("cardId"), out var id) ? id : 0;

        private static object CardModel(Card card) => new { card.Id, card.LastFourDigits, card.CardType, card.Address, card.Expiration, card.IsDefault };

        private static object ShippingRates(RetailerSeed retailer) => new { Id = retailer.Id, Name = retailer.Name, Methods = retailer.Shipping };

        private static (JsonObject Address, IResult Error) ValidAddress(State state, JsonObject body, long id, string type)
        {
            body ??= new JsonObject();
            var missing = new[] { "name", "line1", "city", "zip", "country" }.Where(k => string.IsNullOrWhiteSpace(Req.Str(body, k))).ToList();
            if (missing.Count > 0)
            {
                return (null, Http.JavaError(400, null, $"Please fill in: {string.Join(", ", missing)}."));
            }

            var phone = Req.Str(body, "phone")?.Replace(" ", string.Empty).Replace("-", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty);
            var phoneCode = phone == null ? null
                : !phone.StartsWith('+') ? "invalid_phone_country_code"
                : !phone.Skip(1).All(char.IsDigit) ? "invalid_phone_not_a_number"
                : phone.Length < 11 ? "invalid_phone_too_short"
                : phone.Length > 16 ? "invalid_phone_too_long"
                : null;
            if (phoneCode != null)
            {
                return (null, Http.JavaError(400, phoneCode, "The phone number is not valid."));
            }

            var country = Req.Str(body, "country").Trim();
            var region = Req.Str(body, "state")?.Trim().ToUpperInvariant();
            var us = country.Equals("US", StringComparison.OrdinalIgnoreCase) || country.Equals("USA", StringComparison.OrdinalIgnoreCase) || country.Equals("United States", StringComparison.OrdinalIgnoreCase);
            var taxRate = us && region != null && state.Seed.TaxRates.TryGetValue(region, out var rate) ? rate : "0";
            return (new JsonObject
            {
                ["id"] = id,
                ["line1"] = Req.Str(body, "line1"),
                ["line2"] = Req.Str(body, "line2"),
                ["city"] = Req.Str(body, "city"),
                ["state"] = region,
                ["zip"] = Req.Str(body, "zip"),
                ["country"] = country,
                ["name"] = Req.Str(body, "name"),
                ["phone"] = phone,
                ["type"] = Req.Str(body, "type") ?? type,
                ["isDefault"] = body["isDefault"]?.GetValue<bool>() ?? false,
                ["taxRate"] = taxRate
            }, null);
        }

        private static IResult SaveAddress(Req r, User user, JsonObject existing)
        {
            var (address, error) = ValidAddress(r.State, r.Body, existing != null ? (long)existing["id"] : r.State.NextId(), "shipping");
            if (error != null)
            {
                return error;
            }

            if ((bool)address["isDefault"] || user.Addresses.Count == 0 || user.Addresses.Count == 1 && existing != null)
            {
                user.Addresses.ForEach(a => a["isDefault"] = false);
                address["isDefault"] = true;
            }
            else if (existing != null && (bool)existing["isDefault"])
            {
                address["isDefault"] = true;
            }

            var index = existing == null ? -1 : user.Addresses.IndexOf(existing);
            if (index >= 0)
            {
                user.Addresses[index] = address;
            }
            else
            {
                user.Addresses.Add(address);
            }

            return Http.Java(address);
        }

        private static IResult AddCard(Req r, User user)
        {
            var externalId = r.Str("externalId");
            if (string.IsNullOrEmpty(externalId) || !r.State.PaymentMethods.TryGetValue(externalId, out var method) || user.Cards.Any(c => c.ExternalId == externalId))
            {
                return Http.JavaError(400, "payment_method_invalid", "This card could not be verified.");
            }

            var card = method["card"];
            if ((string)card["last4"] != r.Str("lastFourDigits"))
            {
                return Http.JavaError(400, "payment_method_invalid", "The card details do not match.");
            }

            var (address, error) = r.Body["address"] is JsonObject billing ? ValidAddress(r.State, billing, r.State.NextId(), "billing") : (null, null);
            if (error != null)
            {
                return error;
            }

            var model = new Card
            {
                Id = r.State.NextId(),
                LastFourDigits = (string)card["last4"],
                CardType = (int)Req.Num(r.Body, "cardType"),
                Address = address,
                Expiration = $"{(int)card["exp_month"]}/{(int)card["exp_year"]}",
                IsDefault = user.Cards.Count == 0 || r.Bool("isDefault") == true,
                ExternalId = externalId
            };
            if (model.IsDefault)
            {
                user.Cards.ForEach(c => c.IsDefault = false);
            }

            user.Cards.Add(model);
            return Http.Java(CardModel(model));
        }

        private static IResult Scrape(Req r, string url, JsonObject selected)
        {
            if (!Uri.TryCreate(url ?? string.Empty, UriKind.Absolute, out var uri))
            {
                return Http.JavaError(400, "scraper_error", "The link is not a valid web address.");
            }

            var retailer = r.State.RetailerByHost(uri.Host);
            if (retailer?.CheckoutDiscount == null)
            {
                return Http.JavaError(400, "url_not_supported", "This store does not support checkout in the app.");
            }

            var product = r.State.ProductByUrl(uri);
            if (product == null)
            {
                return Http.JavaError(400, "scraper_error", "We could not find a product on this page.");
            }

            var properties = new Dictionary<string, Dictionary<string, string[]>>();
            foreach (var pair in product.Properties)
            {
                var choice = Req.Str(selected, pair.Key) ?? selected?.FirstOrDefault(p => string.Equals(p.Key, pair.Key, StringComparison.OrdinalIgnoreCase)).Value?.ToString();
                if (choice != null && !pair.Value.Contains(choice, StringComparer.OrdinalIgnoreCase))
                {
                    return Http.JavaError(400, "scraper_error", $"{pair.Key} {choice} is not available.");
                }

                properties[pair.Key] = new Dictionary<string, string[]> { [choice ?? pair.Value[0]] = pair.Value.ToArray() };
            }

            var current = r.State.Current(product);
            var listPrice = product.History.OrderBy(h => h.Day).First().Price;
            return Http.Java(new
            {
                Status = 0,
                Discount = retailer.CheckoutDiscount,
                Rule = ShippingRates(retailer),
                Out = new Dictionary<string, object>
                {
                    ["success"] = new Dictionary<string, object>
                    {
                        ["product_name"] = product.Name,
                        ["product_brand"] = product.Brand,
                        ["item_desc"] = product.Description,
                        ["product_image"] = Http.Image(r, "product", product.Id),
                        ["stock_status"] = !State.InStock(current.Stock),
                        ["price"] = "$" + current.Price.ToString("0.00", CultureInfo.InvariantCulture),
                        ["original_price"] = "$" + Math.Max(listPrice, current.Price).ToString("0.00", CultureInfo.InvariantCulture),
                        ["properties"] = properties
                    }
                }
            });
        }

        private static IResult Purchase(Req r, User user)
        {
            var body = r.Body ?? new JsonObject();
            var card = user.Cards.FirstOrDefault(c => c.Id == (long)Req.Num(body, "paymentMethodId"));
            var address = user.Addresses.FirstOrDefault(a => (long)a["id"] == (long)Req.Num(body, "shippingAddressId"));
            var retailer = r.State.Retailer((int)Req.Num(body, "ruleId"));
            if (card == null)
            {
                return Http.JavaError(400, "payment_method_not_found", "Choose a payment card.");
            }

            if (address == null)
            {
                return Http.JavaError(400, null, "Choose a shipping address.");
            }

            if (retailer?.CheckoutDiscount == null || !Uri.TryCreate(Req.Str(body, "url") ?? string.Empty, UriKind.Absolute, out var uri) || r.State.ProductByUrl(uri) is not ProductSeed product || product.Domain != retailer.Domain)
            {
                return Http.JavaError(400, "url_not_supported", "This item cannot be bought in the app.");
            }

            var current = r.State.Current(product);
            if (!State.InStock(current.Stock))
            {
                return Http.JavaError(400, null, "This item is out of stock.");
            }

            var quantity = Math.Max(1, (int)Req.Num(body, "quantity"));
            var subtotal = Math.Round(current.Price * quantity, 2);
            var discount = Math.Round(subtotal * retailer.CheckoutDiscount.Value / 100, 2);
            var shipping = Req.Num(body["shipping"] as JsonObject, "cost");
            var taxes = Req.Num(body, "estimatedTaxes");
            var amount = Math.Round(subtotal - discount + shipping + taxes, 2);
            if (Math.Abs(Req.Num(body, "subtotal") - subtotal) > 0.01 || Math.Abs(Req.Num(body, "amount") - amount) > 0.05)
            {
                return Http.JavaError(400, null, $"The price has changed: the total is now ${amount.ToString("0.00", CultureInfo.InvariantCulture)}.");
            }

            var properties = (body["tagProperties"] as JsonObject)?.ToDictionary(p => p.Key, p => p.Value?.ToString()) ?? new Dictionary<string, string>();
            var order = new Order
            {
                Id = r.State.NextId(), Amount = amount, Subtotal = subtotal, Currency = Req.Str(body, "currency") ?? "USD", Status = "processing",
                Name = Req.Str(body, "itemName") ?? product.Name, Quantity = quantity, Url = uri.ToString(), CreatedAt = r.State.Now, RetailerId = retailer.Id, Properties = properties
            };
            user.Orders.Add(order);
            user.Earnings.Add(new Earning
            {
                Id = $"order-{order.Id}", CreatedAt = r.State.Now, ConfirmAt = r.State.Now.AddDays(r.State.Seed.CashbackConfirmationDays), Type = "cashback",
                Price = subtotal, Value = Math.Round(subtotal * (retailer.Stake ?? 0) / 100, 2), RetailerId = retailer.Id, OrderId = order.Id.ToString(), Checkout = true
            });
            r.State.SendEmail(user.Email, "Your order is placed", $"Order {order.Id}: {order.Name}, ${amount.ToString("0.00", CultureInfo.InvariantCulture)}, paid with the card ending {card.LastFourDigits}. Reference {{0}}.");
            return Http.Java(message: "Your order is placed.");
        }

        // The billing API: validates the card like the real service, then declines it unless a
        // test approved the number (or all numbers) through /test/billing/approve.
        private static IResult CreatePaymentMethod(Req r)
        {
            // Any Authorization value that starts with "Bearer " passes, whatever key follows.
            // Stripe instead answers an unknown or malformed secret key with a 401 invalid API key
            // error.
            if (!r.Ctx.Request.Headers.Authorization.ToString().StartsWith("Bearer ", StringComparison.Ordinal))
            {
                return StripeError(401, "invalid_request_error", null, "You did not provide an API key.");
            }

            var form = QueryHelpers.ParseQuery(r.RawBody ?? string.Empty);
            string F(string key) => form.TryGetValue(key, out var v) ? v.ToString() : null;
            var number = new string((F("card[number]") ?? string.Empty).Where(char.IsDigit).ToArray());
            int.TryParse(F("card[exp_month]"), out var month);
            int.TryParse(F("card[exp_year]"), out var year);
            year = year is > 0 and < 100 ? 2000 + year : year;
            var cvc = F("card[cvc]") ?? string.Empty;
            if (F("type") != "card")
            {
                return StripeError(400, "invalid_request_error", "parameter_missing", "Missing required param: type.");
            }

            if (number.Length < 12 || number.Length > 19 || !Luhn(number))
            {
                return StripeError(402, "card_error", "incorrect_number", "Your card number is incorrect.");
            }

            var now = r.State.Now;
            if (month < 1 || month > 12)
            {
                return StripeError(402, "card_error", "invalid_expiry_month", "Your card's expiration month is invalid.");
            }

            if (year < now.Year || year == now.Year && month < now.Month)
            {
                return StripeError(402, "card_error", "invalid_expiry_year", "Your card's expiration year is invalid.");
            }

            if (cvc.Length < 3 || cvc.Length > 4 || !cvc.All(char.IsDigit))
            {
                return StripeError(402, "card_error", "invalid_cvc", "Your card's security code is invalid.");
            }

            if (!r.State.ApproveAllCards && !r.State.ApprovedCards.Contains(number))
            {
                return StripeError(402, "card_error", "card_declined", "Your card was declined.", "generic_decline");
            }

            // Only visa, amex, discover and mastercard are told apart, and only by leading digits.
            // Every number starting with 2 or 5 counts as mastercard here, which is broader than
            // the real card ranges. Numbers that Stripe would label jcb, diners or unionpay come
            // out as unknown.
            var brand = number[0] == '4' ? "visa"
                : number.StartsWith("34") || number.StartsWith("37") ? "amex"
                : number.StartsWith("6011") || number.StartsWith("65") ? "discover"
                : number[0] == '5' || number[0] == '2' ? "mastercard"
                : "unknown";
            var id = "pm_" + State.NewToken(12);
            // The card's country is always "US" and its funding always "credit". The fingerprint
            // is a new random token on every call. Stripe derives country and funding from the
            // card itself and gives the same fingerprint each time the same number is added to an
            // account.
            var method = new JsonObject
            {
                ["id"] = id,
                ["object"] = "payment_method",
                ["type"] = "card",
                ["created"] = new DateTimeOffset(now).ToUnixTimeSeconds(),
                ["livemode"] = false,
                ["customer"] = null,
                ["metadata"] = new JsonObject(),
                ["billing_details"] = new JsonObject
                {
                    ["name"] = F("billing_details[name]"),
                    ["email"] = F("billing_details[email]"),
                    ["phone"] = F("billing_details[phone]"),
                    ["address"] = new JsonObject
                    {
                        ["line1"] = F("billing_details[address][line1]"),
                        ["line2"] = F("billing_details[address][line2]"),
                        ["city"] = F("billing_details[address][city]"),
                        ["state"] = F("billing_details[address][state]"),
                        ["postal_code"] = F("billing_details[address][postal_code]"),
                        ["country"] = F("billing_details[address][country]")
                    }
                },
                ["card"] = new JsonObject
                {
                    ["brand"] = brand,
                    ["last4"] = number.Substring(number.Length - 4),
                    ["exp_month"] = month,
                    ["exp_year"] = year,
                    ["country"] = "US",
                    ["funding"] = "credit",
                    ["fingerprint"] = State.NewToken(8)
                }
            };
            r.State.PaymentMethods[id] = method;
            return Results.Json(method, Http.Plain);
        }

        private static bool Luhn(string digits)
        {
            var sum = 0;
            for (var i = 0; i < digits.Length; i++)
            {
                var d = digits[digits.Length - 1 - i] - '0';
                sum += i % 2 == 1 ? (d * 2 > 9 ? d * 2 - 9 : d * 2) : d;
            }

            return sum % 10 == 0;
        }

        private static IResult StripeError(int status, string type, string code, string message, string declineCode = null) =>
            Results.Json(new JsonObject
            {
                ["error"] = new JsonObject { ["type"] = type, ["code"] = code, ["decline_code"] = declineCode, ["message"] = message, ["param"] = code == "incorrect_number" ? "card[number]" : null }
            }, Http.Plain, statusCode: status);
    }
}
