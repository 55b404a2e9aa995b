/*
 * Synchronises product, advert, variation, lot, stock, image and brand data between the local
 * database and the online store's REST API. A scheduled run goes through IniciarProcesso, which
 * probes optional columns, pushes pending adverts through ProcessarAnuncios and then, if
 * configured, pending stock through ProcessarAtualizacaoEstoque. Menu actions page through the
 * store's product or brand list 50 records at a time and hand each page to a handler that imports
 * adverts, compares stock, validates adverts or lists brands. Only the two-argument constructor
 * builds the repositories and the shared web service client. Progress, messages and result rows
 * leave the class through its events, and failures are mostly recorded per item so a loop can
 * carry on.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using TrayIntegracao.Modelo;
using TrayIntegracao.Modelo.DTO;
using TrayIntegracao.Modelo.JSON;
using TrayIntegracao.Repositorio;
using TrayIntegracao.Repositorio.Repositorios;
using TrayIntegracao.WebService;

namespace TrayIntegracao.Processador
{
    /// <summary>
    /// Every public entry point reports progress through OnAcao as (message, current item, total)
    /// and text through OnLog. The text passed to OnLog is usually the string GravarLog returns, so
    /// the screen and the log file show the same line.
    /// </summary>
    public class ProcessadorProdutos
    {
        #region Declarações

        /// <summary>
        /// Created by the two-argument constructor, which also subscribes to its OnAcao so
        /// repository progress reaches this class's OnAcao subscribers.
        /// </summary>
        private RepositorioProduto repositorioProduto;
        /// <summary>
        /// Reads pending or per-advert variations and saves a grade once the store has accepted it.
        /// </summary>
        private RepositorioVariacao repositorioVariacao;
        private readonly RepositorioPlataforma repositorioPlataforma;

        /// <summary>
        /// Shared client used for image uploads, store lookups by reference, and reading or
        /// deleting lot variants. Product, stock and variation sends instead build a new client on
        /// each call and hook its OnLog the same way.
        /// </summary>
        private readonly ComunicacaoWebServiceProduto webServiceProduto;

        /// <summary>
        /// Supplies the API base URL, company id, export and price flags and product options that
        /// decide which API calls run.
        /// </summary>
        private ConfiguracaoGeral configGeral;

        /// <summary>
        /// Database settings. Every new web service client and every log repository created in this
        /// class is given this value.
        /// </summary>
        private Banco configBanco;
        /// <summary>
        /// GravarLog returns the text it wrote. Callers forward that string to OnLog, so the screen
        /// and the file show the same line.
        /// </summary>
        private readonly GravadorLog gravadorLog;

        /// <summary>
        /// OnLog and OnAcao are always raised with a null check. OnListaMarcas and OnListaEstoque
        /// are raised directly, so ListarMarcas and CompararEstoque need a subscriber attached
        /// before they run.
        /// </summary>
        public event ProcessadorSincronizacao.Log OnLog;
        public event ProcessadorSincronizacao.Acao OnAcao;
        public event ProcessadorSincronizacao.LogImagem OnImagem;
        public event ProcessadorSincronizacao.ListaMarcas OnListaMarcas;
        public event ProcessadorSincronizacao.ProcessarListaEstoque OnListaEstoque;
        #endregion

        #region Construtores

        /// <summary>
        /// Assigns only the configuration and the log writer. The repository fields and the shared
        /// web service client stay unassigned with this constructor.
        /// </summary>
        public ProcessadorProdutos(ConfiguracaoGeral config)
        {
            configGeral = config;
            gravadorLog = new GravadorLog();
        }

        /// <summary>
        /// Builds every dependency from the same database and configuration so that the
        /// repositories, the web service client and the log repository all point at one database.
        /// </summary>
        public ProcessadorProdutos(Banco banco, ConfiguracaoGeral config)
        {
            configGeral = config;
            configBanco = banco;

            gravadorLog = new GravadorLog();

            repositorioProduto = new RepositorioProduto(banco, configGeral);
            // Re-raises repository progress as this class's OnAcao, so the UI sees a single
            // progress stream.
            repositorioProduto.OnAcao += RepositorioProduto_OnAcao;

            repositorioVariacao = new RepositorioVariacao(banco, configGeral);
            repositorioPlataforma = new RepositorioPlataforma(banco);

            // Inicializa o WebService
            webServiceProduto = new ComunicacaoWebServiceProduto(configGeral, configBanco);
            // Messages from the web service client are forwarded to OnLog through
            // ComunicacaoWebServiceOnLog.
            webServiceProduto.OnLog += ComunicacaoWebServiceOnLog;

            // The probe runs once per instance and its result is stored on the static Geral flag,
            // so later code in the same process sees it.
            Geral.ExisteCampoRefMarcaECommerce = repositorioProduto.ChecarColunaExisteTabela("Marcas", "RefMarcaECommerce");
        }
        #endregion

        #region Eventos
        /// <summary>
        /// Passes repository progress through unchanged. With no subscriber the message is dropped.
        /// </summary>
        private void RepositorioProduto_OnAcao(string _mensagem, int _registro, int _total)
        {
            OnAcao?.Invoke(_mensagem, _registro, _total);
        }
        #endregion

        #region Métodos Públicos

        #region Métodos para Processamentos Cadastrados no Agendador
        /// <summary>
        /// Scheduled cycle. The column probes run before the adverts are processed, so the Geral
        /// flags match the current schema on every run, not just at construction. Adverts are
        /// always sent first; stock is pushed only when AtualizarEstoque is set.
        /// </summary>
        public void IniciarProcesso()
        {
            Geral.ExisteCampoTipoAtivacaoAnuncio = repositorioProduto.ChecarColunaExisteTabela("ProdutosAnuncio", "TipoAtivacao");

            Geral.ExisteCampoUrlVideoAnuncio = repositorioProduto.ChecarColunaExisteTabela("ProdutosAnuncio", "UrlVideoAnuncio");
            Geral.ExisteCampoUnidade = repositorioProduto.ChecarColunaExisteTabela("ProdutosAnuncio", "Unidade");
            Geral.ExisteCampoTipoConversao = repositorioProduto.ChecarColunaExisteTabela("ProdutosAnuncio", "TipoConversao");
            Geral.ExisteCampoFatorConversao = repositorioProduto.ChecarColunaExisteTabela("ProdutosAnuncio", "FatorConversao");
            Geral.ExisteCampoTipoVariacao = repositorioProduto.ChecarColunaExisteTabela("ProdutosAnuncio", "TipoVariacao");
           
            // Errors here are caught and logged inside ProcessarAnuncios, so the stock step below
            // still runs after an advert failure.
            ProcessarAnuncios();

            if (configGeral.ConfigProduto.AtualizarEstoque)  ProcessarAtualizacaoEstoque();

            // Leaves the progress display on an idle message with zero counters once the cycle
            // ends.
            OnAcao?.Invoke("Aguardando Próximo Processamento...", 0, 0);
        }
        #endregion

        #region Métodos Opções Menu Produtos

        /// <summary>
        /// Maps a menu option to an ordering string. ListarProdutos passes that string on, and
        /// TratarRetornoApi_ProductsTray turns it into an EnumTipoSelectProduto with
        /// Geral.ObterTipoEnum to decide which local field the store reference is matched against.
        /// ChecarEstoque runs the stock comparison instead, and any other option passes an empty
        /// string.
        /// </summary>
        public void ProcessarOpcoesProduto(EnumTipoOpcoesProduto opcao)
        {
            switch (opcao)
            {
                case EnumTipoOpcoesProduto.Codigo:
                    this.ListarProdutos("Codigo");
                    break;
                case EnumTipoOpcoesProduto.NumOriginal:
                    this.ListarProdutos("NumOriginal");
                    break;
                case EnumTipoOpcoesProduto.ChecarEstoque:
                    this.CompararEstoque();
                    break;
                case EnumTipoOpcoesProduto.NumFabricante:
                    this.ListarProdutos("NumFabricante");
                    break;
                case EnumTipoOpcoesProduto.IdProdutoSite:
                    this.ListarProdutos("IdProdutoSite");
                    break;
                default:
                    this.ListarProdutos(string.Empty);
                    break;
            }
        }

        /// <summary>
        /// Imports store products in two full passes over the paged product list. The first pass
        /// matches each product to a local one and creates or completes its advert. The second pass
        /// asks for descriptions too and only fills empty commercial references. The second pass
        /// needs the adverts that the first pass creates.
        /// </summary>
        public void ListarProdutos(string ordem)
        {
            try
            {
                ProductsTray objProdutoTray;
                // offset 0 and total 1 make the loop run at least once. Each response then
                // replaces page, total and offset with the values the API reports, and the loop
                // stops when the reported offset is no longer below the reported total. A paging
                // value that fails to parse becomes 0, so an unreadable total ends the loop.
                int offset = 0;
                int total = 1;
                int page = 0;
                bool somadescricao = false;

                #region Busca Simples de todos produtos da Loja Virtual

                OnAcao?.Invoke("Obtendo produtos cadastrados no site", 0, 1);
                while (offset < total)
                {
                    //chama método que irá obter produtos da API da Tray e trata o retorno.
                    page += 1;
                    // page is incremented before the call and then overwritten by the page number
                    // the response reports.
                    objProdutoTray = ListarProdutosTray(page, somadescricao);
                    Int32.TryParse(objProdutoTray.paging.page, out page);
                    Int32.TryParse(objProdutoTray.paging.total, out total);
                    Int32.TryParse(objProdutoTray.paging.offset, out offset);
                    TratarRetornoApi_ProductsTray(objProdutoTray, total, offset, ordem);
                }
                #endregion

                #region Busca para obter a descrição do Produto porém json não retorna campo unidade
                //Este método prenche a descrição do produto para anúncio que foi feito cadatrado pelo site.
                page = 0;
                offset = 0;
                total = 1;
                somadescricao = true;

                while (offset < total)
                {
                    page += 1;
                    objProdutoTray = ListarProdutosTray(page, somadescricao);
                    Int32.TryParse(objProdutoTray.paging.page, out page);
                    Int32.TryParse(objProdutoTray.paging.total, out total);
                    Int32.TryParse(objProdutoTray.paging.offset, out offset);
                    TratarRetornoApiDescricao(objProdutoTray, total, offset, ordem);
                }
                #endregion

                // total holds the value from the last page of the description pass, which is the
                // store's reported product count, not the number of products actually matched.
                string msg = string.Format("Total de Produtos importados da Loja Virtual: {0}", total);
                OnLog?.Invoke(msg);
            }
            catch (WebException exWeb)
            {
                // HttpWebRequest.GetResponse throws WebException for error status codes. When a
                // response body exists it is turned into a readable message by TratarWebException
                // and rethrown as a plain Exception; otherwise the original exception is rethrown.
                if (exWeb.Response != null)
                {
                    string msgErro = this.TratarWebException(exWeb);
                    throw new System.Exception(msgErro);
                }
                else
                    throw exWeb;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Uses the same paging loop as ListarProdutos, without descriptions, and hands each page
        /// to TratarRetornoApi_CompararEstoqueTray. That handler raises OnListaEstoque for each
        /// product whose local stock is below the store's.
        /// </summary>
        public void CompararEstoque()
        {
            try
            {
                ProductsTray objProdutoTray;
                int offset = 0;
                int total = 1;
                int page = 0;
                bool somadescricao = false;

                #region Busca para comparar estoque de todos produtos da Loja Virtual

                OnAcao?.Invoke("Obtendo produtos cadastrados no site para comparação de estoque", 0, 1);
                while (offset < total)
                {
                    //chama método que irá obter produtos da API da Tray e trata o retorno.
                    page += 1;
                    objProdutoTray = ListarProdutosTray(page, somadescricao);
                    Int32.TryParse(objProdutoTray.paging.page, out page);
                    Int32.TryParse(objProdutoTray.paging.total, out total);
                    Int32.TryParse(objProdutoTray.paging.offset, out offset);
                    TratarRetornoApi_CompararEstoqueTray(objProdutoTray, total, offset);
                }
                #endregion

            }
            catch (WebException exWeb)
            {
                if (exWeb.Response != null)
                {
                    string msgErro = this.TratarWebException(exWeb);
                    throw new System.Exception(msgErro);
                }
                else
                    throw exWeb;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Read-only check. Each store product is looked up locally by its reference and by its
        /// advert id, and anything missing is only logged. Nothing is written to the database or to
        /// the store.
        /// </summary>
        public void ValidarAnuncios()
        {
            try
            {
                ProductsTray objProdutoTray;
                int offset = 0;
                int total = 1;
                int page = 0;

                #region Busca Simples de todos produtos da Loja Virtual

                OnAcao?.Invoke("Obtendo anúncios da Tray para validar existência no IXVINIA", 0, 1);
                while (offset < total)
                {
                    //chama método que irá obter produtos da API da Tray
                    page += 1;
                    objProdutoTray = ListarProdutosTray(page, false);
                    Int32.TryParse(objProdutoTray.paging.page, out page);
                    Int32.TryParse(objProdutoTray.paging.total, out total);
                    Int32.TryParse(objProdutoTray.paging.offset, out offset);
                    //trata o retorno.
                    TratarRetornoApi_ValidarProdutos(objProdutoTray, total, offset);
                }
                #endregion
            }
            catch (WebException exWeb)
            {
                if (exWeb.Response != null)
                {
                    string msgErro = this.TratarWebException(exWeb);
                    throw new System.Exception(msgErro);
                }
                else
                    throw exWeb;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Pages through the store's brand list and raises OnListaMarcas for each brand. Unlike the
        /// product listings, a WebException here is not passed to TratarWebException, so the caller
        /// gets the raw error.
        /// </summary>
        public void ListarMarcas()
        {
            try
            {
                RootObjBrands objBrandsTray;
                int offset = 0;
                int total = 1;
                int page = 0;

                #region Busca Simples de todas marcas da Loja Virtual

                OnAcao?.Invoke("Obtendo marcas cadastradas no site", 0, 1);
                while (offset < total)
                {
                    //chama método que irá obter marcas da API da Tray
                    page += 1;
                    objBrandsTray = ListarMarcasTray(page);
                    Int32.TryParse(objBrandsTray.paging.page, out page);
                    Int32.TryParse(objBrandsTray.paging.total, out total);
                    Int32.TryParse(objBrandsTray.paging.offset, out offset);
                    //trata o retorno.
                    TratarRetornoApi_MarcasTray(objBrandsTray, total, offset);
                }
                #endregion
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region Importar Anuncios

        /// <summary>
        /// Saves a supplied list of adverts to the database. The column probes run first, on every
        /// call, so the Geral flags match the schema even when the scheduled cycle has not run yet.
        /// </summary>
        public void ImportarAnuncios(List<ProdutoAnuncio> anuncios)
        {
            Geral.ExisteCampoUnidade = repositorioProduto.ChecarColunaExisteTabela("ProdutosAnuncio", "Unidade");
            Geral.ExisteCampoTipoConversao = repositorioProduto.ChecarColunaExisteTabela("ProdutosAnuncio", "TipoConversao");
            Geral.ExisteCampoFatorConversao = repositorioProduto.ChecarColunaExisteTabela("ProdutosAnuncio", "FatorConversao");
            Geral.ExisteCampoTipoVariacao = repositorioProduto.ChecarColunaExisteTabela("ProdutosAnuncio", "TipoVariacao");

            int i = 0;
            // i counts every row, including skipped ones, so the progress total always matches
            // anuncios.Count.
            foreach (ProdutoAnuncio anuncio in anuncios)
            {
                i++;
                var mensagem = $"Processando Produto {i} de {anuncios.Count}: Produto: {anuncio.CodProduto} - Anúncio: {anuncio.CodAnuncio}";
                OnAcao?.Invoke(mensagem, i, anuncios.Count);

                // Rows with no product code are skipped without a log line.
                if (anuncio.CodProduto == 0)
                    continue;

                #region Método que insere os anúncios na base de dados
                try
                {
                    // The advert is saved only for a product that exists locally. The lookup
                    // passes true as its third argument, as the other full product lookups in this
                    // class do.
                    Produto produtoSistema = repositorioProduto.ObterProduto(anuncio.CodProduto.ToString(), EnumTipoSelectProduto.Codigo, true);

                    if (produtoSistema == null)
                    {
                        mensagem = $"Anúncio {anuncio.CodAnuncio} do Produto {anuncio.CodProduto} não encontrado na base de dados";
                        OnLog?.Invoke(mensagem);
                        gravadorLog.GravarLog(mensagem);
                        continue;
                    }

                    ProdutoAnuncio anuncioProduto = null;
                    var novo = true;

                    // CodAnuncio 0 always means insert. A positive code becomes an update only if
                    // that advert already exists for the same product and platform; otherwise it
                    // is inserted as well.
                    if (anuncio.CodAnuncio > 0)
                    {
                        anuncioProduto = repositorioProduto.ObterAnuncio(anuncio.CodProduto, anuncio.CodAnuncio, anuncio.CodPlataforma);

                        novo = (anuncioProduto == null);
                    }

                    bool resultado = false;

                    if (novo)
                        resultado = repositorioProduto.IncluirProdutoAnuncio(anuncio);
                    else 
                        resultado = repositorioProduto.AlterarProdutoAnuncio(anuncio);
                    

                    // A failed insert or update is logged and the product's sync flag is left
                    // untouched.
                    if (!resultado)
                    {
                        mensagem = $"Anúncio {anuncio.CodAnuncio} do Produto {anuncio.CodProduto} na Plataforma {anuncio.CodPlataforma}" +
                                $" não foi {((novo) ? "criado" : "alterado")}";
                        OnLog?.Invoke(mensagem);
                        gravadorLog.GravarLog(mensagem);
                        continue;
                    }

                    // Only a saved advert marks the product for synchronisation, with true as the
                    // flag, which differs from the false used after a successful send in
                    // ProcessarAnuncios.
                    repositorioProduto.AtualizarSincProduto(produtoSistema, true);
                }
                catch (System.Exception ex)
                {
                    // Per-row errors go to OnLog only, not to the log file, and the loop moves on
                    // to the next row.
                    OnLog?.Invoke(ex.Message);
                }

                #endregion
            }
        }

        #endregion

        #region Importar Imagens

        /// <summary>
        /// Uploads images listed in a CSV, numbering the images of each store product 1, 2, 3 in
        /// row order. Only consecutive rows are grouped: IdTray values 10, 10, 20, 10 get idImagem
        /// 1, 2, 1, 1. Grouping uses the IdTray read from the CSV, before it is replaced by the id
        /// found on the store.
        /// </summary>
        public void ImportarImagens(List<ImagemCSV> imagens)
        {
            int i = 0;
            int idTray = 0;
            int idImagem = 0;

            foreach (ImagemCSV imagem in imagens)
            {
                i++;
                // The first row sets the current group without a reset, because idTray starts at
                // 0.
                if (idTray == 0)
                    idTray = imagem.IdTray;

                if (idTray != imagem.IdTray)
                {
                    idTray = imagem.IdTray;
                    idImagem = 0;
                }

                // The counter is advanced before validation, so an invalid row still takes a
                // sequence number within its group.
                idImagem++;

                var mensagem = $"Processando imagem {i} de {imagens.Count}: Produto: {imagem.CodProduto} - IdTray: {imagem.IdTray}";
                OnAcao?.Invoke(mensagem, i, imagens.Count);

                // A row is rejected when the product code or store id is 0, or when the image URL
                // lacks the "Imagem_" marker. OnImagem receives i - 1, a zero-based row index.
                if ((imagem.CodProduto == 0 || imagem.IdTray == 0) || !(imagem.UrlImagem.Contains("Imagem_")))
                {
                    imagem.Resultado = string.Format("Imagem não processada por dados inválidos. linha {0} - Produto: {1}", i, imagem.CodProduto);
                    gravadorLog.GravarLog(imagem.Resultado);
                    OnImagem?.Invoke(i - 1 , imagem.Resultado);
                    continue;
                }

                // The product is looked up on the store by the local product code as reference.
                // Its real store id then replaces the CSV value for the upload.
                var produtoTray = webServiceProduto.ObterProdutoTrayPorReferencia(imagem.CodProduto);
                if (produtoTray == null)
                {
                    imagem.Resultado = string.Format("Produto {0} não encontrado na Tray.", imagem.CodProduto);
                    gravadorLog.GravarLog(imagem.Resultado);

                    OnImagem?.Invoke(i - 1, imagem.Resultado);
                    continue;
                }

                imagem.IdTray = Convert.ToInt32(produtoTray.Product.id);
                // EnviarImagemPlataforma also raises OnImagem with the result, so each processed
                // row is reported exactly once.
                imagem.Resultado = EnviarImagemPlataforma(imagem, idImagem, i);
            }
        }

        #endregion

        #endregion

        #region Métodos Particulares

        /// <summary>
        /// Sends every advert the repository marks as pending update. Each product is checked, sent
        /// by PassarProdutoParaAPI, and on success its brand, site reference, lots or variations
        /// and sync flag are saved in that order. A failure at any step throws into the per-product
        /// catch, which logs it and leaves the sync flag unset, so the product is picked up again
        /// on the next run.
        /// </summary>
        public void ProcessarAnuncios()
        {
            try
            {
                List<Produto> produtos = repositorioProduto.ObterAnunciosPendentesAtualizacao();
                int i = 1;

                #region Leitura de todos anúncios da Loja Virtual para serem atualizados conforme parametros

                // A null list means nothing is pending and the method returns without any progress
                // message.
                if (produtos == null)
                    return;

                foreach (Produto produto in produtos)
                {
                    try
                    {
                        string step = string.Empty;
                        if (OnAcao != null)
                        {
                            step = "Atualizando produto: " + produto.Codigo + ", " + "item " + i + " de " + produtos.Count;
                            OnAcao(step + "", i, produtos.Count);
                        }

                        Produto objProdutoEnviadoTray = null;

                        StringBuilder sbMsg = new StringBuilder();
                        // A product with no category or with zero gross weight is not sent. Both
                        // reasons are joined into one log message, which is written to the
                        // integration log table and, when OnLog has a subscriber, to the file.
                        if (produto.IdsCategorias.Length == 0)
                            sbMsg.Append("Categoria informada");
                        if (produto.PesoBruto == 0)
                        {
                            if (sbMsg.Length > 0)
                                sbMsg.Append(", Peso bruto no cadastro!");
                            else
                                sbMsg.Append("Peso bruto no cadastro!");
                        }

                        if (sbMsg.Length > 0)
                        {
                            step = "Produto: " + produto.Codigo + " não será enviado por não ter: " + sbMsg;
                            LogIntegracao logNotifica = new LogIntegracao
                            {
                                Operacao = EnumTipoOperacao.Inclusao,
                                Observacoes = step,
                                Tabela = "ProdutosAnuncio",
                                Chave = produto.Codigo + "|" + produto.CodAnuncio
                            };
                            RegistrarLog(logNotifica);

                            if (OnLog != null)
                            {
                                string strLog = gravadorLog.GravarLog(step);
                                OnLog(strLog);
                            }
                            // Skipped products bypass the i++ at the end of the loop.
                            continue;
                        }

                        // For one configured company id the start time of the request sequence is
                        // stored in the shared Geral.InicioRequisicoes before sending.
                        if (configGeral.Empresa.Id.ToUpper().Equals("LORREREN"))
                            Geral.InicioRequisicoes = DateTime.Now;
                        
                        
                        objProdutoEnviadoTray = PassarProdutoParaAPI(produto);

                        // Atualizado comes from whichever API call PassarProdutoParaAPI made. When
                        // neither export nor price update applies, it is whatever value the
                        // product already carried.
                        if (objProdutoEnviadoTray.Atualizado)
                        {
                            // The brand is saved locally only when the store returned a site id
                            // for it.
                            if (!string.IsNullOrEmpty(objProdutoEnviadoTray.Marca.IdSite))
                                AtualizarMarcaNoIxvinia(objProdutoEnviadoTray.Marca);

                            repositorioProduto.AtualizarRefProdutoSiteNoIxvinia(objProdutoEnviadoTray);

                            // PorEstoqueDoLote products have their variants built from lot rows;
                            // every other type sends its stored variations.
                            if (produto.TipoVariacao == EnumTipoVariacao.PorEstoqueDoLote)
                                ProcessarLotes(objProdutoEnviadoTray);
                            else
                                ProcessarVariacoes(objProdutoEnviadoTray);

                            // Runs only after the variants succeed. ProcessarLotes and
                            // ProcessarVariacoes rethrow as ApplicationException, which jumps to
                            // the catch below and leaves the product pending.
                            repositorioProduto.AtualizarSincProduto(objProdutoEnviadoTray, false);
                        }
                        else
                        {
                            step = "Produto: " + objProdutoEnviadoTray.Codigo + " - IdSite " + objProdutoEnviadoTray.IdSite + " não foi atualizado.";
                            LogIntegracao logNotifica = new LogIntegracao
                            {
                                Operacao = EnumTipoOperacao.Alteracao,
                                Observacoes = step,
                                Tabela = "ProdutosAnuncio",
                                Chave = objProdutoEnviadoTray.Codigo + "|" + objProdutoEnviadoTray.CodAnuncio
                            };
                            RegistrarLog(logNotifica);

                            if (OnLog != null)
                            {
                                string strLog = gravadorLog.GravarLog(step);
                                OnLog(strLog);
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // Per-product failures are recorded with key "code|advert" and the loop
                        // continues with the next product.
                        LogIntegracao logNotifica = new LogIntegracao
                        {
                            Operacao = EnumTipoOperacao.Alteracao,
                            Observacoes = "Erro ao processar produto: " + ex.Message,
                            Tabela = "ProdutosAnuncio",
                            Chave = produto.Codigo + "|" + produto.CodAnuncio
                        };
                        RegistrarLog(logNotifica);

                        if (OnLog != null)
                        {
                            string strLog = gravadorLog.GravarLog(ex.Message);
                            OnLog(strLog);
                        }
                    }

                    i++;
                }
                #endregion
            }
            catch (System.Exception ex)
            {
                // Reached only for errors outside the per-product try, such as the repository
                // query for pending adverts.
                if (OnLog != null)
                {
                    string strLog = gravadorLog.GravarLog(ex.Message);
                    OnLog(strLog);
                }
            }
        }

        /// <summary>
        /// Sends pending variations of one advert. A variation is skipped when it has no store
        /// product id or no characteristics. Stock comes from virtual kit stock or per-advert
        /// stock. A successful send saves the grade locally. Any exception is logged under the
        /// product code and rethrown as ApplicationException, so the caller's catch sees it.
        /// </summary>
        public void ProcessarVariacoes(Produto produto)
        {
            try
            {

                //Inicio.ListarVariacoesPendentes
                List<Variacao> variacoes = repositorioVariacao.ObterVariacoesPendentes(produto.Codigo, produto.CodAnuncio);
                //Fim.ListarVariacoesPendentes

                //Inicio.ProcessarVariacao
                int i = 0;

                string mensagem = string.Empty;

                foreach (Variacao variacao in variacoes)
                {
                    // i is incremented before the checks, so the order passed to the store is the
                    // variation's position in the full list, skipped ones included.
                    i++;

                    mensagem = $"Atualizando Variação {variacao.CodProdutoMov} do Produto {variacao.CodProdutoPrinc}" + $" Item {i} de {variacoes.Count}";
                    OnAcao?.Invoke(mensagem, i, variacoes.Count);

                    if (string.IsNullOrEmpty(variacao.IdProdutoSite))
                    {
                        mensagem = $"Variação {variacao.CodProdutoMov} do Produto {variacao.CodProdutoPrinc} " +
                                "não será enviada por não ter identificação do produto no site (RefProdutoSite)";
                        LogIntegracao logNotifica = new LogIntegracao()
                        {
                            Operacao = EnumTipoOperacao.Inclusao,
                            Tabela = "ProdutosAnuncioGrade",
                            Observacoes = mensagem,
                            Chave = variacao.CodProdutoPrinc + "|" + variacao.CodProdutoMov
                        };
                        RegistrarLog(logNotifica);

                        if (OnLog != null)
                        {
                            string strLog = gravadorLog.GravarLog(mensagem);
                            OnLog(strLog);
                        }

                        continue;
                    }

                    if (string.IsNullOrEmpty(variacao.Caracteristicas))
                    {
                        mensagem = $"Variação {variacao.CodProdutoMov} do Produto {variacao.CodProdutoPrinc} " +
                            "não seria enviada por não ter característica informada: Característica: " + variacao.Caracteristicas;
                        LogIntegracao logNotifica = new LogIntegracao()
                        {
                            Operacao = EnumTipoOperacao.Inclusao,
                            Tabela = "ProdutosAnuncioGrade",
                            Observacoes = mensagem,
                            Chave = variacao.CodProdutoPrinc + "|" + variacao.CodProdutoMov
                        };
                        RegistrarLog(logNotifica);


                        if (OnLog != null)
                        {
                            string strLog = gravadorLog.GravarLog(mensagem);
                            OnLog(strLog);
                        }

                        continue;
                    }

                    ResultObterEstoque quantidadeVariavel;
                    // A kit's stock is computed with the parent product's VendaBloqueada; other
                    // variations use per-advert stock with true as the third argument.
                    if (variacao.EhKit)
                        quantidadeVariavel = repositorioProduto.ObterEstoqueVirtualNovo(variacao.CodProdutoMov, produto.VendaBloqueada);
                    else
                        quantidadeVariavel = repositorioProduto.ObterEstoqueProduto(variacao.CodProdutoMov, variacao.CodAnuncio, true, produto.VendaBloqueada);

                    variacao.QuantEstoque = quantidadeVariavel.QtdEstoque;
                    // The stock computed above travels inside the variation object, and i is used
                    // as its order on the store.
                    var objVariacaoEnviadaTray = PassarVariacaoParaPlataforma(variacao, i);

                    // A rejected variation is logged with the movement code as key and is not
                    // saved locally, so it stays pending.
                    if (!objVariacaoEnviadaTray.Atualizada)
                    {
                        mensagem = "Variacao " + objVariacaoEnviadaTray.IdGradeSite + " do produto " + $"{objVariacaoEnviadaTray.CodProdutoPrinc} não foi atualizada";
                        LogIntegracao logNotifica = new LogIntegracao
                        {
                            Operacao = EnumTipoOperacao.Alteracao,
                            Tabela = "ProdutosAnuncioGrade",
                            Observacoes = mensagem,
                            Chave = variacao.CodProdutoMov.ToString()
                        };
                        RegistrarLog(logNotifica);

                        if (OnLog != null)
                        {
                            string strLog = gravadorLog.GravarLog(mensagem);
                            OnLog(strLog);
                        }
                    }
                    else
                        repositorioVariacao.AtualizarGrade(objVariacaoEnviadaTray);
                }
            }
            catch (System.Exception ex)
            {
                string mensagem = string.Format("Erro ao processar Variação do Produto {0}: {1}", produto.Codigo, ex.Message);
                LogIntegracao logNotifica = new LogIntegracao()
                {
                    Operacao = EnumTipoOperacao.Inclusao,
                    Tabela = "ProdutosAnuncioGrade",
                    Observacoes = mensagem,
                    Chave = produto.Codigo.ToString()
                };
                RegistrarLog(logNotifica);
                throw new System.ApplicationException(mensagem);
            }
        }

        /// <summary>
        /// Builds a new client per call with its log forwarded, instead of using the shared
        /// webServiceProduto field.
        /// </summary>
        private Variacao PassarVariacaoParaPlataforma(Variacao variacao, int ordem)
        {
            var webServiceProduto = new ComunicacaoWebServiceProduto(configGeral, configBanco);
            webServiceProduto.OnLog += ComunicacaoWebServiceOnLog;

            return webServiceProduto.SalvarVariacaoNova(variacao, ordem);
        }

        /// <summary>
        /// Turns each lot row of a product into a store variant named by lot quantity and unit,
        /// matches it to an existing store variant so it is updated instead of duplicated, and
        /// sends it. It then deletes every store variant whose leading quantity matches no lot row.
        /// With no lot rows the method returns before reading or deleting anything on the store.
        /// </summary>
        private void ProcessarLotes(Produto produto)
        {
            try
            {
                var lotes = repositorioProduto.ObterLotes(produto.Codigo);

                if (lotes == null || lotes.Rows.Count == 0)
                    return;

                var objVariacoesExistentes = webServiceProduto.ObterListaVariacoesProduto(produto.IdSite);
                short codGrade = 0;

                foreach (DataRow dataRow in lotes.Rows)
                {
                    // QuantEstoque is the lot's quantity and is used for the name and as price
                    // multiplier; QtdLote is sent as the variant's stock. A null column becomes 0
                    // or an empty unit.
                    var qtdEstoque = dataRow["QuantEstoque"] != System.DBNull.Value ? Convert.ToDecimal(dataRow["QuantEstoque"]) : 0;
                    var qtdLote = dataRow["QtdLote"] != System.DBNull.Value ? Convert.ToInt32(dataRow["QtdLote"]) : 0;
                    var whUnidade = dataRow["DescUnidade"] != System.DBNull.Value ? dataRow["DescUnidade"].ToString().ToUpper() : string.Empty;
                    var fracao = qtdEstoque - (int)qtdEstoque;

                    // The unit is made plural only when the whole part of the quantity is above 1:
                    // 1 "un" gives "UN", 3 gives "UNS".
                    if ((int)qtdEstoque > 1)
                        whUnidade += "S";

                    var nomeLote = string.Empty;
                    var nomeAntigo = string.Empty;

                    // For a whole quantity both names are the same, for example quantity 3 of "un"
                    // gives "Lote=3 UNS". A fractional quantity gets a current name and an older
                    // format. The two differ, which switches the matching below to
                    // ProcessarLoteAntigo.
                    if (fracao > 0)
                    {
                        nomeAntigo = string.Format("Lote={0},{1:00} {2}", (int)qtdEstoque, fracao, whUnidade.ToUpper());
                        nomeLote = string.Format("Lote={0:0.00} {1}", qtdEstoque, whUnidade.ToUpper());
                    }
                    else
                    {
                        nomeLote = string.Format("Lote={0} {1}", (int)qtdEstoque, whUnidade.ToUpper());
                        nomeAntigo = string.Format("Lote={0} {1}", (int)qtdEstoque, whUnidade.ToUpper());
                    }

                    // codGrade numbers the lots 1, 2, 3 in row order and is the default grade and
                    // store order unless a matched store variant supplies its own order.
                    codGrade++;

                    // Per-unit values are scaled by the lot quantity, and the weight is also
                    // divided by 1000. For example, PesoBruto 500 and a lot of 3 give 1.5, and
                    // price 10 gives 30.
                    decimal pesoBruto = produto.PesoBruto / 1000 * qtdEstoque;
                    decimal custoFor = produto.ValorCustoFor * qtdEstoque;
                    decimal custoMed = produto.ValorCustoMed * qtdEstoque;
                    decimal ultCusto = produto.ValorCustoUlt * qtdEstoque;
                    decimal ultCustoReal = produto.ValorCustoUltReal * qtdEstoque;
                    



                    decimal precoVenda = produto.PrecoVenda * qtdEstoque;
                    decimal precoPromo = produto.PrecoPromocao * qtdEstoque;
                    

                    // IdGradeSite starts empty and is filled only when a matching store variant is
                    // found. CodProdutoMov is the main product code, since lots have no separate
                    // movement product.
                    var variacao = new Variacao 
                    {
                        CodProdutoPrinc = produto.Codigo, 
                        CodAnuncio = (short)produto.CodAnuncio, 
                        CodGrade =                  codGrade, 
                        IdGradeSite = string.Empty, 
                        IdProdutoSite = produto.IdSite, 
                        Caracteristicas = nomeLote, 
                        CodProdutoMov = produto.Codigo, 
                        CodLote = string.Empty, 
                        PesoBruto = pesoBruto,
                        Volume = produto.Volume,
                        Altura = produto.Altura,
                        Comprimento = produto.Comprimento,
                        Largura = produto.Largura,
                        ValorCustoFor = custoFor,
                        ValorCustoMedio = custoMed,
                        ValorUltimaCompra = ultCusto,
                        ValorUltimaCompraReal = ultCustoReal,
                        EstoqueMinimo = produto.EstoqueMinimo,
                        QuantEstoque = qtdLote, 
                        PrecoVenda = precoVenda,
                        CodigoBarras = produto.CodigoBarras, 
                        Atualizada = false,
                        QuantEstoqueTotal = qtdLote,
                        QuantTotalSimilar = qtdLote,
                        DataCriacao = DateTime.Now,
                        PrecoPromocao = precoPromo,
                        DataValidadePromocao = produto.DataValidadeProm,
                        EhKit = false,
                        VendaBloqueada = false
                    };

                    // Matching runs only when the store already has variants for this product;
                    // otherwise the variant is sent with an empty IdGradeSite.
                    if (objVariacoesExistentes.Variants.Count > 0)
                        if (!nomeLote.Equals(nomeAntigo))
                            variacao = ProcessarLoteAntigo(variacao, qtdEstoque, objVariacoesExistentes.Variants, nomeLote, nomeAntigo);
                        else
                            variacao = ProcessarLote(variacao, qtdEstoque, objVariacoesExistentes.Variants);

                    // The matched store order may have replaced codGrade inside variacao, but
                    // codGrade itself is still passed as the order argument.
                    var objVariacaoEnviadaTray = PassarVariacaoParaPlataforma(variacao, codGrade);

                    if (!objVariacaoEnviadaTray.Atualizada)
                    {
                        var msgVariacao = "Variacao " + objVariacaoEnviadaTray.IdGradeSite + " do produto " + $"{objVariacaoEnviadaTray.CodProdutoPrinc} não foi atualizada";
                        LogIntegracao logNotifica = new LogIntegracao()
                        {
                            Operacao = EnumTipoOperacao.Alteracao,
                            Tabela = "ProdutosAnuncioGrade",
                            Observacoes = msgVariacao,
                            Chave = variacao.CodProdutoMov.ToString()
                        };
                        RegistrarLog(logNotifica);

                        if (OnLog != null)
                        {
                            string strLog = gravadorLog.GravarLog(msgVariacao);
                            OnLog(strLog);
                        }
                    }
                }

                // The list is read again after sending so the cleanup below also sees variants
                // created during this call.
                objVariacoesExistentes = webServiceProduto.ObterListaVariacoesProduto(produto.IdSite);

                foreach (var variante in objVariacoesExistentes.Variants)
                {
                    // A store variant's first SKU value is split on spaces and its first token is
                    // parsed as the lot quantity. A value with one token, such as "3", is always
                    // deleted; "3 UNS" is kept only if some lot row has QuantEstoque 3.
                    var categoria = variante.Variant.Sku[0].value.Split(' ');

                    var lote = false;

                    if (categoria.Length > 1)
                    {
                        decimal.TryParse(categoria[0], out var estoque);

                        foreach (DataRow dataRow in lotes.Rows)
                        {
                            var Estoque = dataRow["QuantEstoque"] != System.DBNull.Value ? Convert.ToDecimal(dataRow["QuantEstoque"]) : 0;
                            if (Estoque == estoque)
                            {
                                lote = true;
                                break;
                            }
                        }
                    }

                    if (!lote)
                    {
                        // Each deletion uses a new client with its log forwarded.
                        var webServiceProduto = new ComunicacaoWebServiceProduto(configGeral, configBanco);
                        webServiceProduto.OnLog += ComunicacaoWebServiceOnLog;

                        webServiceProduto.ExcluirVariacaoViaApi(variante.Variant.id);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any error is stored under table "Lotes" with the product code and rethrown as
                // ApplicationException, so the caller's per-product catch sees it and leaves the
                // product pending.
                LogIntegracao logNotifica = new LogIntegracao()
                {
                    Operacao = EnumTipoOperacao.Inclusao,
                    Tabela = "Lotes",
                    Observacoes = ex.Message,
                    Chave = produto.Codigo.ToString()
                };
                RegistrarLog(logNotifica);

                throw new System.ApplicationException(ex.Message);
            }
        }

        /// <summary>
        /// Finds the first store variant whose first SKU value starts with a number equal to the
        /// lot quantity and copies its id and order into the variation, so the send updates that
        /// variant. Values with a single token are ignored. With no match the variation is returned
        /// unchanged. decimal.TryParse uses the current culture, so a value like "2.50" can read
        /// differently depending on the machine's decimal separator.
        /// </summary>
        internal static Variacao ProcessarLote(Variacao variacao, decimal estoque, List<ObjVariant2> variacoesTray)
        {
            foreach (ObjVariant2 variacaoTray in variacoesTray)
            {
                var valores = variacaoTray.Variant.Sku[0].value.Split(' ');
                if (valores.Length <= 1)
                    continue;

                decimal.TryParse(valores[0], out var estoqueTray);
                if (estoqueTray == estoque)
                {
                    variacao.IdGradeSite = variacaoTray.Variant.id;
                    variacao.CodGrade = Convert.ToInt16(variacaoTray.Variant.order);
                    break;
                }
            }

            return variacao;
        }

        /// <summary>
        /// Same match as ProcessarLote, but it also accepts a variant whose "type=value" text
        /// equals the older lot name. A lot first sent under the older name format is then updated
        /// instead of being created again. The name comparison is used only when the two names
        /// differ.
        /// </summary>
        internal static Variacao ProcessarLoteAntigo(Variacao variacao, decimal estoque, List<ObjVariant2> variacoesTray, string nomeLote, string nomeAntigo)
        {
            foreach (ObjVariant2 variacaoTray in variacoesTray)
            {
                var valores = variacaoTray.Variant.Sku[0].value.Split(' ');
                // The full "type=value" text is built before the token check, but it is used only
                // for variants whose value has at least two tokens.
                var nomeTray = variacaoTray.Variant.Sku[0].type + "=" + variacaoTray.Variant.Sku[0].value;

                if (valores.Length <= 1)
                    continue;

                decimal.TryParse(valores[0], out var estoqueTray);
                if (estoqueTray == estoque || (nomeLote != nomeAntigo && nomeTray == nomeAntigo))
                {
                    variacao.IdGradeSite = variacaoTray.Variant.id;
                    variacao.CodGrade = Convert.ToInt16(variacaoTray.Variant.order);
                    break;
                }
            }

            return variacao;
        }

        /// <summary>
        /// Pushes stock for adverts whose stock changed. ProcessarMovtoVariacoes runs first so the
        /// pending list reflects the latest variation movements. Each product's stock is sent and,
        /// if accepted, its lots or variation stocks follow. The sync flag is set and the
        /// repository log written even when the store did not accept the update.
        /// </summary>
        public void ProcessarAtualizacaoEstoque()
        {
            try
            {
                repositorioProduto.ProcessarMovtoVariacoes();

                List<Produto> produtos = repositorioProduto.ObterAnunciosComEstoquePendenteAtualizacao();

                if (produtos == null)
                    return;

                int i = 1;

                foreach (var produto in produtos)
                {
                    var idTray = 0;
                    // IdSite must parse to a non-zero number. Products not yet on the store are
                    // skipped, but the counter still advances so progress totals stay aligned.
                    int.TryParse(produto.IdSite, out idTray);
                    if (idTray == 0)
                    {
                        i++;
                        continue;
                    }

                    try
                    {
                        if (OnAcao != null)
                        {
                            var step = "Atualizando estoque do Produto: " + produto.Codigo + ", " + "item " + i + " de " + produtos.Count;
                            OnAcao(step, i, produtos.Count);
                        }

                        var produtoAtualizado = produto;

                        // PassarAtualizacaoEstoqueParaAPI recomputes stock and availability before
                        // calling the API.
                        produtoAtualizado = PassarAtualizacaoEstoqueParaAPI(produto);
                        

                        if (produtoAtualizado.Atualizado)
                        {
                            // Lot products rebuild their lot variants through ProcessarLotes;
                            // others send only the stock of each existing store variant.
                            if (produto.TipoVariacao == EnumTipoVariacao.PorEstoqueDoLote)
                                ProcessarLotes(produtoAtualizado);
                            else
                                ProcessarVariacoesEstoque(produtoAtualizado);
                        }

                        repositorioProduto.AtualizarSincEstoqueProduto(produto);

                        repositorioProduto.RegistrarLog(produto);
                    }
                    catch (System.Exception ex)
                    {
                        // A failure skips AtualizarSincEstoqueProduto, so the product stays
                        // pending, but the repository log is still written for it.
                        string mensagem = string.Format("Erro ao sicronizar estoque do Anúncio: {0} do produto {1}: {2}", produto.CodAnuncio, produto.Codigo, ex.Message);

                        LogIntegracao logNotifica = new LogIntegracao()
                        {
                            Tabela = "EstoqueProduto",
                            Operacao = EnumTipoOperacao.Alteracao,
                            Chave = string.Format("{0}|{1}", produto.Codigo, produto.CodAnuncio),
                            Observacoes = mensagem
                        };
                        RegistrarLog(logNotifica);

                        string strLog = gravadorLog.GravarLog(mensagem);
                        OnLog?.Invoke(strLog);

                        repositorioProduto.RegistrarLog(produto);
                    }
                    i++;
                }
            }
            catch (System.Exception ex)
            {
                // Reached only for errors outside the per-product try, such as
                // ProcessarMovtoVariacoes or the pending list query. It is stored with an empty
                // key.
                var msgErroLog = "Ocorreram problemas no processamento de atualização de estoque. " + ex.Message;

                LogIntegracao log = new LogIntegracao()
                {
                    Operacao = EnumTipoOperacao.Alteracao,
                    Tabela = "EstoqueProduto",
                    Chave = string.Empty,
                    Observacoes = msgErroLog
                };
                RegistrarLog(log);

                if (OnLog != null)
                {
                    string strLog = gravadorLog.GravarLog(msgErroLog);
                    OnLog(strLog);
                }
            }
        }

        /// <summary>
        /// Sends only the stock of an advert's variations that already exist on the store. Those
        /// without IdGradeSite are skipped. Exceptions go to OnLog and are not rethrown, so unlike
        /// ProcessarVariacoes a failure here still lets the caller set the product's stock sync
        /// flag.
        /// </summary>
        private void ProcessarVariacoesEstoque(Produto produto)
        {
            try
            {
                List<Variacao> variacoes = repositorioVariacao.ObterVariacoesAnuncio(produto.Codigo, produto.CodAnuncio);

                if (variacoes == null)
                    return;

                int i = 0;
                string mensagem = string.Empty;

                foreach (Variacao variacao in variacoes)
                {
                    i++;

                    if (string.IsNullOrEmpty(variacao.IdGradeSite))
                        continue;

                    mensagem = $"Atualizando Estoque da Variação/Grade {variacao.CodProdutoMov} do Produto {variacao.CodProdutoPrinc}" + $"Item {i} de {variacoes.Count}";
                    OnAcao?.Invoke(mensagem, i, variacoes.Count);

                    ResultObterEstoque quantidadeVariavel;
                    // Kits use the parent product's VendaBloqueada; other variations use their own
                    // VendaBloqueada.
                    if (variacao.EhKit)
                        quantidadeVariavel = repositorioProduto.ObterEstoqueVirtualNovo(variacao.CodProdutoMov, produto.VendaBloqueada);
                    else
                        quantidadeVariavel = repositorioProduto.ObterEstoqueProduto(variacao.CodProdutoMov, variacao.CodAnuncio, true, variacao.VendaBloqueada);

                    variacao.QuantEstoque = quantidadeVariavel.QtdEstoque;
                    // Negative local stock is sent as 0.
                    if (variacao.QuantEstoque < 0)
                        variacao.QuantEstoque = 0;

                    var objVariacaoEnviadaTray = PassarEstoqueVariacaoParaPlataforma(variacao);

                    // A rejected variation is logged with the progress message as its observation
                    // and stays unsynchronised. An accepted one has its stock sync recorded.
                    if (!objVariacaoEnviadaTray.Atualizada)
                    {
                        LogIntegracao logNotifica = new LogIntegracao()
                        {
                            Tabela = "ProdutosAnuncioGrade",
                            Operacao = EnumTipoOperacao.Alteracao,
                            Chave = objVariacaoEnviadaTray.CodProdutoMov.ToString(),
                            Observacoes = mensagem
                        };
                        RegistrarLog(logNotifica);
                    }
                    else
                        repositorioProduto.AtualizarSincEstoqueVariacao(objVariacaoEnviadaTray);
                }
            }
            catch (System.Exception ex)
            {
                OnLog?.Invoke(ex.Message);
            }
        }

        /// <summary>
        /// Uses a new client per call, like the other per-call send helpers.
        /// </summary>
        private Variacao PassarEstoqueVariacaoParaPlataforma(Variacao variacao)
        {
            var webServiceProduto = new ComunicacaoWebServiceProduto(configGeral, configBanco);
            webServiceProduto.OnLog += ComunicacaoWebServiceOnLog;

            return webServiceProduto.AtualizarEstoqueVariacao(variacao);
        }

        /// <summary>
        /// Uses the shared client. The result text comes back through the out parameter and is
        /// reported through OnImagem with the zero-based row index before being returned to the
        /// caller.
        /// </summary>
        private string EnviarImagemPlataforma(ImagemCSV imagem, int idImagem, int linha)
        {
            webServiceProduto.ProcessarImagemProduto(imagem.IdTray.ToString(), imagem.UrlImagem, idImagem, out string resultado);
            OnImagem?.Invoke(linha - 1, resultado);

            return resultado;
        }

        /// <summary>
        /// Prepares a product and sends it. Stock is totalled from the product or its variations,
        /// unit conversion is applied, and availability text is set. Then one of three things
        /// happens: ExportarProdutos creates the product on the store when IdSite is empty or "0"
        /// and does a full update otherwise; price-only mode updates the price of products that
        /// already have an IdSite; with neither, no API call is made and the prepared object is
        /// returned.
        /// </summary>
        private Produto PassarProdutoParaAPI(Produto produto)
        {
            try
            {
                
                var webServiceProduto = new ComunicacaoWebServiceProduto(configGeral, configBanco);
                webServiceProduto.OnLog += ComunicacaoWebServiceOnLog;

                Produto objProdutoEnviadoTray = produto;

                // QtdEstoque feeds the sent stock and unit conversion; QtdEstoqueReal is kept only
                // for the debug log and is never converted.
                ResultObterEstoque quantidadeVariavel = ObterEstoqueProduto(objProdutoEnviadoTray);
                objProdutoEnviadoTray.QuantidadeEstoque = quantidadeVariavel.QtdEstoque;
                objProdutoEnviadoTray.QuantEstoqueReal = quantidadeVariavel.QtdEstoqueReal;

                // Efetua conversão de unidade caso esteja configurada
                objProdutoEnviadoTray = EfetuarConversaoUnidade(objProdutoEnviadoTray);

                // Availability is computed after conversion, so it depends on the converted
                // quantity.
                objProdutoEnviadoTray.Disponivel = ObterDisponibilidadeProduto(objProdutoEnviadoTray);

                // The API calls receive the original argument, not the object returned by
                // EfetuarConversaoUnidade.
                if (configGeral.ExportarProdutos)
                {
                    if (string.IsNullOrEmpty(produto.IdSite) || produto.IdSite.Equals("0"))
                    {
                        objProdutoEnviadoTray = webServiceProduto.CadastrarProdutoAPI(produto);
                    }
                    else
                    {
                        objProdutoEnviadoTray = webServiceProduto.AtualizarDadosProdutoAPI(produto);
                    }
                }
                else
                {
                    if (!configGeral.ExportarProdutos && configGeral.ConfigProduto.AtualizarPreco)
                    {
                        if (!string.IsNullOrEmpty(produto.IdSite) && !produto.IdSite.Equals("0"))
                        {
                            // Atualiza preço via API
                            objProdutoEnviadoTray = webServiceProduto.AtualizarPrecoProdutoApi(produto);
                        }
                    }
                }

                // In debug mode a snapshot of what was sent is written to a separate log. A
                // failure to write it is only reported through OnLog and does not affect the
                // result.
                if (Configuracoes.Fl_Debug)
                {
                    LogPelriNia log = new LogPelriNia
                    {
                        CodProduto = objProdutoEnviadoTray.Codigo,
                        CodAnuncio = objProdutoEnviadoTray.CodAnuncio,
                        IdTray = objProdutoEnviadoTray.IdSite,
                        AliqIpi = objProdutoEnviadoTray.AliqIPI,
                        PrecoVenda = objProdutoEnviadoTray.PrecoVenda,
                        EmbVenda = objProdutoEnviadoTray.EmbVenda,
                        QuantEstoque = objProdutoEnviadoTray.QuantidadeEstoque,
                        QuantEstoqueReal = objProdutoEnviadoTray.QuantEstoqueReal,
                        DataHora = DateTime.Now,
                        Disponivel = objProdutoEnviadoTray.Disponivel,
                        Sucesso = objProdutoEnviadoTray.Atualizado ? "Sim" : "Nao"
                    };

                    try
                    {
                        GravadorLogPelriNia.GravarLog(log, TipoLista.Cadastral);
                    }
                    catch (System.Exception ex)
                    {
                        if (OnLog != null)
                            OnLog(ex.Message);
                    }
                }

                return objProdutoEnviadoTray;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Single handler shared by every web service client instance, so all their messages reach
        /// this class's OnLog subscribers.
        /// </summary>
        private void ComunicacaoWebServiceOnLog(string mensagem)
        {
            OnLog?.Invoke(mensagem);
        }

        /// <summary>
        /// Stock-only counterpart of PassarProdutoParaAPI. It computes stock, applies unit
        /// conversion, clamps both quantities to zero when either is negative, and sets
        /// availability before calling the stock endpoint. There is no IdSite check here, because
        /// ProcessarAtualizacaoEstoque already skips products without a store id.
        /// </summary>
        private Produto PassarAtualizacaoEstoqueParaAPI(Produto produto)
        {
            try
            {
                var webServiceProduto = new ComunicacaoWebServiceProduto(configGeral, configBanco);
                webServiceProduto.OnLog += ComunicacaoWebServiceOnLog;

                // Efetua conversão de unidade caso esteja configurada
                Produto objProdutoEnviadoTray = produto;

                ResultObterEstoque quantidadeVariavel = ObterEstoqueProduto(objProdutoEnviadoTray);
                objProdutoEnviadoTray.QuantidadeEstoque = quantidadeVariavel.QtdEstoque;
                objProdutoEnviadoTray.QuantEstoqueReal = quantidadeVariavel.QtdEstoqueReal;

                objProdutoEnviadoTray = EfetuarConversaoUnidade(objProdutoEnviadoTray);

                // If either quantity is negative, both are set to 0, so a negative real stock also
                // zeroes a positive sellable stock.
                if (objProdutoEnviadoTray.QuantidadeEstoque < 0 || objProdutoEnviadoTray.QuantEstoqueReal < 0)
                {
                    objProdutoEnviadoTray.QuantEstoqueReal = 0;
                    objProdutoEnviadoTray.QuantidadeEstoque = 0;
                }

                objProdutoEnviadoTray.Disponivel = ObterDisponibilidadeProduto(objProdutoEnviadoTray);

                // Atualiza estoque via API
                objProdutoEnviadoTray = webServiceProduto.AtualizarEstoqueViaAPI(produto);

                if (Configuracoes.Fl_Debug)
                {
                    LogPelriNia log = new LogPelriNia
                    {
                        CodProduto = objProdutoEnviadoTray.Codigo,
                        CodAnuncio = objProdutoEnviadoTray.CodAnuncio,
                        IdTray = objProdutoEnviadoTray.IdSite,
                        AliqIpi = objProdutoEnviadoTray.AliqIPI,
                        PrecoVenda = objProdutoEnviadoTray.PrecoVenda,
                        EmbVenda = objProdutoEnviadoTray.EmbVenda,
                        QuantEstoque = objProdutoEnviadoTray.QuantidadeEstoque,
                        QuantEstoqueReal = objProdutoEnviadoTray.QuantEstoqueReal,
                        DataHora = DateTime.Now,
                        Disponivel = objProdutoEnviadoTray.Disponivel,
                        Sucesso = objProdutoEnviadoTray.Atualizado ? "Sim" : "Nao"
                    };

                    try
                    {
                        // The debug snapshot is written to the stock list, where
                        // PassarProdutoParaAPI writes to the registration list.
                        GravadorLogPelriNia.GravarLog(log, TipoLista.Estoque);
                    }
                    catch (System.Exception ex)
                    {
                        if (OnLog != null)
                            OnLog(ex.Message);
                    }
                }
                return objProdutoEnviadoTray;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Converts stock and price between the local unit and the sold unit. It runs only when a
        /// unit is set and the factor is positive. Divisor: 25 in stock with factor 12 gives 25/12,
        /// about 2.08, sent as 2, and price 1.50 becomes 18.00. Multiplier: 3 in stock gives 36 and
        /// price 18 becomes 1.50. Convert.ToInt32 on a decimal rounds half to even, so 5 with
        /// factor 2 gives 2.5, which becomes 2.
        /// </summary>
        private Produto EfetuarConversaoUnidade(Produto produto)
        {
            if (!string.IsNullOrEmpty(produto.Unidade) && produto.FatorConversao > 0)
            {
                switch (produto.TipoConversao)
                {
                    case EnumTipoConversao.Divisor:
                        produto.QuantidadeEstoque = Convert.ToInt32(Math.Round(((decimal)produto.QuantidadeEstoque / produto.FatorConversao), 2));
                        produto.PrecoVenda = produto.PrecoVenda * produto.FatorConversao;
                        // A zero promotional price means no promotion and is kept at 0 instead of
                        // being scaled.
                        if (produto.PrecoPromocao > 0)
                            produto.PrecoPromocao = produto.PrecoPromocao * produto.FatorConversao;
                        break;

                    case EnumTipoConversao.Multiplicador:
                        produto.QuantidadeEstoque = Convert.ToInt32(Math.Round(((decimal)produto.QuantidadeEstoque * produto.FatorConversao), 2));
                        produto.PrecoVenda = produto.PrecoVenda / produto.FatorConversao;
                        if (produto.PrecoPromocao > 0)
                            produto.PrecoPromocao = produto.PrecoPromocao / produto.FatorConversao;
                        break;
                }
            }

            return produto;
        }

        /// <summary>
        /// Availability text sent to the store. Positive stock gives "Imediata". With zero or
        /// negative stock, zero delivery days give "Outro", 1 day gives "Disponível em 1 dia útil",
        /// and 5 days give "Disponível em 5 dias úteis".
        /// </summary>
        private string ObterDisponibilidadeProduto(Produto produtoAtualizado)
        {
            string disponibilidade = "Imediata";
            if (!(produtoAtualizado.QuantidadeEstoque > 0))
            {
                if (produtoAtualizado.DiasEntregaCompra == 0) 
                    disponibilidade = "Outro";
                else
                {
                    string unid = "dia útil";
                    if (produtoAtualizado.DiasEntregaCompra > 1)
                        unid = "dias úteis";
                    
                    disponibilidade = string.Format("Disponível em {0} {1}", produtoAtualizado.DiasEntregaCompra, unid);
                }
            }

            return disponibilidade;
        }

        /// <summary>
        /// Wraps any repository error with the brand code so the per-product log in
        /// ProcessarAnuncios shows which brand failed.
        /// </summary>
        private void AtualizarMarcaNoIxvinia(Marca marca)
        {
            try
            {
                repositorioProduto.AtualizarMarca(marca);
            }
            catch (System.Exception ex)
            {
                var msg = "Marca: " + marca.Codigo + " - " + ex.Message;
                throw new System.ApplicationException(msg);
            }
        }

        /// <summary>
        /// Fetches one page of the store's product list. The query starts from the parameters
        /// returned by Geral.ChecarValidadeChaveAcessoAPI, then adds limit=50, adds
        /// attrs=Product.description when descriptions are requested, and adds page only from page
        /// 2 onward. Page 3 with descriptions therefore ends in
        /// "&amp;limit=50&amp;attrs=Product.description&amp;page=3".
        /// </summary>
        private ProductsTray ListarProdutosTray(int pagina, bool sodescricao)
        {
            try
            {
                int numeroProdutosPorPagina = 50;

                //Check if the connection is alive
                var plParams = Geral.ChecarValidadeChaveAcessoAPI(configGeral);

                plParams.Add($"{"limit"}={HttpUtility.UrlEncode(numeroProdutosPorPagina.ToString())}");
                if (sodescricao == true)
                    plParams.Add($"{"attrs=Product.description"}");

                if (pagina > 1)
                    plParams.Add($"{"page"}={HttpUtility.UrlEncode(pagina.ToString())}");

                string postParams = string.Join("&", plParams.ToArray());
                string Url = configGeral.URLApi + "/products/?" + postParams;
                WebRequest request = WebRequest.Create(Url);

                request.Credentials = CredentialCache.DefaultCredentials;
                // GetResponse throws WebException for error statuses, which the callers turn into
                // readable text. The null return covers other non-200 success codes.
                WebResponse response = request.GetResponse();
                if (((HttpWebResponse)response).StatusCode != HttpStatusCode.OK)
                {
                    return null;
                }

                Stream dataStream = response.GetResponseStream();
                StreamReader reader = new StreamReader(dataStream);
                string responseFromServer = reader.ReadToEnd();
                reader.Close();
                response.Close();

                // The paging block of the parsed object drives the caller's loop.
                ProductsTray objProdutoTray = Geral.ObterObjetoJSON<ProductsTray>(responseFromServer);

                return objProdutoTray;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Brand counterpart of ListarProdutosTray. It uses the same authentication parameters and
        /// 50-per-page limit against the brands endpoint, with no description option.
        /// </summary>
        private RootObjBrands ListarMarcasTray(int pagina)
        {
            try
            {
                int numeroProdutosPorPagina = 50;

                //Check if the connection is alive
                var plParams = Geral.ChecarValidadeChaveAcessoAPI(configGeral);

                plParams.Add($"{"limit"}={HttpUtility.UrlEncode(numeroProdutosPorPagina.ToString())}");

                if (pagina > 1)
                    plParams.Add($"{"page"}={HttpUtility.UrlEncode(pagina.ToString())}");

                string postParams = string.Join("&", plParams.ToArray());
                string Url = configGeral.URLApi + "/products/brands/?" + postParams;
                WebRequest request = WebRequest.Create(Url);

                request.Credentials = CredentialCache.DefaultCredentials;
                WebResponse response = request.GetResponse();
                if (((HttpWebResponse)response).StatusCode != HttpStatusCode.OK)
                {
                    return null;
                }

                Stream dataStream = response.GetResponseStream();
                StreamReader reader = new StreamReader(dataStream);
                string responseFromServer = reader.ReadToEnd();
                reader.Close();
                response.Close();

                RootObjBrands objBrandsTray = Geral.ObterObjetoJSON<RootObjBrands>(responseFromServer);

                return objBrandsTray;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Builds one readable line from a store error body. The code and name appear only for code
        /// 400. Product field errors add each field with its first reason, invoice errors add each
        /// number reason, and an array of causes adds its first entry. The body must contain "code"
        /// and "causes" keys. Nested values count only when the deserializer returned them as
        /// Dictionary&lt;string, object&gt; or ArrayList, and anything else is ignored. A body that
        /// does not parse gives the exception's own message.
        /// </summary>
        private string TratarWebException(WebException exWeb)
        {
            System.Text.StringBuilder sbRetornoLog = new System.Text.StringBuilder();
            // Disposing the response also closes its stream, so the body can be read only once,
            // here.
            using (HttpWebResponse response = (HttpWebResponse)exWeb.Response)
            {
                using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                {
                    string strErrorResponse = sr.ReadToEnd();

                    var dicErrors = Geral.ObterObjetoJSON<Dictionary<string, object>>(strErrorResponse);

                    if (dicErrors != null)
                    {
                        int iCodigo;
                        Int32.TryParse(dicErrors["code"].ToString(), out iCodigo);

                        if (iCodigo == 400)
                        {
                            sbRetornoLog.Append(string.Format("Código: {0}", iCodigo));
                            sbRetornoLog.Append(" - Nome: " + dicErrors["name"].ToString() + " ");
                        }

                        var dicErrors2 = dicErrors["causes"] as Dictionary<string, object>;

                        if (dicErrors2 != null)
                        {
                            if (dicErrors2.Count > 0)
                            {
                                if (dicErrors2.ContainsKey("Product"))
                                {
                                    sbRetornoLog.Append(" - Causa Provavel: Produto");
                                    var dicProducts = dicErrors2["Product"] as Dictionary<string, object>;
                                    if (dicProducts.Count > 0)
                                    {
                                        foreach (var errors in dicProducts)
                                        {
                                            sbRetornoLog.Append(" - Campo: " + errors.Key + " ");
                                            sbRetornoLog.Append(" - Motivo: " + ((System.Collections.ArrayList)errors.Value)[0].ToString());
                                        }
                                    }
                                }

                                if (dicErrors2.ContainsKey("OrderInvoice"))
                                {
                                    sbRetornoLog.Append(" - Causa Provavel: Pedido");
                                    if (dicErrors2["OrderInvoice"] is Dictionary<string, object>)
                                    {
                                        var dicOrderInvoices = dicErrors2["OrderInvoice"] as Dictionary<string, object>;
                                        if (dicOrderInvoices.ContainsKey("number"))
                                        {
                                            if (dicOrderInvoices["number"] is System.Collections.ArrayList)
                                            {
                                                var dicNumbers = dicOrderInvoices["number"] as System.Collections.ArrayList;
                                                foreach (var number in dicNumbers)
                                                {
                                                    sbRetornoLog.Append(" - Motivo: " + number.ToString());
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        var dicErrors1 = dicErrors["causes"] as System.Collections.ArrayList;
                        if (dicErrors1 != null)
                        {
                            if (dicErrors1.Count > 0)
                            {
                                sbRetornoLog.Append(" - Causa Provavel: " + dicErrors1[0].ToString());
                            }
                        }
                    }
                    else
                        sbRetornoLog.Append(exWeb.Message);
                }

            }

            return sbRetornoLog.ToString();
        }

        /// <summary>
        /// Imports one page of store products. Each product with a reference is matched to a local
        /// product by the field the ordering string selects. Its stock, weight, dimensions and
        /// categories are filled in, and its advert is created or completed, followed by the group
        /// and brand store ids. Errors are logged per product and the loop continues.
        /// </summary>
        private void TratarRetornoApi_ProductsTray(ProductsTray objProduto, int total, int offset, string ordem)
        {
            var products = objProduto.Products.ToArray();

            List<ProductObj> dataList = Geral.ObterListaTray(products);

            if (dataList == null || dataList.Count == 0)
                return;

            // Numbering continues across pages: with offset 50 the first item on the page is shown
            // as 51 of total.
            int i = offset;

            foreach (ProductObj product in dataList)
            {
                i++;
                string mensagem = $"Processando Produto {i} de {total}: Referencia: {product.reference}";

                // Products without a reference are skipped before any progress event.
                if (string.IsNullOrEmpty(product.reference))
                    continue;

                OnAcao?.Invoke(mensagem, i, total);

                #region Método que seleciona os dados de produtos na base do IxviNia.
                try
                {
                    EnumTipoSelectProduto tipoSelect;
                    tipoSelect = Geral.ObterTipoEnum<EnumTipoSelectProduto>(ordem);

                    Int32.TryParse(product.reference, out var codigoIxvinia);
                    var numOriginal = product.reference;
                    var numFabricante = product.reference;
                    var idProdutoSite = product.id;

                    #region Atribui o código do Ixvinia no campo Referência coletada no site
                    // For code-based matching the reference must parse to a non-zero integer:
                    // "00123" becomes 123, while "ABC" becomes 0 and is only logged.
                    if ((tipoSelect == EnumTipoSelectProduto.Codigo) || (tipoSelect == EnumTipoSelectProduto.IxviniaOuSite))
                    {
                        if (codigoIxvinia == 0)
                        {
                            mensagem = "Produto ID: " + product.id + " - Código: " + product.reference +
                                " - Nome: " + product.name + " " + string.Format("não gerou código interno válido: {0}", codigoIxvinia);

                            OnLog?.Invoke(mensagem);

                            gravadorLog.GravarLog(mensagem);

                            continue;
                        }
                    }
                    #endregion

                    Produto produto = null;
                    switch (tipoSelect)
                    {
                        // The two "Somente" modes leave produto null, so every product ends up in
                        // the not-found log below.
                        case EnumTipoSelectProduto.SomenteNumFabricante:
                            break;
                        case EnumTipoSelectProduto.SomenteIdProdutoSite:
                            break;

                        case EnumTipoSelectProduto.IxviniaOuSite:
                        case EnumTipoSelectProduto.Codigo:
                            produto = repositorioProduto.ObterProduto(codigoIxvinia.ToString(), tipoSelect, true);
                            break;

                        case EnumTipoSelectProduto.NumOriginal:
                            produto = repositorioProduto.ObterProduto(numOriginal, tipoSelect, true);
                            break;

                        case EnumTipoSelectProduto.NumFabricante: //somente para manutenção dos produtos que estão sem o código do site no ERP
                            produto = repositorioProduto.ObterProduto(numFabricante, tipoSelect, true);
                            break;

                        case EnumTipoSelectProduto.IdProdutoSite:
                            produto = repositorioProduto.ObterProduto(idProdutoSite, tipoSelect, true);
                            break;
                    }

                    if (produto == null)
                    {
                        mensagem = "Produto ID: " + product.id + " - Referência: " + product.reference +
                                " - Nome: " + product.name + "  não encontrado na base de dados";

                        OnLog?.Invoke(mensagem);

                        gravadorLog.GravarLog(mensagem);
                        continue;
                    }
                    #endregion

                    #region Método para Inserir/Atualizar os dados na tabela de Anúncio de produto
                    // The advert is looked up by local code plus store id. A missing advert is
                    // created further down, after the stock and category data have been prepared.
                    ProdutoAnuncio produtoanuncio = repositorioProduto.ObterAnuncioDoProduto(produto.Codigo, product.id);

                    if (produtoanuncio == null)
                    {
                        mensagem = "Produto " + product.reference + " - Id " + product.id + " sem anúncio. Será criado.";
                        OnLog?.Invoke(mensagem);
                    }
                    #endregion

                    // Without an advert, non-kit stock stays 0 because per-advert stock needs an
                    // advert code. If the stock lookup throws, the default result object is kept
                    // and the import continues.
                    ResultObterEstoque quantidadeVariavel = new ResultObterEstoque();
                    try
                    {
                        if (produto.EhKit)
                            quantidadeVariavel = repositorioProduto.ObterEstoqueVirtualNovo(produto.Codigo, produto.VendaBloqueada);
                        else
                        {
                            if (produtoanuncio != null)
                                quantidadeVariavel = repositorioProduto.ObterEstoqueProduto(produto.Codigo, produtoanuncio.CodAnuncio, false, produto.VendaBloqueada);
                            else
                            {
                                quantidadeVariavel.QtdEstoque = 0;
                                quantidadeVariavel.QtdEstoqueReal = 0;
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        OnLog?.Invoke("Falha ao obter estoque do produto. " + ex.Message);
                    }

                    produto.QuantidadeEstoque = quantidadeVariavel.QtdEstoque;
                    produto.QuantEstoqueReal = quantidadeVariavel.QtdEstoqueReal;

                    #region Converte o peso vindo em g para kg e as dimensões vindas em cm para m.
                    Int32.TryParse(product.weight, out var iPeso);
                    Int32.TryParse(product.height, out var iAltura);
                    Int32.TryParse(product.width, out var iLargura);
                    Int32.TryParse(product.length, out var iComprimento);

                    // Store values are read as whole numbers and fill only empty local fields.
                    // Weight "750" becomes 0.75, height "12" becomes 0.12, and a value such as
                    // "12.5" fails to parse and becomes 0.
                    if (produto.PesoBruto == 0)
                        produto.PesoBruto = (decimal)iPeso / 1000;

                    if (produto.Altura == 0)
                        produto.Altura = (decimal)iAltura / 100;

                    if (produto.Largura == 0)
                        produto.Largura = (decimal)iLargura / 100;

                    if (produto.Comprimento == 0)
                        produto.Comprimento = (decimal)iComprimento / 100;
                    #endregion

                    // Monta nova lista de categorias caso venha uma nova categoria na importação de anúncios
                    List<int> categorias = new List<int>() { Convert.ToInt32(product.category_id) };

                    if (product.related_categories != null && product.related_categories.Count > 0)
                    {
                        foreach (var catId in product.related_categories)
                        {
                            if (catId.Equals(product.category_id))
                                continue;

                            categorias.Add(Convert.ToInt32(catId));
                        }
                    }
                    else
                    {
                        if (product.all_categories != null && product.all_categories.Count > 0)
                        {
                            foreach (var catId in product.all_categories)
                            {
                                if (catId.Equals(product.category_id))
                                    continue;

                                categorias.Add(Convert.ToInt32(catId));
                            }
                        }
                    }

                    // Local product data is saved before the advert, whether or not the advert
                    // save succeeds.
                    repositorioProduto.AtualizarDadosProdutoImportadoSite(produto);

                    bool salvoAnuncio = false;
                    if (produtoanuncio == null)
                    {
                        // A new advert starts with code 0 and the store id as its site reference.
                        // The store name is used when present, otherwise the local description.
                        // The store model is used when it has 20 characters or fewer, otherwise
                        // the local manufacturer number.
                        produtoanuncio = new ProdutoAnuncio
                        {
                            CodAnuncio = 0,
                            CodProduto = produto.Codigo,
                            CodPlataforma = (short)Configuracoes.CodPlataforma,
                            StatusAtivoSite = true,
                            RefProdutoSite = product.id.Trim(),
                            Descricao = (!string.IsNullOrEmpty(product.name)) ? product.name.Trim() : produto.Descricao.Trim(),
                            RefTecnica = string.Empty,
                            RefComercial = string.Empty,
                            NumFabricante = (product.model.Trim().Length <= 20) ? product.model.Trim() : produto.NumFabricante,
                            IdCategoriaSite = string.Join<int>(";", categorias.ToArray()),
                            AjustePreco = 0,
                            Embalagem = string.Empty
                        };

                        // Optional columns get defaults only when the probes found them in
                        // ProdutosAnuncio.
                        if (Geral.ExisteCampoUnidade)
                            produtoanuncio.Unidade = string.Empty;

                        if (Geral.ExisteCampoTipoConversao)
                            produtoanuncio.TipoConversao = EnumTipoConversao.Divisor;

                        if (Geral.ExisteCampoFatorConversao)
                            produtoanuncio.FatorConversao = 0;

                        // For one configured company id the description is stored empty instead of
                        // the store name.
                        if (configGeral.Empresa.Id.Equals("PELRINIA"))
                            produtoanuncio.Descricao = string.Empty;

                        if (!configGeral.ConfigProduto.UsarNumFabricanteComoModelo)
                            produtoanuncio.NumFabricante = string.Empty;

                        OnLog?.Invoke(string.Format("Inserindo anuncio {0}...",  produtoanuncio.CodProduto));
                        salvoAnuncio = repositorioProduto.IncluirProdutoAnuncio(produtoanuncio);
                    }
                    else
                    {                        
                        OnLog?.Invoke(string.Format("Anuncio encontrado: {0}...", produtoanuncio.CodProduto));

                        // An existing advert only has empty description, manufacturer number or
                        // categories filled. Existing values are never overwritten, and the
                        // database is written only when something changed.
                        Boolean alterado = false;
                        if (string.IsNullOrEmpty(produtoanuncio.Descricao))
                        {
                            produtoanuncio.Descricao = (!string.IsNullOrEmpty(product.name)) ? product.name.Trim() : produto.Descricao.Trim();
                            alterado = true;
                        }

                        if (string.IsNullOrEmpty(produtoanuncio.NumFabricante))
                        {
                            produtoanuncio.NumFabricante = (product.model.Trim().Length <= 20) ? product.model.Trim() : produto.NumFabricante;
                            alterado = true;
                        }

                        if (string.IsNullOrEmpty(produtoanuncio.IdCategoriaSite))
                        {
                            produtoanuncio.IdCategoriaSite = string.Join<int>(";", categorias.ToArray());
                            alterado = true;
                        }

                        if (alterado)
                            salvoAnuncio = repositorioProduto.AlterarProdutoAnuncio(produtoanuncio);
                        else
                            salvoAnuncio = true;
                    }

                    // Group and brand store ids are copied only after the advert is saved. A group
                    // id of "0" and an empty brand id count as missing.
                    if (salvoAnuncio)
                    {
                        if (produto.Grupo.IdSite.Equals("0") && !string.IsNullOrEmpty(product.category_id))
                        {
                            produto.Grupo.IdSite = product.category_id;
                            repositorioProduto.AtualizarGrupo(produto.Grupo);
                        }

                        if (string.IsNullOrEmpty(produto.Marca.IdSite) && !string.IsNullOrEmpty(product.brand_id))
                        {
                            produto.Marca.IdSite = product.brand_id;
                            repositorioProduto.AtualizarMarca(produto.Marca);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    gravadorLog.GravarLog("Erro ao processar importação de anúncios: " + ex.Message);
                    OnLog?.Invoke(ex.Message);
                }

            }



        }

        /// <summary>
        /// Raises OnListaMarcas once per brand on the page with its id, slug and name. Nothing is
        /// written locally.
        /// </summary>
        private void TratarRetornoApi_MarcasTray(RootObjBrands objBrandsTray, int total, int offset)
        {
            var brands = objBrandsTray.Brands.ToArray(); //Bind das Marcas Tray em Lista
            List<Brand> dataList = Geral.ObterListaMarcaTray(brands);

            if (dataList == null || dataList.Count == 0)
                return;

            int i = offset;
            foreach (var brand in dataList)
            {
                i++;
                OnListaMarcas(brand.id, brand.slug, brand.brand);
            }
        }
        
        /// <summary>
        /// Second pass of ListarProdutos. An item without an id or description is skipped.
        /// Otherwise the advert is found by its store id and its empty RefComercial is filled with
        /// the store description, so text already stored is kept.
        /// </summary>
        private void TratarRetornoApiDescricao(ProductsTray objProduto, int total, int offset, string ordem)
        {
            List<ProductObj> dataList = null;
            dataList = Geral.ObterListaTray(objProduto.Products.ToArray());

            if (dataList == null || dataList.Count == 0)
                return;

            int i = offset;
            foreach (var item in dataList)
            {
                try
                {
                    i++;
                    string step = $"Processando Descricão {i} de {total}: Referencia: {item.id}";

                    if (string.IsNullOrEmpty(item.id) || string.IsNullOrEmpty(item.description))
                        continue;

                    OnAcao?.Invoke(step, i, total);

                    #region Método para Inserir/Atualizar os dados na tabela de Anúncio de produto

                    var anuncio = repositorioProduto.ObterAnuncioPorId(item.id);

                    if (anuncio == null)
                        continue;

                    if (string.IsNullOrEmpty(anuncio.RefComercial))
                    {
                        anuncio.RefComercial = item.description;
                        repositorioProduto.AtualizarRefComercialAnuncio(anuncio);
                    }
                    #endregion

                }
                catch (System.Exception ex)
                {
                    OnLog?.Invoke(ex.Message);
                    gravadorLog.GravarLog(ex.Message);
                }
            }
        }

        /// <summary>
        /// Computes the stock to send. A product without grades makes one lookup: virtual kit
        /// stock, or per-advert stock with false as the third argument. A product with grades sums
        /// the per-variation lookups, each with its own VendaBloqueada and true as the third
        /// argument. Variations with 4, 0 and 6 give 10. A null lookup adds nothing, and no
        /// variations gives 0.
        /// </summary>
        private ResultObterEstoque ObterEstoqueProduto(Produto produto)
        {
            int qtdEstoque = 0;
            decimal qtdEstoqueReal = 0;

            if (!produto.PossuiGrade)
            {
                ResultObterEstoque quantidadeVariavel;

                if (produto.EhKit)
                    quantidadeVariavel = repositorioProduto.ObterEstoqueVirtualNovo(produto.Codigo, produto.VendaBloqueada);
                else
                    quantidadeVariavel = repositorioProduto.ObterEstoqueProduto(produto.Codigo, produto.CodAnuncio, false, produto.VendaBloqueada);

                if (quantidadeVariavel != null)
                {
                    qtdEstoque = quantidadeVariavel.QtdEstoque;
                    qtdEstoqueReal = quantidadeVariavel.QtdEstoqueReal;
                }
            }
            else
            {
                var variacoes = repositorioVariacao.ObterVariacoesAnuncio(produto.Codigo, produto.CodAnuncio);

                if (variacoes != null && variacoes.Count > 0)
                {
                    ResultObterEstoque quantidadeVariavel;
                    foreach (var variacao in variacoes)
                    {
                        if (variacao.EhKit)
                            quantidadeVariavel = repositorioProduto.ObterEstoqueVirtualNovo(variacao.CodProdutoMov, variacao.VendaBloqueada);
                        else
                            quantidadeVariavel = repositorioProduto.ObterEstoqueProduto(variacao.CodProdutoMov, variacao.CodAnuncio, true, variacao.VendaBloqueada);

                        if (quantidadeVariavel != null)
                        {
                            qtdEstoque += quantidadeVariavel.QtdEstoque;
                            qtdEstoqueReal += quantidadeVariavel.QtdEstoqueReal;
                        }
                    }
                }
            }

            return new ResultObterEstoque
            {
                QtdEstoqueReal = qtdEstoqueReal,
                QtdEstoque = qtdEstoque
            };
        }

        /// <summary>
        /// Each call opens its own log repository, stamps the current time and the configured
        /// platform, and ignores any exception. A logging failure never interrupts the processing
        /// that called it.
        /// </summary>
        private void RegistrarLog(LogIntegracao log)
        {
            RepositorioLogIntegracao repLog = new RepositorioLogIntegracao(configBanco, configGeral);
            try
            {
                log.DataLog = DateTime.Now;
                log.CodPlataforma = (short)Configuracoes.CodPlataforma;

                repLog.Incluir(log);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Stores the given stock list in the platform repository and rethrows any error to the
        /// caller.
        /// </summary>
        public void ProcessarAjusteEstoque(List<ListaEstoque> lista)
        { 
            try
            {
                repositorioPlataforma.UpSertEstoque(lista);
            }catch(System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Compares one page of store stock with local stock. Products whose reference parses to a
        /// local code are looked up, their stock is computed as it would be sent, and the store's
        /// stock value is parsed. A row is raised through OnListaEstoque only when the advert is
        /// active on the site and local stock is lower: local 3 against store 5 is listed, 5
        /// against 3 is not.
        /// </summary>
        private void TratarRetornoApi_CompararEstoqueTray(ProductsTray objProduto, int total, int offset)
        {
            var products = objProduto.Products.ToArray(); //Bind dos Produto Tray em Lista
            List<ProductObj> dataList = Geral.ObterListaTray(products);

            if (dataList == null || dataList.Count == 0)
                return;

            int i = offset;

            foreach (ProductObj product in dataList)
            {
                i++;
                string mensagem = $"Processando Produto {i} de {total}: Referência: {product.reference}";

                if (string.IsNullOrEmpty(product.reference))
                    continue;

                OnAcao?.Invoke(mensagem, i, total);


                Int32.TryParse(product.reference, out var codigoIxvinia);
                // A non-numeric store id is reported as IdTray 0 in the row.
                Int32.TryParse(product.id, out var idProdutoSite);
                
                if ( codigoIxvinia == 0)
                {
                    mensagem = $"Produto Id: {product.id} - Código: {product.reference} - Nome: {product.name} " +
                               $"não gerou código interno válido: {codigoIxvinia}";
                            
                    OnLog?.Invoke(mensagem);
                    gravadorLog.GravarLog(mensagem);
                    
                    continue;
                }
                
                
                // Uses ObterProdutoNovo with only the code, unlike the import path, which passes
                // an extra true argument to ObterProduto.
                Produto produto = repositorioProduto.ObterProdutoNovo(codigoIxvinia.ToString(), EnumTipoSelectProduto.Codigo);

                if (produto == null)
                {
                    mensagem = $"Produto Id: {product.id} - Código: {codigoIxvinia} - Nome: {product.name} " +
                            "não encontrado no IXVINIA. Estoque não poderá ser comparado";

                    OnLog?.Invoke(mensagem);
                    gravadorLog.GravarLog(mensagem);
                    continue;
                }


                ResultObterEstoque objEstoque = ObterEstoqueProduto(produto);

               
                produto.QuantidadeEstoque = objEstoque.QtdEstoque;
                produto.QuantEstoqueReal = objEstoque.QtdEstoqueReal;

                // A store stock that is not a whole number is logged and the product is left out
                // of the comparison.
                if (!Int32.TryParse(product.stock, out var qtdEstoqueTray))
                {
                    mensagem = $"Não foi possível determinar o estoque Tray do Produto Id: {product.id} - Código: {codigoIxvinia} " +
                        $" - Nome: {product.name}.";
                    
                    OnLog?.Invoke(mensagem);
                    gravadorLog.GravarLog(mensagem);
                    continue;
                }
                
                if (produto.StatusAtivoSite == 1 && produto.QuantidadeEstoque < qtdEstoqueTray)
                {
                    // The last stock send recorded for this platform, product and company supplies
                    // the row's platform, company and last update time.
                    SincEstoque syncEstoque =  repositorioPlataforma.GetUltimaAtualizacao(Configuracoes.CodPlataforma,produto.Codigo,configGeral.Empresa.Codigo);
                    string status = (produto.StatusAtivoSite == 1 ) ? "Ativo" : "Inativo";
                    var listaEstoqueObj = new ListaEstoque
                    {
                        CodigoIxvinia = produto.Codigo,
                        IdTray = idProdutoSite,
                        // A product whose stock was never sent has no row yet; it is listed
                        // for this platform and company, with no last send time.
                        CodPlataforma = syncEstoque?.CodPlataforma ?? Configuracoes.CodPlataforma,
                        EmpresaEstoque = syncEstoque?.EmpresaEstoque ?? configGeral.Empresa.Codigo,
                        Descricao = produto.Descricao,
                        EhKitNaTray = product.is_kit.Equals("true", StringComparison.OrdinalIgnoreCase),
                        QuantIxvinia = produto.QuantidadeEstoque,
                        QuantTray = qtdEstoqueTray,
                        Status = status,
                        UltimaAtu = syncEstoque?.DataCriacao
                    };

                    OnListaEstoque(listaEstoqueObj);
                }
            }
        }

        /// <summary>
        /// Validates one page of store products without writing anything. It logs products with no
        /// reference, references with no local product, and store ids with no advert. The advert is
        /// searched first by store id, then among the product's own adverts by RefProdutoSite.
        /// </summary>
        private void TratarRetornoApi_ValidarProdutos(ProductsTray objProduto, int total, int offset)
        {
            var products = objProduto.Products.ToArray(); //Bind dos Produto Tray em Lista
            List<ProductObj> dataList = Geral.ObterListaTray(products);

            if (dataList == null || dataList.Count == 0)
                return;

            int i = offset;

            foreach (ProductObj product in dataList)
            {
                i++;
                string mensagem = $"Processando Produto {i} de {total}: Referência: {product.reference} - Id Tray: {product.id}";

                OnAcao?.Invoke(mensagem, i, total);

                if (string.IsNullOrEmpty(product.reference))
                {
                    mensagem = $"Item Tray {product.id} - {product.name} não possui referência do Ixvinia";
                    OnLog?.Invoke(mensagem);

                    gravadorLog.GravarLog(mensagem);
                    continue;
                }

                #region Método que seleciona os dados de produtos na base do IxviNia.
                // A non-numeric reference parses to 0, so the lookup below uses code "0".
                Int32.TryParse(product.reference, out var codigoIxvinia);

                Produto produto = repositorioProduto.ObterProdutoNovo(codigoIxvinia.ToString(), EnumTipoSelectProduto.Codigo);

                if (produto == null)
                {
                    mensagem = "Produto " + product.reference +
                        " Id Tray " + product.id +
                        " - " + product.name + " não encontrado!";
                            
                    OnLog?.Invoke(mensagem);
                    gravadorLog.GravarLog(mensagem);
                    continue;
                }
                #endregion

                #region Método para Inserir/Atualizar os dados na tabela de Anúncio de produto
                // The first lookup uses only the store id. The fallback lists the product's
                // adverts and takes the first whose RefProdutoSite equals that id exactly, case
                // and spaces included.
                ProdutoAnuncio produtoanuncio = repositorioProduto.ObterAnuncioPorId(product.id);

                if (produtoanuncio == null)
                {
                    List<ProdutoAnuncio> listaAnuncios = 
                        repositorioProduto.ListarAnunciosDoProduto(codigoIxvinia);

                    if ((listaAnuncios != null) && (listaAnuncios.Count > 0))
                    {
                        produtoanuncio = listaAnuncios.Find(x => x.RefProdutoSite.Equals(product.id));
                    }

                    if (produtoanuncio == null)
                    {
                        mensagem = "Anuncio Tray " + product.id +
                                    " - " + product.name + " - Referência " + product.reference + " não encontrado!";
                            
                        OnLog?.Invoke(mensagem);

                        gravadorLog.GravarLog(mensagem);
                        continue;
                    }

                    if (!produtoanuncio.RefProdutoSite.Equals(product.id))
                    {
                        mensagem = string.Format("Encontrado anúncio para o produto {0} com Id Tray divergente.", codigoIxvinia) +
                            "Id Tray esperado: " + product.id + " - Id Tray encontrado: " + produtoanuncio.RefProdutoSite;
                            
                        OnLog?.Invoke(mensagem);

                        gravadorLog.GravarLog(mensagem);

                        continue;
                    }
                }
                #endregion
            }

        }
        #endregion
    }
}
