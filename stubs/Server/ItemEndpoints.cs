// Stand-in for the main API's saved items ("tags"), lists and alerts: items are saved from
// product URLs the seed data knows, and their prices, markers and alerts follow the seed's price
// and stock history.
using System.Globalization;
using System.Text.Json.Nodes;

namespace Server
{
    /// <summary>
    /// Registers the handlers for saved items, user lists and notifications. Each handler works on
    /// the signed-in user's own collections, and a request without a user gets the sign-in
    /// response. Item routes find the item by its route id among that user's items, and list
    /// filters, brand and retailer filters, search and flags narrow results before sorting and
    /// paging. Deleting items also drops their notifications, and deleting lists strips those list
    /// ids from every item. Notification routes call SyncNotifications on the state before reading
    /// the user's notification list, and models are built afresh from the state on each request.
    /// </summary>
    public static class ItemEndpoints
    {
        public static void Map(IEndpointRouteBuilder api, StateHolder holder)
        {
            api.On("GET", "v3/my/items", holder, r =>
            {
                if (r.User == null)
                {
                    return Http.SignInFirst();
                }

                var items = Filtered(r, r.User.Items);
                foreach (var flag in new[] { "on_sale", "back_in_stock", "low_in_stock", "favorites" }.Where(f => r.Q($"filter[{f}]") == "true"))
                {
                    items = items.Where(i => Is(r.State, i, flag));
                }

                var descending = r.Q("sort_order") != "asc";
                var list = (r.Q("sort_by") == "price"
                    ? (descending ? items.OrderByDescending(i => Current(r, i)) : items.OrderBy(i => Current(r, i)))
                    : (descending ? items.OrderByDescending(i => i.CreatedAt) : items.OrderBy(i => i.CreatedAt))).ThenByDescending(i => i.Id).ToList();
                return Http.Wrapped(list.Page(r.Paging()).Select(i => ItemModel(r, i)), list.Count);
            });
            api.On("GET", "v3/my/items/count_by_filter", holder, r =>
            {
                if (r.User == null)
                {
                    return Http.SignInFirst();
                }

                var items = Filtered(r, r.User.Items).ToList();
                return Http.Wrapped(new
                {
                    OnSale = items.Count(i => Is(r.State, i, "on_sale")),
                    BackInStock = items.Count(i => Is(r.State, i, "back_in_stock")),
                    LowInStock = items.Count(i => Is(r.State, i, "low_in_stock")),
                    Favorites = items.Count(i => Is(r.State, i, "favorites"))
                });
            });
            api.On("GET", "v3/my/items/{id:int}", holder, r => WithItem(r, item => Http.Wrapped(ItemModel(r, item))));
            api.On("DELETE", "v3/my/items/{id:int}", holder, r => WithItem(r, item =>
            {
                Delete(r.User, new[] { item.Id });
                return Http.Json(new { Success = true });
            }));
            api.On("GET", "v2/shop/tags/{id:int}/price_evolution", holder, r => WithItem(r, item => Http.Json(PriceEvolution(r, item))));
            api.On("GET", "v2/tags/{id:int}", holder, r => WithItem(r, item => Http.Json(new { TagUrl = item.Url })));
            api.On("PUT", "v2/tags/{id:int}", holder, r => WithItem(r, item => UpdateItem(r, item)));
            api.On("GET", "v2/tags/{id:int}/reviews", holder, r => WithItem(r, item =>
            {
                var reviews = r.State.Product(item.ProductId).Reviews;
                return Http.Json(new
                {
                    Reviews = reviews.OrderByDescending(v => v.Day).Select(v => new { v.Content, v.Author, v.Rating, ReviewedAt = r.State.At(v.Day) }),
                    GroupedRatings = Enumerable.Range(1, 5).Reverse().ToDictionary(n => n.ToString(CultureInfo.InvariantCulture), n => reviews.Count(v => (int)Math.Round(v.Rating) == n)),
                    AverageRating = reviews.Count == 0 ? "0" : reviews.Average(v => v.Rating).ToString("0.0", CultureInfo.InvariantCulture)
                });
            }));
            api.On("GET", "v2/shop/tags/{id:int}/similar_tags", holder, r => WithItem(r, item =>
            {
                var product = r.State.Product(item.ProductId);
                var similar = r.State.Seed.Products.Where(p => p != product && (p.Category == product.Category || p.Domain == product.Domain))
                    .OrderBy(p => p.Category == product.Category ? 0 : 1).Take(6);
                return Http.Json(similar.Select(p => Similar(r, p)));
            }));
            api.On("POST", "v3/tags/create_from_url", holder, CreateFromUrl);
            api.On("POST", "v2/tags/{id:int}/set_lists", holder, r => WithItem(r, item =>
            {
                var ids = r.IntList("list_ids");
                if (ids.Any(id => r.User.Lists.All(l => l.Id != id)))
                {
                    return Http.Json(new { Error = "List not found." }, 422);
                }

                item.ListIds = ids.Distinct().ToList();
                return Http.Json(new { Error = (string)null });
            }));
            api.On("PUT", "v3/tags/bulk/add_to_lists", holder, r => Bulk(r, (items, lists) => items.ForEach(i => i.ListIds = i.ListIds.Union(lists).ToList())));
            api.On("PUT", "v3/tags/bulk/fulfill", holder, r => Bulk(r, (items, _) => items.ForEach(i => i.Fulfilled = true)));
            api.On("PUT", "v3/tags/bulk/mute", holder, r => Bulk(r, (items, _) => items.ForEach(i => i.PreventNotifications = true)));
            api.On("DELETE", "v3/tags/bulk/delete", holder, r => Bulk(r, (items, _) => Delete(r.User, items.Select(i => i.Id).ToList())));

            MapLists(api, holder);
            MapNotifications(api, holder);
        }

        private static IResult WithItem(Req r, Func<Item, IResult> handler)
        {
            if (r.User == null)
            {
                return Http.SignInFirst();
            }

            var item = r.User.Items.FirstOrDefault(i => i.Id == r.Route("id"));
            return item == null ? Http.NotFound("Item") : handler(item);
        }

        private static double Current(Req r, Item item) => r.State.Current(r.State.Product(item.ProductId)).Price;

        private static bool Is(State state, Item item, string flag)
        {
            var product = state.Product(item.ProductId);
            return flag switch
            {
                "on_sale" => state.OnSale(item, product),
                "back_in_stock" => state.BackInStock(item, product),
                "low_in_stock" => state.LowInStock(product),
                "favorites" => item.Favorite,
                _ => true
            };
        }

        private static IEnumerable<Item> Filtered(Req r, IEnumerable<Item> items)
        {
            var lists = r.Ids("filter[lists]");
            var retailers = r.Ids("filter[retailers]").Select(id => r.State.Retailer(id)?.Domain).ToList();
            var brands = r.Words("filter[brands]");
            var search = r.Q("filter[search]")?.Trim();
            return items.Where(i =>
            {
                var product = r.State.Product(i.ProductId);
                var retailer = r.State.RetailerByHost(product.Domain);
                return (lists.Count == 0 || i.ListIds.Intersect(lists).Any()) &&
                       (retailers.Count == 0 || retailers.Contains(product.Domain)) &&
                       (brands.Count == 0 || brands.Contains(product.Brand, StringComparer.OrdinalIgnoreCase)) &&
                       (string.IsNullOrEmpty(search) || product.Name.Contains(search, StringComparison.OrdinalIgnoreCase) ||
                        product.Brand.Contains(search, StringComparison.OrdinalIgnoreCase) || retailer.Name.Contains(search, StringComparison.OrdinalIgnoreCase));
            });
        }

        private static object ListModel(Req r, UserList list) => new
        {
            list.Id,
            list.Name,
            MakeItPrivate = false,
            list.Description,
            ShortenUrl = $"{r.Base}/l/{list.Id}"
        };

        public static object ItemModel(Req r, Item item, User owner = null)
        {
            var user = owner ?? r.User;
            var product = r.State.Product(item.ProductId);
            var retailer = r.State.RetailerByHost(product.Domain);
            return new
            {
                item.Id,
                product.Name,
                product.Brand,
                MainImgUrl = Http.Image(r, "product", product.Id),
                Marker = r.State.Marker(item, product),
                Price = r.State.PriceModel(item.SavedPrice, r.State.Current(product).Price, user.PreferredCurrency),
                retailer.Stake,
                retailer.PlusStake,
                Lists = user.Lists.Where(l => item.ListIds.Contains(l.Id)).Select(l => ListModel(r, l)),
                item.CreatedAt,
                RetailerName = retailer.Name,
                item.PreventNotifications,
                LastCheckedAt = r.State.Now,
                OriginalUrl = item.Url,
                Properties = item.Properties,
                PropertiesL = product.Properties.ToDictionary(p => p.Key, p => string.Join(",", p.Value)),
                item.NotifyWhen,
                item.Fulfilled,
                Favorites = item.Favorite,
                product.CouponText,
                RuleName = retailer.Name,
                RuleId = retailer.Id,
                UserId = user.Id,
                SeoLink = $"{r.Base}/redirect?tag={product.Id}&source=share",
                RetailerLogo = Http.Image(r, "retailer", retailer.Id),
                ItemImages = new[] { Http.Image(r, "product", product.Id) }
            };
        }

        private static IResult UpdateItem(Req r, Item item)
        {
            if (r.Body == null)
            {
                return Http.Error(422, "Nothing to update.");
            }

            item.Favorite = r.Bool("favorites") ?? item.Favorite;
            item.Fulfilled = r.Bool("fulfilled") ?? item.Fulfilled;
            item.PreventNotifications = r.Bool("prevent_notifications") ?? item.PreventNotifications;
            if (r.Body["properties"] is JsonObject properties)
            {
                var product = r.State.Product(item.ProductId);
                foreach (var pair in properties)
                {
                    var value = Req.Str(properties, pair.Key);
                    var key = product.Properties.Keys.FirstOrDefault(k => string.Equals(k, pair.Key, StringComparison.OrdinalIgnoreCase));
                    if (key == null || !product.Properties[key].Contains(value, StringComparer.OrdinalIgnoreCase))
                    {
                        return Http.Error(422, $"{pair.Key} {value} is not available for this item.");
                    }

                    item.Properties[key] = product.Properties[key].First(v => string.Equals(v, value, StringComparison.OrdinalIgnoreCase));
                }
            }

            if (r.Body.ContainsKey("notify_when"))
            {
                var notifyWhen = r.Str("notify_when") ?? "any";
                if (!new[] { "any", "25", "50" }.Contains(notifyWhen))
                {
                    return Http.Error(422, "notify_when must be any, 25 or 50.");
                }

                item.NotifyWhen = notifyWhen;
            }

            var p = r.State.Product(item.ProductId);
            var retailer = r.State.RetailerByHost(p.Domain);
            return Http.Json(new
            {
                item.Id,
                p.Name,
                p.Brand,
                Properties = item.Properties,
                PropertiesL = p.Properties.ToDictionary(x => x.Key, x => string.Join(",", x.Value)),
                item.NotifyWhen,
                item.Fulfilled,
                Favorites = item.Favorite,
                RuleId = retailer.Id,
                RuleName = retailer.Name,
                MainImgUrl = Http.Image(r, "product", p.Id),
                Marker = r.State.Marker(item, p),
                NewLists = r.User.Lists.Where(l => item.ListIds.Contains(l.Id)).Select(l => ListModel(r, l)),
                Price = r.State.PriceModel(item.SavedPrice, r.State.Current(p).Price, r.User.PreferredCurrency),
                item.PreventNotifications,
                SeoLink = $"{r.Base}/redirect?tag={p.Id}&source=share",
                p.CouponText,
                retailer.Stake
            });
        }

        private static object PriceEvolution(Req r, Item item)
        {
            var product = r.State.Product(item.ProductId);
            var first = r.State.At(product.History.Min(p => p.Day)).Date;
            var start = first > r.State.Now.Date.AddDays(-90) ? first : r.State.Now.Date.AddDays(-90);
            var dates = new List<string>();
            var prices = new List<double>();
            var real = new List<int>();
            for (var day = start; day <= r.State.Now.Date; day = day.AddDays(1))
            {
                var state = r.State.StateAt(product, day.AddDays(1).AddTicks(-1));
                dates.Add(day.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
                prices.Add(r.State.Convert(state.Price, r.User.PreferredCurrency));
                if (product.History.Any(p => r.State.At(p.Day).Date == day))
                {
                    real.Add(dates.Count - 1);
                }
            }

            return new { Dates = dates, Prices = prices, RealPricesIndexes = real, CurrencySymbol = r.State.Currency(r.User.PreferredCurrency).Symbol };
        }

        private static object Similar(Req r, ProductSeed p)
        {
            var retailer = r.State.RetailerByHost(p.Domain);
            var current = r.State.Current(p);
            var first = p.History.OrderBy(h => h.Day).First();
            return new
            {
                p.Id,
                p.Name,
                MainImgUrl = Http.Image(r, "product", p.Id),
                Marker = !State.InStock(current.Stock) ? "Out Of Stock" : current.Price < first.Price ? "On Sale" : null,
                RuleId = retailer.Id,
                RuleName = retailer.Name,
                p.Brand,
                NormalizedBrandName = p.Brand.ToLowerInvariant(),
                NormalizedName = p.Name.ToLowerInvariant(),
                NormalizedRuleName = retailer.Name.ToLowerInvariant(),
                Price = r.State.PriceModel(first.Price, current.Price, r.User.PreferredCurrency),
                TagUrl = State.ProductUrl(p)
            };
        }

        private static IResult CreateFromUrl(Req r)
        {
            if (r.User == null)
            {
                return Http.SignInFirst();
            }

            if (!Uri.TryCreate(r.Str("url") ?? string.Empty, UriKind.Absolute, out var uri) || (uri.Scheme != "http" && uri.Scheme != "https"))
            {
                return Http.Json(new { Success = false, Message = "The link is not a valid web address." }, 422);
            }

            var retailer = r.State.RetailerByHost(uri.Host);
            if (retailer == null)
            {
                return Http.Json(new { Success = false, Message = "This store is not supported yet." }, 422);
            }

            var product = r.State.ProductByUrl(uri);
            if (product == null)
            {
                return Http.Json(new { Success = false, Message = "We could not find a product on this page." }, 422);
            }

            var item = r.User.Items.FirstOrDefault(i => i.ProductId == product.Id);
            if (item == null)
            {
                item = new Item { Id = r.State.NextId(), ProductId = product.Id, CreatedAt = r.State.Now, SavedPrice = r.State.Current(product).Price, Url = uri.ToString() };
                r.User.Items.Add(item);
                r.User.TotalTagsEver++;
            }

            return Http.Json(new { Success = true, Message = "Item saved.", Tag = new { item.Id }, Rule = new { retailer.KarmaGives } });
        }

        private static IResult Bulk(Req r, Action<List<Item>, List<int>> action)
        {
            if (r.User == null)
            {
                return Http.SignInFirst();
            }

            var ids = r.IntList("tags");
            var lists = r.IntList("lists");
            var items = r.User.Items.Where(i => ids.Contains(i.Id)).ToList();
            if (items.Count == 0 || lists.Any(id => r.User.Lists.All(l => l.Id != id)))
            {
                return Http.Error(422, "No matching items or lists.");
            }

            action(items, lists);
            return Http.Json(new { Success = true, Count = items.Count });
        }

        private static void Delete(User user, ICollection<int> ids)
        {
            user.Items.RemoveAll(i => ids.Contains(i.Id));
            user.Notifications.RemoveAll(n => ids.Contains(n.ItemId));
        }

        private static void MapLists(IEndpointRouteBuilder api, StateHolder holder)
        {
            api.On("GET", "v2/lists", holder, r => r.User == null ? Http.SignInFirst() : Http.Json(FilterParams(r)));
            api.On("GET", "v3/my/filter_params", holder, r => r.User == null ? Http.SignInFirst() : Http.Wrapped(FilterParams(r)));
            api.On("GET", "v3/my/lists", holder, r => r.User == null ? Http.SignInFirst() : Http.Wrapped(r.User.Lists.Select(l => ListModel(r, l))));
            api.On("POST", "v3/my/lists", holder, r => SaveList(r, null));
            api.On("PUT", "v3/my/lists/{id:int}", holder, r =>
            {
                var list = r.User?.Lists.FirstOrDefault(l => l.Id == r.Route("id"));
                return list == null ? (r.User == null ? Http.SignInFirst() : Http.NotFound("List")) : SaveList(r, list);
            });
            api.On("DELETE", "v2/lists/{id:int}", holder, r =>
            {
                if (r.User == null)
                {
                    return Http.SignInFirst();
                }

                return DeleteLists(r, new List<int> { r.Route("id") }) ? Http.Json(new { Success = true }) : Http.NotFound("List");
            });
            api.On("DELETE", "v3/my/lists", holder, r =>
            {
                if (r.User == null)
                {
                    return Http.SignInFirst();
                }

                return DeleteLists(r, r.IntList("ids")) ? Http.Wrapped(new { Deleted = r.IntList("ids") }) : Http.Error(422, "No matching lists.");
            });
        }

        private static object FilterParams(Req r) => new
        {
            Lists = r.User.Lists.Select(l => ListModel(r, l)),
            Brands = r.User.Items.Select(i => r.State.Product(i.ProductId).Brand).Distinct().OrderBy(b => b),
            Retailers = r.User.Items.Select(i => r.State.RetailerByHost(r.State.Product(i.ProductId).Domain)).Distinct().OrderBy(s => s.Name)
                .Select(s => new { s.Id, s.Name, s.Domain, Logo = Http.Image(r, "retailer", s.Id) })
        };

        private static IResult SaveList(Req r, UserList list)
        {
            if (r.User == null)
            {
                return Http.SignInFirst();
            }

            var name = r.Str("name")?.Trim();
            if (string.IsNullOrEmpty(name) || name.Length > 60)
            {
                return Http.Error(422, "Name must be between 1 and 60 characters.");
            }

            if (r.User.Lists.Any(l => l != list && string.Equals(l.Name, name, StringComparison.OrdinalIgnoreCase)))
            {
                return Http.Error(409, "A list with this name already exists.");
            }

            if (list == null)
            {
                list = new UserList { Id = r.State.NextId() };
                r.User.Lists.Add(list);
            }

            list.Name = name;
            list.Description = r.Str("description") ?? list.Description;
            return Http.Wrapped(ListModel(r, list));
        }

        private static bool DeleteLists(Req r, List<int> ids)
        {
            var removed = r.User.Lists.RemoveAll(l => ids.Contains(l.Id));
            r.User.Items.ForEach(i => i.ListIds.RemoveAll(ids.Contains));
            return removed > 0;
        }

        private static void MapNotifications(IEndpointRouteBuilder api, StateHolder holder)
        {
            api.On("GET", "v3/my/notifications/unseen_count", holder, r => WithNotifications(r, list =>
                Http.Wrapped(new { UnseenCount = list.Count(n => !n.Seen && n.RemindAt == null) })));
            api.On("PUT", "v3/my/notifications/mark_as_seen", holder, r => WithNotifications(r, list =>
            {
                list.Where(n => n.RemindAt == null).ToList().ForEach(n => n.Seen = true);
                return Http.Json(new { Success = true });
            }));
            api.On("GET", "v3/my/notifications/recent", holder, r => WithNotifications(r, list =>
                Http.Wrapped(list.OrderByDescending(n => n.CreatedAt).ThenByDescending(n => n.Id).Page(r.Paging(50)).Select(n => NotificationModel(r, n)))));
            api.On("GET", "v3/my/notifications", holder, r => WithNotifications(r, list =>
            {
                var perGroup = Math.Max(1, r.QInt("per_group", 3));
                var groups = list.GroupBy(n => r.State.RetailerByHost(r.State.Product(r.User.Items.First(i => i.Id == n.ItemId).ProductId).Domain))
                    .OrderByDescending(g => g.Max(n => n.CreatedAt));
                return Http.Wrapped(groups.Page(r.Paging(10)).Select(g => new
                {
                    g.Key.Id,
                    g.Key.Name,
                    g.Key.Domain,
                    g.Key.Stake,
                    g.Key.PlusStake,
                    Notifications = g.OrderByDescending(n => n.CreatedAt).Take(perGroup).Select(n => NotificationModel(r, n))
                }));
            }));
            api.On("DELETE", "v3/my/notifications/{id:int}", holder, r => WithNotifications(r, list =>
                r.User.Notifications.RemoveAll(n => n.Id == r.Route("id")) > 0 ? Http.Json(new { Success = true }) : Http.NotFound("Notification")));
            api.On("DELETE", "v3/my/notifications", holder, r => WithNotifications(r, list =>
            {
                r.User.Notifications.Clear();
                return Http.Json(new { Success = true });
            }));
            api.On("POST", "v3/my/notifications/{id:int}/remind_in", holder, r => WithNotifications(r, list =>
            {
                var notification = list.FirstOrDefault(n => n.Id == r.Route("id"));
                var minutes = r.QInt("minutes", 0);
                if (notification == null || minutes <= 0)
                {
                    return notification == null ? Http.NotFound("Notification") : Http.Error(422, "minutes must be positive.");
                }

                notification.RemindAt = r.State.Now.AddMinutes(minutes);
                notification.Seen = true;
                return Http.Json(new { Success = true, RemindAt = notification.RemindAt });
            }));
        }

        private static IResult WithNotifications(Req r, Func<List<Notification>, IResult> handler)
        {
            if (r.User == null)
            {
                return Http.SignInFirst();
            }

            r.State.SyncNotifications(r.User);
            return handler(r.User.Notifications);
        }

        private static object NotificationModel(Req r, Notification n)
        {
            var item = r.User.Items.First(i => i.Id == n.ItemId);
            var retailer = r.State.RetailerByHost(r.State.Product(item.ProductId).Domain);
            var coupon = r.State.Seed.Coupons.Where(c => c.RetailerId == retailer.Id && c.Code != null).OrderByDescending(c => c.Popularity).FirstOrDefault();
            return new
            {
                n.Id,
                n.Uuid,
                NotificationType = n.Type,
                InReminderQueue = n.RemindAt != null,
                n.CreatedAt,
                Tag = ItemModel(r, item),
                Retailer = CatalogEndpoints.BaseRetailer(r, retailer),
                ShopOffer = coupon == null ? null : CatalogEndpoints.Coupon(r, coupon)
            };
        }
    }
}
