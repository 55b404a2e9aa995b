/*
 * Wraps an online store's REST orders API for the integration. It lists orders by status and page,
 * fetches one complete order, changes an order's status or customer note, checks for and posts
 * invoice data, and lists order statuses. Every request starts from credential parameters. These
 * come either from Geral.ChecarValidadeChaveAcessoAPI or from an inline check that renews
 * configGeral.ChaveAcesso in place, so later calls reuse the renewed key. Response bodies are read
 * as text and parsed with Geral.ObterObjetoJSON, and PUT/POST answers are judged by their JSON
 * "code" field. Results and failures go to the integration log table through RegistrarLog, and
 * most failures also go to gravadorLog and the OnLog event.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Net;
using System.Web;
using TrayIntegracao.Modelo;
using TrayIntegracao.Modelo.DTO;
using TrayIntegracao.Modelo.JSON;
using TrayIntegracao.Repositorio;
using TrayIntegracao.Repositorio.Repositorios;
using System.Xml.Linq;
using Newtonsoft.Json;

namespace TrayIntegracao.WebService
{
    /// <summary>
    /// Methods here read configGeral.ChaveAcesso and may replace it, so a key renewed by one call
    /// stays on that configuration object for the next call.
    /// </summary>
    public class ComunicacaoWebServicePedidos : ComunicacaoWebServiceBase
    {
        /// <summary>
        /// Holds the same object that the constructor hands to the base class. The methods use
        /// configGeral, and this field is passed to the log repository.
        /// </summary>
        public ConfiguracaoGeral config;
        /// <summary>
        /// Database settings, used here only to build the log repository.
        /// </summary>
        public Banco configBanco;
        /// <summary>
        /// Text logger. In most error paths, the string returned by GravarLog is the one raised
        /// through OnLog.
        /// </summary>
        private GravadorLog gravadorLog;
        /// <summary>
        /// Destination of every RegistrarLog call.
        /// </summary>
        private readonly RepositorioLogIntegracao repLog;

        /// <summary>
        /// Raised with log messages for subscribers. Each call site uses ?.Invoke, so having no
        /// subscriber is allowed.
        /// </summary>
        public event AcaoLog OnLog;
        /// <summary>
        /// repLog is built last because it needs both configBanco and config, which are assigned
        /// just before it.
        /// </summary>
        public ComunicacaoWebServicePedidos(ConfiguracaoGeral configGeral, Banco _configBanco) : base(configGeral)
        {
            config = configGeral;
            configBanco = _configBanco;
            gravadorLog = new GravadorLog();
            repLog = new RepositorioLogIntegracao(configBanco, config);
        }

        /// <summary>
        /// Returns one page of orders with the given status, sorted by descending id and optionally
        /// limited by the configured date range. It returns null when the response is a success
        /// other than 200. Every failure is logged under table "Order" and then thrown again.
        /// </summary>
        public ObjPedidos ObterPedidosNovo(int pagina, string status)
        {
            bool isErroAmigavel = false;
            try
            {
                //obtendo o access token atual para poder acessar os dados da loja no cliente
                List<string> plCredencial = Geral.ChecarValidadeChaveAcessoAPI(configGeral);
                // The status is URL-encoded and appended to whatever parameter list the helper
                // returns, so the token parameters come first in the query string.
                plCredencial.Add("status" + "=" + System.Web.HttpUtility.UrlEncode(status));
                // MinValue and MaxValue stand for "no bound". The modified filter is sent only
                // when both of them have been replaced.
                DateTime dataInicial = DateTime.MinValue;
                DateTime dataFinal = DateTime.MaxValue;
                if (configGeral.ConfigPedido.DataFinal != DateTime.MinValue && configGeral.ConfigPedido.DataFinal != DateTime.MaxValue)
                    dataInicial = configGeral.ConfigPedido.DataInicial;
                // The end date is moved forward one day, so orders changed during the configured
                // last day are still inside the range.
                if (configGeral.ConfigPedido.DataFinal != DateTime.MinValue && configGeral.ConfigPedido.DataFinal != DateTime.MaxValue && configGeral.ConfigPedido.DataFinal != Convert.ToDateTime("31/12/9999"))
                    dataFinal = configGeral.ConfigPedido.DataFinal.AddDays(1);
                if (dataInicial != DateTime.MinValue && dataFinal != DateTime.MaxValue)
                {
                    // Sends one parameter of the form "start, end" in yyyy-MM-dd.
                    // HttpUtility.UrlEncode turns the comma into %2c and the space into '+'.
                    plCredencial.Add("modified" + "=" + System.Web.HttpUtility.UrlEncode(dataInicial.ToString("yyyy-MM-dd") + ", " + dataFinal.ToString("yyyy-MM-dd")));
                }
                // A page of 1 or less sends no page parameter.
                if (pagina > 1)
                    plCredencial.Add("page" + "=" + System.Web.HttpUtility.UrlEncode(pagina.ToString()));

                // Newest ids come first, so page 1 always holds the most recent matching orders.
                plCredencial.Add("sort" + "=" + System.Web.HttpUtility.UrlEncode("id_desc"));
                //obtendo os pedidos
                string parametros = string.Join("&", plCredencial.ToArray());


                string urlGetPedidos = configGeral.URLApi + "/orders?" + parametros;

                WebRequest webRequestPedidos = WebRequest.Create(urlGetPedidos);
                webRequestPedidos.Credentials = CredentialCache.DefaultCredentials;
                // GetResponse throws a WebException for HTTP error statuses, so the check below
                // only separates 200 from other success codes.
                WebResponse webResponsePedidos = webRequestPedidos.GetResponse();
                if (((HttpWebResponse)webResponsePedidos).StatusCode == HttpStatusCode.OK)
                {
                    //pegando os pedidos
                    Stream dataStreamDadosPedidos = webResponsePedidos.GetResponseStream();
                    StreamReader readerPedidos = new StreamReader(dataStreamDadosPedidos);
                    string pedidos = readerPedidos.ReadToEnd();
                    readerPedidos.Close();
                    webResponsePedidos.Close();
                    // The raw JSON page is stored as the log text, keyed by "page|status". For
                    // example, page 2 with status "S" gives "2|S".
                    LogIntegracao logWS = new LogIntegracao()
                    {
                        Observacoes = pedidos,
                        Chave = string.Format("{0}|{1}", pagina, status),
                        Operacao = EnumTipoOperacao.Consulta,
                        Tabela = "Pedidos"
                    };
                    RegistrarLog(logWS);
                    ObjPedidos objPedidos = Geral.ObterObjetoJSON<ObjPedidos>(pedidos);

                    return objPedidos;
                }
                // A non-200 success status returns null without writing any log.
                return null;
            }
            catch (WebException wex)
            {
                string msgRetorno = string.Empty;

                // When the server did answer, TratarWebException supplies the detail from the
                // response. Without a response (timeout, name resolution), only the exception
                // message is available.
                if (wex.Response != null)
                    msgRetorno = Geral.TratarWebException(wex);
                else
                    msgRetorno = wex.Message;

                var log = new LogIntegracao
                {
                    Tabela = "Order",
                    Operacao = EnumTipoOperacao.Consulta,
                    Chave = String.Empty,
                    Observacoes = "Erro ao obter Pedidos da Plataforma: " + msgRetorno
                };
                RegistrarLog(log);
                isErroAmigavel = true;
                // Throws a plain Exception that carries only the message text, so callers no
                // longer see the WebException type or the HTTP status.
                throw new Exception(msgRetorno);
            }
            catch (Exception e)
            {
                if (isErroAmigavel)
                    throw e;
                else
                {
                    // Other failures, such as a parse error, are logged with the same prefix and
                    // thrown again.
                    string erroRetorno = "Erro ao obter Pedidos da Plataforma: " + e.Message;
                    var log = new LogIntegracao
                    {
                        Tabela = "Order",
                        Operacao = EnumTipoOperacao.Consulta,
                        Chave = String.Empty,
                        Observacoes = erroRetorno
                    };
                    RegistrarLog(log);
                    throw e;
                }
            }
        }
        /// <summary>
        /// Fetches one order through /orders/{id}/complete and returns its inner Order. As a side
        /// effect, it stores the raw JSON and an XML rendering in the static Configuracoes fields.
        /// A WebException is logged and thrown again. Any other failure is logged and returns null.
        /// </summary>
        public Order ObterDadosPedido(string _idPedido)
        {
            bool isErroAmigavel = false;
            try
            {
                //obtendo o access token atual para poder acessar os dados da loja no cliente
                List<string> plCredencial = Geral.ChecarValidadeChaveAcessoAPI(configGeral);                

                // The order id is placed in the URL path without encoding, so it must already be a
                // plain id.
                string parametros = string.Join("&", plCredencial.ToArray());

                //obtendo o pedido e seus dados
                string urlGetLoja = configGeral.URLApi + "/orders/" + _idPedido + "/complete?" + parametros;

                WebRequest webRequestLoja = WebRequest.Create(urlGetLoja);
                webRequestLoja.Credentials = CredentialCache.DefaultCredentials;
                WebResponse webResponseLoja = webRequestLoja.GetResponse();
                // A non-200 success status falls through to return null and leaves the
                // Configuracoes fields untouched.
                if (((HttpWebResponse)webResponseLoja).StatusCode == HttpStatusCode.OK)
                {
                    //pegando o pedido
                    Stream dataStreamLoja = webResponseLoja.GetResponseStream();
                    StreamReader readerLoja = new StreamReader(dataStreamLoja);
                    string loja = readerLoja.ReadToEnd();
                    readerLoja.Close();
                    webResponseLoja.Close();
                    ObjDadosPedido objPedido = Geral.ObterObjetoJSON<ObjDadosPedido>(loja);
                    // Both static fields are cleared before the null check, so a body that does
                    // not parse leaves them empty rather than holding the previous order's data.
                    Configuracoes.JsonPedido = string.Empty;
                    Configuracoes.JsonPedidoOriginal = string.Empty;

                    if (objPedido != null)
                    {
                        Configuracoes.JsonPedidoOriginal = loja;
                        // DeserializeXNode wraps the JSON under a "Root" element. If the JSON
                        // cannot be mapped to XML, it throws. The general handler then returns
                        // null, and JsonPedidoOriginal is already set while JsonPedido stays
                        // empty.
                        XDocument doc = JsonConvert.DeserializeXNode(loja, "Root");

                        Configuracoes.JsonPedido = doc.ToString();

                        // May return null when the parsed object has no Order member.
                        return objPedido.Order;
                    }
                }

                return null;
            }
            catch (WebException wex)
            {
                string msgRetorno = string.Empty;

                // The same prefix is used whether or not a response body exists. Only the detail
                // source differs.
                if (wex.Response != null)
                    msgRetorno = "Erro ao obter dados do Pedido na Plataforma: " + Geral.TratarWebException(wex);
                else
                    msgRetorno = "Erro ao obter dados do Pedido na Plataforma: " + wex.Message;


                var log = new LogIntegracao
                {
                    Tabela = "Order",
                    Operacao = EnumTipoOperacao.Consulta,
                    Chave = _idPedido,
                    Observacoes = msgRetorno
                };
                // This failure is recorded three ways: the database log, the text log and the
                // OnLog event.
                RegistrarLog(log);
                gravadorLog.GravarLog(msgRetorno);
                OnLog?.Invoke(msgRetorno);
                isErroAmigavel = true;
                // Throws the original WebException, so callers still see its status and response.
                throw wex;
            }
            catch (Exception e)
            {
                if (isErroAmigavel)
                    throw e;
                else
                {
                    // Unlike the WebException path, this path does not throw again. The caller
                    // receives null.
                    string erroRetorno = "Erro ao obter dados do pedido: " + e.Message;

                    gravadorLog.GravarLog(erroRetorno);
                    OnLog?.Invoke(erroRetorno);
                    var log = new LogIntegracao
                    {
                        Tabela = "Order",
                        Operacao = EnumTipoOperacao.Consulta,
                        Chave = _idPedido,
                        Observacoes = erroRetorno
                    };
                    RegistrarLog(log);
                    gravadorLog.GravarLog(erroRetorno);
                    OnLog?.Invoke(erroRetorno);

                    return null;
                }
            }

        }
        /// <summary>
        /// Sends a PUT that sets the order's status_id to codStatusPedImp. The outcome is logged
        /// and nothing is returned. Only a WebException without a response reaches the caller.
        /// </summary>
        public void AtualizarStatusPedidoSite(Order _dadosPedido, int codStatusPedImp)
        {
            bool isErroAmigavel = false;
            try
            {
                //verificar se o access token é válido
                EnumTipoGeracaoChaveAcesso gerarNovaChave = EnumTipoGeracaoChaveAcesso.Valida;
                // Picks the key action. A missing key or empty token means generate a new one. An
                // expired access token with a still-valid refresh token means refresh. Both
                // expired means generate. Otherwise the current token is used as is.
                if (configGeral.ChaveAcesso == null || string.IsNullOrEmpty(configGeral.ChaveAcesso.Access_Token))
                    gerarNovaChave = EnumTipoGeracaoChaveAcesso.Gerar;
                else
                {
                    // For example, if the access token expired at 10:00, the refresh token expires
                    // tomorrow and the time is now 10:05, this selects Atualizar.
                    if (configGeral.ChaveAcesso.Date_Expiration_Access_Token < DateTime.Now) //expirando a chave neste instante
                    {
                        if (configGeral.ChaveAcesso.Date_Expiration_Refresh_Token > DateTime.Now) //a chave refresh ainda é válida, sendo assim vou atualizar apenas a access chave, sem trocar as duas
                            gerarNovaChave = EnumTipoGeracaoChaveAcesso.Atualizar;
                        else
                            gerarNovaChave = EnumTipoGeracaoChaveAcesso.Gerar;
                    }
                }

                //faz a ação antes de consultar de fato
                switch (gerarNovaChave)
                {
                    case EnumTipoGeracaoChaveAcesso.Atualizar:
                        //pego o mesmo refresh acess, porém, gero um novo acess token
                        configGeral.ChaveAcesso = Geral.AtualizarChaveAcessoAPI(configGeral);
                        break;
                    case EnumTipoGeracaoChaveAcesso.Gerar:
                        // The result replaces configGeral.ChaveAcesso, so the token read just
                        // below and by later calls is the new one.
                        configGeral.ChaveAcesso = Geral.GerarChaveAcessoAPI(configGeral);
                        break;
                }

                //faz a requisição para atualizar informações no pedido
                var postData = new NameValueCollection
                {
                    { "access_token", configGeral.ChaveAcesso.Access_Token }
                };

                // The token is the only query parameter. The loop produces "access_token="
                // followed by the URL-encoded token.
                List<string> plCredencial = new List<string>();

                foreach (string key in postData)
                    plCredencial.Add(key + "=" + System.Web.HttpUtility.UrlEncode(postData[key]));

                string parametros = string.Join("&", plCredencial.ToArray());

                // The order id is appended to the path unencoded.
                string url = configGeral.URLApi + "/orders/" + _dadosPedido.id + "?" + parametros;
                // The status is sent as a JSON string. For example, 5 gives {"Order":
                // {"status_id": "5"}}.
                string patchBody = "{ \"Order\": {\"status_id\": \"" + codStatusPedImp.ToString() + "\" }}";
                WebRequest webRequest = WebRequest.Create(url);
                webRequest.Credentials = CredentialCache.DefaultCredentials;
                webRequest.Method = "PUT";
                webRequest.ContentType = "application/json";
                // The request body must be written and its stream closed before GetResponse is
                // called.
                var writer = new StreamWriter(webRequest.GetRequestStream());
                writer.Write(patchBody);
                writer.Close();

                var reader = new StreamReader(webRequest.GetResponse().GetResponseStream());
                string result = reader.ReadToEnd();
                reader.Close();
                webRequest.GetResponse().Close();

                // Only the "code" field of the JSON answer decides the outcome. A body without
                // "code" logs nothing at all.
                Dictionary<string, object> objRetorno = Geral.ObterObjetoJSON<Dictionary<string, object>>(result);

                if (objRetorno != null)
                {
                    if (objRetorno.ContainsKey("code"))
                    {
                        int codRetorno = 0;

                        // A code that is not numeric leaves codRetorno at 0 and is treated as a
                        // failure.
                        int.TryParse(objRetorno["code"].ToString(), out codRetorno);

                        if (codRetorno != (int) HttpStatusCode.OK)
                        {
                            string codRetornoStatus = objRetorno["code"].ToString();
                            // Requires a "message" key. If it is missing, a KeyNotFoundException
                            // goes to the general handler below.
                            string msgRetornoStatus = objRetorno["message"].ToString();
                            string msgLog = "Erro ao atualizar Status do Pedido Site No: " + _dadosPedido.id + " na Loja Virtual. Status: " + codRetornoStatus + "-Mensagem: " + msgRetornoStatus;
                            // GravarLog returns the text that is then raised through OnLog.
                            string msgRetorno = gravadorLog.GravarLog(msgLog);

                            var log = new LogIntegracao()
                            {
                                Operacao = EnumTipoOperacao.Alteracao,
                                Tabela = "Order",
                                Chave = _dadosPedido.id,
                                Observacoes = msgLog
                            };
                            RegistrarLog(log);

                            OnLog?.Invoke(msgRetorno);
                        }


                        // The "current status" in this log text is taken from
                        // configGeral.ConfigPedido.CodStatusPedImp, and the previous status comes
                        // from the order object passed in.
                        if (codRetorno == (int) HttpStatusCode.OK)
                        {
                            var log = new LogIntegracao()
                            {
                                Operacao = EnumTipoOperacao.Alteracao,
                                Tabela = "Order",
                                Chave = _dadosPedido.id,
                                Observacoes = "Atualização de status do pedido Site No " + _dadosPedido.id + " na loja virtual. " +
                                $" - Status Anterior: {_dadosPedido.status} - Status Atual: {configGeral.ConfigPedido.CodStatusPedImp}"
                            };
                            RegistrarLog(log);
                        }
                    }
                }
            }
            catch (WebException wex)
            {
                // With a server response, the detail is logged and the exception is swallowed.
                // Without a response, the WebException is thrown again to the caller.
                if (wex.Response != null)
                {
                    string msgLog = "Erro ao atualizar Status do Pedido na Loja Virtual. Pedido Tray No: " + _dadosPedido.id + " - " + Geral.TratarWebException(wex);
                    string msgRetorno = gravadorLog.GravarLog(msgLog);
                    OnLog?.Invoke(msgRetorno);
                    var log = new LogIntegracao()
                    {
                        Operacao = EnumTipoOperacao.Alteracao,
                        Tabela = "Order",
                        Chave = _dadosPedido.id,
                        Observacoes = msgLog
                    };
                    RegistrarLog(log);
                    isErroAmigavel = true;
                }
                else
                    throw wex;
            }
            catch (Exception e)
            {
                // Other failures, such as a missing "message" key, are logged and not thrown
                // again.
                if (!isErroAmigavel)
                {
                    string msgLog = "Erro ao atualizar Status do pedido " + _dadosPedido.id + " na Loja Virtual: " + e.Message;
                    string msgRetorno = gravadorLog.GravarLog(msgLog);
                    var log = new LogIntegracao()
                    {
                        Operacao = EnumTipoOperacao.Alteracao,
                        Tabela = "Order",
                        Chave = _dadosPedido.id,
                        Observacoes = msgLog
                    };
                    RegistrarLog(log);
                    OnLog?.Invoke(msgRetorno);
                }

            }
        }

        /// <summary>
        /// Performs the same status PUT for an order given only by id. It returns true only when
        /// the JSON answer holds code 200. Every failure except a WebException without a response
        /// is logged and returns false.
        /// </summary>
        public bool AtualizarStatusPedidoSite(int _codstatus, string _idPedido)
        {
            // Stays false unless a code of 200 is found, so every early or error exit reports
            // failure.
            bool result = false;
            try
            {
                //verificar se o access token é válido
                EnumTipoGeracaoChaveAcesso gerarNovaChave = EnumTipoGeracaoChaveAcesso.Valida;
                // Same key check as in the other overload. It may replace configGeral.ChaveAcesso
                // before the request.
                if (configGeral.ChaveAcesso == null || string.IsNullOrEmpty(configGeral.ChaveAcesso.Access_Token))
                    gerarNovaChave = EnumTipoGeracaoChaveAcesso.Gerar;
                else
                {
                    if (configGeral.ChaveAcesso.Date_Expiration_Access_Token < DateTime.Now) //expirando a chave neste instante
                    {
                        if (configGeral.ChaveAcesso.Date_Expiration_Refresh_Token > DateTime.Now) //a chave refresh ainda é válida, sendo assim vou atualizar apenas a access chave, sem trocar as duas
                            gerarNovaChave = EnumTipoGeracaoChaveAcesso.Atualizar;
                        else
                            gerarNovaChave = EnumTipoGeracaoChaveAcesso.Gerar;
                    }
                }

                //faz a ação antes de consultar de fato
                switch (gerarNovaChave)
                {
                    case EnumTipoGeracaoChaveAcesso.Atualizar:
                        //pego o mesmo refresh acess, porém, gero um novo acess token
                        configGeral.ChaveAcesso = Geral.AtualizarChaveAcessoAPI(configGeral);
                        break;
                    case EnumTipoGeracaoChaveAcesso.Gerar:
                        configGeral.ChaveAcesso = Geral.GerarChaveAcessoAPI(configGeral);
                        break;
                }

                //faz a requisição para atualizar informações no pedido
                var postData = new NameValueCollection
                {
                    { "access_token", configGeral.ChaveAcesso.Access_Token }
                };

                List<string> plCredencial = new List<string>();

                foreach (string key in postData)
                    plCredencial.Add(key + "=" + System.Web.HttpUtility.UrlEncode(postData[key]));

                string parametros = string.Join("&", plCredencial.ToArray());

                // The id is used in the path as given, without trimming or encoding.
                string url = configGeral.URLApi + "/orders/" + _idPedido + "?" + parametros;
                string patchBody = "{ \"Order\": {\"status_id\": \"" + _codstatus.ToString() + "\" }}";
                WebRequest webRequest = WebRequest.Create(url);
                webRequest.Credentials = CredentialCache.DefaultCredentials;
                webRequest.Method = "PUT";
                webRequest.ContentType = "application/json";
                var writer = new StreamWriter(webRequest.GetRequestStream());
                writer.Write(patchBody);
                writer.Close();

                var reader = new StreamReader(webRequest.GetResponse().GetResponseStream());
                string resultadoRetorno = reader.ReadToEnd();
                reader.Close();
                webRequest.GetResponse().Close();

                // A null parse result takes the else branch below, which logs an unidentified
                // problem.
                Dictionary<string, object> objRetorno = Geral.ObterObjetoJSON<Dictionary<string, object>>(resultadoRetorno);

                if (objRetorno != null)
                {
                    if (objRetorno.ContainsKey("code"))
                    {
                        int codRetorno = 0;

                        int.TryParse(objRetorno["code"].ToString(), out codRetorno);

                        // A non-200 code is logged to the text log, the database log and OnLog,
                        // and the method returns false.
                        if (codRetorno != (int) HttpStatusCode.OK)
                        {
                            string codRetornoStatus = objRetorno["code"].ToString();
                            string msgRetornoStatus = objRetorno["message"].ToString();
                            string msgLog = "Erro ao atualizar Status do Pedido na Loja Virtual. Pedido Tray No: " + _idPedido + ". Status: " + codRetornoStatus + "-Mensagem: " + msgRetornoStatus;
                            string msgRetorno = gravadorLog.GravarLog(msgLog);

                            var log = new LogIntegracao()
                            {
                                Operacao = EnumTipoOperacao.Alteracao,
                                Tabela = "Order",
                                Chave = _idPedido,
                                Observacoes = msgLog
                            };
                            RegistrarLog(log);

                            OnLog?.Invoke(msgRetorno);
                        }

                        // A JSON answer without a "code" key also leaves the result false, and no
                        // log is written.
                        if (codRetorno == (int) HttpStatusCode.OK)
                            result = true;
                    }
                }
                else
                {
                    var log = new LogIntegracao()
                    {
                        Operacao = EnumTipoOperacao.Alteracao,
                        Tabela = "Order",
                        Chave = _idPedido,
                        Observacoes = "Problema não identificado na atualização de status do Pedido Tray: " + _idPedido + " no site"
                    };
                    RegistrarLog(log);
                }

                return result;
            }
            catch (WebException wex)
            {
                // When the server answered, the detail is logged and the method returns false. A
                // network failure without a response is thrown again.
                if (wex.Response != null)
                {
                    string msgLog = "Erro ao atualizar Status do Pedido na Loja Virtual. Pedido Tray No: " + _idPedido + " - " + Geral.TratarWebException(wex);
                    string msgRetorno = gravadorLog.GravarLog(msgLog);
                    OnLog?.Invoke(msgRetorno);
                    var log = new LogIntegracao()
                    {
                        Operacao = EnumTipoOperacao.Alteracao,
                        Tabela = "Order",
                        Chave = _idPedido,
                        Observacoes = msgLog
                    };
                    RegistrarLog(log);
                    return result;
                }
                throw wex;
            }
            catch (Exception e)
            {
                // Other failures, including a missing "message" key or a parse error, are logged
                // and return false.
                string msgLog = "Erro ao atualizar Status do pedido na Loja Virtual: Pedido Tray No: " + _idPedido + ": " + e.Message;
                string msgRetorno = gravadorLog.GravarLog(msgLog);
                var log = new LogIntegracao()
                {
                    Operacao = EnumTipoOperacao.Alteracao,
                    Tabela = "Order",
                    Chave = _idPedido,
                    Observacoes = msgLog
                };
                RegistrarLog(log);
                OnLog?.Invoke(msgRetorno);
                return result;
            }
        }

        /// <summary>
        /// Replaces the order's customer_note with the existing note plus the entity code and the
        /// local order number. Only a non-200 code or an exception is logged. Success writes
        /// nothing, and no exception reaches the caller.
        /// </summary>
        public void AtualizarNumPedidoIxviniaNaTray(Order _order, int _numPedidoIxvinia, string _codEntidade)
        {
            try
            {
                //verificar se o access token é válido
                EnumTipoGeracaoChaveAcesso gerarNovaChave = EnumTipoGeracaoChaveAcesso.Valida;
                // Same key check and renewal as in the status methods, done before building the
                // request.
                if (configGeral.ChaveAcesso == null || string.IsNullOrEmpty(configGeral.ChaveAcesso.Access_Token))
                    gerarNovaChave = EnumTipoGeracaoChaveAcesso.Gerar;
                else
                {
                    if (configGeral.ChaveAcesso.Date_Expiration_Access_Token < DateTime.Now) //expirando a chave neste instante
                    {
                        if (configGeral.ChaveAcesso.Date_Expiration_Refresh_Token > DateTime.Now) //a chave refresh ainda é válida, sendo assim vou atualizar apenas a access chave, sem trocar as duas
                            gerarNovaChave = EnumTipoGeracaoChaveAcesso.Atualizar;
                        else
                            gerarNovaChave = EnumTipoGeracaoChaveAcesso.Gerar;
                    }
                }

                //faz a ação antes de consultar de fato
                switch (gerarNovaChave)
                {
                    case EnumTipoGeracaoChaveAcesso.Atualizar:
                        //pego o mesmo refresh acess, porém, gero um novo acess token
                        configGeral.ChaveAcesso = Geral.AtualizarChaveAcessoAPI(configGeral);
                        break;
                    case EnumTipoGeracaoChaveAcesso.Gerar:
                        configGeral.ChaveAcesso = Geral.GerarChaveAcessoAPI(configGeral);
                        break;
                }

                //faz a requisição para atualizar informações no pedido
                var postData = new NameValueCollection
                {
                    { "access_token", configGeral.ChaveAcesso.Access_Token }
                };

                // The text is built from the note in _order. For example, note "abc", entity "E1"
                // and number 42 give "abc - E1 - Pedido IXVINIA 42". An order whose note already
                // carries this suffix gets a second one. A null note makes the text start with " -
                // ".
                string novaObservacaoPedido = $"{_order.customer_note} - {_codEntidade} - Pedido IXVINIA {_numPedidoIxvinia}";

                List<string> plCredencial = new List<string>();

                foreach (string key in postData)
                    plCredencial.Add(key + "=" + System.Web.HttpUtility.UrlEncode(postData[key]));

                string parametros = string.Join("&", plCredencial.ToArray());

                string url = configGeral.URLApi + "/orders/" + _order.id + "?" + parametros;
                // JsonConvert.ToString quotes and escapes the note, so quotes or line breaks
                // already in customer_note still give valid JSON.
                string patchBody = "{ \"Order\": {\"customer_note\": " + JsonConvert.ToString(novaObservacaoPedido) + " }}";
                WebRequest webRequest = WebRequest.Create(url);
                webRequest.Credentials = CredentialCache.DefaultCredentials;
                webRequest.Method = "PUT";
                webRequest.ContentType = "application/json";
                var writer = new StreamWriter(webRequest.GetRequestStream());
                writer.Write(patchBody);
                writer.Close();

                var reader = new StreamReader(webRequest.GetResponse().GetResponseStream());
                string resultadoRetorno = reader.ReadToEnd();
                reader.Close();
                webRequest.GetResponse().Close();

                Dictionary<string, object> objRetorno = Geral.ObterObjetoJSON<Dictionary<string, object>>(resultadoRetorno);

                if (objRetorno != null)
                {
                    if (objRetorno.ContainsKey("code"))
                    {
                        int codRetornoHTTP = 0;

                        int.TryParse(objRetorno["code"].ToString(), out codRetornoHTTP);

                        // Only a non-200 code is logged. A JSON answer without "code" is ignored.
                        if (codRetornoHTTP != (int) HttpStatusCode.OK)
                        {
                            string codRetornoStatus = objRetorno["code"].ToString();
                            string msgRetornoStatus = objRetorno["message"].ToString();
                            string msgLog = "Erro ao informar Número do Pedido IXVINIA na Loja Virtual. Pedido Tray: " + _order.id + ". Status: " + codRetornoStatus + "-Mensagem: " + msgRetornoStatus;
                            string msgRetorno = gravadorLog.GravarLog(msgLog);

                            var log = new LogIntegracao()
                            {
                                Operacao = EnumTipoOperacao.Alteracao,
                                Tabela = "Order",
                                Chave = _order.id,
                                Observacoes = msgLog
                            };
                            RegistrarLog(log);

                            OnLog?.Invoke(msgRetorno);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Every exception, WebException included, ends here. It is logged under table
                // "PedidosLojaVirtual", the message text speaks of a status update, and nothing is
                // thrown again.
                string msgLog = "Erro ao atualizar Status do pedido na Loja Virtual. Pedido Tray: " + _order.id + ": " + e.Message;
                string msgRetorno = gravadorLog.GravarLog(msgLog);
                var log = new LogIntegracao()
                {
                    Operacao = EnumTipoOperacao.Alteracao,
                    Tabela = "PedidosLojaVirtual",
                    Chave = _order.id,
                    Observacoes = msgLog
                };
                RegistrarLog(log);
                OnLog?.Invoke(msgRetorno);
            }
        }

        /// <summary>
        /// Reports whether the order already has invoices as a code string. "100" means at least
        /// one invoice exists. "101" means none exist or the API answered 404. "102" means a
        /// non-200 success or any other error.
        /// </summary>
        public string ChecarExistenciaDadosNota(NotaFiscalEletronica nota)
        {
            try
            {
                //verificar se o access token é válido
                EnumTipoGeracaoChaveAcesso gerarNovaChave = EnumTipoGeracaoChaveAcesso.Valida;
                // Same key check and renewal as the other write methods, even though this call
                // only reads.
                if (configGeral.ChaveAcesso == null || string.IsNullOrEmpty(configGeral.ChaveAcesso.Access_Token))
                    gerarNovaChave = EnumTipoGeracaoChaveAcesso.Gerar;
                else
                {
                    if (configGeral.ChaveAcesso.Date_Expiration_Access_Token < DateTime.Now) //expirando a chave neste instante
                    {
                        if (configGeral.ChaveAcesso.Date_Expiration_Refresh_Token > DateTime.Now) //a chave refresh ainda é válida, sendo assim vou atualizar apenas a access chave, sem trocar as duas
                            gerarNovaChave = EnumTipoGeracaoChaveAcesso.Atualizar;
                        else
                            gerarNovaChave = EnumTipoGeracaoChaveAcesso.Gerar;
                    }
                }

                //faz a ação antes de consultar de fato
                switch (gerarNovaChave)
                {
                    case EnumTipoGeracaoChaveAcesso.Atualizar:
                        //pego o mesmo refresh acess, porém, gero um novo acess token
                        configGeral.ChaveAcesso = Geral.AtualizarChaveAcessoAPI(configGeral);
                        break;
                    case EnumTipoGeracaoChaveAcesso.Gerar:
                        configGeral.ChaveAcesso = Geral.GerarChaveAcessoAPI(configGeral);
                        break;
                }

                //faz a requisição pelas notas existentes no pedido
                var postData = new NameValueCollection
                {
                    { "access_token", configGeral.ChaveAcesso.Access_Token }
                };

                List<string> plCredencial = new List<string>();

                foreach (string key in postData)
                    plCredencial.Add(key + "=" + System.Web.HttpUtility.UrlEncode(postData[key]));

                string parametros = string.Join("&", plCredencial.ToArray());

                // Queries /orders/{Pedido_Id}/invoices/ with Pedido_Id used untrimmed.
                string url = configGeral.URLApi + "/orders/" + nota.Pedido_Id + "/invoices/?" + parametros;

                WebRequest webRequest = WebRequest.Create(url);
                webRequest.Credentials = CredentialCache.DefaultCredentials;

                WebResponse webResponse = webRequest.GetResponse();

                // Error statuses arrive as a WebException in the catch below. This check only sees
                // success codes other than 200.
                if (((HttpWebResponse)webResponse).StatusCode != HttpStatusCode.OK)
                {
                    return "102";
                }

                Stream dataStream = webResponse.GetResponseStream();
                StreamReader reader = new StreamReader(dataStream);
                string retorno = reader.ReadToEnd();

                reader.Close();
                webResponse.Close();

                ObjDadosNotas objNota = Geral.ObterObjetoJSON<ObjDadosNotas>(retorno);

                if (objNota != null)
                {
                    // If OrderInvoices is null, accessing Length throws. The catch then finds no
                    // "(404)" in the message and returns "102".
                    if (objNota.OrderInvoices.Length > 0)
                    {
                        return "100";
                    }
                }

                // Reached when parsing gives null or an empty invoice list.
                return "101";
            }
            catch (Exception e)
            {

                // Relies on the HttpWebRequest error message, which holds the status in
                // parentheses. A 404 is read as "no invoices" and is not logged.
                if (e.Message.Contains("(404)"))
                    return "101";
                else
                {
                    // This path writes to the text log and OnLog only. No database log entry is
                    // made here.
                    string erroRetorno = "Erro ao obter dados da Nota na Tray: " + e.Message;

                    string msgRetorno = gravadorLog.GravarLog(erroRetorno);

                    OnLog?.Invoke(msgRetorno);
                }

                return "102";

            }
        }

        /// <summary>
        /// POSTs the invoice data for an order. On a 201 code, or on a server error whose text
        /// matches a known phrase, it marks the note through repNota so it is not sent again. All
        /// other failures are only logged, except a WebException without a response, which is
        /// thrown again.
        /// </summary>
        public void EnviarDadosNotaTray(NotaFiscalEletronica nota, RepositorioNotaFiscalEletronica repNota)
        {
            try
            {
                //verificar se o access token é válido
                EnumTipoGeracaoChaveAcesso gerarNovaChave = EnumTipoGeracaoChaveAcesso.Valida;
                // Same key check and renewal as the other write methods.
                if (configGeral.ChaveAcesso == null || string.IsNullOrEmpty(configGeral.ChaveAcesso.Access_Token))
                    gerarNovaChave = EnumTipoGeracaoChaveAcesso.Gerar;
                else
                {
                    if (configGeral.ChaveAcesso.Date_Expiration_Access_Token < DateTime.Now) //expirando a chave neste instante
                    {
                        if (configGeral.ChaveAcesso.Date_Expiration_Refresh_Token > DateTime.Now) //a chave refresh ainda é válida, sendo assim vou atualizar apenas a access chave, sem trocar as duas
                            gerarNovaChave = EnumTipoGeracaoChaveAcesso.Atualizar;
                        else
                            gerarNovaChave = EnumTipoGeracaoChaveAcesso.Gerar;
                    }
                }

                //faz a ação antes de consultar de fato
                switch (gerarNovaChave)
                {
                    case EnumTipoGeracaoChaveAcesso.Atualizar:
                        //pego o mesmo refresh acess, porém, gero um novo acess token
                        configGeral.ChaveAcesso = Geral.AtualizarChaveAcessoAPI(configGeral);
                        break;
                    case EnumTipoGeracaoChaveAcesso.Gerar:
                        configGeral.ChaveAcesso = Geral.GerarChaveAcessoAPI(configGeral);
                        break;
                }

                //faz a requisição para inserir os dados da nota no pedido
                var postData = new NameValueCollection
                {
                    { "access_token", configGeral.ChaveAcesso.Access_Token }
                };

                List<string> plCredencial = new List<string>();

                foreach (string key in postData)
                    plCredencial.Add(key + "=" + System.Web.HttpUtility.UrlEncode(postData[key]));

                string parametros = string.Join("&", plCredencial.ToArray());

                // Pedido_Id is trimmed here, while the checking method above uses it untrimmed.
                string url = configGeral.URLApi + "/orders/" + nota.Pedido_Id.Trim() + "/invoices/?" + parametros;
                string xmlNota = string.Empty;

                // A null or empty authorized XML is sent as an empty string.
                if (!string.IsNullOrEmpty(nota.XmlNotaAutorizada))
                    xmlNota = nota.XmlNotaAutorizada;

                // The JSON body is built by string concatenation. Field order: issue_date, number,
                // serie, value, key, link, xml_danfe, then an optional ProductCfop array.
                string patchBody = "{";
                patchBody += "\"issue_date\": \"" + nota.DataDocumento.ToString("yyyy-MM-dd") + "\", ";
                patchBody += $"\"number\": \"{nota.NumDocumento}\", ";
                patchBody += "\"serie\":\"" + nota.Serie.Trim() + "\", ";
                // The en-US culture fixes the decimal separator as a dot, whatever the machine
                // culture is. The value is sent as a JSON string.
                patchBody += string.Format(CultureInfo.GetCultureInfo("en-US"), "\"value\":\"{0}\",", nota.ValorTotalNota);
                patchBody += "\"key\":\"" + nota.ChaveAcessoNFe + "\", ";
                patchBody += "\"link\":\"\", ";
                patchBody += "  \"xml_danfe\": \"" + xmlNota + "\"";
                // The ProductCfop array is added only when products exist. If every product lacks
                // IdSite, an empty array "[ ]" is still sent.
                if (nota.ListaProdutos != null && nota.ListaProdutos.Count > 0)
                {
                    patchBody += ",\"ProductCfop\": [";
                    bool isFirstItem = true;

                    foreach (var item in nota.ListaProdutos)
                    {
                        if (!string.IsNullOrEmpty(item.IdSite))
                        {
                            // isFirstItem keeps commas only between objects. The first written
                            // object gets " {", and each later one gets ", {".
                            if (isFirstItem)
                            {
                                patchBody += " {";
                                isFirstItem = false;
                            }
                            else
                                patchBody += ", {";

                            patchBody += "\"product_id\":\"" + item.IdSite.Trim() + "\", ";
                            // Dots are removed from the CFOP. For example, "5.102" becomes "5102".
                            patchBody += "\"cfop\":\"" + item.CFOP.Trim().Replace(".", "") + "\"";

                            patchBody += " }";
                        }
                    }

                    patchBody += " ]";
                }

                patchBody += "}";
                WebRequest webRequest = WebRequest.Create(url);
                webRequest.Credentials = CredentialCache.DefaultCredentials;
                webRequest.Method = "POST";
                webRequest.ContentType = "application/json";
                var writer = new StreamWriter(webRequest.GetRequestStream());
                writer.Write(patchBody);
                writer.Close();

                var reader = new StreamReader(webRequest.GetResponse().GetResponseStream());
                string result = reader.ReadToEnd();
                reader.Close();
                webRequest.GetResponse().Close();

                Dictionary<string, object> objRetorno = Geral.ObterObjetoJSON<Dictionary<string, object>>(result);

                if (objRetorno != null)
                {
                    if (objRetorno.ContainsKey("code"))
                    {
                        int codRetornoHTTP = 0;

                        int.TryParse(objRetorno["code"].ToString(), out codRetornoHTTP);

                        // Success here is 201 Created, not 200. Any other code is logged and the
                        // note stays unmarked, so it can be sent again later.
                        if (codRetornoHTTP != (int) HttpStatusCode.Created)
                        {
                            string msgLog = $"Erro ao registrar Nota Fiscal {nota.NumDocumento} " +
                                                $"do Pedido: {nota.Pedido_Id} na Loja Virtual. " +
                                                $"Status: {objRetorno["code"]} - Mensagem: {objRetorno["message"]}";
                            string msgRetorno = gravadorLog.GravarLog(msgLog);

                            var log = new LogIntegracao()
                            {
                                Operacao = EnumTipoOperacao.Alteracao,
                                Tabela = "Order",
                                Chave = nota.Pedido_Id,
                                Observacoes = msgLog
                            };
                            RegistrarLog(log);

                            OnLog?.Invoke(msgRetorno);
                        }
                        else
                        {
                            // Marking the note happens only on the 201 path or on the matching
                            // error phrases in the WebException handler.
                            repNota.AtualizarStatusTransacaoNota(nota);
                        }
                    }
                }
            }
            catch (WebException wex)
            {
                if (wex.Response != null)
                {
                    bool atualizaStatus = false;
                    string msgLog = $"Erro ao enviar dados da Nota do Pedido Ixvinia No: {nota.CodPedido} - {Geral.TratarWebException(wex)}";

                    // The phrases are searched in the whole message, including the detail from
                    // TratarWebException. A match means the note is marked so it will not be sent
                    // again.
                    if (msgLog.Contains("status cancelado") || 
                        msgLog.Contains("already exist") || 
                        msgLog.Contains("Failed send xml"))
                    {
                        // The suffix is added before logging, so all three log targets show that
                        // the note is being dropped.
                        msgLog += ". Nota não será mais enviada.";
                        atualizaStatus = true;
                    }

                    string msgRetorno = gravadorLog.GravarLog(msgLog);
                    var log = new LogIntegracao
                    {

                        Tabela = "Order",
                        Operacao = EnumTipoOperacao.Alteracao,
                        Chave = nota.Pedido_Id,
                        Observacoes = msgLog
                    };
                    RegistrarLog(log);
                    OnLog?.Invoke(msgRetorno);

                    if (atualizaStatus)
                    {
                        // Runs after logging, so the failure stays recorded even when the note is
                        // marked.
                        repNota.AtualizarStatusTransacaoNota(nota);
                    }
                }
                else
                    throw wex;
            }
            catch (Exception e)
            {

                // Any other failure is logged with the order id as key. The note is not marked and
                // nothing is thrown again.
                string msgLog = "Erro ao registrar dados da nota na Loja Virtual: " + e.Message;
                string msgRetorno = gravadorLog.GravarLog(msgLog);

                var log = new LogIntegracao
                {
                    Tabela = "Order",
                    Operacao = EnumTipoOperacao.Alteracao,
                    Chave = nota.Pedido_Id,
                    Observacoes = msgLog
                };
                RegistrarLog(log);
                //escrevendo o log na tela.
                OnLog?.Invoke(msgRetorno);
            }
        }

        /// <summary>
        /// Returns one page of order statuses, 50 per page. It returns null on a non-200 success
        /// and writes no logs; any exception reaches the caller.
        /// </summary>
        public ObjOrderStatus ObterStatusPed(int pagina)
        {
            try
            {
                int limite = 50;
                //obtendo o access token atual para poder acessar os dados da loja no cliente
                List<string> plCredencial = Geral.ChecarValidadeChaveAcessoAPI(configGeral);
                // The page size is fixed at 50 statuses per request.
                plCredencial.Add("limit" + "=" + System.Web.HttpUtility.UrlEncode(limite.ToString()));
                // A page of 1 or less sends no page parameter, the same as in the order listing.
                if (pagina > 1)
                    plCredencial.Add("page" + "=" + System.Web.HttpUtility.UrlEncode(pagina.ToString()));

                string parametros = string.Join("&", plCredencial.ToArray());

                string url = configGeral.URLApi + "/orders/statuses/?" + parametros;

                WebRequest webRequest = WebRequest.Create(url);
                webRequest.Credentials = CredentialCache.DefaultCredentials;

                WebResponse webResponse = webRequest.GetResponse();

                // Error statuses arrive as a WebException from GetResponse. Only a success other
                // than 200 returns null here.
                if (((HttpWebResponse)webResponse).StatusCode != HttpStatusCode.OK)
                {
                    return null;
                }

                //obtendo o retorno do webservice
                Stream dataStream = webResponse.GetResponseStream();
                StreamReader reader = new StreamReader(dataStream);
                string arrayStatus = reader.ReadToEnd();
                reader.Close();
                webResponse.Close();

                ObjOrderStatus retorno = Geral.ObterObjetoJSON<ObjOrderStatus>(arrayStatus);

                return retorno;
            }
            catch (Exception e)
            {
                // No logging happens in this method. The same exception object goes to the caller.
                throw e;
            }
        }

        /// <summary>
        /// Completes and stores one integration log entry. It adds the platform code and the
        /// current time, so callers set only table, operation, key and text. A failed insert does
        /// not reach the caller and is reported only through OnLog.
        /// </summary>
        private void RegistrarLog(LogIntegracao log)
        {
            try
            {
                // Configuracoes.CodPlataforma is narrowed to short to fit the log entry field.
                log.CodPlataforma = (short)Configuracoes.CodPlataforma;
                // Local time is used, matching the DateTime.Now checks elsewhere in this class.
                log.DataLog = DateTime.Now;
                repLog.Incluir(log);
            }
            catch (Exception e)
            {
                string msgErro = "Erro ao registrar Log do Pedido: " + e.Message;
                OnLog?.Invoke(msgErro);
            }
        }
    }
}
