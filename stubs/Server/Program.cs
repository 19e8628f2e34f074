// Stand-in for the app's two backends: the main JSON API (/api/), the checkout API (/ws/), the
// web pages (/), the billing API the app reaches through Stripe.net (/stripe/v1/) and test-only
// controls (/test/). State lives in memory, seeded from seed.json.
using System.Globalization;
using System.Text;
using System.Text.Json;
using System.Text.Encodings.Web;
using System.Text.Json.Nodes;
using Server;

var builder = WebApplication.CreateBuilder(args);
if (string.IsNullOrEmpty(builder.Configuration["urls"]) && string.IsNullOrEmpty(Environment.GetEnvironmentVariable("ASPNETCORE_URLS")))
{
    builder.WebHost.UseUrls("http://127.0.0.1:5080");
}

builder.Logging.SetMinimumLevel(LogLevel.Warning);
var seedPath = builder.Configuration["seed"] ?? Path.Combine(AppContext.BaseDirectory, "seed.json");
var holder = new StateHolder { State = State.Load(seedPath) };

var app = builder.Build();

// The coupon calls build their whole relative address with HttpUtility.ParseQueryString, which
// escapes the path and its '?' ("v3%2fcoupons%3fpage=1&per_page=10"); such a target is split
// back into path and query here.
app.Use((ctx, next) =>
{
    var raw = ctx.Features.Get<Microsoft.AspNetCore.Http.Features.IHttpRequestFeature>()?.RawTarget ?? string.Empty;
    var query = raw.IndexOf('?');
    var path = query < 0 ? raw : raw.Substring(0, query);
    var escaped = path.IndexOf("%3f", StringComparison.OrdinalIgnoreCase);
    if (escaped >= 0)
    {
        ctx.Request.Path = new PathString(Uri.UnescapeDataString(path.Substring(0, escaped)));
        ctx.Request.QueryString = new QueryString("?" + path.Substring(escaped + 3) + (query < 0 ? string.Empty : "&" + raw.Substring(query + 1)));
    }

    return next();
});
app.UseRouting();
var api = app.MapGroup("/api");
var ws = app.MapGroup("/ws");

AccountEndpoints.Map(api, holder);
CatalogEndpoints.Map(api, holder);
ItemEndpoints.Map(api, holder);
CheckoutEndpoints.Map(ws, holder);
CheckoutEndpoints.MapOrders(api, holder);
CheckoutEndpoints.MapBilling(app, holder);
WebEndpoints.Map(app, holder, seedPath);

app.Run();

namespace Server
{
    public class StateHolder
    {
        public State State { get; set; }

        // Requests run one at a time, answer included, so no answer is written while another
        // request changes the state it reads.
        public SemaphoreSlim Gate { get; } = new SemaphoreSlim(1, 1);
    }

    // One request as the handlers see it: the parsed JSON body, the signed-in user and helpers for
    // the query string.
    public class Req
    {
        public HttpContext Ctx { get; private set; }
        public State State { get; private set; }
        public JsonObject Body { get; private set; }
        public string RawBody { get; private set; }
        public User User { get; private set; }

        public string Base => $"{Ctx.Request.Scheme}://{Ctx.Request.Host}";

        public static async Task<Req> CreateAsync(HttpContext ctx, State state)
        {
            var req = new Req { Ctx = ctx, State = state };
            using (var reader = new StreamReader(ctx.Request.Body, Encoding.UTF8))
            {
                req.RawBody = await reader.ReadToEndAsync();
            }

            try
            {
                req.Body = string.IsNullOrWhiteSpace(req.RawBody) ? null : JsonNode.Parse(req.RawBody) as JsonObject;
            }
            catch (JsonException)
            {
                req.Body = null;
            }

            return req;
        }

        public void ResolveUser()
        {
            var auth = Ctx.Request.Headers.Authorization.ToString();
            User = auth.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? State.FindByToken(auth.Substring(7).Trim()) : null;
        }

        public string Q(string key)
        {
            var value = Ctx.Request.Query[key].ToString();
            return string.IsNullOrEmpty(value) ? null : value;
        }

        public bool Has(string key) => Ctx.Request.Query.ContainsKey(key);

        public int QInt(string key, int fallback) => int.TryParse(Q(key), out var value) ? value : fallback;

        public List<int> Ids(string key) => (Q(key) ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries)
            .Select(s => int.TryParse(s.Trim(), out var id) ? id : (int?)null).Where(id => id.HasValue).Select(id => id.Value).ToList();

        public List<string> Words(string key) => (Q(key) ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).ToList();

        public int Route(string key) => int.TryParse(Ctx.Request.RouteValues[key]?.ToString(), out var value) ? value : 0;

        public string RouteText(string key) => Ctx.Request.RouteValues[key]?.ToString();

        public (int Page, int PerPage) Paging(int perPage = 20) => (Math.Max(1, QInt("page", 1)), Math.Clamp(QInt("per_page", perPage), 1, 999));

        public string Str(string key) => Str(Body, key);

        public List<int> IntList(string key) => (Body?[key] as JsonArray ?? new JsonArray())
            .Select(n => n is JsonValue value && value.TryGetValue<int>(out var id) ? id : (int?)null).Where(id => id.HasValue).Select(id => id.Value).ToList();

        public bool? Bool(string key) => Body?[key] is JsonValue value && value.TryGetValue<bool>(out var b) ? b : null;

        public static string Str(JsonObject obj, string key)
        {
            var node = obj?[key];
            return node is JsonValue value && value.TryGetValue<string>(out var s) ? s : node?.ToString();
        }

        public static double Num(JsonObject obj, string key)
        {
            var node = obj?[key];
            if (node is JsonValue value)
            {
                if (value.TryGetValue<double>(out var d))
                {
                    return d;
                }

                if (value.TryGetValue<string>(out var s) && double.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out d))
                {
                    return d;
                }
            }

            return 0;
        }
    }

    public static class Http
    {
        public static readonly JsonSerializerOptions Snake = new JsonSerializerOptions { PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        public static readonly JsonSerializerOptions Camel = new JsonSerializerOptions { PropertyNamingPolicy = JsonNamingPolicy.CamelCase, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        public static readonly JsonSerializerOptions Plain = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public static IResult Json(object value, int status = 200) => Results.Json(value, Snake, statusCode: status);

        public static IResult Wrapped(object data) => Json(new { Data = data, Errors = (object)null });

        public static IResult Wrapped(object data, int total) => Json(new { Data = data, Errors = (object)null, Meta = new { TotalCount = total } });

        public static IResult Error(int status, string message) => Json(new { Error = message, Errors = new[] { message } }, status);

        public static IResult SignInFirst() => Error(401, "You need to sign in or sign up before continuing.");

        public static IResult NotFound(string what) => Error(404, $"{what} not found.");

        public static IResult Java(object entity = null, string message = null) =>
            Results.Json(new { Valid = true, Code = (string)null, Message = message, Entity = entity }, Camel);

        public static IResult JavaError(int status, string code, string message) =>
            Results.Json(new { Valid = false, Code = code, Message = message, Entity = (object)null }, Camel, statusCode: status);

        public static IEnumerable<T> Page<T>(this IEnumerable<T> source, (int Page, int PerPage) paging) =>
            source.Skip((paging.Page - 1) * paging.PerPage).Take(paging.PerPage);

        public static void On(this IEndpointRouteBuilder routes, string method, string pattern, StateHolder holder, Func<Req, IResult> handler)
        {
            routes.MapMethods(pattern, new[] { method }, async (HttpContext ctx) =>
            {
                await holder.Gate.WaitAsync();
                try
                {
                    var req = await Req.CreateAsync(ctx, holder.State);
                    req.ResolveUser();
                    await handler(req).ExecuteAsync(ctx);
                }
                finally
                {
                    holder.Gate.Release();
                }
            });
        }

        public static string Image(Req r, string kind, int id) => $"{r.Base}/images/{kind}/{id}.png";
    }

    // The web pages the app opens (redirect click-outs, terms, privacy, shared lists, e-mail links)
    // and the test-only controls a run uses to play the outside world: the mail it would receive,
    // the OAuth codes and cards the sign-in and billing services would accept, and the clock.
    public static class WebEndpoints
    {
        // A 1x1 grey PNG, served for every image the API names.
        private static readonly byte[] Pixel = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAQAAAC1HAwCAAAAC0lEQVR42mNk+A8AAQUBAScY42YAAAAASUVORK5CYII=");

        public static void Map(WebApplication app, StateHolder holder, string seedPath)
        {
            app.On("GET", "/", holder, r => Page("Storefront", "<p>Save items from any shop, follow their prices and get cashback.</p>"));
            app.On("GET", "/terms", holder, r => Page("Terms and conditions", "<p>By using the app you agree to shop responsibly. Cashback is paid once stores confirm orders.</p>"));
            app.On("GET", "/privacy", holder, r => Page("Privacy policy", "<p>We keep your account data to run the service and never sell it.</p>"));
            app.On("GET", "/karmagives/selectcause", holder, r => Page("Choose a cause", "<p>Donate your cashback to a cause of your choice.</p>"));
            app.On("GET", "/images/{kind}/{id}.png", holder, r => Results.Bytes(Pixel, "image/png"));
            app.On("GET", "/redirect", holder, Redirect);
            app.On("GET", "/l/{id}", holder, SharedList);
            app.On("GET", "/paypal/confirm", holder, r =>
            {
                var user = r.State.Users.FirstOrDefault(u => u.PayPal != null && u.PayPal.ConfirmToken == r.Q("token"));
                if (user == null)
                {
                    return Page("Link expired", "<p>This confirmation link is not valid.</p>", 404);
                }

                user.PayPal.Confirmed = true;
                return Page("PayPal confirmed", $"<p>{Enc(user.PayPal.Email)} is now confirmed for payouts.</p>");
            });
            app.On("GET", "/reset_password/{token}", holder, r =>
                Results.Redirect($"karma://reset_password/{Uri.EscapeDataString(r.RouteText("token"))}"));

            app.On("GET", "/test/outbox", holder, r => Http.Json(r.State.Outbox.Where(m => r.Q("to") == null || string.Equals(m.To, r.Q("to"), StringComparison.OrdinalIgnoreCase))));
            app.On("POST", "/test/oauth/codes", holder, r =>
            {
                var code = r.Str("code");
                if (string.IsNullOrEmpty(code) || string.IsNullOrEmpty(r.Str("email")))
                {
                    return Http.Error(400, "code and email are required");
                }

                r.State.OAuthCodes[code] = r.Body;
                return Http.Json(new { Success = true });
            });
            app.On("POST", "/test/billing/approve", holder, r =>
            {
                var number = new string((r.Str("number") ?? string.Empty).Where(char.IsDigit).ToArray());
                if (r.Bool("any") == true)
                {
                    r.State.ApproveAllCards = true;
                }
                else if (number.Length > 0)
                {
                    r.State.ApprovedCards.Add(number);
                }
                else
                {
                    return Http.Error(400, "number or any is required");
                }

                return Http.Json(new { Success = true });
            });
            app.On("DELETE", "/test/billing/approve", holder, r =>
            {
                r.State.ApprovedCards.Clear();
                r.State.ApproveAllCards = false;
                return Http.Json(new { Success = true });
            });
            app.On("POST", "/test/clock", holder, r =>
            {
                r.State.ClockOffset += TimeSpan.FromHours(Req.Num(r.Body, "advance_hours") + 24 * Req.Num(r.Body, "advance_days"));
                return Http.Json(new { Now = r.State.Now });
            });
            app.On("GET", "/test/clock", holder, r => Http.Json(new { Now = r.State.Now, Epoch = r.State.Epoch }));
            app.On("PUT", "/test/features", holder, r =>
            {
                if (r.Body == null)
                {
                    return Http.Error(400, "a JSON object of features is required");
                }

                foreach (var pair in r.Body.ToList())
                {
                    if (pair.Value == null)
                    {
                        r.State.Features.Remove(pair.Key);
                    }
                    else
                    {
                        r.State.Features[pair.Key] = pair.Value.DeepClone();
                    }
                }

                return Results.Json(r.State.Features, Http.Plain);
            });
            app.On("PUT", "/test/app_version", holder, r =>
            {
                r.State.AppVersion["version"] = r.Str("version") ?? (string)r.State.AppVersion["version"];
                r.State.AppVersion["update_required"] = r.Str("update_required") ?? (string)r.State.AppVersion["update_required"];
                return Results.Json(r.State.AppVersion, Http.Plain);
            });
            app.On("POST", "/test/affiliate/orders", holder, r =>
            {
                var user = r.State.Users.FirstOrDefault(u => u.Id == (int)Req.Num(r.Body, "user_id"));
                var retailer = r.State.Retailer((int)Req.Num(r.Body, "retailer_id"));
                var amount = Req.Num(r.Body, "amount");
                if (user == null || retailer == null || amount <= 0)
                {
                    return Http.Error(400, "user_id, retailer_id and a positive amount are required");
                }

                var click = user.Clicks.LastOrDefault(c => c.RetailerId == retailer.Id);
                var earning = new Earning
                {
                    Id = $"order-{r.State.NextId()}", CreatedAt = r.State.Now, ConfirmAt = r.State.Now.AddDays(r.State.Seed.CashbackConfirmationDays),
                    Type = "cashback", Price = amount, Value = Math.Round(amount * (retailer.Stake ?? 0) / 100, 2), RetailerId = retailer.Id,
                    ClickId = click?.Id, OrderId = r.Str("order_id") ?? $"A{r.State.NextId()}"
                };
                user.Earnings.Add(earning);
                return Http.Json(earning);
            });
            app.On("POST", "/test/reset", holder, r =>
            {
                holder.State = State.Load(seedPath);
                return Http.Json(new { Success = true });
            });
        }

        // The affiliate click-out: records the visit (and the cashback click), then sends the
        // browser on to the store page.
        private static IResult Redirect(Req r)
        {
            var state = r.State;
            ProductSeed product = null;
            var retailer = state.Retailer(r.QInt("retailer_id", r.QInt("rule", 0)));
            var user = state.Users.FirstOrDefault(u => u.Id == r.QInt("user", 0));
            if (r.Has("tag"))
            {
                var item = user?.Items.FirstOrDefault(i => i.Id == r.QInt("tag", 0));
                product = item != null ? state.Product(item.ProductId) : state.Product(r.QInt("tag", 0));
                retailer ??= product != null ? state.RetailerByHost(product.Domain) : null;
            }

            if (retailer == null && r.Has("package"))
            {
                var ad = state.Seed.Advertisements.Concat(state.Seed.Deals).Concat(state.Seed.TextAds).FirstOrDefault(a => a.AdPackageId == r.QInt("package", 0));
                retailer = ad != null ? state.Retailer(ad.RetailerId) : null;
            }

            if (retailer == null && r.Q("shop") != null)
            {
                retailer = state.Seed.Retailers.FirstOrDefault(s => string.Equals(s.Name, r.Q("shop"), StringComparison.OrdinalIgnoreCase));
            }

            if (retailer == null)
            {
                return Page("Store not found", "<p>We could not find this store.</p>", 404);
            }

            if (user != null)
            {
                user.Visits.Add(new Click { Id = state.NextId().ToString(), CreatedAt = state.Now, RetailerId = retailer.Id });
                if (r.Q("cashback") != "false" && (retailer.Stake ?? 0) > 0)
                {
                    user.Clicks.Add(new Click { Id = $"c{state.NextId()}", CreatedAt = state.Now, RetailerId = retailer.Id });
                }
            }

            var target = r.Q("linked_url") ?? (product != null ? State.ProductUrl(product) : $"https://{retailer.Domain}/");
            if (r.Q("query") != null && r.Q("linked_url") == null)
            {
                target = $"https://{retailer.Domain}/search?q={Uri.EscapeDataString(r.Q("query"))}";
            }

            return Results.Redirect(target);
        }

        private static IResult SharedList(Req r)
        {
            var id = r.Route("id");
            var owner = r.State.Users.FirstOrDefault(u => u.Lists.Any(l => l.Id == id));
            var list = owner?.Lists.First(l => l.Id == id);
            if (list == null)
            {
                return Page("List not found", "<p>This list does not exist any more.</p>", 404);
            }

            var rows = owner.Items.Where(i => i.ListIds.Contains(id)).Select(i => r.State.Product(i.ProductId))
                .Select(p => $"<li><a href=\"{Enc(State.ProductUrl(p))}\">{Enc(p.Name)}</a> ({Enc(p.Brand)})</li>");
            return Page(list.Name, $"<p>{Enc(list.Description)}</p><ul>{string.Join(string.Empty, rows)}</ul>");
        }

        private static string Enc(string text) => System.Net.WebUtility.HtmlEncode(text ?? string.Empty);

        private static IResult Page(string title, string body, int status = 200) =>
            Results.Content($"<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>{Enc(title)}</title></head><body><h1>{Enc(title)}</h1>{body}</body></html>",
                "text/html; charset=utf-8", Encoding.UTF8, status);
    }
}
