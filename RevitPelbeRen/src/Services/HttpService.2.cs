/*
 * Sends customer license data as JSON to the licensing server over one shared HttpClient whose
 * handler checks the server certificate. Check, activation and deactivation go by PUT to the base
 * address, and registration goes by POST to the private one. Each request call blocks until the
 * response arrives, then hands back a task that reads the body as a string, or null when there is
 * no content. DisposeHttpServise ends the client, so no request may follow it.
 */
using Newtonsoft.Json;
using Revit.PelbeRen.Models;
using Revit.PelbeRen.Models.Licensing;
using System;
using System.Net.Http;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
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
            // The callback runs on every TLS handshake this client makes, so all four requests go
            // through ValidatePelbeRenCertificate.
            var httpClientHandler = new HttpClientHandler
            {
                ServerCertificateCustomValidationCallback = ValidatePelbeRenCertificate
            };
            _httpClient = new HttpClient(httpClientHandler);
        }
        #region Licensing
        internal Task<string> CheckLicense(CustomerDto customerDto)
        {
            var url = _baseUrl + "/cheklicense";
            // Сериализация объекта в JSON
            string jsonContent = JsonConvert.SerializeObject(customerDto);
            HttpContent content = new StringContent(jsonContent, Encoding.UTF8, "application/json");
            // GetResult blocks the calling thread until the PUT completes; only the reading of the
            // body stays asynchronous.
            var response = _httpClient.PutAsync(url, content).ConfigureAwait(false).GetAwaiter().GetResult();
            using (HttpContent resultContent = response.Content)
                if (resultContent != null)
                    return resultContent.ReadAsStringAsync();
                else
                    return null;
        }
        internal Task<string> Activation(CustomerDto customerDto)
        {
            var url = _baseUrl + "/activelicense";
            // Сериализация объекта в JSON
            string jsonContent = JsonConvert.SerializeObject(customerDto);
            HttpContent content = new StringContent(jsonContent, Encoding.UTF8, "application/json");
            var response = _httpClient.PutAsync(url, content).ConfigureAwait(false).GetAwaiter().GetResult();
            using (HttpContent resultContent = response.Content)
                if (resultContent != null)
                    return resultContent.ReadAsStringAsync();
                else
                    return null;
        }
        internal void DeactiveLisence(CustomerDto custometDto)
        {
            var url = _baseUrl + "/deactivelicense";
            // Сериализация объекта в JSON
            string jsonContent = JsonConvert.SerializeObject(custometDto);
            HttpContent content = new StringContent(jsonContent, Encoding.UTF8, "application/json");
            // The PUT is started but its task is neither awaited nor returned, so the caller gets
            // no result or error from the server.
            var response = _httpClient.PutAsync(url, content);
        }
        internal Task<string> Registration(CustomerDto customerDto)
        {
            var url = _basePrivatelUrl + "/registerlicense";
            // Сериализация объекта в JSON
            string jsonContent = JsonConvert.SerializeObject(customerDto);
            HttpContent content = new StringContent(jsonContent, Encoding.UTF8, "application/json");
            var answer = _httpClient.PostAsync(url, content);
            // Blocks here on the POST, like the PUT methods, before the body is read.
            using (HttpContent resultContent = answer.GetAwaiter().GetResult().Content)
                if (resultContent != null)
                    return resultContent.ReadAsStringAsync();
                else
                    return null;
        }
        #endregion
        /// <summary>
        /// Accepts a certificate that passes normal validation; otherwise it accepts it only when
        /// its hash matches the expected thumbprint and every remaining error is a name mismatch or
        /// a chain error.
        /// </summary>
        private static bool ValidatePelbeRenCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // Если нет ошибок
            if (sslPolicyErrors == SslPolicyErrors.None)
            {
                return true;
            }

            // Проверка отпечатка сертификата
            string certHash = certificate.GetCertHashString();
            string expectedThumbprint = Paths.GetCertificateThumbprint();

            // The comparison ignores case because hash strings may be written in upper or lower
            // case hex.
            bool thumbMatching = certHash.Equals(expectedThumbprint, StringComparison.OrdinalIgnoreCase);

            // Если отпечаток совпадает, разрешаем небольшие ошибки SSL
            if (thumbMatching)
            {
                SslPolicyErrors ignorableErrors = SslPolicyErrors.RemoteCertificateNameMismatch |
                                               SslPolicyErrors.RemoteCertificateChainErrors;

                // Clearing the two tolerated flags leaves any other error, such as a missing
                // remote certificate, which makes the result false.
                if ((sslPolicyErrors & ~ignorableErrors) == 0)
                {
                    return true; // Принять несовпадение имени хоста при совпадении отпечатка
                }
            }

            return false;
        }

        public void DisposeHttpServise()
        {
            _httpClient.Dispose();
        }
    }
}
