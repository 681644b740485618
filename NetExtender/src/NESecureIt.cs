/*
 * Converts between SecureString values and Base64 text protected by Windows DPAPI under the
 * current user's scope. EncryptString unwraps the secret with ToInsecureString, encodes it as
 * UTF-16, protects it with the shared entropy bytes and Base64-encodes the result. DecryptString
 * reverses those steps and rebuilds a SecureString with ToSecureString. Both directions must use
 * the same entropy bytes and the same Windows user account.
 */
using System;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace NetExtender
{
    public static class NESecureIt
    {
        // Add some salt for randomness
        static readonly byte[] entropy = 
             System.Text.Encoding.Unicode.GetBytes("ENTROPY_PLACEHOLDER");

        public static string EncryptString(this SecureString input)
        {
            if (input == null) return null;
            
            byte[] encryptedData = ProtectedData.Protect(
                System.Text.Encoding.Unicode.GetBytes(input.ToInsecureString()), 
                                                      entropy, 
                                                      DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(encryptedData);
        }

        public static SecureString DecryptString(this string encryptedData)
        {
            if (encryptedData == null) return null;

            try
            {
                byte[] decryptedData = ProtectedData.Unprotect(
                    Convert.FromBase64String(encryptedData), 
                                             entropy, 
                                             DataProtectionScope.CurrentUser);
                return Encoding.Unicode.GetString(decryptedData).ToSecureString();
            }
            catch
            {
                // Any failure, such as malformed Base64 or data protected by another user or with
                // other entropy, returns an empty SecureString instead of throwing, so callers
                // cannot tell it apart from an empty secret.
                return new SecureString();
            }
        }

        public static SecureString ToSecureString(this IEnumerable<Char> input)
        {
            if (input == null) return null;

            SecureString secure = new SecureString();

            foreach (char c in input)
            {
                secure.AppendChar(c);
            }
            // Sealing the string blocks any later appends or edits to the returned instance.
            secure.MakeReadOnly();
            return secure;
        }

        public static string ToInsecureString(this SecureString input)
        {
            if (input == null) return null;

            string returnValue;
            IntPtr ptr = Marshal.SecureStringToBSTR(input);

            try
            {
                returnValue = Marshal.PtrToStringBSTR(ptr);
            }
            finally
            {
                // Zeroes the unmanaged BSTR copy before freeing it, and does so even if the
                // conversion throws.
                Marshal.ZeroFreeBSTR(ptr);
            }

            return returnValue;
        }
    }
}
