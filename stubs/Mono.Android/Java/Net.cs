// Stand-in for Mono.Android's java.net, java.security, javax.crypto, java.util.Locale and org.json
// types: HTTP through .NET's HttpClient, AES keys through .NET's Aes, JSON through Newtonsoft.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace Java.Net
{
    public enum CookiePolicyKind
    {
        AcceptAll,
        AcceptNone,
        AcceptOriginalServer,
    }

    public sealed class CookiePolicy : Java.Lang.Object
    {
        private CookiePolicy(CookiePolicyKind kind)
        {
            Kind = kind;
        }

        public CookiePolicyKind Kind { get; }

        public static CookiePolicy AcceptAll { get; } = new CookiePolicy(CookiePolicyKind.AcceptAll);
    }

    public abstract class CookieHandler : Java.Lang.Object
    {
        public static CookieHandler Default { get; set; }
    }

    public class CookieManager : CookieHandler
    {
        public System.Net.CookieContainer Cookies { get; } = new System.Net.CookieContainer();

        public CookiePolicy Policy { get; private set; }

        /// <summary>
        /// Only stores the policy: Policy stays null until set, where Java's CookieManager starts
        /// with ACCEPT_ORIGINAL_SERVER, and the connections here never consult the policy or
        /// Cookies.
        /// </summary>
        public void SetCookiePolicy(CookiePolicy cookiePolicy) => Policy = cookiePolicy;
    }

    public class URL : Java.Lang.Object
    {
        private readonly Uri _uri;

        public URL(string spec)
        {
            if (!Uri.TryCreate(spec, UriKind.Absolute, out _uri))
            {
                throw new MalformedURLException("no protocol: " + spec);
            }
        }

        public URLConnection OpenConnection() => new HttpURLConnection(_uri);
    }

    public class MalformedURLException : Java.IO.IOException
    {
        public MalformedURLException(string message) : base(message)
        {
        }
    }

    public abstract class URLConnection : Java.Lang.Object
    {
        public bool DoInput { get; set; } = true;

        public abstract void Connect();

        public abstract Stream InputStream { get; }
    }

    public class HttpURLConnection : URLConnection
    {
        private static readonly HttpClient _http = new HttpClient();

        private readonly Uri _uri;
        private byte[] _body;

        internal HttpURLConnection(Uri uri)
        {
            _uri = uri;
        }

        /// <summary>
        /// Only a GET is made: the whole body is fetched once and cached, and any non-success
        /// status surfaces as IOException, where Java's HttpURLConnection throws
        /// FileNotFoundException for a 404 from getInputStream.
        /// </summary>
        public override void Connect()
        {
            if (_body == null)
            {
                try
                {
                    _body = _http.GetByteArrayAsync(_uri).GetAwaiter().GetResult();
                }
                catch (HttpRequestException exception)
                {
                    throw new Java.IO.IOException(exception.Message);
                }
            }
        }

        public override Stream InputStream
        {
            get
            {
                Connect();
                return new MemoryStream(_body, false);
            }
        }
    }
}

namespace Java.IO
{
    public class IOException : Java.Lang.Exception
    {
        public IOException(string message) : base(message)
        {
        }
    }

    public class FileNotFoundException : IOException
    {
        public FileNotFoundException(string message) : base(message)
        {
        }
    }
}

namespace Java.Lang
{
    public class IllegalStateException : RuntimeException
    {
        public IllegalStateException(string message) : base(message)
        {
        }
    }
}

namespace Java.Util
{
    public sealed class Locale : Java.Lang.Object
    {
        private Locale(string language, string country)
        {
            Language = language;
            Country = country;
        }

        /// <summary>The host's locale, from .NET's current culture.</summary>
        public static Locale Default
        {
            get
            {
                var culture = System.Globalization.CultureInfo.CurrentCulture;
                var name = culture.Name;
                if (string.IsNullOrEmpty(name))
                {
                    return new Locale("en", "US");
                }

                // Takes the first and last dash-separated parts, so zh-Hans-CN gives zh_CN and
                // sr-Latn gives a country of Latn; the invariant culture, with its empty name,
                // falls back to en_US.
                var parts = name.Split('-');
                return new Locale(parts[0], parts.Length > 1 ? parts[parts.Length - 1] : string.Empty);
            }
        }

        public string Language { get; }

        public string Country { get; }

        public override string ToString() => string.IsNullOrEmpty(Country) ? Language : Language + "_" + Country;
    }
}

namespace Java.Security
{
    public interface IKey : Android.Runtime.IJavaObject
    {
    }

    /// <summary>The AndroidKeyStore: secret keys by alias, for this process.</summary>
    public sealed class KeyStore : Java.Lang.Object
    {
        internal static readonly Dictionary<string, Javax.Crypto.SecretKey> AndroidKeys = new Dictionary<string, Javax.Crypto.SecretKey>();

        private KeyStore()
        {
        }

        public bool IsLoaded { get; private set; }

        public static KeyStore GetInstance(string type)
        {
            if (type != "AndroidKeyStore")
            {
                throw new KeyStoreException(type + " not found");
            }

            return new KeyStore();
        }

        public void Load(Java.Security.KeyStore.ILoadStoreParameter param) => IsLoaded = true;

        /// <summary>
        /// Works before Load, unlike Java's KeyStore, which throws KeyStoreException when not
        /// loaded; keys live only in this process's dictionary, so none survive a restart.
        /// </summary>
        public IKey GetKey(string alias, char[] password)
        {
            lock (AndroidKeys)
            {
                return AndroidKeys.TryGetValue(alias, out var key) ? key : null;
            }
        }

        public interface ILoadStoreParameter : Android.Runtime.IJavaObject
        {
        }
    }

    public class KeyStoreException : Java.Lang.Exception
    {
        public KeyStoreException(string message) : base(message)
        {
        }
    }

    public class GeneralSecurityException : Java.Lang.Exception
    {
        public GeneralSecurityException(string message) : base(message)
        {
        }
    }
}

namespace Java.Security.Spec
{
    public interface IAlgorithmParameterSpec : Android.Runtime.IJavaObject
    {
    }
}

namespace Javax.Crypto
{
    public class SecretKey : Java.Lang.Object, Java.Security.IKey
    {
        internal SecretKey(byte[] encoded)
        {
            Encoded = encoded;
        }

        internal byte[] Encoded { get; }
    }

    public enum CipherMode
    {
        EncryptMode = 1,
        DecryptMode = 2,
    }

    public class Cipher : Java.Lang.Object
    {
        private Cipher(string transformation)
        {
            Transformation = transformation;
        }

        public string Transformation { get; }

        public CipherMode Mode { get; private set; }

        public byte[] IV { get; private set; }

        internal SecretKey Key { get; private set; }

        public static Cipher GetInstance(string transformation)
        {
            if (!transformation.StartsWith("AES/", StringComparison.Ordinal))
            {
                throw new Java.Security.GeneralSecurityException("Cannot find any provider supporting " + transformation);
            }

            return new Cipher(transformation);
        }

        /// <summary>
        /// Only records key and mode and makes a random IV, in decrypt mode too, where the real
        /// Cipher needs the IV from the encrypting side; this class never transforms any data.
        /// </summary>
        public void Init(CipherMode opmode, Java.Security.IKey key)
        {
            Key = key as SecretKey ?? throw new Java.Security.GeneralSecurityException("Key must not be null");
            Mode = opmode;
            using (var aes = System.Security.Cryptography.Aes.Create())
            {
                aes.GenerateIV();
                IV = aes.IV;
            }
        }
    }

    public class KeyGenerator : Java.Lang.Object
    {
        private string _alias;

        private KeyGenerator()
        {
        }

        public static KeyGenerator GetInstance(string algorithm, string provider)
        {
            if (algorithm != "AES" || provider != "AndroidKeyStore")
            {
                throw new Java.Security.GeneralSecurityException(algorithm + " KeyGenerator not available");
            }

            return new KeyGenerator();
        }

        public void Init(Java.Security.Spec.IAlgorithmParameterSpec @params) => _alias = (@params as Android.Security.Keystore.KeyGenParameterSpec)?.KeystoreAlias;

        public SecretKey GenerateKey()
        {
            using (var aes = System.Security.Cryptography.Aes.Create())
            {
                aes.GenerateKey();
                var key = new SecretKey(aes.Key);
                if (_alias != null)
                {
                    lock (Java.Security.KeyStore.AndroidKeys)
                    {
                        Java.Security.KeyStore.AndroidKeys[_alias] = key;
                    }
                }

                return key;
            }
        }
    }
}

namespace Org.Json
{
    public class JSONObject : Java.Lang.Object
    {
        private readonly Newtonsoft.Json.Linq.JObject _json;

        public JSONObject(string json)
        {
            try
            {
                _json = Newtonsoft.Json.Linq.JObject.Parse(json);
            }
            catch (Newtonsoft.Json.JsonException exception)
            {
                throw new JSONException(exception.Message);
            }
        }

        public bool Has(string name) => _json.ContainsKey(name);

        public string GetString(string name)
        {
            var token = _json[name] ?? throw new JSONException("No value for " + name);
            return token.Type == Newtonsoft.Json.Linq.JTokenType.String ? (string)token : token.ToString(Newtonsoft.Json.Formatting.None);
        }

        public override string ToString() => _json.ToString(Newtonsoft.Json.Formatting.None);
    }

    public class JSONException : Java.Lang.Exception
    {
        public JSONException(string message) : base(message)
        {
        }
    }
}
