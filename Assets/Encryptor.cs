/*
 * Turns any XML-serializable value into encrypted bytes and back again. Encrypt turns the value
 * into XML bytes with Serializer, then passes them through a Rijndael CBC encryptor with PKCS7
 * padding. Decrypt undoes both steps with the same key and IV. Every failure along the way is
 * caught, so callers get null or the type's default instead of an exception.
 */
using System.IO;
using System.Security.Cryptography;
using System.Xml.Serialization;
using UnityEngine;

public class Encryptor
{
    private RijndaelManaged CryptoProvider;
    public Encryptor(byte[] key, byte[] iv)
    {
        // Block and key sizes come from the array lengths; for example, a 16-byte IV gives a
        // 128-bit block. The sizes are set before Key and IV because setting a size discards any
        // key or IV already assigned.
        this.CryptoProvider = new RijndaelManaged
            {
                BlockSize = iv.Length * 8,
                KeySize = key.Length * 8,
                Key = key,
                IV = iv,
                Mode = CipherMode.CBC,
                Padding = PaddingMode.PKCS7
            };
    }

    public byte[] Encrypt<TSource>(TSource encryptThis)
    {
        try
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream encStream = new CryptoStream(ms, CryptoProvider.CreateEncryptor(),
                                                                 CryptoStreamMode.Write))
                {
                    byte[] source = Serializer<TSource>.Serialize(encryptThis);

                    encStream.Write(source, 0, source.Length);
                    // Writes the padded final block; without this call, ms would be missing its
                    // last block when ToArray is read.
                    encStream.FlushFinalBlock();

                    return ms.ToArray();
                }
            }
        }
        catch
        {
            // Also reached when Serialize returns null, because writing a null array throws.
            return null;
        }
    }

    public TSource Decrypt<TSource>(byte[] decryptThis)
    {
        try
        {
            using (MemoryStream ms = new MemoryStream(decryptThis))
            {
                using (CryptoStream decStream = new CryptoStream(ms, CryptoProvider.CreateDecryptor(),
                                                                 CryptoStreamMode.Read))
                {
                    // One Read may give only part of the plaintext, so the stream is read to its end.
                    MemoryStream source = new MemoryStream();

                    decStream.CopyTo(source);
                    decStream.Flush();

                    return Serializer<TSource>.Deserialize(source.ToArray());
                }
            }
        }
        catch {
            return default(TSource);
        }
    }
}

public class Serializer<TSource>
{
	static private XmlSerializer _Serializer;

	static public byte[] Serialize(TSource input)
	{
        try
        {
            using (MemoryStream memstream = new MemoryStream())
            {
                // A new XmlSerializer for TSource is built on every call.
                _Serializer = new XmlSerializer(typeof(TSource));
                
                _Serializer.Serialize(memstream, input);

                return memstream.ToArray();
            }            
		}
        catch {
            return null;
        }
	}

	static public TSource Deserialize(byte[] input)
	{
        try
        {
            using (MemoryStream memstream = new MemoryStream(input))
            {
                _Serializer = new XmlSerializer(typeof(TSource));

                return (TSource)_Serializer.Deserialize(memstream);
            }
        }
        catch {
            return default(TSource);
        }
	}
}
