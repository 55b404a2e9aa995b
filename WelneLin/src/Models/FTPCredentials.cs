/*
 * Holds constant FTP host roots and the login that the FTP manager sends with each request.
 */
namespace WelneLin.Models
{
    public static class FtpCredentials
    {
        public const string FTPHOSTHTTP = "http://arquivos.servidor.example/";
        /// <summary>
        /// Ends with a slash because folder and file names are concatenated directly after it.
        /// </summary>
        public const string FTPHOSTFTP = "ftp://ftp.servidor.example/";
        public const string FTPUSER = "usuario@servidor.example";
        public const string FTPPASSOWORD = "<FTP_PASSWORD>";
    }
}
