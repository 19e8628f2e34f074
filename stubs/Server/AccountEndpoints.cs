// Stand-in for the main API's account side: sign-up and sign-in, sessions, password reset,
// profile, configuration, onboarding state, bonuses, the cashback wallet and PayPal payouts.
using System.Globalization;
using System.Net.Mail;
using System.Text.Json.Nodes;

namespace Server
{
    public static class AccountEndpoints
    {
        // A launch opens a new session (the last open one ends); otherwise the user's last session
        // is continued. Platform and OS come from the X-Mobile-Agent header.
        private static IResult TrackSession(Req r)
        {
            if (r.User == null)
            {
                return Http.SignInFirst();
            }

            var now = r.State.Now;
            var last = r.User.Sessions.LastOrDefault();
            if (r.Bool("is_mobile_application_launched") != false || last == null)
            {
                if (last != null && last.EndTime == null)
                {
                    last.EndTime = last.LastActivityAt;
                }

                JsonObject agent = null;
                try
                {
                    agent = JsonNode.Parse(r.Ctx.Request.Headers["X-Mobile-Agent"].ToString()) as JsonObject;
                }
                catch (System.Text.Json.JsonException)
                {
                }

                string Agent(params string[] keys) => keys.Select(k => agent?.FirstOrDefault(p => string.Equals(p.Key, k, StringComparison.OrdinalIgnoreCase)).Value?.ToString())
                    .FirstOrDefault(v => !string.IsNullOrEmpty(v));
                last = new Session
                {
                    Id = r.State.NextId(), StartTime = now, UserId = r.User.Id, Source = r.Str("source") ?? "direct", Platform = "mobile_application",
                    PlatformVersion = Agent("AppVersion", "app_version"), Os = Agent("Platform", "platform"), OsVersion = Agent("OSVersion", "os_version"),
                    ScreenResolution = r.Str("screen_resolution")
                };
                r.User.Sessions.Add(last);
            }

            last.LastActivityAt = now;
            last.UpdatedAt = now;
            last.ScreenResolution = r.Str("screen_resolution") ?? last.ScreenResolution;
            return Http.Json(last);
        }

        public static void Map(IEndpointRouteBuilder api, StateHolder holder)
        {
            api.On("POST", "v2/sessions/email_login", holder, EmailLogin);
            api.On("POST", "v2/mobile_login", holder, SocialLogin);
            api.On("POST", "v2/oauth/apple/user", holder, AppleUser);
            api.On("POST", "v2/sessions/token_login", holder, r =>
            {
                var user = r.State.Users.FirstOrDefault(u => u.Token == r.Str("t") && u.UserToken == r.Str("ut"));
                return user == null ? Http.Error(401, "Your session has expired. Please sign in again.") : Http.Json(UserInfo(user, 0));
            });
            api.On("POST", "v2/sessions/track", holder, TrackSession);
            api.On("POST", "v2/sign_up", holder, r =>
            {
                var error = ValidateSignUp(r, null);
                if (error != null)
                {
                    return Http.Error(422, error);
                }

                var user = r.State.NewUser(false);
                FillSignUp(r, user);
                return Http.Json(SignUpInfo(user));
            });
            api.On("POST", "v2/guest_sign_up", holder, r =>
            {
                var user = r.State.NewUser(true);
                user.Email = $"guest_{user.Id}@guest.invalid";
                return Http.Json(UserInfo(user, 1));
            });
            api.On("PUT", "v2/user/convert_from_guest", holder, r =>
            {
                if (r.User == null)
                {
                    return Http.SignInFirst();
                }

                if (!r.User.Guest)
                {
                    return Http.Error(500, "This user is not guest.");
                }

                var error = ValidateSignUp(r, r.User);
                if (error != null)
                {
                    return Http.Error(422, error);
                }

                FillSignUp(r, r.User);
                r.User.Guest = false;
                return Http.Json(SignUpInfo(r.User));
            });
            api.On("POST", "v2/user/reset_password", holder, r =>
            {
                var user = r.State.FindByEmail(r.Str("email"));
                if (user == null || user.Guest)
                {
                    return Http.Error(400, "We could not find an account with that email.");
                }

                user.ResetToken = r.State.SendEmail(user.Email, "Reset your password", "Open karma://reset_password/{0} on your phone to choose a new password.");
                return Http.Json(new { Success = true });
            });
            api.On("PUT", "v2/user/reset_password", holder, r =>
            {
                var token = r.Str("reset_password_token");
                var user = string.IsNullOrEmpty(token) ? null : r.State.Users.FirstOrDefault(u => u.ResetToken == token);
                if (user == null)
                {
                    return Http.Error(422, "Reset password token is invalid.");
                }

                var error = ValidatePassword(r.Str("password"), r.Str("password_confirmation"));
                if (error != null)
                {
                    return Http.Error(422, error);
                }

                user.Password = r.Str("password");
                user.ResetToken = null;
                return Http.Json(SignUpInfo(user));
            });

            api.On("GET", "v2/user/profile", holder, r => r.User == null ? Http.SignInFirst() : Http.Json(Profile(r.State, r.User)));
            api.On("PUT", "v2/user/profile", holder, UpdateProfile);
            api.On("PUT", "v2/user/attach_device_token", holder, r =>
            {
                if (r.User == null)
                {
                    return Http.SignInFirst();
                }

                r.User.DeviceToken = r.Str("device_token");
                r.User.AppsflyerUid = r.Str("appsflyer_uid") ?? r.User.AppsflyerUid;
                return Http.Json(new { Success = true });
            });
            api.On("POST", "v2/rate", holder, r =>
            {
                if (r.User == null)
                {
                    return Http.SignInFirst();
                }

                if (r.Body == null || string.IsNullOrEmpty(r.Str("rate_type")))
                {
                    return Http.Error(422, "rate_type is required.");
                }

                r.User.Feedback.Add(r.Body);
                return Http.Json(new { Success = true });
            });

            api.On("GET", "v2/configuration/mobile/features", holder, r => Results.Json(r.State.Features, Http.Plain));
            api.On("GET", "v3/configuration/mobile/version", holder, r => Results.Json(r.State.AppVersion, Http.Plain));
            api.On("GET", "v2/health_check", holder, r => Http.Json(new
            {
                Success = true,
                CountryCode = r.User?.CountryCode ?? (string)r.State.Seed.Health["country_code"],
                City = (string)r.State.Seed.Health["city"]
            }));
            api.On("GET", "v2/user/tutorial_state/mobile", holder, r => r.User == null ? Http.SignInFirst() : Http.Json(Tutorial(r.User)));
            api.On("PUT", "v2/user/tutorial_state/mobile", holder, r =>
            {
                if (r.User == null)
                {
                    return Http.SignInFirst();
                }

                r.User.TutorialFinished = r.Bool("tutorial_finished") ?? r.User.TutorialFinished;
                r.User.CongratsPopupViewed = r.Bool("congrats_popup_viewed") ?? r.User.CongratsPopupViewed;
                return Http.Json(Tutorial(r.User));
            });

            api.On("GET", "v3/my/bonuses/not_shown", holder, r => r.User == null ? Http.SignInFirst() :
                Http.Wrapped(r.User.Bonuses.Where(b => !b.Shown).Select(b => new { b.Id, b.Kind, b.Value })));
            api.On("POST", "v3/my/bonuses/{id}/mark_as_shown", holder, r =>
            {
                var bonus = r.User?.Bonuses.FirstOrDefault(b => b.Id == r.Route("id"));
                if (bonus == null)
                {
                    return r.User == null ? Http.SignInFirst() : Http.NotFound("Bonus");
                }

                bonus.Shown = true;
                return Http.Wrapped(true);
            });

            MapWallet(api, holder);
        }

        private static IResult EmailLogin(Req r)
        {
            var user = r.State.FindByEmail(r.Str("email"));
            if (user == null || user.Guest || user.Password == null || user.Password != r.Str("password"))
            {
                return Http.Error(401, "Invalid email or password.");
            }

            r.State.MergeGuest(user, (int?)Req.Num(r.Body, "merge_guest_user_id"));
            return Http.Json(UserInfo(user, 0));
        }

        // The provider's token is not checked here: the app's sign-in services only hand over an
        // account that completed sign-in. The account is found by provider and uid, then by email.
        private static IResult SocialLogin(Req r)
        {
            var provider = r.Str("provider");
            var uid = r.Str("uid");
            if (!new[] { "facebook", "google", "apple" }.Contains(provider) || string.IsNullOrEmpty(uid) || string.IsNullOrEmpty(r.Str("token")))
            {
                return Http.Error(401, "Could not sign in with this account.");
            }

            var options = r.Body["options"] as JsonObject;
            if (provider == "apple" && Req.Str(options, "email") == null && r.State.OAuthCodes.TryGetValue($"apple-uid:{uid}", out var apple))
            {
                options = apple;
            }

            var email = Req.Str(options, "email");
            var user = r.State.Users.FirstOrDefault(u => u.Provider == provider && u.Uid == uid) ?? r.State.FindByEmail(email);
            var loginType = 0;
            if (user == null || user.Guest)
            {
                user = r.State.NewUser(false);
                user.Email = email ?? $"{provider}_{uid}@users.invalid";
                user.FirstName = Req.Str(options, "first_name");
                user.LastName = Req.Str(options, "last_name");
                user.Name = Req.Str(options, "name") ?? $"{user.FirstName} {user.LastName}".Trim();
                r.State.GrantWelcomeBonus(user);
                loginType = 1;
            }

            user.Provider = provider;
            user.Uid = uid;
            r.State.MergeGuest(user, (int?)Req.Num(r.Body, "merge_guest_user_id"));
            return Http.Json(UserInfo(user, loginType));
        }

        // Apple's authorization code is exchanged for the account a test registered under it.
        private static IResult AppleUser(Req r)
        {
            var code = r.Str("code");
            if (string.IsNullOrEmpty(code) || !r.State.OAuthCodes.TryGetValue(code, out var account) || Req.Str(account, "provider") is string p && p != "apple")
            {
                return Http.Error(401, "Apple sign-in could not be completed.");
            }

            r.State.OAuthCodes.Remove(code);
            var email = Req.Str(account, "email");
            var user = r.State.FindByEmail(email);
            var uid = user?.Provider == "apple" ? user.Uid : $"apple.{State.NewToken(8)}";
            r.State.OAuthCodes[$"apple-uid:{uid}"] = account;
            return Http.Json(new
            {
                UserId = user?.Id ?? 0,
                UserToken = State.NewToken(),
                LoginType = user == null ? 1 : 0,
                Uid = uid,
                Token = (string)null,
                Email = email,
                FirstName = Req.Str(account, "first_name"),
                LastName = Req.Str(account, "last_name")
            });
        }

        private static string ValidateSignUp(Req r, User self)
        {
            var email = r.Str("email")?.Trim();
            if (string.IsNullOrEmpty(email) || !MailAddress.TryCreate(email, out _) || !email.Contains('.'))
            {
                return "Email is invalid";
            }

            var other = r.State.FindByEmail(email);
            if (other != null && other != self)
            {
                return "Email has already been taken";
            }

            return ValidatePassword(r.Str("password"), r.Str("password_confirmation"));
        }

        private static string ValidatePassword(string password, string confirmation)
        {
            if (string.IsNullOrEmpty(password) || password.Length < 6)
            {
                return "Password is too short (minimum is 6 characters)";
            }

            return password != confirmation ? "Password confirmation doesn't match Password" : null;
        }

        private static void FillSignUp(Req r, User user)
        {
            user.Email = r.Str("email").Trim().ToLowerInvariant();
            user.Password = r.Str("password");
            user.Name = r.Str("name") ?? string.Empty;
            var parts = user.Name.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            user.FirstName = parts.FirstOrDefault();
            user.LastName = parts.Skip(1).FirstOrDefault();
            user.Gender = r.Str("gender") ?? "NA";
            r.State.GrantWelcomeBonus(user);
        }

        private static object UserInfo(User user, int loginType) => new
        {
            UserId = user.Id,
            UserToken = user.UserToken,
            LoginType = loginType,
            Uid = user.Uid,
            Token = user.Token,
            Email = user.Email,
            FirstName = user.FirstName,
            LastName = user.LastName,
            PreferredCurrency = user.PreferredCurrency,
            Influencer = (object)null,
            InfluencerImage = (object)null,
            InfluencerName = (object)null
        };

        private static object SignUpInfo(User user) => new { user.Token, user.UserToken, UserId = user.Id, user.Email };

        private static object Tutorial(User user) => new { user.Guest, user.TutorialFinished, user.CongratsPopupViewed };

        public static object Profile(State state, User user)
        {
            var plan = state.Seed.PrelaunchPlans.FirstOrDefault(p => p.Id == user.PrelaunchPlanId);
            return new
            {
                user.Id,
                user.Name,
                user.FirstName,
                user.LastName,
                user.Email,
                user.Gender,
                user.Birthday,
                user.CreatedAt,
                AccountOptionAttributes = user.Options,
                user.PreferredCurrency,
                user.CountryCode,
                AvailableCurrencies = state.Seed.Currencies.Keys,
                TotalTagsEverCount = user.TotalTagsEver,
                CurrentTagsCount = user.Items.Count,
                user.Guest,
                Wallet = Wallet(state, user),
                user.AcceptedCookies,
                PrelaunchPlan = plan
            };
        }

        private static object Wallet(State state, User user)
        {
            var balance = state.ConfirmedBalance(user);
            var lastPayout = user.Payouts.Select(p => (DateTime?)p.ConfirmedAt).LastOrDefault() ?? user.CreatedAt;
            var daysRemaining = Math.Max(0, state.Seed.DaysBetweenPayouts - (int)(state.Now - lastPayout).TotalDays);
            return new
            {
                Id = user.Id,
                Balance = balance,
                PaypalAccount = user.PayPal == null ? null : new { user.PayPal.Email, user.PayPal.FullName, user.PayPal.Confirmed },
                WithdrawPossible = WithdrawError(state, user) == null,
                MinimalWithdrawAmount = state.Seed.MinimalWithdrawAmount,
                DonationBalance = 0.0,
                DaysRemaining = daysRemaining,
                PendingBalance = state.PendingBalance(user)
            };
        }

        private static IResult UpdateProfile(Req r)
        {
            if (r.User == null)
            {
                return Http.SignInFirst();
            }

            if (r.Body == null)
            {
                return Http.Error(422, "Profile is missing.");
            }

            var user = r.User;
            var currency = r.Str("preferred_currency");
            if (currency != null && !r.State.Seed.Currencies.ContainsKey(currency))
            {
                return Http.Error(422, "Preferred currency is not available.");
            }

            user.PreferredCurrency = currency ?? user.PreferredCurrency;
            user.FirstName = r.Body.ContainsKey("first_name") ? r.Str("first_name") : user.FirstName;
            user.LastName = r.Body.ContainsKey("last_name") ? r.Str("last_name") : user.LastName;
            user.Name = r.Body.ContainsKey("first_name") || r.Body.ContainsKey("last_name") ? $"{user.FirstName} {user.LastName}".Trim() : r.Str("name") ?? user.Name;
            user.Gender = r.Str("gender") ?? user.Gender;
            user.AcceptedCookies = r.Bool("accepted_cookies") ?? user.AcceptedCookies;
            if (r.Body.ContainsKey("birthday"))
            {
                user.Birthday = DateTime.TryParse(r.Str("birthday"), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out var birthday) ? birthday : null;
            }

            if (r.Body["account_option_attributes"] is JsonObject options)
            {
                foreach (var pair in options.Where(p => p.Key != "id" && user.Options.ContainsKey(p.Key)))
                {
                    user.Options[pair.Key] = pair.Value?.DeepClone();
                }
            }

            return Http.Json(Profile(r.State, user));
        }

        private static string WithdrawError(State state, User user)
        {
            if (user.PayPal == null)
            {
                return "Connect a PayPal account to withdraw.";
            }

            if (!user.PayPal.Confirmed)
            {
                return "Confirm your PayPal email to withdraw.";
            }

            var balance = state.ConfirmedBalance(user);
            return balance < state.Seed.MinimalWithdrawAmount
                ? $"You need at least ${state.Seed.MinimalWithdrawAmount.ToString("0.00", CultureInfo.InvariantCulture)} of confirmed cashback to withdraw."
                : null;
        }

        private static void MapWallet(IEndpointRouteBuilder api, StateHolder holder)
        {
            api.On("POST", "v2/plus/paypal_connect", holder, r =>
            {
                if (r.User == null)
                {
                    return Http.SignInFirst();
                }

                var code = r.Str("code");
                if (string.IsNullOrEmpty(code) || !r.State.OAuthCodes.TryGetValue(code, out var account) || Req.Str(account, "provider") is string p && p != "paypal")
                {
                    return Http.Error(422, "PayPal could not confirm this account.");
                }

                var email = Req.Str(account, "email");
                if (r.State.Users.Any(u => u != r.User && string.Equals(u.PayPal?.Email, email, StringComparison.OrdinalIgnoreCase)))
                {
                    return Http.Error(422, "Email has already been taken");
                }

                r.State.OAuthCodes.Remove(code);
                r.User.PayPal = new PayPalAccount { Email = email, FullName = Req.Str(account, "full_name"), Confirmed = account["confirmed"]?.GetValue<bool>() == true };
                if (!r.User.PayPal.Confirmed)
                {
                    SendPayPalConfirmation(r);
                }

                return Http.Json(new { PaypalAccount = new { r.User.PayPal.Email, r.User.PayPal.FullName, r.User.PayPal.Confirmed } });
            });
            api.On("DELETE", "v2/plus/paypal_account", holder, r =>
            {
                if (r.User?.PayPal == null)
                {
                    return r.User == null ? Http.SignInFirst() : Http.NotFound("PayPal account");
                }

                r.User.PayPal = null;
                return Http.Json(new { Success = true });
            });
            api.On("POST", "v2/plus/resend_paypal_confirmation_email", holder, r =>
            {
                if (r.User?.PayPal == null || r.User.PayPal.Confirmed)
                {
                    return r.User == null ? Http.SignInFirst() : Http.Json(new { Success = false });
                }

                SendPayPalConfirmation(r);
                return Http.Json(new { Success = true });
            });
            api.On("GET", "v3/my/earnings", holder, r => r.User == null ? Http.SignInFirst() :
                Http.Wrapped(InPeriod(r, r.User.Earnings, e => e.CreatedAt).Page(r.Paging()).Select(e => Earning(r, e))));
            api.On("GET", "v2/plus/payouts", holder, r => r.User == null ? Http.SignInFirst() :
                Http.Json(r.User.Payouts.OrderByDescending(p => p.ConfirmedAt).Page(r.Paging()).Select(p => new { p.ConfirmedAt, p.Value })));
            api.On("GET", "v2/plus/cashback_clicks", holder, r => r.User == null ? Http.SignInFirst() :
                Http.Json(InPeriod(r, r.User.Clicks, c => c.CreatedAt).Page(r.Paging()).Select(c => ClickModel(r, c))));
            api.On("GET", "v3/my/transactions", holder, r => r.User == null ? Http.SignInFirst() : Http.Wrapped(new
            {
                Payouts = r.User.Payouts.OrderByDescending(p => p.ConfirmedAt).Take(3).Select(p => new { p.ConfirmedAt, p.Value }),
                Earnings = r.User.Earnings.OrderByDescending(e => e.CreatedAt).Take(3).Select(e => Earning(r, e)),
                Clicks = r.User.Clicks.OrderByDescending(c => c.CreatedAt).Take(3).Select(c => ClickModel(r, c))
            }));
            api.On("GET", "v2/plus/withdraw", holder, r =>
            {
                if (r.User == null)
                {
                    return Http.SignInFirst();
                }

                var error = WithdrawError(r.State, r.User);
                if (error == null)
                {
                    r.User.Payouts.Add(new Payout { ConfirmedAt = r.State.Now, Value = r.State.ConfirmedBalance(r.User) });
                }

                return Http.Json(new { Errors = error });
            });
            api.On("GET", "v3/plus/prelaunch_plans", holder, r => Http.Wrapped(r.State.Seed.PrelaunchPlans));
            api.On("POST", "v3/plus/prelaunch_plans/{id}/wait_list", holder, r =>
            {
                var plan = r.State.Seed.PrelaunchPlans.FirstOrDefault(p => p.Id == r.Route("id"));
                if (r.User == null || plan == null)
                {
                    return r.User == null ? Http.SignInFirst() : Http.NotFound("Plan");
                }

                if (!MailAddress.TryCreate(r.Str("email") ?? string.Empty, out _) || string.IsNullOrWhiteSpace(r.Str("first_name")))
                {
                    return Http.Error(422, "Please enter your name and a valid email.");
                }

                if (r.User.PrelaunchPlanId != null)
                {
                    return Http.Error(422, "You are already on the waiting list.");
                }

                r.User.PrelaunchPlanId = plan.Id;
                return Http.Wrapped(true);
            });
        }

        private static void SendPayPalConfirmation(Req r)
        {
            var token = r.State.SendEmail(r.User.PayPal.Email, "Confirm your PayPal email", r.Base + "/paypal/confirm?token={0}");
            r.User.PayPal.ConfirmToken = token;
        }

        private static IEnumerable<T> InPeriod<T>(Req r, IEnumerable<T> source, Func<T, DateTime> date)
        {
            var days = r.Q("filter") switch
            {
                "last_week" => 7,
                "last_month" => 30,
                "last_three_months" => 90,
                _ => (int?)null
            };
            return source.Where(x => days == null || date(x) >= r.State.Now.AddDays(-days.Value)).OrderByDescending(date);
        }

        private static object Store(Req r, int? retailerId)
        {
            var retailer = retailerId.HasValue ? r.State.Retailer(retailerId.Value) : null;
            return retailer == null ? null : new { retailer.Id, retailer.Name, retailer.Domain, Logo = Http.Image(r, "retailer", retailer.Id) };
        }

        private static object Earning(Req r, Earning e) => new
        {
            e.Id,
            e.CreatedAt,
            State = r.State.EarningState(e),
            e.Type,
            e.ClickId,
            e.OrderId,
            e.Value,
            e.Price,
            Rule = Store(r, e.RetailerId),
            Tormetor = e.Checkout
        };

        private static object ClickModel(Req r, Click c)
        {
            var retailer = r.State.Retailer(c.RetailerId);
            return new
            {
                c.Id,
                c.CreatedAt,
                Rule = new { retailer.Id, retailer.Name, retailer.Domain, Logo = Http.Image(r, "retailer", retailer.Id), IsFavorite = r.User.FavoriteRetailers.Contains(retailer.SelfId), retailer.Stake }
            };
        }
    }
}
