// Stand-in for the Azure AD sign-in service behind MSAL. The real MSAL library talks to it through
// its HTTP client factory (PublicClientApplicationBuilder.WithHttpClientFactory); nothing leaves
// this machine. It answers the instance discovery, user realm and OpenID configuration look-ups, and
// the token endpoint for the password and refresh-token grants: any account with a non-empty
// password gets a one-hour token whose id token names it; an empty password is refused.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Identity.Client;

namespace AzureAdSignIn
{
    public class SignInStandIn : IMsalHttpClientFactory
    {
        private readonly HttpClient client = new HttpClient(new Handler());

        public HttpClient GetHttpClient() => client;

        private class Handler : HttpMessageHandler
        {
            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                string path = request.RequestUri.AbsolutePath;
                string authority = request.RequestUri.GetLeftPart(UriPartial.Authority);
                string tenant = path.Trim('/').Split('/')[0];
                if (path.EndsWith("/discovery/instance"))
                {
                    string host = request.RequestUri.Host;
                    return Json(HttpStatusCode.OK, "{\"tenant_discovery_endpoint\":\"" + authority + "/" + tenant + "/v2.0/.well-known/openid-configuration\",\"api-version\":\"1.1\",\"metadata\":[{\"preferred_network\":\"" + host + "\",\"preferred_cache\":\"" + host + "\",\"aliases\":[\"" + host + "\"]}]}");
                }
                if (path.Contains("/userrealm/"))
                {
                    return Json(HttpStatusCode.OK, "{\"ver\":\"1.0\",\"account_type\":\"Managed\",\"domain_name\":\"" + tenant + "\",\"cloud_instance_name\":\"microsoftonline.com\",\"cloud_audience_urn\":\"urn:federation:MicrosoftOnline\"}");
                }
                if (path.EndsWith("/openid-configuration"))
                {
                    return Json(HttpStatusCode.OK, "{\"authorization_endpoint\":\"" + authority + "/" + tenant + "/oauth2/v2.0/authorize\",\"token_endpoint\":\"" + authority + "/" + tenant + "/oauth2/v2.0/token\",\"issuer\":\"" + authority + "/" + tenant + "/v2.0\"}");
                }
                if (path.EndsWith("/token") && request.Method == HttpMethod.Post)
                {
                    Dictionary<string, string> form = Parse(await request.Content.ReadAsStringAsync().ConfigureAwait(false));
                    string grant = Value(form, "grant_type");
                    // A refresh token here is just the Base64 of the user name, so refreshing
                    // needs no stored state; Azure AD issues opaque refresh tokens.
                    string user = grant == "refresh_token" ? Encoding.UTF8.GetString(Convert.FromBase64String(Value(form, "refresh_token"))) : Value(form, "username");
                    if (string.IsNullOrEmpty(user) || (grant == "password" && string.IsNullOrEmpty(Value(form, "password"))))
                    {
                        return Json(HttpStatusCode.BadRequest, "{\"error\":\"invalid_grant\",\"error_description\":\"AADSTS50126: Error validating credentials due to invalid username or password.\",\"error_codes\":[50126]}");
                    }
                    return Json(HttpStatusCode.OK, Token(user, Value(form, "client_id"), Value(form, "scope"), authority + "/" + tenant + "/v2.0"));
                }
                return Json(HttpStatusCode.NotFound, "{\"error\":\"not_found\"}");
            }

            private static string Token(string user, string clientId, string scope, string issuer)
            {
                const string tenantId = "00000000-0000-0000-0000-0000000000aa";
                string userId = new Guid(System.Security.Cryptography.MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(user))).ToString();
                long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                // The id token is unsigned (alg none), unlike Azure AD, which signs it.
                string idToken = Base64Url("{\"alg\":\"none\",\"typ\":\"JWT\"}") + "." + Base64Url("{\"aud\":\"" + clientId + "\",\"iss\":\"" + issuer + "\",\"iat\":" + now + ",\"nbf\":" + now + ",\"exp\":" + (now + 3600) + ",\"name\":\"" + user + "\",\"oid\":\"" + userId + "\",\"preferred_username\":\"" + user + "\",\"sub\":\"" + userId + "\",\"tid\":\"" + tenantId + "\",\"ver\":\"2.0\"}") + ".";
                return "{\"token_type\":\"Bearer\",\"scope\":\"" + scope + "\",\"expires_in\":3600,\"ext_expires_in\":3600,\"access_token\":\"" + Guid.NewGuid().ToString("N") + "\",\"refresh_token\":\"" + Convert.ToBase64String(Encoding.UTF8.GetBytes(user)) + "\",\"id_token\":\"" + idToken + "\",\"client_info\":\"" + Base64Url("{\"uid\":\"" + userId + "\",\"utid\":\"" + tenantId + "\"}") + "\"}";
            }

            private static string Base64Url(string text) => Convert.ToBase64String(Encoding.UTF8.GetBytes(text)).TrimEnd('=').Replace('+', '-').Replace('/', '_');

            private static string Value(Dictionary<string, string> form, string key) => form.TryGetValue(key, out string value) ? value : null;

            private static Dictionary<string, string> Parse(string body)
            {
                var form = new Dictionary<string, string>();
                foreach (string pair in body.Split('&'))
                {
                    int cut = pair.IndexOf('=');
                    if (cut > 0) form[Uri.UnescapeDataString(pair.Substring(0, cut).Replace('+', ' '))] = Uri.UnescapeDataString(pair.Substring(cut + 1).Replace('+', ' '));
                }
                return form;
            }

            private static HttpResponseMessage Json(HttpStatusCode status, string json) => new HttpResponseMessage(status) { Content = new StringContent(json, Encoding.UTF8, "application/json") };
        }
    }
}
