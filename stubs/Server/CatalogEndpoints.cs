// Stand-in for the main API's catalogue: retailers, groups, categories, favourite and recently
// visited stores, coupons, text ads, deals, advertisements and store rules, from the seed data.
using System.Globalization;

namespace Server
{
    public static class CatalogEndpoints
    {
        public static void Map(IEndpointRouteBuilder api, StateHolder holder)
        {
            api.On("GET", "v3/retailers", holder, r =>
            {
                var list = Sorted(r, Filter(r, r.State.Seed.Retailers)).ToList();
                return Http.Wrapped(list.Page(r.Paging()).Select(s => Retailer(r, s)), list.Count);
            });
            api.On("GET", "v3/retailers/preview", holder, r =>
            {
                var perGroup = Math.Max(1, r.QInt("per_group", 10));
                var groups = r.Words("groups");
                var result = new Dictionary<string, object>();
                foreach (var slug in groups.Count > 0 ? groups : r.State.Seed.Groups.Select(g => g.Slug).ToList())
                {
                    result[slug] = Sorted(r, InGroup(r.State, r.State.Seed.Retailers, slug)).Take(perGroup).Select(s => Retailer(r, s)).ToList();
                }

                return Http.Wrapped(result);
            });
            api.On("GET", "v3/retailers/difference", holder, r =>
            {
                var since = ParseTimestamp(r.Q("timestamp"));
                var list = r.State.Seed.Retailers.Where(s => since == null || r.State.At(s.UpdatedDay) > since.Value.UtcDateTime).OrderBy(s => s.Id).ToList();
                return Http.Wrapped(list.Select(s => BaseRetailer(r, s)), list.Count);
            });
            api.On("GET", "v3/retailers/{id:int}", holder, r =>
            {
                var retailer = r.State.Retailer(r.Route("id"));
                if (retailer == null)
                {
                    return Http.NotFound("Retailer");
                }

                var minimalRate = double.TryParse(r.Q("minimal_offer_rate"), NumberStyles.Any, CultureInfo.InvariantCulture, out var rate) ? rate : 0;
                return Http.Wrapped(new
                {
                    Retailer = Retailer(r, retailer),
                    RelatedRetailers = r.State.Seed.Retailers.Where(s => s != retailer && s.CategoryIds.Intersect(retailer.CategoryIds).Any())
                        .OrderBy(s => s.Priority).Take(6).Select(s => Retailer(r, s)),
                    ShopOffers = r.State.Seed.Coupons.Where(c => c.RetailerId == retailer.Id && (c.Rate ?? 0) >= minimalRate)
                        .OrderByDescending(c => c.Popularity).Take(r.QInt("offer_count", 10)).Select(c => Coupon(r, c))
                });
            });
            api.On("GET", "v3/groups", holder, r => Http.Wrapped(r.State.Seed.Groups));
            api.On("GET", "v3/categories", holder, r => Http.Wrapped(r.State.Seed.Categories.OrderBy(c => c.Position).Select(c => new
            {
                c.Id,
                c.Name,
                c.Slug,
                c.Position,
                HasRetailers = r.State.Seed.Retailers.Any(s => s.CategoryIds.Contains(c.Id))
            })));
            api.On("GET", "v3/my/favorite_retailers", holder, r =>
            {
                if (r.User == null)
                {
                    return Http.SignInFirst();
                }

                return Http.Wrapped(r.User.FavoriteRetailers.Page(r.Paging(999)), r.User.FavoriteRetailers.Count);
            });
            api.On("POST", "v3/my/favorite_retailers", holder, r => Favorites(r, true));
            api.On("DELETE", "v3/my/favorite_retailers", holder, r => Favorites(r, false));
            api.On("GET", "v3/my/retailer_visits", holder, r =>
            {
                if (r.User == null)
                {
                    return Http.SignInFirst();
                }

                var visited = r.User.Visits.OrderByDescending(v => v.CreatedAt).Select(v => v.RetailerId).Distinct().Select(id => r.State.Retailer(id)).ToList();
                return Http.Wrapped(visited.Page(r.Paging()).Select(s => Retailer(r, s)), visited.Count);
            });
            api.On("GET", "v3/my/retailers/tormetor", holder, r =>
            {
                var list = r.State.Seed.Retailers.Where(s => s.CheckoutDiscount != null).OrderBy(s => s.Priority).ToList();
                return Http.Wrapped(list.Page(r.Paging()).Select(s => Retailer(r, s)), list.Count);
            });

            api.On("GET", "v3/coupons", holder, r => Coupons(r, false));
            api.On("GET", "v3/mixed_coupons", holder, r => Coupons(r, true));
            api.On("GET", "v2/rules/{id:int}/shop_offers", holder, r =>
            {
                var retailer = r.State.Retailer(r.Route("id"));
                if (retailer == null)
                {
                    return Http.NotFound("Store");
                }

                var offerType = r.Q("offer_type") switch { "coupon" => 1, "sale" => 0, _ => (int?)null };
                return Http.Json(r.State.Seed.Coupons.Where(c => c.RetailerId == retailer.Id && (offerType == null || c.OfferType == offerType)).Select(c => new
                {
                    c.Id,
                    c.Code,
                    c.Description,
                    RuleId = retailer.Id,
                    RuleName = retailer.Name,
                    ShopImg = Http.Image(r, "retailer", retailer.Id),
                    LastSuccessUse = c.LastSuccessDay.HasValue ? r.State.At(c.LastSuccessDay.Value) : (DateTime?)null,
                    retailer.Stake,
                    c.OfferType
                }));
            });
            api.On("GET", "v2/rules/mobile", holder, r =>
            {
                var retailer = Uri.TryCreate(r.Q("url") ?? string.Empty, UriKind.Absolute, out var uri) ? r.State.RetailerByHost(uri.Host) : null;
                return Http.Json(new { Success = retailer != null, Rule = retailer == null ? null : Rule(r, retailer) });
            });
            api.On("GET", "v2/rules/blocked_shop_offers", holder, r => Http.Json(new { Domains = r.State.Seed.BlockedShopOfferDomains }));

            api.On("GET", "v1/new_sales", holder, r =>
            {
                var retailers = r.Ids("filter[retailers]").Select(id => r.State.Retailer(id)?.Id ?? 0).ToList();
                var deals = r.State.Seed.Deals.Where(d => r.State.At(d.CreatedDay) <= r.State.Now && (retailers.Count == 0 || retailers.Contains(d.RetailerId)))
                    .OrderByDescending(d => d.CreatedDay).Page(r.Paging());
                return Http.Wrapped(deals.Select(d =>
                {
                    var retailer = r.State.Retailer(d.RetailerId);
                    return new
                    {
                        MediaType = "image",
                        d.AdPackageId,
                        MobileDashboardPlacementImageLink = d.Link,
                        DashboardImageH2Text = d.H2Text,
                        LogoImageUri = Http.Image(r, "retailer", retailer.Id),
                        HeaderImageUri = Http.Image(r, "deal", d.AdPackageId),
                        PreviewImageUri = Http.Image(r, "deal", d.AdPackageId),
                        RetailerName = retailer.Name,
                        retailer.Stake,
                        retailer.PlusStake
                    };
                }));
            });
            api.On("GET", "v1/advertisements", holder, r =>
            {
                var ads = r.State.Seed.Advertisements.Where(a => a.Type == r.Q("type")).Take(Math.Max(1, r.QInt("count", 1)));
                return Http.Json(ads.Select(a =>
                {
                    var retailer = r.State.Retailer(a.RetailerId);
                    return new
                    {
                        a.AdPackageId,
                        MobileDashboardPlacementImage = Http.Image(r, "ad", a.AdPackageId),
                        MobileDashboardPlacementVerticalImage = Http.Image(r, "ad", a.AdPackageId),
                        MobileDashboardPlacementImageLink = a.Link,
                        MobileDashboardPopupImage = Http.Image(r, "ad", a.AdPackageId),
                        MobileDashboardPopupImageLink = a.Link,
                        RuleName = retailer.Name,
                        retailer.Stake
                    };
                }));
            });
        }

        public static object BaseRetailer(Req r, RetailerSeed s) => new
        {
            s.Priority,
            s.Id,
            s.SelfId,
            s.Name,
            s.Domain,
            LogoImageUri = Http.Image(r, "retailer", s.Id),
            s.Stake,
            s.PlusStake,
            s.StorePageAvailable
        };

        public static object Retailer(Req r, RetailerSeed s) => new
        {
            s.Priority,
            s.Id,
            s.SelfId,
            s.Name,
            s.Domain,
            LogoImageUri = Http.Image(r, "retailer", s.Id),
            s.Stake,
            s.PlusStake,
            s.StorePageAvailable,
            HeaderImageUri = Http.Image(r, "retailer-header", s.Id),
            PreviewImageUri = Http.Image(r, "retailer-preview", s.Id),
            s.CategoryIds,
            s.SpecialTAndC,
            s.WhatHappensNext,
            s.Faq,
            s.Description,
            MediaType = "image"
        };

        public static object Coupon(Req r, CouponSeed c)
        {
            var retailer = r.State.Retailer(c.RetailerId);
            return new
            {
                c.Id,
                c.Code,
                c.Description,
                c.OfferType,
                LastSuccessUse = c.LastSuccessDay.HasValue ? r.State.At(c.LastSuccessDay.Value) : (DateTime?)null,
                c.Rate,
                RetailerId = retailer.SelfId,
                RetailerName = retailer.Name,
                RetailerLogo = Http.Image(r, "retailer", retailer.Id),
                RetailerStake = retailer.Stake,
                RetailerPlusStake = retailer.PlusStake
            };
        }

        private static IEnumerable<RetailerSeed> InGroup(State state, IEnumerable<RetailerSeed> source, string slug)
        {
            if (slug == "tormetor")
            {
                return source.Where(s => s.CheckoutDiscount != null);
            }

            return state.Seed.Groups.Any(g => g.Slug == slug) ? source.Where(s => s.Groups.Contains(slug)) : Enumerable.Empty<RetailerSeed>();
        }

        private static IEnumerable<RetailerSeed> Filter(Req r, IEnumerable<RetailerSeed> source)
        {
            var categories = r.Ids("filter[categories]");
            var search = r.Q("filter[search]");
            if (r.Q("filter[group]") != null)
            {
                source = InGroup(r.State, source, r.Q("filter[group]"));
            }

            if (r.Q("filter[cashback]") == "true")
            {
                source = source.Where(s => (s.Stake ?? 0) > 0);
            }

            if (categories.Count > 0)
            {
                source = source.Where(s => s.CategoryIds.Intersect(categories).Any());
            }

            if (!string.IsNullOrWhiteSpace(search))
            {
                source = source.Where(s => s.Name.Contains(search.Trim(), StringComparison.OrdinalIgnoreCase) || s.Domain.Contains(search.Trim(), StringComparison.OrdinalIgnoreCase));
            }

            return source;
        }

        private static IEnumerable<RetailerSeed> Sorted(Req r, IEnumerable<RetailerSeed> source)
        {
            var sortBy = r.Q("sort_by") ?? "priority";
            var descending = r.Q("sort_order") == null ? sortBy == "cashback_stake" || sortBy == "tags_count" : r.Q("sort_order") == "desc";
            Func<RetailerSeed, object> key = sortBy switch
            {
                "name" => s => s.Name,
                "cashback_stake" => s => s.Stake ?? 0,
                "tags_count" => s => r.State.Users.Sum(u => u.Items.Count(i => r.State.Product(i.ProductId).Domain == s.Domain)),
                _ => s => s.Priority
            };
            return (descending ? source.OrderByDescending(key) : source.OrderBy(key)).ThenBy(s => s.Priority);
        }

        private static DateTimeOffset? ParseTimestamp(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }

            text = text.Replace(' ', '+');
            if (DateTimeOffset.TryParseExact(text, "yyyy-MM-ddTHH:mm:ss.fffzzz", CultureInfo.InvariantCulture, DateTimeStyles.None, out var exact))
            {
                return exact;
            }

            return DateTimeOffset.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out var parsed) ? parsed : null;
        }

        private static IResult Favorites(Req r, bool add)
        {
            if (r.User == null)
            {
                return Http.SignInFirst();
            }

            var ids = r.IntList("ids");
            var retailers = ids.Select(id => r.State.Retailer(id)).ToList();
            if (ids.Count == 0 || retailers.Any(s => s == null))
            {
                return Http.Error(422, "Unknown store.");
            }

            foreach (var retailer in retailers)
            {
                r.User.FavoriteRetailers.Remove(retailer.SelfId);
                if (add)
                {
                    r.User.FavoriteRetailers.Add(retailer.SelfId);
                }
            }

            return Http.Wrapped(true);
        }

        private static IResult Coupons(Req r, bool mixed)
        {
            var retailers = r.Ids(mixed ? "coupons_filter[retailers]" : "filter[retailers]").Select(id => r.State.Retailer(id)?.Id ?? 0).ToList();
            var newest = (r.Q("sort_by") ?? (mixed ? "newest" : "popularity")) == "newest";
            var ascending = r.Q("sort_order") == "asc";
            var entries = r.State.Seed.Coupons.Where(c => retailers.Count == 0 || retailers.Contains(c.RetailerId))
                .Select(c => (Created: c.CreatedDay, Popularity: c.Popularity, Value: Coupon(r, c))).ToList();
            if (mixed)
            {
                entries.AddRange(r.State.Seed.TextAds.Where(a => retailers.Count == 0 || retailers.Contains(a.RetailerId)).Select(a => (a.CreatedDay, int.MaxValue, TextAd(r, a))));
            }

            var ordered = newest ? entries.OrderBy(e => e.Created) : entries.OrderBy(e => e.Popularity);
            var list = (ascending ? ordered : ordered.Reverse()).ToList();
            return Http.Wrapped(list.Page(r.Paging()).Select(e => e.Value), list.Count);
        }

        private static object TextAd(Req r, AdSeed a)
        {
            var retailer = r.State.Retailer(a.RetailerId);
            return new
            {
                MediaType = "text",
                a.AdPackageId,
                a.Title,
                a.Description,
                LogoImageUri = Http.Image(r, "retailer", retailer.Id),
                RetailerName = retailer.Name,
                retailer.Stake,
                retailer.PlusStake
            };
        }

        private static object Rule(Req r, RetailerSeed s) => new
        {
            s.Id,
            OriginalUrl = $"https://{s.Domain}/",
            s.Domain,
            CheckoutOnItemPage = false,
            s.Name,
            s.Description,
            LogoUrl = Http.Image(r, "retailer", s.Id),
            UrlRegex = $"^https?://(www\\.)?{s.Domain.Replace(".", "\\.")}/",
            MinNumOfRetries = 1,
            s.Stake,
            RulePropertiesAttributes = r.State.Seed.Products.Where(p => p.Domain == s.Domain).SelectMany(p => p.Properties.Keys).Distinct()
                .Select(name => new { Name = name, IsVisible = true })
        };
    }
}
