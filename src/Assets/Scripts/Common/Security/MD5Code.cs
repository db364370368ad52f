/*
 * Encodes a string by XORing its UTF-8 bytes with the MD5 of a fixed key and writing them as hex.
 * Decode undoes this, since the same XOR reverses itself.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Security.Other
{
    /// <summary>
    /// 可逆编码: 与密钥的MD5异或后转十六进制,结果可作文件名
    /// </summary>
    public class MD5Code
    {
        private static byte[] key = MD5.HashData(Encoding.UTF8.GetBytes("PaymentManager"));

        public static string Encode(string str)
        {
            return Convert.ToHexString(Xor(Encoding.UTF8.GetBytes(str)));
        }

        public static string Decode(string str)
        {
            return Encoding.UTF8.GetString(Xor(Convert.FromHexString(str)));
        }

        private static byte[] Xor(byte[] bytes)
        {
            for (int i = 0; i < bytes.Length; i++)
            {
                // The 16-byte key repeats, so input byte 16 uses key byte 0 again.
                bytes[i] ^= key[i % key.Length];
            }
            return bytes;
        }
    }
}
