/*
 * Encrypts and decrypts strings with RijndaelManaged, turning ciphertext into Base64 so it stays
 * printable text. Each call rederives the key and IV from the password with Rfc2898DeriveBytes and
 * a fixed salt. Decrypting therefore needs the same password used to encrypt. The same text and
 * password always give the same output.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;

using System;

public class EncDec : MonoBehaviour
{
    //Rijndael暗号化
    //そのままだと暗号化した文字列には特殊な文字が含まれてしまい、PlayerPrefs のキーに使用できません
    //戻す場合はBase64にデコードしないといけない

    public static string EncryptString(string _sourceString, string _password)
    {
        RijndaelManaged myRijndael = new RijndaelManaged();

        //暗号化キーを作成
        byte[] myKey, myIV;
        // With the RijndaelManaged defaults (256-bit key, 128-bit block), this produces a 32-byte
        // key and a 16-byte IV.
        GenerateKeyFromPassword(_password, myRijndael.KeySize, out myKey, myRijndael.BlockSize, out myIV);
        myRijndael.Key = myKey;
        myRijndael.IV = myIV;

        //文字列をUTF-8でbyte配列に
        byte[] bytes = Encoding.UTF8.GetBytes(_sourceString);

        //暗号化
        ICryptoTransform encryptor = myRijndael.CreateEncryptor();
        // TransformFinalBlock adds the default PKCS7 padding, so 5 input bytes become one 16-byte
        // block and 16 bytes become 32.
        byte[] encBytes = encryptor.TransformFinalBlock(bytes, 0, bytes.Length);
        encryptor.Dispose();
        
        return Convert.ToBase64String(encBytes);
    }

    public static string DecryptString(string _sourceString, string _password)
    {
        RijndaelManaged myRijndael = new RijndaelManaged();

        //暗号化キーを作成
        byte[] myKey, myIV;
        GenerateKeyFromPassword(_password, myRijndael.KeySize, out myKey, myRijndael.BlockSize, out myIV);
        myRijndael.Key = myKey;
        myRijndael.IV = myIV;

        //暗号化された文字列をbyte配列へ
        byte[] bytes = Convert.FromBase64String(_sourceString);
        
        //復号
        ICryptoTransform decryptor = myRijndael.CreateDecryptor();
        // A wrong password usually makes padding removal fail here with a CryptographicException.
        // Invalid Base64 has already thrown at FromBase64String.
        byte[] decBytes = decryptor.TransformFinalBlock(bytes, 0, bytes.Length);
        decryptor.Dispose();

        return Encoding.UTF8.GetString(decBytes);
    }

    //パスワードから共有キーと初期化ベクタを生成する
    private static void GenerateKeyFromPassword(
        string _password, int _keySize, out byte[] _key,
        int _blockSize, out byte[] _iv)
    {
        byte[] salt =
            Encoding.UTF8.GetBytes(@"SALT_PLACEHOLDER");

        Rfc2898DeriveBytes deriveBytes =
            new Rfc2898DeriveBytes(_password, salt);
        deriveBytes.IterationCount = 5;
        // The two GetBytes calls read one continuous derived stream, so the IV is the bytes that
        // follow the key, not a copy of it.
        _key = deriveBytes.GetBytes(_keySize / 8);
        _iv = deriveBytes.GetBytes(_blockSize / 8);
    }

    public static void ShowGenerateKey() {
        var key = 0;
        // Logs the encrypted form of the text "0".
        Debug.Log("Generate Key = " + EncryptString( key.ToString() ,"PASSWORD_PLACEHOLDER" ) );
    }

}
