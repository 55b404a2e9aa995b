/*
 * Synchronises catalogue data from the local system with a remote store REST API: products,
 * prices, stock, promotions, brands, categories, variants and images. Public methods first resolve
 * what a record depends on. A product's brand goes through SalvarMarca, and its main category goes
 * through SalvarCategoriaAPI, which MontarJsonProduto calls while building the body. They then
 * build JSON text by concatenation and send it through the private GET, POST, PUT and DELETE
 * helpers. URLs are configGeral.URLApi plus a resource path plus the query parameters returned by
 * Geral.ChecarValidadeChaveAcessoAPI or Geral.SetarItens. Replies are judged by their "code"
 * field, and failures surface through the OnLog event, GravaLog, repLog rows or
 * ApplicationException.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Policy;
using System.Text;
using System.Web;
using System.Web.Hosting;
using System.Web.Script.Serialization;
using System.Web.UI;
using TrayIntegracao.Modelo;
using TrayIntegracao.Modelo.DTO;
using TrayIntegracao.Modelo.JSON;
using TrayIntegracao.Repositorio;
using TrayIntegracao.Repositorio.Repositorios;

namespace TrayIntegracao.WebService
{
    /// <summary>
    /// configGeral is not declared here; it is handed to the base constructor and read from there.
    /// Every URL, feature flag and formatting choice below comes from it.
    /// </summary>
    public class ComunicacaoWebServiceProduto : ComunicacaoWebServiceBase
    {
        /// <summary>
        /// Holds every brand collected across the pages of a single list search.
        /// ChecarListaMarcasViaApi resets it to null before paging and TratarRetornoBrand grows it,
        /// so its content belongs only to the most recent search; TratarRetorno scans it
        /// afterwards.
        /// </summary>
        private Brand[] marcas;

        public Product[] Produtos;

        /// <summary>
        /// Database settings; in this class they are only passed on to the log repository created
        /// in the constructor.
        /// </summary>
        public Banco configBanco;

        /// <summary>
        /// Writes LogIntegracao rows. Most of the writes below sit inside empty catch blocks, so a
        /// failing log insert there does not interrupt the synchronisation step that triggered it.
        /// </summary>
        private readonly RepositorioLogIntegracao repLog;

        /// <summary>
        /// Receives readable error text. Every raise uses ?.Invoke, so with no subscriber the
        /// messages are simply dropped.
        /// </summary>
        public event AcaoLog OnLog;

        /// <summary>
        /// The log repository is built from both configuration objects, so both must be ready
        /// before the first call that logs.
        /// </summary>
        public ComunicacaoWebServiceProduto(ConfiguracaoGeral configGeral, Banco _configBanco) : base(
            configGeral)
        {
            this.configBanco = _configBanco;
            repLog = new RepositorioLogIntegracao(configBanco, configGeral);
        }

        /// <summary>
        /// Makes sure the category idCategoria exists remotely, using grupo for its name. A
        /// category that is found and already has a slug is left untouched and gives true; one
        /// found without a slug is updated; when it is not found, or idCategoria is empty, it is
        /// created. True from creation only means the call finished without an exception: a reply
        /// with a non-201 code is reported through OnLog and grupo is still returned.
        /// </summary>
        public bool SalvarCategoriaAPI(Grupo grupo, string idCategoria)
        {
            TrayIntegracao.Modelo.JSON.Category obter = null;
            //Este comando realiza o destravamento caso caia na trava de segurança impossível de acessar o processo novamente
            ServicePointManager.Expect100Continue = false;
            try
            {
                // With an empty id there is nothing to look up, so obter stays null and the code
                // falls through to creation below.
                if (!string.IsNullOrEmpty(idCategoria))
                    obter = VerificarSeCategoriaExisteNoSiteViaAPI(idCategoria);
            }
            catch (Exception ex )
            {
                // The bare throw keeps the original stack trace, so lookup errors, already wrapped
                // as ApplicationException by the lookup, reach the caller without the save prefix.
                throw;
            }

            // erro relacionado a consultar a categoria no site, quando existe a categoria
            try
            {
                if (obter != null)
                {
                    // A non-empty slug is taken as a complete category, so no PUT is sent and the
                    // whole call costs a single GET.
                    if (!string.IsNullOrEmpty(obter.slug))
                        return true;
                    // AtualizarDadosCategoriaViaAPI returns null when the reply code is not 200,
                    // which turns into false here.
                    return AtualizarDadosCategoriaViaAPI(grupo, obter, idCategoria) != null;
                }

                return CadastrarCategoriaViaAPI(grupo) != null;
            }
            catch (Exception ex)
            {
                // Wraps failures from both the create and the update path, so the caller sees one
                // message prefix for either.
                string mensagem = "Erro ao salvar Categoria na loja virtual. " + ex.Message;
                throw new ApplicationException(mensagem);
            }
        }

        /// <summary>
        /// Resolves a local brand to its remote record and returns it with IdSite filled. The
        /// lookup tries the stored IdSite first and falls back to a name search over all remote
        /// brands. A found brand is updated only when something is off: IdSite missing, remote slug
        /// empty, or IdSite not matching the remote id. The result can be null when that update is
        /// rejected, because AtualizarDadosMarcaViaAPI returns null on a non-200 code.
        /// </summary>
        public Marca SalvarMarca(Marca marca)
        {
            try
            {
                string idSite = marca.IdSite;
                bool atualizar = false;
                Brand brand = null;
                // Lookup by id, then by name; a brand matched by name can carry a different id
                // from the one stored locally.
                Brand brandLoja = VerificarSeMarcaExisteNoSiteViaAPI(marca);
                if (brandLoja != null)
                {
                    // A local brand that was never linked adopts the remote id, so later product
                    // bodies can point at it.
                    if (string.IsNullOrEmpty(marca.IdSite))
                    {
                        marca.IdSite = brandLoja.id;
                        atualizar = true;
                    }

                    // An empty remote slug triggers an update even when the ids agree; the update
                    // sends the remote slug back as it is.
                    if (string.IsNullOrEmpty(brandLoja.slug))
                    {
                        atualizar = true;
                    }

                    // The comparison ignores case, e.g. "ab12" and "AB12" count as the same id and
                    // no update is sent. A mismatch arises when the name search found a different
                    // brand from the one the stored id pointed at.
                    if (!marca.IdSite.ToUpper().Equals(brandLoja.id.ToUpper()))
                    {
                        marca.IdSite = brandLoja.id;
                        atualizar = true;
                    }

                    // With nothing to correct, the local brand is returned without another
                    // request.
                    marca = (atualizar ? AtualizarDadosMarcaViaAPI(marca, brandLoja) : marca);
                }
                else
                    marca = CadastrarMarcaViaAPI(marca);
                return marca;
            }
            catch (Exception ex)
            {
                // Lookup and update errors already arrive as ApplicationException; they are
                // wrapped again, so the final message starts with this prefix followed by the
                // inner one.
                string mensagem = "Erro ao salvar marca na loja virtual. " + ex.Message;
                throw new ApplicationException(mensagem);
            }
        }

        /// <summary>
        /// Creates or updates one variant. When IdGradeSite names an existing remote variant, that
        /// variant is updated; otherwise a new one is created at position ordem. If IdGradeSite is
        /// set but the lookup gets an HTTP error reply, the error surfaces as an exception from
        /// VerificaSeVariacaoExisteViaAPI rather than leading to a create.
        /// </summary>
        public Variacao SalvarVariacaoNova(Variacao variacao, int ordem)
        {
            try
            {
                Variant variant = null;
                if (!string.IsNullOrEmpty(variacao.IdGradeSite))
                    variant = VerificaSeVariacaoExisteViaAPI(variacao.IdGradeSite);
                if (variant != null)
                {
                    // An existing variant keeps its remote position: the caller's ordem is
                    // replaced by the stored order, and int.TryParse sets ordem to 0 when that
                    // text is not a number.
                    int.TryParse(variant.order, out ordem);
                    return AtualizarVariacaoViaAPI(variacao, ordem);
                }
                
                return CadastrarVariacaoViaAPI(variacao, ordem);
            }
            catch (Exception ex)
            {
                string str = "Erro ao salvar variação do Produto na loja virtual: " + ex.Message;
                // GravaLog.GravarLog records the text, and its return value becomes the exception
                // message.
                throw new ApplicationException(GravaLog.GravarLog(str));
            }
        }

        /// <summary>
        /// Despite the name, it sends the full variant body from MontarJsonVariacao: price, cost,
        /// stock, measures, promotion and SKU, not stock alone. It returns null when the lookup
        /// yields no variant, and nothing is sent in that case.
        /// </summary>
        public Variacao AtualizarEstoqueVariacao(Variacao variacao)
        {
            try
            {
                Variant existeVar = VerificaSeVariacaoExisteViaAPI(variacao.IdGradeSite);
                if (existeVar == null)
                    return null;
                int ordem;
                // The remote order is reused so the update does not move the variant; text that is
                // not a number gives 0.
                int.TryParse(existeVar.order, out ordem);
                return AtualizarVariacaoViaAPI(variacao, ordem);
            }
            catch (Exception ex)
            {
                string str = string.Format(format: "Erro ao atualizar estoque da Variação {0} do Produto {1}",
                    arg0: variacao.CodProdutoMov, arg1: variacao.CodProdutoPrinc) + ": " + ex.Message;
                throw new ApplicationException(GravaLog.GravarLog(str));
            }
        }

        /// <summary>
        /// Creates a product remotely and returns it with IdSite and Atualizado set on success. The
        /// steps run in a fixed order: rate-limit check, brand resolution, token parameters, the
        /// JSON body (whose construction also saves the main category), an optional debug log, the
        /// POST, then images. Only a reply whose code is 201 marks the product as created; any
        /// other code goes to OnLog and the product is returned unchanged.
        /// </summary>
        public Produto CadastrarProdutoAPI(Produto produto)
        {
            try
            {
                Geral.ChecarLimiteRequisicoes(configGeral);
                var idMarca = string.Empty;
                int codMarca;
                // A non-numeric or empty IdSite parses to 0, so SalvarMarca is called directly; it
                // does its own lookup by id and by name before creating. A positive id is first
                // checked remotely.
                int.TryParse(produto.Marca.IdSite, out codMarca);
                var marcaSite = codMarca > 0 ? VerificarSeMarcaExisteNoSiteViaAPI(produto.Marca) : null;
                if (marcaSite == null)
                 produto.Marca = SalvarMarca(produto.Marca);
                else
                    produto.Marca.IdSite = marcaSite.id;
                idMarca = produto.Marca.IdSite;
                // The token parameters are fetched after the brand calls, which fetch their own,
                // so the POST carries the parameters current at this point.
                List<string> lista = Geral.ChecarValidadeChaveAcessoAPI(configGeral);
                string strParams = string.Join("&", lista.ToArray());
                string url = configGeral.URLApi + "/products/?" + strParams;
                var msgLog = $"Inclusão do Produto: {produto.Codigo} - IdSite: {produto.IdSite}" +
                             $" - {produto.Descricao} - Preço: {produto.PrecoVenda:C2}";
                // Appends to the list of cadastral changes; :C2 formats the price as currency in
                // the current culture.
                GravadorLista.GravarLista(msgLog, TipoLista.Cadastral);
                // Building the body has a side effect: MontarJsonProduto calls SalvarCategoriaAPI
                // for the first category id, which can send its own GET and POST or PUT before
                // this product is posted.
                string str = MontarJsonProduto(produto);
                //Grava o log dos Produtos que devem ser enviados para a Loja Virtual
                if (TrayIntegracao.Modelo.DTO.ConfigDebug.Fl_Debug)
                {
                    try
                    {
                        // Runs only when the global debug flag is on. The "Codigo|CodAnuncio" key
                        // ties the row to the product, and errors from the insert are ignored.
                        var log = new LogIntegracao
                        {
                            IdLog = 0,
                            Chave = $"{produto.Codigo}|{produto.CodAnuncio}",
                            CodPlataforma = (short) Configuracoes.CodPlataforma,
                            DataLog = DateTime.Now,
                            Observacoes = "Json Enviado: " + str,
                            Operacao = EnumTipoOperacao.Processing,
                            Tabela = "Produtos"
                        };
                        repLog.Incluir(log);
                    }
                    catch {}
                }

                // MetodoPostDaAPI throws for HTTP error statuses, so the code check below only
                // sees replies that came back with a success status; errors become the
                // ApplicationException at the end of this method.
                var resposta = MetodoPostDaAPI(url, str);
                var produtoResp = ObterObjetoJSON<Dictionary<string, object>>(resposta);
                if (produtoResp != null)
                {
                    // The reply's own "code" field decides success; int.TryParse leaves codigo at
                    // 0 for non-numeric text, which counts as a failure.
                    int.TryParse(produtoResp["code"].ToString(), out var codigo);
                    if (codigo != (int) HttpStatusCode.Created)
                    {
                        var erroMsgLog  = $"Erro ao cadastrar Dados do Produto {produto.Codigo}. " +
                                    $"Código: {produtoResp["code"]} - Mensagem {produtoResp["message"].ToString()}";
                        OnLog?.Invoke(erroMsgLog );
                    }
                    else
                    {
                        // The remote id is kept on the product so later price, stock and image
                        // calls can address /products/{IdSite}.
                        produto.IdSite = produtoResp["id"].ToString();
                        produto.Atualizado = true;
                    }
                }

                // Images are posted only after a successful create, because
                // ProcessarImagensProduto builds its URL from the IdSite set just above. Image
                // failures are logged there and do not undo the product.
                if (produto.Atualizado && configGeral.ConfigProduto.EnviarImagens && produto.ListaImagens != null &&
                    produto.ListaImagens.Count > 0)
                    ProcessarImagensProduto(produto);
                return produto;
            }
            catch (Exception ex)
            {
                // All failures, brand and category errors included, are rethrown with the product
                // code so the caller can tell which item failed.
                throw new ApplicationException($"Erro ao cadastrar Produto {produto.Codigo}: {ex.Message}");
            }
        }

        /// <summary>
        /// Updates an existing product and sets Atualizado to true only on a reply code of 200. A
        /// product not found remotely returns at once with Atualizado false and nothing written.
        /// The first PUT uses parameters from Geral.SetarItens, and a 401 reply triggers one retry
        /// with parameters from Geral.ChecarValidadeChaveAcessoAPI. A 400 reply sends the API's
        /// error summary to OnLog and returns the product as it is.
        /// </summary>
        public Produto AtualizarDadosProdutoAPI(Produto produto)
        {
            try
            {
                // Besides a real absence, VerificarSeProdutoExiste also returns null for non-HTTP
                // failures such as an unreadable body, which also ends here with Atualizado false.
                var produtoExiste = VerificarSeProdutoExiste(produto.IdSite);
                if (produtoExiste == null)
                {
                    produto.Atualizado = false;
                    return produto;
                }

                var idMarca = string.Empty;
                // Same brand rule as creation: only a positive numeric IdSite is checked remotely,
                // and anything else goes straight to SalvarMarca.
                int.TryParse(produto.Marca.IdSite, out int codMarca);
                var marca = codMarca > 0 ? VerificarSeMarcaExisteNoSiteViaAPI(produto.Marca) : null;
                if (marca == null)
                    produto.Marca = SalvarMarca(produto.Marca);
                else
                    produto.Marca.IdSite = marca.id;
                idMarca = produto.Marca.IdSite;

                Geral.ChecarLimiteRequisicoes(configGeral);
                // SetarItens supplies the query parameters for the first attempt; if they are
                // rejected, the 401 branch below fetches fresh ones.
                var listaParametros = Geral.SetarItens(configGeral);
                string strParams = string.Join("&", listaParametros.ToArray());
                string url = configGeral.URLApi + "/products/" + produto.IdSite + "?" + strParams;
                var msgLog = $"Atualização do Produto: {produto.Codigo} - IdSite: {produto.IdSite} - " +
                             $"{produto.Descricao} - Preço: {produto.PrecoVenda:C2}";
                GravadorLista.GravarLista(msgLog, TipoLista.Cadastral);
                // As in creation, building the body also saves the main category remotely.
                string str = MontarJsonProduto(produto);
                //Grava o Log dos produtos que precisam ser atualizados
                if (TrayIntegracao.Modelo.DTO.ConfigDebug.Fl_Debug) 
                {
                    try
                    {
                        var log = new LogIntegracao
                        {
                            IdLog = 0,
                            Chave = $"{produto.Codigo}|{produto.CodAnuncio}",
                            CodPlataforma = (short) Configuracoes.CodPlataforma,
                            DataLog = DateTime.Now,
                            Observacoes = "Json Enviado: " + str,
                            Operacao = EnumTipoOperacao.Processing,
                            Tabela = "Produtos"
                        };
                        repLog.Incluir(log);
                    }
                    catch{}
                }

                var codigoResultado = 0;
                // This overload returns the error summary instead of throwing for HTTP errors and
                // reports the status through codigoResultado, which is preset to 200 and stays so
                // on success.
                var produtoResp = MetodoPutDaAPI(url, str, out codigoResultado);
                // One retry with renewed access parameters. The retry uses the overload that
                // throws on HTTP errors. codigoResultado keeps 401, so the 400 branch below is
                // skipped and the retry's body goes on to the code check.
                if (codigoResultado == (int) HttpStatusCode.Unauthorized)
                {
                    //Garante que vai renovar o token se der erro lá na frente, garantindo sempre que teremos o Token atualizado ao atualizar.
                    listaParametros = Geral.ChecarValidadeChaveAcessoAPI(configGeral);
                    strParams = string.Join("&", listaParametros.ToArray());
                     url = configGeral.URLApi + "/products/" + produto.IdSite + "?" + strParams;
                    produtoResp = MetodoPutDaAPI(url, str, fl_debug: false);
                }
                //Retornou o erro 400 em algum lugar da atualização
                if(codigoResultado == 400)
                {
                     // produtoResp holds the text built by TratarRespostaErroApi, e.g. "Código:
                     // 400 - Nome: ... - Causa Provavel: Produto - Campo: price - Motivo: ...".
                     // Returning here skips both the code check and the images, leaving Atualizado
                     // as it was.
                     OnLog?.Invoke(produtoResp); //Grava o log da mensagem que veio da TRAY
                     return produto;
                }
                var produtoResult = ObterObjetoJSON<Dictionary<string, object>>(produtoResp);
                if (produtoResult != null)
                {
                    // A 200 in the reply body is the only success; other codes go to OnLog and
                    // Atualizado keeps its incoming value.
                    int.TryParse(produtoResult["code"].ToString(), out int codigo);
                    if (codigo != (int) HttpStatusCode.OK)
                    {
                        var erroMsgLog = $"Erro ao atualizar Dados do Produto {produto.Codigo}. " +
                                   $"Código: {produtoResult["code"]} - Mensagem {produtoResult["message"]}";
                        OnLog?.Invoke(erroMsgLog);
                    }
                    else
                        produto.Atualizado = true;
                }

                // Atualizado is not reset on entry, so a value already true from the caller also
                // lets the images through.
                if (produto.Atualizado && configGeral.ConfigProduto.EnviarImagens && produto.ListaImagens != null &&
                    produto.ListaImagens.Count > 0)
                    ProcessarImagensProduto(produto);
                return produto;
            }
            catch (Exception ex)
            {
                throw new ApplicationException(
                    $"Erro ao atualizar Produto: {produto.Codigo} - Id Site: {produto.IdSite} - {ex.Message}");
            }
        }

        /// <summary>
        /// Price-only counterpart of the full update. It has the same existence check, SetarItens
        /// parameters, 401 retry and 400 handling, but the body comes from MontarJsonPreco and no
        /// images are sent.
        /// </summary>
        public Produto AtualizarPrecoProdutoApi(Produto produto)
        {
            try
            {
                var produtoExiste = VerificarSeProdutoExiste(produto.IdSite);
                if (produtoExiste == null)
                {
                    produto.Atualizado = false;
                    return produto;
                }

                Geral.ChecarLimiteRequisicoes(configGeral);
                var listaParametros = Geral.SetarItens(configGeral);
                string strParams = string.Join("&", listaParametros.ToArray());
                string url = configGeral.URLApi + "/products/" + produto.IdSite + "?" + strParams;
                var msgLog = $"Atualização de preço do produto: {produto.Codigo} - IdSite: {produto.IdSite} - " +
                             $"{produto.Descricao} - Preço: {produto.PrecoVenda:C2}";
                GravadorLista.GravarLista(msgLog, TipoLista.Cadastral);
                // The body carries the price and, optionally, cost and promotion fields, so stock
                // and descriptions are not part of this request.
                string str = MontarJsonPreco(produto);
                //Caso esteja depurando, grava o log da mudança de preço do produto que precisa ser atualizado
                if (TrayIntegracao.Modelo.DTO.ConfigDebug.Fl_Debug) 
                {
                    try
                    {
                        var log = new LogIntegracao
                        {
                            IdLog = 0,
                            Chave = $"{produto.Codigo}|{produto.CodAnuncio}",
                            CodPlataforma = (short) Configuracoes.CodPlataforma,
                            DataLog = DateTime.Now,
                            Observacoes = "Json Enviado: " + str,
                            Operacao = EnumTipoOperacao.Processing,
                            Tabela = "Produtos"
                        };
                        repLog.Incluir(log);
                    }
                    catch {}
                }
                var codigo = 0;
                // codigo first holds the HTTP status from the PUT and is later overwritten by the
                // reply's "code" field.
                var produtoResp = MetodoPutDaAPI(url, str, out codigo);
                if (codigo == 401)
                {
                    //Garante que vai renovar o token se der erro lá na frente, garantindo sempre que teremos o Token atualizado ao atualizar.
                    listaParametros = Geral.ChecarValidadeChaveAcessoAPI(configGeral);
                    strParams = string.Join("&", listaParametros.ToArray());
                    url = configGeral.URLApi + "/products/" + produto.IdSite + "?" + strParams;
                    // The third argument false selects the throwing overload, so a failed retry
                    // ends in this method's catch.
                    produtoResp = MetodoPutDaAPI(url, str, false);
                }
                //Retornou o erro 400 em algum lugar da atualização
                if (codigo == 400)
                {
                    OnLog?.Invoke(produtoResp); //Grava o log da mensagem que veio da TRAY
                    return produto;
                }
                var produtoResult = ObterObjetoJSON<Dictionary<string, object>>(produtoResp);
                if (produtoResult != null)
                {
                    // codigo is reused: after the status checks above, it now takes the code from
                    // the reply body.
                    int.TryParse(produtoResult["code"].ToString(), out codigo);
                    if (codigo != (int) HttpStatusCode.OK)
                    {
                        var erroMsgLog = $"Erro ao atualizar preço do produto {produto.Codigo}. " +
                               $"Código: {produtoResult["code"]} - Mensagem: {produtoResult["message"]}";
                        OnLog?.Invoke(erroMsgLog);
                    }
                    else
                        produto.Atualizado = true;
                }
                return produto;
            }
            catch (Exception ex)
            {
                throw new ApplicationException(
                    $"Erro ao atualizar preço do produto: {produto.Codigo} - Id Site: {produto.IdSite} - {ex.Message}");
            }
        }

        /// <summary>
        /// Sends only stock and availability. The existence check runs only when IdSite parses to a
        /// positive number; otherwise the PUT goes out with whatever IdSite holds. Atualizado
        /// becomes true only for a reply code of 200, and other codes leave it unchanged without
        /// any log.
        /// </summary>
        public Produto AtualizarEstoqueViaAPI(Produto produto)
        {
            try
            {
                // e.g. "123" gets the existence check first, while an empty or non-numeric IdSite
                // skips it.
                int.TryParse(produto.IdSite, out int codProduto);
                if (codProduto > 0)
                {
                    var jobjPro = VerificarSeProdutoExiste(produto.IdSite);
                    if (jobjPro == null)
                    {
                        produto.Atualizado = false;
                        return produto;
                    }
                }

                Geral.ChecarLimiteRequisicoes(configGeral);
                //Setar Itens apenas em caso de Senha de acesso Fixa não precisa da Autenticação
                var listaParametros = Geral.ChecarValidadeChaveAcessoAPI(configGeral);
                // Unlike the full and price updates, stock uses ChecarValidadeChaveAcessoAPI from
                // the start, so there is no 401 retry path here.
                string strParams = string.Join("&", listaParametros.ToArray());
                string url = configGeral.URLApi + "/products/" + produto.IdSite + "?" + strParams;
                var msgLog = $"Atualizando Estoque do Produto: {produto.Codigo} - IdSite: {produto.IdSite}  - " +
                             $"{produto.Descricao} - Estoque: {produto.QuantidadeEstoque}";
                // Goes to the stock list rather than the cadastral one, so stock runs are recorded
                // separately.
                GravadorLista.GravarLista(msgLog, TipoLista.Estoque);
                string str = MontarJsonEstoque(produto);
                // The throwing overload is used, so an HTTP error reply leaves this method as an
                // exception.
                var resultado = MetodoPutDaAPI(url, str, false);
                var produtoResult = ObterObjetoJSON<Dictionary<string, object>>(resultado);
                if (produtoResult != null)
                {
                    int.TryParse(produtoResult["code"].ToString(), out int codigo);
                    if (codigo == 200)
                        produto.Atualizado = true;
                }

                return produto;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sets the promotional price and the promotion window, taken from
        /// ConfigProduto.DataValInicial and DataValFinal, on product item.IdSite. Returns true only
        /// for a reply code of 200. Other codes are logged and give false, and exceptions are
        /// logged and then rethrown.
        /// </summary>
        public bool AtualizarPromocaoAPI(ItemPromocao item)
        {
            try
            {
                Geral.ChecarLimiteRequisicoes(configGeral);
                Boolean atualizado = false;
                //Lista de parametros da promoção
                var listaParametros = Geral.ChecarValidadeChaveAcessoAPI(configGeral);
                string strParams = string.Join("&", listaParametros.ToArray());
                string url = configGeral.URLApi + "/products/" + item.IdSite + "?" + strParams;
                // Under a culture that groups with "." and uses "," for decimals, 1234.5 formats
                // as "1.234,50", loses the group dots and ends as "1234.50", the form placed in
                // the JSON body.
                string precoPromo = item.PrecoPromocao.ToString("N2").Replace(".", "").Replace(",", ".");
                var msgLog = $"Produto: {item.IdSite} - {item.Descricao} - Preço: {item.PrecoPromocao}";
                GravadorLista.GravarLista(msgLog, TipoLista.Promocao);
                // The body holds only the three promotion fields, so a promotion update sends no
                // other product data.
                string str = "{ \"Product\" : {";
                str = str + "\"promotional_price\": \"" + precoPromo + "\",";
                str = str + "\"start_promotion\": \"" +
                      configGeral.ConfigProduto.DataValInicial.ToString("yyyy-MM-dd") + "\",";
                str = str + "\"end_promotion\": \"" + configGeral.ConfigProduto.DataValFinal.ToString("yyyy-MM-dd") +
                      "\"";
                str = str + "} }";
                var resultado = MetodoPutDaAPI(url, str, false);
                var produtoResult = ObterObjetoJSON<Dictionary<string, object>>(resultado);
                if (produtoResult != null)
                {
                    int.TryParse(produtoResult["code"].ToString(), out int codigo);
                    if (codigo != (int) HttpStatusCode.OK)
                    {
                        var strErroMsgLog = $"Erro ao atualizar Dados da Promoção no Produto {item.CodProduto}. " +
                                         $"Erro: {produtoResult["code"]} - Mensagem: {produtoResult["message"].ToString()}";
                        OnLog?.Invoke(strErroMsgLog);
                    }
                    else
                        atualizado = true;
                }

                return atualizado;
            }
            catch (Exception ex)
            {
                OnLog?.Invoke(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Fetches /products/{idSite} and returns the inner "Product" object as a dictionary, or
        /// null when the status is not 200. Callers read null as "not on the site". Any
        /// WebException reaches the caller, converted to an Exception with
        /// Geral.TratarWebException's summary when a response exists. Other exceptions, such as an
        /// unparsable body, go to OnLog and yield null.
        /// </summary>
        public Dictionary<string, object> VerificarSeProdutoExiste(string idSite)
        {
            try
            {
                Geral.ChecarLimiteRequisicoes(configGeral);
                var listaParametros = Geral.ChecarValidadeChaveAcessoAPI(configGeral);
                string strParams = string.Join("&", listaParametros.ToArray());
                string url = configGeral.URLApi + "/products/" + idSite + "?" + strParams;
                var req = WebRequest.Create(url);
                req.Credentials = CredentialCache.DefaultCredentials;
                var res = req.GetResponse();
                if (((HttpWebResponse) res).StatusCode == HttpStatusCode.OK)
                {
                    var qq = res.GetResponseStream();
                    var reader = new StreamReader(qq);
                    var resultado = reader.ReadToEnd();
                    reader.Close();
                    res.Close();
                    // JavaScriptSerializer turns nested JSON objects into Dictionary<string,
                    // object>, which is why "Product" can be cast below. A missing key makes the
                    // indexer throw, and the general catch turns that into null.
                    var produtoResp = Geral.ObterObjetoJSON<Dictionary<string, object>>(resultado);
                    if (produtoResp == null)
                        return null;
                    try
                    {
                        var produto = Geral.ObterObjetoJSON<ProductObj>(resultado);
                    }
                    catch{}
                    // The as-cast yields null when "Product" is not a JSON object.
                    return produtoResp["Product"] as Dictionary<string, object>;
                }

                return null;
            }
            catch (WebException ex)
            {
                // This throw leaves the method: a catch clause does not catch exceptions raised
                // inside a sibling catch block.
                if (ex.Response != null)
                {
                    //Trata o retorno caso venha dês HttpWebResponse
                    var errors = Geral.TratarWebException(ex);
                    throw new Exception(errors);
                }
                else
                    throw ex;
            }
            catch (Exception ex)
            {
                var str = "Erro ao verificar se Produto existe na loja virtual: " + ex.Message;
                OnLog?.Invoke("Data: " + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() +
                              " - Mensagem: " + str);
                return null;
            }
        }

        /// <summary>
        /// Lists the variants of one product via /products/variants/?product_id=... and
        /// deserializes them into ObjVariants, or returns null when the status is not 200. Every
        /// failure is rethrown as an Exception whose message also carries the inner exception's
        /// message when there is one.
        /// </summary>
        public ObjVariants ObterListaVariacoesProduto(string idSiteProduto)
        {
            try
            {
                Geral.ChecarLimiteRequisicoes(configGeral);
                var listaParametros = Geral.ChecarValidadeChaveAcessoAPI(configGeral);
                // Appended after the token parameters, e.g. "...&product_id=42".
                listaParametros.Add("product_id" + "=" + idSiteProduto);
                string strParams = string.Join("&", listaParametros.ToArray());
                string url = configGeral.URLApi + "/products/variants/?" + strParams;
                var req = WebRequest.Create(url);
                req.Credentials = CredentialCache.DefaultCredentials;
                var res = req.GetResponse();
                if (((HttpWebResponse) res).StatusCode != HttpStatusCode.OK) return null;
                var qq = res.GetResponseStream();
                var reader = new StreamReader(qq);
                var resultado = reader.ReadToEnd();
                reader.Close();
                res.Close();
                var jobj = ObterObjetoJSON<ObjVariants>(resultado);
                return jobj;
            }
            catch (Exception ex)
            {
                if (ex.InnerException != null)
                    throw new Exception("Erro ao obter Variações do produto na Tray: " + ex.Message + " - " +
                                        ex.InnerException.Message);

                throw new Exception("Erro ao obter Variações do produto na Tray: " + ex.Message);
            }
        }

        /// <summary>
        /// Builds the full product body sent on create and update. Prices, stock and measures are
        /// adjusted and formatted first, and text fields are flattened to one line. Fields are then
        /// appended in a fixed order, with optional groups switched by ConfigProduto flags. It also
        /// calls SalvarCategoriaAPI for the first category id, so building the body can send API
        /// requests and throw their exceptions.
        /// </summary>
        private string MontarJsonProduto(Produto produto)
        {
            // Availability follows stock unless TipoAtivacao overrides it: 1 forces available, 2
            // forces unavailable, and any other value keeps the stock rule. For example, stock 0
            // with TipoAtivacao 1 still gives "1".
            string disponivel = produto.QuantidadeEstoque > 0 ? "1" : "0";
            switch (produto.TipoAtivacao)
            {
                case 1:
                    disponivel = "1";
                    break;
                case 2:
                    disponivel = "0";
                    break;
            }

            decimal precoVenda = produto.PrecoVenda;
            decimal precoPromocao = produto.PrecoPromocao;
            int quant = produto.QuantidadeEstoque;
            // AjustePreco is a percentage: a price of 100 with AjustePreco 10 becomes 110, and
            // with -5 becomes 95. The promotional price is not adjusted.
            if (produto.AjustePreco != 0m)
                precoVenda += precoVenda * (produto.AjustePreco / 100m);
            // Converts per-unit values to per-pack values. With EmbVenda 12, a price of 110
            // becomes 1320, and QuantEstoqueReal 30 becomes 2 packs because the cast to int drops
            // the fraction. Stock then comes from QuantEstoqueReal instead of QuantidadeEstoque,
            // while the availability flag above still uses QuantidadeEstoque.
            if (configGeral.ConfigProduto.ConverterEstoquePrecoPorEmbVenda.GetValueOrDefault(false))
            {
                precoVenda = precoVenda * produto.EmbVenda;
                precoPromocao = precoPromocao * produto.EmbVenda;
                quant = (int) (produto.QuantEstoqueReal / produto.EmbVenda);
            }

            // With a culture that groups with "." and uses ",", 1320 formats as "1.320,00" and
            // ends as "1320.00" after the two replacements.
            var precoTexto = precoVenda.ToString("N2").Replace(".", "").Replace(',', '.');
            // Convert.ToInt32 rounds to the nearest integer with ties to even, so 2.5 becomes 2
            // and 3.5 becomes 4.
            var peso = Convert.ToInt32(produto.PesoBruto).ToString();
            var pesoCubico = produto.Volume.ToString("N0").Replace(".", "").Replace(',', '.');
            // Measures are multiplied by 100 and shown without decimals, e.g. 0.352 gives 35.2 and
            // then "35".
            var comprimento = (produto.Comprimento * 100m).ToString("N0").Replace(".", "").Replace(',', '.');
            var largura = (produto.Largura * 100m).ToString("N0").Replace(".", "").Replace(',', '.');
            var altura = (produto.Altura * 100m).ToString("N0").Replace(".", "").Replace(',', '.');
            var estoque = quant.ToString().Replace(',', '.');
            // Line breaks and tabs become spaces, and backslashes become "/". Double quotes in the
            // descriptions are turned into single quotes later, when the fields are appended.
            var descricao = produto.RefComercial.Replace(Environment.NewLine, " ").Replace("\n\r", " ").Replace("\n", " ")
                .Replace("\r", " ").Replace(Convert.ToChar(ConsoleKey.Tab), ' ').Replace("\\", "/");
            var precoPromocaoTexto = precoPromocao.ToString("N2").Replace(".", "").Replace(",", ".");
            var descricaoCurta = produto.DescricaoCurta.Replace(Environment.NewLine, " ").Replace("\n\r", " ")
                .Replace("\n", " ").Replace("\r", " ").Replace(Convert.ToChar(ConsoleKey.Tab), ' ')
                .Replace("\\", "/");
            var nome = produto.Descricao.Replace(Environment.NewLine, " ").Replace("\n\r", " ").Replace("\n", " ")
                .Replace("\r", " ").Replace(Convert.ToChar(ConsoleKey.Tab), ' ').Replace("\\", "/");
            // Only the video URL has its double quotes escaped with a backslash; the field is
            // added only when UrlVideoAnuncio is not empty.
            var video = produto.UrlVideoAnuncio.Replace("\"", "\\\"");
            var custo = "0.00";
            // Cost stays "0.00" unless cost updates are enabled. A preferential price list
            // (ListaPrecoPreferencial > 0) takes ValorCustoLiquido. Otherwise TipoCusto 0, 1 or 2
            // picks ValorCustoFor, ValorCustoMed or ValorCustoUlt, and any other value keeps
            // "0.00".
            if (configGeral.ConfigProduto.AtualizarCusto)
            {
                if (configGeral.ConfigProduto.ListaPrecoPreferencial > 0) 
                    custo = produto.ValorCustoLiquido.ToString("N2").Replace(".", "").Replace(",", ".");
                else
                {
                    switch (configGeral.ConfigProduto.TipoCusto)
                    {
                        case 0:
                            custo = produto.ValorCustoFor.ToString("N2").Replace(".", "").Replace(',', '.');
                            break;
                        case 1:
                            custo = produto.ValorCustoMed.ToString("N2").Replace(".", "").Replace(',', '.');
                            break;
                        case 2:
                            custo = produto.ValorCustoUlt.ToString("N2").Replace(".", "").Replace(',', '.');
                            break;
                    }
                }
            }

            // Builds a JSON array literal of all category ids, the main one included; e.g. ids 5
            // and 8 give "[ 5, 8" here and "[ 5, 8 ]" after the closing bracket below.
            var categoriasRelacionadas = string.Empty;
            // The first id is the main category, so IdsCategorias must hold at least one element
            // when this runs.
            var categoriaPrincipal = produto.IdsCategorias[0].ToString();
            foreach (var idCategoria in produto.IdsCategorias)
            {
                if (string.IsNullOrEmpty(categoriasRelacionadas))
                    categoriasRelacionadas = "[ " + idCategoria;
                else
                    categoriasRelacionadas = categoriasRelacionadas + ", " + idCategoria;
            }

            // A product with a positive promotional price also joins the configured promotional
            // category when promotion lists are on, e.g. "[ 5, 8, 20 ]" with
            // IdCategoriaPromocional 20. The leading comma lands after the ids already written.
            if (configGeral.ConfigProduto.IdCategoriaPromocional > 0 &&
                (configGeral.ConfigProduto.ListaPromocao && produto.PrecoPromocao > 0m))
                categoriasRelacionadas += string.Format(", {0}", configGeral.ConfigProduto.IdCategoriaPromocional);
            if (!string.IsNullOrEmpty(categoriasRelacionadas)) categoriasRelacionadas += " ]";
            // Ensures the main category exists remotely before the product refers to it through
            // category_id. Its boolean result is ignored, and its exceptions abort the body.
            if (!string.IsNullOrEmpty(categoriaPrincipal))
                SalvarCategoriaAPI(produto.Grupo, categoriaPrincipal);
            // The local registration date is sent as release_date in yyyy-MM-dd form.
            var dataLancamento = produto.DataCadastro.ToString("yyyy-MM-dd");
            var json = "{ \"Product\": {";
            json = json + "\"ean\": \"" + produto.CodigoBarras + "\",";
            json = json + "\"name\": \"" + (nome.Trim()) + "\","; 
            json = json + "\"ncm\": \"" + produto.NCM.Trim() + "\", ";
            if (!string.IsNullOrEmpty(produto.UrlVideoAnuncio))
                json = json + "\"video\": \"" + (video.Trim()) + "\",";
            // Double quotes in the long and short descriptions become single quotes so they cannot
            // end the JSON string early.
            if (!configGeral.ConfigProduto.NaoEnviarDescricaoDetalhada.GetValueOrDefault(false))
                json = json + "\"description\": \"" + descricao.Trim().Replace('"', '\'') + "\",";
            json = json + "\"description_small\": \"" +
                    descricaoCurta.Replace('"', '\'').Trim() + "\",";
            //Envia o campo do preço apenas se o mesmo estiver permitido do envio.
            if (configGeral.ConfigProduto.AtualizarPreco)
                json = json + "\"price\": \"" + precoTexto + "\",";
            //Envia o campo do custo por produto
            if(configGeral.ConfigProduto.AtualizarCusto)
                json = json + "\"cost_price\": \"" + custo + "\",";
            //Envia o campo de preço promocional apenas caso tenha definido na configuração e esteja enviando produtos em promoção.
            if (configGeral.ConfigProduto.ListaPromocao)
            {
                //Caso não esteja configurado pra ler as promoções não envia esses campos, ou caso não tenha definido uma lista de preços não envia esses campos.
                if (configGeral.ConfigProduto.CodLista > 0 ||
                    configGeral.ConfigProduto.IgnorarCodListaPromocao.GetValueOrDefault(false))
                {
                    //Caso não esteja configurado para dar prioridade para o preço promocional envia o mesmo, caso esteja configurado pra isso, nem envia o mesmo.
                    if (!configGeral.ConfigProduto.AssumirPrecoPromocionalComoPrincipalSeValido.GetValueOrDefault(false))
                    {
                        // When this branch is reached, promotional_price is sent even when it is
                        // "0.00"; the date fields below are added only for a positive promotional
                        // price.
                        json = json + "\"promotional_price\": \"" + precoPromocaoTexto + "\",";
                        if (produto.PrecoPromocao > decimal.Zero)
                        {
                            var dataFim = configGeral.ConfigProduto.DataValFinal;
                            json += string.Format("\"start_promotion\": \"{0:yyyy-MM-dd}\",",
                                configGeral.ConfigProduto.DataValInicial);
                            // A per-product promotion expiry overrides the global DataValFinal;
                            // the start always comes from DataValInicial.
                            if (produto.DataValidadeProm.HasValue)
                                dataFim = produto.DataValidadeProm.Value;
                            json += string.Format("\"end_promotion\": \"{0:yyyy-MM-dd}\",", dataFim);
                        }

                    }
                }
            }
            json += "\"ipi_value\": \"0\",";
            json = json + "\"brand\": \"" + produto.Marca.Nome.Trim() + "\",";
            json = json + "\"model\": \"" + produto.NumFabricante.Trim() + "\",";
            json = json + "\"weight\": \"" + peso + "\",";
            // When NaoEnviarMedidasDoProduto is true, length, width and height are left out of the
            // body entirely, while cubic_weight is still sent.
            if (!configGeral.ConfigProduto.NaoEnviarMedidasDoProduto.GetValueOrDefault(false))
            {
                json = json + "\"length\": \"" + comprimento + "\",";
                json = json + "\"width\": \"" + largura + "\",";
                json = json + "\"height\": \"" + altura + "\",";
            }

            json = json + "\"cubic_weight\": \"" + pesoCubico + "\",";
            json = json + "\"stock\": \"" + estoque + "\",";
            json = json + "\"category_id\": \"" + categoriaPrincipal.Trim() + "\",";
            json = json + "\"availability\": \"" + produto.Disponivel.Trim() + "\",";
            json = json + "\"available\": \"" + disponivel + "\",";
            if(!configGeral.ConfigProduto.NaoEnviarPrazoGarantia)
                json = json + "\"warranty\": \"" + produto.PrazoGarantia.Trim() + "\",";
            json = json + "\"reference\": \"" + produto.Codigo.ToString() + "\",";
            // related_categories is a raw JSON array, so it is appended without the quotes every
            // other field gets.
            if (!string.IsNullOrEmpty(categoriasRelacionadas))
                json = json + "\"related_categories\": " + categoriasRelacionadas + ",";
            json = json + "\"release_date\": \"" + dataLancamento + "\", ";
            // virtual_product comes last and has no trailing comma, which keeps the object valid
            // after the optional fields, each of which ends with ",".
            json += "\"virtual_product\": \"0\"";
            json += "} }";
            return json;
        }

        /// <summary>
        /// Builds the stock-only body: stock, availability text and the available flag. With pack
        /// conversion on, stock is QuantEstoqueReal divided by EmbVenda and truncated, e.g. 30 with
        /// EmbVenda 12 gives 2.
        /// </summary>
        private string MontarJsonEstoque(Produto produto)
        {
            var quantEstoque = produto.QuantidadeEstoque;
            if (configGeral.ConfigProduto.ConverterEstoquePrecoPorEmbVenda.GetValueOrDefault(false)) 
                quantEstoque = (int) (produto.QuantEstoqueReal / produto.EmbVenda);
            var estoque = quantEstoque.ToString().Replace(',', '.');
            // Here only TipoAtivacao 1 overrides the stock rule, and the flag is computed from
            // QuantidadeEstoque, not from the converted count.
            var disponivel = produto.QuantidadeEstoque > 0 ? "1" : "0";
            if (produto.TipoAtivacao == 1)
                disponivel = "1";
            var json = "{ \"Product\": {";
            json = json + "\"stock\": \"" + estoque + "\",";
            json = json + "\"availability\": \"" + produto.Disponivel.Trim() + "\",";
            json = json + "\"available\": \"" + disponivel + "\"";
            json += " } }";
            return json;
        }

        /// <summary>
        /// Builds the price body. The price gets AjustePreco and optional pack conversion, cost is
        /// added when AtualizarCusto is on, and promotion fields follow under the same conditions
        /// as in MontarJsonProduto. Each field after the first starts with ", ", so the body stays
        /// valid whichever optional fields are left out.
        /// </summary>
        private string MontarJsonPreco(Produto produto)
        {
            var preco = produto.PrecoVenda;
            if (produto.AjustePreco != 0m)
                preco += preco * (produto.AjustePreco / 100m);
            var promocional = produto.PrecoPromocao;
            if (configGeral.ConfigProduto.ConverterEstoquePrecoPorEmbVenda.GetValueOrDefault(false))
            {
                preco = preco * produto.EmbVenda;
                promocional = promocional * produto.EmbVenda;
            }

            var precoTexto = preco.ToString("N2").Replace(".", "").Replace(",", ".");
            var promocionalTexto = promocional.ToString("N2").Replace(".", "").Replace(",", ".");
            var custo = "0.00";
            // Unlike the full body, the preferential price list is not consulted here; TipoCusto
            // alone chooses the cost.
            if (configGeral.ConfigProduto.AtualizarCusto)
            {
                switch (configGeral.ConfigProduto.TipoCusto)
                {
                    case 0:
                        custo = produto.ValorCustoFor.ToString("N2").Replace(".", "").Replace(',', '.');
                        break;
                    case 1:
                        custo = produto.ValorCustoMed.ToString("N2").Replace(".", "").Replace(',', '.');
                        break;
                    case 2:
                        custo = produto.ValorCustoUlt.ToString("N2").Replace(".", "").Replace(',', '.');
                        break;
                }
            }

            var json = "{ \"Product\": {";
            json = json + "\"price\": \"" + precoTexto + "\"";
            if (configGeral.ConfigProduto.AtualizarCusto)
                json = json + ", \"cost_price\": \"" + custo + "\"";
            //Envia o campo de preço promocional apenas caso tenha definido na configuração e esteja enviando produtos em promoção.
            if (configGeral.ConfigProduto.ListaPromocao)
            {
                //caso não esteja configurado pra ler as promoções já não envia esses campos, ou caso não tenha definido uma lista de preços não envia esses campos.
                if (configGeral.ConfigProduto.CodLista > 0 ||
                    configGeral.ConfigProduto.IgnorarCodListaPromocao.GetValueOrDefault(false))
                {
                    if (!configGeral.ConfigProduto.AssumirPrecoPromocionalComoPrincipalSeValido.GetValueOrDefault(false))
                    {
                        // As in the full body, promotional_price is sent even when it is "0.00",
                        // and the dates are added only for a positive promotional price.
                        json = json + ", \"promotional_price\": \"" + promocionalTexto + "\"";
                        if (produto.PrecoPromocao > decimal.Zero)
                        {
                            var dataFim = configGeral.ConfigProduto.DataValFinal;
                            
                            // This fragment ends with a comma because end_promotion follows
                            // without a leading one.
                            json += string.Format(", \"start_promotion\": \"{0:yyyy-MM-dd}\",",
                                configGeral.ConfigProduto.DataValInicial);
                            if (produto.DataValidadeProm.HasValue)
                                dataFim = produto.DataValidadeProm.Value;
                            json += string.Format("\"end_promotion\": \"{0:yyyy-MM-dd}\"", dataFim);
                        }
                    }
                }
            }
            json += "} }";
            return json;
        }

        /// <summary>
        /// Creates a brand with the upper-cased name and a lower-cased slug, and sets IdSite from
        /// the reply's "id" on code 201. On any other code the error goes to OnLog and the brand
        /// comes back without a new IdSite, so callers still get a non-null brand.
        /// </summary>
        private Marca CadastrarMarcaViaAPI(Marca marca)
        {
            try
            {
                Geral.ChecarLimiteRequisicoes(configGeral);
                List<string> stringList = Geral.ChecarValidadeChaveAcessoAPI(configGeral);
                //https://forum.tray.com.br/forum/topic/118106-se-slug-de-marcas-for-duplicado-n%C3%A3o-retorna-o-id-da-marca-na-requisi%C3%A7%C3%A3o-de-erro-prov%C3%A1vel-bug/
                var slugDaMarca = marca.Nome.Trim().ToLower();
                // For one specific company id the slug gets the prefix "marca_", e.g. the name
                // "Azul" gives the slug "marca_azul" instead of "azul".
                if (configGeral.Empresa.Id.ToUpper() == "PELRINIA")
                    slugDaMarca = "marca_" + marca.Nome.Trim().ToLower();
                string strParams = string.Join("&", stringList.ToArray());
                string url = configGeral.URLApi + "/products/brands/?" + strParams;
                // e.g. name "Azul" with the default slug gives { "Brand" : { "brand": "AZUL",
                // "slug": "azul" } }.
                string str = "{ \"Brand\" : { \"brand\": \"" + marca.Nome.Trim().ToUpper() + "\", \"slug\": \"" + slugDaMarca + "\" } }";
                string produtoResp = MetodoPostDaAPI(url, str);
                Dictionary<string, object> dictionary = ObterObjetoJSON<Dictionary<string, object>>(produtoResp);
                if (dictionary != null)
                {
                    if (dictionary.ContainsKey("code"))
                    {
                        int.TryParse(dictionary["code"].ToString(), out int codigo);
                        if (codigo != (int) HttpStatusCode.Created)
                        {
                            var strCodigo = dictionary["code"].ToString();
                            var strMensagem = dictionary["message"].ToString();
                            var erroMsgLog = "Erro ao cadastrar marca " + marca.Codigo + ". Status: " + strCodigo +
                                    " - Mensagem: " + strMensagem;
                            OnLog?.Invoke(erroMsgLog);
                        }
                        else
                        {
                            // A reply without "id" leaves IdSite empty even on code 201.
                            marca.IdSite = dictionary.ContainsKey("id") ? dictionary["id"].ToString() : string.Empty;
                        }
                    }
                }
                return marca;
            }
            catch (Exception ex)
            {
                OnLog?.Invoke(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Sends the brand name again, together with the slug read from the remote record, to
        /// marca.IdSite, which SalvarMarca has already aligned with the remote id. Returns the
        /// brand on code 200 and null otherwise, including when the reply has no "code" key.
        /// </summary>
        private Marca AtualizarDadosMarcaViaAPI(Marca marca, Brand brand)
        {
            try
            {
                Geral.ChecarLimiteRequisicoes(configGeral);
                List<string> stringList = Geral.ChecarValidadeChaveAcessoAPI(configGeral);
                string strParams = string.Join("&", stringList.ToArray());
                string url = configGeral.URLApi + "/products/brands/" + marca.IdSite.Trim() + "?" + strParams;
                string str = "{ \"Brand\" : { \"brand\": \"" + marca.Nome.Trim().ToUpper() +
                                "\", \"slug\": \"" + brand.slug + "\" } }";
                string produtoResp = MetodoPutDaAPI(url, str, false);
                Dictionary<string, object> dictionary = ObterObjetoJSON<Dictionary<string, object>>(produtoResp);
                if (dictionary != null)
                {
                    if (dictionary.ContainsKey("code"))
                    {
                        int.TryParse(dictionary["code"].ToString(), out int codigo);
                        if (codigo != (int) HttpStatusCode.OK)
                        {
                            var strCodigo = dictionary["code"].ToString();
                            var strMensagem = dictionary["message"].ToString();
                            var erroMsgLog = "Erro ao atualizar marca " + marca.Codigo + " na Loja Virtual. Status: " +
                                             strCodigo +
                                             "-Mensagem: " + strMensagem;
                            OnLog?.Invoke(erroMsgLog);
                        }
                        else
                        {
                            return marca;
                        }
                    }
                }
                // This null becomes SalvarMarca's return value, so the caller receives no brand
                // object.
                return null;
            }
            catch (Exception ex)
            {
                var mensagem = string.Format("Erro ao atualizar Marca na loja virtual. {0}", ex.Message);
                throw new ApplicationException(mensagem);
            }
        }

        /// <summary>
        /// Creates a top-level category: parent_id and slug are sent empty, and the group name
        /// fills name, description, title and small_description. On code 201 grupo.IdSite is set
        /// from the reply; otherwise the error goes to OnLog and grupo is returned unchanged.
        /// </summary>
        private Grupo CadastrarCategoriaViaAPI(Grupo grupo)
        {
            try
            {
                Geral.ChecarLimiteRequisicoes(configGeral);
                List<string> stringList = Geral.ChecarValidadeChaveAcessoAPI(configGeral);
                string strParams = string.Join("&", stringList.ToArray());
                string url = configGeral.URLApi + "/categories/?" + strParams;
                var str = "{";
                str += "  \"Category\": {";
                str = str + "      \"name\": \"" + grupo.Nome.Trim() + "\",";
                str = str + "      \"description\": \"" + grupo.Nome.Trim() + "\",";
                str += "      \"parent_id\": \"\",";
                str += "      \"slug\": \"\",";
                str = str + "      \"title\": \"" + grupo.Nome.Trim() + "\",";
                str = str + "      \"small_description\": \"" + grupo.Nome.Trim() + "\"";
                str += "  }";
                str += "}";
                string produtoResp = MetodoPostDaAPI(url, str);
                Dictionary<string, object> dictionary = ObterObjetoJSON<Dictionary<string, object>>(produtoResp);
                if (dictionary != null)
                {
                    if (dictionary.ContainsKey("code"))
                    {
                        int.TryParse(dictionary["code"].ToString(), out int codigo);
                        if (codigo != (int) HttpStatusCode.Created)
                        {
                            var errorMsgLog = $"Erro ao cadastrar Categoria {grupo.Codigo} na Loja Virtual: Status " +
                                              dictionary["code"] +
                                              " - Mensagem: " + dictionary["message"];
                            OnLog?.Invoke(errorMsgLog);
                        }
                        else
                        {
                            grupo.IdSite = dictionary.ContainsKey("id") ? dictionary["id"].ToString() : string.Empty;
                        }
                    }
                }
                return grupo;
            }
            catch (Exception ex)
            {
                var mensagem = "Erro ao Cadastrar Categoria na Loja Virtual:  " + ex.Message;
                throw new ApplicationException(mensagem);
            }
        }

        /// <summary>
        /// Updates category idCategoria with the local name, sending back its remote parent_id and
        /// slug unchanged. Returns grupo on code 200 and null otherwise, which SalvarCategoriaAPI
        /// turns into false.
        /// </summary>
        private Grupo AtualizarDadosCategoriaViaAPI(Grupo grupo, TrayIntegracao.Modelo.JSON.Category categoria,
            string idCategoria)
        {
            try
            {
                Geral.ChecarLimiteRequisicoes(configGeral);
                List<string> stringList = Geral.ChecarValidadeChaveAcessoAPI(configGeral);
                string strparams = string.Join("&", stringList.ToArray());
                string url = configGeral.URLApi + "/categories/" + idCategoria.Trim() + "?" + strparams;
                string str = "{ \"Category\": {";
                str = str + "\"parent_id\": \"" + categoria.parent_id + "\",";
                str = str + "\"name\": \"" + grupo.Nome.Trim() + "\",";
                str = str + "\"description\": \"" + grupo.Nome.Trim() + "\",";
                str = str + "\"slug\": \"" + categoria.slug + "\"";
                str += "  } }";
                string produtoResp = MetodoPutDaAPI(url, str, false);
                Dictionary<string, object> dictionary = ObterObjetoJSON<Dictionary<string, object>>(produtoResp);
                if (dictionary != null)
                {
                    if (dictionary.ContainsKey("code"))
                    {
                        int.TryParse(dictionary["code"].ToString(), out int codigo);
                        if (codigo != (int) HttpStatusCode.OK)
                        {
                            var errorMsgLog = $"Erro ao atualizar Categoria {grupo.Codigo} na Loja Virtual. " +
                                              "Status: " +
                                              dictionary["code"] + " - Mensagem: " + dictionary["message"];
                            OnLog?.Invoke(errorMsgLog);
                        }
                        else
                        {
                            return grupo;
                        }
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                var mensagem = "Erro ao atualizar Categoria na loja virtual. " + ex.Message;
                throw new ApplicationException(mensagem);
            }
        }

        /// <summary>
        /// Creates a variant under variacao.IdProdutoSite; the body includes product_id because
        /// cadastrar is true. A reply code of 201 stores the new id in IdGradeSite and marks the
        /// variant as updated, which also lets its images be posted. Other codes go to OnLog, and
        /// exceptions are rethrown.
        /// </summary>
        private Variacao CadastrarVariacaoViaAPI(Variacao variacao, int ordem)
        {
            try
            {
                Geral.ChecarLimiteRequisicoes(configGeral);
                List<string> stringList = Geral.ChecarValidadeChaveAcessoAPI(configGeral);
                string param = string.Join("&", stringList.ToArray());
                string url = configGeral.URLApi + "/products/variants/?" + param;
                // In debug mode MontarJsonVariacao also writes this body to a file.
                var str = MontarJsonVariacao(variacao, ordem, true);
                //Grava o log da Variação caso esteja sendo atualizada.
                if (TrayIntegracao.Modelo.DTO.ConfigDebug.Fl_Debug) 
                {
                    try
                    {
                        var log = new LogIntegracao
                        {
                            IdLog = 0,
                            Chave = $"{variacao.CodProdutoMov}|{variacao.CodProdutoPrinc}",
                            CodPlataforma = (short) Configuracoes.CodPlataforma,
                            DataLog = DateTime.Now,
                            Observacoes = "Json Enviado: " + str,
                            Operacao = EnumTipoOperacao.Processing,
                            Tabela = "Produtos"
                        };
                        repLog.Incluir(log);
                    }
                    catch {}
                }

                var produtoResp = MetodoPostDaAPI(url, str);
                var produtoResult = ObterObjetoJSON<Dictionary<string, object>>(produtoResp);
                if (produtoResult != null)
                {
                    int.TryParse(produtoResult["code"].ToString(), out int codigo);
                    if (codigo != (int) HttpStatusCode.Created)
                    {
                        var logErroMsg = "Erro ao cadastrar Dados da Variação " + variacao.IdGradeSite + ". Código: " +
                                         $"{produtoResult["code"]} - Mensagem: {produtoResult["message"].ToString()}";
                        OnLog?.Invoke(logErroMsg);
                    }
                    else
                    {
                        // Images are posted to /products/variants/{IdGradeSite}/images, so the id
                        // must be stored before that call below.
                        variacao.IdGradeSite = produtoResult["id"].ToString();
                        variacao.Atualizada = true;
                    }
                }

                if (variacao.Atualizada &&
                    (configGeral.ConfigProduto.EnviarImagens && variacao.Imagens != null) &&
                    variacao.Imagens.Count > 0)
                    ProcessarImagensVariacao(variacao);
                return variacao;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Updates an existing variant by IdGradeSite with the same body builder but without
        /// product_id. A reply code of 200 marks it updated and lets its images follow; other codes
        /// go to OnLog.
        /// </summary>
        private Variacao AtualizarVariacaoViaAPI(Variacao variacao, int ordem)
        {
            try
            {
                Geral.ChecarLimiteRequisicoes(configGeral);
                List<string> stringList = Geral.ChecarValidadeChaveAcessoAPI(configGeral);
                string param = string.Join("&", stringList.ToArray());
                string url = configGeral.URLApi + "/products/variants/" + variacao.IdGradeSite.Trim() + "?" + param;
                var str = MontarJsonVariacao(variacao, ordem, false);
                string produtoResp = MetodoPutDaAPI(url, str, false);
                Dictionary<string, object> dictionary = ObterObjetoJSON<Dictionary<string, object>>(produtoResp);
                if (dictionary != null)
                {
                    int.TryParse(dictionary["code"].ToString(), out int codigo);
                    if (codigo != (int) HttpStatusCode.OK)
                    {
                        var mensagem = "Erro ao atualizar Dados da Variação " + variacao.IdGradeSite + ". Código: " +
                                   $"{dictionary["code"]} - Mensagem: {dictionary["message"]}";
                        OnLog?.Invoke(mensagem);
                    }
                    else
                    {
                        variacao.Atualizada = true;
                    }
                }

                if (variacao.Atualizada &&
                    (configGeral.ConfigProduto.EnviarImagens && variacao.Imagens != null) &&
                    variacao.Imagens.Count > 0)
                    ProcessarImagensVariacao(variacao);
                return variacao;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Deletes variant idSite and returns true only when the reply's "code" is 200. Other codes
        /// are logged and give false, a null deserialization gives false, and HTTP error statuses
        /// arrive as exceptions from MetodoDeleteDaApi.
        /// </summary>
        public bool ExcluirVariacaoViaApi(string idSite)
        {
            try
            {
                Geral.ChecarLimiteRequisicoes(configGeral);
                List<string> stringList = Geral.ChecarValidadeChaveAcessoAPI(configGeral);
                string param = string.Join("&", stringList.ToArray());
                string url = configGeral.URLApi + "/products/variants/" + idSite +  "?" + param;
                string produtoResp = MetodoDeleteDaApi(url);
                Dictionary<string, object> dictionary = ObterObjetoJSON<Dictionary<string, object>>(produtoResp);
                if (dictionary != null)
                {
                    int.TryParse(dictionary["code"].ToString(), out int codigo);
                    if (codigo != (int) HttpStatusCode.OK)
                    {
                        var mensagem = "Erro ao atualizar Dados da Variação " + idSite + ". Código: " +
                                   $"{dictionary["code"]} - Mensagem: {dictionary["message"]}";
                        OnLog?.Invoke(mensagem);
                        return false;
                    }
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Builds the variant body. Stock can be raised to a group total when SomarEstoque is on,
        /// values can be converted to selling packs, and prices and costs are formatted like
        /// product prices. The promotion block either carries dates and a price or blanks all three
        /// fields. Caracteristicas of the form "Type=Value|Type=Value" become the Sku array, and
        /// with cadastrar true the body also names the parent product.
        /// </summary>
        private string MontarJsonVariacao(Variacao variacao, int ordem, bool cadastrar)
        {
            var preco = variacao.PrecoVenda;
            var precoPromocao = variacao.PrecoPromocao;
            int quantEstoque = variacao.QuantEstoque;
            int quantTotal = 0;
            /*Caso esteja configurado pra somar o estoque, isso sera feito
            Caso não esteja configurado nas configurações pra enviar apenas o estoque principal ou se o estoque da grade for maior que o estoque da variação, irá Atualizar o estoque com o da grade*/
            if (configGeral.ConfigProduto.SomarEstoque)
            {
                // Example: QuantEstoque 3, QuantEstoqueTotal 10, QuantTotalSimilar 12. With
                // SomenteProdutoPrincipal the total is 10; otherwise it is the larger of the two,
                // 12. The total replaces the variant's own stock only when larger, so 3 becomes 12
                // here, while a stock of 15 would stay 15.
                if (configGeral.ConfigProduto.SomenteProdutoPrincipal)
                    quantTotal = variacao.QuantEstoqueTotal;
                else if (variacao.QuantTotalSimilar > (variacao.QuantEstoqueTotal))
                    quantTotal = variacao.QuantTotalSimilar;
                else
                    quantTotal = variacao.QuantEstoqueTotal;

                if (quantTotal > quantEstoque)
                    quantEstoque = quantTotal;
            }

            // Pack conversion divides stock and multiplies prices, e.g. stock 12 with EmbVenda 5
            // gives 2 after truncation, and a price of 3.00 gives 15.00. Nothing here applies
            // AjustePreco, unlike the product bodies.
            if (configGeral.ConfigProduto.ConverterEstoquePrecoPorEmbVenda.GetValueOrDefault(false))
            {
                preco = preco * variacao.EmbVenda;
                precoPromocao = precoPromocao * variacao.EmbVenda;
                quantEstoque = (int) (quantEstoque / variacao.EmbVenda);
            }

            var precoTexto = preco.ToString("N2").Replace(".", "").Replace(",", ".");
            var estoque = quantEstoque.ToString().Replace(",", ".");
            var estoqueMinimo = variacao.EstoqueMinimo.ToString().Replace(",", ".");
            // Weight is multiplied by 1000 before rounding, e.g. 1.25 becomes 1250, while the
            // product body rounds PesoBruto without scaling. Measures are multiplied by 100 and
            // rounded to the nearest integer with ties to even, e.g. 0.355 gives 35.5 and then 36.
            var peso = Convert.ToInt32(variacao.PesoBruto * 1000m).ToString();
            var comprimento = Convert.ToInt32(variacao.Comprimento * 100m).ToString();
            var largura = Convert.ToInt32(variacao.Largura * 100m).ToString();
            var altura = Convert.ToInt32(variacao.Altura * 100m).ToString();
            //Envia o campo do custo por produto
            var custo = string.Empty;
            // Cost is always sent for variants, whatever AtualizarCusto says, and is an empty
            // string when TipoCusto is not 0, 1 or 2.
            switch (configGeral.ConfigProduto.TipoCusto)
            {
                case 0:
                    custo = variacao.ValorCustoFor.ToString("N2").Replace(".", "").Replace(",", ".");
                    break;
                case 1:
                    custo = variacao.ValorCustoMedio.ToString("N2").Replace(".", "").Replace(",", ".");
                    break;
                case 2:
                    custo = variacao.ValorUltimaCompra.ToString("N2").Replace(".", "").Replace(",", ".");
                    break;
            }

            var json = "{ \"Variant\": {";
            // product_id is sent only on creation; an update addresses the variant through its
            // URL.
            if (cadastrar)
                json = json + " \"product_id\": \"" + variacao.IdProdutoSite.Trim() + "\",";
            json = json + " \"ean\": \"" + variacao.CodigoBarras.Trim() + "\",";
            json = json + " \"order\": \"" + ordem + "\",";
            json = json + " \"price\": \"" + precoTexto + "\",";
            json = json + " \"cost_price\": \"" + custo + "\",";
            json = json + " \"stock\": \"" + estoque + "\",";
            json = json + " \"minimum_stock\": \"" + estoqueMinimo + "\",";
            json = json + " \"reference\": \"" + variacao.CodProdutoMov.ToString().Trim() + "\",";
            json = json + " \"weight\": \"" + peso + "\",";
            json = json + " \"length\": \"" + comprimento + "\",";
            json = json + " \"width\": \"" + largura + "\",";
            json = json + " \"height\": \"" + altura + "\",";
            
            //Envia o preço promocional apenas caso o mesmo seja maior que 0, caso contrario envia campos vazios pra limpar os campos que porventura estejam preenchidos
            if (precoPromocao > decimal.Zero)
            {
                // The end of the window comes from the variant's own DataValidadePromocao when
                // set, otherwise from the global DataValFinal; the start is always DataValInicial.
                var dataFim = configGeral.ConfigProduto.DataValFinal;
                json += string.Format(" \"start_promotion\": \"{0:yyyy-MM-dd}\",",
                    configGeral.ConfigProduto.DataValInicial);
                if (variacao.DataValidadePromocao.HasValue)
                    dataFim = variacao.DataValidadePromocao.Value;
                json += string.Format(" \"end_promotion\": \"{0:yyyy-MM-dd}\",", dataFim);
                var precoPromocaoTexto = precoPromocao.ToString("N2").Replace(".", "").Replace(",", ".");
                json = json + " \"promotional_price\": \"" + precoPromocaoTexto + "\",";
            }
            else
            {
                json += " \"start_promotion\": \"\",";
                json += " \"end_promotion\": \"\",";
                json += " \"promotional_price\": \"\",";
            }
            // e.g. "Cor=Azul|Tamanho=M" gives [{ "type": "Cor", "value": "Azul" }, { "type":
            // "Tamanho", "value": "M" }]. Each part needs a "=" because the value is read from
            // index 1.
            var caracteristicas = variacao.Caracteristicas.Split('|');
            if (caracteristicas.Length != 0)
            {
                json += "\"Sku\": [";
                var incluidas = 0;
                foreach (var caracteristica in caracteristicas)
                {
                    var tipoValor = caracteristica.Split('=');
                    if (tipoValor.Length != 0)
                    {
                        json = json + "{ \"type\": \"" + tipoValor[0].Trim() + "\", \"value\": \"" +
                               tipoValor[1].Trim() + "\" }";
                        ++incluidas;
                        // The separator is added while fewer entries have been written than there
                        // are parts, so the last entry gets none.
                        if (incluidas < caracteristicas.Length)
                            json += ", ";
                    }
                }

                json += "]";
            }

            json += "} }";

            // In debug mode the finished body is also written to
            // Log\Variacao_{CodProdutoPrinc}_{CodProdutoMov}.json under the application base
            // directory, replacing any earlier file for the same pair.
            if (TrayIntegracao.Modelo.DTO.ConfigDebug.Fl_Debug)
            {
                var strDiret = AppDomain.CurrentDomain.BaseDirectory + "\\Log";
                if (!Directory.Exists(strDiret))
                    Directory.CreateDirectory(strDiret);
                var filePath = Path.Combine(strDiret, $"Variacao_{variacao.CodProdutoPrinc}_{variacao.CodProdutoMov}.json");
                File.WriteAllText(filePath, json);
            }
            return json;
        }

        /// <summary>
        /// Turns a stored image path into the public URL sent to the store. The configured base URL
        /// loses a trailing slash, and then normally only the file name is appended, e.g. base
        /// ".../img/" and path "C:\fotos\a b.jpg" give ".../img/a%20b.jpg". For one specific
        /// company id, a fixed network-share prefix is replaced by the base URL instead, which
        /// keeps subfolders, and backslashes become slashes. Spaces become %20; no other characters
        /// are encoded.
        /// </summary>
        private string MontarUrlmagem(string caminhoBanco)
        {
            var nomeImagem = Path.GetFileName(caminhoBanco);
            var UrlBase = configGeral.ConfigProduto.UrlImagem;
            //Remove última barra caso tenha nos dados passados(Caso tenha uma barra na URl Gera duas)
            if (UrlBase.Substring(UrlBase.Length - 1, 1).Equals("/"))
                UrlBase = UrlBase.Substring(0, UrlBase.Length - 1);
            string url;
            if (configGeral.Empresa.Id.Equals("PRITETIX"))
                //Verifica se é a empresa PRITETIX, para resolver o problema de estarem registrando no banco o IP do Notebook.
                url = caminhoBanco.Replace(@"\\10.15.114.4\fotos_produtos",UrlBase).Replace(@"\", "/");
            else
                url = UrlBase + "/" + nomeImagem;

            url = url.Replace(" ", "%20");
            return url;
        }

        /// <summary>
        /// Looks up a brand by the stored IdSite and falls back to a name search over all brands
        /// when that yields nothing. A protocol error such as 404 also leads to the name search;
        /// this works because ObterDadosApi rethrows HTTP errors as WebException with the original
        /// status. Other WebExceptions become a plain Exception with the same message, and
        /// remaining errors become an ApplicationException.
        /// </summary>
        private Brand VerificarSeMarcaExisteNoSiteViaAPI(Marca _marca)
        {
            try
            {
                Geral.ChecarLimiteRequisicoes(configGeral);
                List<string> stringList = Geral.ChecarValidadeChaveAcessoAPI(configGeral);
                string param = string.Join("&", stringList.ToArray());
                string url = configGeral.URLApi + "/products/brands/" + _marca.IdSite.Trim() + "?" + param;
                string obterApi = ObterDadosApi(url);
                ObjBrand objBrand = ObterObjetoJSON<ObjBrand>(obterApi);
                if (objBrand != null)
                {
                    if (objBrand.Brand != null)
                        return objBrand.Brand;
                }
                return ChecarListaMarcasViaApi(_marca);
            }
            catch (WebException wbEx)
            {
                if (wbEx.Status == WebExceptionStatus.ProtocolError)
                {
                    return ChecarListaMarcasViaApi(_marca);
                }
                else
                    throw new Exception(wbEx.Message);
            }
            catch (Exception ex)
            {
                var str = "Erro ao verificar se Marca existe na loja virtual. " + ex.Message;
                throw new ApplicationException(str);
            }
        }

        /// <summary>
        /// Pages through /products/brands/ and returns the first brand whose name matches
        /// marca.Nome, or null. Each page's paging block drives the loop: the next request asks for
        /// the page after the one reported, and paging stops once the reported offset is no longer
        /// below the reported total. Brands from all pages are kept in marcas, and the name match
        /// runs once after the last page.
        /// </summary>
        private Brand ChecarListaMarcasViaApi(Marca marca)
        {
            try
            {
                Geral.ChecarLimiteRequisicoes(configGeral);
                List<string> lista = Geral.ChecarValidadeChaveAcessoAPI(configGeral);
                // Clearing marcas keeps brands from an earlier search out of this one.
                marcas = null;
                ObjBrands objBrands = null;
                int page = 0;
                var pagina = 1;
                var offset = 0;
                // The starting values make the first test pass (offset 0 is below 1), so page 1 is
                // always requested.
                while (offset < pagina)
                {
                    // page is overwritten below by the page number the API reports, so each
                    // request asks for one page past what the previous reply said it returned.
                    page = page + 1;
                    objBrands = ObterListaMarcasPorApi(page);
                    // Paging values that are not numbers parse to 0; a total of 0 ends the loop
                    // after this page.
                    int.TryParse(objBrands.paging.page, out page);
                    int.TryParse(objBrands.paging.total, out pagina);
                    int.TryParse(objBrands.paging.offset, out offset);
                    TratarRetornoBrand(objBrands, pagina);
                }
                if (marcas != null)
                    return TratarRetorno(marca);
                return null;
            }
            catch (WebException wbEx)
            {
                if (wbEx.Response != null)
                {
                    var errors = Geral.TratarWebException(wbEx);
                    throw new Exception(errors);
                }
                else
                    throw wbEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Fetches one page of the brand list; page 1 is requested without a page parameter.
        /// Returns null when the status is not 200.
        /// </summary>
        private ObjBrands ObterListaMarcasPorApi(int pag)
        {
            try
            {
                Geral.ChecarLimiteRequisicoes(configGeral);
                List<string> lista = Geral.ChecarValidadeChaveAcessoAPI(configGeral);
                if (pag > 1)
                    lista.Add("page" + "=" + HttpUtility.UrlEncode(pag.ToString()));

                string strParam = string.Join("&", lista.ToArray());
                string url = configGeral.URLApi + "/products/brands/?" + strParam;
                var req = WebRequest.Create(url);
                req.Credentials = CredentialCache.DefaultCredentials;
                var res = req.GetResponse();
                if (((HttpWebResponse) res).StatusCode != HttpStatusCode.OK) return null;
                var qq = res.GetResponseStream();
                var reader = new StreamReader(qq);
                var resultado = reader.ReadToEnd();
                reader.Close();
                res.Close();
                var jobj = ObterObjetoJSON<ObjBrands>(resultado);
                return jobj;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Appends one page of brands to marcas. Brands comes from the reply as a list of objects
        /// and is converted to Brand through Geral.ToListObject; an empty page changes nothing.
        /// </summary>
        private void TratarRetornoBrand(ObjBrands objBrand, int total)
        {
            List<Brand> brands = null;
            brands = Geral.ToListObject<Brand>(objBrand.Brands.ToArray());
            if (brands == null || brands.Count == 0) return;
            int posicao = -1;
            // On the first page the array is created at exactly the page size; later pages resize
            // it and continue after the old entries.
            if (marcas == null)
            {
                marcas = new Brand[brands.Count];
            }
            else
            {
                // posicao starts one before the first free slot, so new brands are written right
                // after the old ones. With 3 stored and 2 new, the array grows to 5 and slots 3
                // and 4 are filled.
                posicao = marcas.Length - 1;
                Array.Resize(ref marcas, marcas.Length + brands.Count);
            }
            foreach (Brand marca in brands)
            {
                posicao = posicao + 1;
                marcas[posicao] = marca;
            }
        }

        /// <summary>
        /// Linear search over marcas for the first brand whose remote name, trimmed, upper-cased
        /// and passed through Geral.ConverterCaracteres, equals the local name trimmed and
        /// upper-cased. The local name does not go through ConverterCaracteres, so whatever that
        /// function changes on the remote side is compared against unconverted local text. Returns
        /// null when nothing matches.
        /// </summary>
        private Brand TratarRetorno(Marca _marca)
        {
            Brand encontrada = null;
            foreach (var brand in marcas)
            {
                var nome = Geral.ConverterCaracteres(brand.brand.Trim().ToUpper(), false);
                if (nome.Equals(_marca.Nome.Trim().ToUpper()))
                {
                    encontrada = brand;
                    break;
                }
            }

            return encontrada;
        }

        /// <summary>
        /// GETs one category by id and returns its Category object, or null when the status is not
        /// 200 or the reply has none. Every failure, HTTP errors included, becomes an
        /// ApplicationException, which SalvarCategoriaAPI passes on.
        /// </summary>
        private TrayIntegracao.Modelo.JSON.Category VerificarSeCategoriaExisteNoSiteViaAPI(string idCategoria)
        {
            try
            {
                Geral.ChecarLimiteRequisicoes(configGeral);
                List<string> stringList = Geral.ChecarValidadeChaveAcessoAPI(configGeral);
                string param = string.Join("&", stringList.ToArray());
                string url = configGeral.URLApi + "/categories/" + idCategoria.Trim() + "?" + param;
                string obterApi = ObterDadosApi(url);
                ObjCategory objCategory = ObterObjetoJSON<ObjCategory>(obterApi);
                if (objCategory != null)
                {
                    if (objCategory.Category != null)
                        return objCategory.Category;
                    return null;
                }
                return null;
            }
            catch (Exception ex)
            {
                var str = "Erro ao verificar se Categoria existe na loja virtual. " + ex.Message;
                throw new ApplicationException(str);
            }
        }

        /// <summary>
        /// Returns the remote variant for idVariacao, or null when the status is not 200 or the
        /// reply holds no Variant. HTTP error replies, a 404 included, arrive as exceptions, are
        /// reported to OnLog and are rethrown as ApplicationException, so a missing variant does
        /// not come back as null.
        /// </summary>
        public Variant VerificaSeVariacaoExisteViaAPI(string idVariacao)
        {
            try
            {
                Geral.ChecarLimiteRequisicoes(configGeral);
                List<string> stringList = Geral.ChecarValidadeChaveAcessoAPI(configGeral);
                string param = string.Join("&", stringList.ToArray());
                string url = configGeral.URLApi + "/products/variants/" + idVariacao.Trim() + "?" + param;
                string obterApi = ObterDadosApi(url);
                if (obterApi == null)
                    return null;
                ObjVariant objVariant = ObterObjetoJSON<ObjVariant>(obterApi);
                if (objVariant != null)
                {
                    if (objVariant.Variant != null)
                        return objVariant.Variant;
                }
                return null;
            }
            catch (Exception ex)
            {
                var erroMsgLog = $"Erro ao verificar existência da Variação {idVariacao} na Loja Virtual: {ex.Message}";
                OnLog?.Invoke(erroMsgLog);
                throw new ApplicationException(erroMsgLog);
            }
        }

        /// <summary>
        /// Shared GET helper: returns the body on status 200 and null for any other status that did
        /// not raise an exception. Geral.ContadorRequisicoes is incremented only after a body has
        /// been read.
        /// </summary>
        private string ObterDadosApi(string urlAuth)
        {
            try
            {
                Geral.ChecarLimiteRequisicoes(configGeral);
                //Este comando realiza o destravamento caso caia na trava de segurança impossível de acessar o processo novamente
                ServicePointManager.Expect100Continue = false;
                var req = WebRequest.Create(urlAuth);
                req.Credentials = CredentialCache.DefaultCredentials;
                var res = req.GetResponse();
                if (((HttpWebResponse) res).StatusCode != HttpStatusCode.OK) return null;
                var qq = res.GetResponseStream();
                var reader = new StreamReader(qq);
                var resultado = reader.ReadToEnd();
                reader.Close();
                res.Close();
                Geral.ContadorRequisicoes++;
                return resultado;
            }
            catch (WebException we)
            {
                if (we.Response != null)
                {
                    //Trata o retorno caso venha dês HttpWebResponse
                    var errors = Geral.TratarWebException(we);
                    // The original status is kept so callers such as
                    // VerificarSeMarcaExisteNoSiteViaAPI can still recognise ProtocolError; only
                    // the message is replaced by Geral.TratarWebException's summary.
                    throw new WebException(errors, we.Status);
                }
                else throw we;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// PUT helper that reports HTTP errors instead of throwing them. On success it returns the
        /// body with codErro 200. On an error response it returns TratarRespostaErroApi's summary,
        /// with codErro set to the code found in the error body. WebExceptions without a response
        /// are rethrown.
        /// </summary>
        private string MetodoPutDaAPI(string urlAuth, string postString, out int codErro)
        {
            try
            {
                Geral.ChecarLimiteRequisicoes(configGeral);
                // Preset before the request so the out parameter is assigned on the success path;
                // the catch overwrites it on an error response.
                codErro = 200;
                ServicePointManager.Expect100Continue = false;
                var webRequest = WebRequest.Create(urlAuth);
                webRequest.Credentials = CredentialCache.DefaultCredentials;
                webRequest.Method = "PUT";
                webRequest.ContentType = "application/json";
                var streamWriter = new StreamWriter(webRequest.GetRequestStream());
                streamWriter.Write(postString);
                streamWriter.Close();
                var response = webRequest.GetResponse();
                var streamReader = new StreamReader(response.GetResponseStream());
                var str = streamReader.ReadToEnd();
                streamReader.Close();
                response.Close();
                Geral.ContadorRequisicoes++;
                return str;
            }
            catch (WebException we)
            {
                if (we.Response != null)
                {
                    var str = this.TratarRespostaErroApi(we, out codErro);
                    return str; 
                }
                throw we;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// PUT helper that throws on HTTP errors, using Geral.TratarWebException's summary as the
        /// message; on success it returns the body and increments the request counter. Calls with
        /// three arguments where the third is a bool literal bind here, not to the out overload.
        /// </summary>
        private string MetodoPutDaAPI(string urlAuth, string postString, bool fl_debug = false)
        {
            try
            {
                Geral.ChecarLimiteRequisicoes(configGeral);
                //Este comando realiza o destravamento caso caia na trava de segurança impossível de acessar o processo novamente
                ServicePointManager.Expect100Continue = false;
                var webRequest = WebRequest.Create(urlAuth);
                webRequest.Credentials = CredentialCache.DefaultCredentials;
                webRequest.Method = "PUT";
                webRequest.ContentType = "application/json";
                var streamWriter = new StreamWriter(webRequest.GetRequestStream());
                streamWriter.Write(postString);
                streamWriter.Close();
                var response = webRequest.GetResponse();
                var streamReader = new StreamReader(response.GetResponseStream());
                var str = streamReader.ReadToEnd();
                streamReader.Close();
                response.Close();
                Geral.ContadorRequisicoes++;
                return str;
            }
            catch (WebException we)
            {
                if (we.Response != null)
                {
                    //Trata o retorno caso venha dês HttpWebResponse
                    var errors = Geral.TratarWebException(we);
                    throw new Exception(errors);
                }
                else throw we;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// POST helper: returns the body on success and increments the request counter. HTTP error
        /// responses become an Exception whose message is Geral.TratarWebException's summary. In
        /// debug mode the raw error body is also read and stored as a LogIntegracao row keyed
        /// "ErrorResponse". WebExceptions without a response are rethrown.
        /// </summary>
        private string MetodoPostDaAPI(string urlAuth, string postString)
        {
            try
            {
                Geral.ChecarLimiteRequisicoes(configGeral);
                //Este comando realiza o destravamento caso caia na trava de segurança impossível de acessar o processo novamente
                ServicePointManager.Expect100Continue = false;
                var webRequest = WebRequest.Create(urlAuth);
                webRequest.Credentials = CredentialCache.DefaultCredentials;
                webRequest.Method = "POST";
                webRequest.ContentType = "application/json";
                var streamWriter = new StreamWriter(webRequest.GetRequestStream());
                streamWriter.Write(postString);
                streamWriter.Close();
                var response = webRequest.GetResponse();
                var streamReader = new StreamReader(response.GetResponseStream());
                var str = streamReader.ReadToEnd();
                streamReader.Close();
                response.Close();
                Geral.ContadorRequisicoes++;
                return str;
            }
            catch (WebException we)
            {
                if (we.Response != null)
                {
                    //Verifica se está configurado para gravar infomrações de devolução detalhadas da exceção
                    if (ConfigDebug.Fl_Debug)
                    {
                        //Insere Log Detalhado no Banco caso os mesmos estejam habilitados e ocorra o erro.
                        var responseServidor = string.Empty;
                        // The using block disposes the error response once the summary and the raw
                        // text have been read.
                        using (var errorResponse = (HttpWebResponse) we.Response)
                        {
                            responseServidor = Geral.TratarWebException(we);
                            using (var reader = new StreamReader(errorResponse.GetResponseStream()))
                            {
                                var textResponse = reader.ReadToEnd();
                                try
                                {
                                    var log = new LogIntegracao
                                    {
                                        IdLog = 0,
                                        Chave = "ErrorResponse",
                                        CodPlataforma = (short) Configuracoes.CodPlataforma,
                                        DataLog = DateTime.Now,
                                        Observacoes = "Retorno Tray: " + textResponse,
                                        Operacao = EnumTipoOperacao.Processing,
                                        Tabela = "MetodoPostApi"
                                    };
                                    repLog.Incluir(log);
                                }
                                catch{}
                            }
                        }
                        throw new Exception(responseServidor);
                    }
                    else
                    {
                        //Trata o retorno caso venha dês HttpWebResponse
                        var errors = Geral.TratarWebException(we);
                        throw new Exception(errors);
                    }
                }
                else throw we;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        
        /// <summary>
        /// DELETE helper: sends no body and returns the reply text. Every WebException becomes a
        /// plain Exception, carrying the summary when a response exists and the original message
        /// otherwise.
        /// </summary>
        private string MetodoDeleteDaApi(string urlAuth)
        {
            try
            {
                Geral.ChecarLimiteRequisicoes(configGeral);
                //Este comando realiza o destravamento caso caia na trava de segurança impossível de acessar o processo novamente
                ServicePointManager.Expect100Continue = false;
                var webRequest = WebRequest.Create(urlAuth);
                webRequest.Credentials = CredentialCache.DefaultCredentials;
                webRequest.Method = "DELETE";
                webRequest.ContentType = "application/json";
                var response = webRequest.GetResponse();
                var streamReader = new StreamReader(response.GetResponseStream());
                var str = streamReader.ReadToEnd();
                streamReader.Close();
                response.Close();
                return str;
            }
            catch (WebException we)
            {
                if (we.Response != null)
                {
                    //Trata o retorno caso venha dês HttpWebResponse
                    var errors = Geral.TratarWebException(we);
                    throw new Exception(errors);
                }
                else throw new Exception(we.Message);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Uses JavaScriptSerializer. The casts to Dictionary&lt;string, object&gt; and ArrayList
        /// in TratarRespostaErroApi and elsewhere depend on the runtime types this produces for
        /// nested JSON. Text that is not valid JSON makes Deserialize throw.
        /// </summary>
        private T ObterObjetoJSON<T>(string responseData)
        {
            var serializer = new JavaScriptSerializer();
            var obter = serializer.Deserialize<T>(responseData);
            return obter;
        }

        /// <summary>
        /// Posts all of the product's image URLs in one request to /products/{IdSite}/images. The
        /// payload is written to repLog before sending, whether or not debug is on. A reply code
        /// other than 200, or an exception from the post, is reported to OnLog and repLog (and to
        /// GravaLog for exceptions) rather than rethrown, so an image failure does not fail the
        /// product save.
        /// </summary>
        private void ProcessarImagensProduto(Produto produto)
        {
            var url = configGeral.URLApi + "/products/";
            List<string> list = Geral.ChecarValidadeChaveAcessoAPI(configGeral);
            string strParams = string.Join("&", list.ToArray());
            url = url + produto.IdSite + "/images?" + strParams;
            var stringBuilder = new StringBuilder();
            stringBuilder.Append("{\"Images\": {");
            string imagens = string.Empty;
            int index = 0;
            foreach (Imagem imagem in produto.ListaImagens)
            {
                ++index;
                // index is 1-based and only values below 15 are used, so at most 14 images are
                // sent, as picture_source_1 to picture_source_14; any further images are skipped.
                if (index < 15)
                {

                    string urlImagem = MontarUrlmagem(imagem.Caminho);
                    if (!string.IsNullOrEmpty(imagens))
                        imagens += ", ";
                    // Keys follow list order, e.g. three images give "picture_source_1",
                    // "picture_source_2" and "picture_source_3", separated by ", ".
                    imagens += string.Format("\"picture_source_{0}\": \"{1}\"", index, urlImagem);
                }
            }

            stringBuilder.Append(imagens);
            stringBuilder.Append(" } } ");
            try
            {
                var log = new LogIntegracao()
                {
                    IdLog = 0,
                    Chave = $"{produto.Codigo}|{produto.CodAnuncio}",
                    CodPlataforma = (short) Configuracoes.CodPlataforma,
                    DataLog = DateTime.Now,
                    Observacoes = $"Json Enviado: {stringBuilder}",
                    Operacao = EnumTipoOperacao.Processing,
                    Tabela = "ImagemProduto"
                };
                repLog.Incluir(log);
            }
            catch {}

            try
            {
                String resposta = MetodoPostDaAPI(url, stringBuilder.ToString());
                var produtoResp = ObterObjetoJSON<Dictionary<string, object>>(resposta);
                if (produtoResp != null)
                {
                    int.TryParse(produtoResp["code"].ToString(), out int codigo);
                    if (codigo != (int) HttpStatusCode.OK)
                    {
                        var strLog = $"Erro ao processar imagens do Produto: {produto.Codigo} - Anúncio: {produto.CodAnuncio}." +
                                        $"Código: {produtoResp["code"]} - Mensagem: {produtoResp["message"]}";
                        OnLog?.Invoke(strLog);
                        //Inserido a gravação de Log no produto que der algum erro ao inserir as imagens.
                        var log = new LogIntegracao()
                        {
                            IdLog = 0,
                            Chave = $"{produto.Codigo}|{produto.CodAnuncio}",
                            CodPlataforma = (short) Configuracoes.CodPlataforma,
                            DataLog = DateTime.Now,
                            Observacoes = $"{strLog}",
                            Operacao = EnumTipoOperacao.Processing,
                            Tabela = "ImagemProduto"
                        };
                        repLog.Incluir(log);
                    }
                }
            }
            catch (Exception ex)
            {
                var strlog2 = $"Erro ao enviar Imagens do Produto: {produto.Codigo} - Anúncio: {produto.CodAnuncio}: " +
                              ex.Message;
                GravaLog.GravarLog(strlog2);
                OnLog?.Invoke(strlog2);
                var log = new LogIntegracao()
                {
                    IdLog = 0,
                    Chave = $"{produto.Codigo}|{produto.CodAnuncio}",
                    CodPlataforma = (short) Configuracoes.CodPlataforma,
                    DataLog = DateTime.Now,
                    Observacoes = $"{strlog2}",
                    Operacao = EnumTipoOperacao.Processing,
                    Tabela = "ImagemProduto"
                };
                repLog.Incluir(log);
            }
        }

        /// <summary>
        /// Same as the product images but for one variant. The URL uses IdGradeSite, the same
        /// 14-image limit applies, the payload is logged with the key "CodAnuncio|CodProdutoMov",
        /// and errors only go to OnLog and GravaLog.
        /// </summary>
        private void ProcessarImagensVariacao(Variacao variacao)
        {
            List<string> list = Geral.ChecarValidadeChaveAcessoAPI(configGeral);
            string strParams = string.Join("&", list.ToArray());
            var url = configGeral.URLApi + "/products/variants/" + variacao.IdGradeSite.Trim() + "/images?" + strParams;
            var stringBuilder = new StringBuilder();
            var imagens = string.Empty;
            stringBuilder.Append("{\"Images\": {");
            var index = 0;
            foreach (Imagem imagem in variacao.Imagens)
            {
                ++index;
                if (index < 15)
                {
                    string urlImagem = MontarUrlmagem(imagem.Caminho);
                    if (!string.IsNullOrEmpty(imagens))
                        imagens += ", ";
                    imagens += string.Format("\"picture_source_{0}\" : \"{1}\"", index, urlImagem);
                }
            }

            stringBuilder.Append(imagens);
            stringBuilder.Append(" } }");
            try
            {
                var log = new LogIntegracao()
                {
                    IdLog = 0,
                    Chave = $"{variacao.CodAnuncio}|{variacao.CodProdutoMov}",
                    CodPlataforma = (short) Configuracoes.CodPlataforma,
                    DataLog = DateTime.Now,
                    Observacoes = $"Json Enviado: {stringBuilder.ToString()}",
                    Operacao = EnumTipoOperacao.Processing,
                    Tabela = "ImagemVariacao"
                };
                repLog.Incluir(log);
            }
            catch {}

            try
            {
                var resposta = MetodoPostDaAPI(url, stringBuilder.ToString());
                var produtoResp = ObterObjetoJSON<Dictionary<string, object>>(resposta);
                if (produtoResp != null)
                {
                    int.TryParse(produtoResp["code"].ToString(), out int codigo);
                    if (codigo != (int) HttpStatusCode.OK)
                    {
                        var mensagem = $"Erro ao processar imagens da Variação: {variacao.CodAnuncio}." +
                                   $"Código: {produtoResp["code"]} - Mensagem: {produtoResp["message"].ToString()}";
                        OnLog?.Invoke(mensagem);
                    }
                }
            }
            catch (Exception ex)
            {
                var strLog3 = $"Erro ao processar imagensd a Variação: {variacao.CodAnuncio}: {ex.Message}";
                GravaLog.GravarLog(strLog3);
                OnLog?.Invoke(strLog3);
            }
        }

        /// <summary>
        /// Searches products by reference and returns the first match on page 1, or null when there
        /// is none or the status is not 200. At most 50 results are requested.
        /// </summary>
        public ProductResponse ObterProdutoTrayPorReferencia(int codIxvinia)
        {
            try
            {
                var limit = 50;
                List<string> chaveAcessoAPI = Geral.ChecarValidadeChaveAcessoAPI(configGeral);
                var page = 1;
                // Parameters are URL-encoded and appended after the token parameters; page is
                // fixed at 1, so matches beyond the first 50 are not read.
                chaveAcessoAPI.Add("limit" + "=" + HttpUtility.UrlEncode(limit.ToString()));
                chaveAcessoAPI.Add("reference" + "=" + HttpUtility.UrlEncode(codIxvinia.ToString()));
                chaveAcessoAPI.Add("page" + "=" + HttpUtility.UrlEncode(page.ToString()));
                string param = string.Join("&", chaveAcessoAPI.ToArray());
                string url = configGeral.URLApi + "/products/?" +param;
                var req = WebRequest.Create(url);
                req.Credentials = CredentialCache.DefaultCredentials;
                var res = req.GetResponse();
                if (((HttpWebResponse) res).StatusCode != HttpStatusCode.OK)
                {
                    return null;
                }
                var qq = res.GetResponseStream();
                var reader = new StreamReader(qq);
                var resultado = reader.ReadToEnd();
                reader.Close();
                res.Close();
                var obter = Geral.ObterObjetoJSON<ProductsTray>(resultado);
                if (obter.Products.Count > 0)
                    return obter.Products[0];
                return null;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Posts a single image under the caller-chosen slot picture_source_{idImagem} and reports
        /// the outcome through resultado instead of throwing. resultado holds a success text, the
        /// API's code and message, or the exception message. Errors are also written to GravaLog
        /// and OnLog.
        /// </summary>
        public void ProcessarImagemProduto(string idSite, string urlImagem, int idImagem, out string resultado)
        {
            string urlProdutos = configGeral.URLApi + "/products/";
           
            List<string> list = Geral.ChecarValidadeChaveAcessoAPI(configGeral);
            string strParams = string.Join("&", list.ToArray());
            string url = urlProdutos + idSite + "/images?" + strParams;
            var stringBuilder = new StringBuilder();
            stringBuilder.Append("{\"Images\": {");
            stringBuilder.Append(string.Format("\"picture_source_{0}\" : \"{1}\"", idImagem, urlImagem));
            stringBuilder.Append(" } }");
            // resultado stays empty when the reply deserializes to null.
            resultado = string.Empty;
            try
            {
                string resposta = MetodoPostDaAPI(url, stringBuilder.ToString());
                var produtoResp = ObterObjetoJSON<Dictionary<string, object>>(resposta);
                if (produtoResp != null)
                {
                    int.TryParse(produtoResp["code"].ToString(), out int codigo);
                    if (codigo != (int) HttpStatusCode.OK)
                    {
                        var mensagem = "Erro ao processar imagens do Anuncio Id Tray: " + idSite + "." +
                                   $"Código: {produtoResp["code"]} - Mensagem: {produtoResp["message"]}";
                        resultado = mensagem;
                        GravaLog.GravarLog(mensagem);
                        OnLog?.Invoke(mensagem);
                    }
                    else
                        resultado = "Imagem enviada com sucesso!";
                }
            }
            catch (Exception ex)
            {
                var mensagem = "Erro ao enviar Imagens do Anúncio Id Tray: " + idSite + ": " + ex.Message;
                GravaLog.GravarLog(mensagem);
                OnLog?.Invoke(mensagem);
                resultado = mensagem;
            }
        }

        /// <summary>
        /// Turns an error response into a readable summary and its code, for the out overload of
        /// MetodoPutDaAPI. Two shapes of "causes" are handled. One is an object keyed by entity
        /// (Product, Brand, Variant) whose fields map to lists of messages, where only the first
        /// message of each field is used. The other is a plain list of texts. A body that
        /// deserializes to null gives code 400 and the exception's own message.
        /// </summary>
        private string TratarRespostaErroApi(WebException exWeb, out int codigo)
        {
            using (var errorResponse = (HttpWebResponse)exWeb.Response)
            {
                var sb = new StringBuilder();
                //Trata o retorno caso venha dês HttpWebResponse
                using (StreamReader reader = new StreamReader(errorResponse.GetResponseStream()))
                {
                    var textResultado = reader.ReadToEnd();
                    var produtoResult = ObterObjetoJSON<Dictionary<string, object>>(textResultado);
                    if (produtoResult != null)
                    {
                        int.TryParse(produtoResult["code"].ToString(), out int codigoResult);
                        codigo = codigoResult;
                        // Only these three codes get the code and name prefix; for other codes the
                        // summary holds just the cause parts and can be empty.
                        if (codigoResult == (int) HttpStatusCode.BadRequest || 
                            codigoResult == (int) HttpStatusCode.NotFound ||
                            codigoResult == (int) HttpStatusCode.Unauthorized)
                        {
                            sb.Append($"Código: {codigoResult}");
                            sb.Append(" - Nome: " + produtoResult["name"].ToString() + " ");
                        }
                        
                        //Caso tenha informações detalhadas traz aqui
                        var Product = produtoResult["causes"];
                        if (Product is Dictionary<string, object> existeProd)
                        {
                            if (existeProd.Count > 0)
                            {
                                if (existeProd.ContainsKey("Product"))
                                {
                                    sb.Append(" - Causa Provavel: Produto");
                                    var jObjPro = existeProd["Product"] as Dictionary<string, object>;
                                    if (jObjPro.Count > 0)
                                    {
                                        foreach (var box in jObjPro)
                                        {
                                            sb.Append(" - Campo: " + box.Key + " ");
                                            sb.Append(" - Motivo: " + ((ArrayList) box.Value)[0].ToString());
                                        }
                                    }
                                }

                                if (existeProd.ContainsKey("Brand"))
                                {
                                    sb.Append(" - Causa Provavel: Marca");
                                    var jObjMarca = existeProd["Brand"] as Dictionary<string, object>;
                                    if (jObjMarca.Count > 0)
                                    {
                                        foreach (var box in jObjMarca)
                                        {
                                            sb.Append(" - Campo: " + box.Key + " ");
                                            sb.Append(" - Motivo: " + ((ArrayList) box.Value)[0].ToString());
                                        }
                                    }
                                }

                                if (existeProd.ContainsKey("Variant"))
                                {
                                    sb.Append(" - Causa Provavel: Variacao");
                                    var jObjVariant = existeProd["Variant"] as Dictionary<string, object>;
                                    if (jObjVariant.Count > 0)
                                    {
                                        foreach (var box in jObjVariant)
                                        {
                                            sb.Append(" - Campo: " + box.Key + " ");
                                            sb.Append(" - Motivo: " + ((ArrayList) box.Value)[0].ToString());
                                        }
                                    }
                                }
                            }
                        }

                        //Causas Prováveis aqui
                        var causes = produtoResult["causes"];
                        // The same "causes" value is checked for the list shape; at most one of
                        // the two branches can match a given value.
                        if (causes is ArrayList ListaCausaProv)
                        {
                            if (ListaCausaProv.Count > 0)
                            {
                                sb.Append(" - Causas Provaveis: ");
                                foreach (var caus in ListaCausaProv)
                                {
                                    sb.Append(caus.ToString() + " ");
                                }
                            }
                        }
                        return sb.ToString();
                    }
                    codigo = (int) HttpStatusCode.BadRequest;
                    return exWeb.Message;
                }
            }
        }
    }
}
