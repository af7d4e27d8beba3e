using System;
using System.Security.Cryptography;
using System.Text;

namespace Framework.Network
{
    /// <summary>
    /// AES (CBC, PKCS7) with the message protocol's key and iv, as base64. A key is zero-filled to
    /// the next AES key size (16, 24 or 32 bytes) and the iv to 16 bytes.
    /// </summary>
    public class XAes
    {
        private byte[] key;
        private byte[] iv;

        public XAes(string _key, string _iv)
        {
            int keyLength = Encoding.UTF8.GetByteCount(_key);
            key = Fit(_key, keyLength <= 16 ? 16 : keyLength <= 24 ? 24 : 32);
            iv = Fit(_iv, 16);
        }

        private static byte[] Fit(string text, int size)
        {
            byte[] bytes = new byte[size];
            byte[] source = Encoding.UTF8.GetBytes(text);
            Array.Copy(source, bytes, Math.Min(source.Length, size));
            return bytes;
        }

        public string Encrypt(string text)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                aes.IV = iv;
                byte[] data = Encoding.UTF8.GetBytes(text);
                using (ICryptoTransform encryptor = aes.CreateEncryptor())
                {
                    return Convert.ToBase64String(encryptor.TransformFinalBlock(data, 0, data.Length));
                }
            }
        }
    }
}
