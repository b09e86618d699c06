/*
 * Decrypts a Base64 AES-CBC license string using a key and IV derived from the password with
 * PBKDF2-SHA256 over a fixed salt. Any wrong input shows up as an exception rather than as a
 * result.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace KMeter
{
    /// <summary>
    /// ライセンスキーの復号化
    /// </summary>
    public static class ClassEncrypt
    {
        // 鍵と初期化ベクタを作るためのソルト
        static readonly byte[] salt = Encoding.UTF8.GetBytes("KMeter.ClassEncrypt.salt");

        // Base64のAES暗号文を復号化する（正しいライセンスキーでなければ例外）
        public static string DecryptString(string sourceString, string password)
        {
            byte[] source = Convert.FromBase64String(sourceString);

            // 48 derived bytes with 10000 iterations: the first 32 form the AES-256 key and the
            // last 16 form the CBC IV.
            byte[] keyIv = Rfc2898DeriveBytes.Pbkdf2(password, salt, 10000, HashAlgorithmName.SHA256, 48);
            using (Aes aes = Aes.Create())
            {
                aes.Key = keyIv[..32];
                // 空の暗号文もパディング不正として例外になる
                byte[] plain = aes.DecryptCbc(source, keyIv[32..]);
                // The throwing UTF8Encoding rejects plaintext that is not valid UTF-8 instead of
                // turning it into replacement characters.
                return new UTF8Encoding(false, true).GetString(plain);
            }
        }
    }
}
