// Stands in for: the SNMPv3 User-based Security Model (RFC 3414, RFC 3826) inside the SNMP
// libraries NetToolWorks.Snmp (007) and SNMPV7Lib (006): password-to-key, key localization,
// HMAC-MD5-96 / HMAC-SHA-96 authentication, DES-CBC and AES-128-CFB privacy, with the
// framework's crypto.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace Snmp.Engine
{
    public enum AuthProtocol
    {
        None,
        MD5,
        SHA1
    }

    public enum PrivProtocol
    {
        None,
        DES,
        AES128
    }

    /// <summary>A USM user. The security level follows from the protocols: no auth, auth, or auth+priv.</summary>
    public sealed class UsmUser
    {
        public UsmUser(string name) : this(name, AuthProtocol.None, null, PrivProtocol.None, null) { }

        public UsmUser(string name, AuthProtocol auth, string authPassword, PrivProtocol priv, string privPassword)
        {
            Name = name ?? "";
            Auth = auth;
            AuthPassword = authPassword ?? "";
            Priv = auth == AuthProtocol.None ? PrivProtocol.None : priv;
            PrivPassword = privPassword ?? "";
        }

        public string Name { get; }
        public AuthProtocol Auth { get; }
        public string AuthPassword { get; }
        public PrivProtocol Priv { get; }
        public string PrivPassword { get; }
    }

    /// <summary>The USM primitives.</summary>
    public static class Usm
    {
        public const int AuthParamLength = 12;

        private static readonly Dictionary<string, byte[]> KeyCache = new Dictionary<string, byte[]>();

        /// <summary>RFC 3414 A.2: hash of the password repeated to 1 MB (Ku).</summary>
        public static byte[] PasswordToKey(AuthProtocol auth, string password)
        {
            var pw = Encoding.UTF8.GetBytes(password ?? "");
            if (pw.Length == 0)
                throw new SnmpEngineException("SNMPv3 password must not be empty");
            var cacheKey = auth + "\0" + password;
            lock (KeyCache)
                if (KeyCache.TryGetValue(cacheKey, out var cached))
                    return cached;
            var buffer = new byte[1048576];
            for (var i = 0; i < buffer.Length; i++)
                buffer[i] = pw[i % pw.Length];
            byte[] key;
            using (var hash = CreateHash(auth))
                key = hash.ComputeHash(buffer);
            lock (KeyCache)
                KeyCache[cacheKey] = key;
            return key;
        }

        /// <summary>RFC 3414 A.2: Kul = H(Ku | engineID | Ku).</summary>
        public static byte[] Localize(AuthProtocol auth, byte[] ku, byte[] engineId)
        {
            using (var hash = CreateHash(auth))
                return hash.ComputeHash(Ber.Concat(ku, engineId, ku));
        }

        public static byte[] LocalizedKey(AuthProtocol auth, string password, byte[] engineId) =>
            Localize(auth, PasswordToKey(auth, password), engineId);

        /// <summary>HMAC-MD5-96 or HMAC-SHA-96 of the whole message.</summary>
        public static byte[] Authenticate(AuthProtocol auth, byte[] localizedKey, byte[] message)
        {
            HMAC hmac = auth == AuthProtocol.MD5 ? (HMAC)new HMACMD5(localizedKey) : new HMACSHA1(localizedKey);
            using (hmac)
            {
                var full = hmac.ComputeHash(message);
                var result = new byte[AuthParamLength];
                Buffer.BlockCopy(full, 0, result, 0, AuthParamLength);
                return result;
            }
        }

        /// <summary>Encrypts a scoped PDU; privParams receives the salt to send in msgPrivacyParameters.</summary>
        public static byte[] Encrypt(PrivProtocol priv, byte[] privKey, int boots, int time, byte[] plain, out byte[] privParams)
        {
            privParams = NewSalt(priv, boots);
            return Crypt(priv, privKey, boots, time, privParams, plain, true);
        }

        public static byte[] Decrypt(PrivProtocol priv, byte[] privKey, int boots, int time, byte[] privParams, byte[] cipher)
        {
            if (privParams == null || privParams.Length != 8)
                throw new SnmpEngineException("Bad msgPrivacyParameters");
            return Crypt(priv, privKey, boots, time, privParams, cipher, false);
        }

        private static long _saltCounter = new Random().Next();

        private static byte[] NewSalt(PrivProtocol priv, int boots)
        {
            var counter = System.Threading.Interlocked.Increment(ref _saltCounter);
            var salt = new byte[8];
            if (priv == PrivProtocol.DES)
            {
                // RFC 3414 8.1.1.1: engine boots, then a local 32-bit counter.
                WriteInt(salt, 0, boots);
                WriteInt(salt, 4, (int)counter);
            }
            else
            {
                // RFC 3826 3.1.2.1: a local 64-bit integer.
                WriteInt(salt, 0, (int)(counter >> 32) ^ Environment.TickCount);
                WriteInt(salt, 4, (int)counter);
            }
            return salt;
        }

        private static byte[] Crypt(PrivProtocol priv, byte[] privKey, int boots, int time, byte[] salt, byte[] data, bool encrypt)
        {
            if (priv == PrivProtocol.DES)
            {
                if (privKey.Length < 16)
                    throw new SnmpEngineException("DES privacy key too short");
                var key = new byte[8];
                var iv = new byte[8];
                Buffer.BlockCopy(privKey, 0, key, 0, 8);
                for (var i = 0; i < 8; i++)
                    iv[i] = (byte)(privKey[8 + i] ^ salt[i]);
                if (!encrypt && data.Length % 8 != 0)
                    throw new SnmpEngineException("DES ciphertext is not a multiple of 8 bytes");
                var input = data;
                if (encrypt && data.Length % 8 != 0)
                {
                    input = new byte[(data.Length / 8 + 1) * 8];
                    Buffer.BlockCopy(data, 0, input, 0, data.Length);
                }
                try
                {
                    using (var des = DES.Create())
                    {
                        des.Mode = CipherMode.CBC;
                        des.Padding = PaddingMode.None;
                        using (var transform = encrypt ? des.CreateEncryptor(key, iv) : des.CreateDecryptor(key, iv))
                            return transform.TransformFinalBlock(input, 0, input.Length);
                    }
                }
                catch (CryptographicException e)
                {
                    throw new SnmpEngineException("DES privacy failed: " + e.Message, e);
                }
            }
            else
            {
                // AES-128 in CFB-128 mode (RFC 3826), built on the ECB block cipher.
                var key = new byte[16];
                Buffer.BlockCopy(privKey, 0, key, 0, 16);
                var iv = new byte[16];
                WriteInt(iv, 0, boots);
                WriteInt(iv, 4, time);
                Buffer.BlockCopy(salt, 0, iv, 8, 8);
                var output = new byte[data.Length];
                using (var aes = Aes.Create())
                {
                    aes.Mode = CipherMode.ECB;
                    aes.Padding = PaddingMode.None;
                    using (var block = aes.CreateEncryptor(key, new byte[16]))
                    {
                        var feedback = iv;
                        var stream = new byte[16];
                        for (var offset = 0; offset < data.Length; offset += 16)
                        {
                            block.TransformBlock(feedback, 0, 16, stream, 0);
                            var n = Math.Min(16, data.Length - offset);
                            var next = new byte[16];
                            for (var i = 0; i < n; i++)
                            {
                                output[offset + i] = (byte)(data[offset + i] ^ stream[i]);
                                next[i] = encrypt ? output[offset + i] : data[offset + i];
                            }
                            feedback = next;
                        }
                    }
                }
                return output;
            }
        }

        private static HashAlgorithm CreateHash(AuthProtocol auth)
        {
            switch (auth)
            {
                case AuthProtocol.MD5:
                    return MD5.Create();
                case AuthProtocol.SHA1:
                    return SHA1.Create();
                default:
                    throw new ArgumentOutOfRangeException(nameof(auth));
            }
        }

        private static void WriteInt(byte[] buffer, int offset, int value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }
    }
}
