/*
 * Encrypts a JSON string into files with Rijndael and decrypts such files back. The key and IV are
 * derived through Rfc2898DeriveBytes from the Name and Value of the Cryptograph read from an
 * embedded resource. Both write overloads and the reader repeat the same derivation, so a file
 * decrypts only when they derive identical bytes. Separately, it hashes and checks passwords with
 * BCrypt.
 */
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

using BCrypt.Net;

using Revit.PelbeRen.Models;

namespace Revit.PelbeRen.Services
{
    /// <summary>
    /// Класс содержит методы для шифрования/дешифрования текста
    /// </summary>
    internal class CryptographService
    {
        #region Methods wirte&read encrypt

        /// <summary>
        /// Записывает зашифрованный файл в переданный директорий
        /// </summary>
        /// <param name="valueJsonString"></param>
        /// <param name="pathList"></param>
        /// <param name="fileName"></param>
        internal static void WriteEncryptFile(string valueJsonString, List<string> pathList, string fileName)
        {
            // Read once and reused for every path, while the key and IV are derived again for each
            // file.
            var cryptograph = EmbeddedResourceService.GetEmbeddedCryptograph();
            // Writes the same encrypted content to fileName in each directory; an empty list
            // writes nothing, and an exception on one path ends the loop with earlier files
            // already written.
            foreach (string path in pathList)
            {
                // File.Create replaces any existing file with that name.
                using (FileStream outputStream = File.Create(Path.Combine(path, fileName)))
                {
                    RijndaelManaged rijndaelManaged = new RijndaelManaged();
                    var valueByteArray = Encoding.UTF8.GetBytes(valueJsonString.ToCharArray());
                    var secretKeyByteArray = Encoding.Default.GetBytes(cryptograph.Value);
                    // Name is the password and the bytes of Value are the salt; the same pair
                    // always yields the same derived byte sequence.
                    Rfc2898DeriveBytes deriveBytes = new Rfc2898DeriveBytes(cryptograph.Name, secretKeyByteArray);

                    // Key and IV come from one derived stream in order: with RijndaelManaged's
                    // default 256-bit key and 128-bit block, the first 32 bytes become the key and
                    // the next 16 the IV, so swapping these two lines changes both.
                    rijndaelManaged.Key = deriveBytes.GetBytes(rijndaelManaged.KeySize / 8);
                    rijndaelManaged.IV = deriveBytes.GetBytes(rijndaelManaged.BlockSize / 8);

                    ICryptoTransform encryptor = rijndaelManaged.CreateEncryptor();

                    // Disposing the CryptoStream writes the final padded block before the file
                    // closes; output is padded to the next multiple of 16 above the input, so 20
                    // bytes become 32 and 16 bytes also become 32.
                    using (CryptoStream cryptoStream = new CryptoStream(outputStream, encryptor, CryptoStreamMode.Write))
                    {
                        cryptoStream.Write(valueByteArray, 0, valueByteArray.Length);
                    }
                }
            }
        }
        /// <summary>
        /// Записывает зашифрованный файл в переданную директорию
        /// </summary>
        /// <param name="valueJsonString"></param>
        /// <param name="path"></param>
        internal static void WriteEncryptFile(string valueJsonString, string path)
        {
            var cryptograph = EmbeddedResourceService.GetEmbeddedCryptograph();
            // Single-file variant of the list overload: path is the full file path, not a
            // directory.
            using (FileStream outputStream = File.Create(path))
            {
                RijndaelManaged rijndaelManaged = new RijndaelManaged();
                
                var valueByteArray = Encoding.UTF8.GetBytes(valueJsonString.ToCharArray());
                var secretKeyByteArray = Encoding.Default.GetBytes(cryptograph.Value);
                Rfc2898DeriveBytes deriveBytes = new Rfc2898DeriveBytes(cryptograph.Name, secretKeyByteArray);
                
                rijndaelManaged.Key = deriveBytes.GetBytes(rijndaelManaged.KeySize / 8);
                rijndaelManaged.IV = deriveBytes.GetBytes(rijndaelManaged.BlockSize / 8);
                
                ICryptoTransform encryptor = rijndaelManaged.CreateEncryptor();
                
                using (CryptoStream cryptoStream = new CryptoStream(outputStream, encryptor, CryptoStreamMode.Write))
                {
                    cryptoStream.Write(valueByteArray, 0, valueByteArray.Length);
                }
            }
        }

        /// <summary>
        /// Чтение файла по переданному пути
        /// </summary>
        /// <param name="pathFile">Путь к файлу</param>
        /// <returns></returns>
        internal static string ReadDecryptFile(string pathFile)
        {
            // Exceptions are not caught here, so a missing file makes FileStream throw instead of
            // returning an empty string.
            var cryptograph = EmbeddedResourceService.GetEmbeddedCryptograph();
            string value = string.Empty;
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (FileStream inputStream = new FileStream(pathFile, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    var name = cryptograph.Name;
                    var secretKeyByteArray = Encoding.ASCII.GetBytes(cryptograph.Value);
                    RijndaelManaged rijndaelManaged = new RijndaelManaged();
                    Rfc2898DeriveBytes deriveBytes = new Rfc2898DeriveBytes(name, secretKeyByteArray);
                    
                    rijndaelManaged.Key = deriveBytes.GetBytes(rijndaelManaged.KeySize / 8);
                    rijndaelManaged.IV = deriveBytes.GetBytes(rijndaelManaged.BlockSize / 8);
                    
                    ICryptoTransform decryptor = rijndaelManaged.CreateDecryptor();
                    
                    using (CryptoStream cryptoStream = new CryptoStream(inputStream, decryptor, CryptoStreamMode.Read))
                    {
                        // Reads the decrypted data one byte at a time until ReadByte returns -1 at
                        // the end of the stream, buffering all of it in memory.
                        var data = cryptoStream.ReadByte();
                        while (data != -1)
                        {
                            memoryStream.WriteByte((byte)data);
                            data = cryptoStream.ReadByte();
                        }
                        // Rewinds the buffer so the reader starts at the first byte, then decodes
                        // it as UTF-8, the encoding used when writing.
                        memoryStream.Position = 0;
                        using (StreamReader streamReader = new StreamReader(memoryStream, Encoding.UTF8))
                        {
                            value = streamReader.ReadToEnd();
                        }
                    }
                }
            }
            return value;
        }
        #endregion

        #region Methods for crypt&decrypt
        /// <summary>
        /// Хеширует переданный пароль
        /// </summary>
        /// <param name="password"></param>
        /// <returns></returns>
        internal static string CryptPassword(string password)
        {
            // BCrypt generates a random salt and embeds it in the returned hash, so hashing the
            // same password twice gives different strings.
            return BCrypt.Net.BCrypt.HashPassword(password);
        }
        /// <summary>
        ///  Сравнивает пароль с хешем пароля
        /// </summary>
        /// <param name="password"></param>
        /// <param name="hashedPassword"></param>
        /// <returns></returns>
        internal static bool CheckPassword(string password, string hashedPassword)
        {

            // Verify takes the salt from hashedPassword and rehashes password with it, so only the
            // string from CryptPassword needs storing.
            return BCrypt.Net.BCrypt.Verify(password, hashedPassword);
        }
        #endregion
    }
}
