/*
 * Loads a general integration configuration into this form's panels, lets the user edit it, and
 * writes it back to the database. On Load, LimparCampos resets every control, and PreencherTela
 * then copies configGeral and its product, order and customer sub-objects into the controls.
 * PreencherTela also binds the Enabled property of dependent controls to the checkbox that heads
 * their section. Buttons are routed by their Tag through Object_Click to child dialogs, whose
 * events hand edited settings back into fields such as configAddPed, configAddCli, configProduto
 * and ListaStatusExtras. Saving runs ValidarCampos over every field, then PopularDados copies the
 * screen into configGeral and refreshes the API access key on the way; the result is serialized to
 * XML and stored through RepositorioFiltro under the platform code.
 */
using System;
using System.Windows.Forms;
using TrayIntegracao.Modelo;
using TrayIntegracao.Modelo.DTO;
using TrayIntegracao.Processador;
using TrayIntegracao.Repositorio;
using TrayIntegracao.Unificada.Utilitarios;
using System.Collections.Generic;

namespace TrayIntegracao.Unificada
{
    public partial class FrmConfiguracoes : Form
    {
        #region [ VARIÁVEIS ]
        /// <summary>
        /// The object being edited and saved. The reference never changes after construction, but
        /// PreencherConfiguracoes and PopularDados overwrite its properties. When the caller
        /// supplied it, those edits land on the caller's instance.
        /// </summary>
        private readonly ConfiguracaoGeral configGeral;
        /// <summary>
        /// Database settings. They are only passed on: to FrmConfigAddPro and FrmEmpresasAdd, and
        /// to RepositorioFiltro when saving.
        /// </summary>
        private readonly Banco configBanco;
        /// <summary>
        /// Working copies taken from configGeral in PreencherTela. They can be null when the stored
        /// configuration lacks that section. PreencherConfiguracoes creates the product and order
        /// copies when they are missing, and child dialog events can replace them.
        /// </summary>
        private ConfiguracaoPedido configPedido;
        private ConfiguracaoProduto configProduto;
        private ConfiguracaoCliente configCliente;
        /// <summary>
        /// Extra order settings, replaced as a whole by FrmConfigAdd_OnAcao. The fill methods write
        /// this reference into ConfigPedido.ConfigAdicionais, so a null here is stored as null.
        /// </summary>
        private ConfiguracoesAdicionais configAddPed;
        /// <summary>
        /// Extra customer settings, replaced by FrmConfigAddCli_OnAcao. Besides being saved into
        /// ConfigCliente.ConfigAdicionais, ValidarCampos checks its TipoCli whenever order or
        /// customer import is on.
        /// </summary>
        private ConfiguracoesAdicionaisCliente configAddCli;
        /// <summary>
        /// Collects validation messages. It is created only in FrmConfiguracoes_Load, and
        /// ValidarCampos clears it first thing, so validation relies on Load having run.
        /// </summary>
        private List<string> Mensagens;
        /// <summary>
        /// Order statuses that follow the first one in the stored semicolon list. It stays null
        /// when no order status was stored and FrmStatusAdd never returned a list. When saving, the
        /// fill methods append it after TxtStatusPed.
        /// </summary>
        private List<string> ListaStatusExtras;
        #endregion

        #region [ CONSTRUTOR ]
        /// <summary>
        /// Starts from a blank ConfiguracaoGeral. InitializeComponent must come first, because
        /// every later method reads the designer's controls.
        /// </summary>
        public FrmConfiguracoes(Banco _confiBanco)
        {
            InitializeComponent();
            configGeral = new ConfiguracaoGeral();
            configBanco = _confiBanco;
        }
        /// <summary>
        /// Chains to the other constructor, which builds the controls and a blank
        /// ConfiguracaoGeral, and then swaps in the caller's object. Assigning a readonly field
        /// twice is allowed inside constructors.
        /// </summary>
        public FrmConfiguracoes(ConfiguracaoGeral _configGeral, Banco _confiBanco)
        : this(_confiBanco)
        {
            configGeral = _configGeral;
        }
        #endregion

        #region [ EVENTOS ]
        /// <summary>
        /// The order of these calls matters. LimparCampos sets defaults first, for example the
        /// combo indexes and unchecked boxes, and PreencherTela then overwrites only what the
        /// stored configuration provides. Anything the stored sections lack keeps the reset value.
        /// </summary>
        private void FrmConfiguracoes_Load(object sender, EventArgs e)
        {
            Mensagens = new List<string>();

            LimparCampos();
            PreencherTela();
        }
        /// <summary>
        /// Copies configGeral into the controls and wires the enable bindings. Any exception, for
        /// example a stored index outside a combo's item range, shows the message and disables
        /// BtnSalvar, so a screen that is only partly filled cannot be saved.
        /// </summary>
        private void PreencherTela()
        {
            try
            {
                // Shows the company as code and name joined by a hyphen; code 7 with name "Loja"
                // displays "7-Loja". Empresa is read without a check, so a null value throws here
                // and ends in the catch below.
                TxtEmpresa.Text = string.Format("{0}-{1}", configGeral.Empresa.Codigo, configGeral.Empresa.Nome);
                TxtPosicao.Text = configGeral.PosicaoTransacao;
                TxtIntervalo.Text = configGeral.Intervalo;
                TxtIdLoja.Text = configGeral.IdLoja;
                TxtUrlApi.Text = configGeral.URLApi;
                TxtCodeAuth.Text = configGeral.CodeAuth;
                ChkIniciarAutomaticamente.Checked = configGeral.IniciarAutomaticamente;
                TxtEmail.Text = configGeral.Emails;

                #region [ Produtos ]

                // Each binding makes a control's Enabled follow another control's Checked.
                // Unchecking Exportar Produtos therefore greys out the product options live, with
                // no event code. WinForms throws if the same property gets a second binding, so
                // this method must run only once per form instance.
                ChkSomentePrincipal.DataBindings.Add("Enabled", ChkExpProdutos, "Checked");
                CbxTipoGarantia.DataBindings.Add("Enabled", ChkExpProdutos, "Checked");
                ChkAtualizarEstoque.DataBindings.Add("Enabled", ChkExpProdutos, "Checked");
                // This is a two-level chain. Somar Estoques follows Atualizar Estoque rather than
                // the section checkbox, and Atualizar Estoque in turn follows Exportar Produtos.
                ChkSomarEstoques.DataBindings.Add("Enabled", ChkAtualizarEstoque, "Checked");
                // Bound to the Enabled property of ChkSomarEstoques, not its Checked property, so
                // the companies button is available exactly when the Somar Estoques box is.
                BtnAddEmpEstoque.DataBindings.Add("Enabled", ChkSomarEstoques, "Enabled");
                ChkAtualizarPrecos.DataBindings.Add("Enabled", ChkExpProdutos, "Checked");
                CbxPreco.DataBindings.Add("Enabled", ChkAtualizarPrecos, "Checked");
                TxtFatorMultiplicador.DataBindings.Add("Enabled", ChkAtualizarPrecos, "Checked");
                ChkAtualizarCusto.DataBindings.Add("Enabled", ChkExpProdutos, "Checked");
                CbxCusto.DataBindings.Add("Enabled", ChkAtualizarCusto, "Checked");
                ChkPromocao.DataBindings.Add("Enabled", ChkExpProdutos, "Checked");
                TxtLista.DataBindings.Add("Enabled", ChkPromocao, "Checked");
                TxtCatPromocao.DataBindings.Add("Enabled", ChkExpProdutos, "Checked");
                ChkIgnorarCodListaPromocao.DataBindings.Add("Enabled", ChkPromocao, "Checked");
                MskValIni.DataBindings.Add("Enabled", ChkPromocao, "Checked");
                MskValFim.DataBindings.Add("Enabled", ChkPromocao, "Checked");
                ChkImagem.DataBindings.Add("Enabled", ChkExpProdutos, "Checked");
                ChkForcarProdutos.DataBindings.Add("Enabled", ChkExpProdutos, "Checked");
                ChkForcarVariacoes.DataBindings.Add("Enabled", ChkExpProdutos, "Checked");
                BtnOpcExtras.DataBindings.Add("Enabled", ChkExpProdutos, "Checked");
                TxtListaPreferencial.DataBindings.Add("Enabled", ChkAtualizarPrecos, "Checked");

                // Set after the bindings exist, so every dependent control immediately reflects
                // the stored section state.
                ChkExpProdutos.Checked = configGeral.ExportarProdutos;

                //CONFIGURAÇÕES DE PRODUTOS
                this.configProduto = configGeral.ConfigProduto;
                // When the product section is missing, the product controls keep LimparCampos'
                // defaults and configProduto stays null. A fill method or a dialog event creates
                // it later.
                if (configGeral.ConfigProduto != null)
                {
                    ChkSomentePrincipal.Checked = this.configProduto.SomenteProdutoPrincipal;
                    // Stored indexes map straight onto the designer items: 0 is Dias and 1 is
                    // Meses.
                    CbxTipoGarantia.SelectedIndex = this.configProduto.TipoDeGarantia;
                    ChkAtualizarEstoque.Checked = this.configProduto.AtualizarEstoque;
                    ChkSomarEstoques.Checked = this.configProduto.SomarEstoque;
                    ChkAtualizarPrecos.Checked = this.configProduto.AtualizarPreco;
                    // Price index 0 is Nenhum, and 1 to 5 are Preço 1 to Preço 5.
                    CbxPreco.SelectedIndex = this.configProduto.PrecoVenda;
                    // N6 uses the current culture with six decimals and group separators. In a
                    // culture with a comma as the decimal mark, 1.5 displays as "1,500000". The
                    // save path parses it back with the same culture.
                    TxtFatorMultiplicador.Text = this.configProduto.AjustePreco.ToString("N6");
                    ChkAtualizarCusto.Checked = this.configProduto.AtualizarCusto;
                    // Cost index 0 is Custo Atual, 1 is Custo Médio and 2 is Últ. Compra.
                    CbxCusto.SelectedIndex = this.configProduto.TipoCusto;
                    ChkPromocao.Checked = this.configProduto.ListaPromocao;
                    TxtLista.Text = this.configProduto.CodLista.ToString();
                    TxtCatPromocao.Text = this.configProduto.IdCategoriaPromocional.ToString();

                    // The stored flag is nullable, and a missing value shows as unchecked.
                    ChkIgnorarCodListaPromocao.Checked =
                        this.configProduto.IgnorarCodListaPromocao.GetValueOrDefault(false);
                    // ToShortDateString follows the current culture, while the mask expects two
                    // digits, two digits and four digits. A blank end date is saved as
                    // DateTime.MaxValue, so on the next load it appears as the last day of year
                    // 9999.
                    MskValIni.Text = this.configProduto.DataValInicial.ToShortDateString();
                    MskValFim.Text = this.configProduto.DataValFinal.ToShortDateString();
                    ChkImagem.Checked = this.configProduto.EnviarImagens;
                    TxtUrlImagens.Text = this.configProduto.UrlImagem;
                    ChkForcarProdutos.Checked = this.configProduto.ForcarAtualizacao;
                    ChkForcarVariacoes.Checked = this.configProduto.ForcarAtualizacaoVariacaoes;
                    TxtListaPreferencial.Text = this.configProduto.ListaPrecoPreferencial.ToString();
                }

                #endregion

                #region [ Pedidos ]

                // Setting Checked fires Object_CheckedChanged, which runs
                // ChecarConfiguracoesPedidos. When true, that handler unchecks ChkClientes, which
                // is still false at this point from LimparCampos.
                ChkPedidos.Checked = configGeral.ImportarPedidos;
                configPedido = configGeral.ConfigPedido;

                TxtStatusPed.DataBindings.Add("Enabled", ChkPedidos, "Checked");
                BtnStatusExtras.DataBindings.Add("Enabled", ChkPedidos, "Checked");
                MskDtPedIni.DataBindings.Add("Enabled", ChkPedidos, "Checked");
                MskDtPedFim.DataBindings.Add("Enabled", ChkPedidos, "Checked");
                CbxTipoPedido.DataBindings.Add("Enabled", ChkPedidos, "Checked");
                TxtCodStatusPedImp.DataBindings.Add("Enabled", ChkPedidos, "Checked");
                TxtCodStatusPedIxvinia.DataBindings.Add("Enabled", ChkPedidos, "Checked");
                TxtCodOperacao.DataBindings.Add("Enabled", ChkPedidos, "Checked");
                BtnConfigAdd.DataBindings.Add("Enabled", ChkPedidos, "Checked");
                ChkExpandirItensComposto.DataBindings.Add("Enabled", ChkPedidos, "Checked");

                //CONFIGURAÇÕES DE PEDIDOS
                if (configPedido != null)
                {
                    // Stays null when there is no stored order section. AbrirConfigAddPed then
                    // opens its dialog with a fresh object.
                    configAddPed = configPedido.ConfigAdicionais;

                    if (!string.IsNullOrEmpty(configPedido.StatusPedido))
                    {
                        // The stored status is a semicolon list. The first entry goes to the text
                        // box and the rest to ListaStatusExtras; "1;5;9" shows "1" and keeps the
                        // extras 5 and 9.
                        string[] st = configPedido.StatusPedido.Split(';');

                        if (st != null && st.Length > 0)
                        {
                            TxtStatusPed.Text = st[0];

                            // A new list is built on each load. A single status such as "1" leaves
                            // it empty, and saving then writes the text box alone.
                            ListaStatusExtras = new List<string>();
                            for (int i = 0; i < st.Length; i++)
                            {
                                if (i > 0)
                                    ListaStatusExtras.Add(st[i]);
                            }
                        }
                        else
                            TxtStatusPed.Text = configPedido.StatusPedido;
                    }
                    MskDtPedIni.Text = configPedido.DataInicial.ToShortDateString();
                    MskDtPedFim.Text = configPedido.DataFinal.ToShortDateString();
                    // Order type index 0 is Pedido, 1 is Cotação and 2 is Pendência.
                    CbxTipoPedido.SelectedIndex = configPedido.TipoPedidoGerado;
                    TxtCodStatusPedImp.Text = configPedido.CodStatusPedImp.ToString();
                    TxtCodStatusPedIxvinia.Text = configPedido.CodStatusPedIxvinia.ToString();
                    TxtCodOperacao.Text = configPedido.CodOperacaoFiscal.ToString();
                    ChkExpandirItensComposto.Checked = configPedido.ExpandirProdutoComposto;
                }

                #endregion

                #region [ Clientes ]

                // The customer date and status fields are enabled only while Importar Clientes is
                // checked.
                MskDtCliIni.DataBindings.Add("Enabled", ChkClientes, "Checked");
                MskDtCliFim.DataBindings.Add("Enabled", ChkClientes, "Checked");
                TxtCliStatusPed.DataBindings.Add("Enabled", ChkClientes, "Checked");
                // Fires ChecarConfiguracoesClientes. If orders were already checked above and the
                // stored customer flag is also true, the user sees the exclusivity message and
                // clients are unchecked again. The screen therefore never shows both import
                // options on.
                ChkClientes.Checked = configGeral.ImportarClientes;
                configCliente = configGeral.ConfigCliente;

                //CONFIGURAÇÕES ADICIONAIS DO CLIENTE
                configAddCli = configCliente?.ConfigAdicionais;

                //CONFIGURAÇÕES DE CLIENTE
                if (configCliente != null)
                {
                    MskDtCliIni.Text = configCliente.DataInicial.ToShortDateString();
                    MskDtCliFim.Text = configCliente.DataFinal.ToShortDateString();
                    TxtCliStatusPed.Text = configCliente.StatusPed;
                }
                // The extra customer options button serves both order and customer import, so it
                // is enabled when either one is checked.
                BtnConfigAddCli.Enabled = ChkPedidos.Checked || ChkClientes.Checked;

                #endregion
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                BtnSalvar.Enabled = false;
            }
        }

        /// <summary>
        /// Método POPULA AS VARIÁVEIS de configuração para efetuar os endpoints de token.
        /// </summary>
        private bool PreencherConfiguracoes()
        {
            #region ConfiguracaoGeral
            configGeral.ExportarProdutos = ChkExpProdutos.Checked;
            configGeral.ImportarPedidos = ChkPedidos.Checked;
            configGeral.ImportarClientes = ChkClientes.Checked;
            configGeral.IdLoja = TxtIdLoja.Text;
            configGeral.URLApi = TxtUrlApi.Text;
            configGeral.CodeAuth = TxtCodeAuth.Text;
            configGeral.Emails = TxtEmail.Text.Trim();
            configGeral.IniciarAutomaticamente = ChkIniciarAutomaticamente.Checked;

            //CHAVE DE ACESSO
            var chaveAcesso = configGeral.ChaveAcesso;

            try
            {
                // Picks how to obtain the key. With no key it generates one. With the access token
                // expired it generates a new key if the refresh token has also expired, and
                // refreshes otherwise. A key whose access token is still valid is left untouched.
                // For example, an access token that expired an hour ago with a refresh token valid
                // until tomorrow leads to AtualizarChaveAcessoAPI.
                if (chaveAcesso == null)
                    chaveAcesso = Geral.GerarChaveAcessoAPI(configGeral);
                else
                {
                    //caso tenha expirado o token.
                    if (chaveAcesso.Date_Expiration_Access_Token <= DateTime.Now)
                    {
                        if (chaveAcesso.Date_Expiration_Refresh_Token <= DateTime.Now)
                            chaveAcesso = Geral.GerarChaveAcessoAPI(configGeral);
                        else
                            chaveAcesso = Geral.AtualizarChaveAcessoAPI(configGeral);
                    }
                }

                // A null result leaves the stored key as it was.
                if (chaveAcesso != null)
                {
                    configGeral.ChaveAcesso = chaveAcesso;
                }
            }
            catch (Exception er1)
            {
                MessageBox.Show("Erro ao gerar Chave de acesso: " + er1.Message);
                // On any failure the previous key is kept, or an empty ChaveAcessoWebAPI stands
                // where there was none. Saving still continues.
                configGeral.ChaveAcesso ??= new ChaveAcessoWebAPI();
            };

            // Position and interval are stored as raw text. Only ValidarCampos requires them to be
            // non-zero integers.
            configGeral.PosicaoTransacao = TxtPosicao.Text;
            configGeral.Intervalo = TxtIntervalo.Text;
            #endregion

            #region ConfiguracaoProduto
            // configProduto may be the same instance as configGeral.ConfigProduto, taken in
            // PreencherTela, so these writes change that stored object in place.
            if (configProduto == null)
                configProduto = new ConfiguracaoProduto();
            // Export type is always forced to Detalhado, whatever was stored.
            configProduto.TipoExportacao = ConfiguracaoProduto.Tipo.Detalhado;
            configProduto.AtualizarEstoque = ChkAtualizarEstoque.Checked;
            configProduto.SomenteProdutoPrincipal = ChkSomentePrincipal.Checked;
            configProduto.SomarEstoque = ChkSomarEstoques.Checked;
            configProduto.AtualizarPreco = ChkAtualizarPrecos.Checked;
            configProduto.AtualizarCusto = ChkAtualizarCusto.Checked;
            configProduto.TipoCusto = CbxCusto.SelectedIndex;
            configProduto.ListaPromocao = ChkPromocao.Checked;
            configProduto.IgnorarCodListaPromocao = ChkIgnorarCodListaPromocao.Checked;

            int tlistaprefencial;
            int tlista;
            decimal tfatormult;

            // A failed TryParse leaves the out value at 0, so "abc" or a blank box is stored as 0
            // with no message.
            int.TryParse(TxtListaPreferencial.Text, out tlistaprefencial);
            int.TryParse(TxtLista.Text, out tlista);
            decimal.TryParse(TxtFatorMultiplicador.Text, out tfatormult);

            configProduto.ListaPrecoPreferencial = tlistaprefencial;
            configProduto.CodLista = tlista;
            configProduto.AjustePreco = tfatormult;

            DateTime dataI;
            DateTime dataF;
            // An empty mask reads "__/__/____" and fails to parse. A blank start date therefore
            // becomes DateTime.MinValue and a blank end date DateTime.MaxValue, which leaves the
            // promotion period unbounded.
            if (!DateTime.TryParse(MskValIni.Text, out dataI))
                dataI = DateTime.MinValue;
            configProduto.DataValInicial = dataI;
            if (!DateTime.TryParse(MskValFim.Text, out dataF))
                dataF = DateTime.MaxValue;
            configProduto.DataValFinal = dataF;

            int tidcatpromo;
            int.TryParse(TxtCatPromocao.Text, out tidcatpromo);
            configProduto.IdCategoriaPromocional = tidcatpromo;

            configProduto.ForcarAtualizacao = ChkForcarProdutos.Checked;
            configProduto.ForcarAtualizacaoVariacaoes = ChkForcarVariacoes.Checked;
            configProduto.PrecoVenda = CbxPreco.SelectedIndex;
            configProduto.EnviarImagens = ChkImagem.Checked;
            // The image URL is kept only while image sending is on; otherwise it is stored as an
            // empty string.
            configProduto.UrlImagem = ChkImagem.Checked ? TxtUrlImagens.Text : string.Empty;
            //limpando status
            if (configGeral.ListaStatusProduto == null)
                configGeral.ListaStatusProduto = new List<string>();
            // The product status list on configGeral is emptied on every fill.
            configGeral.ListaStatusProduto.Clear();
            //empresas
            if (configProduto.Empresas == null)
                configProduto.Empresas = new List<string>();

            // SelectedItem is null when nothing is chosen, and the warranty type then defaults to
            // 0, Dias.
            if (CbxTipoGarantia.SelectedItem != null)
                configProduto.TipoDeGarantia = CbxTipoGarantia.SelectedIndex;
            else
                configProduto.TipoDeGarantia = 0;

            // Links the working object back into configGeral, including one created just above.
            configGeral.ConfigProduto = configProduto;
            #endregion

            #region ConfiguracaoPedido
            //CONFIGURAÇÕES DE PEDIDO
            if (configPedido == null)
                configPedido = new ConfiguracaoPedido();

            // Blank or invalid order dates fall back to the current moment, unlike the promotion
            // dates, which become MinValue and MaxValue.
            DateTime dataPedIni;
            if (!DateTime.TryParse(MskDtPedIni.Text, out dataPedIni))
                dataPedIni = DateTime.Now;
            DateTime dataPedFim;
            if (!DateTime.TryParse(MskDtPedFim.Text, out dataPedFim))
                dataPedFim = DateTime.Now;

            int tCodStatusPedImp;
            if (!int.TryParse(TxtCodStatusPedImp.Text, out tCodStatusPedImp))
                tCodStatusPedImp = 0;

            int tCodStatusPedIxvinia;
            if (!int.TryParse(TxtCodStatusPedIxvinia.Text, out tCodStatusPedIxvinia))
                tCodStatusPedIxvinia = 0;

            int tCodOperFiscal;
            if (!int.TryParse(TxtCodOperacao.Text, out tCodOperFiscal))
                tCodOperFiscal = 0;

            configPedido.DataInicial = dataPedIni;
            configPedido.DataFinal = dataPedFim;
            // Rebuilds the semicolon list. Text "1" with extras 5 and 9 becomes "1;5;9", the
            // reverse of the split in PreencherTela.
            if (ListaStatusExtras != null && ListaStatusExtras.Count > 0)
            {
                string lst = string.Join(";", ListaStatusExtras.ToArray());
                configPedido.StatusPedido = TxtStatusPed.Text + ";" + lst;
            }
            else
            {
                configPedido.StatusPedido = TxtStatusPed.Text;
            }
            configPedido.CodStatusPedImp = tCodStatusPedImp;
            configPedido.ConfigAdicionais = configAddPed;
            configPedido.CodStatusPedIxvinia = tCodStatusPedIxvinia;
            configPedido.TipoPedidoGerado = CbxTipoPedido.SelectedIndex;
            configPedido.CodOperacaoFiscal = tCodOperFiscal;
            configPedido.ExpandirProdutoComposto = ChkExpandirItensComposto.Checked;
            #endregion

            #region [ ConfiguracaoCliente ]

            // Customer dates use the same fallback to the current moment.
            DateTime dataCliIni;
            if (!DateTime.TryParse(MskDtCliIni.Text, out dataCliIni))
                dataCliIni = DateTime.Now;
            DateTime dataCliFim;
            if (!DateTime.TryParse(MskDtCliFim.Text, out dataCliFim))
                dataCliFim = DateTime.Now;

            // Unlike the product and order sections, the customer section is not created here, so
            // configCliente must already exist.
            configCliente.DataInicial = dataCliIni;
            configCliente.DataFinal = dataCliFim;
            configCliente.StatusPed = TxtCliStatusPed.Text;
            configCliente.ConfigAdicionais = configAddCli;

            #endregion

            return true;
        }

        /// <summary>
        /// Dispatches by the button's Tag string. Senders that are not buttons, and tags not
        /// listed, fall through with no action. Renaming a Tag in the designer therefore silently
        /// disconnects a button.
        /// </summary>
        private void Object_Click(object sender, EventArgs e)
        {
            Button button = sender as Button;

            if (button != null)
            {
                if (button.Tag != null)
                {
                    switch (button.Tag.ToString())
                    {
                        case "ConfigAddPed":
                            AbrirConfigAddPed();
                            break;

                        case "OpcExtras":
                            AbrirConfigAddPro();
                            break;

                        case "AddEmpEstoque":
                            AbrirEmpresasEstoque();
                            break;

                        case "ConfigAddCli":
                            AbrirConfigAddCli();
                            break;

                        case "StatusExtras":
                            AbrirStatusAdicionais();
                            break;

                        case "Salvar":
                            SalvarConfiguracoes();
                            break;

                        case "Fechar":
                            FecharTela();
                            break;

                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// TRIGGERS 
        /// </summary>
        private void Object_CheckedChanged(object sender, EventArgs e)
        {
            // Only ChkPedidos and ChkClientes are wired here. The handler also fires on
            // programmatic changes, such as those in LimparCampos and PreencherTela.
            CheckBox checkbox = sender as CheckBox;

            if (checkbox != null)
            {
                if (checkbox.Tag != null)
                {
                    switch (checkbox.Tag.ToString())
                    {
                        case "Clientes":
                            ChecarConfiguracoesClientes();
                            break;
                        case "Pedidos":
                            ChecarConfiguracoesPedidos();
                            break;
                    }
                }
            }
        }

        private void LimparCampos()
        {
            // Resets every editable control. This covers the read-only company box too, which
            // PreencherTela then refills.
            TxtEmpresa.Clear();
            TxtPosicao.Clear();
            TxtIntervalo.Clear();
            TxtIdLoja.Clear();
            TxtUrlApi.Clear();
            TxtCodeAuth.Clear();
            TxtEmail.Clear();
            ChkIniciarAutomaticamente.Checked = false;
            #region [ Produtos ]
            ChkExpProdutos.Checked = false;
            ChkSomentePrincipal.Checked = false;
            // Setting index 0 relies on the designer having filled the combo items. An empty combo
            // would throw here.
            CbxTipoGarantia.SelectedIndex = 0;
            ChkAtualizarEstoque.Checked = false;
            ChkSomarEstoques.Checked = false;
            ChkAtualizarPrecos.Checked = false;
            CbxPreco.SelectedIndex = 0;
            TxtListaPreferencial.Clear();
            TxtFatorMultiplicador.Clear();
            ChkAtualizarCusto.Checked = false;
            CbxCusto.SelectedIndex = 0;
            ChkPromocao.Checked = false;
            TxtLista.Clear();
            TxtCatPromocao.Clear();
            ChkIgnorarCodListaPromocao.Checked = false;
            MskValIni.Clear();
            MskValFim.Clear();
            ChkImagem.Checked = false;
            TxtUrlImagens.Clear();
            ChkForcarProdutos.Checked = false;
            ChkForcarVariacoes.Checked = false;
            #endregion

            #region [ Pedidos ]
            // Unchecking fires ChecarConfiguracoesPedidos, which only recalculates whether the
            // customer options button is enabled.
            ChkPedidos.Checked = false;
            TxtStatusPed.Clear();
            MskDtPedIni.Clear();
            MskDtPedFim.Clear();
            TxtCodStatusPedImp.Clear();
            TxtCodStatusPedIxvinia.Clear();
            // The order type default is index 1, Cotação, unlike the other combos, which reset to
            // 0.
            CbxTipoPedido.SelectedIndex = 1;
            TxtCodOperacao.Clear();
            ChkExpandirItensComposto.Checked = false;
            #endregion

            #region [ Clientes ]
            ChkClientes.Checked = false;
            MskDtCliIni.Clear();
            MskDtCliFim.Clear();
            TxtCliStatusPed.Clear();
            #endregion
        }

        private void AbrirConfigAddPed()
        {
            //se a variável  de configuração pedido for null entao chama o método PreencherConfiguracoes(); 
            //para criar o objeto
            if (configAddPed == null)
            {
                // PreencherConfiguracoes does not assign configAddPed, so in this path the dialog
                // still receives a fresh ConfiguracoesAdicionais through the ?? below.
                if (!PreencherConfiguracoes())
                    return;
            }

            FrmConfigAddPed frmConfigAddPed = new FrmConfigAddPed();
            // The handler is attached before the modal ShowDialog and detached after it returns.
            // Only actions raised while the dialog is open update configAddPed.
            frmConfigAddPed.OnAcao += FrmConfigAdd_OnAcao;
            frmConfigAddPed.SetarConfigAdd(configAddPed ?? new ConfiguracoesAdicionais());
            frmConfigAddPed.Location = Utils.PosicionarTela(this, frmConfigAddPed, PosicaoEnum.Centralizada);
            frmConfigAddPed.ShowDialog();

            frmConfigAddPed.OnAcao -= FrmConfigAdd_OnAcao;

        }

        private void FrmConfigAdd_OnAcao(ConfiguracoesAdicionais _configAddPed)
        {
            // Replaces the reference only. Nothing reaches configGeral until the next fill method
            // runs.
            configAddPed = _configAddPed;
        }

        private void AbrirConfigAddPro()
        {
            // PreencherConfiguracoes always creates configProduto when it completes, so the dialog
            // never receives null.
            if (configProduto == null)
            {
                if (!PreencherConfiguracoes())
                    return;
            }

            FrmConfigAddPro frmConfigAddPro = new FrmConfigAddPro(configBanco, configProduto);
            frmConfigAddPro.OnOpcoes += FrmConfigAddPro_OnAcao;
            frmConfigAddPro.Location = Utils.PosicionarTela(this, frmConfigAddPro, PosicaoEnum.Centralizada);
            frmConfigAddPro.ShowDialog();

            frmConfigAddPro.OnOpcoes -= FrmConfigAddPro_OnAcao;
        }

        private void FrmConfigAddPro_OnAcao(ConfiguracaoProduto _configPro)
        {
            if (configProduto == null)
                configProduto = new ConfiguracaoProduto();

            // Copies just the extra option flags onto the working product config, and leaves every
            // other field alone. Nullable flags that come back without a value are stored as
            // false.
            configProduto.UsarNumFabricanteComoModelo = _configPro.UsarNumFabricanteComoModelo;
            configProduto.IgnorarCodigoBarrasPrincipal = _configPro.IgnorarCodigoBarrasPrincipal;
            configProduto.ConsiderarReservaEntrada = _configPro.ConsiderarReservaEntrada;
            configProduto.NaoEnviarDescricaoDetalhada = _configPro.NaoEnviarDescricaoDetalhada.GetValueOrDefault(false);
            configProduto.NaoEnviarMedidasDoProduto = _configPro.NaoEnviarMedidasDoProduto.GetValueOrDefault(false);
            configProduto.AssumirPrecoPromocionalComoPrincipalSeValido = _configPro.AssumirPrecoPromocionalComoPrincipalSeValido.GetValueOrDefault(false);
            configProduto.ConverterEstoquePrecoPorEmbVenda = _configPro.ConverterEstoquePrecoPorEmbVenda.GetValueOrDefault(false);
        }

        private void AbrirEmpresasEstoque()
        {
            if (configGeral == null)
            {
                if (!PreencherConfiguracoes())
                    return;
            }

            // The dialog receives the whole configGeral plus the database. The chosen companies
            // come back through OnEmpresas.
            FrmEmpresasAdd frmEmpresasAdd = new FrmEmpresasAdd(configBanco, configGeral);
            frmEmpresasAdd.OnEmpresas += FrmEmpresasAdd_OnAcao;
            frmEmpresasAdd.Location = Utils.PosicionarTela(this, frmEmpresasAdd, PosicaoEnum.Centralizada);
            frmEmpresasAdd.ShowDialog();

            frmEmpresasAdd.OnEmpresas -= FrmEmpresasAdd_OnAcao;
        }

        private void FrmEmpresasAdd_OnAcao(List<string> empresas)
        {
            if (configProduto == null)
                configProduto = new ConfiguracaoProduto();

            // Replaces the company list on the working config. PopularDados uses configProduto
            // only when configGeral.ConfigProduto is null; otherwise this change is saved only if
            // both fields refer to the same instance.
            configProduto.Empresas = empresas;
        }

        private void AbrirConfigAddCli()
        {
            if (configGeral == null)
            {
                if (!PreencherConfiguracoes())
                    return;
            }

            FrmconfigAddCli frmconfigAddCli = new FrmconfigAddCli();
            // Passes the current extra customer settings, which may be null when none were stored
            // or chosen.
            frmconfigAddCli.SetarConfiguracoes(configAddCli);
            frmconfigAddCli.OnAcao += FrmConfigAddCli_OnAcao;
            frmconfigAddCli.Location = Utils.PosicionarTela(this, frmconfigAddCli, PosicaoEnum.Centralizada);
            frmconfigAddCli.ShowDialog();

            frmconfigAddCli.OnAcao -= FrmConfigAddCli_OnAcao;
        }

        private void FrmConfigAddCli_OnAcao(ConfiguracoesAdicionaisCliente _configAddCli)
        {
            configAddCli = _configAddCli;
        }

        private void AbrirStatusAdicionais()
        {
            if (configGeral == null)
            {
                if (!PreencherConfiguracoes())
                    return;
            }

            FrmStatusAdd frmOpcoes = new FrmStatusAdd();
            // Passes the current extra statuses, which may be null when no order status was
            // stored.
            frmOpcoes.SetarStatus(ListaStatusExtras);
            frmOpcoes.OnAcao += FrmStatusAdd_OnAcao;
            frmOpcoes.Location = Utils.PosicionarTela(this, frmOpcoes, PosicaoEnum.Centralizada);
            frmOpcoes.ShowDialog();

            frmOpcoes.OnAcao -= FrmStatusAdd_OnAcao;
        }

        private void FrmStatusAdd_OnAcao(List<string> StatusAdicionais)
        {
            // The returned list is joined after TxtStatusPed the next time a fill method runs.
            ListaStatusExtras = StatusAdicionais;
        }

        private void ChecarConfiguracoesClientes()
        {
            // Order import and direct customer import exclude each other. Checking clients while
            // orders are on shows the message and reverts the box.
            if (ChkClientes.Checked)
            {
                if (ChkPedidos.Checked)
                {
                    MessageBox.Show("Para importar clientes diretamente, desmarque a opção Importar Pedidos",
                        "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    // This re-enters this method through CheckedChanged with the box unchecked,
                    // and that pass updates the button. The return then skips a second update.
                    ChkClientes.Checked = false;
                    return;
                }
            }

            BtnConfigAddCli.Enabled = ChkClientes.Checked || ChkPedidos.Checked;
        }

        private void ChecarConfiguracoesPedidos()
        {
            // Checking orders silently unchecks clients, which re-enters
            // ChecarConfiguracoesClientes.
            if (ChkPedidos.Checked)
                ChkClientes.Checked = false;

            BtnConfigAddCli.Enabled = ChkPedidos.Checked || ChkClientes.Checked;
        }

        private bool ValidarCampos(string campo)
        {
            // An empty campo validates every field; a control name validates only that control.
            // Each failure sets the ErrorProvider icon and appends its text to Mensagens. The
            // method returns true only when no message was added.
            Mensagens.Clear();

            #region [ Ixvinia ]

            int tPosicao;
            if (campo.Equals(TxtPosicao.Name) || string.IsNullOrEmpty(campo))
            {
                // Zero is rejected as well as non-numbers, so "0" and "x" fail while "5" passes.
                if (!int.TryParse(TxtPosicao.Text, out tPosicao) || tPosicao == 0)
                {
                    ProviderError.SetError(TxtPosicao, "Informe um valor válido para a Posição");
                    Mensagens.Add(ProviderError.GetError(TxtPosicao));
                }
            }

            int tIntervalo;
            if (campo.Equals(TxtIntervalo.Name) || string.IsNullOrEmpty(campo))
            {
                if (!int.TryParse(TxtIntervalo.Text, out tIntervalo) || tIntervalo == 0)
                {
                    ProviderError.SetError(TxtIntervalo, "Informe um valor válido para o intervalo");
                    Mensagens.Add(ProviderError.GetError(TxtIntervalo));
                }
            }

            #endregion

            #region [ Loja ]

            int tIdLoja;
            if (campo.Equals(TxtIdLoja.Name) || string.IsNullOrEmpty(campo))
            {
                if (!int.TryParse(TxtIdLoja.Text, out tIdLoja) || tIdLoja == 0)
                {
                    ProviderError.SetError(TxtIdLoja, "Informe um código valido para a Loja");
                    Mensagens.Add(ProviderError.GetError(TxtIdLoja));
                }
            }
            if (campo.Equals(TxtUrlApi.Name) || string.IsNullOrEmpty(campo))
            {
                // IsNullOrWhiteSpace already covers the empty case. Blank and space-only text both
                // fail.
                if (string.IsNullOrEmpty(TxtUrlApi.Text) || string.IsNullOrWhiteSpace(TxtUrlApi.Text))
                {
                    ProviderError.SetError(TxtUrlApi, "Informe a URL para comunicação com a API");
                    Mensagens.Add(ProviderError.GetError(TxtUrlApi));
                }
            }
            if (campo.Equals(TxtCodeAuth.Name) || string.IsNullOrEmpty(campo))
            {
                if (string.IsNullOrEmpty(TxtCodeAuth.Text) || string.IsNullOrWhiteSpace(TxtCodeAuth.Text))
                {
                    ProviderError.SetError(TxtCodeAuth, "Informe o Código de Autenticação da API");
                    Mensagens.Add(ProviderError.GetError(TxtCodeAuth));
                }
            }
            if (campo.Equals(TxtEmail.Name) || string.IsNullOrEmpty(campo))
            {
                if (!string.IsNullOrEmpty(TxtEmail.Text) && !string.IsNullOrWhiteSpace(TxtEmail.Text))
                {
                    string[] emails = TxtEmail.Text.Split(',');
                    foreach (string email in emails)
                    {
                        if (!Utils.ValidarEmail(email))
                        {
                            ProviderError.SetError(TxtEmail, "Endereço de email " + email + " é inválido");
                            Mensagens.Add(ProviderError.GetError(TxtEmail));
                        }
                    }
                }
            }
            #endregion

            #region [ Produtos ]
            // Product fields are checked only when Exportar Produtos is on.
            if (ChkExpProdutos.Checked)
            {
                int tLista;
                decimal tFatorMult;
                DateTime tValidade;
                if (campo.Equals(TxtListaPreferencial.Name) || string.IsNullOrEmpty(campo))
                {
                    if (!int.TryParse(TxtListaPreferencial.Text, out tLista))
                    {
                        ProviderError.SetError(TxtListaPreferencial, "Código da Lista de Preço Preferencial inválido!");
                        Mensagens.Add(ProviderError.GetError(TxtListaPreferencial));
                    }
                }
                if (campo.Equals(TxtFatorMultiplicador.Name) || string.IsNullOrEmpty(campo))
                {
                    // A blank factor is written back into the box as "0" before parsing, so
                    // validation can change the screen, and a blank value passes.
                    if (string.IsNullOrEmpty(TxtFatorMultiplicador.Text) ||
                        string.IsNullOrWhiteSpace(TxtFatorMultiplicador.Text))
                        TxtFatorMultiplicador.Text = "0";

                    if (!decimal.TryParse(TxtFatorMultiplicador.Text, out tFatorMult))
                    {
                        ProviderError.SetError(TxtFatorMultiplicador, "Fator Multiplicador de Preços inválido!");
                        Mensagens.Add(ProviderError.GetError(TxtFatorMultiplicador));
                    }
                }
                // The promotion list and validity dates are checked only while Lista Promoção is
                // on.
                if (ChkPromocao.Checked)
                {
                    if (campo.Equals(TxtLista.Name) || string.IsNullOrEmpty(campo))
                    {
                        if (!int.TryParse(TxtLista.Text, out tLista))
                        {
                            ProviderError.SetError(TxtLista, "Código da Lista de Promação inválido!");
                            Mensagens.Add(ProviderError.GetError(TxtLista));
                        }
                    }
                    if (campo.Equals(MskValIni.Name) || string.IsNullOrEmpty(campo))
                    {
                        // MaskCompleted is false while any digit position is empty. A complete
                        // mask can still fail TryParse, for example with a day of 32.
                        if (MskValIni.MaskCompleted == false)
                        {
                            ProviderError.SetError(MskValIni, "Data Validade Inicial da Promoção inválida!");
                            Mensagens.Add(ProviderError.GetError(MskValIni));
                        }
                        else
                        {
                            if (!DateTime.TryParse(MskValIni.Text, out tValidade))
                            {
                                ProviderError.SetError(MskValIni, "Data Validade Inicial da Promoção inválida!");
                                Mensagens.Add(ProviderError.GetError(MskValIni));
                            }
                        }
                    }
                    if (campo.Equals(MskValFim.Name) || string.IsNullOrEmpty(campo))
                    {
                        if (MskValFim.MaskCompleted == false)
                        {
                            ProviderError.SetError(MskValFim, "Data Validade Final da Promoção inválida!");
                            Mensagens.Add(ProviderError.GetError(MskValFim));
                        }
                        else
                        {
                            if (!DateTime.TryParse(MskValFim.Text, out tValidade))
                            {
                                ProviderError.SetError(MskValFim, "Data Validade Final da Promoção inválida!");
                                Mensagens.Add(ProviderError.GetError(MskValFim));
                            }
                        }
                    }
                }
                if (campo.Equals(TxtCatPromocao.Name) || string.IsNullOrEmpty(campo))
                {
                    if (!int.TryParse(TxtCatPromocao.Text, out tLista))
                    {
                        ProviderError.SetError(TxtCatPromocao, "Categoria Promocional inválida!");
                        Mensagens.Add(ProviderError.GetError(TxtCatPromocao));
                    }
                }
                if (ChkImagem.Checked)
                {
                    if (campo.Equals(TxtUrlImagens.Name) || string.IsNullOrEmpty(campo))
                    {
                        if (string.IsNullOrEmpty(TxtUrlImagens.Text) || string.IsNullOrWhiteSpace(TxtUrlImagens.Text))
                        {
                            ProviderError.SetError(TxtUrlImagens, "Informe a URL das imagens dos produtos");
                            Mensagens.Add(ProviderError.GetError(TxtUrlImagens));
                        }
                    }
                }
            }

            #endregion

            #region [ Pedidos ]

            if (ChkPedidos.Checked)
            {
                if (campo.Equals(TxtStatusPed.Name) || string.IsNullOrEmpty(campo))
                {
                    if (string.IsNullOrEmpty(TxtStatusPed.Text) || string.IsNullOrWhiteSpace(TxtStatusPed.Text))
                    {
                        ProviderError.SetError(TxtStatusPed, "Informe o Status do Pedido a importar da loja virtual!");
                        Mensagens.Add(ProviderError.GetError(TxtStatusPed));
                    }
                }
                if (string.IsNullOrEmpty(MskDtPedIni.Name) || string.IsNullOrEmpty(campo))
                {
                    // An untouched mask is accepted, because the save path then substitutes the
                    // current moment. A partly typed date fails.
                    if (!MskDtPedIni.Text.Equals("__/__/____"))
                    {
                        if (MskDtPedIni.MaskCompleted == false)
                        {
                            ProviderError.SetError(MskDtPedIni, "Data Inicial do Pedido inválida!");
                            Mensagens.Add(ProviderError.GetError(MskDtPedIni));
                        }
                        else
                        {
                            DateTime tData;
                            if (!DateTime.TryParse(MskDtPedIni.Text, out tData))
                            {
                                ProviderError.SetError(MskDtPedIni, "Data Inicial do Pedido inválida!");
                                Mensagens.Add(ProviderError.GetError(MskDtPedIni));
                            }
                        }
                    }
                }
                if (string.IsNullOrEmpty(MskDtPedFim.Name) || string.IsNullOrEmpty(campo))
                {
                    if (!MskDtPedFim.Text.Equals("__/__/____"))
                    {
                        if (MskDtPedFim.MaskCompleted == false)
                        {
                            ProviderError.SetError(MskDtPedFim, "Data Final do Pedido inválida!");
                            Mensagens.Add(ProviderError.GetError(MskDtPedFim));
                        }
                        else
                        {
                            DateTime tData;
                            if (!DateTime.TryParse(MskDtPedFim.Text, out tData))
                            {
                                ProviderError.SetError(MskDtPedFim, "Data Final do Pedido inválida!");
                                Mensagens.Add(ProviderError.GetError(MskDtPedFim));
                            }
                        }
                    }
                }
                if (campo.Equals(TxtCodStatusPedImp.Name) || string.IsNullOrEmpty(campo))
                {
                    // A blank code becomes "0", which parses and passes.
                    if (string.IsNullOrEmpty(TxtCodStatusPedImp.Text) || string.IsNullOrWhiteSpace(TxtCodStatusPedImp.Text))
                        TxtCodStatusPedImp.Text = "0";

                    int tCod;
                    if (!int.TryParse(TxtCodStatusPedImp.Text, out tCod))
                    {
                        ProviderError.SetError(TxtCodStatusPedImp, "Código Status Pedido Importado inválido!");
                        Mensagens.Add(ProviderError.GetError(TxtCodStatusPedImp));
                    }
                }
                if (campo.Equals(TxtCodStatusPedIxvinia.Name) || string.IsNullOrEmpty(campo))
                {
                    if (string.IsNullOrEmpty(TxtCodStatusPedIxvinia.Text) || string.IsNullOrWhiteSpace(TxtCodStatusPedIxvinia.Text))
                        TxtCodStatusPedIxvinia.Text = "0";

                    int tCod;
                    if (!int.TryParse(TxtCodStatusPedIxvinia.Text, out tCod))
                    {
                        ProviderError.SetError(TxtCodStatusPedIxvinia, "Código Status Pedido Gerado inválido!");
                        Mensagens.Add(ProviderError.GetError(TxtCodStatusPedIxvinia));
                    }

                    // The generated-status code must be positive, so a blank box, already turned
                    // into "0", fails here.
                    if (tCod <= 0)
                    {
                        ProviderError.SetError(TxtCodStatusPedIxvinia, "Código Status Pedido Gerado inválido!");
                        Mensagens.Add(ProviderError.GetError(TxtCodStatusPedIxvinia));
                    }
                }
                if (campo.Equals(TxtCodOperacao.Name) || string.IsNullOrEmpty(campo))
                {
                    if (string.IsNullOrEmpty(TxtCodOperacao.Text) || string.IsNullOrWhiteSpace(TxtCodOperacao.Text))
                        TxtCodOperacao.Text = "0";

                    int tOper;
                    if (!int.TryParse(TxtCodOperacao.Text, out tOper))
                    {
                        ProviderError.SetError(TxtCodOperacao, "Código Operação Fiscal Inválido!");
                        Mensagens.Add(ProviderError.GetError(TxtCodOperacao));
                    }

                    // The operation code must be non-zero. A blank box, turned into "0" above,
                    // fails with the request to provide it.
                    if (tOper == 0)
                    {
                        ProviderError.SetError(TxtCodOperacao, "Informe o Código da Operação Fiscal do Pedido!");
                        Mensagens.Add(ProviderError.GetError(TxtCodOperacao));
                    }
                }
            }
            #endregion

            #region [ Clientes ]

            // Customer date and status checks run only while Importar Clientes is on.
            if (ChkClientes.Checked)
            {
                if (string.IsNullOrEmpty(MskDtCliIni.Name) || string.IsNullOrEmpty(campo))
                {
                    if (!MskDtCliIni.Text.Equals("__/__/____"))
                    {
                        if (MskDtCliIni.MaskCompleted == false)
                        {
                            ProviderError.SetError(MskDtCliIni, "Data Inicial do Pedido pelo cliente inválida!");
                            Mensagens.Add(ProviderError.GetError(MskDtCliIni));
                        }
                        else
                        {
                            DateTime tData;
                            if (!DateTime.TryParse(MskDtCliIni.Text, out tData))
                            {
                                ProviderError.SetError(MskDtCliIni, "Data Inicial do Pedido pelo cliente inválida!");
                                Mensagens.Add(ProviderError.GetError(MskDtCliIni));
                            }
                        }
                    }
                }
                if (string.IsNullOrEmpty(MskDtCliFim.Name) || string.IsNullOrEmpty(campo))
                {
                    if (!MskDtCliFim.Text.Equals("__/__/____"))
                    {
                        if (MskDtCliFim.MaskCompleted == false)
                        {
                            ProviderError.SetError(MskDtCliFim, "Data Final do Pedido pelo cliente inválida!");
                            Mensagens.Add(ProviderError.GetError(MskDtCliFim));
                        }
                        else
                        {
                            DateTime tData;
                            if (!DateTime.TryParse(MskDtCliFim.Text, out tData))
                            {
                                ProviderError.SetError(MskDtCliFim, "Data Final do Pedido pelo cliente inválida!");
                                Mensagens.Add(ProviderError.GetError(MskDtCliFim));
                            }
                        }
                    }
                }
                if (campo.Equals(TxtCliStatusPed.Name) || string.IsNullOrEmpty(campo))
                {
                    if (string.IsNullOrEmpty(TxtCliStatusPed.Text) || string.IsNullOrWhiteSpace(TxtCliStatusPed.Text))
                    {
                        ProviderError.SetError(TxtCliStatusPed, "Informe o Status do Pedido a importar pelo cliente da loja virtual!");
                        Mensagens.Add(ProviderError.GetError(TxtCliStatusPed));
                    }
                }
            }

            if (ChkPedidos.Checked || ChkClientes.Checked)
            {
                if (string.IsNullOrEmpty(campo))
                {
                    // A full validation with order or customer import on requires extra customer
                    // settings with a TipoCli of uppercase A–Z letters only. "PF" passes, while
                    // "pf", "P1" or blank fail. The user therefore has to open Mais Opções before
                    // the first such save.
                    if (configAddCli == null || configAddCli.TipoCli == null ||
                        !System.Text.RegularExpressions.Regex.IsMatch(configAddCli.TipoCli, "^[A-Z]+$"))
                        Mensagens.Add("Tipo de Entidade inválido. Não pode ficar em branco e só são permitidas letras!");
                }
            }

            #endregion

            return (Mensagens.Count == 0);
        }

        /// <summary>
        /// This copies the screen straight into configGeral's sub-objects for saving. It expects
        /// ConfigCliente to be set, and creates ConfigProduto and ConfigPedido when they are
        /// missing.
        /// </summary>
        private bool PopularDados()
        {
            #region ConfiguracaoGeral
            configGeral.ExportarProdutos = ChkExpProdutos.Checked;
            configGeral.ImportarPedidos = ChkPedidos.Checked;
            configGeral.ImportarClientes = ChkClientes.Checked;
            configGeral.IdLoja = TxtIdLoja.Text;
            configGeral.URLApi = TxtUrlApi.Text;
            configGeral.CodeAuth = TxtCodeAuth.Text;
            configGeral.Emails = TxtEmail.Text.Trim();
            configGeral.IniciarAutomaticamente = ChkIniciarAutomaticamente.Checked;


            //CHAVE DE ACESSO
            var chaveAcesso = configGeral.ChaveAcesso;

            // Uses the same key rule as PreencherConfiguracoes: generate when there is no key or
            // both tokens have expired, and refresh when only the access token has expired.
            try
            {
                if (chaveAcesso == null)
                    chaveAcesso = Geral.GerarChaveAcessoAPI(configGeral);
                else
                {
                    //caso tenha expirado o token.
                    if (chaveAcesso.Date_Expiration_Access_Token <= DateTime.Now)
                    {
                        if (chaveAcesso.Date_Expiration_Refresh_Token <= DateTime.Now)
                            chaveAcesso = Geral.GerarChaveAcessoAPI(configGeral);
                        else
                            chaveAcesso = Geral.AtualizarChaveAcessoAPI(configGeral);
                    }
                }

                if (chaveAcesso != null)
                {
                    configGeral.ChaveAcesso = chaveAcesso;
                }
            }
            catch (Exception er1)
            {
                // The stored key is kept here as well; an empty ChaveAcessoWebAPI stands only
                // where there was none.
                MessageBox.Show("Erro ao gerar Chave de Acesso da API: " + er1.Message);
                configGeral.ChaveAcesso ??= new ChaveAcessoWebAPI();
            };

            // Stored as raw text. ValidarCampos has already required non-zero integers before this
            // runs from SalvarConfiguracoes.
            configGeral.PosicaoTransacao = TxtPosicao.Text;
            configGeral.Intervalo = TxtIntervalo.Text;
            #endregion

            #region ConfiguracaoProduto

            // Keeps the stored product section when present. Otherwise it adopts the working
            // configProduto, with any options or companies chosen in dialogs, or a new object.
            if (configGeral.ConfigProduto == null)
                configGeral.ConfigProduto = configProduto ?? new ConfiguracaoProduto();

            configGeral.ConfigProduto.TipoExportacao = ConfiguracaoProduto.Tipo.Detalhado;
            configGeral.ConfigProduto.AtualizarEstoque = ChkAtualizarEstoque.Checked;
            configGeral.ConfigProduto.SomenteProdutoPrincipal = ChkSomentePrincipal.Checked;
            configGeral.ConfigProduto.SomarEstoque = ChkSomarEstoques.Checked;
            configGeral.ConfigProduto.AtualizarPreco = ChkAtualizarPrecos.Checked;
            configGeral.ConfigProduto.AtualizarCusto = ChkAtualizarCusto.Checked;
            configGeral.ConfigProduto.TipoCusto = CbxCusto.SelectedIndex;
            configGeral.ConfigProduto.ListaPromocao = ChkPromocao.Checked;
            configGeral.ConfigProduto.IgnorarCodListaPromocao = ChkIgnorarCodListaPromocao.Checked;

            int tlistaprefencial;
            int tlista;
            decimal tfatormult;

            // Failed parses store 0, although ValidarCampos has already rejected non-numeric list
            // codes when exporting products.
            int.TryParse(TxtListaPreferencial.Text, out tlistaprefencial);
            configGeral.ConfigProduto.ListaPrecoPreferencial = tlistaprefencial;
            int.TryParse(TxtLista.Text, out tlista);
            configGeral.ConfigProduto.CodLista = tlista;
            decimal.TryParse(TxtFatorMultiplicador.Text, out tfatormult);
            configGeral.ConfigProduto.AjustePreco = tfatormult;
            DateTime dataI;
            // Blank promotion dates become MinValue and MaxValue, which leaves the period
            // unbounded.
            if (!DateTime.TryParse(MskValIni.Text, out dataI))
                dataI = DateTime.MinValue;
            configGeral.ConfigProduto.DataValInicial = dataI;
            DateTime dataF;
            if (!DateTime.TryParse(MskValFim.Text, out dataF))
                dataF = DateTime.MaxValue;
            configGeral.ConfigProduto.DataValFinal = dataF;
            int tidcatpromo;
            int.TryParse(TxtCatPromocao.Text, out tidcatpromo);
            configGeral.ConfigProduto.IdCategoriaPromocional = tidcatpromo;

            configGeral.ConfigProduto.ForcarAtualizacao = ChkForcarProdutos.Checked;
            configGeral.ConfigProduto.ForcarAtualizacaoVariacaoes = ChkForcarVariacoes.Checked;
            configGeral.ConfigProduto.PrecoVenda = CbxPreco.SelectedIndex;
            configGeral.ConfigProduto.EnviarImagens = ChkImagem.Checked;
            configGeral.ConfigProduto.UrlImagem = ChkImagem.Checked ? TxtUrlImagens.Text : string.Empty;
            //limpando status
            if (configGeral.ListaStatusProduto == null)
                configGeral.ListaStatusProduto = new List<string>();
            // The product status list is emptied on every save.
            configGeral.ListaStatusProduto.Clear();
            //empresas
            if (configGeral.ConfigProduto.Empresas == null)
                configGeral.ConfigProduto.Empresas = new List<string>();

            if (CbxTipoGarantia.SelectedItem != null)
                configGeral.ConfigProduto.TipoDeGarantia = CbxTipoGarantia.SelectedIndex;
            else
                configGeral.ConfigProduto.TipoDeGarantia = 0;

            #endregion

            #region ConfiguracaoPedido

            //CONFIGURAÇÕES DE PEDIDO
            if (configGeral.ConfigPedido == null)
                configGeral.ConfigPedido = new ConfiguracaoPedido();

            DateTime dataPedIni;
            // Blank order dates, which validation accepts, are stored as the current moment.
            if (!DateTime.TryParse(MskDtPedIni.Text, out dataPedIni))
                dataPedIni = DateTime.Now;
            DateTime dataPedFim;
            if (!DateTime.TryParse(MskDtPedFim.Text, out dataPedFim))
                dataPedFim = DateTime.Now;

            int tCodStatusPedImp;
            if (!int.TryParse(TxtCodStatusPedImp.Text, out tCodStatusPedImp))
                tCodStatusPedImp = 0;

            int tCodStatusPedIxvinia;
            if (!int.TryParse(TxtCodStatusPedIxvinia.Text, out tCodStatusPedIxvinia))
                tCodStatusPedIxvinia = 0;

            int tCodOperFiscal;
            if (!int.TryParse(TxtCodOperacao.Text, out tCodOperFiscal))
                tCodOperFiscal = 0;

            configGeral.ConfigPedido.DataInicial = dataPedIni;
            configGeral.ConfigPedido.DataFinal = dataPedFim;
            // Joins the extras after the main status, so "1" with extras 5 and 9 is stored as
            // "1;5;9".
            if (ListaStatusExtras != null && ListaStatusExtras.Count > 0)
            {
                string lst = string.Join(";", ListaStatusExtras.ToArray());
                configGeral.ConfigPedido.StatusPedido = TxtStatusPed.Text + ";" + lst;
            }
            else
            {
                configGeral.ConfigPedido.StatusPedido = TxtStatusPed.Text;
            }
            configGeral.ConfigPedido.CodStatusPedImp = tCodStatusPedImp;
            // Stores null when no extra order settings were stored or chosen.
            configGeral.ConfigPedido.ConfigAdicionais = configAddPed;
            configGeral.ConfigPedido.CodStatusPedIxvinia = tCodStatusPedIxvinia;
            configGeral.ConfigPedido.TipoPedidoGerado = CbxTipoPedido.SelectedIndex;
            configGeral.ConfigPedido.CodOperacaoFiscal = tCodOperFiscal;
            configGeral.ConfigPedido.ExpandirProdutoComposto = ChkExpandirItensComposto.Checked;
            #endregion

            #region [ ConfiguracaoCliente ]

            DateTime dataCliIni;
            if (!DateTime.TryParse(MskDtCliIni.Text, out dataCliIni))
                dataCliIni = DateTime.Now;
            DateTime dataCliFim;
            if (!DateTime.TryParse(MskDtCliFim.Text, out dataCliFim))
                dataCliFim = DateTime.Now;

            // Writes directly into the existing customer section, as the summary above requires.
            configGeral.ConfigCliente.DataInicial = dataCliIni;
            configGeral.ConfigCliente.DataFinal = dataCliFim;
            configGeral.ConfigCliente.StatusPed = TxtCliStatusPed.Text;
            configGeral.ConfigCliente.ConfigAdicionais = configAddCli;

            #endregion

            return true;
        }
        private void SalvarConfiguracoes()
        {
            // Validation runs outside the try, and on failure it only marks the fields. No message
            // box lists Mensagens.
            if (!ValidarCampos(string.Empty))
                return;

            try
            {
                if (!PopularDados())
                    return;

                // The whole configuration, including the access key, is serialized to one XML
                // string.
                string xmlConfig = configGeral.ToXmlString();

                // The record is keyed by the platform code in Programa and carries the XML in
                // Registro. The form stays open after saving, and only Fechar closes it.
                Filtro filtro = new Filtro
                {
                    Programa = Configuracoes.CodPlataforma.ToString(),
                    Registro = xmlConfig
                };

                RepositorioFiltro repoFiltro = new RepositorioFiltro(configBanco);
                repoFiltro.SalvarFiltro(filtro);

            }
            catch (Exception ex)
            {
                // Errors from filling, serializing or storing are shown. The in-memory configGeral
                // keeps whatever the fill methods had already written.
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void FecharTela()
        {
            // Closing stores nothing. Edits that the fill methods made to a caller-supplied
            // configGeral stay in that object.
            Close();
        }
        #endregion
    }
}
