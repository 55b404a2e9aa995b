/*
 * Lets the user maintain a list of additional companies, held as "code - name" strings in the list
 * box. The list starts from the configuration's product companies, or from the main configured
 * company when there are none. A typed code is checked against the repository: it must parse as an
 * integer, exist, differ from the main company and not already be listed. It is then appended, or
 * it replaces the entry loaded by double-click. The field index links these steps, and Confirmar
 * passes every list entry to OnEmpresas before closing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TrayIntegracao.Modelo;
using TrayIntegracao.Repositorio;

namespace TrayIntegracao.Apresentacao
{
    public partial class FrmEmpresasAdd : Form
    {
        #region [Atributos]
        /// <summary>
        /// Supplies the main company, which seeds the list when it is empty and whose code is
        /// rejected in validation.
        /// </summary>
        private ConfiguracaoGeral ConfigGeral;
        private readonly RepositorioEmpresa repEmp;
        /// <summary>
        /// Read only once, on load, into the list box; after that, additions, edits and deletions
        /// happen on the list box items, not on this list.
        /// </summary>
        private List<string> Empresas;
        /// <summary>
        /// -1 means the next add appends a new entry; any other value is the list box position
        /// being edited.
        /// </summary>
        private int index;
        #endregion

        #region [Construtores]
        public FrmEmpresasAdd()
        {
            InitializeComponent();
        }
        public FrmEmpresasAdd(Modelo.Banco config, ConfiguracaoGeral configGeral) : this()
        {
            this.ConfigGeral = configGeral;
            this.repEmp = new RepositorioEmpresa(config);
            // Example: main company code 1 named " Loja " seeds the single entry "1 - Loja".
            if (configGeral.ConfigProduto.Empresas == null || configGeral.ConfigProduto.Empresas.Count == 0)
                this.Empresas = new List<string> { ConfigGeral.Empresa.Codigo.ToString() + " - " + ConfigGeral.Empresa.Nome.Trim() };
            else
                this.Empresas = configGeral.ConfigProduto.Empresas;
        }
        #endregion

        /// <summary>
        /// Evento que irá retrnar a lista de empresas adicionadas
        /// </summary>
        public event DevolverEmpresas OnEmpresas;
        /// <summary>
        /// Delegate que ira retornar um LIST com as empresas que forma selecionadas
        /// </summary>
        /// <param name="empresas"></param>
        public delegate void DevolverEmpresas(List<string> empresas);

        /// <summary>
        /// INitializa o form e popula o lsit das empresas jaã cadastradan
        /// </summary>
        private void FrmEmpresasAdd_Load(object sender, EventArgs e)
        {
            this.LbxEmpresas.Items.AddRange(this.Empresas.ToArray());
            // Run after filling the list so the form starts in append mode with focus on the code
            // box.
            this.LimparCampos();
        }
        /// <summary>
        /// Limpa todos os campo de tela para manutenção
        /// </summary>
        private void LimparCampos()
        {
            this.TxtEmpresa.Clear();
            this.TxtNomeEmpresa.Clear();
            // Resetting to -1 leaves edit mode, so the next add appends rather than overwrites.
            this.index = -1;
            this.TxtEmpresa.Focus();
        }
        /// <summary>
        /// Evento que irá validar a empresa a ser cadastrada
        /// </summary>
        private bool ValidarEmpresa(string campo)
        {
            // campo is the sender's name from KeyPress or empty from AdicionarEmpresa; any other
            // name skips every check and returns true.
            if (campo.Equals(this.TxtEmpresa.Name) || string.IsNullOrEmpty(campo))
            {
                if (!int.TryParse(this.TxtEmpresa.Text, out var numero))
                {
                    MessageBox.Show("Código da Empresa inválido!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.TxtEmpresa.Focus();
                    return false;
                }
                else
                {
                    try
                    {
                        Empresa emp = this.repEmp.ObterEmpresa(numero);
                        if (emp == null)
                        {
                            MessageBox.Show("Empresa não cadastrada!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            this.TxtEmpresa.Focus();
                            return false;
                        }
                        else
                        {
                            #region [Valida se empresa é diferente da empresa de configuração]
                            // Compared by numeric code, so the main company is rejected even if
                            // typed with leading zeros.
                            if (emp.Codigo == ConfigGeral.Empresa.Codigo)
                            {
                                MessageBox.Show("Não pode informar a empresa selecionada na configuração principal", "Atenção!", 
                                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                this.TxtEmpresa.Focus();
                                return false;
                            }
                            #endregion

                            #region [verifica se a empresa já foi escolhida]
                            // The duplicate check compares the raw trimmed text of the code box,
                            // and it shows its own warning.
                            if (ChecarSeEmpresaJaInformada())
                            {
                                this.TxtEmpresa.Focus();
                                return false;
                            }
                            #endregion

                            // The name is filled only after every check passes; AdicionarEmpresa
                            // builds the entry from this box.
                            this.TxtNomeEmpresa.Text = emp.Nome;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Repository failures are shown and treated as an invalid code, so nothing
                        // is added.
                        MessageBox.Show(ex.Message, "ERRO", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        this.TxtEmpresa.Focus();
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Checa se a empresa a ser cadastrada já existe na lista
        /// </summary>
        private bool ChecarSeEmpresaJaInformada()
        {
            bool info = false;
            foreach (string emp in this.LbxEmpresas.Items)
            {
                // Element 0 is the code part; for "12 - Loja" it is "12 ", which is trimmed before
                // comparing as text, so "012" and "12" do not match here.
                string[] empresa = emp.Split('-');
                if (empresa != null)
                {
                    if (empresa[0].Trim().Equals(this.TxtEmpresa.Text.Trim()))
                    {
                        // While editing, a match at the edited entry's own position is not a
                        // duplicate, so re-saving an entry with its same code is allowed.
                        if (this.index == -1 || LbxEmpresas.Items.IndexOf(emp) != this.index)
                        {
                            MessageBox.Show("Empresa já informada!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            info = true;
                        }
                    }
                }
            }
            return info;
        }
        /// <summary>
        /// Evento que irá verificar as passagens do Enter como se fosse TAB
        /// </summary>
        private void KeyPress_Object(object sender, KeyPressEventArgs e)
        {
            // Enter is swallowed, and the focus moves on with a simulated Tab only when validation
            // of the sender succeeds.
            if (e.KeyChar == Convert.ToChar(Keys.Return))
            {
                e.Handled = true;
                Control s = sender as Control;
                if (!this.ValidarEmpresa(s.Name)) return;
                SendKeys.Send("{TAB}");
            }
        }
        /// <summary>
        /// Evento que irá Deletar uma empresa que esteja na lista
        /// </summary>
        private void KeyUp_Object(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                if (this.LbxEmpresas.SelectedItem != null)
                {
                    int sel = this.LbxEmpresas.SelectedIndex;
                    this.LbxEmpresas.Items.RemoveAt(sel);
                    // Keeps index aligned with the list. Example: while editing position 3,
                    // deleting position 1 shifts it to 2, and deleting position 3 returns to
                    // append mode.
                    if (sel == this.index) this.index = -1;
                    else if (sel < this.index) this.index--;
                }
            }
        }
        /// <summary>
        /// Evento que irá add o item da lista na tela para manutnção
        /// </summary>
        private void DoubleClick_Object(object sender, EventArgs e)
        {
            if (sender is ListBox)
            {
                if (this.LbxEmpresas.SelectedItem != null)
                {
                    // For "12 - Loja" this gives "12 " and " Loja"; the spaces are trimmed again
                    // when the entry is saved.
                    string[] empSel = this.LbxEmpresas.Items[this.LbxEmpresas.SelectedIndex].ToString().Split('-');
                    if (empSel != null)
                    {
                        this.TxtEmpresa.Text = empSel[0];
                        this.TxtNomeEmpresa.Text = empSel[1];
                        // Remembering the position makes the next AdicionarEmpresa replace this
                        // entry instead of appending.
                        this.index = this.LbxEmpresas.SelectedIndex;
                        this.TxtEmpresa.Focus();
                    }
                }
            }
        }
        /// <summary>
        /// Evento que irá acionar exclusivamente os botões do from
        /// </summary>
        private void Button_Click(object sender, EventArgs e)
        {
            Button btn = sender as Button;
            if (btn.Tag == null) return;
            // Dispatches on the Tag values set on the three buttons; a button with no Tag or an
            // unknown one does nothing.
            switch (btn.Tag.ToString())
            {
                case "AddEmpresa":
                    AdicionarEmpresa();
                    break;
                case "Confirmar":
                    ConfirmarEmpresas();
                    break;
                case "Retornar":
                    FecharTela();
                    break;
                default:
                    return;
            }
        }
        #region [Ações Telas]
        /// <summary>
        /// Ação do botão AdicionarEmpresa irá valadar, se correto irá adicionar/alterar o item na lista
        /// </summary>
        private void AdicionarEmpresa()
        {
            // Passing an empty name forces the full validation, whatever control has focus.
            if (!this.ValidarEmpresa(string.Empty)) return;
            if (this.index > -1)
                this.LbxEmpresas.Items[this.index] = (this.TxtEmpresa.Text.Trim() + " - " + this.TxtNomeEmpresa.Text.Trim());
            else
                this.LbxEmpresas.Items.Add(this.TxtEmpresa.Text.Trim() + " - " + this.TxtNomeEmpresa.Text.Trim());
            this.LimparCampos();
        }
        /// <summary>
        /// Ação do botão de Confirmar retonar o delegate da lista das empresas
        /// </summary>
        private void ConfirmarEmpresas()
        {
            // An empty list box still raises the event, with an empty list.
            List<string> emp = new List<string>();
            if (this.LbxEmpresas.Items.Count > 0)
            {
                foreach (var item in this.LbxEmpresas.Items)
                {
                    emp.Add(item.ToString());
                }
            }

            // Raised only when someone has subscribed; the form closes either way.
            this.OnEmpresas?.Invoke(emp);
            this.FecharTela();
        }
        /// <summary>
        /// Ação de fechar o formulário
        /// </summary>
        private void FecharTela()
        {
            this.Close();
        }
        #endregion
    }
}
