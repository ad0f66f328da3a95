using LicenceServer;
using Newtonsoft.Json;
using Revit.ObleVex.Models.Licensing;
using Revit.ObleVex.Models.Paths;
using Revit.ObleVex.Services;
using System;
using System.IO;
using System.Threading.Tasks;
using Xunit;

namespace Revit.ObleVex.Tests
{
    public class LicensingTests
    {
        // A version folder of its own, so the licence files here touch no other test.
        private const string Version = "2021";

        [Fact]
        public async Task ActivationIsRefusedByTheLicenceServer()
        {
            // The version is a shared global; the popup and settings tests set it to their own
            // names, so it is set here before any service is created.
            GlobalDataApplication.CurrentRevitVersion = Version;
            var server = new LicenceServerStandIn("http://127.0.0.1:18080/");
            server.Start();
            try
            {
                var licensing = new LicensingService();
                // Empty credentials are enough, because the refusal comes from the server and not
                // from a local check.
                var customer = new CustomerDto { Email = string.Empty, Password = string.Empty };

                // With the server up, null shows that no request was answered: the key is no GUID.
                Assert.Null(await licensing.ActivationLicense(customer, "не ключ"));

                // A random but well-formed GUID does reach the server, which answers with a failed
                // result that carries at least one message.
                var activation = await licensing.ActivationLicense(customer, Guid.NewGuid().ToString());
                Assert.False(activation.IsSuccess);
                Assert.NotEmpty(activation.Messages);

                // CheckLicense hands back the raw response text, so it is parsed here into the
                // same ResponseFromServer shape the activation returns.
                var check = JsonConvert.DeserializeObject<ResponseFromServer>(await licensing.HttpService.CheckLicense(customer));
                Assert.False(check.IsSuccess);
            }
            finally
            {
                // In finally, so the server is stopped even when an assertion throws.
                server.Stop();
            }
        }

        [Fact]
        public void LicenceFileRoundTripsEncrypted()
        {
            var key = Guid.NewGuid();
            string path = Paths.GetLicensePath(Version);
            CryptographService.WriteEncryptFile(JsonConvert.SerializeObject(new CustomerDto { Email = "user@example.com", LicenseKey = key }), path);

            // The e-mail is absent from the file's text, which shows the JSON was not written in
            // plain form.
            Assert.DoesNotContain("user@example.com", File.ReadAllText(path));
            var customer = new LicensingService().ReadFromFileCustomerDto(Version);
            Assert.Equal(key, customer.LicenseKey);
            Assert.Equal("user@example.com", customer.Email);
            // No password was serialized, yet the read DTO holds an empty string rather than null.
            Assert.Equal(string.Empty, customer.Password);
        }

        [Fact]
        public void MissingOrCorruptLicenceFileReadsAsNull()
        {
            string path = Paths.GetLicensePath(Version);
            // File.Delete does nothing when the file is absent, so this step holds whether or not
            // the round-trip test ran first.
            File.Delete(path);
            Assert.Null(new LicensingService().ReadFromFileCustomerDto(Version));

            // Text that is not in the encrypted format must also read as null instead of throwing.
            File.WriteAllText(path, "не шифр");
            Assert.Null(new LicensingService().ReadFromFileCustomerDto(Version));
            File.Delete(path);
        }

        [Fact]
        public void PasswordHashChecksOnlyTheSamePassword()
        {
            // The hash differs from the password, and only the same password checks against it.
            string hash = CryptographService.CryptPassword("пароль");
            Assert.NotEqual("пароль", hash);
            Assert.True(CryptographService.CheckPassword("пароль", hash));
            Assert.False(CryptographService.CheckPassword("другой", hash));
        }
    }
}
