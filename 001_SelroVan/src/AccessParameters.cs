using System;
using System.Threading.Tasks;
using Microsoft.Exchange.WebServices.Data;
using Microsoft.Identity.Client;

namespace ixrenix_comman_api
{
    /// <summary>The Office 365 sign-in: the app and tenant it signs in to, the token it got, and the service built on it.</summary>
    public class AccessParameters
    {
        public string enterprise_client_id { get; set; }
        public string enterprise_tenant_id { get; set; }
        public string Tenant_type { get; set; }
        public bool _delete_action { get; set; }
        public AuthenticationResult authResult { get; set; }
        public DateTimeOffset session_expire_time { get; set; }
        public string currentmailbox { get; set; }
        public ExchangeService exservices { get; set; }

        public Task<AuthenticationResult> GetAccessToken(AccessParameters parameters)
        {
            throw new NotImplementedException();
        }

        public Task<AuthenticationResult> RefreshAccessToken(AuthenticationResult current, AccessParameters parameters)
        {
            throw new NotImplementedException();
        }
    }
}
