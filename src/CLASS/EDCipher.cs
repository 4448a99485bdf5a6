using System;
using System.Security.Cryptography;
using System.Text;

namespace TRANSPORTMANAGEMENTSOFTWARE.CLASS
{
    // The program's own ciphers for stored ids, passwords, licence numbers, dates and flags:
    // TripleDES (CBC, PKCS7, zero IV) under a key taken from the SHA-256 of the cipher's name.
    // Deterministic, so an encrypted value can be compared in SQL.
    public static class EDCipher
    {
        static TripleDES Create(string name)
        {
            var tdes = TripleDES.Create();
            byte[] key = new byte[24];
            using (var sha = SHA256.Create())
                Array.Copy(sha.ComputeHash(Encoding.UTF8.GetBytes(name)), key, 24);
            tdes.Key = key;
            tdes.IV = new byte[8];
            return tdes;
        }

        public static string Encrypt(string name, string text)
        {
            using (var tdes = Create(name))
            {
                byte[] data = Encoding.UTF8.GetBytes(text ?? "");
                return Convert.ToBase64String(tdes.CreateEncryptor().TransformFinalBlock(data, 0, data.Length));
            }
        }

        // Throws FormatException or CryptographicException on text that is not its cipher text.
        public static string Decrypt(string name, string text)
        {
            using (var tdes = Create(name))
            {
                byte[] data = Convert.FromBase64String(text ?? "");
                return Encoding.UTF8.GetString(tdes.CreateDecryptor().TransformFinalBlock(data, 0, data.Length));
            }
        }
    }

    public static class EDPassword
    {
        public static string Encrypt(string text) => EDCipher.Encrypt(nameof(EDPassword), text);
        public static string Decrypt(string text) => EDCipher.Decrypt(nameof(EDPassword), text);
    }

    public static class EDMachineUId
    {
        public static string Encrypt(string text) => EDCipher.Encrypt(nameof(EDMachineUId), text);
        public static string Decrypt(string text) => EDCipher.Decrypt(nameof(EDMachineUId), text);
    }

    public static class EDLicense
    {
        public static string Encrypt(string text) => EDCipher.Encrypt(nameof(EDLicense), text);
        public static string Decrypt(string text) => EDCipher.Decrypt(nameof(EDLicense), text);
    }

    public static class EDDate
    {
        public static string Encrypt(string text) => EDCipher.Encrypt(nameof(EDDate), text);
        public static string Decrypt(string text) => EDCipher.Decrypt(nameof(EDDate), text);
    }

    public static class EDIActive
    {
        public static string Encrypt(string text) => EDCipher.Encrypt(nameof(EDIActive), text);
        public static string Decrypt(string text) => EDCipher.Decrypt(nameof(EDIActive), text);
    }
}
