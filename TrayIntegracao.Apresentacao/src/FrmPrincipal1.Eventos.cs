/*
 * Event handlers and helpers for the main tray form, which keep its option controls consistent and
 * load stored settings into it. Control events are routed by each control's Tag string to form
 * actions. CarregarConfiguracoes reads the saved connections and tests the selected one. It then
 * fills the company and platform lists and calls CarregarConfigPlataforma, which turns the
 * platform's stored XML into Configuracao and copies it into every field. Fields shared across
 * handlers include isIniatilized, opcoesMarcadas, Configuracao, ConfigAdd and ConfigAddCli.
 * Progress and log callbacks from worker threads are re-posted to the UI thread before they touch
 * any control.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using TrayIntegracao.Repositorio;
using TrayIntegracao.Processador;
using TrayIntegracao.Modelo;
using TrayIntegracao.Modelo.DTO;
using TrayIntegracao.Unificada;
using System.Drawing;

namespace TrayIntegracao.Apresentacao
{
    public partial class FrmPrincipal1 : Form
    {
        #region Eventos do Sistema

        /// <summary>
        /// Serves two kinds of sender: RadioButtons for the order-status sub-options, and
        /// CheckBoxes that enable dependent controls or count one-off query options. A sender with
        /// a null Tag is ignored.
        /// </summary>
        private void CheckedChanged_Objeto(object sender, EventArgs e)
        {
            // The status text boxes are enabled only while ChkStatusPed is checked. When it is
            // unchecked, both boxes are disabled whatever radio fired.
            var chk = sender as RadioButton;
            if (chk != null)
            {
                if (chk.Tag == null) return;

                if (ChkStatusPed.Checked)
                {
                    // ListagemSta disables both boxes, ConsultarSta needs only the id, and
                    // CadastrarSta needs id and description. Using chk.Checked means the radio
                    // being unchecked also switches its boxes off, and then the newly checked
                    // radio's own event sets them again.
                    switch (chk.Tag.ToString())
                    {
                        case "ListagemSta": TxtIdStatus.Enabled = TxtDescStatus.Enabled = false; break;
                        case "ConsultarSta": TxtIdStatus.Enabled = chk.Checked; break;
                        case "CadastrarSta":
                            TxtIdStatus.Enabled = chk.Checked;
                            TxtDescStatus.Enabled = chk.Checked;
                            break;
                    }
                }
                else
                {
                    TxtIdStatus.Enabled = false;
                    TxtDescStatus.Enabled = false;
                }
            }

            var radioButton = sender as CheckBox;
            if (radioButton != null)
            {
                if (radioButton.Tag == null) return;

                switch (radioButton.Tag.ToString())
                {
                    case "Produtos":
                        // For the company whose Id equals "Elvario" (case-insensitive), the
                        // product controls follow the import checkbox. For every other company, or
                        // when no configuration is loaded, they follow the export checkbox.
                        if (Configuracao != null && Configuracao.Empresa.Id.Equals("Elvario", StringComparison.InvariantCultureIgnoreCase))
                        {
                            ChkSomentePrincipal.Enabled = ChkImpProdutos.Checked;
                            CbxTipoGarantia.Enabled = ChkImpProdutos.Checked;
                            ChkImagem.Enabled = ChkImpProdutos.Checked;
                            TxtImgArquivo.Enabled = ChkImpProdutos.Checked;
                            BtnOpcExtras.Enabled = ChkImpProdutos.Checked;
                        }
                        else
                        {
                            ChkAtualizarPrecos.Enabled = ChkExpProdutos.Checked;
                            ChkAtualizarCusto.Enabled = ChkExpProdutos.Checked;

                            // With export off, every price, cost and promotion control is
                            // disabled. With export on, each control follows the checkbox that
                            // governs it, for example TxtLista and the validity dates follow
                            // ChkPromocao.
                            if (!ChkExpProdutos.Checked)
                            {
                                CbxCusto.Enabled = CbxPreco.Enabled = false;
                                ChkSomarEstoques.Enabled = false;
                                TxtFatorMultiplicador.Enabled = false;
                                TxtLista.Enabled = MskValIni.Enabled = MskValFim.Enabled = false;
                            }
                            else
                            {
                                CbxCusto.Enabled = ChkAtualizarCusto.Checked;
                                CbxPreco.Enabled = ChkAtualizarPrecos.Checked;
                                ChkSomarEstoques.Enabled = ChkAtualizarEstoque.Checked;
                                TxtFatorMultiplicador.Enabled = ChkAtualizarPrecos.Checked;
                                TxtLista.Enabled = MskValIni.Enabled = MskValFim.Enabled = ChkPromocao.Checked;
                            }
                        }
                        break;
                    case "Pedidos":
                        // Orders and clients are exclusive, and orders win. Checking Pedidos
                        // silently unchecks Clientes, while checking Clientes when Pedidos is
                        // already on shows a warning and unchecks Clientes.
                        if (radioButton.Checked)
                        {
                            if (ChkClientes.Checked) ChkClientes.Checked = false;
                        }
                        break;
                    case "Clientes":
                        if (radioButton.Checked)
                        {
                            if (ChkPedidos.Checked)
                            {
                                MessageBox.Show("Para importar clientes diretamente, desmarque a opção Importar pedidos!",
                                "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                // Unchecking here raises this handler again for ChkClientes with
                                // Checked false, and that event changes nothing in this case.
                                ChkClientes.Checked = false;
                            }
                        }
                        break;
                    case "ImportarProdutos":
                    case "NotasFiscais":
                    case "Categorias":
                    case "StatusPed":
                    case "Caracteristicas":
                    case "ListarClientes":
                    case "Variacoes":
                    case "Marcas":
                    case "MercadoLivre":

                        // opcoesMarcadas counts the checked one-off query options, also one
                        // checked while a process runs. BtnExecutar stays disabled while any of
                        // them is checked and becomes enabled again only when the count returns
                        // to 0.
                        if (radioButton.Checked)
                        {
                            opcoesMarcadas++;
                            if (processador.ProcessoAtivo)
                            {
                                MessageBox.Show("Interrompa a execução da tarefa atual para utilizar esta opção!", "Atenção!",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            else
                            {
                                // With no process active, each option selects a default sub-option
                                // when none of its own is chosen, so the panel always starts with
                                // a valid query type. Caracteristicas, Variacoes, Marcas and
                                // MercadoLivre always force their single option.
                                BtnExecutar.Enabled = false;
                                switch (radioButton.Tag.ToString())
                                {
                                    case "ImportarProdutos":
                                        if (!RbCodigo.Checked && !RbNumFab.Checked && !RbNumOri.Checked
                                        && !RbChecarEstoque.Checked && !RbIdProdutoSite.Checked) RbCodigo.Checked = true;
                                        break;
                                    case "NotasFiscais":
                                        if (!RbListagemNF.Checked && !RbConsultarNF.Checked)
                                            RbListagemNF.Checked = true;
                                        break;
                                    case "Categorias":
                                        if (!RbCatArvore.Checked && !RbDadosCat.Checked
                                        && !RbDadosCatId.Checked && !RbExluirCat.Checked) RbCatArvore.Checked = true;
                                        break;
                                    case "StatusPed":
                                        if (!RbListagemSta.Checked && !RbConsultaDadosSta.Checked && !RbCadastrarSta.Checked)
                                            RbListagemSta.Checked = true;
                                        break;
                                    case "Caracteristicas":
                                        RbDadosCaract.Checked = true;
                                        break;
                                    case "ListarClientes":
                                        if (!RbListaCli.Checked && !RbListaEnd.Checked)
                                            RbListaCli.Checked = true;
                                        break;
                                    case "Variacoes":
                                        RbListagemVar.Checked = true;
                                        break;
                                    case "Marcas":
                                        RbListagemMar.Checked = true;
                                        break;
                                    case "MercadoLivre":
                                        RbEtiqML.Checked = true;
                                        break;
                                }
                            }
                        }
                        else
                        {
                            // For example, with two options checked, unchecking one leaves the
                            // count at 1 and BtnExecutar stays disabled. Unchecking the second
                            // brings the count to 0 and enables it again.
                            opcoesMarcadas--;
                            BtnExecutar.Enabled = opcoesMarcadas == 0;
                        }
                        break;
                }

                // Runs after the switch for any CheckBox carrying the same Tag object as
                // ChkPedidos or ChkClientes. The client add-on settings button is usable only
                // while one of the two imports is on, the same rule CarregarConfigPlataforma
                // applies after loading.
                if (radioButton.Tag == ChkPedidos.Tag || radioButton.Tag == ChkClientes.Tag)
                {
                    if (ChkPedidos.Checked || ChkClientes.Checked)
                    {
                        BtnCondigAddCli.Enabled = true;
                    }
                    else
                    {
                        BtnCondigAddCli.Enabled = false;
                    }
                }
            }
        }
        /// <summary>
        /// Stores the Tag of the radio that became checked in opcao. The event from the radio being
        /// unchecked is skipped, so opcao always holds the current choice whatever order the two
        /// events arrive in.
        /// </summary>
        private void CheckedChanged_ImpProduto(object sender, EventArgs e)
        {
            if (!(sender is RadioButton)) return;

            RadioButton chk = sender as RadioButton;
            if (chk.Tag == null) return;

            if (chk.Checked)
                opcao = chk.Tag.ToString();
        }
        /// <summary>
        /// Changes are ignored until isIniatilized is true, so the combos filled during
        /// CarregarConfiguracoes do not trigger reloads before the connection test. Afterwards the
        /// Tag chooses which loader runs again.
        /// </summary>
        private void SelectedIndexChanged_Objeto(object sender, EventArgs e)
        {
            var _sender = sender as ComboBox;

            if (_sender != null && isIniatilized)
            {
                if (_sender.Tag == null) return;

                switch (_sender.Tag.ToString())
                {
                    case "Conexoes":
                        ChecarConexoes();
                        break;
                    case "Empresas":
                        PegaEmpresaSelecionada();
                        break;
                    case "Plataformas":
                        CarregarConfigPlataforma();
                        break;
                }
            }
        }
        /// <summary>
        /// A double-click on the log grid opens the selected log entry, but only when the grid has
        /// a current row. A double-click on the tray icon restores the window.
        /// </summary>
        private void DoubleClick_Objeto(object sender, EventArgs e)
        {
            if (sender is DataGridView)
            {
                var _sender = sender as DataGridView;
                if (_sender.CurrentRow == null) return;

                if (_sender.Name.Equals(DgvLogInt.Name))
                    ExibirLogSelecionado();
            }
            if (sender is NotifyIcon)
                AbrirJanela();
        }
        /// <summary>
        /// Delete clears a ListBox after a Yes/No confirmation, and answering No keeps the items.
        /// F3 opens the file picker only from TxtArquivo. F12 opens the debug dialog from any
        /// control that uses this handler.
        /// </summary>
        private void KeyUp_Objeto(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                if (sender is ListBox)
                {
                    var _sender = sender as ListBox;

                    if (MessageBox.Show("Deseja realmente limpar este lista de atividades?", "Limpar Lista",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;

                    _sender.Items.Clear();
                }
            }

            if (e.KeyCode == Keys.F3)
            {
                if (((Control)sender).Name.Equals(TxtArquivo.Name))
                    ObterArquivo();
            }

            if (e.KeyCode == Keys.F12)
            {
                // ShowDialog blocks until the dialog closes, so the debug flag copied next is the
                // value the user left in FrmDebug. That value drives both Configuracoes and the
                // visibility of LblDebug.
                var f = new FrmDebug();
                f.ShowDialog();
                Configuracoes.Fl_Debug = ConfigDebug.Fl_Debug;
                LblDebug.Visible = ConfigDebug.Fl_Debug;
            }
        }
        /// <summary>
        /// Enter acts like Tab. The key is marked handled so the control does not process it, and
        /// focus moves on only when ValidarCampos accepts the field named after the sender.
        /// </summary>
        private void KeyPress_Objetos(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == Convert.ToChar(Keys.Return))
            {
                e.Handled = true;

                var ctrl = sender as Control;

                if (!ValidarCampos(ctrl.Name)) return;

                // SendKeys queues a Tab keystroke to the active window, which moves focus to the
                // next control in tab order.
                SendKeys.Send("{TAB}");
            }
        }
        /// <summary>
        /// A single Click dispatcher for buttons, keyed by the button's Tag string. A Tag missing
        /// from the switch does nothing. A click on the tray icon restores the window the same way
        /// a double-click does.
        /// </summary>
        private void Click_Objetos(object sender, EventArgs e)
        {
            var _sender = sender as Button;
            if (_sender != null)
            {
                if (_sender.Tag == null) return;

                switch (_sender.Tag.ToString())
                {
                    case "Conexoes":
                        AbrirConexoes();
                        break;
                    case "Salvar":
                        SalvarConfigLoja();
                        break;
                    case "ConfigAdd":
                        AbrirConfigAdd();
                        break;
                    case "Executar":
                        ExecutarProcessos();
                        break;
                    case "Parar":
                        PararProcessos();
                        break;
                    case "Filtrar":
                        break;
                    case "OpcExtras":
                        AbrirOpcoesExtras();
                        break;
                    case "Fechar":
                        FecharSistema();
                        break;
                    case "ProcessarOpcoes":
                        ProcessarOpcoes();
                        break;
                    case "StatusExtras":
                        AbrirStatusExtras();
                        break;
                    case "ConfigAddCli":
                        AbrirConfigAddCli();
                        break;
                    case "Arquivo":
                        ObterArquivo();
                        break;
                    case "Carregar":
                        CarregarArquivo();
                        break;
                    case "ProcArq":
                        ProcessarArquivo();
                        break;
                    case "AddEmpEstoque":
                        AbrirEmpresasAdicionais();
                        break;
                    case "BuscarImg":
                        ObterArquivoImg();
                        break;

                    case "CarregarImg":
                        CarregarArquivoImagens();
                        break;

                    case "ProcessarImg":
                        ProcessarArquivoImagem();
                        break;

                    case "AjustarEstoque":
                        PrepararAjusteEstoque();
                        break;

                    case "SalvarLista":
                        SalvarLista();
                        break;
                }
            }

            var notifyIcon = sender as NotifyIcon;
            if (notifyIcon != null)
            {
                AbrirJanela();
            }
        }
        /// <summary>
        /// Redraws each GroupBox through UtilsApresentacao with black border and text. The parent's
        /// background colour is passed to that helper as well.
        /// </summary>
        private void Object_Paint(object sender, PaintEventArgs e)
        {
            var gb = sender as GroupBox;

            if (gb != null)
                UtilsApresentacao.DesenharGroupBox(gb, e.Graphics, Color.Black, Color.Black, gb.Parent.BackColor);
        }
        #endregion

        #region Métodos auxiliares

        /// <summary>
        /// Unchecks the one-off option boxes together with the product export and client import
        /// boxes.
        /// </summary>
        private void HabilitarOpcoes()
        {
            ChkCategorias.Checked = false;
            ChkNotasFiscais.Checked = false;
            ChkCaract.Checked = false;
            ChkStatusPed.Checked = false;
            ChkVariacoes.Checked = false;
            ChkMarcas.Checked = false;
            ChkMercadoLivre.Checked = false;
            ChkExpProdutos.Checked = false;
            ChkClientes.Checked = false;
        }
        /// <summary>
        /// Shows the execution panel when asked, and sets Visible only when the panel is hidden.
        /// Otherwise it hides the panel.
        /// </summary>
        private void ExibirProcesso(bool exibir)
        {
            if (exibir)
            {
                if (!GbxDadosExec.Visible) GbxDadosExec.Visible = true;
            }
            else GbxDadosExec.Visible = false;
        }
        /// <summary>
        /// Startup loader. It reads the saved connections, selects the last one used, and tests it.
        /// When the test succeeds it fills companies and platforms and loads the platform
        /// configuration. Any exception, including the ApplicationException wrappers from the
        /// loaders below, ends in an error message box.
        /// </summary>
        private void CarregarConfiguracoes()
        {
            // Clearing first keeps a second call from listing each connection twice.
            CbxConexoes.Items.Clear();

            try
            {
                Con = Modelo.DTO.Configuracoes.ObterConfiguracoes();

                //Ordenando conexões
                if (Con.ListaBancos != null) Con.ListaBancos = Con.ListaBancos.OrderBy(x => x.NomeConexao).ToList();

                int ultimaConexao = -1;

                // Each connection is decrypted before it is added, so the combo holds usable
                // credentials. When several entries share UltimaConexao's name, the last of them
                // is remembered because the loop keeps overwriting the index.
                foreach (Banco cb in Con.ListaBancos)
                {
                    cb.Descriptografar();

                    CbxConexoes.Items.Add(cb);

                    if (!String.IsNullOrEmpty(Con.UltimaConexao) && cb.NomeConexao.Equals(Con.UltimaConexao))
                        ultimaConexao = CbxConexoes.Items.Count - 1;
                }

                // Falls back to the first connection when the saved name is empty or not found,
                // for example after that connection was removed.
                if (CbxConexoes.Items.Count > 0)
                {
                    if (ultimaConexao > -1) CbxConexoes.SelectedIndex = ultimaConexao;
                    else CbxConexoes.SelectedIndex = 0;
                }

                var banco = CbxConexoes.SelectedItem as Banco;
                // With no connection registered there is nothing to test or load.
                if (banco == null) return;
                var repBase = new RepositorioBase(banco);

                // The connection test sets isIniatilized, and the SelectedIndex change above
                // happens before this line. When the flag is still false,
                // SelectedIndexChanged_Objeto therefore ignores that selection.
                isIniatilized = repBase.TestarConexao();

                if (isIniatilized)
                {
                    // Companies are bound before the configuration is loaded because
                    // CarregarConfigPlataforma selects the saved company in CbxEmpresas.
                    CarregarEmpresas(banco);
                    CarregarPlataformas(banco);
                    CarregarConfigPlataforma();

                    // UltimaPlataforma is a CodPlataforma: it is selected by value when a listed
                    // platform has that code, and the first item is selected otherwise.
                    if (Con.UltimaPlataforma > 0 && CbxPlataforma.Items.Count > 0)
                    {
                        if (!CbxPlataforma.Items.Cast<SincPlataforma>().Any(x => x.CodPlataforma == Con.UltimaPlataforma)) CbxPlataforma.SelectedIndex = 0;
                        else CbxPlataforma.SelectedValue = Con.UltimaPlataforma;
                    }
                    else
                    {
                        if (CbxPlataforma.Items.Count > 0) CbxPlataforma.SelectedIndex = 0;
                    }
                }
                else isIniatilized = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "ERRO", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Rebinds the company combo to the list read from the given connection, showing
        /// NomeCompleto and using Codigo as value. Failures are rethrown as ApplicationException so
        /// the caller's message box shows them.
        /// </summary>
        private void CarregarEmpresas(Banco banco)
        {
            try
            {
                // The DataSource is cleared before the new list is assigned so the old binding is
                // dropped first.
                CbxEmpresas.DataSource = null;

                var repEmpresa = new RepositorioEmpresa(banco);;
                var emp = repEmpresa.ObterListaEmpresas();

                CbxEmpresas.DataSource = emp;
                CbxEmpresas.DisplayMember = "NomeCompleto";
                CbxEmpresas.ValueMember = "Codigo";
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Erro ao carregar as empresas da conexão selecionada: " + ex.Message);
            }
        }
        /// <summary>
        /// Same binding pattern for platforms, showing Descricao and using CodPlataforma as value.
        /// Unlike the company loader, it shows its own warning and does not rethrow, so startup
        /// goes on with an empty platform list.
        /// </summary>
        private void CarregarPlataformas(Banco configBanco)
        {
            try
            {

                CbxPlataforma.DataSource = null;
                var rep = new RepositorioPlataforma(configBanco);
                var itens = rep.ListarPlataformas();

                CbxPlataforma.DataSource = itens;
                CbxPlataforma.DisplayMember = "Descricao";
                CbxPlataforma.ValueMember = "CodPlataforma";
            }
            catch (Exception ex)
            {
                MessageBox.Show("Problemas ao carregar Plataformas: " + ex.Message, "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Reads the stored configuration of the selected platform and copies every value into the
        /// form, filling missing sections and flags with defaults. With no connection or platform
        /// selected it returns without changes. Any failure is rethrown as ApplicationException.
        /// </summary>
        private void CarregarConfigPlataforma()
        {
            try
            {
                if (CbxConexoes.SelectedItem as Banco == null) return;
                if (CbxPlataforma.SelectedItem == null) return;

                Banco banco = CbxConexoes.SelectedItem as Banco;
                var repFiltro = new RepositorioFiltro(banco);
                SincPlataforma plataforma = null;

                // The platform code comes from SelectedValue, taken as a SincPlataforma when it is
                // one and as an int otherwise. It is stored in Configuracoes before the filter
                // record is read.
                if (CbxPlataforma.DataSource != null && CbxPlataforma.SelectedValue != null)
                {
                    plataforma = CbxPlataforma.SelectedValue as SincPlataforma;
                }

                if (plataforma != null)
                {
                    Configuracoes.CodPlataforma = plataforma.CodPlataforma;
                }
                else
                    Configuracoes.CodPlataforma = (int)CbxPlataforma.SelectedValue;

                var filtro = repFiltro.ObterFiltroConfiguracao();

                // Without a stored record, or with an empty one, the form is reset and
                // Configuracao stays null. That null also makes the Elvario branch in
                // CheckedChanged_Objeto false.
                if (filtro != null && !String.IsNullOrEmpty(filtro.Registro))
                    Configuracao = ConfiguracaoGeral.ObterConfiguracaoDoXml(filtro.Registro);
                else
                {
                    Configuracao = null;
                    LimparConfiguracoes();
                }

                if (Configuracao == null) return;

                // The saved company is selected by object equality. When a list item matches, its
                // Id replaces the saved one, and the Elvario check in CheckedChanged_Objeto
                // relies on that Id.
                CbxEmpresas.SelectedItem = Configuracao.Empresa;

                if (CbxEmpresas.SelectedItem != null)
                    Configuracao.Empresa.Id = ((Modelo.Empresa)CbxEmpresas.SelectedItem).Id;

                // A missing transaction position is shown as "0".
                TxtPosicao.Text = Configuracao.PosicaoTransacao ?? "0";

                intervalo = 0;
                // The interval is in minutes. A missing, non-numeric or zero value leaves 0 and
                // then becomes 1. For example "5" gives 5 × 60000 = 300000 ms on the timer, and
                // "abc" gives 60000 ms.
                Int32.TryParse(Configuracao.Intervalo, out intervalo);

                if (intervalo == 0) intervalo = 1;

                TxtIntervalo.Text = intervalo.ToString();
                TimerProcessos.Interval = intervalo * 60000;

                TxtIdLoja.Text = Configuracao.IdLoja ?? String.Empty;
                TxtCodeAuth.Text = Configuracao.CodeAuth ?? String.Empty;
                ChaveAcesso = Configuracao.ChaveAcesso;
                TxtUrlApi.Text = Configuracao.URLApi ?? String.Empty;
                TxtEmail.Text = Configuracao.Emails ?? String.Empty;
                ChkIniciarAutomaticamente.Checked = Configuracao.IniciarAutomaticamente;

                // Older configurations may lack the product section, so an empty one is created
                // before its fields are read.
                if (Configuracao.ConfigProduto == null) Configuracao.ConfigProduto = new ConfiguracaoProduto();
                ChkExpProdutos.Checked = Configuracao.ExportarProdutos;
                ChkPedidos.Checked = Configuracao.ImportarPedidos;
                ChkClientes.Checked = Configuracao.ImportarClientes;
                ChkSomentePrincipal.Checked = Configuracao.ConfigProduto.SomenteProdutoPrincipal;
                ChkAtualizarEstoque.Checked = Configuracao.ConfigProduto.AtualizarEstoque;
                ChkSomarEstoques.Checked = Configuracao.ConfigProduto.SomarEstoque;
                ChkAtualizarPrecos.Checked = Configuracao.ConfigProduto.AtualizarPreco;
                // "N9" prints nine decimals with the current culture's separators, for example 1.5
                // shown as 1.500000000 or 1,500000000.
                TxtFatorMultiplicador.Text = Configuracao.ConfigProduto.AjustePreco.ToString("N9");
                ChkPromocao.Checked = Configuracao.ConfigProduto.ListaPromocao;
                ChkIgnorarCodListaPromocao.Checked = Configuracao.ConfigProduto.IgnorarCodListaPromocao.GetValueOrDefault(false);
                TxtLista.Text = Configuracao.ConfigProduto.CodLista.ToString();
                MskValIni.Text = Configuracao.ConfigProduto.DataValInicial.ToShortDateString();

                // An unset end date, DateTime.MinValue printed as 01/01/0001 in a day/month/year
                // culture, is shown as the open-ended date 31/12/9999.
                if (Configuracao.ConfigProduto.DataValFinal.ToShortDateString() == "01/01/0001")
                    MskValFim.Text = "31/12/9999";
                else
                    MskValFim.Text = Configuracao.ConfigProduto.DataValFinal.ToShortDateString();

                TxtCatPromocao.Text = Configuracao.ConfigProduto.IdCategoriaPromocional.ToString();
                ChkForcarProdutos.Checked = Configuracao.ConfigProduto.ForcarAtualizacao;
                ChkForcarVariacoes.Checked = Configuracao.ConfigProduto.ForcarAtualizacaoVariacaoes;
                // A PrecoVenda of 0 selects index 2. Any other value is used directly as the combo
                // index.
                CbxPreco.SelectedIndex = Configuracao.ConfigProduto.PrecoVenda == 0 ? 2 : Configuracao.ConfigProduto.PrecoVenda;
                ChkImagem.Checked = Configuracao.ConfigProduto.EnviarImagens;
                TxtUrlImagens.Text = Configuracao.ConfigProduto.UrlImagem;
                ChkAtualizarCusto.Checked = Configuracao.ConfigProduto.AtualizarCusto;
                CbxCusto.SelectedIndex = Configuracao.ConfigProduto.TipoCusto;
                CbxTipoGarantia.SelectedIndex = Configuracao.ConfigProduto.TipoDeGarantia == 0 ? 0 : Configuracao.ConfigProduto.TipoDeGarantia;
                TxtListaPrecoPreferencial.Text = Configuracao.ConfigProduto.ListaPrecoPreferencial.ToString();

                // A missing order section gets today as both dates, an empty status and import
                // status 0.
                if (Configuracao.ConfigPedido == null)
                {
                    Configuracao.ConfigPedido = new ConfiguracaoPedido
                    {
                        DataInicial = DateTime.Now,
                        DataFinal = DateTime.Now,
                        StatusPedido = String.Empty,
                        CodStatusPedImp = 0
                    };
                }

                if (!String.IsNullOrEmpty(Configuracao.ConfigPedido.StatusPedido))
                {
                    // The status string is ';'-separated. The first entry goes to TxtStatusPed and
                    // the rest become ListaStatusExtras, for example "A;B;C" gives "A" and
                    // ["B","C"]. When the string is empty, ListaStatusExtras keeps whatever it
                    // held before.
                    var configs = Configuracao.ConfigPedido.StatusPedido.Split(';');
                    if (configs != null)
                    {
                        TxtStatusPed.Text = configs[0];
                        ListaStatusExtras = new List<string>();

                        for (int i = 0; i < configs.Length; i++)
                        {
                            if (i > 0) ListaStatusExtras.Add(configs[i]);
                        }
                    }
                    else TxtStatusPed.Text = Configuracao.ConfigPedido.StatusPedido;
                }

                MskDtPedIni.Text = Configuracao.ConfigPedido.DataInicial.ToShortDateString();

                if (Configuracao.ConfigPedido.DataFinal.ToShortDateString() == "01/01/0001")
                    MskDtPedFim.Text = "31/12/9999";
                else
                    MskDtPedFim.Text = Configuracao.ConfigPedido.DataFinal.ToShortDateString();

                TxtCodStatusPedImp.Text = Configuracao.ConfigPedido.CodStatusPedImp.ToString();
                ConfigAdd = Configuracao.ConfigPedido.ConfigAdicionais;
                // Unset additional order flags get defaults: packaging generation on, and the
                // other three off.
                if (!ConfigAdd.GerarEmbalagemPedido.HasValue) ConfigAdd.GerarEmbalagemPedido = true;
                if (!ConfigAdd.NaoConsiderarQtdPendente.HasValue) ConfigAdd.NaoConsiderarQtdPendente = false;
                if (!ConfigAdd.SetarVendaPresencial.HasValue) ConfigAdd.SetarVendaPresencial = false;
                if (!ConfigAdd.ZerarEstoqueVendaBloqueada.HasValue) ConfigAdd.ZerarEstoqueVendaBloqueada = false;

                TxtCodStatusPedIxvinia.Text = Configuracao.ConfigPedido.CodStatusPedIxvinia.ToString();
                CbxTipoPedido.SelectedIndex = Configuracao.ConfigPedido.TipoPedidoGerado;
                TxtCodOperacao.Text = Configuracao.ConfigPedido.CodOperacaoFiscal.ToString();
                ChkExpandirItensComposto.Checked = Configuracao.ConfigPedido.ExpandirProdutoComposto;

                // A missing client section gets today's dates, status "A ENVIAR" and empty
                // additional settings.
                if (Configuracao.ConfigCliente == null)
                {
                    Configuracao.ConfigCliente = new ConfiguracaoCliente()
                    {
                        DataInicial = DateTime.Now,
                        DataFinal = DateTime.Now,
                        StatusPed = "A ENVIAR",
                        ConfigAdicionais = new ConfiguracoesAdicionaisCliente()
                    };
                }

                // When the client add-on settings are missing, a default with client type "C" and
                // every code and flag zeroed is used instead.
                if (Configuracao.ConfigCliente.ConfigAdicionais == null)
                    ConfigAddCli = new ConfiguracoesAdicionaisCliente
                    {
                        TipoCli = "C",
                        CodSituacao = 0,
                        CodAtividade = 0,
                        CodAtividadeFisica = 0,
                        CodAtividadeJuridica = 0,
                        AtualizarCliente = false,
                        SomenteEntidadeDoTipoEspecificado = false,
                        NaoRegistarInfoPagamento = false,
                        NaoRegistrarEmailEntidade = false
                    };
                else ConfigAddCli = Configuracao.ConfigCliente.ConfigAdicionais;

                MskDtCliIni.Text = Configuracao.ConfigCliente.DataInicial.ToShortDateString() ?? System.DateTime.Now.ToShortDateString();

                // The same open-ended date rule as the product and order end dates.
                if (Configuracao.ConfigCliente.DataFinal.ToShortDateString() == "01/01/0001")
                    MskDtCliFim.Text = "31/12/9999";
                else
                    MskDtCliFim.Text = Configuracao.ConfigCliente.DataFinal.ToShortDateString() ?? System.DateTime.Now.ToShortDateString();

                TxtCliStatusPed.Text = Configuracao.ConfigCliente.StatusPed ?? String.Empty;

                // The client add-on settings button follows the loaded order and client import
                // flags, the same rule used when those boxes are toggled.
                if (ChkPedidos.Checked || ChkClientes.Checked)
                {
                    BtnCondigAddCli.Enabled = true;
                }
                else
                {
                    BtnCondigAddCli.Enabled = false;
                }

                // Tray tooltip and window title name the active platform, for example
                // "TrayIntegracao - 3 - " followed by the platform description.
                NIcon.Text = String.Format("TrayIntegracao - {0} - {1}", Configuracoes.CodPlataforma, CbxPlataforma.Text);
                Text = TituloJanela + " - " + CbxPlataforma.Text;
            }
            catch (Exception e)
            {
                throw new ApplicationException("Erro ao carregar configuração. " + e.Message);
            }
        }
        /// <summary>
        /// Resets every configuration field to empty, zero, unchecked or the first combo item. It
        /// is used when the selected platform has no stored configuration.
        /// </summary>
        private void LimparConfiguracoes()
        {
            TxtPosicao.Clear();
            TxtIntervalo.Clear();
            TxtIdLoja.Clear();
            TxtUrlApi.Clear();
            TxtCodeAuth.Clear();
            TxtEmail.Clear();
            ChkIniciarAutomaticamente.Checked = false;
            ChkExpProdutos.Checked = false;
            ChkSomentePrincipal.Checked = false;
            CbxTipoGarantia.SelectedIndex = 0;
            ChkAtualizarEstoque.Checked = false;
            ChkSomarEstoques.Checked = false;
            ChkAtualizarPrecos.Checked = false;
            CbxPreco.SelectedIndex = 0;
            TxtFatorMultiplicador.Text = "0";
            ChkAtualizarCusto.Checked = false;
            CbxCusto.SelectedIndex = 0;
            TxtCatPromocao.Text = "0";
            ChkPromocao.Checked = false;
            TxtLista.Text = "0";
            MskValIni.Clear();
            MskValFim.Clear();
            ChkImagem.Checked = false;
            TxtUrlImagens.Clear();
            ChkForcarProdutos.Checked = false;
            ChkForcarVariacoes.Checked = false;
            TxtListaPrecoPreferencial.Text = "0";
            ChkPedidos.Checked = false;
            TxtStatusPed.Clear();
            MskDtPedIni.Clear();
            MskDtPedFim.Clear();
            CbxTipoPedido.SelectedIndex = 0;
            TxtCodStatusPedImp.Clear();
            TxtCodStatusPedIxvinia.Clear();
            TxtCodOperacao.Clear();
            ChkExpandirItensComposto.Checked = false;
            // The same defaults that CarregarConfigPlataforma gives a loaded configuration.
            ConfigAdd = new ConfiguracoesAdicionais { GerarEmbalagemPedido = true, NaoConsiderarQtdPendente = false, SetarVendaPresencial = false, ZerarEstoqueVendaBloqueada = false };
            ChkClientes.Checked = false;
            MskDtCliIni.Clear();
            MskDtCliFim.Clear();
            TxtCliStatusPed.Clear();
            // Client add-on defaults here set only the client type. The other members keep their
            // type defaults.
            ConfigAddCli = new ConfiguracoesAdicionaisCliente { TipoCli = "C" };
        }
        private void TimerAtual_Tick(object sender, EventArgs e)
        {
            LblHora.Text = "Hora Atual: " + DateTime.Now.ToLongTimeString();
        }
        /// <summary>
        /// Each interval tick runs the processes only while BtnExecutar is disabled. While the
        /// button is enabled the tick does nothing.
        /// </summary>
        private void TimerProcessos_Tick(object sender, EventArgs e)
        {
            if (!BtnExecutar.Enabled) ExecutarProcessos();
        }
        /// <summary>
        /// Progress callback that may arrive from a worker thread. Off the UI thread it re-posts
        /// itself with BeginInvoke, which does not wait, and the second call does the work on the
        /// UI thread.
        /// </summary>
        private void ProgressoProcessamento(String mensagem, Int32 quantidade, Int32 total)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(() => ProgressoProcessamento(mensagem, quantidade, total)));
            }
            else
            {
                LblProcessos.Text = mensagem;
                LblProcessos.Refresh();

                // Percentage with integer division, clamped to the bar's Maximum. For example 30
                // of 120 gives 3000 / 120 = 25. A total of 0 leaves the bar at 0 instead of
                // dividing by zero.
                Int32 posicao = 0;
                if (total > 0) posicao = (quantidade * 100) / total;

                if (posicao > PbProcessos.Maximum) posicao = PbProcessos.Maximum;
                PbProcessos.Value = posicao;
                PbProcessos.Refresh();

            }
        }
        /// <summary>
        /// Image progress uses linha both as the count for the percentage and as the index of the
        /// grid row whose result cell receives the message.
        /// </summary>
        private void ProcessoProcessamentoImagem(String mensagem, Int32 linha, Int32 total)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(() => ProcessoProcessamentoImagem(mensagem, linha, total)));
            }
            else
            {
                LblProcessos.Text = mensagem;
                LblProcessos.Refresh();

                Int32 posicao = 0;
                if (total > 0) posicao = (linha * 100) / total;

                if (posicao > PbProcessos.Maximum) posicao = PbProcessos.Maximum;
                PbProcessos.Value = posicao;
                PbProcessos.Refresh();

                DgvImagens.Rows[linha].Cells["ColResultado"].Value = mensagem;
                DgvImagens.Refresh();
            }
        }
        /// <summary>
        /// Adds a product log line, re-posting to the UI thread when called from another thread.
        /// </summary>
        private void ProcessadorOnLog(String mensagem)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(() => ProcessadorOnLog(mensagem)));
            }
            else
            {
                LbxLogProdutos.Items.Add(mensagem);
            }
        }
        /// <summary>
        /// Negative indexes are dropped before any marshalling. Otherwise the result is written
        /// into that image row and the result column is made visible.
        /// </summary>
        private void ProcessadorLogImagem(int index, String resultado)
        {
            if (index < 0) return;

            if (this.InvokeRequired)
                this.BeginInvoke(new MethodInvoker(() => ProcessadorLogImagem(index, resultado)));
            else
            {
                DgvImagens.Rows[index].Cells["ColResultado"].Value = resultado;
                DgvImagens.Columns["ColResultado"].Visible = true;
                DgvAnuncios.Refresh();
            }
        }
        /// <summary>
        /// Order progress uses the same percentage as ProgressoProcessamento, for example 7 of 14
        /// gives 50. A zero total resets the bar to 0 explicitly.
        /// </summary>
        private void ProgressoPed(String mensagem, Int32 quantidade, Int32 total)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(() => ProgressoPed(mensagem, quantidade, total)));
            }
            else
            {
                LblProcessos.Text = mensagem;
                LblProcessos.Refresh();

                if (total == 0) PbProcessos.Value = 0;
                else
                {
                    Int32 posicao = (quantidade * 100) / total;

                    if (posicao > PbProcessos.Maximum) posicao = PbProcessos.Maximum;
                    PbProcessos.Value = posicao;
                }
                PbProcessos.Refresh();
            }
        }
        /// <summary>
        /// Adds an order log line, re-posting to the UI thread when needed.
        /// </summary>
        private void OnLogPed(String mensagem)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(() => OnLogPed(mensagem)));
            }
            else
            {
                LbxLogPedidos.Items.Add(mensagem);
            }
        }
        #endregion
    }
}
