using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace Jalvivio.Security {
public class AnoCrypt {
    private Encoding byteEncoder = Encoding.UTF8;
    private byte[] keybytes = Encoding.UTF8.GetBytes("KEY_PLACEHOLDER!");
    private byte[] iv = Encoding.UTF8.GetBytes("IV_PLACEHOLDER!!");

    /// <summary>
    /// The hex salt is in here
    /// </summary>
    static string hexsalt = "SALT_PLACEHOLDER";

    public string Encrypt (string input)
    {
            // Output is the Base64 form of the CBC ciphertext with PKCS7 padding. A null or empty
            // input throws ArgumentNullException.
            return Convert.ToBase64String(EncryptStringToBytes(input, keybytes, iv));
        }

    public string Decrypt (string input)
    {
            // Input must be Base64 text produced by Encrypt with the same key and IV. Bad Base64
            // throws FormatException, and a wrong key or broken padding throws
            // CryptographicException.
            byte[] b_input = Convert.FromBase64String(input);
            return DecryptStringFromBytes(b_input, keybytes, iv);
    }

    static string DecryptStringFromBytes(byte[] cipherText, byte[] key, byte[] iv)
    {
        // Check arguments.
        if (cipherText == null || cipherText.Length <= 0)
        {
            throw new ArgumentNullException("cipherText");
        }
        if (key == null || key.Length <= 0)
        {
            throw new ArgumentNullException("key");
        }
        if (iv == null || iv.Length <= 0)
        {
            throw new ArgumentNullException("iv");
        }

        // Declare the string used to hold
        // the decrypted text.
        string plaintext = null;

        // Create an RijndaelManaged object
        // with the specified key and IV.
        using (var rijAlg = new RijndaelManaged())
        {
            //Settings
            rijAlg.Mode = CipherMode.CBC;
            rijAlg.Padding = PaddingMode.PKCS7;
            rijAlg.FeedbackSize = 128;

            // The key must be 16, 24 or 32 bytes, and the IV must match the 16-byte block size, or
            // the assignment throws.
            rijAlg.Key = key;
            rijAlg.IV = iv;

            // Create a decrytor to perform the stream transform.
            var decryptor = rijAlg.CreateDecryptor(rijAlg.Key, rijAlg.IV);

            // Create the streams used for decryption.
            using (var msDecrypt = new MemoryStream(cipherText))
            {
                using (var csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                {
                    // The default UTF-8 reader matches the UTF-8 that StreamWriter writes in
                    // EncryptStringToBytes.
                    using (var srDecrypt = new StreamReader(csDecrypt))
                    {
                        // Read the decrypted bytes from the decrypting stream
                        // and place them in a string.
                        plaintext = srDecrypt.ReadToEnd();
                    }
                }
            }

        }
        return plaintext;
    }

    static byte[] EncryptStringToBytes(string plainText, byte[] key, byte[] iv)
    {
        // Check arguments.
        if (plainText == null || plainText.Length <= 0)
        {
            throw new ArgumentNullException("plainText");
        }
        if (key == null || key.Length <= 0)
        {
            throw new ArgumentNullException("key");
        }
        if (iv == null || iv.Length <= 0)
        {
            throw new ArgumentNullException("iv");
        }
        byte[] encrypted;
        // Create an RijndaelManaged object
        // with the specified key and IV.
        using (var rijAlg = new RijndaelManaged())
        {
            //Settings
            rijAlg.Mode = CipherMode.CBC;
            rijAlg.Padding = PaddingMode.PKCS7;
            rijAlg.FeedbackSize = 128;

            rijAlg.Key = key;
            rijAlg.IV = iv;

            // Create an encryptor to perform the stream transform.
            var encryptor = rijAlg.CreateEncryptor(rijAlg.Key, rijAlg.IV);

            // Create the streams used for encryption.
            using (var msEncrypt = new MemoryStream())
            {
                using (var csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                {
                    using (var swEncrypt = new StreamWriter(csEncrypt))
                    {
                        //Write all data to the stream.
                        swEncrypt.Write(plainText);
                    }
                    // Disposing the writer flushes the CryptoStream, which writes the final padded
                    // block. Reading the buffer any earlier would miss that block.
                    encrypted = msEncrypt.ToArray();
                }
            }
        }

        // Return the encrypted bytes from the memory stream.
        return encrypted;
    }

    public string ConvertSaltToHex(byte[] saltBytes)
    {
        // Salt to hexstring
        return BitConverter.ToString(saltBytes).Replace("-", string.Empty);
    }

    public static byte[] ConvertHexToByteArray(string hex)
    {
        if (hex.Length % 2 == 1) throw new Exception("The binary key cannot have an odd number of digits");
        // Each pair of digits makes one byte: "0AFF" gives { 0x0A, 0xFF }.
        byte[] arr = new byte[hex.Length >> 1];
        for (int i = 0; i < hex.Length >> 1; ++i)
        {
            arr[i] = (byte)((GetHexVal(hex[i << 1]) << 4) + (GetHexVal(hex[(i << 1) + 1])));
        }
        return arr;
    }

    public static int GetHexVal(char hex)
    {
        int val = hex;
        // Expects digits or uppercase A-F: '7' gives 55-48 = 7 and 'C' gives 67-55 = 12.
        return val - (val < 58 ? 48 : 55);
    }
}
}
