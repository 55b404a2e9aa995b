using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;

using TrayIntegracao.Modelo;
using TrayIntegracao.Processador;
using System.Text;
using System.IO;
using System.Data;
using DevExpress.DataAccess.Excel;
using Microsoft.Win32;

namespace TrayIntegracao.Apresentacao
{
    public partial class FrmPrincipal1 : Form
    {

        #region "Métodos com Validações"

        /// <summary>
        /// Método que faz a leitura dos conteúdos exibidos na tela e alimenta o objeto ConfiguracaoGeral
        /// </summary>
        private bool PreencherDadosConfiguracao()
        {
            #region "ABAS CONFIGURAÇÕES PLATAFORMA"
            #region "Aba Configurações e Controles"
            // The object is built once and then reused, so values set by other dialogs, such as
            // companies and extra product options, stay on it between calls.
            if (Configuracao == null)
            {
                Configuracao = new ConfiguracaoGeral();
            }

            if (CbxEmpresas.SelectedItem == null)
            {
                MessageBox.Show("Nenhuma empresa selecionada!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            if (CbxPlataforma.SelectedItem == null)
            {
                MessageBox.Show("Nenhuma Plataforma selecionada!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            Configuracao.Empresa               = CbxEmpresas.SelectedItem as Empresa;
            Configuracao.ExportarProdutos      = ChkExpProdutos.Checked;
            Configuracao.ImportarPedidos       = ChkPedidos.Checked;
            Configuracao.ImportarClientes      = ChkClientes.Checked;

            Configuracao.IdLoja = this.TxtIdLoja.Text;
            Configuracao.URLApi = this.TxtUrlApi.Text;
            Configuracao.CodeAuth = this.TxtCodeAuth.Text;

            Configuracao.Emails = TxtEmail.Text.Trim();
            Configuracao.IniciarAutomaticamente = ChkIniciarAutomaticamente.Checked;

            // The stored key decides the path. With no key, a new one is generated. If the access
            // token has expired and the refresh token has also expired, a new one is generated. If
            // the access token has expired but the refresh token is still valid, the key is
            // refreshed. Otherwise the stored key is kept. The comparisons use <=, so a token
            // whose expiry equals the current time counts as expired.
            this.ChaveAcesso = Configuracao.ChaveAcesso;
            try
            {
                if (this.ChaveAcesso == null)
                    ChaveAcesso = Geral.GerarChaveAcessoAPI(Configuracao);
                else
                {
                    //1º verifica se o Access_Token ainda está válido
                    if (ChaveAcesso.Date_Expiration_Access_Token <= DateTime.Now)
                    {
                        //2º verifica se o Refresh_Token não expirou
                        if (ChaveAcesso.Date_Expiration_Refresh_Token <= DateTime.Now)
                            ChaveAcesso = Geral.GerarChaveAcessoAPI(Configuracao);

                        //Atualiza a chave de API
                        else
                            ChaveAcesso = Geral.AtualizarChaveAcessoAPI(Configuracao);
                    }
                }



                // A null result leaves the key already stored on Configuracao untouched.
                if (ChaveAcesso != null)
                    Configuracao.ChaveAcesso = ChaveAcesso;

            }
            catch (Exception e)
            {
                // A key failure does not stop the method. The message goes to the product log, the
                // stored key is kept (an empty ChaveAcessoWebAPI where there was none), and the
                // remaining tabs are still read, so true can still be returned.
                var msg = "Erro ao gerar Chave de Acesso da API: " + e.Message;
                this.LbxLogProdutos.Items.Add(msg);
                Configuracao.ChaveAcesso ??= new ChaveAcessoWebAPI();
            }




            Configuracao.PosicaoTransacao = TxtPosicao.Text;
            Configuracao.Intervalo        = TxtIntervalo.Text;
            #endregion

            #region "Aba Produto"

            Configuracao.ConfigProduto.TipoExportacao = ConfiguracaoProduto.Tipo.Api;
            Configuracao.ConfigProduto.AtualizarEstoque = ChkAtualizarEstoque.Checked;
            Configuracao.ConfigProduto.SomenteProdutoPrincipal = ChkSomentePrincipal.Checked;
            Configuracao.ConfigProduto.SomarEstoque = ChkSomarEstoques.Checked;
            Configuracao.ConfigProduto.AtualizarPreco = ChkAtualizarPrecos.Checked;
            Configuracao.ConfigProduto.AtualizarCusto = ChkAtualizarCusto.Checked;
            Configuracao.ConfigProduto.TipoCusto = CbxCusto.SelectedIndex;
            Configuracao.ConfigProduto.ListaPromocao = ChkPromocao.Checked;
            Configuracao.ConfigProduto.IgnorarCodListaPromocao = ChkIgnorarCodListaPromocao.Checked;

            // TryParse leaves 0 when the text is blank or not a number; "abc" gives list 0.
            int lista;
            int.TryParse(TxtLista.Text, out lista);
            Configuracao.ConfigProduto.CodLista = lista;

            // Parsed with the current culture; blank or unparsable text gives a factor of 0.
            decimal fator;
            decimal.TryParse(TxtFatorMultiplicador.Text, out fator);
            Configuracao.ConfigProduto.AjustePreco = fator;

            // An unparsable start date opens the validity window at DateTime.MinValue and an
            // unparsable end date at DateTime.MaxValue, so a blank field means no limit on that
            // side.
            DateTime valInicial;
            if (!DateTime.TryParse(MskValIni.Text, out valInicial))
                valInicial = DateTime.MinValue;

            DateTime valFinal;
            if (!DateTime.TryParse(MskValFim.Text, out valFinal))
                valFinal = DateTime.MaxValue;

            Configuracao.ConfigProduto.DataValInicial = valInicial;
            Configuracao.ConfigProduto.DataValFinal = valFinal;

            int catProm;
            int.TryParse(TxtCatPromocao.Text, out catProm);
            Configuracao.ConfigProduto.IdCategoriaPromocional = catProm;
            Configuracao.ConfigProduto.ForcarAtualizacao = ChkForcarProdutos.Checked;
            Configuracao.ConfigProduto.ForcarAtualizacaoVariacaoes = ChkForcarVariacoes.Checked;
            Configuracao.ConfigProduto.PrecoVenda = CbxPreco.SelectedIndex;
            Configuracao.ConfigProduto.EnviarImagens = ChkImagem.Checked;
            // The image URL is kept only while image sending is checked.
            Configuracao.ConfigProduto.UrlImagem = ChkImagem.Checked ? TxtUrlImagens.Text : string.Empty;

            if (Configuracao.ListaStatusProduto == null)
                Configuracao.ListaStatusProduto = new List<string>();
            // The status list is emptied on every read, and this method leaves it empty.
            Configuracao.ListaStatusProduto.Clear();



            // The list is only created when missing and never cleared here, so the companies
            // chosen in FrmEmpresasAdd survive later reads of the screen.
            if (Configuracao.ConfigProduto.Empresas == null)
                Configuracao.ConfigProduto.Empresas = new List<string>();



            // With no warranty type selected, 0 is stored.
            if (this.CbxTipoGarantia.SelectedItem != null)
                Configuracao.ConfigProduto.TipoDeGarantia = this.CbxTipoGarantia.SelectedIndex;
            else
                Configuracao.ConfigProduto.TipoDeGarantia = 0;
            #endregion

            #region "Aba Pedidos"

            //Configurações Pedido
            int listaPreco;
            int.TryParse(TxtListaPrecoPreferencial.Text, out listaPreco);
            Configuracao.ConfigProduto.ListaPrecoPreferencial = listaPreco;

            if (Configuracao.ConfigPedido == null)
                Configuracao.ConfigPedido = new ConfiguracaoPedido();

            // Unlike the product validity dates, blank or invalid order dates fall back to the
            // current time, so two blank fields give a range from now to now.
            DateTime dtIniPed;
            if (!DateTime.TryParse(MskDtPedIni.Text, out dtIniPed))
                dtIniPed = DateTime.Now;
            DateTime dtFimPed;
            if (!DateTime.TryParse(MskDtPedFim.Text, out dtFimPed))
                dtFimPed = DateTime.Now;
            int intCodStatusImp;
            if (!int.TryParse(TxtCodStatusPedImp.Text, out intCodStatusImp))
                intCodStatusImp = 0;
            int intCodStatusIxvinia;
            if (!int.TryParse(TxtCodStatusPedIxvinia.Text, out intCodStatusIxvinia))
                intCodStatusIxvinia = 0;
            int intCOdOper;
            if (!int.TryParse(TxtCodOperacao.Text, out intCOdOper))
                intCOdOper = 0;

            Configuracao.ConfigPedido.DataInicial = dtIniPed;
            Configuracao.ConfigPedido.DataFinal = dtFimPed;

            // Extra statuses are appended after the typed ones with ';'. For example, "1;2" typed
            // plus extras ["5","7"] gives "1;2;5;7", and an empty text box with the same extras
            // gives ";5;7".
            if (ListaStatusExtras != null && ListaStatusExtras.Count > 0)
            {
                var adicionais = string.Join(";", this.ListaStatusExtras.ToArray());
                Configuracao.ConfigPedido.StatusPedido = TxtStatusPed.Text + ";" + adicionais;
            }
            else
            {
                Configuracao.ConfigPedido.StatusPedido = this.TxtStatusPed.Text;
            }


            Configuracao.ConfigPedido.CodStatusPedImp = intCodStatusImp;
            Configuracao.ConfigPedido.ConfigAdicionais = ConfigAdd;
            Configuracao.ConfigPedido.CodStatusPedIxvinia = intCodStatusIxvinia;
            Configuracao.ConfigPedido.TipoPedidoGerado = CbxTipoPedido.SelectedIndex;
            Configuracao.ConfigPedido.CodOperacaoFiscal = intCOdOper;
            Configuracao.ConfigPedido.ExpandirProdutoComposto = ChkExpandirItensComposto.Checked;
            #endregion

            #region "Aba Clientes"
            //Configurações Cliente
            DateTime dtIniCli;
            // Same fallback to the current time as the order dates.
            if (!DateTime.TryParse(this.MskDtCliIni.Text, out dtIniCli))
                dtIniCli = DateTime.Now;
            DateTime dtFimCli;
            if (!DateTime.TryParse(this.MskDtCliFim.Text, out dtFimCli))
                dtFimCli = DateTime.Now;

            Configuracao.ConfigCliente.DataInicial = dtIniCli;
            Configuracao.ConfigCliente.DataFinal = dtFimCli;
            Configuracao.ConfigCliente.StatusPed = this.TxtCliStatusPed.Text;
            Configuracao.ConfigCliente.ConfigAdicionais = ConfigAddCli;
            #endregion
            #endregion
            // False is returned only when no company or no platform is selected; every other field
            // falls back to a default.
            return true;
        }

        /// <summary>
        /// Método que busca a empresa selecionada na tela inicial
        /// </summary>
        private void PegaEmpresaSelecionada()
        {
            if (CbxEmpresas.SelectedItem == null)
                return;

            var empresa = CbxEmpresas.SelectedItem as global::TrayIntegracao.Modelo.Empresa;
        }
        #endregion

        #region "Métodos"
        #region "Métodos da interface"
        /// <summary>
        /// Abre o formulário do gerenciamento da conexão
        /// </summary>
        private void AbrirConexoes()
        {
            var frmCon      = new FrmConexoes();
            // This centres the dialog over this form. For example, Left 100, Width 800 and dialog
            // width 400 give x = 100 + 400 − 200 = 300.
            frmCon.Location = new System.Drawing.Point(Left + (Width / 2) - (frmCon.Width / 2), Top + (Height / 2) - (frmCon.Height / 2));
            frmCon.ShowDialog();

            //Recarrega os dados de conexão, caso haja alterações
            CarregarConfiguracoes();
        }

        /// <summary>
        /// Método que faz a validação dos campos e, se estiverem válidos, salva as configurações
        /// </summary>
        private void SalvarConfigLoja()
        {

            if (!ValidarCampos(BtnSalvar.Name))
            {
                StringBuilder msg = new StringBuilder();
                // The header wording follows the number of messages.
                if (Mensagens.Count > 1)
                    msg.AppendLine("Foram encontradas as seguintes inconsistências:");
                else
                    msg.AppendLine("Foi encontrada a seguinte inconsistência:");
                foreach (string item in Mensagens)
                {
                    msg.AppendLine(item);
                }
                MessageBox.Show(msg.ToString(), "Validando Dados", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
                SalvarConfiguracoes();
        }

        /// <summary>
        /// Abre a janela com as configurações adicionais de pedido
        /// </summary>
        private void AbrirConfigAdd()
        {
            #region "Modelo Configurações Adicionais"
            var frmConfigAdd        = new FrmConfigAdd();
            // The handler is attached only while the modal dialog is open. Removing with a new
            // delegate works because delegates compare by target and method.
            frmConfigAdd.OnAcao    += new FrmConfigAdd.Acao(FrmConfigAdd_OnAcao);
            // Current values are passed before ShowDialog, so the dialog opens with them.
            frmConfigAdd.SetarConfigAdd(ConfigAdd);
            frmConfigAdd.Location   = new System.Drawing.Point(Left + (Width / 2) - (frmConfigAdd.Width / 2), Top + (Height / 2) - (frmConfigAdd.Height / 2));
            frmConfigAdd.ShowDialog();
            frmConfigAdd.OnAcao    -= new FrmConfigAdd.Acao(FrmConfigAdd_OnAcao);
            #endregion
        }

        /// <summary>
        /// Método que instancia e abre o formulário FrmEmpresasAdd que busca a lista de empresas cadastradas
        /// na conexão selecionada e disponibiliza para o usuário definir quais delas serão utilizadas
        /// para exportar o produto do ERP para o Site.
        /// O formulário faz a devolutiva dos dados selecionados pelo evento OnEmpresas
        /// </summary>
        private void AbrirEmpresasAdicionais()
        {
            // The screen is read only when no configuration exists yet; if that read fails, the
            // dialog is not opened.
            if (Configuracao == null)
            {
                if (!PreencherDadosConfiguracao())
                    return;
            }

            var conexao = CbxConexoes.SelectedItem as Banco;

            var frmEmpresas = new FrmEmpresasAdd(conexao, Configuracao);
            frmEmpresas.OnEmpresas += new FrmEmpresasAdd.DevolverEmpresas(Frm_OnEmpresas);
            frmEmpresas.Location = new System.Drawing.Point(Left + (Width / 2) - (frmEmpresas.Width / 2), Top + (Height / 2) - (frmEmpresas.Height / 2));
            frmEmpresas.ShowDialog();

            frmEmpresas.OnEmpresas -= new FrmEmpresasAdd.DevolverEmpresas(Frm_OnEmpresas);
        }

        /// <summary>
        /// Método para devolutiva das configurações selecionadas no FrmEmpresasAdd. Este apenas faz a atribuição dos
        /// códigos das empresas que devem ser consideradas pelo sistema para exportar o produto do ERP para o Site.        
        /// </summary>
        /// <param name="empresas">Códigos das empresas selecionadas</param>
        private void Frm_OnEmpresas(List<string> empresas)
        {
            // The whole list is replaced, so companies unchecked in the dialog are dropped.
            Configuracao.ConfigProduto.Empresas = empresas;
        }

        /// <summary>
        /// Método que instancia e abre o formulário FrmOpcExtProd que traz as configurações 
        /// relacionadas a produtos ConfiguracaoProduto da classe ConfiguracaoGeral
        /// </summary>
        private void AbrirOpcoesExtras()
        {
            if (Configuracao == null)
            {
                if (!PreencherDadosConfiguracao())
                    return;
            }

            var conexao = CbxConexoes.SelectedItem as Banco;

            var frm = new FrmOpcExtProd(Configuracao.ConfigProduto);
            frm.Location = new System.Drawing.Point(Left + (Width / 2) - (frm.Width / 2), Top + (Height / 2) - (frm.Height / 2));
            // Cancel leaves Configuracao.ConfigProduto unchanged; on OK it is replaced by the
            // dialog's object.
            if (frm.ShowDialog() != DialogResult.OK)
                return;

            Configuracao.ConfigProduto = frm._configProduto;
        }

        /// <summary>
        /// Método que instancia e abre a tela principal
        /// </summary>
        private void AbrirJanela()
        {
            // Show comes before restoring the state, so a hidden window comes back at normal size
            // and in front.
            Show();
            this.WindowState = FormWindowState.Normal;
            this.BringToFront();
        }
        #endregion

        #region "Métodos do Processo"
        /// <summary>
        /// Método que instancia a classe processador e dispara o processamento na thread principal
        /// </summary>
        private void ExecutarProcessos()
        {
            // This runs on each call even while a process is active; the label then only records
            // the attempt, and nothing is started.
            ProviderError.Clear();
            this.UltimaTentativa = DateTime.Now;
            var ativo = this.processador.ProcessoAtivo ? "Sim" : "Não";
            LblUltimaTentativa.Text = "Última Tentativa às : " + UltimaTentativa.ToLongTimeString() + " - Processo Ativo: " + ativo;

            if (!processador.ProcessoAtivo)
            {
                //Realiza as validações de dados da tela
                if (!ValidarCampos(string.Empty))
                {
                    StringBuilder msg = new StringBuilder();
                    if (Mensagens.Count > 1)
                        msg.AppendLine("Foram encontradas as seguintes inconsistências:");
                    else
                        msg.AppendLine("Foi encontrada a seguinte inconsistência:");
                    foreach (string item in Mensagens)
                    {
                        msg.AppendLine(item);
                    }
                    MessageBox.Show(msg.ToString(), "Validando Dados",
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    //O processo está inativo, pode iniciar os serviços e/ou agendamento
                    SalvarConfiguracoes(); //salva as configurações na tela

                    var configBanco = CbxConexoes.SelectedItem as Banco; //aplica as configurações para o processamento
                    ExecutarOperacoes(configBanco);                
                    // ExecutarOperacoes handles its own exceptions, so these lines run after any
                    // attempt to start.
                    UltimaExecucao = DateTime.Now;
                    LblUltimaExec.Text = "Última Execução às: " + UltimaExecucao.ToLongTimeString();
                }
            }
        }

        /// <summary>
        /// Método que finaliza o processamento e atualiza os devidos objetos de tela
        /// </summary>
        private void PararProcessos()
        {
            // Any exception from PararProcessamento also skips the screen reset below, since both
            // share this try.
            try
            {
                this.processador.PararProcessamento();

                BtnExecutar.Enabled = true;
                BtnParar.Enabled = false;
                BtnProcOpcoes.Enabled = true;
                PbProcessos.Value = 0;
                LblProcessos.Text = "Processamento Produtos";
                GbxDadosExec.Visible = false;
                ExibirProcesso(false);
                TimerProcessos.Enabled = false;
            }
            catch { /*Apenas para o processamento sem exibição de mensagem*/ }
        }

        #endregion
        #endregion

        #region "Métodos da classe"

        /// <summary>
        /// Método que efetivamente fecha o sistema e salva as configurações de conexão
        /// </summary> 
        private void FecharSistema()
        {
            // Processing is stopped first, so the connection data is saved and the form closed
            // with no job running.
            if (processador.ProcessoAtivo)
                PararProcessos();

            SalvarDadosConexoes();
            Close();
        }

        /// <summary>
        /// Método que inicializa os processos e atualiza os controles da tela
        /// </summary>
        private void ExecutarOperacoes(Banco configBanco)
        {
            try
            {
                var conn = new global::TrayIntegracao.Repositorio.ExecutorSql.Executor(configBanco);

                //Executa o TestaConexao para identificar o tipo de driver contido no connection string
                //no caso da conexão restaura o CHAVEFB da configBanco.ConnectionString
                conn.TestaConexao(configBanco.ConnectionString, configBanco.TipoServidor);

                // This comes after TestaConexao because, as the note above says, that call
                // restores CHAVEFB in configBanco.ConnectionString, and the processor receives
                // configBanco only here.
                this.processador.Aplicarconfiguracoes(Configuracao, configBanco);
                processador.IniciarProcessamento();
                // The screen switches to the running state only when IniciarProcessamento returns
                // without throwing; otherwise the catch shows the error and the buttons stay as
                // they were.
                ExibirProcesso(true);

                //Atualiza os status dos botões e tela
                GbxDadosExec.Visible = true;
                BtnExecutar.Enabled = false;
                BtnParar.Enabled = true;
                BtnProcOpcoes.Enabled = false;
                // The timer is turned on only here, at the interval just validated (minutes, 0 as
                // 1, as when loading), and PararProcessos turns it off.
                TimerProcessos.Interval = (intervalo == 0 ? 1 : intervalo) * 60000;
                TimerProcessos.Enabled = true;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Erro de Execução", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ExibirLogSelecionado()
        {

        }



        /// <summary>
        /// Instancia a classe Processador e envia as opções selecionadas para processamento em outra thread
        /// com base no arquivo de configuração do sistema
        /// </summary>
        private void ProcessarOpcoes()
        {
            try
            {
                if (processador.ProcessoAtivo)
                    return;

                #region "Seleção de opções de consulta"
                // Keys are the names the processor reads. Each is added at most once per call, so
                // Dictionary.Add never meets a duplicate here.
                var opcoes = new Dictionary<string, object>();
                
                //Limpa a listagem de status cadastrados
                StatusCadastrados = null;

                if (ChkImpProdutos.Checked)
                {
                    EnumTipoOpcoesProduto opcao;
                    if (RbChecarEstoque.Checked)
                    {
                        // If the Tag text does not name an EnumTipoOpcoesProduto value, opcao
                        // keeps its default value; a null Tag throws and ends in the catch below.
                        Enum.TryParse(RbChecarEstoque.Tag.ToString(), out opcao);
                        //Verifica aba de estoque
                        if (!TabControl.TabPages.Contains(PagEstoque))
                            TabControl.TabPages.Add(PagEstoque);
                    }
                    else if (RbNumOri.Checked)
                        Enum.TryParse(RbNumOri.Tag.ToString(), out opcao);
                    else if (RbNumFab.Checked)
                        Enum.TryParse(RbNumFab.Tag.ToString(), out opcao);
                    else if (RbIdProdutoSite.Checked)
                        Enum.TryParse(RbIdProdutoSite.Tag.ToString(), out opcao);
                    else
                        Enum.TryParse(RbCodigo.Tag.ToString(), out opcao);

                    opcoes.Add("Produtos", opcao);
                }

                if (ChkCategorias.Checked)
                {
                    if (RbCatArvore.Checked)
                        opcao = "Arvore";
                    else if (RbDadosCat.Checked)
                        opcao = "DadosCat";
                    else if (RbDadosCatId.Checked)
                        opcao = "DadosCatId";
                    else
                        opcao = "ExcluirCat";

                    opcoes.Add("Categorias", opcao);
                    // The category id is sent only for the by-id query and for deletion.
                    if (RbDadosCatId.Checked || RbExluirCat.Checked)
                        opcoes.Add("IdCategoria", TxtIdCat.Text.Trim());
                }

                if (ChkCaract.Checked)
                    opcoes.Add("Caracteristicas", TxtIdCaract.Text.Trim());

                if (ChkVariacoes.Checked)
                    opcoes.Add("Variacoes", "Listar");

                if (ChkMarcas.Checked)
                {
                    opcoes.Add("Marcas", "Listar");

                    //Verifica aba MarcasCadastradas caso ela existe na lista de abas para evitar duplicações
                    if (!TabControl.TabPages.Contains(PagListaCli))
                        TabControl.TabPages.Add(PagListaCli);
                }

                if (ChkMercadoLivre.Checked)
                    opcoes.Add("MercadoLivre", "Listar");

                #region "Notas Fiscais"
                if (ChkNotasFiscais.Checked)
                {
                    if (RbListagemNF.Checked)
                        opcao = "ListarNF";
                    else
                        opcao = "NFPorPeriodo";

                    opcoes.Add("NotasFiscais", opcao);
                }
                #endregion

                #region "Status de Pedido"
                if (ChkStatusPed.Checked)
                {
                    if (RbListagemSta.Checked)
                    {
                        opcao = "ListarStatus";

                        //Verifica aba de status cadastrados, caso ela existir não adiciona na TabPages do TabControl
                        if (!TabControl.TabPages.Contains(PagStatusPed))
                            TabControl.TabPages.Add(PagStatusPed);
                    }
                    else if (RbConsultaDadosSta.Checked)
                        opcao = "DadosStatus";
                    else if (RbCadastrarSta.Checked)
                        opcao = "CadastrarStatus";

                    opcoes.Add("StatusPed", opcao);
                    if (RbCadastrarSta.Checked)
                    {
                        opcoes.Add("IdStatus", TxtIdStatus.Text.Trim());
                        opcoes.Add("DescStatus", TxtDescStatus.Text.Trim());
                    }
                }
                #endregion

                #region "Lista de Clientes"
                if (ChkListaClientes.Checked)
                {
                    if (RbListaCli.Checked)
                        opcao = "ListarCli";
                    else
                        opcao = "ListarEnd";

                    opcoes.Add("Clientes", opcao);
                }
                #endregion

                // With no option checked, the method returns before any database connection is
                // made.
                if (opcoes.Count == 0)
                {
                    MessageBox.Show("Nenhuma opção selecionada!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                #endregion

                var configBanco = CbxConexoes.SelectedItem as Banco;

                var conn = new global::TrayIntegracao.Repositorio.ExecutorSql.Executor(configBanco);

                //Executa o TestaConexao para identificar o tipo de driver contido no connection string
                //no caso da conexão restaura o CHAVEFB da configBanco.ConnectionString
                conn.TestaConexao(configBanco.ConnectionString, configBanco.TipoServidor);

                // Same order as in ExecutarOperacoes: TestaConexao first, then the configuration
                // is applied.
                this.processador.Aplicarconfiguracoes(Configuracao, configBanco);
                processador.ProcessarOpcoes(opcoes);
                ExibirProcesso(true);

                GbxDadosExec.Visible = true;
                BtnExecutar.Enabled = false;
                BtnParar.Enabled = true;
                // TimerProcessos is left as it is; only ExecutarOperacoes turns it on.
                BtnProcOpcoes.Enabled = false;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Erro de Execução", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Abre o cadastro apenas de status para envio ao E-Commerce
        /// </summary>
        private void AbrirStatusExtras()
        {
            var frm = new FrmStatusAdd();
            frm.SetarStatus(this.ListaStatusExtras);
            frm.OnAcao += new FrmStatusAdd.Acao(Frm_OnAcao_StatusExtras);
            frm.Location = new System.Drawing.Point(Left + (Width / 2) - (frm.Width / 2), Top + (Height / 2) - (frm.Height / 2));
            frm.ShowDialog();
            frm.OnAcao -= new FrmStatusAdd.Acao(Frm_OnAcao_StatusExtras);
        }

        /// <summary>
        /// Método devolutiva dos status extras selecionados pelo usuário
        /// </summary>
        /// <param name="StatusAdicionais">Lista de status extras selecionados</param>
        private void Frm_OnAcao_StatusExtras(List<string> StatusAdicionais)
        {
            this.ListaStatusExtras = StatusAdicionais;
        }

        /// <summary>
        /// Abre a tela de configurações de Cliente
        /// </summary>
        private void AbrirConfigAddCli()
        {
            #region "Modelo Configurações Adicionais"
            var frm         = new FrmConfigAddCli();
            frm.OnAcao     += new FrmConfigAddCli.Acao(FrmConfigAddCli_OnAcao);
            frm.SetarConfiguracoes(ConfigAddCli);
            frm.Location    = new System.Drawing.Point(Left + (Width / 2) - (frm.Width / 2), Top + (Height / 2) - (frm.Height / 2));
            frm.ShowDialog();
            frm.OnAcao     -= new FrmConfigAddCli.Acao(FrmConfigAddCli_OnAcao);
            #endregion
        }

        private void FrmConfigAddCli_OnAcao(ConfiguracoesAdicionaisCliente configCli)
        {
            this.ConfigAddCli = configCli;
        }

        #region "Métodos para emissão dos eventos"

        /// <summary>
        /// Método que atualiza a lista de status de pedido cadastrados
        /// </summary>
        /// <param name="id">Id do status</param>
        /// <param name="nome">Nome do status</param>
        /// <param name="ativo">Indica se o status está ativo</param>
        private void OnListaStatusPed(int id, string nome, bool ativo)
        {
            if (InvokeRequired)
            {
                // Calls from the processor's thread are re-posted to the UI thread without
                // waiting, and the return keeps the body from running on the worker thread.
                BeginInvoke(new MethodInvoker(() => OnListaStatusPed(id, nome, ativo)));
                return;
            }

            if (StatusCadastrados == null)
                StatusCadastrados = new List<FrmPrincipal1.ListaStatus>();

            StatusCadastrados.Add(new ListaStatus { IdStatus = id, Nome = nome, Ativo = ativo });

            // Setting DataSource to null first forces the grid to rebind. Reassigning the same
            // List instance alone would not show the added row, since List<T> raises no change
            // notifications.
            DgvListaStatusPed.DataSource = null;
            DgvListaStatusPed.DataSource = StatusCadastrados;
            DgvListaStatusPed.Refresh();
        }

        /// <summary>
        /// Método que atualiza a lista de marcas
        /// </summary>
        /// <param name="id">Id da Marca</param>
        /// <param name="slug">slug da marca</param>
        /// <param name="nome">Nome da Marca</param>
        private void OnListaMarca(string id, string slug, string nome)
        {
            if (InvokeRequired)
                BeginInvoke(new MethodInvoker(() => OnListaMarca(id, slug, nome)));
            else
            {
                if (MarcasCadastradas == null)
                    MarcasCadastradas = new List<global::TrayIntegracao.Modelo.JSON.Brand>();

                MarcasCadastradas.Add(new global::TrayIntegracao.Modelo.JSON.Brand { id = id, slug = slug, brand = nome });

                DgvListaCli.AutoGenerateColumns = true;
                // Same rebind through null as in OnListaStatusPed.
                DgvListaCli.DataSource = null;
                DgvListaCli.DataSource = MarcasCadastradas;
                DgvListaCli.Refresh();
            }
        }

        /// <summary>
        /// Método para receber os itens enviados do Processador para o frmPrincipal
        /// </summary>
        /// <param name="estoquePendente">Item de estoque divergente</param>
        private void OnListaEstoque(ListaEstoque estoquePendente)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => OnListaEstoque(estoquePendente)));
                return;
            }

            if (EstoqueDivergentes == null)
                EstoqueDivergentes = new List<ListaEstoque>();

            EstoqueDivergentes.Add(estoquePendente);

            // Same rebind through null as in OnListaStatusPed.
            this.DgvEstoquePendente.DataSource = null;
            this.DgvEstoquePendente.DataSource = EstoqueDivergentes;
            DgvEstoquePendente.Refresh();
            
            // Both buttons stay disabled until the first divergent item arrives.
            BtnAtuEstoque.Enabled = EstoqueDivergentes.Count > 0;
            BtnSalvarLista.Enabled = EstoqueDivergentes.Count > 0;
        }

        #endregion


        #region "Métodos Aba Arquivo Externo Excel"

        /// <summary>
        /// Carrega o arquivo informado na grade de anúncios
        /// </summary>
        private void CarregarArquivo()
        {
            // Loading a file is refused while the integration process runs.
            if (processador.ProcessoAtivo)
            {
                MessageBox.Show("Processo de integração em execução. Interrompa-o para poder executar este processo!",
                                "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (!ValidarAbaAnuncio(string.Empty))
                return;

            // The grid is cleared before the load, so a failed file leaves it empty rather than
            // showing the previous data.
            DgvAnuncios.DataSource = null;
            try
            {
                DgvAnuncios.DataSource = ObterDataSource(TxtArquivo.Text, ChkCabecalho.Checked);
                DgvAnuncios.Refresh();
            }
            catch (Exception e)
            {
                MessageBox.Show("Erro ao carregar arquivo " + TxtArquivo.Text + ": " + e.Message, "ERRO", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Obtém a fonte de dados a partir de um arquivo Excel ou CSV
        /// </summary>
        /// <param name="arquivo">Caminho do arquivo</param>
        /// <param name="cabecalho">Indica se a primeira linha é o cabeçalho</param>
        /// <returns>Fonte de dados preenchida</returns>
        private ExcelDataSource ObterDataSource(string arquivo, bool cabecalho)
        {
            try
            {
                var fonte = new ExcelDataSource();
                var arq = new FileInfo(arquivo);
                // The extension check ignores case. .XLS and .XLSX read the worksheet named in
                // TxtPastaExcel, and every other extension is read as CSV.
                if (arq.Extension.ToUpper().Equals(".XLS") || arq.Extension.ToUpper().Equals(".XLSX"))
                    fonte.SourceOptions = new ExcelSourceOptions(new ExcelWorksheetSettings(this.TxtPastaExcel.Text.Trim()));
                else
                {
                    fonte.SourceOptions = new CsvSourceOptions()
                    {
                        DetectValueSeparator = true,
                        ValueSeparator = ';'
                    };
                }
                fonte.SourceOptions.SkipEmptyRows = true;
                fonte.SourceOptions.UseFirstRowAsHeader = cabecalho;
                fonte.FileName = arquivo;
                fonte.Fill();
                return fonte;
            }
            catch (Exception ex)
            {
                // The error is rethrown with a prefix, and CarregarArquivo adds its own, giving
                // "Erro ao carregar arquivo X: Erro ao obter dados: ...".
                throw new Exception("Erro ao obter dados: " + ex.Message);
            }
        }

        /// <summary>
        /// Lê o arquivo de imagens e monta uma tabela com os dados de cada linha
        /// </summary>
        /// <returns>Tabela com IdTray, CodProduto, UrlImagem e Resultado</returns>
        private DataTable ObterDataTable()
        {
            try
            {
                var dados = new DataTable();
                dados.Columns.Add("IdTray", typeof(int));
                dados.Columns.Add("CodProduto", typeof(int));
                dados.Columns.Add("UrlImagem", typeof(string));
                dados.Columns.Add("Resultado", typeof(string));


                // ReadLines reads lazily, so a missing or locked file fails inside the loop and is
                // reported through the catch below.
                IEnumerable<string> lines = File.ReadLines(TxtImgArquivo.Text);
                int linha = 0;

                foreach (var line in lines)
                {
                    linha++;
                    // Only the first line is treated as a header.
                    if (ChkImgCabec.Checked && linha == 1)
                        continue;

                    var linhaArquivo = line.Split(';');
                    // Only lines with exactly three ';'-separated fields are kept. A blank line,
                    // or a URL that itself contains ';', is skipped without notice.
                    if (linhaArquivo.Length != 3)
                        continue;

                    DataRow linhaDados = dados.NewRow();
                    // Non-numeric ids become 0, and the row is still added.
                    int.TryParse(linhaArquivo[0], out int idTray);
                    int.TryParse(linhaArquivo[1], out int codProduto);
                    linhaDados["IdTray"] = idTray;
                    linhaDados["CodProduto"] = codProduto;
                    linhaDados["UrlImagem"] = linhaArquivo[2];
                    linhaDados["Resultado"] = string.Empty;
                    dados.Rows.Add(linhaDados);
                }
                return dados;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao obter dados: " + ex.Message);
            }
        }

        /// <summary>
        /// Monta a lista de anúncios a partir da grade e envia para importação
        /// </summary>
        private void ProcessarArquivo()
        {
            if (processador.ProcessoAtivo)
            {
                MessageBox.Show("Processo de integração em execução. Interrompa-o para poder executar este processo!",
                                "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            //Verifica se existem registros no DgvAnuncios
            if (this.DgvAnuncios.Rows.Count == 0)
            {
                MessageBox.Show("Nenhum registro a ser importado!",
                                "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            try
            {
                var listaAnuncio = new List<ProdutoAnuncio>();

                foreach (DataGridViewRow row in DgvAnuncios.Rows)
                {
                    // An empty cell gives null through ?., TryParse then fails and the field is 0.
                    // The same holds for the other numeric columns.
                    int.TryParse(row.Cells["ColCodProduto"].Value?.ToString(), out int codProduto);
                    int.TryParse(row.Cells["ColCodAnuncio"].Value?.ToString(), out int codAnuncio);
                    short.TryParse(row.Cells["ColCodPlataforma"].Value?.ToString(), out short codPlataforma);
                    Decimal.TryParse(row.Cells["ColAjustePreco"].Value?.ToString(), out Decimal ajustePreco);
                    short.TryParse(row.Cells["ColTipoAtivacao"].Value?.ToString(), out short tipoAtivacao);
                    // Only the exact text "1" marks the listing as active, and an empty cell
                    // counts as "0".
                    var statusAtivoSite = row.Cells["ColStatusAtivoSite"].Value?.ToString() ?? "0";
                    var unidade = row.Cells["ColUnidade"].Value?.ToString() ?? string.Empty;
                    // An unknown conversion name leaves the enum at its default value.
                    Enum.TryParse(row.Cells["ColTipoConversao"].Value?.ToString(), out EnumTipoConversao tipoConversao);
                    Decimal.TryParse(row.Cells["ColFatorConversao"].Value?.ToString(), out Decimal fatorConversao);


                    // A blank, zero or non-numeric platform code becomes 1.
                    if (codPlataforma == 0)
                        codPlataforma = 1;
                    var anuncio = new ProdutoAnuncio
                    {
                        CodProduto = codProduto,
                        CodAnuncio = codAnuncio,
                        CodPlataforma = codPlataforma,
                        StatusAtivoSite = statusAtivoSite.Equals("1") ? true : false,
                        RefProdutoSite = row.Cells["ColRefProdutoSite"].Value?.ToString() ?? string.Empty,
                        Descricao = row.Cells["ColDescricao"].Value?.ToString() ?? string.Empty,
                        RefTecnica = row.Cells["ColRefTecnica"].Value?.ToString() ?? string.Empty,
                        RefComercial = row.Cells["ColRefComercial"].Value?.ToString() ?? string.Empty,
                        NumFabricante = row.Cells["ColNumFabricante"].Value?.ToString() ?? string.Empty,
                        IdCategoriaSite = row.Cells["ColIdCategoriaSite"].Value?.ToString() ?? string.Empty,
                        AjustePreco = ajustePreco,
                        Embalagem = row.Cells["ColEmbalagem"].Value?.ToString() ?? string.Empty,
                        Unidade = unidade,
                        TipoAtivacao = tipoAtivacao,
                        TipoConversao = tipoConversao,
                        FatorConversao = fatorConversao
                    };

                    listaAnuncio.Add(anuncio);
                }

                #region "Inicializa as configurações e a thread de processamento"                
                var configBanco = CbxConexoes.SelectedItem as Banco; //aplica as configurações para o processamento

                //Cria instância do executor e testa a conexão com o Banco de Dados
                var conn = new global::TrayIntegracao.Repositorio.ExecutorSql.Executor(configBanco);

                //Executa o TestaConexao para identificar o tipo de driver contido no connection string
                //no caso da conexão restaura o CHAVEFB da configBanco.ConnectionString
                conn.TestaConexao(configBanco.ConnectionString, configBanco.TipoServidor);

                // Same order as in ExecutarOperacoes: TestaConexao first, then the configuration
                // is applied.
                this.processador.Aplicarconfiguracoes(Configuracao, configBanco);
                processador.ImportarAnunciosExcel(listaAnuncio);
                ExibirProcesso(true);
                #endregion

                //Atualiza os status da tela e dos botões
                GbxDadosExec.Visible = true;
                BtnExecutar.Enabled = false;
                BtnParar.Enabled = true;
                // Here BtnProcArq is disabled, while BtnProcOpcoes is left as it is.
                BtnProcArq.Enabled = false;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "ERRO", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Salva os dados de conexão e plataforma em arquivo .xml
        /// </summary>
        private void SalvarDadosConexoes()
        {
            try
            {
                // The forced platform check runs before the combo selections are read below.
                ValidaPlataforma(true); //Forçar a validação
                // This relies on CbxConexoes listing the connections in the same order as
                // Con.ListaBancos. With no selection the index is -1, the access throws, and the
                // catch skips saving.
                Con.UltimaConexao = Con.ListaBancos[CbxConexoes.SelectedIndex].NomeConexao;
                Con.UltimaPlataforma = ((SincPlataforma)CbxPlataforma.SelectedItem).CodPlataforma;
                AplicarCriptografia(true);
                Modelo.DTO.Configuracoes.SalvarConfiguracoes(Con);
            }
            catch { /* Apenas não salva as configurações de conexão */}
        }

        /// <summary>
        /// True when a platform is selected. Forced, an empty selection first takes the first
        /// platform of the list, so the platform can still be saved.
        /// </summary>
        private bool ValidaPlataforma(bool forcar)
        {
            if (forcar && CbxPlataforma.SelectedItem == null && CbxPlataforma.Items.Count > 0)
                CbxPlataforma.SelectedIndex = 0;

            return CbxPlataforma.SelectedItem != null;
        }
        #endregion
        #endregion
    }
}
