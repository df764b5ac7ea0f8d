/*
 * RSA, hashing and Rijndael operations are wrapped behind byte and text methods, and every string
 * is encoded as UTF-16 through one shared UnicodeEncoding. Whichever key method runs first
 * (SaveKeys, LoadDefaultKey, LoadKeys or ImportKeyXml) creates the RSA provider. The encrypt,
 * decrypt, sign and verify methods use that field directly, so one of those key methods must run
 * before them. The hash methods set the shared hash field under the lock before calling
 * ComputeHash. The AES methods derive a key and IV from the password, and Dispose clears both
 * providers.
 */
using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Crypto {
  public sealed class CryptoHelper : IDisposable
  {
    const string priv = "RSA_PRIVATE_KEY_XML_PLACEHOLDER";
    HashAlgorithm hash;
    RijndaelManaged rijndael;
    RSACryptoServiceProvider rsa;
    UnicodeEncoding ue = new UnicodeEncoding();
    /// <summary>
    /// Serialises the methods that create or replace the shared rsa, hash and rijndael fields.
    /// </summary>
    private object lockObject = new object();

    public CryptoHelper() {
    }

    #region Asymmetric Key Encryption
    /// <summary>
    /// Writes the current pair as UTF-16 XML, overwriting existing files: fileName.prv with the
    /// private parameters and fileName.pub with only the public ones. If no key was loaded, a new
    /// pair is generated first.
    /// </summary>
    public void SaveKeys(string fileName) {
      lock (lockObject) {
        if (rsa == null) {
          rsa = new RSACryptoServiceProvider();
        }

        using (StreamWriter sw = new StreamWriter(fileName + ".prv", false,
            ue)) {
          sw.Write(rsa.ToXmlString(true));
        }

        using (StreamWriter sw = new StreamWriter(fileName + ".pub", false,
            ue)) {
          sw.Write(rsa.ToXmlString(false));
        }
      }
    }
    /// <summary>
    /// Only id 1 loads the built-in key XML. Any other id leaves the existing key, or a freshly
    /// generated one, in place.
    /// </summary>
    public void LoadDefaultKey(int id) {
      lock (lockObject) {
        if (rsa == null) {
          rsa = new RSACryptoServiceProvider();
        }

        switch (id) {
          case 1 :
            rsa.FromXmlString(priv);
            break;
        }
      }
    }
    /// <summary>
    /// Reads the fileName.prv or fileName.pub layout that SaveKeys writes, using the same UTF-16
    /// encoding.
    /// </summary>
    public void LoadKeys(string fileName, bool isPrivate) {
      lock (lockObject) {
        if (rsa == null) {
          rsa = new RSACryptoServiceProvider();
        }

        using (StreamReader sr = new StreamReader(fileName + 
            (isPrivate ? ".prv" : ".pub"), ue)) {
          rsa.FromXmlString(sr.ReadToEnd());
        }
      }
    }
    public void ImportKeyXml(string key) {
      lock (lockObject) {
        if (rsa == null) {
          rsa = new RSACryptoServiceProvider();
        }

        rsa.FromXmlString(key);
      }
    }

    public byte[] RsaEncrypt(byte[] data) {
      // Passing false selects PKCS#1 v1.5 padding rather than OAEP, and RsaDecrypt uses the same
      // setting.
      return rsa.Encrypt(data, false);
    }
    public byte[] RsaEncryptText(string text) {
      return RsaEncrypt(ue.GetBytes(text));
    }
    public byte[] RsaDecrypt(byte[] data) {
      return rsa.Decrypt(data, false);
    }

    public byte[] RsaDecryptText(string text) {
      return RsaDecrypt(ue.GetBytes(text));
    }

    public byte[] SignBytes(byte[] data) {
      // Hashes with SHA-1 and signs the digest with the current key, so VerifyBytes must use SHA-1
      // too.
      return rsa.SignData(data, new SHA1Managed());
    }

    public byte[] SignText(string text) {
      return SignBytes(ue.GetBytes(text));
    }

    public bool VerifyBytes(byte[] data, byte[] signatureToVerify) {
      return rsa.VerifyData(data, new SHA1Managed(), signatureToVerify);
    }

    public bool VerifyText(string text, byte[] signatureToVerify) {
      return VerifyBytes(ue.GetBytes(text), signatureToVerify);
    }
    #endregion

    #region Hash
    public string HashMd5(string text) {
      lock (lockObject) {
        // The using block disposes the algorithm after ComputeHash, and the lock keeps another
        // hash call from swapping the field mid-computation.
        using (hash = new MD5CryptoServiceProvider()) {
          return ComputeHash(text);
        }
      }
    }

    public string HashSha1(string text) {
      lock (lockObject) {
        using (hash = new SHA1Managed()) {
          return ComputeHash(text);
        }
      }
    }

    public string HashSha256(string text) {
      lock (lockObject) {
        using (hash = new SHA256Managed()) {
          return ComputeHash(text);
        }
      }
    }

    public string HashSha384(string text) {
      lock (lockObject) {
        using (hash = new SHA384Managed()) {
          return ComputeHash(text);
        }
      }
    }

    public string HashSha512(string text) {
      lock (lockObject) {
        using (hash = new SHA512Managed()) {
          return ComputeHash(text);
        }
      }
    }

    private string ComputeHash(string text) {
      byte[] res = hash.ComputeHash(ue.GetBytes(text));
      // Digest bytes are packed two per char by raw memory copy, not hex; a 16-byte MD5 digest
      // becomes 8 chars. All five digest sizes are even, so no byte is dropped.
      char[] chars = new char[res.Length / 2];
      Buffer.BlockCopy(res, 0, chars, 0, res.Length);
      return new string(chars);
    }
    #endregion

    public byte[] AesEncrypt(string text, string pass) {
      if (text == null) { 
        throw new ArgumentNullException("Text"); 
      }
      if (pass == null) {
        throw new ArgumentNullException("Pass");
      }
      // Empty text or an empty password returns null rather than ciphertext. AesDecrypt likewise
      // returns an empty string for empty input.
      if (text.Length == 0 || pass.Length == 0) {
        return null;
      }

      byte [] textToEncrypt = ue.GetBytes(text);
      // The salt is the password length as ASCII digits, so a 6-character password gives the
      // single byte "6". AesDecrypt derives it identically.
      byte [] salt = Encoding.ASCII.GetBytes(pass.Length.ToString(
        CultureInfo.InvariantCulture));
      PasswordDeriveBytes pdb = new PasswordDeriveBytes(pass, salt, "SHA384", 
        1000);
      lock (lockObject) {
        if (rijndael == null) {
          rijndael = new RijndaelManaged();
        }

        // Two successive GetBytes calls take a 32-byte key and then a 16-byte IV from one
        // derivation stream. AesDecrypt repeats this order so both sides get the same pair.
        using (ICryptoTransform ct = rijndael.CreateEncryptor(pdb.GetBytes(32),
            pdb.GetBytes(16))) {
          using (MemoryStream ms = new MemoryStream()) {
            using (CryptoStream cs = new CryptoStream(ms, ct, 
                CryptoStreamMode.Write)) {
              cs.Write(textToEncrypt, 0, textToEncrypt.Length);
              // FlushFinalBlock writes the padded last block before the buffer is read.
              cs.FlushFinalBlock();
              return ms.ToArray();
            }
          }
        }
      }
    }

    public string AesDecrypt(byte[] data, string pass) {
      if (data == null) {
        throw new ArgumentNullException("data");
      }
      if (pass == null) {
        throw new ArgumentNullException("Pass");
      }
      if (data.Length == 0 || pass.Length == 0) {
        return "";
      }

      byte [] salt = Encoding.ASCII.GetBytes(pass.Length.ToString(
        CultureInfo.InvariantCulture));
      PasswordDeriveBytes pdb = new PasswordDeriveBytes(pass, salt, "SHA384", 
        1000);
      lock (lockObject) {
        if (rijndael == null) {
          rijndael = new RijndaelManaged();
        }

        using (ICryptoTransform ct = rijndael.CreateDecryptor(pdb.GetBytes(32),
            pdb.GetBytes(16))) {
          using (MemoryStream ms = new MemoryStream(data))
          {
            using (CryptoStream cs = new CryptoStream(ms, ct, 
                CryptoStreamMode.Read)) {
              // Plaintext with padding removed is never longer than the ciphertext, so data.Length
              // is enough room. The loop keeps reading because one Read may return fewer bytes
              // than asked.
              byte[] plain = new byte[data.Length];
              int plainLength = 0, read;
              while ((read = cs.Read(plain, plainLength, plain.Length - plainLength)) > 0) {
                plainLength += read;
              }
              return ue.GetString(plain, 0, plainLength);
            }
          }
        }
      }
    }

    /// <summary>
    /// The hash algorithms need no clearing here, because each hash method disposes its own
    /// instance.
    /// </summary>
    public void Dispose() {
      if (rijndael != null) {
        rijndael.Clear();
      }
      if (rsa != null) {
        rsa.Clear();
      }
    }
  }
}
