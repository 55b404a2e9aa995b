/*
 * Imports web-store orders into the local sales tables and sends status, order number, invoice and
 * tracking data back to the store. ProcessarPedidos is the entry point of each cycle: it either
 * replays JSON files from a debug folder or runs four passes in a fixed order. Those passes create
 * pending orders, sync orders already generated, send invoice data and update tracking. A new
 * order is built by ProcurarClienteNovo, CriarPedidoIxvinia, CriarMovEstoque and
 * ObterItemPedidoNovo, and is then written by GravarPedidoIxvinia and GravarIntegracaoPedido.
 * Progress and errors go out through OnAcao and OnLog and into the integration log table through
 * RegistrarLog. The pending-import pass first collects every page into the shared pedidos array
 * and processes them afterwards, and CriarIntegracaoPedido reads the raw order JSON from static
 * Configuracoes fields.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;
using TrayIntegracao.Modelo;
using TrayIntegracao.Modelo.DTO;
using TrayIntegracao.Modelo.JSON;
using TrayIntegracao.Repositorio;
using TrayIntegracao.Repositorio.Dto;
using TrayIntegracao.Repositorio.Repositorios;
using TrayIntegracao.WebService;

namespace TrayIntegracao.Processador
{
    /// <summary>
    /// Every repository and web client here is built from the same database and general
    /// configuration. The constructor forwards the events of the client processor and the web
    /// client into this class's own events, so a subscriber only has to attach to this class.
    /// </summary>
    public class ProcessadorPedidos
    {
        private readonly RepositorioIntegracaoPedido repositorioIntegracaoPedido;
        private readonly RepositorioPedido repositorioPedido;
        private readonly RepositorioMovEstoque repositorioMovEstoque;
        private readonly RepositorioProduto repositorioProduto;
        private readonly RepositorioEntidades repositorioEntidades;
        private readonly RepositorioNotaFiscalEletronica repositorioNota;
        private readonly ComunicacaoWebServicePedidos comunicadorWsPedido;
        /// <summary>
        /// Creates and updates customer entities from order data, and trims delivery address fields
        /// to a fixed length before they are stored on the order.
        /// </summary>
        private ProcessadorClientes processadorCli;

        /// <summary>
        /// Copied once from configGeral.Empresa.Codigo in the constructor.
        /// </summary>
        private readonly int empresa;
        private Modelo.ConfiguracaoGeral configGeral;
        private readonly Modelo.Banco configBanco;
        private GravadorLog gravadorLog;

        /// <summary>
        /// Collects the orders from every status page during one pending-import run.
        /// TratarRetornoAPI grows it page by page and TratarRetornoNovo walks through it. It is set
        /// to null at the start of each run, so if it is still null after paging, no order came
        /// back.
        /// </summary>
        private Order[] pedidos;
        private List<OrderStatus> listaStatus;

        public event ProcessadorSincronizacao.Log OnLog;
        /// <summary>
        /// Progress event whose arguments are a message, the current step and the total step count.
        /// Every pass reports through it before and during its loop.
        /// </summary>
        public event ProcessadorSincronizacao.Acao OnAcao;
        public delegate void AcaoCli(string mensagem, int quantidade, int total);
        /// <summary>
        /// Forwarded from processadorCli by ProcessadorCli_onAcaoCli, so client-creation progress
        /// reaches the same subscriber as order progress.
        /// </summary>
        public event ProcessadorSincronizacao.AcaoCli OnProcessoCli;
        public delegate void LogCli(string mensagem);
        public event ProcessadorSincronizacao.LogCli OnLogCli;
        /// <summary>
        /// Raised once per store status by TratarRetornoAPIStatus with the numeric id, the name and
        /// the back-office visibility flag.
        /// </summary>
        public event ProcessadorSincronizacao.ListaStatusPed OnListaStatusPed;

        public ProcessadorPedidos(Modelo.Banco configBanco, Modelo.ConfiguracaoGeral config)
        {
            this.configGeral = config;
            this.configBanco = configBanco;
            // Both empresa and every repository depend on config, so config must be fully loaded
            // before the constructor runs.
            this.empresa = configGeral.Empresa.Codigo;
            gravadorLog = new GravadorLog();

            repositorioIntegracaoPedido = new RepositorioIntegracaoPedido(configBanco, configGeral);
            processadorCli = new ProcessadorClientes(configBanco, config);
            // These subscriptions make events raised inside the client processor surface as
            // OnProcessoCli and OnLogCli on this class.
            processadorCli.OnAcaoCli += ProcessadorCli_onAcaoCli;
            processadorCli.OnLogCli += ProcessadorCli_onLogCli;
            repositorioPedido = new RepositorioPedido(configBanco, configGeral);
            repositorioMovEstoque = new RepositorioMovEstoque(configBanco, configGeral);

            repositorioProduto = new RepositorioProduto(configBanco, configGeral);
            repositorioEntidades = new RepositorioEntidades(configBanco, configGeral);
            repositorioNota = new RepositorioNotaFiscalEletronica(configBanco, configGeral);
            comunicadorWsPedido = new ComunicacaoWebServicePedidos(configGeral, configBanco);
            // Only this shared web client is wired here. The generated, invoiced and tracking
            // passes each build their own client and attach the same handler.
            comunicadorWsPedido.OnLog += ComunicacaoWebServicePedidos_OnLog;

            // Records in static Geral flags whether optional columns exist in the database, so
            // that other code can include or leave out those columns. Each new instance runs the
            // checks again and overwrites the shared flags.
            Geral.ExisteCampoUnidade = repositorioProduto.ChecarColunaExisteTabela("ProdutosAnuncio", "Unidade");
            Geral.ExisteCampoTipoConversao = repositorioProduto.ChecarColunaExisteTabela("ProdutosAnuncio", "TipoConversao");
            Geral.ExisteCampoFatorConversao = repositorioProduto.ChecarColunaExisteTabela("ProdutosAnuncio", "FatorConversao");
            Geral.ExisteCampoTipoVariacao = repositorioProduto.ChecarColunaExisteTabela("ProdutosAnuncio", "TipoVariacao");
            Geral.ExisteCampoArquivoJsonPedido = repositorioProduto.ChecarColunaExisteTabela("IntegracaoPedido", "ArquivoJsonPedido");
            Geral.ExisteCampoCodListaIntegracaoItem = repositorioProduto.ChecarColunaExisteTabela("IntegracaoPedidoItem", "CodLista");
            Geral.ExisteCampoValorCustoForIntegracaoItem = repositorioProduto.ChecarColunaExisteTabela("IntegracaoPedidoItem", "ValorCustoFor");
        }

        /// <summary>
        /// Ciclo principal
        /// </summary>
        public void ProcessarPedidos()
        {
            try
            {
                // When the file-replay flag is on, only the folder replay runs, and it does
                // nothing if no folder is set. Otherwise the four passes run only while Fl_Pedidos
                // is off.
                if (ConfigDebug.Fl_ProcessarArquivosPedidos)
                {
                    if (!string.IsNullOrEmpty(ConfigDebug.PastaArquivosProcessar))
                        ProcessarArquivosEspecificos();
                }
                else
                {
                    if (!ConfigDebug.Fl_Pedidos)
                    {
                        // The passes run in this order, and an exception escaping any of them
                        // skips the rest and lands in the catch below. ProcessarPedidosGerados
                        // rethrows when its list query fails, so a failure there also skips the
                        // invoice and tracking passes for this cycle.
                        ProcessarPedidosPendentesDeImportacao();
                        ProcessarPedidosGerados();
                        ProcessarPedidosFaturados();
                        ProcessarRastreamento();
                    }
                }
                // Sent on normal completion, after every pass has finished.
                OnAcao?.Invoke("Aguardando Próximo Processamento...", 0, 0);
            }
            catch (Exception ex)
            {
                // GravarLog returns the text that was written, and that text is forwarded to
                // subscribers.
                string msg = gravadorLog.GravarLog(ex.Message);
                OnLog?.Invoke(msg);
            }
        }

        /// <summary>
        /// Importa os pedidos de um PATH de arquivos JSON especificos
        /// </summary>
        private void ProcessarArquivosEspecificos()
        {
            // Each JSON file in the debug folder is treated as one full order payload, in the same
            // shape that ObjDadosPedido deserializes.
            DirectoryInfo d = new DirectoryInfo(ConfigDebug.PastaArquivosProcessar);

            // GetFiles with a pattern only looks at the folder itself, not at its subfolders.
            FileInfo[] Files = d.GetFiles("*.json"); // Getting Json files
            int count = 0;
            string jsonObj;
            foreach (FileInfo file in Files)
            {
                jsonObj = string.Empty;
                Order pedido = null;

                // count is increased before parsing, so a file that fails to parse still advances
                // the progress counter shown to OnAcao.
                count++;
                try
                {
                    jsonObj = File.ReadAllText(file.FullName);
                    ObjDadosPedido objPedido = Geral.ObterObjetoJSON<ObjDadosPedido>(jsonObj);
                    // If reading or deserializing fails, pedido stays null and the file is skipped
                    // after the error is reported.
                    pedido = objPedido.Order;
                }
                catch (Exception ex)
                {
                    string msgErro = "Erro ao converter String para Json: " + ex.Message;
                    OnAcao?.Invoke(msgErro, count, Files.Length);
                }

                if(pedido != null)
                {
                    try
                    {
                        // An id that is not numeric or that parses to zero makes the file be
                        // skipped without any log entry.
                        if (!int.TryParse(pedido.id, out int idPed) || idPed == 0 )
                        {
                            continue;
                        }

                        // Logs and returns an empty list when the order has no items, and
                        // processing still goes on until CriarMovEstoque leaves ListaItens empty.
                        List<ProductSold> itensPed = ObterItensPedido(pedido.ProductsSold, idPed);
                        
                        // A customer_id of "0" is treated as an order with no customer data, so no
                        // order is created for it.
                        if(pedido.customer_id.Equals("0"))
                        {
                            string msg = "Pedido Site Número " + pedido.id + " não será criado porque não tem dados do cliente: Código do Cliente no Pedido: " + pedido.customer_id;
                            OnLog?.Invoke(gravadorLog.GravarLog(msg));
                            continue;
                        }

                        // ChecarDadosCliente already logs which address fields are missing, so the
                        // file is simply skipped here.
                        if (!ChecarDadosCliente(pedido))
                        {
                            continue;
                        }

                        // When ChecarMarketPlace returns false for the configured marketplace
                        // rules, the file is skipped.
                        bool flagMarketplace = Geral.ChecarMarketPlace(configGeral.ConfigPedido.ConfigAdicionais, pedido);
                        if(!flagMarketplace)
                        {
                            continue;
                        }

                        // Stores the raw JSON, and an XML copy of it wrapped in a Root element, in
                        // static Configuracoes fields. CriarIntegracaoPedido copies both into the
                        // integration record, so they have to be set before it runs.
                        Configuracoes.JsonPedidoOriginal = jsonObj;
                        var node = JsonConvert.DeserializeXNode(jsonObj, "Root");
                        Configuracoes.JsonPedido = node.ToString();

                        // A null result means creation was stopped or failed, and
                        // CriarPedidoIxvinia has already logged the reason.
                        PedidoIxvinia pedidoIxvinia = CriarPedidoIxvinia(pedido);
                        if (pedidoIxvinia == null)
                        {
                            continue;
                        }
                        if (string.IsNullOrEmpty(pedidoIxvinia.CodEntidade))
                        {
                            continue;
                        }

                        // Fills pedidoIxvinia.ListaItens. If no item of the order was found
                        // locally, the list stays empty and the order is skipped below.
                        CriarMovEstoque(itensPed, pedidoIxvinia, pedido);
                        //Checar se o pedido tem itens
                        if (pedidoIxvinia.ListaItens == null || pedidoIxvinia.ListaItens.Count == 0)
                        {
                            continue;
                        }

                        // Takes the IPI out of the freight using the highest item rate. Example: a
                        // freight of 11.00 with a highest rate of 10 becomes 11.00 / 1.10 = 10.00.
                        // If no item has IPI, the freight stays as it is.
                        decimal maxIPI = pedidoIxvinia.ListaItens.Max(x => x.AliqIPI);
                        if (pedidoIxvinia.ValorFrete > 0 && maxIPI > 0)
                            pedidoIxvinia.ValorFrete = Math.Round(pedidoIxvinia.ValorFrete / (1 + (maxIPI / 100)), 2);

                        // The integration record is only built once the order and its items are
                        // written. AjustarPedido receives that record after its IdRegistro has
                        // been set, and TotalizarPedido runs last.
                        bool resultadoGravacao = GravarPedidoIxvinia(pedidoIxvinia);
                        if (resultadoGravacao)
                        {
                            try
                            {
                                IntegracaoPedido integPedido = CriarIntegracaoPedido(pedidoIxvinia, pedido);
                                integPedido.ItensPedido = CriarIntegracaoPedidoItem(pedido.ProductsSold, pedidoIxvinia.ListaItens);
                                integPedido.IdRegistro = GravarIntegracaoPedido(integPedido);

                                repositorioPedido.AjustarPedido(pedidoIxvinia, integPedido);
                                repositorioPedido.TotalizarPedido(pedidoIxvinia);
                            }
                            catch (Exception ex)
                            {
                                // A failure at this point is logged, but the order written above
                                // stays in the database.
                                OnLog?.Invoke(gravadorLog.GravarLog(ex.Message));
                                gravadorLog.GravarLog(ex.Message);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The inner exception text is appended to the message, so the cause shows
                        // up in the progress message.
                        string msgErro = ex.Message;
                        if (ex.InnerException != null && !string.IsNullOrEmpty(ex.InnerException.Message))
                            msgErro += " - " + ex.InnerException.Message;
                        OnAcao?.Invoke(msgErro, count, Files.Length);
                    }
                }
            }
        }

        /// <summary>
        ///  Importa Pedidos Pendentes de Importação
        /// </summary>
        public void ProcessarPedidosPendentesDeImportacao()
        {
            try
            {   
                // Clears the orders from the previous run, so only this run's pages are processed.
                pedidos = null;
                ObjPedidos objPedidos;
                int page = 0;
                int total = 1;
                int offset = 0;

                OnAcao?.Invoke("Obtendo Pedidos Pendentes de Importação...", 1, 1);

                // StatusPedido holds status filters separated by semicolons, and the paging loop
                // below runs once for each of them.
                string[] listaStatus = configGeral.ConfigPedido.StatusPedido.Split(';');
                if (listaStatus.Length > 0)
                {
                    for (int a = 0; a < listaStatus.Length; a++)
                    {
                        // Keeps fetching pages until the reported offset reaches the reported
                        // total. page is increased before the call and then replaced by the page
                        // number the API returns. A paging field that does not parse becomes 0,
                        // and with total and offset both at 0 the loop ends.
                        while (offset < total)
                        {
                            page++;
                            objPedidos = comunicadorWsPedido.ObterPedidosNovo(page, listaStatus[a]);
                            int.TryParse(objPedidos.paging.page, out page);
                            int.TryParse(objPedidos.paging.total, out total);
                            int.TryParse(objPedidos.paging.offset, out offset);
                            // Adds this page's orders to the shared pedidos array. It does not
                            // process them yet.
                            TratarRetornoAPI(objPedidos, total);
                        }

                        // Resets the paging state so that the next status filter starts again from
                        // page 1.
                        page = 0;
                        total = 1;
                        offset = 0;
                    }
                }

                if (pedidos != null)
                    TratarRetornoNovo();
            }
            catch (Exception ex)
            {
                OnLog?.Invoke(gravadorLog.GravarLog(ex.Message));
            }
        }

        /// <summary>
        /// Processa os status  e código de rastreio dos pedidos que foram importados para o sistema e atualiza as informações na loja
        /// </summary>
        private void ProcessarPedidosGerados()
        {
            //Obter pedidos gerados e ainda não Sincronizados
            int step = 0;
            string msg = string.Empty;
            List<PedidoDTO> listaPed = null;
            int codStatusPed;
            ComunicacaoWebServicePedidos comunicadorWsPedidoGerado;

            //Obter listagem dos pedidos gerados pelo IXVINIA2003
            try
            {
                OnAcao?.Invoke("Obtendo Pedidos Pendentes de Atualização...", 1, 1);
                // A null list means nothing is pending, and the pass returns without contacting
                // the store.
                listaPed = repositorioPedido.ObterPedidosPendentesAtualizacao();
                if (listaPed == null)
                    return;
            }
            catch (Exception ex)
            {
                msg = "Erro ao obter listagem de pedidos pendentes de atualização: " + ex.Message;
                LogIntegracao log = new LogIntegracao() { Tabela = "Pedidos", Operacao = EnumTipoOperacao.Importacao, Chave = string.Empty, Observacoes = msg };
                RegistrarLog(log);
                OnLog?.Invoke(msg);
                gravadorLog.GravarLog(msg);
                // Rethrows after logging. ProcessarPedidos therefore stops this cycle here and
                // skips the invoice and tracking passes.
                throw new Exception(msg);
            }

            //Percorrer os pedidos gerados
            step = 0;
            // A separate web client is used for this pass, with its log forwarded in the same way
            // as the shared one.
            comunicadorWsPedidoGerado = new ComunicacaoWebServicePedidos(configGeral, configBanco);
            comunicadorWsPedidoGerado.OnLog += ComunicacaoWebServicePedidos_OnLog;

            foreach (PedidoDTO pedidoDto in listaPed)
            {
                try
                {
                    step++;
                    msg = string.Format("Processando Pedido Tray {0} - No. Ixvinia: {1} ...", pedidoDto.IdPedidoTray, pedidoDto.CodPedido);
                    // step counts every order, including local-only orders that are skipped
                    // further down.
                    OnAcao?.Invoke(msg, step, listaPed.Count);

                    codStatusPed = 0;
                    // An order with no numeric store id was created locally. It is only marked as
                    // synced and, if it has no tracking number, given "SEM RASTREIO". It is never
                    // sent to the store.
                    if (!int.TryParse(pedidoDto.IdPedidoTray, out int idPedTray) || idPedTray == 0)
                    {
                        //Pedido do IXVINIA sem origem na loja virtual
                        repositorioPedido.AtualizarSincPedidos(pedidoDto);
                        if (string.IsNullOrEmpty(pedidoDto.NumRastreio))
                        {
                            try
                            {
                                repositorioPedido.AtualizarCodigoRastreio("SEM RASTREIO", pedidoDto.Empresa, pedidoDto.CodPedido);
                            }
                            catch (Exception ex)
                            {
                                LogIntegracao logRastreio = new LogIntegracao() { Operacao = EnumTipoOperacao.Atualizacao, Tabela = "Pedidos", Chave = pedidoDto.CodPedido.ToString(), Observacoes = ex.Message };
                                RegistrarLog(logRastreio);
                                OnLog?.Invoke(ex.Message);
                            }
                        }
                        continue;
                    }

                    //Obter Status do Pedido na loja
                    if (configGeral.ConfigPedido.ConfigAdicionais.Status.Count > 0)
                    {
                        // Each entry has the form "storeStatus=localStatus". Example: with "5=3",
                        // a local order whose status is 3 sets the store status to 5. The first
                        // matching entry wins, and if none matches, codStatusPed stays 0 and the
                        // store is not contacted.
                        foreach (string status in configGeral.ConfigPedido.ConfigAdicionais.Status)
                        {
                            string[] arrStatus = status.Split('=');
                            int.TryParse(arrStatus[1],out int codStatusIxvinia);
                            if(pedidoDto.CodStatusPed == codStatusIxvinia)
                            {
                                int.TryParse(arrStatus[0], out codStatusPed);
                                break;
                            }
                        }
                    }

                    //Checar se o status da loja virtual do Pedido deve ser atualizado
                    if (codStatusPed > 0)
                    {
                        //O pedido originou-se na loja virtual. Localizar pedido na loja e checar por atualizações
                        Order pedidoWeb = comunicadorWsPedidoGerado.ObterDadosPedido(idPedTray.ToString());

                        // A null result means the store returned nothing for this id. The order is
                        // still marked as synced below.
                        if (pedidoWeb != null)
                        {
                            // The store status is left alone when the order is already FINALIZADO
                            // or ENVIADO there, whatever the case of the text.
                            if (!pedidoWeb.status.ToUpper().Equals("FINALIZADO") && !pedidoWeb.status.ToUpper().Equals("ENVIADO"))
                            {
                                //Atualizar Status do Pedido Web
                                msg = "Atualizando Status do Pedido " + pedidoWeb.id + " no site: Status Atual: " + pedidoWeb.status + string.Format(" - Novo Status: {0}", codStatusPed);
                                LogIntegracao log = new LogIntegracao() { Operacao = EnumTipoOperacao.Atualizacao, Tabela = "Order", Chave = pedidoWeb.id, Observacoes = msg };
                                RegistrarLog(log);
                                bool resStatus = comunicadorWsPedidoGerado.AtualizarStatusPedidoSite(codStatusPed, idPedTray.ToString());
                            }

                            // The local order number is written into the store order's customer
                            // note only when the note does not already contain "PEDIDO IXVINIA",
                            // so that repeated cycles do not add it again.
                            if (!pedidoWeb.customer_note.ToUpper().Contains("PEDIDO IXVINIA"))
                                comunicadorWsPedidoGerado.AtualizarNumPedidoIxviniaNaTray(pedidoWeb, pedidoDto.CodPedido, pedidoDto.CodEntidade);
                        }
                    }

                    //Atualizar dados do pedido do IXVINIA
                    repositorioPedido.AtualizarSincPedidos(pedidoDto);
                }
                catch (Exception ex)
                {
                    // The error is recorded for this order only, and the loop moves on to the next
                    // one.
                    msg = string.Format("Erro ao atualizar Dados do Pedido {0}: {1}", pedidoDto.CodPedido, ex.Message);
                    LogIntegracao log = new LogIntegracao() { Operacao = EnumTipoOperacao.Atualizacao, Tabela = "Pedidos", Chave = pedidoDto.CodPedido.ToString(), Observacoes = msg };
                    RegistrarLog(log);
                }
            }
        }

        /// <summary>
        /// Sincronizar Dados fiscais (NFE, CTE, NFSE)
        /// </summary>
        private void ProcessarPedidosFaturados()
        {
            try
            {
                OnAcao?.Invoke("Obtendo Pedidos Faturados...", 1, 1);

                // A null list means no invoices are pending, and the pass ends.
                List<NotaFiscalEletronica> listaNotasPendentesTray = repositorioNota.ObterNotasPendentes();
                if(listaNotasPendentesTray == null)
                    return;

                ComunicacaoWebServicePedidos comunicadorWs = new ComunicacaoWebServicePedidos(configGeral, configBanco);
                comunicadorWs.OnLog += ComunicacaoWebServicePedidos_OnLog; ;

                int passo = 0;
                foreach(NotaFiscalEletronica notaPend in listaNotasPendentesTray)
                {
                    // An invoice with no local order code or no store order id cannot be matched.
                    // It only has its transaction status updated and is then skipped.
                    if(notaPend.CodPedido == 0 || string.IsNullOrEmpty(notaPend.Pedido_Id))
                    {
                        repositorioNota.AtualizarStatusTransacaoNota(notaPend);
                        continue;
                    }

                    passo++;
                    OnAcao?.Invoke("Processando Dados Fiscais do Pedido Tray Nº " + notaPend.Pedido_Id + "...", passo, listaNotasPendentesTray.Count);

                    // The returned code decides what happens. For any value other than the two
                    // cases below, nothing is sent and flagNotaEnviada stays false.
                    string result = comunicadorWs.ChecarExistenciaDadosNota(notaPend);
                    bool flagNotaEnviada = false;
                    switch(result)
                    {
                        case "100":
                            //Status da nota = Autorizada e TransactionId igual site
                            repositorioNota.AtualizarStatusTransacaoNota(notaPend);
                            flagNotaEnviada = true;
                            break;
                        case "101":
                            //Status pendente - Atualizar os dados da Nota na loja
                            comunicadorWs.EnviarDadosNotaTray(notaPend, repositorioNota);
                            flagNotaEnviada = true;
                            break;
                    }

                    // Only when the invoice was confirmed or sent, and IdOrdemNaDuplicata is on,
                    // is the sale number written onto the invoice's installments.
                    if (flagNotaEnviada)
                    {
                        if (configGeral.ConfigPedido.ConfigAdicionais.IdOrdemNaDuplicata)
                            repositorioNota.AtualizarNumVendaDuplicata(notaPend.CodControle, notaPend.Empresa);
                    }

                    //Atualizar o status
                    if(notaPend.Sequencia > 0)
                    {
                        // This runs whether or not the invoice was sent, as long as Sequencia is
                        // positive. A failure while updating the integration record is logged
                        // without stopping the loop.
                        repositorioPedido.AtualizarStatusLogPedidoTray(notaPend.CodPedido, notaPend.Sequencia, notaPend.Empresa);

                        try
                        {
                            repositorioIntegracaoPedido.AtualizarDadosNota(notaPend);
                        }
                        catch (Exception ex)
                        {
                            gravadorLog.GravarLog(ex.Message);
                            OnLog?.Invoke(ex.Message);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An unexpected error stops the rest of the invoice list for this cycle.
                string msgErro = "Erro ao processar dados da nota: " + ex.Message;
                string msg = gravadorLog.GravarLog(msgErro);
                OnLog?.Invoke(msg);
            }
        }

        /// <summary>
        /// Processar rastreios dos pedidos de Origem Tray
        /// </summary>
        private void ProcessarRastreamento()
        {
            try
            {
                OnAcao?.Invoke("Obtendo Rastreios Pendentes...", 1, 1);

                // A null list means no tracking is pending.
                List<IntegracaoPedido> listaIntPed = repositorioIntegracaoPedido.ObterRastreiosPendentes();
                if(listaIntPed == null)
                    return;

                ComunicacaoWebServicePedidos comunicadorWs = new ComunicacaoWebServicePedidos(configGeral, configBanco);
                comunicadorWs.OnLog += ComunicacaoWebServicePedidos_OnLog;

                int step = 0;
                string msg = string.Empty;
                foreach(IntegracaoPedido intPed in listaIntPed)
                {
                    // Records without an integration id are skipped and are not counted in the
                    // progress.
                    if(intPed.IdRegistro == 0)
                    {
                        continue;
                    }

                    step++;
                    OnAcao?.Invoke("Processando Rastreio do Pedido Tray No: " + intPed.NumeroPedidoOrigem + "...", step, listaIntPed.Count);
                
                    // The store order is fetched again each time to read its current tracking code
                    // and status.
                    Order order = comunicadorWs.ObterDadosPedido(intPed.NumeroPedidoOrigem);
                    if(order == null)
                    {
                        // An order the store no longer returns is logged and marked "SEM RASTREIO"
                        // on the integration record.
                        msg = "Pedido Tray No: " + intPed.NumeroPedidoOrigem + " não encontrado na loja virtual";
                        LogIntegracao logInt = new LogIntegracao() { Operacao = EnumTipoOperacao.Importacao, Tabela = "Order", Chave = intPed.NumeroPedidoOrigem, Observacoes = msg };
                        RegistrarLog(logInt);
                        try
                        {
                            bool result = repositorioIntegracaoPedido.AtualizarRastreio(intPed.IdRegistro, "SEM RASTREIO");
                        }
                        catch (Exception ex)
                        {
                            logInt.Operacao = EnumTipoOperacao.Atualizacao;
                            logInt.Tabela = "IntegracaoPedido";
                            logInt.Chave = intPed.NumeroPedidoOrigem;
                            logInt.Observacoes = "Erro ao atualizar código rastreio tabela IntegracaoPedido: " + ex.Message;
                            RegistrarLog(logInt);
                        }

                        continue;
                    }

                    //Verificar se o rastreio está disponivel
                    if (!string.IsNullOrEmpty(order.sending_code))
                    {
                        try
                        {
                            string tempCodRastreio = order.sending_code;
                            // A code longer than 30 characters is replaced by its first 29
                            // characters before it is saved.
                            if (tempCodRastreio.Length > 30)
                                tempCodRastreio = tempCodRastreio.Substring(0, 29);

                            // The local order is updated first. If that update reports false, the
                            // integration record is not touched.
                            bool result = repositorioPedido.AtualizarCodigoRastreio(tempCodRastreio, intPed.EmpresaPedidoGerado, intPed.CodPedidoGerado);
                            if (!result)
                            {
                                continue;
                            }

                            repositorioIntegracaoPedido.AtualizarRastreio(intPed.IdRegistro, tempCodRastreio);
                            continue;
                        }
                        catch (Exception ex)
                        {
                            LogIntegracao logInt = new LogIntegracao() { Operacao = EnumTipoOperacao.Atualizacao, Chave = intPed.CodPedidoGerado.ToString(), Tabela = "Pedidos", Observacoes = ex.Message };
                            RegistrarLog(logInt);
                        }

                        continue;
                    }

                    //Rastreio ainda não disponivel
                    //Verificar se pedido foi cancelado ou esta a mais de 30 dias na transportadora

                    double qtdDias = intPed.DataFaturamento == null ? 0 : (DateTime.Now.Date - intPed.DataFaturamento.Value.Date).TotalDays;
                    // Marks the record "SEM RASTREIO" when the store order is cancelled, or when
                    // 30 or more calendar days have passed since invoicing. Example: invoiced 30
                    // days ago gives qtdDias 30, which qualifies. With no invoice date the count
                    // is 0, so only cancellation applies.
                    if (order.status.ToUpper().Equals("CANCELADO") || qtdDias >= 30)
                    {
                        //Substituir Código de rastreio
                        try
                        {
                            bool result = repositorioIntegracaoPedido.AtualizarRastreio(intPed.IdRegistro, "SEM RASTREIO");
                        }
                        catch(Exception ex)
                        {
                            LogIntegracao logInt = new LogIntegracao() { Operacao = EnumTipoOperacao.Atualizacao, Chave = intPed.CodPedidoGerado.ToString(), Tabela = "IntegracaoPedido", Observacoes = ex.Message };
                            RegistrarLog(logInt);
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                // An unexpected error ends the tracking pass for the remaining records.
                string msgErro = "Erro ao processar rastreamento: " + ex.Message;
                string msg = gravadorLog.GravarLog(msgErro);
                OnLog?.Invoke(msg);
            }
        }

        /// <summary>
        /// Executa ações de acordo com a solicitações
        /// </summary>
        /// <param name="listaOpcoes"></param>
        public void ProcessarOpcoesPedido(Dictionary<string, object> listaOpcoes)
        {
            try
            {
                // Only the key "StatusPed" with the value "ListarStatus" does anything, and every
                // other option is ignored. Exceptions rethrown by ListarStatusPed are reported
                // here through OnLog.
                foreach (KeyValuePair<string, object> opcao in listaOpcoes)
                {
                    if(opcao.Key.Equals("StatusPed"))
                    {
                        if(opcao.Value.ToString().Equals("ListarStatus"))
                            ListarStatusPed();


                    }
                }
            }
            catch (Exception ex)
            {
                string msgErro = "Erro ao processar opções do Pedidos: " + ex.Message;
                OnLog?.Invoke(msgErro);
            }
        }

        /// <summary>
        /// Processar o retorno das consultas de Pedidos
        /// </summary>
        /// <param name="_pedidos"></param>
        /// <param name="_total"></param>
        private void TratarRetornoAPI(ObjPedidos _pedidos, int _total)
        {
            // An empty or null page leaves the array unchanged.
            List<Order> listaPedidos = Geral.ToListObject<Order>(_pedidos.Orders.ToArray());

            if (listaPedidos == null || listaPedidos.Count == 0)
                return;

            //Criar Array Temporário para Importação
            int step = -1;
            // step points at the last filled slot, so step++ reaches the first new one. Example: a
            // first page of 50 fills indexes 0 to 49. A second page of 30 sets step to 49, resizes
            // the array to 80 and fills indexes 50 to 79.
            if (pedidos == null)
                pedidos = new Order[listaPedidos.Count];
            else
            {
                step = pedidos.Length - 1;
                Array.Resize(ref pedidos, pedidos.Length + listaPedidos.Count);
            }
            
            foreach (Order pedido in listaPedidos)
            {
                step++;
                // The number shown is the zero-based array index, compared with the total for the
                // current status.
                string msg = string.Format("Processando Pedido {0} de {1} - Id: {2}", step, _total, pedido.id);
                OnAcao?.Invoke(msg, step, _total);
                pedidos[step] = pedido;
            }
        }

        /// <summary>
        /// processar Retorno das consultas de pedidos via metodo Novo
        /// </summary>
        private void TratarRetornoNovo()
        {
            //Processando Dados Retornados

            int count = 0;
            // Each order in the list is fetched again in full by id, because the listing is only
            // used to collect ids.
            foreach (Order order in pedidos)
            {
                count++;
                string msg = "Processando Pedido " + order.id + " ...";
                OnAcao?.Invoke(msg, count, pedidos.Length);

                Order pedido = comunicadorWsPedido.ObterDadosPedido(order.id);

                if (pedido == null)
                    continue;

                // A failed parse leaves idPed at 0, which is handled the same way as an explicit
                // zero id.
                int.TryParse(pedido.id, out int idPed);
                
                if (idPed == 0)
                {
                    LogIntegracao log = new LogIntegracao() { Observacoes = "Pedido não integrado por não existir Código de pedido válido da Tray", Chave = string.Empty, Operacao = EnumTipoOperacao.Importacao, Tabela = "Order" };
                    RegistrarLog(log);
                    continue;
                }

                //Gravar JSON original da consulta
                if (ConfigDebug.Fl_Debug)
                {
                    // Writes whatever Configuracoes.JsonPedidoOriginal holds at this moment to the
                    // Log folder under the application directory, one file per order id.
                    string filePath = AppDomain.CurrentDomain.BaseDirectory + "\\Log\\Pedido_" + order.id + ".json";
                    File.WriteAllText(filePath, Configuracoes.JsonPedidoOriginal);
                }

                //Verificar se o Pedido é de um MarketPlace
                bool flagMarketplace = Geral.ChecarMarketPlace(configGeral.ConfigPedido.ConfigAdicionais, pedido);
                if (!flagMarketplace)
                {
                    continue;
                }

                OnAcao?.Invoke("Checando se pedido já foi importado: " + order.id + "...", count, pedidos.Length);
                //Verificar se pedido já foi criado anteriormente
                IntegracaoPedido integracaoPedido = repositorioIntegracaoPedido.ObterIntegracaoPedidoPorId(pedido.id);
                if (integracaoPedido != null)
                {
                    // The cancellation check reads the status from the listing entry, not from the
                    // order that was just fetched.
                    if (order.status.ToUpper().Equals("CANCELADO"))
                        IntegracaoPedido_OnIntegracaoCancelada(integracaoPedido);

                    // The generated order number is written back into the store note only when the
                    // note does not already contain it.
                    if(!pedido.customer_note.Contains(integracaoPedido.CodPedidoGerado.ToString()))
                        comunicadorWsPedido.AtualizarNumPedidoIxviniaNaTray(pedido, integracaoPedido.CodPedidoGerado, integracaoPedido.CodEntidade);

                    // Re-sends the configured import status for an order that was already
                    // integrated, so the store reflects the import even after an earlier status
                    // update did not apply.
                    if(configGeral.ConfigPedido.CodStatusPedImp > 0)
                    {
                        comunicadorWsPedido.AtualizarStatusPedidoSite(pedido, configGeral.ConfigPedido.CodStatusPedImp);
                        LogIntegracao log = new LogIntegracao() { Observacoes = "Pedido " + order.id + " já integrado. Atualização de status na Tray", Chave = order.id, Operacao = EnumTipoOperacao.Importacao, Tabela = "Order" };
                        RegistrarLog(log);
                    }
                    continue;
                }

                OnAcao?.Invoke("Checando estoque dos Itens do Pedido: " + order.id + " ...", count, pedidos.Length);
                // Runs before the customer checks, so an order with no items is logged even if it
                // is later rejected because of its customer.
                List<ProductSold> itensPedido = ObterItensPedido(pedido.ProductsSold, idPed);

                //Verificar se o pedido esta sem dados do cliente
                if(pedido.customer_id.Equals("0"))
                {
                    // The message uses order.customer_id from the listing entry, while the check
                    // above reads the fetched pedido.
                    msg = "Pedido Site Número " + order.id + " não será criado porque não tem dados do cliente: Código do Cliente no Pedido: " + order.customer_id;
                    OnLog?.Invoke(gravadorLog.GravarLog(msg));
                    LogIntegracao log = new LogIntegracao() { Observacoes = msg, Chave = order.id, Operacao = EnumTipoOperacao.Importacao, Tabela = "Order" };
                    RegistrarLog(log);
                    continue;
                }
                //Verificar se os dados do cliente estão OK
                if(!ChecarDadosCliente(pedido))
                {
                    continue;
                }

                //Gerar Pedido no Ixvinia2003
                OnAcao?.Invoke("Criando Pedido " + order.id + " ...", count, pedidos.Length);
                // Returns null when creation fails or is stopped, for example for a fulfillment
                // order when GerarPedidoMercadoFull is off.
                PedidoIxvinia pedidoIxvinia = CriarPedidoIxvinia(pedido);
                if(pedidoIxvinia == null)
                {
                    continue;
                }

                // An entity without a code means no customer record could be linked, so the order
                // is logged and skipped.
                if(string.IsNullOrEmpty(pedidoIxvinia.CodEntidade))
                {
                    msg = "Pedido Site Número " + order.id + " não será criado por não encontrar a Entidade " + order.Customer.name;
                    string retLog = gravadorLog.GravarLog(msg);
                    OnLog?.Invoke(retLog);
                    LogIntegracao logInt = new LogIntegracao() { Chave = order.id, Observacoes = msg, Operacao = EnumTipoOperacao.Atualizacao, Tabela = "Order" };
                    RegistrarLog(logInt);
                    continue;
                }

                // Builds the item lines, and their total is then adjusted to the store's partial
                // total.
                CriarMovEstoque(itensPedido, pedidoIxvinia, pedido);
                //Checar se o pedido tem itens
                if (pedidoIxvinia.ListaItens == null || pedidoIxvinia.ListaItens.Count == 0)
                {
                    LogIntegracao logInt = new LogIntegracao() { Chave = order.id, Observacoes = "Pedido " + order.id + " não será criado porque não encontrou itens para o pedido", Operacao = EnumTipoOperacao.Atualizacao, Tabela = "Order" };
                    RegistrarLog(logInt);
                    continue;
                }

                // Same freight IPI removal as in the file replay, for example 22.00 at a highest
                // rate of 10 becomes 20.00.
                decimal ipiMax = pedidoIxvinia.ListaItens.Max(x => x.AliqIPI);
                if (pedidoIxvinia.ValorFrete > 0 && ipiMax > 0) 
                    pedidoIxvinia.ValorFrete = Math.Round((pedidoIxvinia.ValorFrete / (1 + (ipiMax / 100))), 2);

                bool resultadoGravacao = GravarPedidoIxvinia(pedidoIxvinia);
                if (resultadoGravacao)
                {
                    //Gerar registro de Integração 
                    try
                    {
                        // A null result is turned into an exception so that the catch below logs
                        // it.
                        integracaoPedido = CriarIntegracaoPedido(pedidoIxvinia, pedido);
                        if (integracaoPedido == null)
                            throw new Exception("Erro ao gerar registo Integração Pedido!");

                        integracaoPedido.ItensPedido = CriarIntegracaoPedidoItem(pedido.ProductsSold, pedidoIxvinia.ListaItens);
                        integracaoPedido.IdRegistro = GravarIntegracaoPedido(integracaoPedido);

                        //Ajustar Dados do Pedido 
                        repositorioPedido.AjustarPedido(pedidoIxvinia, integracaoPedido);
                        repositorioPedido.TotalizarPedido(pedidoIxvinia);
                    }
                    catch(Exception ex)
                    {
                        string msgErro = ex.Message;
                        if (ex.InnerException != null && !string.IsNullOrEmpty(ex.InnerException.Message))
                            msgErro += " - " + ex.InnerException.Message;
                        msgErro += " - " + ex.StackTrace;
                        OnLog?.Invoke(gravadorLog.GravarLog(ex.Message));
                        gravadorLog.GravarLog(ex.Message);
                    }

                    //Atualizar status e número do Pedido na Tray via Webservice
                    if (configGeral.ConfigPedido.CodStatusPedImp > 0)
                        comunicadorWsPedido.AtualizarStatusPedidoSite(pedido, configGeral.ConfigPedido.CodStatusPedImp);
                    // After a successful write the store is updated even if the integration record
                    // step failed, so the store shows the new local number and status.
                    comunicadorWsPedido.AtualizarNumPedidoIxviniaNaTray(order, pedidoIxvinia.CodPedido, pedidoIxvinia.CodEntidade);
                }
            }
        }

        /// <summary>
        /// Criar Pedido de Venda no IXVINIA a partir do Pedido da Tray
        /// </summary>
        /// <param name="ped"></param>
        /// <returns></returns>
        private PedidoIxvinia CriarPedidoIxvinia(Order ped)
        {
            try
            {
                int codCidade = 0;
                int intCepNovo = 0;
                int intCepAntigo = 0;
                string cepNovo = string.Empty;
                string cepAntigo = string.Empty;
                int seqObs = 0;
                Customer clienteTray = ped.Customer;
                // Replacing the dot with a comma lets the value parse under a culture whose
                // decimal separator is a comma. A parse that fails leaves 0, so a missing freight,
                // discount or commission counts as zero.
                decimal.TryParse(ped.shipment_value.Replace(".", ","), out decimal vrFrete);
                decimal.TryParse(ped.partial_total.Replace('.', ','), out decimal vrPartialTotal);
                decimal.TryParse(ped.discount.Replace('.', ','), out decimal discoutPedido);
                decimal.TryParse(ped.total_comission.Replace('.', ','), out decimal vrTarifas);
                // These flags come from a case-insensitive text match on point_sale and later
                // control freight, discount, complementary value and custom status handling.
                bool flAmazonML = ped.point_sale.ToUpper().Contains("MERCADO LIVRE");
                bool flAmazonShopee = ped.point_sale.ToUpper().Contains("SHOPEE");
                decimal.TryParse(ped.payment_method_rate.Replace(".", ","), out decimal TaxaPagamento);
                // Only the size of the payment-method rate is used, and it is added to the
                // discount further down.
                if (TaxaPagamento < 0)
                    TaxaPagamento *= -1;

                // The third argument is passed as false.
                string codCondPagto = Geral.ObterCondPagto(configGeral, ped, false);

                //Obter cliente - Verificar se cliente existe e se existir, ver se ele precisa ser atualziado
                Entidades entidade = ProcurarClienteNovo(ped);

                // The fulfillment check needs the status text, a "FULFILLMENT" marker in the store
                // note and a configured store status greater than 0.
                if (entidade != null)
                {
                    //Verificar se é um pedido do Mercado Full do Ml
                    if(ped.status.ToUpper().Equals("AGUARDANDO ENVIO ML") && ped.store_note.ToUpper().Contains("FULFILLMENT") && configGeral.ConfigPedido.ConfigAdicionais.StatusTrayPedidoMercadoFull.GetValueOrDefault(0) > 0)
                    {
                        try
                        {
                            int _codStatusTray = configGeral.ConfigPedido.ConfigAdicionais.StatusTrayPedidoMercadoFull.Value;
                            // A failed status update is logged, and the decision on whether to
                            // create the order still follows.
                            comunicadorWsPedido.AtualizarStatusPedidoSite(ped, _codStatusTray);
                        }
                        catch (Exception ex)
                        {
                            string msgErro = "Erro ao atualizar status do pedido Mercado Full: " + ex.Message;
                            LogIntegracao log = new LogIntegracao() { Chave = ped.id, Observacoes = msgErro, Operacao = EnumTipoOperacao.Atualizacao, Tabela = "Order" };
                            RegistrarLog(log);
                        }

                        // Unless GerarPedidoMercadoFull is true, a fulfillment order only gets its
                        // store status changed and no local order is created.
                        if (!configGeral.ConfigPedido.ConfigAdicionais.GerarPedidoMercadoFull.GetValueOrDefault(false))
                            return null;
                    }
                }

                if (entidade == null)
                {
                    string msg = "Pedido Tray No: " + ped.id + " não será criado. Motivo: Cliente não encontrado e/ou criado";
                    // Thrown so that the catch at the end of this method logs it and returns null.
                    throw new System.ApplicationException(msg);
                }

                bool flagBloMargem = false;
                // FlagBloMargem is true only when the configured company Id matches one fixed
                // value, ignoring case.
                if (configGeral.Empresa.Id.ToUpper().Equals("BRANDY"))
                    flagBloMargem = true;


                string codCupomDesconto = string.Empty;
                decimal vrDescontoCupom = 0;
                // The coupon discount replaces the order discount only when the order discount is
                // 0.
                if(ped.coupon != null)
                {
                    decimal.TryParse(ped.coupon.discount.Replace('.', ','), out vrDescontoCupom);
                    if (!string.IsNullOrEmpty(ped.coupon.code)) codCupomDesconto = ped.coupon.code;
                }

                //Verificar se Valor do desconto está zerado porque tem algumas lojas que colocam o valor do desconto no cupom
                if (vrDescontoCupom > 0 && discoutPedido == 0)
                    discoutPedido = vrDescontoCupom;

                bool flLojaShopee = flAmazonShopee;

                // Example: a discount of 10.00 and a payment rate of -2.00 give 12.00. If the
                // Shopee flag is set and the freight is 5.00, the discount becomes 7.00. The
                // freight is only subtracted when the discount is above zero.
                discoutPedido += TaxaPagamento;
                if (flLojaShopee && discoutPedido > 0)
                    discoutPedido -= vrFrete;


                decimal vrValorComplemetar = 0;
                // When this option is on, commissions become a negative complementary value, for
                // example tariffs of 8.00 give -8.00. If SemFreteTaxasPedido is also on and the
                // point of sale matched, the freight is subtracted as well, so 8.00 and 5.00 give
                // -13.00.
                if(configGeral.ConfigPedido.ConfigAdicionais.GerarTarifaComoValorComplementarNegativo.GetValueOrDefault(false))
                {
                    vrValorComplemetar = vrTarifas * -1;
                    if (configGeral.ConfigPedido.ConfigAdicionais.SemFreteTaxasPedido && flAmazonML)
                        vrValorComplemetar += vrFrete * (-1);
                }

                // The order code stays 0 until GravarPedidoIxvinia inserts the header.
                // SetarVendaPresencial is read with .Value, so it must have a value in the
                // configuration or this throws, and the catch then returns null.
                PedidoIxvinia ped1 = new Modelo.PedidoIxvinia()
                {
                    Empresa = configGeral.Empresa.Codigo,
                    CodPedido = 0,
                    DataMovimento = DateTime.Now,
                    CodEntidade = entidade.Codigo,
                    CodOperacao = configGeral.ConfigPedido.CodOperacaoFiscal,
                    CodCondPagto = codCondPagto,
                    CodVendedorInterno = Geral.ObterVendedorInterno(configGeral, ped),
                    CodVendedorExterno = Geral.ObterVendedorExterno(configGeral, ped),
                    CodStatusPed = configGeral.ConfigPedido.CodStatusPedIxvinia,
                    CodTransp = Geral.ObterTransportadora(configGeral, ped),
                    TipoModFrete = configGeral.ConfigPedido.ConfigAdicionais.ModFrete,
                    NumPedidoCliente = ped.id,
                    CodBanco = Geral.ObterCodBanco(configGeral, ped.point_sale),
                    ValorFrete = configGeral.ConfigPedido.ConfigAdicionais.SemFreteTaxasPedido ? 0 : vrFrete,
                    Observacoes = string.Empty,
                    CodDepartamento = configGeral.ConfigPedido.ConfigAdicionais.CodDepartamento,
                    ValorDesconto = discoutPedido,
                    FlagBloMargem = flagBloMargem,
                    IndDestinoOperacao = configGeral.ConfigPedido.ConfigAdicionais.SetarVendaPresencial.Value ? 1 : 0,
                    IndPresenca = configGeral.ConfigPedido.ConfigAdicionais.SetarVendaPresencial.Value ? 1 : 0,
                    ValorComplementar = vrValorComplemetar
                };
                PedidoIxvinia pedidoIxvinia = ped1;

                // Returns null when the entity has no code, so no order is built.
                if(string.IsNullOrEmpty(pedidoIxvinia.CodEntidade))
                    return null;

                Shippings enderecoEntrega = null;
                // The first address of type "1" is used as the delivery address, and the loop
                // stops there.
                foreach (CustomerAddresses custAdd in clienteTray.CustomerAddresses)
                {
                    if (custAdd.CustomerAddress.type.Equals("1"))
                    {
                        enderecoEntrega = custAdd.CustomerAddress;
                        break;
                    }
                }

                bool gravarEndEntrega = false;
                if(enderecoEntrega != null)
                {
                    // The postal codes are compared as numbers after dots and dashes are removed,
                    // for example "12.345-678" becomes 12345678.
                    cepNovo = enderecoEntrega.zip_code.Replace(".", "").Replace("-", "");
                    cepAntigo = clienteTray.zip_code.Replace(".", "").Replace("-", "");
                    int.TryParse(cepNovo, out intCepNovo);
                    int.TryParse(cepAntigo, out intCepAntigo);
                    if (configGeral.ConfigPedido.ConfigAdicionais.ImportarEnderecoEntrega == true)
                    {
                        //Obter Código da cidade
                        try
                        {
                            // If the city cannot be found, the code becomes 0. A code of 0 never
                            // counts as a city change in the comparison below.
                            codCidade = repositorioEntidades.GetCodCidade(enderecoEntrega.city, enderecoEntrega.state, 2);
                        }
                        catch (Exception ex)
                        {
                            string msgErro = "Nao foi possivel determinar a cidade de entrega do pedido: " + ex.Message;
                            codCidade = 0;
                            gravadorLog.GravarLog(msgErro);
                        }

                        string tempComplemento = enderecoEntrega.complement.Trim();
                        // The delivery address is stored on the order only when it differs from
                        // the entity's saved delivery data in postal code, city, street, number,
                        // non-empty complement or district. A different postal code counts only
                        // when it is positive.
                        gravarEndEntrega = (intCepNovo > 0 && intCepNovo != intCepAntigo) ||
                            (codCidade > 0 && codCidade != entidade.CodCidade) ||
                            !enderecoEntrega.address.Trim().Equals(entidade.LogradouroEntrega, StringComparison.OrdinalIgnoreCase) ||
                            !enderecoEntrega.number.Trim().Equals(entidade.NumeroEnderecoEntrega, StringComparison.OrdinalIgnoreCase) ||
                            (!string.IsNullOrEmpty(tempComplemento) && !tempComplemento.Equals(entidade.ComplementoEntrega, StringComparison.OrdinalIgnoreCase)) ||
                            !enderecoEntrega.neighborhood.Trim().Equals(entidade.BairroEntrega, StringComparison.OrdinalIgnoreCase);
                    }
                }

                if(gravarEndEntrega)
                {
                    // Each field is limited to the length passed to ObterDados (50, 10, 50, 30)
                    // and then passed through ConverterCaracteres before it is stored.
                    string logradouro = Geral.ConverterCaracteres(processadorCli.ObterDados(enderecoEntrega.address, 50), true);
                    string num = Geral.ConverterCaracteres(processadorCli.ObterDados(enderecoEntrega.number, 10), true);
                    string complemento = Geral.ConverterCaracteres(processadorCli.ObterDados(enderecoEntrega.complement, 50), true);
                    string bairro = Geral.ConverterCaracteres(processadorCli.ObterDados(enderecoEntrega.neighborhood, 30), true);
                    
                    pedidoIxvinia.CodCidadeEntrega = codCidade;
                    pedidoIxvinia.EnderecoEntrega = logradouro;
                    pedidoIxvinia.NumeroEntrega = num;
                    pedidoIxvinia.ComplementoEntrega = complemento;
                    pedidoIxvinia.BairroEntrega = bairro;
                    pedidoIxvinia.CepEntrega = intCepNovo;                   
                }
                else
                {
                    //Se não alimenta os dados do cadastro do cliente
                    pedidoIxvinia.EnderecoEntrega = string.Empty;
                    pedidoIxvinia.NumeroEntrega = string.Empty;
                    pedidoIxvinia.ComplementoEntrega = string.Empty;
                    pedidoIxvinia.BairroEntrega = string.Empty;
                    pedidoIxvinia.CepEntrega = 0;
                    pedidoIxvinia.CodCidadeEntrega = 0;
                }

                //Obter Observações do Pedido. 
                //Gerar Registros para a tabela IntegracaoPedidoObs com os dados da Observação
                if (!string.IsNullOrEmpty(ped.store_note))
                {
                    // The store note becomes the start of Observacoes and is also added as its own
                    // observation line.
                    pedidoIxvinia.Observacoes = ped.store_note.Trim();
                    if (pedidoIxvinia.ListaObservacoes == null)
                        pedidoIxvinia.ListaObservacoes = new List<ObsPedidos>();
                    
                    CriarItemListaObs(ped.store_note.Trim(), ref seqObs, ref  pedidoIxvinia);
                }

                if (!string.IsNullOrEmpty(ped.customer_note))
                {
                    // Example: a store note "A" and a customer note "B" give "A; B". With no store
                    // note the result is "; B".
                    if (!string.IsNullOrEmpty(pedidoIxvinia.Observacoes))
                        pedidoIxvinia.Observacoes += "; " + ped.customer_note.Trim();
                    else
                        pedidoIxvinia.Observacoes = "; " + ped.customer_note.Trim();

                    CriarItemListaObs(ped.customer_note.Trim(), ref seqObs, ref pedidoIxvinia);
                }


                if (ped.Payment != null)
                {
                    string infoPagto = string.Empty;
                    //Tem pagamentos
                    foreach (Payments pagto in ped.Payment)
                    {
                        // A payment without a method is ignored. If the date does not parse, it is
                        // kept as raw text. Otherwise it is shown as a short date.
                        Payment pagamento = pagto.Payment;
                        if (!string.IsNullOrEmpty(pagamento.method))
                        {
                            string temPay = string.Empty;
                            if (!DateTime.TryParse(pagamento.date, out DateTime dtPagamento))
                                temPay = "Id Pagto = " + pagamento.id + " - " + pagamento.method.Trim() + " - " + pagamento.value.Trim() + " - " + pagamento.date;
                            else
                                temPay = "Id Pagto = " + pagamento.id + " - " + pagamento.method.Trim() + " - " + pagamento.value.Trim() + " - " + dtPagamento.ToShortDateString();

                            // The payment lines are joined with " | ", and each one also becomes
                            // its own observation line.
                            if (string.IsNullOrEmpty(infoPagto))
                                infoPagto = temPay.Trim();
                            else
                                infoPagto += " | " + temPay.Trim();

                            CriarItemListaObs(temPay.Trim(), ref seqObs, ref pedidoIxvinia);
                        }
                    }
                    if (!string.IsNullOrEmpty(infoPagto))
                    {
                        bool flagGravarInfo = true;
                        if (string.IsNullOrEmpty(pedidoIxvinia.Observacoes))
                            pedidoIxvinia.Observacoes = infoPagto;
                        else
                            pedidoIxvinia.Observacoes += " - Pagamentos: " + infoPagto;

                        // The payment text is added to the entity's note only if that exact text
                        // is not already there, so reprocessing an order does not repeat it. A
                        // failure while saving it is logged and does not stop the order.
                        if (!configGeral.ConfigCliente.ConfigAdicionais.NaoRegistarInfoPagamento)
                        {
                            if (string.IsNullOrEmpty(entidade.Observacao))
                                entidade.Observacao = infoPagto;
                            else
                            {
                                if (!entidade.Observacao.Contains(infoPagto))
                                    entidade.Observacao += " - Pagamento Pedido Tray " + pedidoIxvinia.NumPedidoCliente + " - " + infoPagto;
                                else
                                    flagGravarInfo = false;
                            }

                            try
                            {
                                if (flagGravarInfo)
                                    repositorioEntidades.InserirInformacoesPagamento(entidade);
                            }
                            catch (Exception ex)
                            {
                                gravadorLog.GravarLog(ex.Message);
                                OnLog?.Invoke(ex.Message);
                            }
                        }
                    }
                }

                // Only the first printing date that parses is kept. Later marketplace entries
                // still add their order ids as observation lines.
                DateTime? dtLiberacaoPrinting = null;
                if (ped.MarketplaceOrder != null)
                {
                    string marketPlaceOrderInfo = string.Empty;
                    foreach (MarketplaceOrderClass mktOrder in ped.MarketplaceOrder)
                    {
                        MarketplaceOrder mktOrd = mktOrder.MarketplaceOrder; ;

                        if (!string.IsNullOrEmpty(mktOrd.marketplace_order_id))
                        {
                            marketPlaceOrderInfo = "MarketPlace: " + mktOrd.marketplace_name + " - Id Ordem: " + mktOrd.marketplace_order_id;
                            CriarItemListaObs(marketPlaceOrderInfo, ref seqObs, ref pedidoIxvinia);
                        }

                        if (!string.IsNullOrEmpty(mktOrd.marketplace_printing_available))
                        {
                            if (dtLiberacaoPrinting == null)
                            {
                                if (DateTime.TryParse(mktOrd.marketplace_printing_available, out DateTime tempDate))
                                    dtLiberacaoPrinting = tempDate;
                            }
                        }
                    }
                }

                // Each entry has the form "day=status". Example: "15=7" sets status 7 when the
                // printing date falls on the 15th. With no printing date, today's day of the month
                // is used. Entries without "=" or with a status of 0 are skipped.
                if (configGeral.ConfigPedido.ConfigAdicionais.StatusPersonalizados.Count > 0 && flAmazonML)
                {
                    foreach (string statusPedPerc in configGeral.ConfigPedido.ConfigAdicionais.StatusPersonalizados)
                    {
                        string[] arrStatusPersonalizado = statusPedPerc.Split('=');
                        if(arrStatusPersonalizado.Length > 1)
                        {
                            //Comparar status Dia equivalente a data de liberacao com DTLiberacao
                            //ou se a data de liberacao estiver nula, com a data de hoje

                            int.TryParse(arrStatusPersonalizado[0], out int diaLib);
                            int.TryParse(arrStatusPersonalizado[1], out int statusPedidoPer);
                            if (statusPedidoPer > 0)
                            {
                                if (dtLiberacaoPrinting != null && diaLib == ((DateTime)dtLiberacaoPrinting).Date.Day)
                                {
                                    pedidoIxvinia.CodStatusPed = statusPedidoPer;
                                    break;
                                }
                                else if (dtLiberacaoPrinting == null && diaLib == DateTime.Now.Date.Day)
                                {
                                    pedidoIxvinia.CodStatusPed = statusPedidoPer;
                                    break;
                                }
                            }
                        }
                    }
                }

                // When the freight was left out of the order, its value is still recorded as an
                // observation line.
                if (configGeral.ConfigPedido.ConfigAdicionais.SemFreteTaxasPedido && vrFrete > 0)
                {
                    string obsFrete = string.Format("Valor do Frete não considerado no pedido: {0:C2}", vrFrete);
                    CriarItemListaObs(obsFrete, ref seqObs, ref pedidoIxvinia);
                }

                if (!string.IsNullOrEmpty(codCupomDesconto))
                {
                    string codCupom = string.Format("Cupom de Desconto: {0} - Valor: {1:C2}", codCupomDesconto, vrDescontoCupom);
                    CriarItemListaObs(codCupom, ref seqObs, ref pedidoIxvinia);
                }

                // When the tariffs were not turned into a complementary value, they are recorded
                // as an observation line instead.
                if (vrTarifas > 0 && !configGeral.ConfigPedido.ConfigAdicionais.GerarTarifaComoValorComplementarNegativo.GetValueOrDefault(false))
                {
                    string obsTaxa = string.Format("Valor Tarifa: {0}", vrTarifas);
                    CriarItemListaObs(obsTaxa, ref seqObs, ref pedidoIxvinia);
                }

                return pedidoIxvinia;
            }
            catch (Exception ex)
            {
                // Any failure while building the order is logged with the store order id and
                // returns null, so callers only check for null.
                string msg = "Erro ao gerar Pedido Tray No: " + ped.id + ": " + ex.Message;
                OnLog?.Invoke(gravadorLog.GravarLog(msg));
                LogIntegracao log = new LogIntegracao() { Observacoes = msg, Chave = ped.id, Operacao = EnumTipoOperacao.Atualizacao, Tabela = "Pedidos" };
                RegistrarLog(log);
                return null;
            }
        }

        /// <summary>
        /// Obter a lista de itens do pedido da Tray
        /// </summary>
        /// <param name="itensPed"></param>
        /// <param name="idPedido"></param>
        /// <returns></returns>
        private List<ProductSold> ObterItensPedido(ProductsSolds[] itensPed, int idPedido)
        {
            List<ProductSold> listaItens = new List<ProductSold>();
            // An empty array is logged to the integration table and the file log, and an empty
            // list is returned.
            if (itensPed.Length == 0)
            {
                string msg = string.Format("Não existem itens no Pedido no. {0} importado da Tray", idPedido);
                LogIntegracao log = new LogIntegracao() { Operacao = EnumTipoOperacao.Importacao, Tabela = "IntegracaoPedidoItem", Chave = idPedido.ToString(), Observacoes = msg };
                RegistrarLog(log);
                string retLog = gravadorLog.GravarLog(msg);
                OnLog?.Invoke(retLog);
                return listaItens;
            }

            foreach (ProductsSolds item in itensPed)
            {
                listaItens.Add(item.ProductsSold);
            }

            return listaItens;
        }

        /// <summary>
        /// Criar Registro de Integração de Pedido
        /// </summary>
        /// <param name="pedIxvinia"></param>
        /// <param name="ped"></param>
        /// <returns></returns>
        private IntegracaoPedido CriarIntegracaoPedido(PedidoIxvinia pedIxvinia, Order ped)
        {
            try
            {
                // Convert.ToDecimal throws on totals that do not parse, and the catch then returns
                // null. IdRegistro is filled in later by GravarIntegracaoPedido.
                IntegracaoPedido integracaoPedido = new IntegracaoPedido()
                {
                    IdRegistro = 0,//não é preciso preencher (Primary Key) - autoincrement
                    CodPlataforma = Convert.ToInt16(Configuracoes.CodPlataforma),
                    NumeroPedidoOrigem = ped.id.Trim(), //carregar Number do header do objeto retornado pelo WS
                    DataColeta = DateTime.Now,
                    EmpresaPedidoGerado = configGeral.Empresa.Codigo,
                    CodPedidoGerado = pedIxvinia.CodPedido, //carregar número gerado no Ixvinia 
                    TotalProduto = Convert.ToDecimal(ped.partial_total.Replace(".", ",")), //valor dos itens antes do desconto
                    ValorFrete = pedIxvinia.ValorFrete,
                    TotalPedido = Convert.ToDecimal(ped.total.Replace(".", ",")),
                    Observacoes = pedIxvinia.Observacoes,
                    NumeroItens = pedIxvinia.ListaItens.Count,
                    JsonPedido = Configuracoes.JsonPedido,
                    CodCondPagto = pedIxvinia.CodCondPagto, //Conversão do método de pagto para condição de pagto cadastrada na loja.
                    ValorDesconto = pedIxvinia.ValorDesconto,
                    EmpresaControle = 0,
                    CodControle = 0,
                    CodRastreio = string.Empty,
                    ArquivoJsonPedido = Configuracoes.JsonPedidoOriginal
                };

                return integracaoPedido;
            }
            catch(Exception ex)
            {
                string msgErro = ex.Message;
                if (ex.InnerException != null && !string.IsNullOrEmpty(ex.InnerException.Message))
                    msgErro += " - " + ex.InnerException.Message;
                msgErro += " - " + ex.StackTrace;

                OnLog?.Invoke(gravadorLog.GravarLog(ex.Message));
                gravadorLog.GravarLog(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Builds one integration item for each store product, not for each generated line, so the
        /// components of an expanded kit do not get their own records.
        /// </summary>
        private List<IntegracaoPedidoItem> CriarIntegracaoPedidoItem(ProductsSolds[] productSolds, List<MovEstoque> listaItens)
        {
            List<IntegracaoPedidoItem> listaIntegracao = new List<IntegracaoPedidoItem>();
            foreach(ProductsSolds prod in productSolds)
            {
                // A reference that is not numeric gives 0. The first local line with the same
                // product code provides the price list and supplier cost, and with no match both
                // become 0.
                int.TryParse(prod.ProductsSold.reference, out int codProdutoIxvinia);
                // Quantity and price are converted with the comma replacement, and
                // Convert.ToDecimal throws if they do not parse.
                decimal quant = Convert.ToDecimal(prod.ProductsSold.quantity.Replace('.', ','));
                decimal val = Convert.ToDecimal(prod.ProductsSold.price.Replace('.', ','));
                MovEstoque mov = listaItens.Find(x => x.CodProduto == codProdutoIxvinia);
                IntegracaoPedidoItem itemPed = new IntegracaoPedidoItem()
                {
                    IdRegistroItem = 0,
                    IdRegistroPedido = 0,
                    CodProdutoIxvinia = codProdutoIxvinia,
                    CodProdutoSite = prod.ProductsSold.id,
                    Quantidade = quant,
                    ValorUnitario = val,
                    ValorTotal = quant * val,
                    CodLista = mov != null ? mov.CodListaPreco : 0,
                    ValorCustoFor = mov != null ? mov.ValorCustoFor : 0
                };

                listaIntegracao.Add(itemPed);
            }

            return listaIntegracao;
        }

        /// <summary>
        /// Inserts the header first and the items only when the insert returned a positive id. A
        /// failure on the items is logged and the header id is still returned. A failure on the
        /// header returns 0.
        /// </summary>
        private int GravarIntegracaoPedido(IntegracaoPedido pedidoIntegracao)
        {
            RepositorioIntegracaoPedido repIntPedido = new RepositorioIntegracaoPedido(configBanco, configGeral);

            try
            {
                pedidoIntegracao.IdRegistro = repIntPedido.InserirIntegracaoPedido(pedidoIntegracao);
                if (pedidoIntegracao.IdRegistro > 0)
                {
                    try
                    {
                        repIntPedido.InserirIntegracaoPedidoItens(pedidoIntegracao);

                    }
                    catch(Exception ex)
                    {
                        string msg = "Ocorreram problemas no processamento dos Itens do Pedido: " + ex.Message;
                        OnLog?.Invoke(gravadorLog.GravarLog(msg));
                        LogIntegracao log = new LogIntegracao() { Observacoes = msg, Chave = pedidoIntegracao.NumeroPedidoOrigem, Operacao = EnumTipoOperacao.Atualizacao, Tabela = "IntegracaoPedidoItem" };
                        RegistrarLog(log);
                    }
                }
                
                return pedidoIntegracao.IdRegistro;
            }
            catch(Exception ex)
            {
                string msgErro = "Ocorreram erros no processamento da Integração do Pedido: " + ex.Message;
                OnLog?.Invoke(gravadorLog.GravarLog(msgErro));
                LogIntegracao log = new LogIntegracao() { Observacoes = msgErro, Chave = pedidoIntegracao.NumeroPedidoOrigem, Operacao = EnumTipoOperacao.Atualizacao, Tabela = "IntegracaoPedido" };
                RegistrarLog(log);
                return 0;
            }
        }

        /// <summary>
        /// Gravar o Pedido de Venda e seus itens nas tabelas do Ixvinia
        /// </summary>
        /// <param name="pedido">Pedido de venda gerado a partir do pedido da Tray</param>
        /// <returns></returns>
        private bool GravarPedidoIxvinia(PedidoIxvinia pedido)
        {
            try
            {
                bool flagGerou = false;

                //Registar Pedido de Venda no Ixvinia2003 e ItensPedidos
                pedido.CodPedido = repositorioPedido.IncluirPedido(pedido);
                // IncluirPedido returns the new order code, and 0 is treated as a failed insert.
                if (pedido.CodPedido == 0)
                    return false;

                // When the order has items, a failed stock movement insert makes the whole write
                // report false, even though the header already exists.
                if (pedido.ListaItens.Count > 0)
                {
                    flagGerou = repositorioMovEstoque.IncluirMovEstoque(pedido);
                    if (!flagGerou)
                        return false;
                }

                if (pedido.CodPedido > 0)
                    flagGerou = true;

                // A null GerarVolumeUnico is set to false in the shared configuration, so the cast
                // below cannot fail.
                if (configGeral.ConfigPedido.ConfigAdicionais.GerarVolumeUnico == null)
                    configGeral.ConfigPedido.ConfigAdicionais.GerarVolumeUnico = false;

                // Packaging is only generated when GerarEmbalagemPedido is set and true.
                if (flagGerou  && configGeral.ConfigPedido.ConfigAdicionais.GerarEmbalagemPedido != null && (bool)configGeral.ConfigPedido.ConfigAdicionais.GerarEmbalagemPedido)
                    repositorioPedido.GerarEmbalagens(pedido, (bool)configGeral.ConfigPedido.ConfigAdicionais.GerarVolumeUnico);

                // A positive discount is recorded in the integration log with the order code and
                // the amount.
                if(pedido.ValorDesconto > 0)
                {
                    //Gravar Log de Desconto
                    LogIntegracao log = new LogIntegracao() { Tabela = "Pedidos", Operacao = EnumTipoOperacao.Atualizacao, Observacoes = string.Format("Pedido No Ixvinia: {0} registrado com valor de desconto de {1} ", pedido.CodPedido, pedido.ValorDesconto) + "pela TrayIntegracao", Chave = pedido.CodPedido.ToString() };
                    RegistrarLog(log);
                }

                return true;
            }
            catch (Exception ex)
            {
                // The error is sent to subscribers, the file log and the integration table, and
                // false tells the caller not to build the integration record.
                OnLog?.Invoke(ex.Message);
                gravadorLog.GravarLog(ex.Message);
                LogIntegracao log = new LogIntegracao() { Chave = pedido.NumPedidoCliente, Observacoes = "Erro ao registrar pedido no IXVINIA2003. Pedido Tray No: " + pedido.NumPedidoCliente + ": " + ex.Message, Operacao = EnumTipoOperacao.Atualizacao, Tabela = "Pedidos" };
                RegistrarLog(log);
                return false;
            }
        }

        /// <summary>
        /// Prepara os itens do pedido na lista que processa os registros para incluir na tabela MovEstoque
        /// </summary>
        /// <param name="itensSite">Lista de itens do Pedido da Tray</param>
        /// <param name="pedidoIxvinia">Pedido de venda que recebe os itens</param>
        /// <param name="dadosPedido">Objeto contendo o pedido da Tray</param>
        private void CriarMovEstoque(List<ProductSold> itensSite, PedidoIxvinia pedidoIxvinia, Order dadosPedido)
        {
            int itensGerados = 0;
            // Total and partial total come from the store order, and the partial total is what the
            // item lines are adjusted to at the end.
            decimal _vlTotal = Convert.ToDecimal(dadosPedido.total.Replace('.', ','));
            decimal _vlPartialTotal = Convert.ToDecimal(dadosPedido.partial_total.Replace('.', ','));
            decimal totalIpiDescontado = 0;
            int seqItemMaiorVrBruto = -1;

            // The entity's promotional list is used when it is positive, otherwise its normal
            // list. When the entity has neither, the configured promotion list is used, unless
            // IgnorarCodListaPromocao is set.
            Entidades ent = repositorioEntidades.GetEntidadePorCodigo(pedidoIxvinia.CodEntidade);

            int codLista = 0;
            if (ent != null)
            {
                if (ent.CodListaPrecoPromocional > 0)
                    codLista = ent.CodListaPrecoPromocional;
                else
                    codLista = ent.CodListaPreco;
            }

            if (codLista == 0)
            {
                if (configGeral.ConfigProduto.ListaPromocao && configGeral.ConfigProduto.CodLista > 0)
                {
                    if (!configGeral.ConfigProduto.IgnorarCodListaPromocao.GetValueOrDefault(false))
                        codLista = configGeral.ConfigProduto.CodLista;
                }
            }
            
            foreach (ProductSold itemPedido in itensSite)
            {
                decimal valorVenda = Convert.ToDecimal(itemPedido.price.Replace('.', ','));
                
                //Obter produto e dados da loja primeiro pela Reference. Se não achar pelo product ID que está no pedido
                ItemPedidoDto produto = null;
                // The product is looked up by reference first and by the store product id second,
                // both against the chosen price list.
                if(!string.IsNullOrEmpty(itemPedido.reference))
                    produto = repositorioPedido.ObterItemPedidoDto(itemPedido.reference, codLista);

                if(produto == null)
                    produto = repositorioPedido.ObterItemPedidoDtoPorIdSite(itemPedido.product_id, codLista);
                
                // A product that is not found in either lookup is logged and left out, and the
                // order is still created with the remaining items.
                if (produto == null)
                {
                    string msgErro = "Item " + itemPedido.reference + " - Id Site: " + itemPedido.product_id + " não foi encontrado no IXVINIA. Pedido Tray No: " + dadosPedido.id;
                    gravadorLog.GravarLog(msgErro);
                    OnLog?.Invoke(msgErro);
                    continue;
                }

                MovEstoque item = new MovEstoque();

                //Obter quantidade do item no pedido
                decimal quantidade = Convert.ToDecimal(itemPedido.quantity.Replace('.', ','));

                //Procurar o lote quando o cadastro do produto é controlado
                //Se item for caracteristica e alterar o estoque, obter o valor da caracteristica para informar a quantidade certa
                //Propriedade Variant_Attribute dentro de productsold
                string varAttr = string.Empty;
                // Only the first SKU value is used. ObterItemPedidoNovo reads it as the lot
                // quantity text.
                if (itemPedido.Sku != null && itemPedido.Sku.Count > 0)
                    varAttr = itemPedido.Sku[0].value;

                //Decidir se vamos criar registo de produto simples ou kit na tabela de movimento
                if(produto.EhKit && configGeral.ConfigPedido.ExpandirProdutoComposto == true)
                {
                    //Obter os registros dos itens que formam o kit para poder calcular a distribuição do valor de venda no kit
                    List<ProdutoComponenteDto> listaComponentesKit = repositorioPedido.ObterComponentesDoKitNovo(produto.CodProduto);

                    //Se o produto for do tipo kit e a configuração do sistema estiver configurada para expandir o produto composto no pedido, vamos
                    //Preparar os itens para inclusão como itens compostos
                    if (listaComponentesKit != null && listaComponentesKit.Count > 0)
                    {
                        // The kit cost is the sum of each component's quantity times cost, rounded
                        // to two places. It is the denominator of the price split below.
                        decimal custoTotalKit =  listaComponentesKit.Sum(x => Math.Round(x.QuantComposicao * x.ValorCustoComposicao,2));
                        foreach (ProdutoComponenteDto componenteKit in listaComponentesKit)
                        {
                            itensGerados++;
                            //Obter dados do produto simples
                            ItemPedidoDto tempProduto = repositorioPedido.ObterItemPedidoDto(componenteKit.CodProdutoComposicao.ToString(), codLista);

                            //Rateio do Preço de Venda + Rateio quantidade
                            decimal valorCustoComponente = componenteKit.ValorCustoComposicao * componenteKit.QuantComposicao;
                            // Each component's share is its cost over the kit's total cost,
                            // divided again by its quantity, so the price is per unit. Example:
                            // the kit sells at 100.00, component A is 2 units costing 10 each and
                            // B is 1 unit costing 30, so the total is 50. A gets 20/50/2 = 0.2,
                            // which is 20.00 per unit and 40.00 for 2 units. B gets 30/50/1 = 0.6,
                            // which is 60.00. The two add back to 100.00. If every component costs
                            // zero, the kit price is split equally among the components.
                            decimal vlRatear = custoTotalKit != 0
                                ? valorCustoComponente / custoTotalKit / componenteKit.QuantComposicao
                                : 1m / listaComponentesKit.Count / componenteKit.QuantComposicao;
                            // Rounding each component price to two places can leave the kit a few
                            // cents away from the store price. The final adjustment in this method
                            // absorbs that difference.
                            decimal vrComponente = Math.Round(valorVenda * vlRatear, 2);

                            // Example: 2 kits of a component that uses 3 units give 6 units of
                            // that component.
                            decimal quantidadePedida = quantidade * componenteKit.QuantComposicao;
                            //Obter dados do movimento do item do pedido
                            MovEstoque itemTemp = ObterItemPedidoNovo(tempProduto, quantidadePedida, vrComponente, itemPedido.order_id, varAttr, pedidoIxvinia, ref totalIpiDescontado);
                            pedidoIxvinia.ListaItens.Add(itemTemp);

                            // Tracks the index of the line with the highest gross value, which
                            // later receives the rounding difference. The index itensGerados - 1
                            // assumes ListaItens started empty and gets exactly one line for each
                            // generated item.
                            if (seqItemMaiorVrBruto == -1)
                                seqItemMaiorVrBruto = itensGerados - 1;
                            else
                            {
                                if(vrComponente > pedidoIxvinia.ListaItens[seqItemMaiorVrBruto].ValorBruto)
                                    seqItemMaiorVrBruto = itensGerados - 1;
                            }
                        }
                    }
                }
                else
                {
                    //Prepara item simples para inclusão
                    itensGerados++;

                    // Uses the store price as it is. ObterItemPedidoNovo applies the unit
                    // conversion and removes IPI.
                    decimal valPed = Convert.ToDecimal(itemPedido.price.Replace('.', ','));

                    //Obter dados do movimento do item do pedido
                    MovEstoque itemTemp = ObterItemPedidoNovo(produto, quantidade, valPed, itemPedido.order_id, varAttr, pedidoIxvinia, ref totalIpiDescontado);

                    // A simple item only takes the index when no line has been chosen yet.
                    if (seqItemMaiorVrBruto == -1)
                        seqItemMaiorVrBruto = itensGerados - 1;
                    pedidoIxvinia.ListaItens.Add(itemTemp);
                }
            }

            if (pedidoIxvinia.ListaItens.Count > 0)
            {
                // Any difference between the store's partial total minus removed IPI and the sum
                // of the lines goes to the chosen line. Example: a partial total of 100.00 and
                // lines adding to 99.97 give 0.03, and on a line with 3 units the unit price rises
                // by 0.01 and the line total by 0.03.
                decimal vlDiff = _vlPartialTotal - totalIpiDescontado - Math.Round(pedidoIxvinia.ListaItens.Sum(x => x.ValorTotal),2);
                if (vlDiff != 0)
                {
                    // The unit adjustment is the difference divided by the line's quantity and
                    // rounded, while the line total takes the exact difference.
                    decimal valorRatear = Math.Round(vlDiff / pedidoIxvinia.ListaItens[seqItemMaiorVrBruto].QuantPedida, 2);
                    pedidoIxvinia.ListaItens[seqItemMaiorVrBruto].ValorBruto += valorRatear; ;
                    pedidoIxvinia.ListaItens[seqItemMaiorVrBruto].ValorTotal += vlDiff;
                }
            }
        }

        private void ProcessadorCli_onAcaoCli(string mensagem, int quantidade, int total)
        {
            // Forwards client progress unchanged, so this class's subscribers see client creation
            // steps.
            OnProcessoCli?.Invoke(mensagem, quantidade, total);
        }

        private void ProcessadorCli_onLogCli(string mensagem)
        {
            OnLogCli?.Invoke(mensagem);
        }

        /// <summary>
        /// Every entry gets the platform code and the current time. A failure to write the log is
        /// only reported through OnLog and never stops the caller.
        /// </summary>
        private void RegistrarLog(LogIntegracao log)
        {
            RepositorioLogIntegracao logIntegracao = new RepositorioLogIntegracao(configBanco, configGeral);

            try
            {
                log.CodPlataforma = (short)Configuracoes.CodPlataforma;
                log.DataLog = DateTime.Now;
                logIntegracao.Incluir(log);
            }
            catch (Exception ex)
            {
                string msgErro = "Erro ao registrar Log " + log.Tabela + ": " + ex.Message;
                OnLog?.Invoke(msgErro);
            }
        }

        /// <summary>
        /// Finds the customer by document number, updating it when AtualizarCliente is on, or
        /// creates it from the order. It returns null only when the document cannot be used.
        /// </summary>
        private Entidades ProcurarClienteNovo(Order pedTray)
        {
            Customer clienteTray = pedTray.Customer;

            RepositorioEntidades repEnt = new RepositorioEntidades(configBanco, configGeral);

            //Obter Cliente 
            string strCNPJ;
            // A customer type of "0" uses the CPF, and any other type uses the CNPJ. Dots, dashes
            // and slashes are removed, for example "123.456.789-09" becomes "12345678909".
            if (clienteTray.type.Equals("0"))
            {
                strCNPJ = clienteTray.cpf.Replace(".", "").Replace("-", "");
            }
            else
            {
                strCNPJ = clienteTray.cnpj.Replace(".", "").Replace("/", "").Replace("-", "");
            }

            // A document is accepted if Utils considers it an alphanumeric CNPJ, or otherwise if
            // it parses entirely as a long integer.
            bool ehValido = Utils.IsCnpjAlphanumeric(strCNPJ);
            if (!ehValido)
            {
                ehValido = long.TryParse(strCNPJ, out _);
            }
            if (!ehValido)
            {
                string documento = clienteTray.type.Equals("0") ? clienteTray.cpf : clienteTray.cnpj;
                string msg = "Problemas ao obter CNPJ/CPF do Cliente da Tray: Número: " + documento;
                string retLog = gravadorLog.GravarLog(msg);
                OnLog?.Invoke(retLog);
                LogIntegracao log = new LogIntegracao() { Chave = pedTray.id, Observacoes = msg, Operacao = EnumTipoOperacao.Importacao, Tabela = "Entidades" };
                RegistrarLog(log);
                return null;
            }

            Entidades entidade;

            //Consulta IXVINIA2003
            entidade = repEnt.GetEntidadePorCNPJ(strCNPJ);
            // The entity returned by AtualizarDadosEntidade replaces the one that was found, so
            // later steps see the updated data.
            if (entidade != null)
            {
                //Verificar se cliente esta com dados atualizados
                //Se não atualizar
                if (configGeral.ConfigCliente.ConfigAdicionais.AtualizarCliente)
                {
                    entidade = processadorCli.AtualizarDadosEntidade(entidade, pedTray);

                    LogIntegracao log = new LogIntegracao()
                    {
                        Chave = entidade.Codigo,
                        Tabela = "Entidades",
                        Observacoes = "Dados da entidade atualizados!",
                        Operacao = EnumTipoOperacao.Atualizacao
                    };
                    RegistrarLog(log);
                }
            }
            else
            {
                //Criar Entidade
                entidade = processadorCli.CriarEntidadeDoPedido(pedTray, strCNPJ);

                // The new entity's code and corporate name are logged, so a created customer can
                // be traced to its order.
                LogIntegracao log = new LogIntegracao() { Chave = entidade.Codigo, Observacoes = "Cliente " + clienteTray.name + " incluído sob código " + entidade.Codigo + " - " + entidade.RazaoSocial, Operacao = EnumTipoOperacao.Atualizacao, Tabela = "Entidades" };
                RegistrarLog(log);
            }
            return entidade;
        }

        /// <summary>
        /// Processar Retorno dos Status de Pedidos da Tray
        /// </summary>
        /// <param name="objStatus"></param>
        /// <param name="total"></param>
        /// <param name="offset"></param>
        private void TratarRetornoAPIStatus(ObjOrderStatus objStatus, int total, int offset)
        {
            // Each status on the page is only reported through OnListaStatusPed and is not stored
            // here.
            List<OrderStatus> listTemp = Geral.ToListObject<OrderStatus>(objStatus.OrderStatuses.ToArray());

            if (listTemp == null || listTemp.Count == 0)
                return;

            //Criar Array Temporário para Importação
            if (listaStatus == null)
                listaStatus = new List<OrderStatus>();

            // The count continues from the reported offset, so the progress number keeps rising
            // across pages.
            int step = offset;
            bool flbackoffice = false;
            foreach (OrderStatus status in listTemp)
            {
                step++;
                string msg = string.Format("Processando Status Ped {0} de {1} - Código: {2}", step, total, status.id);
                OnAcao?.Invoke(msg, step, total);

                int.TryParse(status.id, out int idStatus);
                // A show_backoffice value of exactly "1" means visible, and anything else counts
                // as not visible.
                if (status.show_backoffice.Equals("1"))
                    flbackoffice = true;
                else
                    flbackoffice = false;

                OnListaStatusPed?.Invoke(idStatus, status.status, flbackoffice);
            }
        }

        /// <summary>
        /// Executar Ação para obter todos os Status de Pedido da Plataforma
        /// </summary>
        private void ListarStatusPed()
        {
            try
            {
                ObjOrderStatus stPedido;
                int page = 0;
                int total = 1;
                int offset = 0;

                OnAcao.Invoke("Obtendo Status de Pedidos cadastrados", 0, 1);
                // The loop pages through statuses in the same way as the order listing, until the
                // reported offset reaches the total.
                while (offset < total)
                {
                    page++;
                    stPedido = comunicadorWsPedido.ObterStatusPed(page);
                    int.TryParse(stPedido.paging.page, out page);
                    int.TryParse(stPedido.paging.total, out total);
                    int.TryParse(stPedido.paging.offset, out offset);
                    TratarRetornoAPIStatus(stPedido, total, offset);
                }

                string msg = string.Format("Total de Status de Pedidos Listados: {0}", total);
                OnLog?.Invoke(msg);
            }
            catch (WebException wex)
            {
                // A web error that has a response is turned into a message by
                // Geral.TratarWebException and rethrown. Without a response the original exception
                // is rethrown.
                if (wex.Response != null)
                {
                    string msg = Geral.TratarWebException(wex);
                    throw new Exception(msg);
                }

                throw wex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void ComunicacaoWebServicePedidos_OnLog(string mensagem)
        {
            // Web client log messages are passed on through this class's OnLog.
            OnLog?.Invoke(mensagem);
        }

        /// <summary>
        /// Returns 3 as soon as one referenced product has less local stock than requested, and 0
        /// otherwise. Products without a reference, or not found locally, are skipped.
        /// </summary>
        private int ChecarEstoqueProdutos(List<ProductSold> itensPed)
        {
            int result = 0;
            int quantPed = 0;
            foreach (ProductSold produto in itensPed)
            {
                if(string.IsNullOrEmpty(produto.reference))
                {
                    continue;
                }

                // The quantity is parsed as an integer, so text that does not parse counts as 0.
                int.TryParse(produto.quantity, out quantPed);

                Produto prodIxvinia = repositorioProduto.ObterProdutoNovo(produto.reference, EnumTipoSelectProduto.Codigo);
                if(prodIxvinia != null)
                {
                    //Produtos Inativos serão tratados na montagem do registro
                    if(prodIxvinia.QuantidadeEstoque < quantPed)
                    {
                        result = 3;
                        break;
                    }
                }
            }

            return result;
        }

        private bool ChecarDadosCliente(Order pedidoTray)
        {
            bool dadosOK = true;
            Customer cliente = pedidoTray.Customer;
            StringBuilder sb = new StringBuilder();
            // Collects every missing field into one message, so a single log line lists all the
            // reasons an order was rejected.
            sb.Append("Erro nos dados do cliente. Pedido n° Tray " + pedidoTray.id + " não será importado. Motivos:");
            
            //Checar se tem endereço
            if(string.IsNullOrEmpty(cliente.address) || string.IsNullOrWhiteSpace(cliente.address))
            {
                sb.Append(" Endereço não informado.");
                dadosOK = false;
            }
            
            //Checar se tem CEP
            if(string.IsNullOrEmpty(cliente.zip_code) || string.IsNullOrWhiteSpace(cliente.zip_code))
            {
                sb.Append(" CEP não informado.");
                dadosOK = false;
            }

            //Checar se tem número
            if(string.IsNullOrEmpty(cliente.number) || string.IsNullOrWhiteSpace(cliente.number))
            {
                sb.Append(" Número do endereço não informado.");
                dadosOK = false;
            }

            //Checar se tem Bairro
            if(string.IsNullOrEmpty(cliente.neighborhood) || string.IsNullOrWhiteSpace(cliente.neighborhood))
            {
                sb.Append(" Bairro não informado.");
                dadosOK = false;
            }

            //Checar se tem Cidade
            if (string.IsNullOrEmpty(cliente.city) || string.IsNullOrWhiteSpace(cliente.city))
            {
                sb.Append(" Cidade não informada.");
                dadosOK = false;
            }

            //Checar se tem Estado
            if (string.IsNullOrEmpty(cliente.state) || string.IsNullOrWhiteSpace(cliente.state))
            {
                sb.Append(" UF não informada.");
                dadosOK = false;
            }

            // The message is sent only when at least one field is missing or blank.
            if (!dadosOK)
                OnLog.Invoke(sb.ToString());

            return dadosOK;
        }
        
        internal static void IntegracaoPedido_OnIntegracaoCancelada(IntegracaoPedido integracaoPedido)
        {
        }

        //Selecionar item nas tabelas de Produtos através da SKU ou Logica Normal
        private MovEstoque ObterItemPedidoNovo(ItemPedidoDto itemPedido, decimal quantidade, decimal valorVenda, string numPedidoCliente, string valueLote, PedidoIxvinia pedidoIxvinia, ref decimal totalIpiDescontado)
        {
            // Turns one store line into a stock movement line. It applies unit conversion, removes
            // IPI, reads a lot quantity from the variation and allocates stock lots. The caller's
            // running IPI total is increased through the ref argument.
            decimal quantPedida;
            decimal _quantidadeLote = quantidade;

            quantPedida = 0;
            // Conversion only applies when the product has a unit and a positive factor. With no
            // unit, or a factor of 0 or less, the quantity and price pass through unchanged.
            if (!string.IsNullOrEmpty(itemPedido.Unidade))
            {
                if(itemPedido.FatorConversao > 0)
                {
                    switch(itemPedido.TipoConversao)
                    {
                        //Multiplica
                        case EnumTipoConversao.Multiplicador:
                            // Example: with the multiplier type, 2 packs at 24.00 with factor 12
                            // become 24 units at 2.00. With the divisor type, 24 units at 2.00
                            // with factor 12 become 2 at 24.00.
                            itemPedido.Quantidade = quantidade * itemPedido.FatorConversao;
                            itemPedido.ValorVenda = valorVenda / itemPedido.FatorConversao;
                            break;
                        //Divide
                        case EnumTipoConversao.Divisor:
                            itemPedido.Quantidade = quantidade / itemPedido.FatorConversao;
                            itemPedido.ValorVenda = valorVenda * itemPedido.FatorConversao;
                            break;
                    }
                }
                else
                {
                    itemPedido.Quantidade = quantidade;
                    itemPedido.ValorVenda = valorVenda;
                }
            }
            else
            {
                itemPedido.Quantidade = quantidade;
                itemPedido.ValorVenda = valorVenda;
            }

            decimal vlIPI = 0;
            // The IPI is taken out of the store price that was passed in, not the converted one.
            // Example: 110.00 at a 10 rate gives an IPI of 10.00, so the price becomes 100.00, and
            // for 3 units the running total rises by 30.00.
            if (itemPedido.AliqIPI > 0 && itemPedido.IpiSobreVenda)
            {
                vlIPI = Math.Round(valorVenda - valorVenda / (1 + (itemPedido.AliqIPI / 100)), 4);
                itemPedido.ValorVenda -= vlIPI;
                totalIpiDescontado += Math.Round(vlIPI * quantidade, 2);
            }

            // quantPedida starts as the converted quantity. The lot parsing and the lot allocation
            // below then change it.
            quantPedida = itemPedido.Quantidade;

            //Verificar se produto controla lote
            List<MovEstoqueAux> estoqueAuxs = null;
            if (itemPedido.TipoLote > 0)
            {
                bool caracteristicaNaoAlteraLote = configGeral.ConfigPedido.ConfigAdicionais.CaracteristicaNaoAlteraMovEstoqueLote.GetValueOrDefault(false);
                // Only for lot-controlled products whose variation type is Informada, and only
                // when CaracteristicaNaoAlteraMovEstoqueLote is off.
                if(!string.IsNullOrEmpty(valueLote) && !caracteristicaNaoAlteraLote && itemPedido.TipoVariacao == EnumTipoVariacao.Informada)
                {
                    //Checar se o cliente do Magazine Luiza coloca as informações da caracteristica do produto no campo Lote da nota
                    //Na API os itens não são divididos. Estamos pegando as Caracteristicas e quantidade de cada item e atualizando no pedido
                    string[] aLote = valueLote.Split(' ');
                    if(aLote.Length > 0)
                    {
                        // The first word of the variation is read as a quantity. Example: "2 un"
                        // with 3 ordered at 20.00 sets quantPedida to 2, the quantity to 6 and the
                        // price to 10.00. A parse that fails sets quantidade to 0.
                        if(decimal.TryParse(aLote[0].Replace('.', ','),out quantidade)) 
                        {
                            if(quantidade > 0)
                            {
                                quantPedida = quantidade;
                                itemPedido.Quantidade = (quantidade * _quantidadeLote);
                                itemPedido.ValorVenda = valorVenda / quantidade;
                            } 
                        }
                    }
                }

                // A null list leaves EstoqueAux null, so the line carries no lot allocation.
                List<LoteProduto> lotesTemp = repositorioPedido.ObterLotesProduto(itemPedido);
                if (lotesTemp != null)
                {
                    estoqueAuxs = new List<MovEstoqueAux>();
                    int step = 0;
                    decimal qtAtendida = 0;
                    bool atendidaDeUmaVez = false;

                    if(quantidade > 0)
                    {
                        // A lot whose available quantity equals the requested quantity exactly is
                        // used on its own.
                        LoteProduto loteTemp = lotesTemp.Find(x => x.QuantDisponivel == quantPedida);
                        if (loteTemp != null)
                        {
                            qtAtendida = quantPedida;
                            step++;
                            MovEstoqueAux sub = new MovEstoqueAux
                            {
                                Sequencia = step,
                                CodLote = loteTemp.CodLote,
                                Localizacao = loteTemp.Localizacao,
                                QuantAtendida = qtAtendida
                            };
                            estoqueAuxs.Add(sub);
                            atendidaDeUmaVez = true;
                        }
                    }

                    if(!atendidaDeUmaVez)
                    {
                        // Otherwise lots are taken in the order they were returned, and empty ones
                        // are skipped. Example: for 5 units with lots of 3, 0 and 4, it takes 3
                        // from the first, skips the second and takes 2 from the third.
                        foreach (LoteProduto lote in lotesTemp)
                        {
                            if (lote.QuantDisponivel == 0)
                                continue;

                            if (lote.QuantDisponivel >= quantPedida)
                                qtAtendida = quantPedida;
                            else
                                qtAtendida = lote.QuantDisponivel;

                            quantPedida -= qtAtendida;
                            // The remaining quantity is reduced before the multiplication, so only
                            // the recorded allocation is scaled by EmbVenda, not the remaining
                            // amount.
                            if(configGeral.ConfigProduto.ConverterEstoquePrecoPorEmbVenda.GetValueOrDefault(false))
                                qtAtendida = qtAtendida * itemPedido.EmbVenda;

                            step++;
                            MovEstoqueAux sub = new MovEstoqueAux
                            {
                                Sequencia = step,
                                CodLote = lote.CodLote,
                                Localizacao = lote.Localizacao,
                                QuantAtendida = qtAtendida
                            };
                            estoqueAuxs.Add(sub);
                            if (quantPedida <= 0)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            

            // The quantity is multiplied by the sales package size, for example 2 packages of 6
            // give 12. Only for one specific company Id is the unit price also divided by
            // EmbVenda.
            if (configGeral.ConfigProduto.ConverterEstoquePrecoPorEmbVenda.GetValueOrDefault(false))
            {
                itemPedido.Quantidade = itemPedido.Quantidade * itemPedido.EmbVenda;
                if (configGeral.Empresa.Id.ToUpper().Equals("CLIENTEEXEMPLO"))
                    itemPedido.ValorVenda = itemPedido.ValorVenda / itemPedido.EmbVenda;
            }

            // The order code stays 0 here, and the line total is the price times the quantity
            // rounded to two places. The unit falls back to UnidVenda when the product has no unit
            // of its own.
            MovEstoque itemNota = new MovEstoque
            {
                EmpresaEstoque = configGeral.Empresa.Codigo,
                CodProduto = itemPedido.CodProduto,
                DataMovimentoEstoque = pedidoIxvinia.DataMovimento,
                DataMovimento = pedidoIxvinia.DataMovimento,
                CodPedido = 0,
                NumPedidoCliente = numPedidoCliente,
                QuantPedida = itemPedido.Quantidade,
                ValorBruto = itemPedido.ValorVenda,
                ValorTotal = Math.Round(itemPedido.ValorVenda * itemPedido.Quantidade, 2),
                NumSeqItem = string.Empty,
                CodListaPreco = itemPedido.CodListaPreco,
                ValorCustoFor = itemPedido.ValorCustoFor,
                ValorCustoMed = itemPedido.ValorCustoMed,
                ValorCustoUlt = itemPedido.ValorCustoUlt,
                ValorCustoUltReal = itemPedido.ValorCustoUltReal,
                AliqIPI = itemPedido.AliqIPI,
                IpiSobreVenda = itemPedido.IpiSobreVenda,
                EstoqueAux = estoqueAuxs,
                Unidade = !string.IsNullOrEmpty(itemPedido.Unidade) ? itemPedido.Unidade : itemPedido.UnidVenda
            };

            return itemNota;
        }

        /// <summary>
        /// Splits a note into 600-character pieces and adds each one to ListaObservacoes with the
        /// next number from seqObs. seqObs is passed by ref, so numbering continues across every
        /// call for the same order.
        /// </summary>
        private void CriarItemListaObs(string obs, ref int seqObs, ref PedidoIxvinia objPedido)
        {
            List<string> listaStrObs = new List<string>();
            // Example: a 1300-character note becomes pieces of 600, 600 and 100 with three
            // consecutive sequence numbers.
            while (obs.Length > 600)
            {
                listaStrObs.Add(obs.Substring(0, 600));
                obs = obs.Remove(0, 600);
            }
            if (!string.IsNullOrEmpty(obs))
                listaStrObs.Add(obs);
            // An empty note still produces one observation line.
            if (listaStrObs.Count == 0)
                listaStrObs.Add(obs);

            foreach (string str in listaStrObs)
            {
                seqObs++;
                ObsPedidos itemObsPedido = new Modelo.ObsPedidos() { Sequencia = seqObs, Observacoes = str.Trim(), Origem = 0, FlagImpNota = 0, FlagImpPedido = 1 };
                objPedido.ListaObservacoes.Add(itemObsPedido);
            }
        }
    }
}
