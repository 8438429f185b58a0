using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;

namespace Common
{
    public static class Aes
    {
        private static readonly string Salt = "SALT_PLACEHOLDER";
        private static readonly string PassPhrase = "PASSPHRASE_PLACEHOLDER";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Encrypt_AES(string input)
        {
            var clearBytes = Encoding.UTF8.GetBytes(input);
            var saltBytes = Encoding.UTF8.GetBytes(Salt);
            using (var encryptor = new AesManaged())
            {
                var pdb = new Rfc2898DeriveBytes(PassPhrase, saltBytes);
                encryptor.BlockSize = encryptor.LegalBlockSizes[0].MaxSize;
                encryptor.KeySize = encryptor.LegalKeySizes[0].MaxSize;
                encryptor.Key = pdb.GetBytes(encryptor.KeySize / 8);
                encryptor.IV = pdb.GetBytes(encryptor.BlockSize / 8);
                using (var encryptorTransform = encryptor.CreateEncryptor())
                using (var ms = new MemoryStream())
                {
                    using (var cs = new CryptoStream(ms, encryptorTransform, CryptoStreamMode.Write))
                    {
                        cs.Write(clearBytes, 0, clearBytes.Length);
                    }
                    var encryptedData = Convert.ToBase64String(ms.ToArray());
                    return encryptedData;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Decrypt_AES(string input)
        {
            try
            {
                if (input.Length > 10)
                {
                    var cipherBytes = Convert.FromBase64String(input);
                    var saltBytes = Encoding.UTF8.GetBytes(Salt);
                    using (var encryptor = new AesManaged())
                    {
                        var pdb = new Rfc2898DeriveBytes(PassPhrase, saltBytes);
                        encryptor.BlockSize = encryptor.LegalBlockSizes[0].MaxSize;
                        encryptor.KeySize = encryptor.LegalKeySizes[0].MaxSize;
                        encryptor.Key = pdb.GetBytes(encryptor.KeySize / 8);
                        encryptor.IV = pdb.GetBytes(encryptor.BlockSize / 8);
                        using (var encryptorTransform = encryptor.CreateDecryptor())
                        using (var ms = new MemoryStream())
                        {
                            using (var cs = new CryptoStream(ms, encryptorTransform, CryptoStreamMode.Write))
                            {
                                cs.Write(cipherBytes, 0, cipherBytes.Length);
                            }
                            var decryptedData = Encoding.UTF8.GetString(ms.ToArray(), 0, ms.ToArray().Length);
                            return decryptedData;
                        }

                    }
                }
                else
                    return string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
