/*
 * Edits a ConfiguracoesAdicionais object for order import. Load copies the object's lists and
 * flags into private fields and controls. The combo box picks which list (carriers, payment terms,
 * sellers, banks, statuses, marketplaces) is shown in LbxLista, whose entries are strings of the
 * form "Tray=Ixvinia" with an optional ";extra". Adding, changing or deleting an entry rewrites
 * the matching private list through PreencherClasse. Confirmar validates the freight field, copies
 * every list and flag back into the object, raises OnAcao with it and closes the form; Retornar
 * closes without copying anything back.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using TrayIntegracao.Modelo;


namespace TrayIntegracao.Unificada
{
    /// <summary>
    /// TELA PARA CONFIGURAÇÕES ADICIONAIS DOS PEDIDOS
    /// </summary>
    public partial class FrmConfigAddPed : Form
    {
        /// <summary>
        /// Signature of OnAcao: the handler receives the same ConfigAdd instance that
        /// SalvarInformacoes has just filled with the form's values.
        /// </summary>
        public delegate void Acao(ConfiguracoesAdicionais _configAdd);
        /// <summary>
        /// Raised only from SalvarInformacoes, after the freight field has passed validation and
        /// before the form closes; when no handler is attached the edits are written into ConfigAdd
        /// and nothing else is notified.
        /// </summary>
        public event Acao OnAcao;

        /// <summary>
        /// Object being edited; Load reads from it and SalvarInformacoes writes into it, so
        /// whichever instance SetarConfigAdd stored is the one the caller sees changed.
        /// </summary>
        private ConfiguracoesAdicionais ConfigAdd;
        /// <summary>
        /// Display name of the current option from Geral.ObterDescricao, reused in LblRelacao and
        /// in the validation warning texts.
        /// </summary>
        private string descCampo;

        //LISTAS DE TRANSPORTADORAS E CONDIÇÕES DE PAGAMENTO
        private List<string> Transportadoras, CondicoesPagto, VendInterno, Bancos, StatusPedido, Marketplaces, VendExterno;
        /// <summary>
        /// Freight mode; ValidarCampos parses it from TxtModFrete, with empty text giving 0.
        /// </summary>
        private int ModFrete;
        /// <summary>
        /// Department code loaded at Load only to fill TxtCodDepto; on save the text box is read
        /// directly, not this field.
        /// </summary>
        private string CodDepto;
        /// <summary>
        /// Position of the list entry opened by double click; ProcessarRegistro uses it only while
        /// BtnAdicionar's Tag is "Alterar".
        /// </summary>
        private int IndiceAlterar = -1;

        /// <summary>
        /// Starts with an empty ConfiguracoesAdicionais and empty lists; Marketplaces is first
        /// assigned in the Load handler.
        /// </summary>
        public FrmConfigAddPed()
        {
            InitializeComponent();
            ConfigAdd = new ConfiguracoesAdicionais();
            this.Transportadoras = new List<string>();
            this.CondicoesPagto = new List<string>();
            this.VendInterno = new List<string>();
            this.Bancos = new List<string>();
            this.StatusPedido = new List<string>();
            this.VendExterno = new List<string>();
            this.ModFrete = 0;
            this.CodDepto = string.Empty;
        }

        /// <summary>
        /// FUNÇÃO PARA SETAR AS CONFIGURAÇÕES ADICIONAIS
        /// </summary>
        /// <param name="config"></param>
        public void SetarConfigAdd(ConfiguracoesAdicionais config)
        {
            // Stores the reference as given; it has to be called before the form loads, because
            // Load is where its values are copied into the controls.
            ConfigAdd = config;
        }
        /// <summary>
        /// FUNÇÃO PARA CARREGAR A INFORMAÇÕES DOS TIPOS DE RELAÇÕES
        /// </summary>
        private void FrmConfigAddPed_Load(object sender, EventArgs e)
        {
            // The combo lists the EnumTipoOpcoes members, showing each one's Description.
            CbxOpcoes.DataSource = Geral.ObterListaEnum(typeof(EnumTipoOpcoes));
            CbxOpcoes.DisplayMember = "Description";
            CbxOpcoes.ValueMember = "value";

            // BINDA CAMPOS DE MERCADO FULL
            TxtStatusTrayPedidosMercadoFull.DataBindings.Add("Enabled", ChkImportarEntidadeMercadoFull, "Checked");
            // Same binding for the Mercado Full order checkbox.
            ChkGerarPedidoMercadoFull.DataBindings.Add("Enabled", ChkImportarEntidadeMercadoFull, "Checked");

            // Puts ChkImportarPed where the description label sits, since in Marketplace mode the
            // description is hidden and this checkbox is shown in its place.
            ChkImportarPed.Location = LblDescricao.Location;

            // ToList makes separate lists, so list edits in the form do not reach ConfigAdd until
            // SalvarInformacoes copies them back.
            Transportadoras = ConfigAdd.Transportadoras.ToList();
            CondicoesPagto = ConfigAdd.CondPagto.ToList();
            VendInterno = ConfigAdd.VendInterno.ToList();
            VendExterno = ConfigAdd.VendExterno.ToList();
            Bancos = ConfigAdd.Bancos.ToList();
            StatusPedido = ConfigAdd.Status.ToList();
            Marketplaces = ConfigAdd.Marketplaces.ToList();
            ModFrete = ConfigAdd.ModFrete;
            CodDepto = ConfigAdd.CodDepartamento;

            ChkSemFrete.Checked = ConfigAdd.SemFreteTaxasPedido;
            ChkIdOrdem.Checked = ConfigAdd.IdOrdemNaDuplicata;
            // Nullable settings that were never set show as unchecked.
            ChkGerarEmbalagens.Checked = ConfigAdd.GerarEmbalagemPedido.GetValueOrDefault();
            ChkQtdPendente.Checked = ConfigAdd.NaoConsiderarQtdPendente.GetValueOrDefault(false);
            ChkVendaPresencial.Checked = ConfigAdd.SetarVendaPresencial.GetValueOrDefault(false);
            ChkZerarEstoque.Checked = ConfigAdd.ZerarEstoqueVendaBloqueada.GetValueOrDefault(false);
            ChkEndEntrega.Checked = ConfigAdd.ImportarEnderecoEntrega.GetValueOrDefault(false);
            ChkImportarEntidadeMercadoFull.Checked = ConfigAdd.ImportarEntidadePedidosMercadoFull.GetValueOrDefault(false);
            // A missing status shows as an empty box rather than a number.
            TxtStatusTrayPedidosMercadoFull.Text = ConfigAdd.StatusTrayPedidoMercadoFull.HasValue
                ? ConfigAdd.StatusTrayPedidoMercadoFull.ToString()
                : string.Empty;
            ChkGerarPedidoMercadoFull.Checked = ConfigAdd.GerarPedidoMercadoFull.GetValueOrDefault(false);

            TxtModFrete.Text = ModFrete.ToString();
            TxtCodDepto.Text = CodDepto.ToString();

            // Clears the entry fields and puts the add button in "Adicionar" mode.
            LimparCampos();

            // When the index is already 0 no change event fires, so the list is filled by the
            // explicit call that follows.
            CbxOpcoes.SelectedIndex = 0;

            CarregarItemSelecionado();

            CbxOpcoes.Focus();
        }

        /// <summary>
        /// FUNÇÃO PARA LIMPAR CAMPOS
        /// </summary>
        public void LimparCampos()
        {
            // Resets only text, the checkbox and the button; IndiceAlterar keeps its value, and
            // the button's Tag alone decides between add and change.
            TxtCodigoTray.Clear();
            TxtCodigoIxvinia.Clear();
            TxtDescricao.Clear();
            ChkImportarPed.Checked = false;
            BtnAdicionar.Text = "&Adicionar";
            BtnAdicionar.Tag = "Adicionar";
        }

        /// <summary>
        /// FUNÇÃO PARA PEGAR O ITEM SELECIONADO DO COMBOBOX
        /// </summary>
        /// <returns></returns>
        private EnumTipoOpcoes PegarItemSelecionado()
        {
            // With no selection the form behaves as if carriers were chosen.
            if (CbxOpcoes.SelectedItem == null)
                return EnumTipoOpcoes.Transportadora;
            // The index is cast straight to the enum, so the combo's item order must match the
            // enum's numeric values.
            return (EnumTipoOpcoes)CbxOpcoes.SelectedIndex;
        }
        /// <summary>
        /// FUNÇÃO PARA CARREGAR ITEM SELECIONADO NO COMBO
        /// </summary>
        private void CarregarItemSelecionado()
        {
            //LIMPANDO CONTEÚDO DA LISTA ATUAL
            LbxLista.Items.Clear();
            // Leaves change mode, so an entry opened from another option's list is not overwritten
            // in this one.
            BtnAdicionar.Text = "&Adicionar";
            BtnAdicionar.Tag = "Adicionar";
            //PEGANDO OPÇÃO SELECIONADA NA COMBO
            var selecionado = PegarItemSelecionado();

            //VARIAVEL PARA RETORNAR RELAÇÃO CADASTRADA
            string relacao = "cadastrados";
            // Labels are reset here because the Marketplace case renames them.
            LblCodigoTray.Text = "Código Tray";
            LblCodigoIxvinia.Text = "Código Ixvinia";

            //VERIFICA EM QUAL OPÇÃO ESTÁ E ADICIONA NA LISTBOX
            switch (selecionado)
            {
                case EnumTipoOpcoes.Transportadora:
                    LbxLista.Items.AddRange(Transportadoras.ToArray());
                    // Feminine plural for carriers and payment terms; the other options keep
                    // "cadastrados".
                    relacao = "cadastradas";
                    break;
                case EnumTipoOpcoes.CondPagto:
                    LbxLista.Items.AddRange(CondicoesPagto.ToArray());
                    relacao = "cadastradas";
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
                default:
                    break;
            }

            // Example: a description "Bancos" with the default wording gives "Relação de Bancos
            // cadastrados".
            descCampo = Geral.ObterDescricao(selecionado);
            LblRelacao.Text = $"Relação de {descCampo} {relacao}";

            // The description is editable only for payment terms, matching ProcessarRegistro,
            // which appends it only for that option.
            TxtDescricao.Enabled = selecionado == EnumTipoOpcoes.CondPagto;
            TxtDescricao.Visible = !(selecionado == EnumTipoOpcoes.Marketplace);
            LblDescricao.Visible = !(selecionado == EnumTipoOpcoes.Marketplace);
            // The import checkbox is visible and usable only in Marketplace mode, taking the
            // description's place.
            ChkImportarPed.Visible = selecionado == EnumTipoOpcoes.Marketplace;
            ChkImportarPed.Enabled = selecionado == EnumTipoOpcoes.Marketplace;
        }

        /// <summary>
        /// FUNÇÃO PARA VALIDAR CAMPOS
        /// </summary>
        /// <param name="_campo"></param>
        /// <returns></returns>
        private bool ValidarCampos(string _campo)
        {
            // _campo is the name of the control where Enter was pressed; an empty string checks
            // all entry fields at once. The freight field is checked only when named. The first
            // failure shows a warning, focuses that control and returns false.
            var selecionado = PegarItemSelecionado();

            if (_campo.Equals(TxtModFrete.Name))
            {
                if (string.IsNullOrEmpty(TxtModFrete.Text))
                    ModFrete = 0;
                else if (!int.TryParse(TxtModFrete.Text, out ModFrete))
                {
                    MessageBox.Show("Modalidade de Frete inválida!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    TxtModFrete.Focus();
                    return false;
                }
            }

            //VALIDANDO CÓDIGO TRAY
            if (_campo.Equals(TxtCodigoTray.Name) || string.IsNullOrEmpty(_campo))
            {
                if (string.IsNullOrEmpty(TxtCodigoTray.Text))
                {
                    MessageBox.Show($"{descCampo} - Código ou Nome Tray deve ser informado!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    TxtCodigoTray.Focus();
                    return false;
                }
            }

            //VALIDANDO CÓDIGO IXVINIA
            if (_campo.Equals(TxtCodigoIxvinia.Name) || string.IsNullOrEmpty(_campo))
            {
                if (string.IsNullOrEmpty(TxtCodigoIxvinia.Text))
                {
                    if (selecionado != EnumTipoOpcoes.Marketplace)
                    {
                        MessageBox.Show($"{descCampo} - Código ou Nome Ixvinia deve ser informado!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        TxtCodigoIxvinia.Focus();
                        return false;
                    }
                    else
                        TxtCodigoIxvinia.Text = "SEM ID";
                }

                //VALIDAÇÃO DE TRANSPORTADORA
                if (selecionado == EnumTipoOpcoes.Transportadora)
                {
                    // Checks length only: "T12345" (6 characters) is rejected, "T123456" passes.
                    if (TxtCodigoIxvinia.Text.Length < 7)
                    {
                        MessageBox.Show("Código da Transportadora deverá possuir 7 dígitos (1 Letra e 6 números)!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        TxtCodigoIxvinia.Focus();
                        return false;
                    }
                }
            }

            //VALIDANDO DESCRIÇÃO
            if (_campo.Equals(TxtDescricao.Name) || string.IsNullOrEmpty(_campo))
            {
                // Enabled is true only for payment terms, so other options skip this check.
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
                // An empty status is allowed; only non-numeric text is refused while the Mercado
                // Full option is checked.
                if (ChkImportarEntidadeMercadoFull.Checked && !string.IsNullOrEmpty(TxtStatusTrayPedidosMercadoFull.Text))
                {
                    int statusTray;
                    if (!int.TryParse(TxtStatusTrayPedidosMercadoFull.Text, out statusTray))
                    {
                        MessageBox.Show("Código do Status Tray para Pedidos do Mercado FULL inválido!", "Atenção!",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        TxtStatusTrayPedidosMercadoFull.Focus();
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// FUNÇÃO PARA PREENCHER A CLASSE
        /// </summary>
        /// <param name="opcao"></param>
        private void PreencherClasse(EnumTipoOpcoes opcao)
        {
            // Replaces the list for the given option with the current list box entries;
            // CarregarItemSelecionado refills the list box from these fields, so an edit not
            // copied here would be lost on the next switch of option.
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
                default:
                    break;
            }
        }
        #region ..:: EVENTOS ::..


        /// <summary>
        /// EVENTO AO SELECIONAR ITEM NO COMBO
        /// </summary>
        private void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            //PEGANDO OBJETO
            ComboBox combo = sender as ComboBox;
            // Only combos with a Tag are handled; this form has one, tagged "Opcoes".
            if (combo.Tag == null)
                return;

            switch (combo.Tag.ToString())
            {
                case "Opcoes":
                    CarregarItemSelecionado();
                    break;
            }
        }

        /// <summary>
        /// EVENTO PARA DETECTAR SE TEM ITEM SELECIONADO NA LISTA E EXCLUIR
        /// </summary>
        private void KeyUp_Objeto(object sender, KeyEventArgs e)
        {
            //DETECTANDO TECLA E LISTBOX
            if (e.KeyCode == Keys.Delete)
            {
                if (sender is ListBox)
                {
                    if (LbxLista.SelectedItem == null)
                        return;

                    // Removes the highlighted entry and copies the list box back into the matching
                    // list at once.
                    LbxLista.Items.RemoveAt(LbxLista.SelectedIndex);
                    PreencherClasse(PegarItemSelecionado());
                }
            }
        }

        /// <summary>
        /// EVENTO PARA DETECTAR A TECLA ENTER E PASSAR FOCO PARA O PROXIMO CONTROLE OU ADICIONAR CAMPO NA LISTA
        /// </summary>
        private void KeyPress_Objeto(object sender, KeyPressEventArgs e)
        {
            // Enter is marked handled so the key produces no character; the named field is
            // validated and, on success, a Tab moves focus to the next control by TabIndex.
            if (e.KeyChar == Convert.ToChar(Keys.Return))
            {
                //DEIXANDO HANDLED COMO VERDADEIRO
                e.Handled = true;
                //PEGANDO OBJETO
                Control control = sender as Control;

                //VALIDA CAMPOS
                if (!ValidarCampos(control.Name))
                    return;

                //PASSANDO FOCO PARA O PRÓXIMO CONTROLE
                SendKeys.Send("{TAB}");
            }
        }

        /// <summary>
        /// EVENTO PARA DETECTAR O CLICK EM UM BOTÃO
        /// </summary>
        private void Click_Botoes(object sender, EventArgs e)
        {
            //PEGANDO O OBJETO
            Button botao = sender as Button;
            // Dispatch uses the button's Tag, which ProcessarRegistro and ListBox_DoubleClick
            // switch between "Adicionar" and "Alterar".
            if (botao.Tag == null)
                return;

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
        /// EVENTO PARA DETECTAR CLIQUE NO ITEM DA LISTA
        /// </summary>
        private void ListBox_DoubleClick(object sender, EventArgs e)
        {
            if (sender is ListBox)
            {
                if (LbxLista.SelectedItem == null)
                    return;

                //EXTRAINDO DADOS DO ITEM E PASSANDO PARA OS CAMPOS
                var selecionado = PegarItemSelecionado();
                // Items have the form "Tray=Ixvinia" or "Tray=Ixvinia;Extra". For example,
                // "BOLETO=030;30 DIAS" gives Tray "BOLETO", Ixvinia "030" and description "30
                // DIAS". "LOJA=SEM ID;True" checks ChkImportarPed.
                string item = LbxLista.Items[LbxLista.SelectedIndex].ToString();
                string[] valores = item.Split('=');
                string[] descrs = valores[1].Split(';');

                TxtCodigoTray.Text = valores[0];
                // Without a ';' the whole right side is the Ixvinia code, e.g. "X=123" gives
                // "123"; with one, the next block keeps only the part before it.
                TxtCodigoIxvinia.Text = valores[1];
                TxtDescricao.Clear();

                if (descrs.Length > 1)
                {
                    TxtCodigoIxvinia.Text = descrs[0];
                    if (selecionado == EnumTipoOpcoes.CondPagto)
                        TxtDescricao.Text = descrs[1];
                    if (selecionado == EnumTipoOpcoes.Marketplace)
                        ChkImportarPed.Checked = Convert.ToBoolean(descrs[1]);
                }

                // Remembers the position so the next Alterar replaces this entry instead of adding
                // one.
                IndiceAlterar = LbxLista.SelectedIndex;
                BtnAdicionar.Text = "&Alterar";
                BtnAdicionar.Tag = "Alterar";

                TxtCodigoTray.Focus();
            }
        }
        #endregion


        /// <summary>
        /// FUNÇÃO PARA IR ADICIONANDO OS VENDEDORS E CONDIÇÕES DE PAGAMENTO
        /// </summary>
        private void ProcessarRegistro()
        {
            //VALIDANDO DADOS
            if (!ValidarCampos(string.Empty))
                return;

            // Builds the same "Tray=Ixvinia[;Extra]" form that ListBox_DoubleClick splits apart.
            string item = TxtCodigoTray.Text.Trim() + "=" + TxtCodigoIxvinia.Text.Trim();
            var selecionado = PegarItemSelecionado();

            if (selecionado == EnumTipoOpcoes.CondPagto)
                item = item + ";" + TxtDescricao.Text.Trim();

            if (selecionado == EnumTipoOpcoes.Marketplace)
                item += $";{ChkImportarPed.Checked}";

            //VERIFICA SE BOTÃO ESTÁ COM STATUS ADICIONAR OU ALTERAR
            if (BtnAdicionar.Tag.ToString().Equals("Alterar"))
                LbxLista.Items[IndiceAlterar] = item;
            else
                LbxLista.Items.Add(item);

            // Keeps the private list in step with the list box before the fields are cleared.
            PreencherClasse(selecionado);

            // Also returns the button to "Adicionar", ending change mode.
            LimparCampos();

            TxtCodigoTray.Focus();
        }

        /// <summary>
        /// FUNÇÃO PARA SALVAR AS INFORMAÇÕES
        /// </summary>
        private void SalvarInformacoes()
        {
            // Only the freight field is validated on save; half-typed entry fields are neither
            // checked nor stored.
            if (!ValidarCampos(TxtModFrete.Name))
                return;

            ConfigAdd.Transportadoras = Transportadoras.ToList();
            ConfigAdd.CondPagto = CondicoesPagto.ToList();
            ConfigAdd.VendInterno = VendInterno.ToList();
            ConfigAdd.Bancos = Bancos.ToList();
            ConfigAdd.Status = StatusPedido.ToList();
            ConfigAdd.VendExterno = VendExterno.ToList();
            ConfigAdd.Marketplaces = Marketplaces.ToList();
            ConfigAdd.ModFrete = ModFrete;
            // Department is taken from the text box, trimmed.
            ConfigAdd.CodDepartamento = TxtCodDepto.Text.Trim();
            ConfigAdd.SemFreteTaxasPedido = ChkSemFrete.Checked;
            ConfigAdd.IdOrdemNaDuplicata = ChkIdOrdem.Checked;
            ConfigAdd.GerarEmbalagemPedido = ChkGerarEmbalagens.Checked;
            ConfigAdd.NaoConsiderarQtdPendente = ChkQtdPendente.Checked;
            ConfigAdd.SetarVendaPresencial = ChkVendaPresencial.Checked;
            ConfigAdd.ZerarEstoqueVendaBloqueada = ChkZerarEstoque.Checked;
            ConfigAdd.ImportarEnderecoEntrega = ChkEndEntrega.Checked;
            ConfigAdd.ImportarEntidadePedidosMercadoFull = ChkImportarEntidadeMercadoFull.Checked;
            int statusTray;
            // An empty or non-numeric status leaves statusTray at 0, so 0 is saved rather than no
            // value.
            int.TryParse(TxtStatusTrayPedidosMercadoFull.Text, out statusTray);
            ConfigAdd.StatusTrayPedidoMercadoFull = statusTray;
            ConfigAdd.GerarPedidoMercadoFull = ChkGerarPedidoMercadoFull.Checked;

            // Handlers run before the form closes, with ConfigAdd already updated.
            if (OnAcao != null)
                OnAcao(ConfigAdd);

            // Same close path as Retornar.
            FecharTela();
        }

        /// <summary>
        /// FUNÇÃO PARA ENCERRAR TELA
        /// </summary>
        private void FecharTela()
        {
            // Close ends the form; the edits reach the caller only if SalvarInformacoes ran first.
            Close();
        }
    }
}
