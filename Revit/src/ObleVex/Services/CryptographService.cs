/*
 * Encrypts JSON text into files and decrypts it back with a Rijndael cipher, and hashes and
 * verifies passwords with BCrypt. The cipher's key and IV both come from Rfc2898DeriveBytes over a
 * name/value pair loaded from an embedded resource. Every method loads that pair anew, so a file
 * written by either WriteEncryptFile overload reads back through ReadDecryptFile only while the
 * bytes derived on both sides match.
 */
using BCrypt.Net;
using Revit.ObleVex.Models.Crypto;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Revit.ObleVex.Services
{
    internal class CryptographService
    {
        /// <summary>
        /// Writes the same encrypted content to fileName in each directory of pathList, and
        /// File.Create overwrites any existing file. An empty list writes nothing, and an exception
        /// on one path stops the loop, so later paths are left untouched.
        /// </summary>
        internal static void WriteEncryptFile(string valueJsonString, List<string> pathList, string fileName)
        {
            var cryptograph = EmbededResourceService.GetEmbeddedCryptograph();
            foreach (var path in pathList)
            {
                using (var fStream = File.Create(Path.Combine(path, fileName)))
                {
                    var rijndaelManaged = new RijndaelManaged();
                    byte[] data = Encoding.UTF8.GetBytes(valueJsonString.ToCharArray());
                    var passwordBytes = Encoding.Default.GetBytes(cryptograph.Value);
                    // The cryptograph Name is the password and the Value bytes are the salt, so
                    // the output is fixed for a given resource and nothing random is stored in the
                    // file.
                    var key = new Rfc2898DeriveBytes(cryptograph.Name, passwordBytes);
                    // Key and IV are consecutive chunks of one derived stream, so swapping these
                    // two lines changes both and leaves existing files unreadable. With
                    // RijndaelManaged's defaults of a 256-bit key and a 128-bit block, this takes
                    // 32 bytes and then 16.
                    rijndaelManaged.Key = key.GetBytes(rijndaelManaged.KeySize / 8);
                    rijndaelManaged.IV = key.GetBytes(rijndaelManaged.BlockSize / 8);

                    var transform = rijndaelManaged.CreateEncryptor();
                    // Disposing the CryptoStream writes the final padded block, so it must close
                    // before the file stream does.
                    using (var cryptoWriter = new CryptoStream(fStream, transform, CryptoStreamMode.Write))
                    {
                        cryptoWriter.Write(data, 0, data.Length);
                    }
                }
            }
        }


        /// <summary>
        /// Does the same as the overload above for one exact file path instead of a list of
        /// directories.
        /// </summary>
        internal static void WriteEncryptFile(string valueJsonString, string path)
        {
            var cryptograph = EmbededResourceService.GetEmbeddedCryptograph();
            using (var fStream = File.Create(path))
            {
                var rijndaelManaged = new RijndaelManaged();
                byte[] data = Encoding.UTF8.GetBytes(valueJsonString.ToCharArray());
                var passwordBytes = Encoding.Default.GetBytes(cryptograph.Value);
                var key = new Rfc2898DeriveBytes(cryptograph.Name, passwordBytes);
                rijndaelManaged.Key = key.GetBytes(rijndaelManaged.KeySize / 8);
                rijndaelManaged.IV = key.GetBytes(rijndaelManaged.BlockSize / 8);

                var transform = rijndaelManaged.CreateEncryptor();
                using (var cryptoWriter = new CryptoStream(fStream, transform, CryptoStreamMode.Write))
                {
                    cryptoWriter.Write(data, 0, data.Length);
                }
            }
        }


        /// <summary>
        /// Returns the decrypted content as UTF-8 text. A missing file throws from the FileStream,
        /// and data that doesn't decrypt makes the CryptoStream reads throw.
        /// </summary>
        internal static string ReadDecryptFile(string pathFile)
        {
            Cryptograph cryptograph = EmbededResourceService.GetEmbeddedCryptograph();
            string valueResult = String.Empty;

            using var memoryStream = new MemoryStream();
            using var fStream = new FileStream(pathFile, FileMode.Open, FileAccess.Read, FileShare.Read);
            
            var cryptographName = cryptograph.Name;
            var passwordBytes = Encoding.ASCII.GetBytes(cryptograph.Value);
            var rijndaelManaged = new RijndaelManaged();
            var key = new Rfc2898DeriveBytes(cryptograph.Name, passwordBytes);
            rijndaelManaged.Key = key.GetBytes(rijndaelManaged.KeySize / 8);
            rijndaelManaged.IV = key.GetBytes(rijndaelManaged.BlockSize / 8);

            var transform = rijndaelManaged.CreateDecryptor();
            using (CryptoStream cryptoStream = new CryptoStream(fStream, transform, CryptoStreamMode.Read))
            {
                // Buffers the whole plaintext in memory one byte at a time, and ReadByte returns
                // -1 at the end of the decrypted stream.
                int data = cryptoStream.ReadByte();
                while (data != -1)
                {
                    memoryStream.WriteByte((byte)data);
                    data = cryptoStream.ReadByte();
                }
                // Rewinds the buffer so the reader starts at the first decrypted byte and not at
                // its end.
                memoryStream.Position = 0;

                using (StreamReader stream = new StreamReader(memoryStream, Encoding.UTF8))
                {
                    valueResult = stream.ReadToEnd();
                }
            }
            

            return valueResult;
           
        }

        /// <summary>
        /// Uses a fresh salt at work factor 11 with the 'b' revision each time, so hashing the same
        /// password twice gives different strings. The salt is embedded in the hash, so
        /// CheckPassword needs only the password and that string.
        /// </summary>
        internal static string CryptPassword(string password)
        {
            return BCrypt.Net.BCrypt.HashPassword(password, BCrypt.Net.BCrypt.GenerateSalt(11, 'b'));
        }

        internal static bool CheckPassword(string password, string hashedPassword)
        {
            return BCrypt.Net.BCrypt.Verify(password, hashedPassword);
        }
    }
}
