// STAND-IN: replaces the outside crypto library `Utils.Criptografia`, which is not part of this
// project and can't be had. Only the members the project calls (Banco.cs, TrayIntegracao.Unificada
// Utils): TripleDES from the framework, the key derived from the given text by MD5, the cipher text
// in Base64.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Utils.Criptografia
{
    public static class TDES
    {
        public static string Encrypt(string text, string key)
        {
            using (var tdes = Criar(key))
            using (var cifrador = tdes.CreateEncryptor())
            {
                byte[] dados = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(cifrador.TransformFinalBlock(dados, 0, dados.Length));
            }
        }

        /// <summary>Throws CryptographicException when the key is not the one used to encrypt.</summary>
        public static string Decrypt(string text, string key)
        {
            using (var tdes = Criar(key))
            using (var decifrador = tdes.CreateDecryptor())
            {
                byte[] dados = Convert.FromBase64String(text);
                return Encoding.UTF8.GetString(decifrador.TransformFinalBlock(dados, 0, dados.Length));
            }
        }

        private static TripleDES Criar(string key)
        {
            var tdes = TripleDES.Create();
            using (var md5 = MD5.Create())
                tdes.Key = md5.ComputeHash(Encoding.UTF8.GetBytes(key));
            tdes.Mode = CipherMode.ECB;
            tdes.Padding = PaddingMode.PKCS7;
            return tdes;
        }
    }
}
