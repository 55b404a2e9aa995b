/*
 * Holds two string identifiers and two helpers for document numbers of 11 or 14 characters.
 * IsCnpjAlphanumeric tests character classes only, and FormatCpfCnpj inserts punctuation without
 * validating anything.
 */
using System.Xml.Xsl;

namespace TrayIntegracao.Modelo
{
    public static class Utils
    {
        #region CONSTANTES

        public const string IdPelriNia = "PELRINIA";
        public const string IdPritetix = "PRITETIX";

        #endregion

        public static bool IsCnpjAlphanumeric(string numCnpj)
        {
            // Null, empty or any length but 14 fails at once, so punctuated input such as
            // 12.345.678/0001-95, with 18 characters, is rejected.
            if (string.IsNullOrEmpty(numCnpj) || numCnpj.Length != 14)
                return false;

            // Verifica os primeiros 12 caracteres
            for (int i = 0; i < 12; i++)
            {
                // IsLetterOrDigit also accepts lowercase and accented letters, so 12abc34501de35
                // passes; check digit values are never computed.
                if (!char.IsLetterOrDigit(numCnpj[i]))
                    return false;
            }

            // Verifica os 2 últimos caracteres (dígitos verificadores)
            for (int i = 12; i < 14; i++)
            {
                if (!char.IsDigit(numCnpj[i]))
                    return false;
            }

            return true;
        }
        
        public static string FormatCpfCnpj(string numDoc)
        {
            string numDocFormatado = numDoc;
            
            // Null, empty, and any length outside 11 to 14 come back unchanged, and so do 12 and
            // 13 characters.
            if (string.IsNullOrEmpty(numDoc) || numDoc.Length < 11 || numDoc.Length > 14)
                return numDocFormatado;
            
            if (numDoc.Length == 11)
            {
                // 12345678901 becomes 123.456.789-01.
                numDocFormatado = numDoc.Substring(0, 3) + "." + numDoc.Substring(3, 3) + "." + numDoc.Substring(6, 3) + "-" + numDoc.Substring(9, 2);
            }
            else if (numDoc.Length == 14)
            {
                // 12345678000195 becomes 12.345.678/0001-95; letters are masked the same way,
                // since no character is checked.
                numDocFormatado = numDoc.Substring(0, 2) + "." + numDoc.Substring(2, 3) + "." + numDoc.Substring(5, 3) + "/" + numDoc.Substring(8, 4) + "-" + numDoc.Substring(12, 2);
            }
            
            return numDocFormatado;
        }
    }
}
