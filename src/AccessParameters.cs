/*
 * Gets tokens for the single EWS scope through a lazily built MSAL public client, and also carries
 * the connection settings such as client id, tenant, mailbox and ExchangeService. The client is
 * kept in _pca and reused across calls, so accounts and cached tokens persist between them.
 * RefreshAccessToken first tries a silent token for the first cached account, and falls back to
 * interactive sign-in when there is no account or MSAL requires user interaction.
 */
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Exchange.WebServices.Data;
using Microsoft.Identity.Client;

namespace GarnoTor
{
    public class AccessParameters
    {
        /// <summary>
        /// The only scope requested, for both interactive and silent acquisition.
        /// </summary>
        private readonly string[] ewsScopes = new string[] { "https://outlook.office365.com/EWS.AccessAsUser.All" };
        private IPublicClientApplication _pca;

        public string _store_usertype { get; set; }
        public string ClientId { get; set; }
        public string TenantId { get; set; }
        public string Tenant_type { get; set; }
        public string currentmailbox { get; set; }
        public ExchangeService exservices { get; set; }

        private IPublicClientApplication GetClientApplication(AccessParameters access)
        {
            // The client is built once, from whichever AccessParameters arrives first; later calls
            // reuse it even if they pass another ClientId or tenant.
            if (_pca == null)
            {
                // The authority's tenant segment comes from Tenant_type, not TenantId.
                _pca = PublicClientApplicationBuilder.Create(access.ClientId)
                    .WithAuthority(AzureCloudInstance.AzurePublic, access.Tenant_type)
                    .WithDefaultRedirectUri()
                    .Build();
            }
            return _pca;
        }

        public async Task<AuthenticationResult> GetAccessToken(AccessParameters access)
        {
            return await GetClientApplication(access).AcquireTokenInteractive(ewsScopes).ExecuteAsync();
        }

        public async Task<AuthenticationResult> RefreshAccessToken(AuthenticationResult authResult, AccessParameters access)
        {
            IPublicClientApplication pca = GetClientApplication(access);
            // Only the first cached account is tried.
            IAccount account = (await pca.GetAccountsAsync()).FirstOrDefault();
            if (account == null)
            {
                return await GetAccessToken(access);
            }
            try
            {
                return await pca.AcquireTokenSilent(ewsScopes, account).ExecuteAsync();
            }
            catch (MsalUiRequiredException)
            {
                // Thrown when the cached token cannot be renewed silently, so the user signs in
                // again.
                return await GetAccessToken(access);
            }
        }
    }
}
