/*
 * Sends a customer DTO as UTF-8 JSON to license endpoints and hands back the response body as a
 * string task. One HttpClient, built in the constructor with a custom server-certificate callback,
 * serves every request, so DisposeHttpServise belongs after the last call. Checking and activation
 * use PUT on the public base URL. Registration uses POST on the private base URL. Deactivation
 * starts a PUT without waiting for it.
 */
using Newtonsoft.Json;
using Revit.PelbeRen.Models;
using Revit.PelbeRen.Models.Licensing;
using System;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace Revit.PelbeRen.Services
{
    internal class HttpService
    {
        private HttpClient _httpClient;
        private string _baseUrl = Paths.BASE_URL;
        private string _basePrivatelUrl = Paths.BASE_PRIVATE_URL;
        public HttpService()
        {
            var handler = new HttpClientHandler();
            // Every HTTPS connection this client opens is judged by ValidatePelbeRenCertificate.
            handler.ServerCertificateCustomValidationCallback = ValidatePelbeRenCertificate;
            _httpClient = new HttpClient(handler);
        }
        internal Task<string> CheckLicense(CustomerDto customerDto)
        {
            #region check license or ferification license message

            string reqesut = _baseUrl + @"/cheklicense";
            var serializeObj = JsonConvert.SerializeObject(customerDto);
            var data = new StringContent(serializeObj, System.Text.Encoding.UTF8, "application/json");

            // Blocks the calling thread until the PUT response arrives, leaving only the body read
            // as a task; a response without content yields a null task rather than a string.
            using (var content = _httpClient.PutAsync(reqesut, data).ConfigureAwait(false).GetAwaiter().GetResult().Content)
            {
                return null != content
                    ? content.ReadAsStringAsync()
                    : null;
            }
            #endregion
        }

        internal Task<string> Activation(CustomerDto customerDto)
        {

            #region activation license

            string reqesut = _baseUrl + @"/activelicense";
            var serializeObj = JsonConvert.SerializeObject(customerDto);
            var data = new StringContent(serializeObj, System.Text.Encoding.UTF8, "application/json");

            // Same blocking PUT-then-read pattern as CheckLicense, against the activation
            // endpoint.
            using (var content = _httpClient.PutAsync(reqesut, data).ConfigureAwait(false).GetAwaiter().GetResult().Content)
            {
                return null != content
                    ? content.ReadAsStringAsync()
                    : null;
            }

            #endregion
        }
        internal void DeactiveLisence(CustomerDto custometDto)
        {
            #region deactive license

            string reqesut = _baseUrl + @"/deactivelicense";
            var serializeObj = JsonConvert.SerializeObject(custometDto);
            var data = new StringContent(serializeObj, System.Text.Encoding.UTF8, "application/json");

            // The task is neither awaited nor returned, so the method returns at once and the
            // caller learns nothing of the server's answer.
            var putDeactiveTask = _httpClient.PutAsync(reqesut, data);

            #endregion
        }
        internal Task<string> Registration(CustomerDto customerDto)
        {

            #region registration license

            // Registration is the only request sent to the private base URL.
            string reqesut = _basePrivatelUrl + @"/registerlicense";
            var serializeObj = JsonConvert.SerializeObject(customerDto);
            var data = new StringContent(serializeObj, System.Text.Encoding.UTF8, "application/json");

            var postRegisterTask = _httpClient.PostAsync(reqesut, data);


            // Blocks until the POST completes; as with the PUT calls, a null Content gives a null
            // result.
            using (var content = postRegisterTask.GetAwaiter().GetResult().Content)
            {
                return null != content
                    ? content.ReadAsStringAsync()
                    : null;
            }

            #endregion
        }
        /// <summary>
        /// Accepts at once when the platform reports no TLS policy errors; otherwise compares the
        /// certificate's SHA-1 hash string with the pinned thumbprint, ignoring letter case.
        /// </summary>
        private static bool ValidatePelbeRenCertificate(object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            // Проверка сертификата
            if (sslPolicyErrors == System.Net.Security.SslPolicyErrors.None)
            {
                // Проверка сертификата пройдена успешно
                return true;
            }

            // Проверка по отпечатку
            var fingerprint = certificate.GetCertHashString();
            var pinnednFingerprint = Paths.GetCertificateThumbprint();

            var isCorrect = fingerprint.Equals(pinnednFingerprint, StringComparison.OrdinalIgnoreCase);
            if (isCorrect)
            {
                // With a matching thumbprint, only name-mismatch and chain errors are tolerated;
                // any other flag left after masking rejects. Example: NameMismatch|ChainErrors
                // masks to 0 and passes, while RemoteCertificateNotAvailable does not.
                if ((sslPolicyErrors & ~(System.Net.Security.SslPolicyErrors.RemoteCertificateNameMismatch | System.Net.Security.SslPolicyErrors.RemoteCertificateChainErrors)) == 0)
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Disposes the shared client together with its handler, so no request method can be used
        /// afterwards.
        /// </summary>
        public void DisposeHttpServise()
        {
            _httpClient.Dispose();
        }

    }
}
