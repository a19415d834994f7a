/*
 * Converts strings to Base64 AES ciphertext and back, using one fixed key. Both directions get
 * their cipher from CreateRijndaelManaged, so they share the same key, mode and padding.
 */
namespace PriraRen.SaveLoad.Cryptography
{ 
    using System;
    using System.Text;
    using System.Security.Cryptography;

    public class Encryption
    {
        const string privateKey = "YOUR_PRIVATE_KEY_PLACEHOLDER_AT_LEAST_16_CHARS";

        public static string EncryptData(string toEncrypt)
        {
            byte[] keyArray = Encoding.UTF8.GetBytes(toEncrypt);

            RijndaelManaged rDel = CreateRijndaelManaged();

            ICryptoTransform cTransform = rDel.CreateEncryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(keyArray, 0, keyArray.Length);

            return Convert.ToBase64String(resultArray, 0, resultArray.Length);
        }

        public static string DecryptData(string toDecrypt)
        {
            // Input that is not valid Base64 throws here. A wrong key or changed data fails the
            // PKCS7 padding check in TransformFinalBlock.
            byte[] keyArray = Convert.FromBase64String(toDecrypt);

            RijndaelManaged rDel = CreateRijndaelManaged();

            ICryptoTransform cTransform = rDel.CreateDecryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(keyArray, 0, keyArray.Length);

            return Encoding.UTF8.GetString(resultArray);
        }

        private static RijndaelManaged CreateRijndaelManaged()
        {
            byte[] keyArray = Encoding.UTF8.GetBytes(privateKey);

            RijndaelManaged rDel = new RijndaelManaged();

            // The key is the first 16 bytes of the constant's UTF-8 form, giving 128 bits. A
            // constant shorter than 16 bytes makes Array.Copy throw.
            byte[] normalizedKeyArray = new byte[16];
            Array.Copy(keyArray, 0, normalizedKeyArray, 0, 16);

            rDel.Key = normalizedKeyArray;
            // ECB uses no IV, so equal input text always gives the same Base64 output.
            rDel.Mode = CipherMode.ECB;
            rDel.Padding = PaddingMode.PKCS7;
            return rDel;
        }
    }
}
