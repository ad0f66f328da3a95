/*
 * Sends a CustomerDto as JSON to the license endpoints and returns the response bodies as text.
 * The base addresses come from an embedded resource when the object is created, and one HttpClient
 * with a custom certificate check serves every call until DisposeHttpServise. CheckLicense,
 * Activation and Registration block until the response headers arrive and then return the body
 * read as a Task<string>.
 */
using Newtonsoft.Json;
using Revit.ObleVex.Models.Errores;
using Revit.ObleVex.Models.Http;
using Revit.ObleVex.Models.Licensing;
using Revit.ObleVex.Models.Paths;
using System;
using System.Net.Http;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;

namespace Revit.ObleVex.Services
{
    internal class HttpService
    {
        private HttpClient _httpClient;
        /// <summary>
        /// Each of these field initializers reads the embedded resource separately, and both run
        /// before the constructor body.
        /// </summary>
        private string _baseUrl = EmbededResourceService.GetEmbeddedHttpPaths().BaseAddress;
        private string _basePrivatelUrl = EmbededResourceService.GetEmbeddedHttpPaths().UsersGF;


        public HttpService()
        {
            var handler = new HttpClientHandler();
            // Replaces the default certificate check for every HTTPS request made through this
            // client.
            handler.ServerCertificateCustomValidationCallback = ValidatePelbeRenCertificate;

            _httpClient = new HttpClient(handler);
        }

        internal Task<string> CheckLicense(CustomerDto customerDto)
        {
            var url = _baseUrl + "/cheklicense";
            string json = JsonConvert.SerializeObject(customerDto);
            var content = new StringContent(json, Encoding.UTF8, "application/json");

            // Blocks the calling thread until a response arrives. A non-success status does not
            // throw here, so an error body is returned like any other text.
            var response = _httpClient.PutAsync(url, content).ConfigureAwait(false).GetAwaiter().GetResult();

            using (var responseContent = response.Content)
            {
                if (responseContent != null)
                {
                    return responseContent.ReadAsStringAsync();
                }
                return null;
            }
        }

        internal Task<string> Activation(CustomerDto customerDto)
        {
            var url = _baseUrl + "/activelicense";
            string json = JsonConvert.SerializeObject(customerDto);
            var content = new StringContent(json, Encoding.UTF8, "application/json");

            var response = _httpClient.PutAsync(url, content).ConfigureAwait(false).GetAwaiter().GetResult();

            using (var responseContent = response.Content)
            {
                if (responseContent != null)
                {
                    return responseContent.ReadAsStringAsync();
                }
                return null;
            }
        }

        internal void DeactiveLisence(CustomerDto custometDto)
        {
            var url = _baseUrl + "/deactivelicense";
            string json = JsonConvert.SerializeObject(custometDto);
            var content = new StringContent(json, Encoding.UTF8, "application/json");
            // The returned task is not awaited, so the method returns once the PUT has started and
            // does not check the result.
            var response = _httpClient.PutAsync(url, content);
        }

        internal Task<string> Registration(CustomerDto customerDto)
        {
            // Unlike the other calls, this one uses the second base address and POST instead of
            // PUT.
            var url = _basePrivatelUrl + "/registerlicense";
            string json = JsonConvert.SerializeObject(customerDto);
            var content = new StringContent(json, Encoding.UTF8, "application/json");
            var response =  _httpClient.PostAsync(url, content);

            using (var responseContent = response.GetAwaiter().GetResult().Content)
            {
                if (responseContent != null)
                {
                    return responseContent.ReadAsStringAsync();
                }
                return null;
            }
        }

        /// <summary>
        /// A certificate with no policy errors is accepted. Otherwise, it is accepted only when its
        /// thumbprint matches Paths.GetCertificateThumbprint, ignoring case, and every reported
        /// error is a name mismatch, a chain error or both. For example, a matching certificate
        /// with only RemoteCertificateChainErrors passes, while RemoteCertificateNotAvailable, or
        /// any error on a non-matching certificate, fails.
        /// </summary>
        private static bool ValidatePelbeRenCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            if (sslPolicyErrors == SslPolicyErrors.None)
                return true;

            string certThumbprint = certificate.GetCertHashString();
            string myThumprint = Paths.GetCertificateThumbprint();
            bool isOurCert = certThumbprint.Equals(myThumprint, StringComparison.OrdinalIgnoreCase);

            if (isOurCert)
            {
                // The mask clears the two tolerated flags, so any bit left over means another kind
                // of error.
                if ((sslPolicyErrors & ~(SslPolicyErrors.RemoteCertificateNameMismatch | SslPolicyErrors.RemoteCertificateChainErrors)) == 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// After this call, the shared client is disposed and any further request through this
        /// instance throws ObjectDisposedException.
        /// </summary>
        public void DisposeHttpServise()
        {
            _httpClient.Dispose();
        }
    }
}
