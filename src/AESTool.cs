/*
 * Encrypts protocol text as UTF-8, then AES in ECB mode with PKCS7 padding, then Base64, and
 * Decrypte undoes these steps in reverse order. Each call builds a fresh Aes through Create.
 */
using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// 服务器协议的加解密: AES, 文本为Base64
/// </summary>
public static class AESTool
{
    // 密钥由服务器分配, 这里只放占位
    private const string Key = "YOUR_AES_KEY_128";

    public static string Encrypte(string text)
    {
        using (Aes aes = Create())
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            return Convert.ToBase64String(aes.EncryptEcb(bytes, PaddingMode.PKCS7));
        }
    }

    public static string Decrypte(string text)
    {
        using (Aes aes = Create())
        {
            byte[] bytes = Convert.FromBase64String(text);
            return Encoding.UTF8.GetString(aes.DecryptEcb(bytes, PaddingMode.PKCS7));
        }
    }

    private static Aes Create()
    {
        Aes aes = Aes.Create();
        // Aes takes only a 16, 24 or 32-byte key, so the constant's UTF-8 length picks the AES
        // size, and any other length makes this setter throw.
        aes.Key = Encoding.UTF8.GetBytes(Key);
        return aes;
    }
}
