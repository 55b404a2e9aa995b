/*
 * Edits a ConfiguracoesAdicionais object in a dialog. On load, every mapping list is copied into a
 * working field, and the flags and codes are copied into controls. The combo box picks which list
 * LbxLista shows. Add, alter and Delete change the list box first, and PreencherClasse then copies
 * it back into the matching working list, so the list box is the source of truth for the current
 * option. Confirmar writes all working values into the same ConfigAdd instance, raises OnAcao with
 * it and closes. Retornar closes without writing anything. SetarConfigAdd must run before the form
 * loads, because Load reads from ConfigAdd.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TrayIntegracao.Modelo;

namespace TrayIntegracao.Apresentacao
{
    public partial class FrmConfigAdd : Form
    {
        /// <summary>
        /// Object being edited. Load only reads from it; SalvarInformacoes writes into this same
        /// instance, so a caller that passed it through SetarConfigAdd sees the changes in place.
        /// </summary>
        ConfiguracoesAdicionais ConfigAdd;
        /// <summary>
        /// Description of the selected option, set by CarregarItemSelecionado and used as the
        /// prefix of validation messages.
        /// </summary>
        string descCampo;
        /// <summary>
        /// Working copies, one per option, each entry in the "tray=ixvinia" layout built by
        /// ProcessarRegistro. They reach ConfigAdd only on Confirmar.
        /// </summary>
        List<string> Transportadoras;
        List<string> CondicoesPagto;
        List<string> VendInterno;
        List<string> Bancos;
        List<string> StatusPedido;
        List<string> Marketplaces;
        List<string> StatusPersonalizados;
        List<string> VendExterno;
        /// <summary>
        /// Freight mode. It is parsed from TxtModFrete by ValidarCampos, which writes straight into
        /// this field through its out argument.
        /// </summary>
        int ModFrete;
        string CodDepto;

        /// <summary>
        /// Raised only by SalvarInformacoes, after every field has been copied into the
        /// configuration. With no subscriber the form still saves into ConfigAdd and closes.
        /// </summary>
        public delegate void Acao(ConfiguracoesAdicionais _configAdd);
        public event Acao OnAcao;

        /// <summary>
        /// Starts with an empty configuration and empty lists, so the form loads cleanly even if
        /// SetarConfigAdd is never called.
        /// </summary>
        public FrmConfigAdd()
        {
            InitializeComponent();
            ConfigAdd = new ConfiguracoesAdicionais();
            Transportadoras = new List<string>();
            CondicoesPagto = new List<string>();
            VendInterno = new List<string>();
            Bancos = new List<string>();
            StatusPedido = new List<string>();
            VendExterno = new List<string>();
            ModFrete = 0;
            CodDepto = string.Empty;
        }

        /// <summary>
        /// Replaces the edited instance. Call it before the form is shown, since FrmConfigAdd_Load
        /// copies its values into the controls only once.
        /// </summary>
        public void SetarConfigAdd(ConfiguracoesAdicionais config)
        {
            ConfigAdd = config;
        }

        /// <summary>
        /// Fills the option combo, wires the enable dependencies, copies the configuration into
        /// fields and controls, then shows the first option's list.
        /// </summary>
        private void FrmConfigAdd_Load(object sender, EventArgs e)
        {
            // The combo's item order must match the enum's numeric values, because
            // PegarItemSelecionado casts SelectedIndex directly. The display and value member
            // names must match properties of the items Geral.ObterListaEnum returns.
            CbxOpcoes.DataSource = Geral.ObterListaEnum(typeof(EnumTipoOpcoes));
            CbxOpcoes.DisplayMember = "Description";
            CbxOpcoes.ValueMember = "value";

            // These bindings enable the Mercado Full status box and order check box only while the
            // import box is checked, and the single-volume box only while packaging is checked.
            // They are added before the Checked values below are assigned, so the loaded state
            // already drives Enabled.
            TxtStatusTrayPedidosMercadoFull.DataBindings.Add("Enabled", ChkImportarEntidadeMercadoFull, "Checked");
            ChkGerarPedidoMercadoFull.DataBindings.Add("Enabled", ChkImportarEntidadeMercadoFull, "Checked");
            ChkVolumeUnico.DataBindings.Add("Enabled", ChkGerarEmbalagens, "Checked");

            // Moves the marketplace check box up to the row TxtDescricao uses (y 153). That text
            // box is hidden for Marketplace, the only option where this check box is shown.
            ChkImportarPed.Location = new System.Drawing.Point(12, 155);

            // ToList copies each list, so adds and deletes do not touch ConfigAdd until Confirmar.
            Transportadoras = ConfigAdd.Transportadoras.ToList();
            CondicoesPagto = ConfigAdd.CondPagto.ToList();
            VendInterno = ConfigAdd.VendInterno.ToList();
            VendExterno = ConfigAdd.VendExterno.ToList();
            Bancos = ConfigAdd.Bancos.ToList();
            StatusPedido = ConfigAdd.Status.ToList();
            Marketplaces = ConfigAdd.Marketplaces.ToList();
            StatusPersonalizados = ConfigAdd.StatusPersonalizados.ToList();
            ModFrete = ConfigAdd.ModFrete;
            CodDepto = ConfigAdd.CodDepartamento;
            ChkSemFrete.Checked = ConfigAdd.SemFreteTaxasPedido;
            ChkIdOrdem.Checked = ConfigAdd.IdOrdemNaDuplicata;
            // Nullable flags that were never set load as unchecked.
            ChkGerarEmbalagens.Checked = ConfigAdd.GerarEmbalagemPedido.GetValueOrDefault(false);
            ChkQtdPendente.Checked = ConfigAdd.NaoConsiderarQtdPendente.GetValueOrDefault(false);
            ChkVendaPresencial.Checked = ConfigAdd.SetarVendaPresencial.GetValueOrDefault(false);
            ChkZerarEstoque.Checked = ConfigAdd.ZerarEstoqueVendaBloqueada.GetValueOrDefault(false);
            ChkEndEntrega.Checked = ConfigAdd.ImportarEnderecoEntrega.GetValueOrDefault(false);
            ChkImportarEntidadeMercadoFull.Checked = ConfigAdd.ImportarEntidadePedidosMercadoFull.GetValueOrDefault(false);

            TxtModFrete.Text = ModFrete.ToString();
            TxtCodDepto.Text = CodDepto.ToString();
            // A null status shows as an empty box rather than "0".
            TxtStatusTrayPedidosMercadoFull.Text = ConfigAdd.StatusTrayPedidoMercadoFull.HasValue ? ConfigAdd.StatusTrayPedidoMercadoFull.ToString() : string.Empty;
            ChkGerarPedidoMercadoFull.Checked = ConfigAdd.GerarPedidoMercadoFull.GetValueOrDefault(false);
            ChkVolumeUnico.Checked = ConfigAdd.GerarVolumeUnico.GetValueOrDefault(false);
            ChkCaracteristicaNaoAlteraMovEstoqueLote.Checked = ConfigAdd.CaracteristicaNaoAlteraMovEstoqueLote.GetValueOrDefault(false);
            ChkTarifaValorCompl.Checked = ConfigAdd.GerarTarifaComoValorComplementarNegativo.GetValueOrDefault(false);

            // Setting SelectedIndex to 0 when binding has already selected 0 raises no
            // SelectedIndexChanged, so the list is loaded explicitly afterwards.
            LimparCampos();
            CbxOpcoes.SelectedIndex = 0;
            CarregarItemSelecionado();
            CbxOpcoes.Focus();
        }

        /// <summary>
        /// Clears the entry boxes and returns the button to add mode. Click_Botoes and the
        /// duplicate checks in ValidarCampos read the button's Tag, not its text.
        /// </summary>
        public void LimparCampos()
        {
            TxtCodigoTray.Clear();
            TxtCodigoIxvinia.Clear();
            TxtDescricao.Clear();
            ChkImportarPed.Checked = false;
            BtnAdicionar.Text = "&Adicionar";
            BtnAdicionar.Tag = "Adicionar";
        }

        /// <summary>
        /// The option is the combo's position cast to EnumTipoOpcoes. With nothing selected it
        /// falls back to Transportadora.
        /// </summary>
        private EnumTipoOpcoes PegarItemSelecionado()
        {
            if (CbxOpcoes.SelectedItem == null)
                return EnumTipoOpcoes.Transportadora;

            return (EnumTipoOpcoes)CbxOpcoes.SelectedIndex;
        }

        /// <summary>
        /// Shows the working list for the current option and adapts the labels and inputs. For
        /// example, CondPagto gives "Relação de &lt;description&gt; cadastradas" with Descrição
        /// enabled. Marketplace hides Descrição and shows the import-order check box instead.
        /// </summary>
        private void CarregarItemSelecionado()
        {
            LbxLista.Items.Clear();
            var opcao = PegarItemSelecionado();

            var opcaoTela = "cadastrados";

            LblCodigoTray.Text = "Código Tray";
            LblCodigoIxvinia.Text = "Código Ixvinia";

            switch (opcao)
            {
                case EnumTipoOpcoes.Transportadora:
                    LbxLista.Items.AddRange(Transportadoras.ToArray());
                    opcaoTela = "cadastradas";
                    break;
                case EnumTipoOpcoes.CondPagto:
                    LbxLista.Items.AddRange(CondicoesPagto.ToArray());
                    opcaoTela = "cadastradas";
                    break;
                case EnumTipoOpcoes.VendInterno:
                    LbxLista.Items.AddRange(VendInterno.ToArray());
                    break;
                case EnumTipoOpcoes.VendExterno:
                    LbxLista.Items.AddRange(VendExterno.ToArray());
                    break;
                case EnumTipoOpcoes.Banco:
                    LbxLista.Items.AddRange(Bancos.ToArray());
                    break;
                case EnumTipoOpcoes.StatusPed:
                    LbxLista.Items.AddRange(StatusPedido.ToArray());
                    break;
                case EnumTipoOpcoes.Marketplace:
                    LbxLista.Items.AddRange(Marketplaces.ToArray());
                    LblCodigoTray.Text = "Nome do Marketplace";
                    LblCodigoIxvinia.Text = "ID do Marketplace";
                    break;
                case EnumTipoOpcoes.StatusPersonalizados:
                    LbxLista.Items.AddRange(StatusPersonalizados.ToArray());
                    LblCodigoTray.Text = "Dia do Mês";
                    LblCodigoIxvinia.Text = "Código do Status IXVINIA";
                    break;
            }

            descCampo = Geral.ObterDescricao(opcao);
            LblRelacao.Text = "Relação de " + descCampo + " " + opcaoTela;
            TxtDescricao.Enabled = opcao.Equals(EnumTipoOpcoes.CondPagto);
            TxtDescricao.Visible = !opcao.Equals(EnumTipoOpcoes.Marketplace);
            LblDescricao.Visible = !opcao.Equals(EnumTipoOpcoes.Marketplace);
            ChkImportarPed.Visible = opcao.Equals(EnumTipoOpcoes.Marketplace);
            ChkImportarPed.Enabled = opcao.Equals(EnumTipoOpcoes.Marketplace);
        }

        /// <summary>
        /// Validates one field when _campo is a control name (Enter key), or every entry field when
        /// it is empty (add or alter). Freight mode is checked only when named explicitly, as
        /// SalvarInformacoes does. It stops at the first failure, warns, focuses that control and
        /// returns false.
        /// </summary>
        private bool ValidarCampos(string _campo)
        {
            var opcao = PegarItemSelecionado();

            if (_campo.Equals(TxtModFrete.Name))
            {
                // Empty text means mode 0. A failed parse also leaves 0 in ModFrete, because
                // TryParse assigns its out argument.
                if (string.IsNullOrEmpty(TxtModFrete.Text))
                    ModFrete = 0;
                else if (!int.TryParse(TxtModFrete.Text, out ModFrete))
                {
                    MessageBox.Show("Modalidade de Frete inválida!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    TxtModFrete.Focus();
                    return false;
                }
            }

            if (_campo.Equals(TxtCodigoTray.Name) || string.IsNullOrEmpty(_campo))
            {
                if (string.IsNullOrEmpty(TxtCodigoTray.Text))
                {
                    MessageBox.Show(descCampo + " - Código ou Nome Tray deve ser informado!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    TxtCodigoTray.Focus();
                    return false;
                }

                if (opcao.Equals(EnumTipoOpcoes.StatusPersonalizados))
                {
                    int dia;
                    // The Tray code is a day of the month from 1 to 31: "0", "32" or "ab" are
                    // rejected, "15" passes.
                    if (!int.TryParse(TxtCodigoTray.Text, out dia) || dia <= 0 || dia > 31)
                    {
                        MessageBox.Show(descCampo + " deve ser maior que 0 e menor que 31!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        TxtCodigoTray.Focus();
                        return false;
                    }
                    // Rejects a day already in the list by comparing the text before '='. In alter
                    // mode the selected entry is skipped, so an entry can be saved again with its
                    // own day.
                    foreach (var item in LbxLista.Items)
                    {
                        var linha = item.ToString().Split('=');
                        if (BtnAdicionar.Tag.ToString().Equals("Alterar") && ReferenceEquals(item, LbxLista.SelectedItem))
                            continue;
                        if (linha != null && linha.Length > 0 && linha[0] == TxtCodigoTray.Text.Trim())
                        {
                            MessageBox.Show("Você já inseriu esse dia!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            TxtCodigoTray.Focus();
                            return false;
                        }
                    }
                }
            }

            if (_campo.Equals(TxtCodigoIxvinia.Name) || string.IsNullOrEmpty(_campo))
            {
                if (string.IsNullOrEmpty(TxtCodigoIxvinia.Text))
                {
                    // Only Marketplace may leave this code empty; it is then stored as "SEM ID".
                    if (!opcao.Equals(EnumTipoOpcoes.Marketplace))
                    {
                        MessageBox.Show(descCampo + " - Código ou Nome Ixvinia deve ser informado!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        TxtCodigoIxvinia.Focus();
                        return false;
                    }
                    else
                        TxtCodigoIxvinia.Text = "SEM ID";
                }

                if (opcao.Equals(EnumTipoOpcoes.Transportadora))
                {
                    // Only the length is checked: "A12345" (6 characters) fails, and any 7 or more
                    // characters pass.
                    if (TxtCodigoIxvinia.Text.Length < 7)
                    {
                        MessageBox.Show("Código da Transportadora deverá possuir 7 dígitos (1 Letra e 6 números)!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        TxtCodigoIxvinia.Focus();
                        return false;
                    }
                }

                if (opcao.Equals(EnumTipoOpcoes.StatusPersonalizados))
                {
                    int codStatus;
                    if (!int.TryParse(TxtCodigoIxvinia.Text, out codStatus) || codStatus <= 0)
                    {
                        MessageBox.Show("Código do Status dever ser maior que zero!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        TxtCodigoIxvinia.Focus();
                        return false;
                    }
                    // A status code may repeat across days, but only after the user confirms. The
                    // default button is No, so pressing Enter cancels.
                    foreach (var item in LbxLista.Items)
                    {
                        var linha = item.ToString().Split('=');
                        if (BtnAdicionar.Tag.ToString().Equals("Alterar") && ReferenceEquals(item, LbxLista.SelectedItem))
                            continue;
                        if (linha.Length > 1 && linha[1] == TxtCodigoIxvinia.Text.Trim())
                        {
                            if (MessageBox.Show("Status já atribuido para o dia " + linha[0] + ". Deseja inserir assim mesmo?", "Atenção!", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                            {
                                TxtCodigoIxvinia.Focus();
                                return false;
                            }
                        }
                    }
                }
            }

            if (_campo.Equals(TxtDescricao.Name) || string.IsNullOrEmpty(_campo))
            {
                // Descrição is enabled only for CondPagto, so it is required only there.
                if (TxtDescricao.Enabled)
                {
                    if (string.IsNullOrEmpty(TxtDescricao.Text))
                    {
                        MessageBox.Show("Descrição da Condição de Pagamento deve ser informada!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        TxtDescricao.Focus();
                        return false;
                    }
                }
            }

            if (_campo.Equals(TxtStatusTrayPedidosMercadoFull.Name) || string.IsNullOrEmpty(_campo))
            {
                // The Mercado Full status is checked only while its import is enabled and the box
                // is not empty. Any integer is accepted.
                if (ChkImportarEntidadeMercadoFull.Checked && !string.IsNullOrEmpty(TxtStatusTrayPedidosMercadoFull.Text))
                {
                    int codStatus;
                    if (!int.TryParse(TxtStatusTrayPedidosMercadoFull.Text, out codStatus))
                    {
                        MessageBox.Show("Código do Status Tray para o pedido do Mercado Full inválido!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        TxtStatusTrayPedidosMercadoFull.Focus();
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Preenche as listas das transportadoras, condicoes de pagamentos e status do pedido
        /// </summary>
        private void PreencherClasse(EnumTipoOpcoes opcao)
        {
            // Replaces the current option's working list with the list box contents, so every add,
            // alter or delete is mirrored at once. Cast<string> holds because only strings are
            // ever added.
            switch (opcao)
            {
                case EnumTipoOpcoes.Transportadora:
                    Transportadoras = LbxLista.Items.Cast<string>().ToList();
                    break;
                case EnumTipoOpcoes.CondPagto:
                    CondicoesPagto = LbxLista.Items.Cast<string>().ToList();
                    break;
                case EnumTipoOpcoes.VendInterno:
                    VendInterno = LbxLista.Items.Cast<string>().ToList();
                    break;
                case EnumTipoOpcoes.VendExterno:
                    VendExterno = LbxLista.Items.Cast<string>().ToList();
                    break;
                case EnumTipoOpcoes.Banco:
                    Bancos = LbxLista.Items.Cast<string>().ToList();
                    break;
                case EnumTipoOpcoes.StatusPed:
                    StatusPedido = LbxLista.Items.Cast<string>().ToList();
                    break;
                case EnumTipoOpcoes.Marketplace:
                    Marketplaces = LbxLista.Items.Cast<string>().ToList();
                    break;
                case EnumTipoOpcoes.StatusPersonalizados:
                    StatusPersonalizados = LbxLista.Items.Cast<string>().ToList();
                    break;
            }
        }

        #region Eventos

        private void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            var comb = sender as System.Windows.Forms.ComboBox;

            // Only a combo tagged "Opcoes" reloads the list; an untagged sender is ignored.
            if (comb.Tag == null)
                return;

            switch (comb.Tag.ToString())
            {
                case "Opcoes":
                    CarregarItemSelecionado();
                    break;
            }
        }

        private void KeyUp_Objeto(object sender, KeyEventArgs e)
        {
            // Delete removes the selected entry and then syncs the working list. With nothing
            // selected it does nothing.
            if (e.KeyCode == Keys.Delete)
            {
                if (sender is ListBox)
                {
                    if (LbxLista.SelectedItem == null)
                        return;

                    LbxLista.Items.RemoveAt(LbxLista.SelectedIndex);
                    PreencherClasse(PegarItemSelecionado());
                }
            }
        }

        private void KeyPress_Objeto(object sender, KeyPressEventArgs e)
        {
            // Enter validates only the control that raised it and, if valid, moves focus on by
            // sending Tab. Handled suppresses the key's default handling. Control names that match
            // no branch, such as the combo or check boxes, always pass.
            if (e.KeyChar == Convert.ToChar(Keys.Enter))
            {
                e.Handled = true;

                var campo = sender as Control;

                if (!ValidarCampos(campo.Name))
                    return;
                SendKeys.Send("{TAB}");
            }
        }

        private void Click_Botoes(object sender, EventArgs e)
        {
            var botao = sender as Button;

            if (botao.Tag == null)
                return;

            // Dispatch is by Tag, so "Adicionar" and "Alterar" both reach ProcessarRegistro. The
            // double-click handler and LimparCampos switch the Tag between them.
            switch (botao.Tag.ToString())
            {
                case "Adicionar":
                case "Alterar":
                    ProcessarRegistro();
                    break;
                case "Confirmar":
                    SalvarInformacoes();
                    break;
                case "Retornar":
                    FecharTela();
                    break;
            }
        }

        /// <summary>
        /// Loads the selected entry back into the boxes and switches to alter mode. "10=005;30
        /// DIAS" gives Tray "10", Ixvinia "005" and, for CondPagto, description "30 DIAS".
        /// "LOJA=SEM ID;True" for Marketplace checks the import box.
        /// </summary>
        private void ListBox_DoubleClick(object sender, EventArgs e)
        {
            if (sender is ListBox)
            {
                if (LbxLista.SelectedItem == null)
                    return;

                var opcao = PegarItemSelecionado();
                var linha = LbxLista.Items[LbxLista.SelectedIndex].ToString();
                var colunas = linha.Split('=');
                // Entries built by ProcessarRegistro always contain '=', so colunas[1] exists. A
                // part after ';' is present only for CondPagto and Marketplace.
                var descIxvinia = colunas[1].Split(';');

                TxtCodigoTray.Text = colunas[0];
                TxtCodigoIxvinia.Text = colunas[1];
                TxtDescricao.Clear();

                if (descIxvinia.Length > 1)
                {
                    TxtCodigoIxvinia.Text = descIxvinia[0];

                    if (opcao.Equals(EnumTipoOpcoes.CondPagto))
                    {
                        TxtDescricao.Text = descIxvinia[1];
                    }

                    if (opcao.Equals(EnumTipoOpcoes.Marketplace))
                        ChkImportarPed.Checked = Convert.ToBoolean(descIxvinia[1]);
                }

                BtnAdicionar.Text = "&Alterar";
                BtnAdicionar.Tag = "Alterar";
                TxtCodigoTray.Focus();
            }
        }

        #endregion

        /// <summary>
        /// Processa as informações de adicionar/Alterar
        /// </summary>
        private void ProcessarRegistro()
        {
            // An empty name makes ValidarCampos check every entry field, not just one.
            if (!ValidarCampos(string.Empty))
                return;

            // Every list entry is stored as "tray=ixvinia". Payment terms add ";description" and
            // marketplaces add ";True" or ";False", e.g. "10=005;30 DIAS". The double-click
            // handler and the duplicate checks split on '=' and ';', so they depend on this
            // layout.
            var linha = TxtCodigoTray.Text.Trim() + "=" + TxtCodigoIxvinia.Text.Trim();
            var opcao = PegarItemSelecionado();

            if (opcao.Equals(EnumTipoOpcoes.CondPagto))
                linha += ";" + TxtDescricao.Text.Trim();

            if (opcao.Equals(EnumTipoOpcoes.Marketplace))
                linha += string.Format(";{0}", ChkImportarPed.Checked);

            // In alter mode the selected row is replaced in place. Otherwise the entry is
            // appended. TopIndex scrolls so the changed row is visible.
            if (BtnAdicionar.Tag.ToString().Equals("Alterar") && LbxLista.SelectedIndex >= 0)
            {
                LbxLista.Items[LbxLista.SelectedIndex] = linha;
                LbxLista.TopIndex = LbxLista.SelectedIndex;
            }
            else
            {
                LbxLista.Items.Add(linha);
                LbxLista.TopIndex = LbxLista.Items.Count - 1;
            }

            // Syncs the working list before clearing, and clearing returns the button to add mode.
            PreencherClasse(opcao);
            LimparCampos();
            TxtCodigoTray.Focus();
        }

        /// <summary>
        /// Enviar todas as informações.
        /// </summary>
        private void SalvarInformacoes()
        {
            // Only freight mode is checked again here; list entries were validated when they were
            // entered.
            if (!ValidarCampos(TxtModFrete.Name))
                return;

            // ToList hands ConfigAdd new lists, so later edits in an open form would not change
            // them.
            ConfigAdd.Transportadoras = Transportadoras.ToList();
            ConfigAdd.CondPagto = CondicoesPagto.ToList();
            ConfigAdd.VendInterno = VendInterno.ToList();
            ConfigAdd.Bancos = Bancos.ToList();
            ConfigAdd.Status = StatusPedido.ToList();
            ConfigAdd.VendExterno = VendExterno.ToList();
            ConfigAdd.Marketplaces = Marketplaces.ToList();
            ConfigAdd.StatusPersonalizados = StatusPersonalizados.ToList();
            // A blank or non-numeric status becomes 0 and is saved as 0, not null, so on the next
            // load it shows as "0".
            int.TryParse(TxtStatusTrayPedidosMercadoFull.Text, out int statusPedidoMercadoFull);

            ConfigAdd.ModFrete = ModFrete;
            ConfigAdd.CodDepartamento = TxtCodDepto.Text.Trim();
            ConfigAdd.SemFreteTaxasPedido = ChkSemFrete.Checked;
            ConfigAdd.IdOrdemNaDuplicata = ChkIdOrdem.Checked;
            ConfigAdd.GerarEmbalagemPedido = ChkGerarEmbalagens.Checked;
            ConfigAdd.NaoConsiderarQtdPendente = ChkQtdPendente.Checked;
            ConfigAdd.SetarVendaPresencial = ChkVendaPresencial.Checked;
            ConfigAdd.ZerarEstoqueVendaBloqueada = ChkZerarEstoque.Checked;
            ConfigAdd.ImportarEnderecoEntrega = ChkEndEntrega.Checked;
            ConfigAdd.ImportarEntidadePedidosMercadoFull = ChkImportarEntidadeMercadoFull.Checked;
            ConfigAdd.StatusTrayPedidoMercadoFull = statusPedidoMercadoFull;
            ConfigAdd.GerarPedidoMercadoFull = ChkGerarPedidoMercadoFull.Checked;
            // Single volume is saved as true only when packaging is also checked, matching the
            // binding that disables it otherwise.
            ConfigAdd.GerarVolumeUnico = ChkGerarEmbalagens.Checked && ChkVolumeUnico.Checked;
            ConfigAdd.CaracteristicaNaoAlteraMovEstoqueLote = ChkCaracteristicaNaoAlteraMovEstoqueLote.Checked;
            ConfigAdd.GerarTarifaComoValorComplementarNegativo = ChkTarifaValorCompl.Checked;

            if (OnAcao != null)
                OnAcao(ConfigAdd);
            FecharTela();
        }

        private void FecharTela()
        {
            // Used by Retornar and after saving. When reached through Retornar, working-list
            // changes are dropped, because nothing was copied into ConfigAdd.
            Close();
        }
    }
}
