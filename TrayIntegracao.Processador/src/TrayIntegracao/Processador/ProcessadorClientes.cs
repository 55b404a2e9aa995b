/*
 * Pulls orders from the store's REST API page by page and, for each order, fetches the complete
 * order to get its customer. It then creates an ERP entity record when no existing one matches the
 * customer's site id or CPF/CNPJ. BuscarPedidos fills the shared pedidos array, and ObterDadosCli
 * then walks that array calling ProcessarCliente, so the two must run in that order, as Processar
 * does. Before each API request the access key in ConfigGeral is checked and regenerated or
 * refreshed in place, and later requests reuse it. Progress goes out through OnAcaoCli and errors
 * through OnLogCli; the public helpers build or update entities, resolve city codes and normalize
 * phones.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Web;
using System.Web.Script.Serialization;
using TrayIntegracao.Modelo;
using TrayIntegracao.Modelo.DTO;
using TrayIntegracao.Modelo.JSON;
using TrayIntegracao.Repositorio;
using TrayIntegracao.Repositorio.Repositorios;
using TrayIntegracao.WebService;

namespace TrayIntegracao.Processador
{
    using JSON = TrayIntegracao.Modelo.JSON;

    public class ProcessadorClientes
    {
        /// <summary>
        /// Single repository built in the constructor and reused for every entity, city, IBGE and
        /// DDD lookup and for every insert and update.
        /// </summary>
        private readonly RepositorioEntidades repositorioEntidades;
        /// <summary>
        /// Holds the API base URL, the client filters and the access key, which ObterPedidos and
        /// ObterCliPedido replace in place when it is missing or expired.
        /// </summary>
        private readonly ConfiguracaoGeral ConfigGeral;
        /// <summary>
        /// Kept so RegistrarLog can build its own log repository on each call.
        /// </summary>
        private readonly Banco ConfigBanco;
        /// <summary>
        /// GravarLog returns the text that is then forwarded to OnLogCli subscribers.
        /// </summary>
        private GravadorLog gravadorLog;

        /// <summary>
        /// Receives the formatted error text whenever fetching, processing or logging fails;
        /// nothing is raised when there are no subscribers.
        /// </summary>
        public event ProcessadorSincronizacao.LogCli OnLogCli;

        /// <summary>
        /// Receives a progress message together with the current position and the total, both while
        /// orders are collected and while customers are processed.
        /// </summary>
        public event ProcessadorSincronizacao.AcaoCli OnAcaoCli;

        /// <summary>
        /// The repository is created once here, so a connection or configuration error in
        /// RepositorioEntidades surfaces from the constructor and not from the processing calls.
        /// </summary>
        public ProcessadorClientes(Banco configBanco, ConfiguracaoGeral config)
        {
            ConfigGeral = config;
            ConfigBanco = configBanco;
            gravadorLog = new GravadorLog();

            repositorioEntidades = new RepositorioEntidades(ConfigBanco, config);
        }

        #region Repositório Comandos

        #region Processador Clientes

        /// <summary>
        /// Public entry point for one full run: collect orders, then process the customer of each
        /// one.
        /// </summary>
        public void ProcessarClientes()
        {
            Processar();
        }

        private void Processar()
        {
            // If no page produced any order, pedidos stays null and the customer pass is skipped.
            // If paging failed midway, the orders gathered before the failure are still processed.
            BuscarPedidos();
            if (pedidos != null)
                ObterDadosCli();
        }

        /// <summary>
        /// Accumulates orders across pages; it is reset at the start of each BuscarPedidos and
        /// grown by AdicionarPedidos, so it only reflects the latest run.
        /// </summary>
        private JSON.Order[] pedidos;
        /// <summary>
        /// Pages through the order list until the offset reported by the API is no longer below the
        /// reported total. The total starts at 1 only so the loop runs at least once; after each
        /// page, the page, total and offset are taken from the response's paging block.
        /// </summary>
        private void BuscarPedidos()
        {
            try
            {
                // Clears the previous run's orders so a second call does not append to them.
                pedidos = null;
                JSON.ObjPedidos objPedidos;
                int iPagAtual = 0;
                int iTotPedidos = 1;
                int iOffSet = 0;
                while (iOffSet < iTotPedidos)
                {
                    // Incremented before the request, so the first call asks for page 1, and
                    // ObterPedidos sends no page parameter for it.
                    iPagAtual++;
                    objPedidos = ObterPedidos(iPagAtual);
                    // The counter is resynchronized with the page the API says it returned, so the
                    // next iteration asks for the page after that one.
                    int.TryParse(objPedidos.paging.page, out iPagAtual);
                    // An unparsable total becomes 0, which makes the loop condition false and ends
                    // paging after this page.
                    int.TryParse(objPedidos.paging.total, out iTotPedidos);
                    int.TryParse(objPedidos.paging.offset, out iOffSet);
                    // Receives the API total, not the page size, so the progress message shows the
                    // position against all matching orders.
                    AdicionarPedidos(objPedidos, iTotPedidos);
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one raised while reading paging from a null page, stops
                // paging here instead of propagating; the message goes to the log file and to
                // OnLogCli.
                var strMsg = "Erro ao obter Pedidos por API: " + ex.Message;
                var strRetGrvLog = gravadorLog.GravarLog(strMsg);
                OnLogCli?.Invoke(strRetGrvLog);
            }            
        }

        /// <summary>
        /// Appends one page of orders to pedidos, growing the array by exactly the page size. k
        /// starts at the last used index (or -1 when empty) and is incremented before each store,
        /// so the new orders fill the slots right after the existing ones: with 50 stored and 30
        /// new, k starts at 49, the array grows to 80 and the items go to indexes 50 to 79.
        /// </summary>
        private void AdicionarPedidos(JSON.ObjPedidos _pedidos, int _total)
        {
            List<JSON.Order> pedidosAdd = null;
            pedidosAdd = TrayIntegracao.Modelo.Geral.ToListObject<JSON.Order>(_pedidos.Orders.ToArray());
            // An empty or unconvertible page leaves pedidos untouched, so a null pedidos still
            // means no orders at all.
            if (pedidosAdd == null || pedidosAdd.Count == 0) return;
            int k = -1;
            if (pedidos == null) pedidos = new JSON.Order[pedidosAdd.Count];
            else
            {
                k = pedidos.Length - 1;
                Array.Resize(ref pedidos, pedidos.Length + pedidosAdd.Count);
            }
            foreach (JSON.Order item in pedidosAdd)
            {
                k++;
                var strMensagem = string.Format("Processando Pedido {0} de {1} - Id: {2} - Id Cliente: {3}"
                                                    , k
                                                    , _total
                                                    , item.id
                                                    , item.customer_id);
                // The position passed here is the zero-based array slot, while the total is the
                // API-wide count.
                OnAcaoCli?.Invoke(strMensagem, k, _total);
                pedidos[k] = item;
            }
        }

        /// <summary>
        /// Requests one page of orders as JSON from the orders endpoint and deserializes it. The
        /// access key is first classified: no key or empty token means generate a new one; an
        /// expired access token with a refresh token still valid means refresh it; both expired
        /// means generate. A key that has not expired is used as is.
        /// </summary>
        private JSON.ObjPedidos ObterPedidos(int pagina)
        {
            try
            {
                EnumTipoGeracaoChaveAcesso _tipoGeracao = EnumTipoGeracaoChaveAcesso.Valida;
                if (ConfigGeral.ChaveAcesso == null || string.IsNullOrEmpty(ConfigGeral.ChaveAcesso.Access_Token))
                    _tipoGeracao = EnumTipoGeracaoChaveAcesso.Gerar;
                else
                {
                    if (ConfigGeral.ChaveAcesso.Date_Expiration_Access_Token < DateTime.Now)
                    {
                        // Precisa obter uma nova chave de acesso
                        if (ConfigGeral.ChaveAcesso.Date_Expiration_Refresh_Token > DateTime.Now)
                            // Atualiza Chave de Acesso com Refresh_Token
                            _tipoGeracao = EnumTipoGeracaoChaveAcesso.Atualizar;
                        else
                            // Gera Nova Chave de Acesso
                            _tipoGeracao = EnumTipoGeracaoChaveAcesso.Gerar;
                    }
                }
                // The new key is written back into ConfigGeral, so later requests in this run,
                // including ObterCliPedido, reuse it instead of fetching another.
                switch (_tipoGeracao)
                {
                    case EnumTipoGeracaoChaveAcesso.Valida:
                        break;
                    case EnumTipoGeracaoChaveAcesso.Atualizar:
                        ConfigGeral.ChaveAcesso = Geral.AtualizarChaveAcessoAPI(ConfigGeral);
                        break;
                    case EnumTipoGeracaoChaveAcesso.Gerar:
                        ConfigGeral.ChaveAcesso = Geral.GerarChaveAcessoAPI(ConfigGeral);
                        break;
                }
                // The token travels as a query parameter; no authorization header is set on the
                // request.
                NameValueCollection prm = new NameValueCollection
                    {
                        { "access_token", ConfigGeral.ChaveAcesso.Access_Token },
                    };
                // The status filter is only sent when configured, and it is trimmed first.
                if (!string.IsNullOrEmpty(ConfigGeral.ConfigCliente.StatusPed))
                    prm.Add("status", ConfigGeral.ConfigCliente.StatusPed.Trim());
                // d1 and d2 start at the type's extremes, and the modified filter is only added
                // when both were replaced by configured dates.
                DateTime d1 = DateTime.MinValue;
                DateTime d2 = DateTime.MaxValue;
                // The start date is taken only when DataFinal is neither DateTime.MinValue nor
                // DateTime.MaxValue.
                if (ConfigGeral.ConfigCliente.DataFinal != DateTime.MinValue
                    && ConfigGeral.ConfigCliente.DataFinal != DateTime.MaxValue)
                    d1 = ConfigGeral.ConfigCliente.DataInicial;
                // The end bound is also skipped when DataFinal equals the date parsed from the
                // string literal. Otherwise one day is added so the whole final day falls inside
                // the range: a final day D is sent as D+1.
                if (ConfigGeral.ConfigCliente.DataFinal != DateTime.MinValue
                    && ConfigGeral.ConfigCliente.DataFinal != DateTime.MaxValue
                    && ConfigGeral.ConfigCliente.DataFinal != Convert.ToDateTime("31/12/9999"))
                    d2 = ConfigGeral.ConfigCliente.DataFinal.AddDays(1);
                if (d1 != DateTime.MinValue && d2 != DateTime.MaxValue)
                {
                    // Sent as the two dates in yyyy-MM-dd form joined by a comma and a space; the
                    // value is URL-encoded with the other parameters below.
                    prm.Add("modified", d1.ToString("yyyy-MM-dd") + ", " + d2.ToString("yyyy-MM-dd")
                    );
                }
                // Page 1 is requested by omitting the parameter.
                if (pagina > 1)
                    prm.Add("page", pagina.ToString());
                // Orders are always requested newest id first.
                prm.Add("sort", "id_desc");
                List<string> listaParam = new List<string>();
                // Only values are URL-encoded; keys are fixed ASCII names.
                foreach (string key in prm)
                {
                    listaParam.Add(key + "=" + HttpUtility.UrlEncode(prm[key]));
                }
                string parametros = string.Join("&", listaParam.ToArray());
                string url = ConfigGeral.URLApi + "/orders?" + parametros;
                WebRequest request = WebRequest.Create(url);
                request.Credentials = CredentialCache.DefaultCredentials;
                // WebRequest throws WebException for error statuses, so this check only returns
                // null for other responses that are not 200.
                WebResponse response = request.GetResponse();
                if (((HttpWebResponse)response).StatusCode != HttpStatusCode.OK)
                {
                    return null;
                }
                Stream dataStream = response.GetResponseStream();
                StreamReader reader = new StreamReader(dataStream);
                string responseData = reader.ReadToEnd();
                reader.Close();
                response.Close();
                // Deserialization errors propagate from here to the catch below and then to
                // BuscarPedidos.
                JSON.ObjPedidos ret = ObterObjetoJSON<JSON.ObjPedidos>(responseData);
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }            
        }

        /// <summary>
        /// Calls ProcessarCliente once for each collected order, in array order. The counter here
        /// is one-based and the total is the array length, unlike the zero-based slot index
        /// reported while collecting.
        /// </summary>
        private void ObterDadosCli()
        {
            int k = 0;
            foreach (JSON.Order item in pedidos)
            {
                k++;
                var strMensagem = "Obtendo Cliente " + item.customer_id + " do Pedido " + item.id;
                OnAcaoCli?.Invoke(strMensagem, k, pedidos.Length);
                ProcessarCliente(item);
            }
        }        

        /// <summary>
        /// Fetches the complete order for one order id and returns its customer, with the order's
        /// partner_id copied onto it. The partner_id is set to an empty string when the order has
        /// none, so callers never see the customer's own value. The access key is checked and
        /// renewed exactly as in ObterPedidos. Every failure is logged and returns null instead of
        /// throwing.
        /// </summary>
        private TrayIntegracao.Modelo.JSON.Customer ObterCliPedido(string _idPedido)
        {
            try
            {
                JSON.ObjDadosPedido ret = null;
                EnumTipoGeracaoChaveAcesso _tipoGeracao = EnumTipoGeracaoChaveAcesso.Valida;
                if (ConfigGeral.ChaveAcesso == null || string.IsNullOrEmpty(ConfigGeral.ChaveAcesso.Access_Token))
                    _tipoGeracao = EnumTipoGeracaoChaveAcesso.Gerar;
                else
                {
                    if (ConfigGeral.ChaveAcesso.Date_Expiration_Access_Token < DateTime.Now)
                    {
                        // Precisa obter uma nova chave de acesso
                        if (ConfigGeral.ChaveAcesso.Date_Expiration_Refresh_Token > DateTime.Now)
                            // Atualiza Chave de Acesso com Refresh_Token
                            _tipoGeracao = EnumTipoGeracaoChaveAcesso.Atualizar;
                        else
                            // Gera Nova Chave de Acesso
                            _tipoGeracao = EnumTipoGeracaoChaveAcesso.Gerar;
                    }
                }
                switch (_tipoGeracao)
                {
                    case EnumTipoGeracaoChaveAcesso.Valida:
                        break;
                    case EnumTipoGeracaoChaveAcesso.Atualizar:
                        ConfigGeral.ChaveAcesso = Geral.AtualizarChaveAcessoAPI(ConfigGeral);
                        break;
                    case EnumTipoGeracaoChaveAcesso.Gerar:
                        ConfigGeral.ChaveAcesso = Geral.GerarChaveAcessoAPI(ConfigGeral);
                        break;
                }
                NameValueCollection prm = new NameValueCollection
                    {
                        { "access_token", ConfigGeral.ChaveAcesso.Access_Token },
                    };

                List<string> listaParam = new List<string>();
                foreach (string key in prm)
                {
                    listaParam.Add(key + "=" + HttpUtility.UrlEncode(prm[key]));
                }
                string parametros = string.Join("&", listaParam.ToArray());
                // The order id is concatenated into the path as given and the token is the only
                // query parameter.
                string url = ConfigGeral.URLApi + "/orders/" + _idPedido + "/complete?" + parametros;
                WebRequest request = WebRequest.Create(url);
                request.Credentials = CredentialCache.DefaultCredentials;
                WebResponse response = request.GetResponse();
                if (((HttpWebResponse)response).StatusCode != HttpStatusCode.OK)
                {
                    return null;
                }
                Stream dataStream = response.GetResponseStream();
                StreamReader reader = new StreamReader(dataStream);
                string responseData = reader.ReadToEnd();
                reader.Close();
                response.Close();
                ret = ObterObjetoJSON<JSON.ObjDadosPedido>(responseData);
                if (ret != null)
                {
                    // The customer object is taken from the complete order, not from the list
                    // entry, because list entries are not used as the customer source here.
                    JSON.Customer cli = ret.Order.Customer;
                    if (!string.IsNullOrEmpty(ret.Order.partner_id))
                        cli.partner_id = ret.Order.partner_id;
                    else
                        cli.partner_id = string.Empty;
                    return cli;
                }
                return null;
            }
            catch (Exception ex)
            {                
                var strMsg = "Erro ao obter cliente do pedido por API: " + ex.Message;
                var strRetGrvLog = gravadorLog.GravarLog(strMsg);
                OnLogCli?.Invoke(strRetGrvLog);
                return null;
            }            
        }

        /// <summary>
        /// Resolves the customer of one order and inserts a new ERP entity when none matches.
        /// Existing entities found by site id or document are left unchanged here. Any exception,
        /// including a null customer returned by ObterCliPedido, is logged and reported through
        /// OnLogCli; the loop in ObterDadosCli then moves on to the next order.
        /// </summary>
        private void ProcessarCliente(JSON.Order pedido)
        {
            bool retorno = true;  
            int codEntidade = 0;
            try
            {
                var cli_api = ObterCliPedido(pedido.id);
                // Customer type "0" uses the CPF and any other type uses the CNPJ.
                var strCnpjCpf = cli_api.type == "0" ? cli_api.cpf : cli_api.cnpj;
                long lCnpjCpf = 0;
                // An alphanumeric CNPJ is accepted as it is and skips the numeric parse, which
                // leaves lCnpjCpf at 0. Otherwise the document must parse as a long, so one with
                // dots or slashes is rejected and no entity is created.
                retorno = Modelo.Utils.IsCnpjAlphanumeric(strCnpjCpf);
                if (!retorno)
                {
                    if (cli_api.type.Equals("0"))
                        retorno = long.TryParse(cli_api.cpf, out lCnpjCpf);
                    else
                        retorno = long.TryParse(cli_api.cnpj, out lCnpjCpf);
                }
                if (retorno)
                {
                    // Site id lookup comes first, so a customer already linked to the store is
                    // found even if its document changed.
                    var ent = this.repositorioEntidades.GetEntidadePorIdSite(cli_api.id);
                    if (ent == null)
                    {
                        // The document lookup needs a positive parsed number, so alphanumeric
                        // CNPJs and zero values can only match by site id.
                        if (lCnpjCpf > 0)
                            ent = this.repositorioEntidades.GetEntidadePorCNPJ(strCnpjCpf);
                    }
                    if (ent == null)
                    {
                        // The next code is reserved before filling, since PreencherDadosEnt builds
                        // the entity code from it.
                        codEntidade = this.repositorioEntidades.GetProximoCodigoEntidade();
                        // The order of the list carries no customer, so the new record is filled
                        // from the customer of the complete order.
                        pedido.Customer = cli_api;
                        // With ent null, PreencherDadosEnt creates a new entity and treats it as
                        // new for the activity code rules.
                        ent = PreencherDadosEnt(ent, pedido, strCnpjCpf, codEntidade);
                        if (ent != null)
                            retorno = GravarEntidade(ent);
                    }
                }

            }
            catch(Exception ex)
            {
                var strMsg = "Ocorreram erros durante processamento de Cliente: " + ex.Message;
                var strRetGrvLog = gravadorLog.GravarLog(strMsg);
                OnLogCli?.Invoke(strRetGrvLog);
            }    
        }

        #endregion

        #endregion

        #region Criação e Alteração Entidade

        /// <summary>
        /// Public path to create and insert an entity for an order whose Customer is already set,
        /// since PreencherDadosEnt reads pedido.Customer. Returns the entity only when
        /// InserirEntidade reports success and null otherwise. Any exception is rethrown as a new
        /// Exception with the message, stack trace and inner message, so callers see the details
        /// even though the original exception object is not kept.
        /// </summary>
        public Entidades CriarEntidadeDoPedido(JSON.Order pedido, string numCnpj)
        {
            try
            {
                var idEnt = this.repositorioEntidades.GetProximoCodigoEntidade();

                Entidades ent = this.PreencherDadosEnt(null, pedido, numCnpj, idEnt);
                if (ent != null)
                {
                    if (GravarEntidade(ent))
                        return ent;
                }
                return null;
            }
            catch(Exception ex)
            {
                throw new Exception("Erro ao incluir Entidade: " + ex.Message + " - " + ex.StackTrace + " : "
                                    + (ex.InnerException != null ? ex.InnerException.Message : string.Empty));
            }
        }        

        /// <summary>
        /// Updates only fields whose new value is non-empty and differs, mostly ignoring case. A
        /// blank value from the store therefore never erases ERP data. Any error is rethrown with
        /// its message, so the record is never returned unsaved.
        /// </summary>
        public Entidades AtualizarDadosEntidade(Entidades ent, JSON.Order pedTray)
        {
            // The customer comes from the order passed in, so pedTray.Customer must be filled, for
            // example from the complete order.
            var cust = pedTray.Customer;
            try
            {
                List<CustomerAddress> enderecos = ObterListaDeEnderecos(cust.CustomerAddresses);
                System.DateTime dtNasc;
                // An unparsable birth date leaves blDtNasc false and the stored date untouched
                // below.
                bool blDtNasc = System.DateTime.TryParse(cust.birth_date, out dtNasc);
                string novoNome = string.Empty;
                string novoLogradouro = string.Empty;
                string novoNumEnd = string.Empty;
                string novoComplemento = string.Empty;
                string novoBairro = string.Empty;
                string novoLogradouroCie = string.Empty;
                string novoNumEndCie = string.Empty;
                string novoComplCie = string.Empty;
                string novoBairroCie = string.Empty;
                string novoLogradouroEnt = string.Empty;
                string novoNumEndEnt = string.Empty;
                string novoComplEnt = string.Empty;
                string novoBairroEnt = string.Empty;
                // Names are capped by ObterDados at 50 characters; type "1" customers use the
                // company name when one is present.
                novoNome = ObterDados(cust.name, 50);
                if (cust.type.Equals("1"))
                {
                    if (!string.IsNullOrEmpty(cust.company_name))
                        novoNome = ObterDados(cust.company_name, 50);
                }
                novoNome = Modelo.Geral.ConverterCaracteres(novoNome, true);
                CustomerAddress cobranca = null;
                CustomerAddress entrega = null;
                var codCidFiscal = 0;
                var codCidCob = 0;
                var codCidEnt = 0;
                int cepCob;
                int cepEnt;
                // Address type "0" is billing and every other type is delivery; when several share
                // a kind, the last one in the list wins.
                foreach (CustomerAddress item in enderecos)
                {
                    if (item.type.Equals("0"))
                        cobranca = item;
                    else
                        entrega = item;
                }

                cepCob = 0;
                cepEnt = 0;
                // Dots and hyphens are stripped before parsing, so a formatted CEP parses as a
                // plain number; anything still unparsable becomes 0 and is not applied.
                var strCepFiscal = cust.zip_code.Replace(".", "").Replace("-", "");
                int.TryParse(strCepFiscal, out int lCepFiscal);
                if (cobranca != null)
                {
                    var strCepCob = cobranca.zip_code.Replace(".", "").Replace("-", "");
                    int.TryParse(strCepCob, out cepCob);
                }
                if (entrega != null)
                {
                    var strCepEnt = entrega.zip_code.Replace(".", "").Replace("-", "");
                    int.TryParse(strCepEnt, out cepEnt);
                }
                // The third argument tells GetCodCidade which address kind is being resolved: 0
                // fiscal, 1 billing, 2 delivery.
                codCidFiscal = this.repositorioEntidades.GetCodCidade(cust.city, cust.state, 0);
                if (cobranca != null)
                    codCidCob = this.repositorioEntidades.GetCodCidade(cobranca.city, cobranca.state, 1);
                if (entrega != null)
                    codCidEnt = this.repositorioEntidades.GetCodCidade(entrega.city, entrega.state, 2);
                // Both phones have the area code removed using the DDDs of the three resolved
                // cities.
                var fone1 = TratarTelefone(cust.phone, codCidFiscal, codCidCob, codCidEnt);
                var fone2 = TratarTelefone(cust.cellphone, codCidFiscal, codCidCob, codCidEnt);
                // When only the cellphone is present it also becomes the first phone.
                if (string.IsNullOrEmpty(fone1) && !string.IsNullOrEmpty(fone2))
                    fone1 = fone2;

                // Each field is converted in its own try block so the rethrown message names the
                // field that failed, such as a null address component.
                try
                {
                    novoLogradouro = Modelo.Geral.ConverterCaracteres(ObterDados(cust.address, 40), true);
                }
                catch (Exception ex)
                {
                    throw new Exception("Erro ao obter endereco do cliente: " + ex.Message);
                }
                try
                {
                    novoNumEnd = Modelo.Geral.ConverterCaracteres(ObterDados(cust.number, 10), true);
                }
                catch (Exception ex)
                {
                    throw new Exception("Erro ao obter número do Endereço do cliente: " + ex.Message);
                }
                try
                {
                    novoComplemento = Modelo.Geral.ConverterCaracteres(ObterDados(cust.complement, 50), true);
                }
                catch (Exception ex)
                {
                    throw new Exception("Erro ao obter complemento do endereco do cliente: " + ex.Message);
                }
                try
                {
                    novoBairro = Modelo.Geral.ConverterCaracteres(ObterDados(cust.neighborhood, 30), true);
                }
                catch (Exception ex)
                {
                    throw new Exception("Erro ao obter bairro do cliente: " + ex.Message);
                }
                if (cobranca != null)
                {
                    try
                    {
                        novoLogradouroCie = Modelo.Geral.ConverterCaracteres(ObterDados(cobranca.address, 40), true);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("Erro ao obter endereco de cobrança do cliente: " + ex.Message);
                    }
                    try
                    {
                        novoNumEndCie = Modelo.Geral.ConverterCaracteres(ObterDados(cobranca.number, 10), true);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("Erro ao obter número do Endereço de cobrança do cliente: " + ex.Message);
                    }
                    try
                    {
                        novoComplCie = Modelo.Geral.ConverterCaracteres(ObterDados(cobranca.complement, 50), true);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("Erro ao obter complemento do endereco de cobrança do cliente: " + ex.Message);
                    }
                    try
                    {
                        novoBairroCie = Modelo.Geral.ConverterCaracteres(ObterDados(cobranca.neighborhood, 30), true);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("Erro ao obter bairro de cobrança do cliente: " + ex.Message);
                    }
                }
                if (entrega != null)
                {
                    try
                    {
                        novoLogradouroEnt = Modelo.Geral.ConverterCaracteres(ObterDados(entrega.address, 40), true);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("Erro ao obter endereco de entrega do cliente: " + ex.Message);
                    }
                    try
                    {
                        novoNumEndEnt = Modelo.Geral.ConverterCaracteres(ObterDados(entrega.number, 10), true);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("Erro ao obter número do Endereço de entrega do cliente: " + ex.Message);
                    }
                    try
                    {
                        novoComplEnt = Modelo.Geral.ConverterCaracteres(ObterDados(entrega.complement, 50), true);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("Erro ao obter complemento do endereco de entrega do cliente: " + ex.Message);
                    }
                    try
                    {
                        novoBairroEnt = Modelo.Geral.ConverterCaracteres(ObterDados(entrega.neighborhood, 30), true);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("Erro ao obter bairro de entrega do cliente: " + ex.Message);
                    }
                }
                // Atualiza dados da entidade do cliente
                if (!string.IsNullOrEmpty(novoNome))
                {
                    if (!ent.RazaoSocial.Equals(novoNome, StringComparison.OrdinalIgnoreCase))
                        ent.RazaoSocial = novoNome;
                }
                if (!string.IsNullOrEmpty(cust.rg))
                {
                    // The RG is compared case-sensitively. When it is longer than 20 characters
                    // only its first 19 are stored: a 25-character RG keeps 19, while a
                    // 20-character one is kept whole.
                    if (!ent.NumInscricao.Equals(cust.rg))
                        ent.NumInscricao = cust.rg.Length <= 20 ? cust.rg : cust.rg.Substring(0, 19);
                }
                if (!string.IsNullOrEmpty(novoLogradouro))
                {
                    if (!ent.Logradouro.Equals(novoLogradouro, StringComparison.OrdinalIgnoreCase))
                        ent.Logradouro = novoLogradouro;
                }
                if (!string.IsNullOrEmpty(novoNumEnd))
                {
                    if (!ent.NumeroEndereco.Equals(novoNumEnd, StringComparison.OrdinalIgnoreCase))
                        ent.NumeroEndereco = novoNumEnd;
                }
                if (!string.IsNullOrEmpty(novoComplemento))
                {
                    if (!ent.Complemento.Equals(novoComplemento, StringComparison.OrdinalIgnoreCase))
                        ent.Complemento = novoComplemento;
                }
                if (!string.IsNullOrEmpty(novoBairro))
                {
                    if (!ent.Bairro.Equals(novoBairro, StringComparison.OrdinalIgnoreCase))
                        ent.Bairro = novoBairro;
                }
                // City codes and CEPs are only replaced with positive values, so a failed lookup
                // or parse never clears the stored ones.
                if (codCidFiscal > 0 && codCidFiscal != ent.CodCidade)
                    ent.CodCidade = codCidFiscal;
                if (lCepFiscal > 0 && lCepFiscal != ent.Cep)
                    ent.Cep = lCepFiscal;
                // The site id link is only filled when empty, so an existing link is never
                // overwritten.
                if (string.IsNullOrEmpty(ent.NumPasta))
                    ent.NumPasta = cust.id.Trim();
                // Billing fields change only when the customer has a billing address; otherwise
                // the stored billing data stays as is.
                if (cobranca != null)
                {
                    if (!string.IsNullOrEmpty(novoLogradouroCie))
                    {
                        if (!ent.LogradouroCob.Equals(novoLogradouroCie, StringComparison.OrdinalIgnoreCase))
                            ent.LogradouroCob = novoLogradouroCie;
                    }
                    if (!string.IsNullOrEmpty(novoNumEndCie))
                    {
                        if (!ent.NumeroEnderecoCob.Equals(novoNumEndCie, StringComparison.OrdinalIgnoreCase))
                            ent.NumeroEnderecoCob = novoNumEndCie;
                    }
                    if (!string.IsNullOrEmpty(novoComplCie))
                    {
                        if (!ent.ComplementoCobranca.Equals(novoComplCie, StringComparison.OrdinalIgnoreCase))
                            ent.ComplementoCobranca = novoComplCie;
                    }
                    if (!string.IsNullOrEmpty(novoBairroCie))
                    {
                        if (!ent.BairroCob.Equals(novoBairroCie, StringComparison.OrdinalIgnoreCase))
                            ent.BairroCob = novoBairroCie;
                    }
                    if (codCidCob > 0 && ent.CodCidadeCob != codCidCob)
                        ent.CodCidadeCob = codCidCob;
                    if (cepCob > 0 && cepCob != ent.CepCob)
                        ent.CepCob = cepCob;
                }
                if (entrega != null)
                {
                    if (!string.IsNullOrEmpty(novoLogradouroEnt))
                    {
                        if (!ent.LogradouroEntrega.Equals(novoLogradouroEnt, StringComparison.OrdinalIgnoreCase))
                            ent.LogradouroEntrega = novoLogradouroEnt;
                    }
                    if (!string.IsNullOrEmpty(novoNumEndEnt))
                    {
                        if (!ent.NumeroEnderecoEntrega.Equals(novoNumEndEnt, StringComparison.OrdinalIgnoreCase))
                            ent.NumeroEnderecoEntrega = novoNumEndEnt;
                    }
                    if (!string.IsNullOrEmpty(novoComplEnt))
                    {
                        if (!ent.ComplementoEntrega.Equals(novoComplEnt, StringComparison.OrdinalIgnoreCase))
                            ent.ComplementoEntrega = novoComplEnt;
                    }
                    if (!string.IsNullOrEmpty(novoBairroEnt))
                    {
                        if (!ent.BairroEntrega.Equals(novoBairroEnt, StringComparison.OrdinalIgnoreCase))
                            ent.BairroEntrega = novoBairroEnt;
                    }
                    if (cepEnt > 0 && cepEnt != ent.CepEntrega)
                        ent.CepEntrega = cepEnt;
                    if (codCidEnt > 0 && codCidEnt != ent.CodCidadeEntrega)
                        ent.CodCidadeEntrega = codCidEnt;
                }
                // Phones are compared exactly, after TratarTelefone normalization.
                if (!string.IsNullOrEmpty(fone1) && !ent.Telefone1.Equals(fone1))
                    ent.Telefone1 = fone1;
                if (!string.IsNullOrEmpty(fone2) && !ent.Telefone2.Equals(fone2))
                    ent.Telefone2 = fone2;
                // Only the date part is compared, so a different time of day does not trigger a
                // change.
                if (blDtNasc && dtNasc.Date != ent.DataNascimento.Date)
                    ent.DataNascimento = dtNasc;
                if (!string.IsNullOrEmpty(cust.email))
                {
                    // An invalid email is ignored entirely. A valid one is compared
                    // case-insensitively and stored trimmed.
                    if (Modelo.Geral.ValidarEmail(cust.email.Trim()))
                    {
                        if (!ent.Email.ToUpper().Equals(cust.email.ToUpper()))
                            ent.Email = cust.email.Trim();
                    }
                }
                // Persisted before returning, so the returned entity matches what was saved.
                this.repositorioEntidades.AtualizarEntidade(ent);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao atualizar Entidade: " + ex.Message);
            }
            return ent;
        }

        /// <summary>
        /// Fills an entity from pedido.Customer, creating one when ent is null. blnNovo records
        /// this before the replacement, and later decides the activity code. Fiscal data is always
        /// overwritten. Billing and delivery data are stored only when they differ from the fiscal
        /// address and are cleared otherwise. The entity is returned without being saved.
        /// </summary>
        private Entidades PreencherDadosEnt(Entidades ent, JSON.Order pedido, string numCnpj, int idEnt)
        {
            var codCidadeCob = 0;
            var codCidadeEnt = 0;
            var cepCob = 0;
            var cepEnt = 0;
            var cli_api = pedido.Customer;
            var blnNovo = ent == null;
            List<CustomerAddress> enderecos = ObterListaDeEnderecos(cli_api.CustomerAddresses);
            string cep = cli_api.zip_code.Replace(".", "").Replace("-", "");
            decimal vLimite;
            // An unparsable credit limit becomes 0.
            decimal.TryParse(cli_api.credit_limit, out vLimite);
            int.TryParse(cep, out int lCep);
            DateTime dtNasc;
            // An unparsable birth date leaves DateTime's default value, which is stored as is.
            DateTime.TryParse(cli_api.birth_date, out dtNasc);
            // The registration date falls back to now when the customer's creation date cannot be
            // parsed.
            if (!DateTime.TryParse(cli_api.created, out DateTime dtReg))
                dtReg = DateTime.Now;
            CustomerAddress cobranca = null;
            CustomerAddress entrega = null;
            foreach (CustomerAddress item in enderecos)
            {
                if (item.type.Equals("0"))
                    cobranca = item;
                else
                    entrega = item;
            }
            if (cobranca != null)
            {
                var strCepCob = cobranca.zip_code.Replace(".", "").Replace("-", "");
                int.TryParse(strCepCob, out cepCob);
            }
            if (entrega != null)
            {
                var strCepEnt = entrega.zip_code.Replace(".", "").Replace("-", "");
                int.TryParse(strCepEnt, out cepEnt);
            }
            var codCidadeFiscal = this.repositorioEntidades.GetCodCidade(cli_api.city, cli_api.state, 0);
            // When the fiscal city has no ERP code, the uppercased city and UF are appended to the
            // observation so the information is kept on the record.
            var txtObs = codCidadeFiscal == 0
                            ? cli_api.observation.Trim().ToUpper() + " - Cidade: " + cli_api.city.Trim().ToUpper() +
                              " - UF: " + cli_api.state.Trim().ToUpper()
                            : cli_api.observation.Trim();
            if (cobranca != null)
                codCidadeCob = this.repositorioEntidades.GetCodCidade(cobranca.city, cobranca.state, 1);
            if (entrega != null)
                codCidadeEnt = this.repositorioEntidades.GetCodCidade(entrega.city, entrega.state, 2);
            var tel_fone = TratarTelefone(cli_api.phone, codCidadeFiscal, codCidadeCob, codCidadeEnt);
            var tel_cel = TratarTelefone(cli_api.cellphone, codCidadeFiscal, codCidadeCob, codCidadeEnt);            
            if (string.IsNullOrEmpty(tel_fone) && !string.IsNullOrEmpty(tel_cel))
                tel_fone = tel_cel;
            // Each phone still empty after the fallback gets the fixed string of nines.
            if (string.IsNullOrEmpty(tel_fone))
                tel_fone = "999999999";
            if (string.IsNullOrEmpty(tel_cel))
                tel_cel = "999999999";
            if (ent == null)
                ent = new Entidades();

            // In debug mode the raw name, address, complement and neighborhood are logged with
            // their lengths. The same log object is reused with new text, and each RegistrarLog
            // call inserts a separate row.
            if (ConfigDebug.Fl_Debug)
            {
                var _log = new LogIntegracao
                {
                    Chave = pedido.id,
                    Observacoes = string.Format("{0} - Tamanho: {1}", cli_api.name, cli_api.name.Length),
                    Operacao = EnumTipoOperacao.Inclusao,
                    Tabela = "Entidades"
                };
                RegistrarLog(_log);
                _log.Observacoes = string.Format("{0} - Tamanho: {1}", cli_api.address, cli_api.address.Length);
                RegistrarLog(_log);
                _log.Observacoes = string.Format("{0} - Tamanho: {1}", cli_api.complement, cli_api.complement.Length);
                RegistrarLog(_log);
                _log.Observacoes = string.Format("{0} - Tamanho: {1}", cli_api.neighborhood, cli_api.neighborhood.Length);
                RegistrarLog(_log);
            }

            string novoLogradouroCie = string.Empty;
            string novoNumEndCie = string.Empty;
            string novoComplCie = string.Empty;
            string novoBairroCie = string.Empty;
            string novoLogradouroEnt = string.Empty;
            string novoNumEndEnt = string.Empty;
            string novoComplEnt = string.Empty;
            string novoBairroEnt = string.Empty;

            bool atualizarEndCob = false;
            bool atualizarEndEnt = false;

            string novoNome;
            string novoLogradouroFiscal;
            string novoNumEndFiscal;
            string novoComplementoFiscal;
            string novoBairroFiscal;
            try
            {
                novoNome = this.ObterDados(cli_api.name, 50);
                if (cli_api.type.Equals("1"))
                {
                    if (!string.IsNullOrEmpty(cli_api.company_name))
                        novoNome = this.ObterDados(cli_api.company_name, 50);
                }
                novoNome = Modelo.Geral.ConverterCaracteres(novoNome, true);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao obter nome do cliente: " + ex.Message);
            }
            try
            {
                novoLogradouroFiscal = Modelo.Geral.ConverterCaracteres(ObterDados(cli_api.address, 40), true);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao obter endereco do cliente: " + ex.Message);
            }
            try
            {
                novoNumEndFiscal = Modelo.Geral.ConverterCaracteres(ObterDados(cli_api.number, 10), true);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao obter número do Endereço do cliente: " + ex.Message);
            }
            try
            {
                novoComplementoFiscal = Modelo.Geral.ConverterCaracteres(ObterDados(cli_api.complement, 50), true);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao obter complemento do endereco do cliente: " + ex.Message);
            }
            try
            {
                novoBairroFiscal = Modelo.Geral.ConverterCaracteres(ObterDados(cli_api.neighborhood, 30), true);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao obter bairro do cliente: " + ex.Message);
            }
            if (cobranca != null)
            {
                try
                {
                    novoLogradouroCie = Modelo.Geral.ConverterCaracteres(ObterDados(cobranca.address, 40), true);
                }
                catch (Exception ex)
                {
                    throw new Exception("Erro ao obter endereco de cobrança do cliente: " + ex.Message);
                }
                try
                {
                    novoNumEndCie = Modelo.Geral.ConverterCaracteres(ObterDados(cobranca.number, 10), true);
                }
                catch (Exception ex)
                {
                    throw new Exception("Erro ao obter número do Endereço de cobrança do cliente: " + ex.Message);
                }
                try
                {
                    novoComplCie = Modelo.Geral.ConverterCaracteres(ObterDados(cobranca.complement, 50), true);
                }
                catch (Exception ex)
                {
                    throw new Exception("Erro ao obter complemento do endereco de cobrança do cliente: " + ex.Message);
                }
                try
                {
                    novoBairroCie = Modelo.Geral.ConverterCaracteres(ObterDados(cobranca.neighborhood, 30), true);
                }
                catch (Exception ex)
                {
                    throw new Exception("Erro ao obter bairro de cobrança do cliente: " + ex.Message);
                }
                // Billing is kept only when it differs from the fiscal address in a known CEP or
                // city, in street, number or neighborhood, or in a non-empty complement. A billing
                // address identical to the fiscal one except for an empty complement gives false,
                // and the billing fields are cleared below.
                atualizarEndCob =
                    ((cepCob > 0 && cepCob != lCep) ||
                    (codCidadeCob > 0 && codCidadeCob != codCidadeFiscal) ||
                    (!novoLogradouroCie.Equals(novoLogradouroFiscal, StringComparison.OrdinalIgnoreCase) ||
                    !novoNumEndCie.Equals(novoNumEndFiscal, StringComparison.OrdinalIgnoreCase)) ||
                    (!string.IsNullOrEmpty(novoComplCie) && !novoComplCie.Equals(novoComplementoFiscal, StringComparison.OrdinalIgnoreCase))) ||
                    !novoBairroCie.Equals(novoBairroFiscal, StringComparison.OrdinalIgnoreCase);
            }
            if (entrega != null)
            {
                try
                {
                    novoLogradouroEnt = Modelo.Geral.ConverterCaracteres(ObterDados(entrega.address, 40), true);
                }
                catch (Exception ex)
                {
                    throw new Exception("Erro ao obter endereco de entrega do cliente: " + ex.Message);
                }
                try
                {
                    novoNumEndEnt = Modelo.Geral.ConverterCaracteres(ObterDados(entrega.number, 10), true);
                }
                catch (Exception ex)
                {
                    throw new Exception("Erro ao obter número do Endereço de entrega do cliente: " + ex.Message);
                }
                try
                {
                    novoComplEnt = Modelo.Geral.ConverterCaracteres(ObterDados(entrega.complement, 50), true);
                }
                catch (Exception ex)
                {
                    throw new Exception("Erro ao obter complemento do endereco de entrega do cliente: " + ex.Message);
                }
                try
                {
                    novoBairroEnt = Modelo.Geral.ConverterCaracteres(ObterDados(entrega.neighborhood, 30), true);
                }
                catch (Exception ex)
                {
                    throw new Exception("Erro ao obter bairro de entrega do cliente: " + ex.Message);
                }
                // Same test for the delivery address, with the city checked before the CEP.
                atualizarEndEnt =
                    ((codCidadeEnt > 0 && codCidadeEnt != codCidadeFiscal) ||
                    (cepEnt > 0 && cepEnt != lCep) ||
                    (!novoLogradouroEnt.Equals(novoLogradouroFiscal, StringComparison.OrdinalIgnoreCase) ||
                    !novoNumEndEnt.Equals(novoNumEndFiscal, StringComparison.OrdinalIgnoreCase)) ||
                    (!string.IsNullOrEmpty(novoComplEnt) && !novoComplEnt.Equals(novoComplementoFiscal, StringComparison.OrdinalIgnoreCase))) ||
                    !novoBairroEnt.Equals(novoBairroFiscal, StringComparison.OrdinalIgnoreCase);
            }

            // Example: with no configured prefix and idEnt 42, the code becomes C000042. PadLeft
            // never truncates, so a seven-digit idEnt keeps all its digits.
            var strCodEnt = string.IsNullOrEmpty(ConfigGeral.ConfigCliente.ConfigAdicionais.TipoCli)
                                ? "C"
                                : ConfigGeral.ConfigCliente.ConfigAdicionais.TipoCli;
            ent.Codigo = strCodEnt + idEnt.ToString().PadLeft(6, '0');
            ent.RazaoSocial = novoNome;
            // Type "0" gives 'F' and every other type gives 'C'; the registration number follows
            // the same split, RG for 'F' and state registration otherwise.
            ent.TipoPessoa = cli_api.type.Equals("0") ? 'F' : 'C';
            ent.NumCnpj = numCnpj;
            ent.NumInscricao = ent.TipoPessoa.Equals('F') ? cli_api.rg : cli_api.state_inscription;

            ent.Logradouro = novoLogradouroFiscal;
            ent.NumeroEndereco = novoNumEndFiscal;
            ent.Complemento = novoComplementoFiscal;
            ent.Bairro = novoBairroFiscal;
            ent.CodCidade = codCidadeFiscal;
            ent.Cep = lCep;

            if (atualizarEndCob)
            {
                ent.LogradouroCob = novoLogradouroCie;
                ent.NumeroEnderecoCob = novoNumEndCie;
                ent.ComplementoCobranca = novoComplCie;
                ent.BairroCob = novoBairroCie;
                ent.CodCidadeCob = codCidadeCob;
                ent.CepCob = cepCob;
            }
            else
            {
                ent.LogradouroCob = string.Empty;
                ent.NumeroEnderecoCob = string.Empty;
                ent.ComplementoCobranca = string.Empty;
                ent.BairroCob = string.Empty;
                ent.CodCidadeCob = 0;
                ent.CepCob = 0;
            }

            if (atualizarEndEnt)
            {
                ent.LogradouroEntrega = novoLogradouroEnt;
                ent.NumeroEnderecoEntrega = novoNumEndEnt;
                ent.ComplementoEntrega = novoComplEnt;
                ent.BairroEntrega = novoBairroEnt;
                ent.CodCidadeEntrega = codCidadeEnt;
                ent.CepEntrega = cepEnt;
            }
            else
            {
                ent.LogradouroEntrega = string.Empty;
                ent.NumeroEnderecoEntrega = string.Empty;
                ent.ComplementoEntrega = string.Empty;
                ent.BairroEntrega = string.Empty;
                ent.CodCidadeEntrega = 0;
                ent.CepEntrega = 0;
            }

            // Links the entity to the store customer id, which ProcessarCliente later looks up by
            // site id.
            ent.NumPasta = cli_api.id.Trim();
            ent.Telefone1 = tel_fone;
            ent.Fax = string.Empty;
            ent.Telefone2 = tel_cel;
            ent.DataNascimento = dtNasc;
            ent.DataCadastro = dtReg;
            // When the configuration says not to register emails, the field is cleared even if a
            // valid email exists.
            if (!ConfigGeral.ConfigCliente.ConfigAdicionais.NaoRegistrarEmailEntidade)
                ent.Email = Modelo.Geral.ValidarEmail(cli_api.email.Trim()) ? cli_api.email.Trim() : string.Empty;
            else
                ent.Email = string.Empty;
            // Appended to the entity's current observation, so filling an existing entity again
            // repeats the text.
            ent.Observacao = ent.Observacao + Modelo.Geral.ConverterCaracteres(txtObs, true);
            ent.FlagBloqParcSt = false;
            ent.LimiteCredito = vLimite;
            ent.DataRevisaoCadastro = DateTime.Now;
            // Situation and operation codes already set on the entity are kept; only zeros take
            // the configured defaults.
            ent.CodSituacao = ent.CodSituacao == 0 ? ConfigGeral.ConfigCliente.ConfigAdicionais.CodSituacao : ent.CodSituacao;
            ent.CodOperacao = ent.CodOperacao == 0 ? ConfigGeral.ConfigPedido.CodOperacaoFiscal: ent.CodOperacao; 

            // Salespeople and bank are chosen by Geral helpers from the configuration and the
            // order, the bank by its point of sale.
            ent.CodVendInterno = Modelo.Geral.ObterVendedorInterno(ConfigGeral, pedido);
            ent.CodVendExterno = Modelo.Geral.ObterVendedorExterno(ConfigGeral, pedido);
            ent.Banco = Modelo.Geral.ObterCodBanco(ConfigGeral, pedido.point_sale);
                
            // 'F' gets indicator 9 and every other type gets 1.
            if (ent.TipoPessoa == 'F')
                ent.TipoIndicadorIE = 9;
            else
                ent.TipoIndicadorIE = 1;

            // A new entity takes the configured activity; an existing one keeps its own unless it
            // is 0.
            if (blnNovo)
                ent.CodAtividade = ConfigGeral.ConfigCliente.ConfigAdicionais.CodAtividade;
            else
                ent.CodAtividade = ent.CodAtividade == 0 
                    ? ConfigGeral.ConfigCliente.ConfigAdicionais.CodAtividade
                    : ent.CodAtividade;
            // For new entities with a non-zero individual activity configured, the activity is
            // chosen by person type. Since TipoPessoa was set above to 'F' or 'C', only 'F' takes
            // the first branch. A missing legal-entity activity becomes 0.
            if (ConfigGeral.ConfigCliente.ConfigAdicionais.CodAtividadeFisica.GetValueOrDefault() != 0 && blnNovo)
            {
                if (ent.TipoPessoa.Equals('F') || ent.TipoPessoa.Equals('P'))
                    ent.CodAtividade = ConfigGeral.ConfigCliente.ConfigAdicionais.CodAtividadeFisica.GetValueOrDefault();
                else
                    ent.CodAtividade = ConfigGeral.ConfigCliente.ConfigAdicionais.CodAtividadeJuridica.GetValueOrDefault();
            }
            return ent;
        }

        /// <summary>
        /// Uppercases and trims a value. A value longer than maxSize is cut to maxSize-1 characters
        /// before trimming: a 45-character address with limit 40 keeps 39, while one of exactly 40
        /// is kept whole. A null value throws, and the callers rewrap that exception with the field
        /// name.
        /// </summary>
        public string ObterDados(string dados, int maxSize)
        {
            try
            {
                return dados.Length <= maxSize ? dados.ToUpper().Trim() : dados.ToUpper().Substring(0, (maxSize - 1)).Trim();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        /// <summary>
        /// Fiscal-kind city lookup that returns 0 on any exception instead of throwing.
        /// </summary>
        public int BuscarCodCidade(string nomeCid, string ufCid)
        {
            var retorno = 0;
            try
            {
                retorno = this.repositorioEntidades.GetCodCidade(nomeCid, ufCid, 0);
            }
            catch
            {

            }
            return retorno;
        }

        /// <summary>
        /// Resolves an ERP city code from a CEP through the CEP service and the IBGE table. The
        /// method returns 0 when the service reports failure or no IBGE city matches. When the IBGE
        /// city has no ERP city yet, one is created and inserted and its new code returned.
        /// </summary>
        public int ObterCidadePorCepNovo(string strCep)
        {
            try
            {
                var codigoCidadeERP = 0;
                ComunicacaoWebServiceClientes comunicacao = new ComunicacaoWebServiceClientes(this.ConfigGeral);
                var enderecoCep = comunicacao.ConsultarCEPCorreios(strCep);
                if (!enderecoCep.Sucesso) return 0;
                // The city name is normalized with ConverterCaracteres so it matches the IBGE
                // table's spelling.
                var nomeCidade = TrayIntegracao.Modelo.Geral.ConverterCaracteres(enderecoCep.Dados.Cidade.ToString().ToUpper(), false);
                string siglaUF = enderecoCep.Dados.Uf.ToString().ToUpper();
                IBGECidade ibgeCidade = repositorioEntidades.GetIBGECidade(nomeCidade, siglaUF);
                if (ibgeCidade == null || ibgeCidade.CodigoIBGE == 0)
                {
                    return 0;
                }
                else
                {
                    codigoCidadeERP = repositorioEntidades.GetCidadePeloIBGE(ibgeCidade.CodigoIBGE, 0);
                    if (codigoCidadeERP == 0)
                    {
                        Cidades cid = repositorioEntidades.CriarCidade(ibgeCidade.CodigoIBGE, ibgeCidade.NomeMunicipio, ibgeCidade.UFMunicipio);
                        codigoCidadeERP = repositorioEntidades.IncluirCidade(cid);
                    }
                    return codigoCidadeERP;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao obter Cidade por CEP: " + ex.Message);
            } 
        }

        #region Métodos ERP

        /// <summary>
        /// Same flow as ObterCidadePorCepNovo, but over a dynamic result from ConsultarCEP. Any
        /// response whose text contains "message" is treated as a failed lookup and returns 0.
        /// Exceptions here propagate unwrapped.
        /// </summary>
        private int ObterCidadePorCep(string strCep)
        {
            var codigoCidadeERP = 0;
            ComunicacaoWebServiceClientes comunicacao = new ComunicacaoWebServiceClientes(ConfigGeral);
            dynamic retorno = comunicacao.ConsultarCEP(strCep);
            if (retorno.ToString().Contains("message"))
                return 0;
            else
            {
                var nomeCidade = TrayIntegracao.Modelo.Geral.ConverterCaracteres(retorno.Cidade.ToString().ToUpper(), false);
                var siglaUF = retorno.Uf.ToString().ToUpper();
                IBGECidade ibgeCidade = repositorioEntidades.GetIBGECidade(nomeCidade, siglaUF);
                if (ibgeCidade == null || ibgeCidade.CodigoIBGE == 0)
                {
                    return 0;
                }
                else
                {
                    codigoCidadeERP = repositorioEntidades.GetCidadePeloIBGE(ibgeCidade.CodigoIBGE, 0);
                    if (codigoCidadeERP == 0)
                    {
                        Cidades cid = repositorioEntidades.CriarCidade(ibgeCidade.CodigoIBGE, ibgeCidade.NomeMunicipio, ibgeCidade.UFMunicipio);
                        codigoCidadeERP = repositorioEntidades.IncluirCidade(cid);
                    }
                    return codigoCidadeERP;
                }
            }
        }

        /// <summary>
        /// Name-and-UF lookup used by AtualizarEntidade when the entity has no city.
        /// </summary>
        private int ObterCodigoCidade(string cidade, string uf)
        {
            return repositorioEntidades.GetCodigoCidade(cidade, uf);
        }

        /// <summary>
        /// Inserts the entity and returns the repository's success flag; exceptions propagate to
        /// the caller.
        /// </summary>
        private bool GravarEntidade(Entidades ent)
        {
            try
            {
                return this.repositorioEntidades.InserirEntidade(ent);
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Updates an entity from a web service client. A missing city is looked up by name and UF,
        /// and the repository is told to write the city only when that lookup found one. The site
        /// id link is always overwritten with the trimmed client id.
        /// </summary>
        private bool AtualizarEntidade(Entidades ent, WebService.TrayWebService.Cliente cli)
        {
            try
            {
                bool alterarCidade = false;
                if (ent.CodCidade == 0)
                {
                    ent.CodCidade = ObterCodigoCidade(cli.cidade, cli.uf);
                    alterarCidade = ent.CodCidade > 0;
                }
                ent.NumPasta = cli.id_cliente.Trim();
                return this.repositorioEntidades.AlterarEntidade(ent, alterarCidade);
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }

        #endregion
        /// <summary>
        /// JavaScriptSerializer throws when the text exceeds its default MaxJsonLength, and that
        /// exception reaches the request methods' handlers.
        /// </summary>
        private static T ObterObjetoJSON<T>(string responseData)
        {
            var serializer = new JavaScriptSerializer();
            T result = serializer.Deserialize<T>(responseData);
            return result;
        }

        /// <summary>
        /// Unwraps each address wrapper into a flat list, keeping the API order that the billing
        /// and delivery selection relies on.
        /// </summary>
        private List<CustomerAddress> ObterListaDeEnderecos(CustomerAddresses[] enderecos)
        {
            List<CustomerAddress> retorno = new List<CustomerAddress>();
            foreach (CustomerAddresses item in enderecos)
            {
                retorno.Add(item.CustomerAddress);
            }
            return retorno;
        }

        /// <summary>
        /// Normalizes a phone and strips its area code. Parentheses, hyphens and spaces are
        /// removed, then the DDD of the fiscal, billing and delivery city is tried in that order,
        /// stopping at the first that matches. Example: "(11) 98765-4321" becomes "11987654321",
        /// and with a fiscal DDD of "11" the result is "987654321". An empty input returns an empty
        /// string.
        /// </summary>
        private string TratarTelefone(string fone, int codCidade, int codCidadeCob, int codCidadeEnt)
        {
            if (string.IsNullOrEmpty(fone)) return string.Empty;
            var dddCidade = this.ObterDDD(codCidade);
            var dddCidadeCob = this.ObterDDD(codCidadeCob);
            var dddCidadeEnt = this.ObterDDD(codCidadeEnt);
            var fl_dddremovido = false;
            var novoTelefone = string.Empty;
            novoTelefone = fone.Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ", "");
            this.RemoverDDD(dddCidade, ref novoTelefone, ref fl_dddremovido);
            if (!fl_dddremovido)
                this.RemoverDDD(dddCidadeCob, ref novoTelefone, ref fl_dddremovido);
            if (!fl_dddremovido)
                this.RemoverDDD(dddCidadeEnt, ref novoTelefone, ref fl_dddremovido);
            return novoTelefone;
        }
        /// <summary>
        /// A new log repository is created per call. Insert failures are reported through OnLogCli
        /// and never thrown, so debug logging cannot stop entity creation.
        /// </summary>
        private void RegistrarLog(LogIntegracao log)
        {
            var repLogIntegracao = new RepositorioLogIntegracao(ConfigBanco, ConfigGeral);
            try
            {
                log.CodPlataforma = (short)Configuracoes.CodPlataforma;
                log.DataLog = DateTime.Now;
                repLogIntegracao.Incluir(log);
            }
            catch (Exception ex)
            {
                var strRetGrvLog = "Erro ao registrar Log " + log.Tabela + ": " + ex.Message;
                this.OnLogCli?.Invoke(strRetGrvLog);
            }
        }

        /// <summary>
        /// Code 0 means the city was not resolved and returns no DDD without querying; lookup
        /// errors also give an empty DDD.
        /// </summary>
        private string ObterDDD(int codigo)
        {
            try
            {
                if (codigo == 0) return string.Empty;
                return this.repositorioEntidades.GetDDD(codigo);
            }
            catch (Exception ex)
            {
                var msg = ex.Message;
                return string.Empty;
            }
        }

        /// <summary>
        /// Numbers with 8 or 9 digits are taken as already lacking an area code and left alone.
        /// Otherwise a 3- or 2-character DDD is removed when the number starts with it, and the
        /// flag stops TratarTelefone from trying the next city. DDDs of other lengths are ignored.
        /// </summary>
        private void RemoverDDD(string ddd, ref string telefone, ref bool ddd_removido)
        {
            if (string.IsNullOrEmpty(ddd) || string.IsNullOrWhiteSpace(ddd)) return;
            if (telefone.Length == 8 || telefone.Length == 9) return;
            if (ddd.Length == 3 && telefone.Substring(0, 3) == ddd)
            {
                telefone = telefone.Remove(0, 3);
                ddd_removido = true;
            }
            else if (ddd.Length == 2 && telefone.Substring(0, 2) == ddd)
            {
                telefone = telefone.Remove(0, 2);
                ddd_removido = true;
            }
        }
    }
}
