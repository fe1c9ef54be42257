// Stand-in for the Standard.Licensing package (see License.cs): the signing key pair, an RSA key
// whose private half is kept encrypted with a pass phrase (Rfc2898DeriveBytes and AES).
using System;
using System.Linq;
using System.Security.Cryptography;

namespace Standard.Licensing.Security.Cryptography
{
    public class KeyGenerator
    {
        private KeyGenerator()
        {
        }

        public static KeyGenerator Create()
        {
            return new KeyGenerator();
        }

        /// <summary>
        /// This stub makes a 2048-bit RSA pair, while Standard.Licensing makes an elliptic-curve
        /// (ECDSA) pair, so key strings from the real package cannot be read here, and the reverse
        /// is also true.
        /// </summary>
        public KeyPair GenerateKeyPair()
        {
            using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(2048))
            {
                return new KeyPair(rsa.ExportCspBlob(true), rsa.ExportCspBlob(false));
            }
        }
    }

    public class KeyPair
    {
        private const int SaltLength = 16;
        private const int Iterations = 10000;

        private readonly byte[] privateKey;
        private readonly byte[] publicKey;

        internal KeyPair(byte[] privateKey, byte[] publicKey)
        {
            this.privateKey = privateKey;
            this.publicKey = publicKey;
        }

        public string ToPublicKeyString()
        {
            return Convert.ToBase64String(this.publicKey);
        }

        /// <summary>
        /// Base64 of a random salt followed by the private key, AES-encrypted with a key derived
        /// from the pass phrase and that salt.
        /// </summary>
        public string ToEncryptedPrivateKeyString(string passPhrase)
        {
            byte[] salt = new byte[SaltLength];
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            {
                random.GetBytes(salt);
            }
            using (Aes aes = CreateAes(passPhrase, salt))
            using (ICryptoTransform encryptor = aes.CreateEncryptor())
            {
                byte[] encrypted = encryptor.TransformFinalBlock(this.privateKey, 0, this.privateKey.Length);
                return Convert.ToBase64String(salt.Concat(encrypted).ToArray());
            }
        }

        /// <summary>
        /// Throws a CryptographicException when the pass phrase does not open the key.
        /// </summary>
        internal static RSACryptoServiceProvider DecryptPrivateKey(string encryptedPrivateKey, string passPhrase)
        {
            byte[] data = Convert.FromBase64String(encryptedPrivateKey);
            using (Aes aes = CreateAes(passPhrase, data.Take(SaltLength).ToArray()))
            using (ICryptoTransform decryptor = aes.CreateDecryptor())
            {
                byte[] key = decryptor.TransformFinalBlock(data, SaltLength, data.Length - SaltLength);
                RSACryptoServiceProvider rsa = ImportKey(key);
                if (rsa.PublicOnly)
                {
                    rsa.Dispose();
                    throw new CryptographicException("Kein privater Schlüssel.");
                }
                return rsa;
            }
        }

        internal static RSACryptoServiceProvider ImportKey(byte[] blob)
        {
            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
            try
            {
                rsa.ImportCspBlob(blob);
                return rsa;
            }
            catch
            {
                rsa.Dispose();
                throw;
            }
        }

        private static Aes CreateAes(string passPhrase, byte[] salt)
        {
            using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(passPhrase ?? "", salt, Iterations))
            {
                Aes aes = Aes.Create();
                aes.Key = derive.GetBytes(32);
                aes.IV = derive.GetBytes(16);
                return aes;
            }
        }
    }
}
