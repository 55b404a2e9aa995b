/*
 * Edits the list of extra companies, each row held as a "code - name" string. The two-argument
 * constructor seeds the list from the configuration, or from the main configured company when that
 * list is null or empty, and Load copies it into the list box. A typed code is checked through
 * `ValidarEmpresa` (on Enter or the add button). `AdicionarEmpresa` then appends it, or replaces
 * the row picked by double-click, whose position is kept in `index`. Delete removes the selected
 * row and keeps `index` aligned. Confirm raises `OnEmpresas` with the rows and closes; Retornar
 * closes without raising it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TrayIntegracao.Modelo;
using TrayIntegracao.Repositorio;
using TrayIntegracao.Unificada.Properties;

namespace TrayIntegracao.Unificada
{
    public partial class FrmEmpresasAdd : Form
    {
        #region CONSTUTOR E VARIAVEIS GLOBAIS

        /// <summary>
        /// Receives the final rows as plain strings when the user confirms; nothing is raised on
        /// Retornar.
        /// </summary>
        public delegate void DevolverEmpresas(List<string> empresas);
        public event DevolverEmpresas OnEmpresas;

        ConfiguracaoGeral configGeral;
        readonly RepositorioEmpresa repEmp;
        List<string> Empresas;
        /// <summary>
        /// Position of the row being edited after a double-click, or -1 when the next add should
        /// append a new row.
        /// </summary>
        Int32 index;

        /// <summary>
        /// Leaves `Empresas`, `repEmp` and `configGeral` unset, and Load and validation need them,
        /// so the form is expected to be built through the two-argument constructor.
        /// </summary>
        public FrmEmpresasAdd()
        {
            InitializeComponent();
        }

        public FrmEmpresasAdd(Banco banco, ConfiguracaoGeral _configGeral) : this()
        {
            configGeral = _configGeral;
            repEmp = new RepositorioEmpresa(banco);
            // The fallback row is built in the same "code - name" shape as added rows; for
            // example, code 1 and name " Loja " give "1 - Loja".
            if (configGeral.ConfigProduto.Empresas == null || configGeral.ConfigProduto.Empresas.Count == 0) Empresas = new List<string>() { (configGeral.Empresa.Codigo.ToString() + " - " + configGeral.Empresa.Nome.Trim()) };
            else Empresas = configGeral.ConfigProduto.Empresas;
        }

        #endregion

        #region METODOS

        private void FrmEmpresasAdd_Load(object sender, EventArgs e)
        {
            // The rows are copied into the list box, so later edits change only the list box and
            // not the configuration list.
            LbxEmpresas.Items.AddRange(Empresas.ToArray());
            LimparCampos();
        }

        private void LimparCampos()
        {
            TxtEmpresa.Clear();
            TxtNomeEmpresa.Clear();
            // Resetting to -1 puts the form back into append mode.
            index = -1;
            TxtEmpresa.Focus();
        }

        /// <summary>
        /// `campo` is a control name from KeyPress, or empty from the add button; any other name
        /// skips all checks and returns true. Checks run in order: numeric code, company exists,
        /// not the main company, not already listed. Only then is the name filled in.
        /// </summary>
        private Boolean ValidarEmpresa(String campo)
        {
            if (campo.Equals(TxtEmpresa.Name) || String.IsNullOrEmpty(campo))
            {
                if (!Int32.TryParse(TxtEmpresa.Text, out Int32 codEmpresa))
                {
                    MessageBox.Show("Código da Empresa inválido!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    TxtEmpresa.Focus();
                    return false;
                }
                try
                {
                    Empresa emp = repEmp.ObterEmpresa(codEmpresa);
                    if (emp == null)
                    {
                        MessageBox.Show("Empresa não cadastrada!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        TxtEmpresa.Focus();
                        return false;
                    }
                    if (emp.Codigo == configGeral.Empresa.Codigo)
                    {
                        MessageBox.Show("Não pode informar a empresa selecionada na configuração principal", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        TxtEmpresa.Focus();
                        return false;
                    }
                    if (ChecarSeEmpresaJaInformada())
                    {
                        TxtEmpresa.Focus();
                        return false;
                    }
                    TxtNomeEmpresa.Text = emp.Nome;
                }
                catch (Exception ex)
                {
                    // Repository failures are shown to the user and count as an invalid entry
                    // rather than propagating.
                    MessageBox.Show(ex.Message, "ERRO", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    TxtEmpresa.Focus();
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Compares the trimmed text before the first '-' of each row with the typed code; for
        /// example, row "12 - Loja" matches "12".
        /// </summary>
        private Boolean ChecarSeEmpresaJaInformada()
        {
            Boolean existe = false;
            foreach (string item in LbxEmpresas.Items)
            {
                String[] d = item.Split('-');
                if (d != null)
                {
                    if (d[0].Trim().Equals(TxtEmpresa.Text.Trim()))
                    {
                        // The row being edited is exempt, so saving an edited row with its own
                        // code is not a duplicate.
                        if (index == -1 || LbxEmpresas.Items.IndexOf(item) != index)
                        {
                            MessageBox.Show("Empresa já informada!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            existe = true;
                        }
                    }
                }
            }
            return existe;
        }

        #endregion

        #region EVENTOS

        private void KeyPress_Object(object sender, KeyPressEventArgs e)
        {
            // Enter is consumed so the text box gets no keystroke; focus moves on only when
            // validation passes.
            if (e.KeyChar == Convert.ToChar(Keys.Return))
            {
                e.Handled = true;
                var c = sender as Control;
                if (!ValidarEmpresa(c.Name)) return;

                SendKeys.Send("{TAB}");
            }
        }

        private void KeyUp_Object(Object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                if (LbxEmpresas.SelectedItem != null)
                {
                    Int32 removido = LbxEmpresas.SelectedIndex;
                    LbxEmpresas.Items.RemoveAt(removido);
                    // Keeps `index` pointing at the same row; for example, while editing row 3,
                    // deleting row 1 moves `index` to 2. Deleting the edited row itself turns the
                    // next add into an append.
                    if (removido == index) index = -1;
                    else if (removido < index) index--;
                }
            }
        }

        private void DoubleClick_Object(object sender, EventArgs e)
        {
            if (sender is ListBox)
            {
                if (LbxEmpresas.SelectedItem != null)
                {
                    // "12 - Loja" splits into "12 " and " Loja"; the spaces stay in the fields and
                    // are trimmed when the row is rebuilt.
                    String[] d = LbxEmpresas.Items[LbxEmpresas.SelectedIndex].ToString().Split('-');
                    if (d != null)
                    {
                        TxtEmpresa.Text = d[0];
                        TxtNomeEmpresa.Text = d[1];
                        // From here on, `AdicionarEmpresa` replaces this row instead of appending.
                        index = LbxEmpresas.SelectedIndex;
                        TxtEmpresa.Focus();
                    }
                }
            }
        }

        private void Button_Click(Object sender, EventArgs e)
        {
            var b = sender as Button;
            if (b.Tag == null) return;
            // Buttons are told apart by their Tag; a missing or unknown Tag does nothing.
            switch (b.Tag.ToString())
            {
                case "AddEmpresa":
                    {
                        AdicionarEmpresa();
                        break;
                    }
                case "Confirmar":
                    {
                        ConfirmarEmpresas();
                        break;
                    }
                case "Retornar":
                    {
                        FecharTela();
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        private void AdicionarEmpresa()
        {
            // An empty `campo` forces the full validation, which also fills the company name used
            // in the row text.
            if (!ValidarEmpresa(String.Empty)) return;
            if (index > -1) LbxEmpresas.Items[index] = (TxtEmpresa.Text.Trim() + " - " + TxtNomeEmpresa.Text.Trim());
            else LbxEmpresas.Items.Add((TxtEmpresa.Text.Trim() + " - " + TxtNomeEmpresa.Text.Trim()));
            LimparCampos();
        }

        private void ConfirmarEmpresas()
        {
            List<string> empresas = new List<string>();
            if (LbxEmpresas.Items.Count > 0)
            {
                foreach (object item in LbxEmpresas.Items)
                {
                    empresas.Add(item.ToString());
                }
            }
            // The list is raised even when empty, and it is raised before the form closes.
            OnEmpresas?.Invoke(empresas);
            FecharTela();
        }

        private void FecharTela()
        {
            this.Close();
        }

        #endregion
    }
}
