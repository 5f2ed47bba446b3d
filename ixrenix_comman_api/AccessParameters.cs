using System;
using System.Configuration;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Exchange.WebServices.Data;
using Microsoft.Identity.Client;

namespace ixrenix_comman_api
{
    /// <summary>
    /// The Office 365 sign-in: the app and tenant it signs in to (appSettings ClientId and
    /// TenantId), the account, the token MSAL got and the service built on it. With the
    /// appSetting SignInStandIn set to true, MSAL talks to the local sign-in stand-in.
    /// </summary>
    public class AccessParameters
    {
        private static readonly string[] Scopes = { "https://outlook.office365.com/EWS.AccessAsUser.All" };
        private IPublicClientApplication application;

        public string enterprise_client_id { get; set; } = ConfigurationManager.AppSettings["ClientId"];
        public string enterprise_tenant_id { get; set; } = ConfigurationManager.AppSettings["TenantId"];
        public string Tenant_type { get; set; }
        public bool _delete_action { get; set; }
        public AuthenticationResult authResult { get; set; }
        public DateTimeOffset session_expire_time { get; set; }
        public string currentmailbox { get; set; }
        public string password { get; set; }
        public ExchangeService exservices { get; set; }

        private IPublicClientApplication Application()
        {
            if (application == null)
            {
                PublicClientApplicationBuilder builder = PublicClientApplicationBuilder.Create(enterprise_client_id)
                    .WithAuthority(AzureCloudInstance.AzurePublic, Tenant_type ?? enterprise_tenant_id);
                if (string.Equals(ConfigurationManager.AppSettings["SignInStandIn"], "true", StringComparison.OrdinalIgnoreCase))
                {
                    builder = builder.WithHttpClientFactory(new AzureAdSignIn.SignInStandIn());
                }
                application = builder.Build();
            }
            return application;
        }

        /// <summary>Signs the account in with its password; the session lasts as long as the token.</summary>
        public async Task<AuthenticationResult> GetAccessToken(AccessParameters parameters)
        {
            parameters.authResult = await Application().AcquireTokenByUsernamePassword(Scopes, parameters.currentmailbox, parameters.password).ExecuteAsync();
            parameters.session_expire_time = parameters.authResult.ExpiresOn;
            parameters._delete_action = false;
            return parameters.authResult;
        }

        /// <summary>Renews the token from MSAL's cache; without a cached account it signs in again.</summary>
        public async Task<AuthenticationResult> RefreshAccessToken(AuthenticationResult current, AccessParameters parameters)
        {
            IAccount account = current?.Account ?? (await Application().GetAccountsAsync()).FirstOrDefault();
            if (account == null)
            {
                return await GetAccessToken(parameters);
            }
            parameters.authResult = await Application().AcquireTokenSilent(Scopes, account).WithForceRefresh(true).ExecuteAsync();
            parameters.session_expire_time = parameters.authResult.ExpiresOn;
            return parameters.authResult;
        }
    }
}
