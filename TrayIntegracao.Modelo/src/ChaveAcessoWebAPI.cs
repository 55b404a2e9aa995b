/*
 * Key pair returned by the API's /auth/ endpoint and filled from JSON in Geral. Geral reads its
 * expiry dates to decide whether to keep, refresh or regenerate it.
 */
using System;

namespace TrayIntegracao.Modelo
{
    public class ChaveAcessoWebAPI
    {
        public int Code { get; set; }
        public string Message { get; set; }
        public string Access_Token { get; set; }
        public string Refresh_Token { get; set; }
        public DateTime Date_Expiration_Access_Token { get; set; }
        public DateTime Date_Expiration_Refresh_Token { get; set; }
        public DateTime Date_activated { get; set; }
        public int Store_Id { get; set; }
    }
}
