/*
 * Static helpers for calling the store's web API and for mapping its orders onto local settings.
 * ChecarChaveAcessoAPI and ChecarValidadeChaveAcessoAPI inspect configGeral.ChaveAcesso and then
 * call GerarChaveAcessoAPI (a form POST with the authorization code) or AtualizarChaveAcessoAPI (a
 * GET with the refresh token), storing the result back in the configuration. Both requests bump
 * the shared ContadorRequisicoes, which ChecarLimiteRequisicoes compares with LimiteRequisicoes
 * over a one-minute window starting at InicioRequisicoes. The order methods scan "KEY=value"
 * strings from ConfigAdicionais, where a FIXO entry or a key equal to an order field picks the
 * value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Web;
using System.Web.Script.Serialization;
using TrayIntegracao.Modelo.DTO;
using TrayIntegracao.Modelo.JSON;

namespace TrayIntegracao.Modelo
{
    public static class Geral
    {
        //Dados os Consumidores da API
        public const string ConsumerKey = "YOUR_CONSUMER_KEY";
        /// <summary>
        /// Sent together with ConsumerKey and config.CodeAuth in the form body that
        /// GerarChaveAcessoAPI posts.
        /// </summary>
        public const string ConsumerSecret = "YOUR_CONSUMER_SECRET";
        public const string ChavePrivada = "YOUR_PRIVATE_KEY";

        // Dados do Controle de Requisições
        public static int ContadorRequisicoes = 0;
        /// <summary>
        /// ChecarLimiteRequisicoes compares this with ContadorRequisicoes. In this class, only
        /// successful GerarChaveAcessoAPI and AtualizarChaveAcessoAPI calls raise that counter.
        /// </summary>
        public const int LimiteRequisicoes = 150;
        /// <summary>
        /// Start of the current one-minute window. It holds DateTime.MinValue until
        /// ChecarLimiteRequisicoes first sets it, so the first throttled check always sees more
        /// than a minute elapsed and opens a fresh window.
        /// </summary>
        public static DateTime InicioRequisicoes;

        //Dados de identificação
        public const string IdPelriNia = "PELRINIA";

        // Estrutura de Envio
        public static bool ExisteCampoTipoAtivacaoAnuncio = false;
        public static bool ExisteCampoUrlVideoAnuncio = false;
        public static bool IniciarAutomaticamente = true;
        /// <summary>
        /// Starts true. While it stays true, ChecarValidadeChaveAcessoAPI turns an existing,
        /// unexpired key into a generate request. That method clears it only after completing
        /// without an exception.
        /// </summary>
        public static bool fl_primeiraExecucao = true;
        public static bool ExisteCampoUnidade = false;
        public static bool ExisteCampoTipoConversao = false;
        public static bool ExisteCampoFatorConversao = false;
        public static bool ExisteCampoTipoVariacao = false;
        public static bool ExisteCampoArquivoJsonPedido = false;
        public static bool ExisteCampoCodListaIntegracaoItem = false;
        public static bool ExisteCampoValorCustoForIntegracaoItem = false;
        public static bool ExisteCampoRefMarcaECommerce = false;

        //Propiedades
        public static string Versao
        {
            get
            {
                String vers = Assembly.GetCallingAssembly().GetName().Version.ToString();
                return vers.Substring(0, vers.LastIndexOf('.')).ToString();
            }
        }
        public static string DataAtual
        {
            get
            {
                // Uses the last write time of the calling assembly's file on disk, formatted
                // day/month/year, not the current clock.
                var path = Assembly.GetCallingAssembly().Location;
                var diff = File.GetLastWriteTime(path);
                return diff.ToString("dd/MM/yyyy");
            }
        }

        //Metodos
        public static ChaveAcessoWebAPI GerarChaveAcessoAPI(ConfiguracaoGeral config)
        {
            // Asks for a brand new key pair by posting the consumer key, the consumer secret and
            // the stored authorization code as a URL-encoded form to URLApi + "/auth/". The JSON
            // reply is returned as-is; this method does not store it in config.
            try
            {
                string sURL = config.URLApi.Trim() + "/auth/";
                NameValueCollection sNvc = new NameValueCollection
                {
                    { "consumer_key", ConsumerKey },
                    { "consumer_secret", ConsumerSecret },
                    { "code", config.CodeAuth }
                };

                List<string> sParams = new List<string>();
                // Only the values are URL-encoded. The keys are fixed literals, giving
                // "consumer_key=...&consumer_secret=...&code=...".
                foreach (string key in sNvc)
                {
                    sParams.Add(key + "=" + HttpUtility.UrlEncode(sNvc[key]));
                }

                string sData = string.Join("&", sParams.ToArray());

                HttpWebRequest request = WebRequest.Create(sURL) as HttpWebRequest;
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";

                // The writer must be closed before GetResponse so the whole form body is sent
                // before the reply is read.
                StreamWriter writer = new StreamWriter(request.GetRequestStream());
                writer.Write(sData);
                writer.Close();

                StreamReader sr = new StreamReader(request.GetResponse().GetResponseStream());
                string responseData = sr.ReadToEnd();
                JavaScriptSerializer ser = new JavaScriptSerializer();
                ChaveAcessoWebAPI retorno = ser.Deserialize<ChaveAcessoWebAPI>(responseData);

                sr.Close();
                request.GetResponse().Close();

                // Counted only after a reply was read, because any failure above jumps to the
                // catch without incrementing.
                ContadorRequisicoes++;

                return retorno;
            }
            catch (Exception ex)
            {
                // The rethrow is a plain Exception carrying the message and, when present, the
                // inner message joined by " - ". Callers therefore cannot catch a WebException
                // from this method or pass it to TratarWebException.
                if (ex.InnerException != null) throw new Exception(ex.Message + " - " + ex.InnerException.Message);
                else throw new Exception(ex.Message);
            }
        }

        public static ChaveAcessoWebAPI AtualizarChaveAcessoAPI(ConfiguracaoGeral _config)
        {
            // Renews the key by sending the stored refresh token as a query string on a GET to
            // URLApi + "/auth/", for example ".../auth/?refresh_token=<encoded token>". Like
            // GerarChaveAcessoAPI, it returns the parsed reply without storing it.
            try
            {
                string sURL = _config.URLApi + "/auth/";

                NameValueCollection sNvc = new NameValueCollection
                {
                    { "refresh_token", _config.ChaveAcesso.Refresh_Token }
                };

                var sParams = new List<string>();
                foreach (string key in sNvc)
                {
                    sParams.Add(key + "=" + HttpUtility.UrlEncode(sNvc[key]));
                }

                var sData = string.Join("&", sParams.ToArray());
                string sNewUrl = sURL + "?" + sData;

                var req = WebRequest.Create(sNewUrl);
                // Attaches the process's default network credentials to the request.
                req.Credentials = CredentialCache.DefaultCredentials;

                var response = req.GetResponse();

                Stream stream = response.GetResponseStream();
                StreamReader sr = new StreamReader(stream);
                string responseData = sr.ReadToEnd();
                JavaScriptSerializer ser = new JavaScriptSerializer();
                ChaveAcessoWebAPI retorno = ser.Deserialize<ChaveAcessoWebAPI>(responseData);

                sr.Close();
                response.Close();

                // Like the generate call, this is counted only after a reply was read
                // successfully.
                ContadorRequisicoes++;

                return retorno;
            }
            catch (Exception ex)
            {
                // The test looks for the 401 text inside the exception message. Only that case
                // falls back to GerarChaveAcessoAPI, which needs a usable CodeAuth. Any other
                // error is rethrown to the caller.
                if (ex.Message.Contains("(401) Não Autorizado."))
                {
                    return GerarChaveAcessoAPI(_config);
                }
                else
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Builds a new T and copies each dictionary entry into the public property whose name
        /// equals the key; the lookup is case-sensitive by default. A key with no matching
        /// property, or a value of the wrong type, throws inside the try and is skipped. The result
        /// may therefore be only partly filled.
        /// </summary>
        public static T ToObject<T>(this IDictionary<string, object> source) where T : class, new()
        {
            T someObject = new T();
            Type someObjectType = someObject.GetType();

            foreach (var item in source)
            {
                try
                {
                    someObjectType.GetProperty(item.Key).SetValue(someObject, item.Value, null);
                }
                catch (Exception)
                {
                }
            }

            return someObject;
        }

        /// <summary>
        /// Expects each element to be a dictionary whose first value is itself a field dictionary,
        /// such as {"Product": {...}}, and maps that inner dictionary through ToObject. An element
        /// that is not a Dictionary&lt;string, object&gt;, or an empty one, throws instead of being
        /// skipped.
        /// </summary>
        public static List<T> ToListObject<T>(this object[] source) where T : class, new()
        {
            List<T> lstObject = new List<T>();

            foreach (var item in source)
            {
                var aux = item as Dictionary<string, object>;
                // "First" means first in the dictionary's enumeration order, so any wrapper key
                // besides the first is ignored.
                Dictionary<string, object> aux2 = (Dictionary<string, object>)aux.Values.ToList()[0];
                var tObj = aux2.ToObject<T>();
                lstObject.Add(tObj);
            }
            return lstObject;
        }

        /// <summary>
        /// Unwraps the Product of each response in array order. A null array throws, and a null
        /// Product is added as null.
        /// </summary>
        public static List<ProductObj> ObterListaTray(ProductResponse[] listaTray)
        {
            List<ProductObj> retorno = new List<ProductObj>();
            foreach (var prod in listaTray)
            {
                retorno.Add(prod.Product);
            }

            return retorno;
        }

        /// <summary>
        /// Unwraps the Brand from each wrapper in order, with the same null behaviour as
        /// ObterListaTray.
        /// </summary>
        public static List<Brand> ObterListaMarcaTray(ObjBrand[] listaMarca)
        {
            List<Brand> retorno = new List<Brand>();
            foreach (var objMarca in listaMarca)
            {
                retorno.Add(objMarca.Brand);
            }

            return retorno;
        }

        /// <summary>
        /// Returns default(T) for a null or empty payload is not guaranteed. Malformed JSON throws
        /// from JavaScriptSerializer, and the callers here rely on that.
        /// </summary>
        public static T ObterObjetoJSON<T>(string responseData)
        {
            JavaScriptSerializer ser = new JavaScriptSerializer();
            T retorno = ser.Deserialize<T>(responseData);

            return retorno;
        }

        /// <summary>
        /// Replaces the listed accented vowels and ç with their plain letters, º with o and ª with
        /// a, and optionally apostrophes with spaces, then uppercases the result. For example,
        /// "Ação d'água" with retiraApostrofo true becomes "ACAO D AGUA". Characters that are not
        /// listed, such as ü, are kept and only uppercased.
        /// </summary>
        public static string ConverterCaracteres(string _texto, bool retiraApostrofo)
        {
            _texto = _texto.Replace('á', 'a').Replace('Á', 'A').
               Replace('ã', 'a').Replace('Ã', 'A').
               Replace('â', 'a').Replace('Â', 'A').
               Replace('à', 'a').Replace('À', 'A');
            _texto = _texto.Replace('é', 'e').Replace('É', 'E').
                Replace('ê', 'e').Replace('Ê', 'E').
                Replace('è', 'e').Replace('È', 'E');
            _texto = _texto.Replace('í', 'i').Replace('Í', 'I').
                Replace('î', 'i').Replace('Î', 'I').
                Replace('î', 'i').Replace('Î', 'I').
                Replace('ì', 'i').Replace('Ì', 'I');
            _texto = _texto.Replace('ó', 'o').Replace('Ó', 'O').
                Replace('õ', 'o').Replace('Õ', 'O').
                Replace('ô', 'o').Replace('Ô', 'O').
                Replace('ò', 'o').Replace('Ò', 'O');
            _texto = _texto.Replace('ú', 'u').Replace('Ú', 'U').
                Replace('ù', 'u').Replace('Ù', 'U').
                Replace('û', 'u').Replace('Û', 'U').
                Replace('û', 'u').Replace('Û', 'U');
            _texto = _texto.Replace("ç", "c").Replace('Ç', 'C');

            _texto = _texto.Replace("º", "o").Replace("ª", "a");

            if (retiraApostrofo)
                _texto = _texto.Replace("'", " ");
            return _texto.ToUpper();
        }

        public static int ConvertDateTimeToInt(DateTime _data)
        {
            // Packs the date as yyyyMMdd digits, so comparing two results as integers follows date
            // order. The time of day is dropped.
            string strData = string.Format("{0:0000}{1:00}{2:00}", _data.Year, _data.Month, _data.Day);
            return Convert.ToInt32(strData);
        }

        public static DateTime ConvertIntToDateTime(int _valor)
        {
            // Fewer than eight digits gives the current date and time instead of an error. With
            // more than eight digits, only the first eight are read. A month or day out of range
            // makes Convert.ToDateTime throw.
            if (_valor.ToString().Length < 8)
                return DateTime.Now;

            string _data = _valor.ToString().Substring(0, 4) + "-" + _valor.ToString().Substring(4, 2) + "-" + _valor.ToString().Substring(6, 2);
            return Convert.ToDateTime(_data);
        }

        public static int ConvertStrHoraToInt(string _hora)
        {
            // Strips the colons and reads the rest as a number, so "08:30:15" becomes 83015 and
            // the leading zero is lost.
            string strHora = _hora.Replace(":", "");
            return Convert.ToInt32(strHora);
        }

        public static string ConvertIntToStrHora(int _hora)
        {
            // Reverses ConvertStrHoraToInt. The six zero placeholders restore the leading zero and
            // the colons are copied as literals, so 83015 gives "08:30:15".
            return string.Format("{0:00:00:00}", _hora);
        }

        public static bool ValidarEmail(string email)
        {
            // The pattern is not anchored. It needs at least one non-@ character, an @, and at
            // least one character after it anywhere in the text, so "a@b" passes and a null email
            // throws.
            string str = "(?<user>[^@]+)@(?<host>.+)";
            return Regex.IsMatch(email, str);
        }

        public static T ObterTipoEnum<T>(DataRow _row, string _nomeColuna)
        {
            // Parses the cell's text ignoring case. A numeric string is also accepted, even if no
            // member has that value.
            return (T)Enum.Parse(typeof(T), _row[_nomeColuna].ToString(), true);
        }

        public static T ObterTipoEnum<T>(string _tipo)
        {
            return (T)Enum.Parse(typeof(T), _tipo, true);

        }

        public static object ObterListaEnum(Type _tipo)
        {
            // Pairs each member's Description with its value, sorted by value, and returns the
            // anonymous list as object. A member without DescriptionAttribute makes the cast yield
            // null, and reading .Description then throws.
            return Enum.GetValues(_tipo)
           .Cast<Enum>()
           .Select(value => new
              {
                  (Attribute.GetCustomAttribute(value.GetType().GetField(value.ToString()), typeof(DescriptionAttribute)) as DescriptionAttribute).Description,
                  value
              })
           .OrderBy(item => item.value)
           .ToList();
        }

        public static string ObterDescricao(System.Enum valor)
        {
            // A value with no matching field, such as a combination of flags, gives a null
            // fieldInfo and throws.
            var fieldInfo = valor.GetType().GetField(valor.ToString());
            var attribs = (DescriptionAttribute[])fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);
            // Falls back to the member name when no DescriptionAttribute exists, and to "Nulo"
            // when the attribute's Description is null.
            return attribs.Length == 0 ? valor.ToString() : attribs[0].Description ?? "Nulo";
        }

        public static ChaveAcessoWebAPI ChecarChaveAcessoAPI(ConfiguracaoGeral configGeral)
        {
            try
            {
                // Decision rules: no key or an empty access token means generate. If either expiry
                // date is at or before now, the key is refreshed, even when only the refresh token
                // has expired. Otherwise the stored key is kept without any request.
                EnumTipoGeracaoChaveAcesso tipoGeracao = EnumTipoGeracaoChaveAcesso.Valida;
                if (configGeral.ChaveAcesso == null || string.IsNullOrEmpty(configGeral.ChaveAcesso.Access_Token))
                    tipoGeracao = EnumTipoGeracaoChaveAcesso.Gerar;
                else
                {
                    if (configGeral.ChaveAcesso.Date_Expiration_Access_Token <= DateTime.Now ||
                        configGeral.ChaveAcesso.Date_Expiration_Refresh_Token <= DateTime.Now)
                        tipoGeracao = EnumTipoGeracaoChaveAcesso.Atualizar;
                }

                switch (tipoGeracao)
                {
                    case EnumTipoGeracaoChaveAcesso.Atualizar:
                        configGeral.ChaveAcesso = AtualizarChaveAcessoAPI(configGeral);
                        break;
                    case EnumTipoGeracaoChaveAcesso.Gerar:
                        configGeral.ChaveAcesso = GerarChaveAcessoAPI(configGeral);
                        break;
                    default:
                        break;
                }

                // Whatever was fetched has already replaced configGeral.ChaveAcesso, so the
                // caller's configuration and the return value refer to the same object.
                return configGeral.ChaveAcesso;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Runs the same keep, refresh or generate decision as ChecarChaveAcessoAPI, with two
        /// differences. A pending fl_primeiraExecucao forces generation of a key that would
        /// otherwise be kept. A reply carrying the 401 text triggers one more generate call. It
        /// then stores a copy in configGeral and returns the ready-to-append list
        /// ["access_token=&lt;encoded token&gt;"].
        /// </summary>
        public static List<string> ChecarValidadeChaveAcessoAPI(ConfiguracaoGeral configGeral)
        {
            EnumTipoGeracaoChaveAcesso tipoGeracao = EnumTipoGeracaoChaveAcesso.Valida;
            // This initial value only matters when a key exists and neither date has expired. Both
            // branches below overwrite it with Gerar or Atualizar, so on a first run an expired
            // key is still refreshed.
            if (fl_primeiraExecucao) tipoGeracao = EnumTipoGeracaoChaveAcesso.Gerar;

            if (configGeral.ChaveAcesso == null || string.IsNullOrEmpty(configGeral.ChaveAcesso.Access_Token))
                tipoGeracao = EnumTipoGeracaoChaveAcesso.Gerar;
            else
            {
                if (configGeral.ChaveAcesso.Date_Expiration_Access_Token <= DateTime.Now ||
                    configGeral.ChaveAcesso.Date_Expiration_Refresh_Token <= DateTime.Now)
                    tipoGeracao = EnumTipoGeracaoChaveAcesso.Atualizar;
            }

            // Every case listed below replaces this placeholder, so the default branch only leaves
            // it in place for an enum value outside the three handled.
            ChaveAcessoWebAPI chave = new ChaveAcessoWebAPI();
            switch (tipoGeracao)
            {
                case EnumTipoGeracaoChaveAcesso.Valida:
                    chave = configGeral.ChaveAcesso;
                    break;
                case EnumTipoGeracaoChaveAcesso.Atualizar:
                    chave = AtualizarChaveAcessoAPI(configGeral);
                    break;
                case EnumTipoGeracaoChaveAcesso.Gerar:
                    chave = GerarChaveAcessoAPI(configGeral);
                    break;
                default:
                    break;
            }

            //Checa se token expirado, se sim gera novamente
            if (chave.Message.Contains("(401) Não Autorizado."))
            {
                // Swaps a refused reply for a request using the authorization code before anything
                // is copied into the configuration.
                chave = GerarChaveAcessoAPI(configGeral);
            }

            // Stores a field-by-field copy, so configGeral.ChaveAcesso is a separate instance from
            // chave, even in the Valida case where chave was the stored key itself.
            configGeral.ChaveAcesso = new ChaveAcessoWebAPI
            {
                Access_Token = chave.Access_Token,
                Code = chave.Code,
                Date_activated = chave.Date_activated,
                Date_Expiration_Access_Token = chave.Date_Expiration_Access_Token,
                Date_Expiration_Refresh_Token = chave.Date_Expiration_Refresh_Token,
                Message = chave.Message,
                Refresh_Token = chave.Refresh_Token,
                Store_Id = chave.Store_Id
            };

            NameValueCollection sNvc = new NameValueCollection
            {
                { "access_token", configGeral.ChaveAcesso.Access_Token }
            };

            List<string> sParams = new List<string>();
            foreach (string key in sNvc)
            {
                sParams.Add(key + "=" + HttpUtility.UrlEncode(sNvc[key]));
            }

            // Cleared only here. If a key request above throws, the flag stays true and the next
            // call forces generation again.
            fl_primeiraExecucao = false;

            return sParams;
        }

        #region Configurador de Pedido

        /// <summary>
        /// Scans VendInterno entries of the form "KEY=id" in list order and stops at the first FIXO
        /// entry or at the first key equal to the uppercased partner_id, the uppercased point_sale,
        /// or the first ML order's user_id as given. For example, ["SITE=3","FIXO=9"] gives 3 for
        /// point_sale "site" and 9 for "loja". An id that is not numeric, or no match at all,
        /// returns 0.
        /// </summary>
        public static int ObterVendedorInterno(ConfiguracaoGeral configGeral, Order ped)
        {
            int retorno = 0;

            if (configGeral.ConfigPedido.ConfigAdicionais != null)
            {
                if (configGeral.ConfigPedido.ConfigAdicionais.VendInterno != null && configGeral.ConfigPedido.ConfigAdicionais.VendInterno.Count > 0)
                {
                    string nome_partner_id = string.Empty;
                    #region Partner_ID - tbm_ID

                    string partner_id = !string.IsNullOrEmpty(ped.partner_id) ? ped.partner_id.ToUpper() : string.Empty;

                    #endregion

                    #region Ponto Venda

                    string point_sale = !string.IsNullOrEmpty(ped.point_sale) ? ped.point_sale.ToUpper() : string.Empty;

                    #endregion

                    #region User_ID ML

                    string user_id = string.Empty;
                    if (ped.MlOrder != null && ped.MlOrder.Length > 0)
                        user_id = ped.MlOrder[0].MlOrder.user_id ?? string.Empty;

                    #endregion

                    foreach (var add in configGeral.ConfigPedido.ConfigAdicionais.VendInterno)
                    {
                        // Keys are compared case-sensitively with uppercased order values, so
                        // configured keys must be written in uppercase to match. An entry without
                        // '=' throws IndexOutOfRangeException.
                        var config = add.Split('=');
                        string key = config[0];
                        string idVend = config[1];

                        if (key.Equals("FIXO"))
                        {
                            int.TryParse(idVend, out retorno);
                            break;
                        }
                        else if ((!string.IsNullOrEmpty(partner_id) && key.Equals(partner_id)) ||
                            (!string.IsNullOrEmpty(point_sale) && key.Equals(point_sale)) ||
                            (!string.IsNullOrEmpty(user_id) && key.Equals(user_id)))
                        {
                            int.TryParse(idVend, out retorno);
                            break;
                        }
                    }
                }
            }

            return retorno;

        }

        /// <summary>
        /// Same matching as ObterVendedorInterno, but over VendExterno. List order decides between
        /// FIXO and a specific key, and an unparsable id or no match returns 0.
        /// </summary>
        public static int ObterVendedorExterno(ConfiguracaoGeral configGeral, Order ped)
        {

            int retorno = 0;

            if (configGeral.ConfigPedido.ConfigAdicionais != null)
            {
                if (configGeral.ConfigPedido.ConfigAdicionais.VendExterno != null && configGeral.ConfigPedido.ConfigAdicionais.VendExterno.Count > 0)
                {
                    string nome_partner_id = string.Empty;
                    #region Partner_ID - tbm_ID

                    string partner_id = !string.IsNullOrEmpty(ped.partner_id) ? ped.partner_id.ToUpper() : string.Empty;

                    #endregion

                    #region Ponto Venda

                    string point_sale = !string.IsNullOrEmpty(ped.point_sale) ? ped.point_sale.ToUpper() : string.Empty;

                    #endregion

                    #region User_ID ML

                    string user_id = string.Empty;
                    if (ped.MlOrder != null && ped.MlOrder.Length > 0)
                        user_id = ped.MlOrder[0].MlOrder.user_id ?? string.Empty;

                    #endregion

                    foreach (var add in configGeral.ConfigPedido.ConfigAdicionais.VendExterno)
                    {
                        var config = add.Split('=');
                        string key = config[0];
                        string idVend = config[1];

                        if (key.Equals("FIXO"))
                        {
                            int.TryParse(idVend, out retorno);
                            break;
                        }
                        else if ((!string.IsNullOrEmpty(partner_id) && key.Equals(partner_id)) ||
                            (!string.IsNullOrEmpty(point_sale) && key.Equals(point_sale)) ||
                            (!string.IsNullOrEmpty(user_id) && key.Equals(user_id)))
                        {
                            int.TryParse(idVend, out retorno);
                            break;
                        }
                    }
                }
            }

            return retorno;

        }

        /// <summary>
        /// Scans CondPagto entries of the form "KEY=code;description" in order and stops at FIXO or
        /// at a key equal to the uppercased payment_method, the uppercased point_sale, or
        /// payment_method_id as given. For example, "BOLETO=15;A VISTA" with payment_method
        /// "Boleto" returns "15", or "A VISTA" when descricao is true. With no match the result is
        /// an empty string.
        /// </summary>
        public static string ObterCondPagto(ConfiguracaoGeral configGeral, Order ped, bool descricao)
        {
            string codigo = string.Empty, descr = string.Empty;

            if (configGeral.ConfigPedido.ConfigAdicionais != null)
            {
                if (configGeral.ConfigPedido.ConfigAdicionais.CondPagto != null && configGeral.ConfigPedido.ConfigAdicionais.CondPagto.Count > 0)
                {
                    string point_sale = !string.IsNullOrEmpty(ped.point_sale) ? ped.point_sale.ToUpper() : string.Empty;
                    string payment_method = !string.IsNullOrEmpty(ped.payment_method) ? ped.payment_method.ToUpper() : string.Empty;
                    string payment_method_id = !string.IsNullOrEmpty(ped.payment_method_id) ? ped.payment_method_id : string.Empty;

                    foreach (var add in configGeral.ConfigPedido.ConfigAdicionais.CondPagto)
                    {
                        var config = add.Split('=');
                        // A value without ';' leaves condPagto with one element, and reading
                        // param2 then throws IndexOutOfRangeException.
                        string[] condPagto = config[1].Split(';');

                        string key = config[0];
                        string param1 = condPagto[0];
                        string param2 = condPagto[1];

                        if (key.Equals("FIXO"))
                        {
                            codigo = param1;
                            descr = param2;
                            break;
                        }
                        else if ((!string.IsNullOrEmpty(payment_method) && key.Equals(payment_method)) ||
                            (!string.IsNullOrEmpty(point_sale) && key.Equals(point_sale)) ||
                            (!string.IsNullOrEmpty(payment_method_id) && key.Equals(payment_method_id)))
                        {
                            codigo = param1;
                            descr = param2;
                            break;
                        }
                    }
                }
            }

            if (descricao) return descr;
            else return codigo;
        }

        /// <summary>
        /// Looks up a carrier id in Transportadoras from entries of the form "KEY=id": first by the
        /// uppercased shipment, then by point_sale if that found nothing. Because a FIXO entry
        /// matches in the first pass, it wins over any point_sale key placed after it. The result
        /// is an empty string when neither pass matches.
        /// </summary>
        public static string ObterTransportadora(ConfiguracaoGeral configGeral, Order ped)
        {
            string retorno = string.Empty;

            if (configGeral.ConfigPedido.ConfigAdicionais != null)
            {
                if (configGeral.ConfigPedido.ConfigAdicionais.Transportadoras != null && configGeral.ConfigPedido.ConfigAdicionais.Transportadoras.Count > 0)
                {
                    string shipment = !string.IsNullOrEmpty(ped.shipment) ? ped.shipment.ToUpper() : string.Empty;
                    string point_sale = !string.IsNullOrEmpty(ped.point_sale) ? ped.point_sale.ToUpper() : string.Empty;

                    if (!string.IsNullOrEmpty(shipment))
                        retorno = GetTransp(shipment);

                    // Also runs when shipment is empty. An empty point_sale can then match only
                    // FIXO or an entry with an empty key.
                    if (string.IsNullOrEmpty(retorno))
                        retorno = GetTransp(point_sale);

                }
            }

            // Local function over the captured configGeral. Both calls happen inside the null and
            // count checks above, so Transportadoras is never null when it runs.
            string GetTransp(string nome_transp)
            {
                string _retorno = string.Empty;

                foreach (var add in configGeral.ConfigPedido.ConfigAdicionais.Transportadoras)
                {
                    var config = add.Split('=');
                    string key = config[0];
                    string idTransp = config[1];

                    if (key.Equals("FIXO"))
                    {
                        _retorno = idTransp;
                        break;
                    }
                    else if (key.Equals(nome_transp.ToUpper()))
                    {
                        _retorno = idTransp;
                        break;
                    }
                }

                return _retorno;
            }

            return retorno;

        }

        /// <summary>
        /// Maps the given point of sale to a bank code through Bancos entries of the form
        /// "KEY=code", with FIXO or the first matching uppercase key winning in list order. A null
        /// _point_sale throws only once a non-FIXO entry is reached. An unparsable code or no match
        /// returns 0.
        /// </summary>
        public static int ObterCodBanco(ConfiguracaoGeral configGeral, string _point_sale)
        {
            int retorno = 0;

            if (configGeral.ConfigPedido.ConfigAdicionais != null)
            {
                if (configGeral.ConfigPedido.ConfigAdicionais.Bancos != null && configGeral.ConfigPedido.ConfigAdicionais.Bancos.Count > 0)
                {
                    string shipment = string.Empty;

                    foreach (var add in configGeral.ConfigPedido.ConfigAdicionais.Bancos)
                    {
                        var config = add.Split('=');
                        string key = config[0];
                        string cod_banco = config[1];

                        if (key.Equals("FIXO"))
                        {
                            int.TryParse(cod_banco, out retorno);
                            break;
                        }
                        else if (key.Equals(_point_sale.ToUpper()))
                        {
                            int.TryParse(cod_banco, out retorno);
                            break;
                        }
                    }
                }
            }

            return retorno;

        }

        /// <summary>
        /// Decides whether an order's marketplace is accepted, using Marketplaces entries of the
        /// form "NAME=detail;bool". An empty or missing list accepts everything. Otherwise, an
        /// order with no entry is rejected.
        /// </summary>
        public static bool ChecarMarketPlace(ConfiguracoesAdicionais configAdd, Order dadosPedido)
        {
            bool retorno = true;

            if (configAdd.Marketplaces != null && configAdd.Marketplaces.Count > 0)
            {
                // The match is a case-sensitive substring test on the whole entry, value part
                // included, and the first hit wins. An empty point_sale matches the first entry,
                // and a null one throws ArgumentNullException.
                string exist = configAdd.Marketplaces.Find(x => x.Contains(dadosPedido.point_sale));
                if (exist != null)
                {
                    string id_marketPlace = dadosPedido.MarketplaceOrder != null && dadosPedido.MarketplaceOrder.Length > 0
                        ? dadosPedido.MarketplaceOrder[0].MarketplaceOrder.marketplace_seller_id : null;

                    var config = exist.Split('=');
                    var configMkt = config[1].Split(';');
                    string detalheMkt = configMkt[0];
                    // The bool part must read "true" or "false", ignoring case; any other text
                    // throws FormatException.
                    retorno = Convert.ToBoolean(configMkt[1]);

                    // Unless the detail is "SEM ID", a non-empty seller id overrides the bool part
                    // with an id comparison that ignores case. For "LOJA1=123;false", seller id
                    // "123" gives true, "999" gives false, and no seller id keeps false.
                    if (!detalheMkt.Equals("SEM ID", StringComparison.OrdinalIgnoreCase))
                    {
                        if (dadosPedido.MarketplaceOrder != null && dadosPedido.MarketplaceOrder.Length > 0 &&
                        !string.IsNullOrEmpty(dadosPedido.MarketplaceOrder[0].MarketplaceOrder.marketplace_seller_id))
                            retorno = id_marketPlace.Equals(detalheMkt, StringComparison.OrdinalIgnoreCase);
                    }

                }
                else
                    retorno = false;
            }

            return retorno;
        }
        #endregion

        /// <summary>
        /// Builds the same one-element ["access_token=&lt;encoded token&gt;"] list as
        /// ChecarValidadeChaveAcessoAPI, but from the stored key, with no validity check and no
        /// request. ChaveAcesso must already be set.
        /// </summary>
        public static List<string> SetarItens(ConfiguracaoGeral configGeral)
        {
            NameValueCollection sNvc = new NameValueCollection
            {
                { "access_token", configGeral.ChaveAcesso.Access_Token }
            };

            List<string> sParams = new List<string>();
            foreach (string key in sNvc)
            {
                sParams.Add(key + "=" + HttpUtility.UrlEncode(sNvc[key]));
            }

            return sParams;
        }

        /// <summary>
        /// Método que execute o delay do processamento caso atinja o limite de 150 requisições por minuto.
        /// </summary>
        /// <param name="configGeral"></param>
        public static void ChecarLimiteRequisicoes(ConfiguracaoGeral configGeral)
        {
            // Throttling applies only when Empresa.Id is "LORREREN", in any case. Every other
            // company returns at once. A null Id throws.
            if (!configGeral.Empresa.Id.ToUpper().Equals("LORREREN")) return;

            // Window logic: once the counter reaches the limit, the calling thread blocks for a
            // full minute before a new window starts. A window older than a minute is reset
            // without waiting. Otherwise nothing changes. This check never increments the counter
            // itself.
            TimeSpan janela = DateTime.Now - InicioRequisicoes;
            if (ContadorRequisicoes >= LimiteRequisicoes || janela.TotalMinutes >= 1)
            {
                if (ContadorRequisicoes >= LimiteRequisicoes)
                    Task.Delay(60000).Wait(); // 1 minuto

                InicioRequisicoes = DateTime.Now;
                ContadorRequisicoes = 0;
            }
        }

        /// <summary>
        /// Turns a WebException's response body into a single message line. A body starting with
        /// "&lt;html&gt;", or one that parses to null, yields exWeb.Message. Otherwise the line
        /// contains "Código: n - Nome: name" for 400, 401 or 404, followed by per-field causes, for
        /// example " - Causa Provavel: Produto - Campo: price  - Motivo: &lt;first reason&gt;". An
        /// exception with no Response, or JSON lacking a "code", "name" or "causes" key, throws.
        /// </summary>
        public static string TratarWebException(WebException exWeb)
        {
            StringBuilder sbRetorno = new StringBuilder();
                                             
            // The using disposes the response, so its stream cannot be read again after this
            // method returns.
            using (HttpWebResponse response = (HttpWebResponse)exWeb.Response)
            {
                using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                {
                    string responseData = sr.ReadToEnd();
                    
                    if (responseData.StartsWith("<html>"))
                        return exWeb.Message;
                    
                    if (ConfigDebug.Fl_Debug)
                    {
                        // Each debug call overwrites the same file under the Log folder of the
                        // application base directory, so only the last error body is kept. The
                        // folder must already exist.
                        var slogPath = AppDomain.CurrentDomain.BaseDirectory + @"\Log\JsonError.Json";
                        File.WriteAllText(slogPath, responseData);
                    }

                    // The casts below depend on JavaScriptSerializer materializing nested JSON
                    // objects as Dictionary<string, object> and arrays as ArrayList.
                    Dictionary<string, object> responseDictionary = ObterObjetoJSON<Dictionary<string, object>>(responseData);
                    
                    if (responseDictionary != null)
                    {
                        // A code that is not numeric parses to 0, which skips the "Código" prefix
                        // while the causes are still appended.
                        int.TryParse(responseDictionary["code"].ToString(), out int codRetorno);

                        if (codRetorno == (int) HttpStatusCode.BadRequest || codRetorno == (int) HttpStatusCode.NotFound ||
                            codRetorno == (int) HttpStatusCode.Unauthorized)
                        {
                            sbRetorno.Append($"Código: {codRetorno}");
                            sbRetorno.Append($" - Nome: {responseDictionary["name"]} ");
                        }

                        #region Tratar Causa Provavel

                        // "causes" is handled either as an object keyed by entity here or as a
                        // plain array further down. Only one of the two branches can apply to a
                        // given value.
                        if (responseDictionary["causes"] is Dictionary<string, object> cProv)
                        {
                            if (cProv.Count > 0)
                            {
                                #region Tratar Causa Provavel de Produto

                                if (cProv.ContainsKey("Product"))
                                {
                                    sbRetorno.Append(" - Causa Provavel: Produto");
                                    var provProd = cProv["Product"] as Dictionary<string, object>;

                                    if (provProd.Count > 0)
                                    {
                                        foreach (var itemProvProd in provProd)
                                        {
                                            sbRetorno.Append(" - Campo: " + itemProvProd.Key + " ");
                                            // Each field's value is expected to be an array of
                                            // reasons, and only the first reason is shown.
                                            sbRetorno.Append(" - Motivo: " + ((ArrayList)itemProvProd.Value)[0].ToString());
                                        }
                                    }
                                }
                                #endregion

                                #region Tratar Causa Provavel de Marca
                                if (cProv.ContainsKey("Brand"))
                                {
                                    sbRetorno.Append(" - Causa Provavel: Marca");
                                    var provMarca = cProv["Brand"] as Dictionary<string, object>;

                                    if (provMarca.Count > 0)
                                    {
                                        foreach (var itemProvProd in provMarca)
                                        {
                                            sbRetorno.Append(" - Campo: " + itemProvProd.Key + " ");
                                            // Brand causes are formatted the same way as product
                                            // causes.
                                            sbRetorno.Append(" - Motivo: " + ((ArrayList)itemProvProd.Value)[0].ToString());
                                        }
                                    }
                                }
                                #endregion

                                #region Tratar Causa Provavel de Variação
                                if (cProv.ContainsKey("Variant"))
                                {
                                    sbRetorno.Append(" - Causa Provavel: Variacao");
                                    var provVar = cProv["Variant"] as Dictionary<string, object>;

                                    if (provVar.Count > 0)
                                    {
                                        foreach (var itemProvProd in provVar)
                                        {
                                            sbRetorno.Append(" - Campo: " + itemProvProd.Key + " ");
                                            // Variant causes follow the same per-field format,
                                            // with only the first reason kept.
                                            sbRetorno.Append(" - Motivo: " + ((ArrayList)itemProvProd.Value)[0].ToString());
                                        }
                                    }
                                }
                                #endregion
                            }
                        }
                        #endregion

                        #region Tratar Causas prováveis - Array

                        var arrayProv = (responseDictionary["causes"]) as ArrayList;

                        if (arrayProv != null)
                        {
                            if (arrayProv.Count > 0)
                            {
                                sbRetorno.Append(" - Causas Provaveis: ");

                                foreach (var item in arrayProv)
                                {
                                    // Array causes are appended as-is, each followed by a space.
                                    sbRetorno.Append($"{item} ");
                                }
                            }
                        }
                        #endregion

                        // This can be an empty string when the code is outside 400, 401 and 404
                        // and there are no causes.
                        return sbRetorno.ToString();
                    }
                    else
                        return exWeb.Message;
                }
            }
        }
    }
}
