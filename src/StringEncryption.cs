using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// 存档的加密和解密：DES（CBC，PKCS7 填充），密钥和初始向量都是 key 的 UTF-8 字节（8 个字符的 key 正好 8 个字节），
/// 明文按 UTF-8 编码，密文用 Base64 文本保存。
/// </summary>
public static class StringEncryption
{
    /// <summary>
    /// 加密：明文 s 用 key 加密成 Base64 文本
    /// </summary>
    public static string EncryptDES(string s, string key)
    {
        byte[] keyBytes = Encoding.UTF8.GetBytes(key);
        byte[] inputBytes = Encoding.UTF8.GetBytes(s);
        using (DES des = DES.Create())
        using (ICryptoTransform encryptor = des.CreateEncryptor(keyBytes, keyBytes))
        {
            byte[] outputBytes = encryptor.TransformFinalBlock(inputBytes, 0, inputBytes.Length);
            return Convert.ToBase64String(outputBytes);
        }
    }

    /// <summary>
    /// 解密：Base64 文本 s 用 key 解密成明文。
    /// 没有存档（null 或 ""）时返回 ""；不是 Base64 或这个 key 解不开（比如换了设备）时也返回 ""，从空存档开始。
    /// </summary>
    public static string DecryptDES(string s, string key)
    {
        if (string.IsNullOrEmpty(s))
        {
            return "";
        }
        try
        {
            byte[] keyBytes = Encoding.UTF8.GetBytes(key);
            byte[] inputBytes = Convert.FromBase64String(s);
            using (DES des = DES.Create())
            using (ICryptoTransform decryptor = des.CreateDecryptor(keyBytes, keyBytes))
            {
                byte[] outputBytes = decryptor.TransformFinalBlock(inputBytes, 0, inputBytes.Length);
                return Encoding.UTF8.GetString(outputBytes);
            }
        }
        catch (FormatException)
        {
            return "";
        }
        catch (CryptographicException)
        {
            return "";
        }
    }
}
