/*
 * Edits a list of free-text status names handed in through `SetarStatus`, which must be called
 * before the form loads. New names are added only if non-blank and not already listed.
 * Double-clicking a row switches to edit mode, which enables the alter button, skips the duplicate
 * check and remembers the original text so `AtualizarStatus` can replace that row. Confirm
 * rebuilds the list from the list box, raises `OnAcao` and closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TrayIntegracao.Unificada.Properties;

namespace TrayIntegracao.Unificada
{
    public partial class FrmStatusAdd : Form
    {
        public delegate void Acao(List<string> StatusAdicionais);
        public event Acao OnAcao;

        private List<string> ListaStatus;
        /// <summary>
        /// True while editing a double-clicked row; it turns off the duplicate check in
        /// `ValidarCampo`.
        /// </summary>
        private Boolean fl_existe;
        /// <summary>
        /// Text of the row that was double-clicked, used to find the row to replace.
        /// </summary>
        private String item_editado;

        public FrmStatusAdd()
        {
            InitializeComponent();
        }

        public void SetarStatus(List<string> StatusAdicionais)
        {
            // A null input becomes an empty list so Load's loop has something to iterate.
            if (StatusAdicionais == null) StatusAdicionais = new List<string>();
            this.ListaStatus = StatusAdicionais;
        }

        private void FrmStatusAdd_Load(object sender, EventArgs e)
        {
            foreach (string item in this.ListaStatus)
            {
                LbxStatus.Items.Add(item);
            }

            this.LimparDados();
        }

        /// <summary>
        /// Returns the form to add mode: the add button is enabled, the alter button is disabled
        /// and duplicate checking is back on.
        /// </summary>
        private void LimparDados()
        {
            this.TxtStatus.Clear();
            this.fl_existe = false;
            this.TxtStatus.Focus();
            this.BtnAddStatus.Enabled = true;
            this.BtnAltStatus.Enabled = false;
        }

        /// <summary>
        /// As in the other forms, an empty `campo` forces validation and a non-matching name
        /// passes. The duplicate test is an exact, case-sensitive comparison, so "Pago" and "pago"
        /// both pass.
        /// </summary>
        private Boolean ValidarCampo(String campo)
        {
            if (campo.Equals(TxtStatus.Name) || String.IsNullOrEmpty(campo))
            {
                if (String.IsNullOrEmpty(TxtStatus.Text) || String.IsNullOrWhiteSpace(TxtStatus.Text))
                {
                    MessageBox.Show("Informe o Nome do Status!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    TxtStatus.Focus();
                    return false;
                }
                if (!fl_existe)
                {
                    foreach (string item in LbxStatus.Items)
                    {
                        if (item.Equals(TxtStatus.Text))
                        {
                            MessageBox.Show("Status já informado na lista!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            TxtStatus.Focus();
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        private String ObterItemSelecionado()
        {
            if (this.LbxStatus.SelectedItem == null) return String.Empty;
            else return ((String)this.LbxStatus.SelectedItem);
        }

        private void KeyPress_Object(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == Convert.ToChar(Keys.Return))
            {
                e.Handled = true;
                var c = sender as Control;
                if (!ValidarCampo(c.Name)) return;

                SendKeys.Send("{TAB}");
            }
        }

        private void KeyUp_Object(Object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                if (sender is ListBox)
                {
                    // If the row being edited is deleted, a later alter cannot find it and reports
                    // that it is missing.
                    if (LbxStatus.SelectedItem != null) LbxStatus.Items.Remove(LbxStatus.SelectedItem);
                }
            }
        }

        private void Click_Botoes(object sender, EventArgs e)
        {
            var b = sender as Button;
            if (b.Tag == null) return;
            switch (b.Tag.ToString())
            {
                case "AddStatus":
                    {
                        AdicionarStatus();
                        break;
                    }
                case "AltStatus":
                    {
                        AtualizarStatus();
                        break;
                    }
                case "Confirmar":
                    {
                        SalvarInformacoes();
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

        private void LbxStatus_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // With no selection the text box is cleared and the mode stays as it was.
            this.TxtStatus.Text = ObterItemSelecionado();
            if (String.IsNullOrEmpty(this.TxtStatus.Text)) return;
            this.BtnAddStatus.Enabled = false;
            this.BtnAltStatus.Enabled = true;
            this.fl_existe = true;
            this.item_editado = this.TxtStatus.Text;
            this.TxtStatus.Focus();
        }

        private void AdicionarStatus()
        {
            if (!ValidarCampo(String.Empty)) return;
            this.LbxStatus.Items.Add(TxtStatus.Text);
            this.LimparDados();
        }

        private void AtualizarStatus()
        {
            // The duplicate check is skipped here because `fl_existe` is still true from the
            // double-click.
            if (!ValidarCampo(String.Empty)) return;
            // This replaces the row that was double-clicked, wherever the selection is now.
            int idx = this.LbxStatus.Items.IndexOf(this.item_editado);
            // A negative index means the remembered row was deleted after the double-click.
            if (idx < 0)
            {
                MessageBox.Show("Status não encontrado na lista!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.LimparDados();
                return;
            }
            this.LbxStatus.Items[idx] = TxtStatus.Text;
            this.LimparDados();
        }

        private void SalvarInformacoes()
        {
            // A new list is built, so the list passed to `SetarStatus` is left unchanged.
            this.ListaStatus = new List<string>();
            foreach (string item in LbxStatus.Items)
            {
                this.ListaStatus.Add(item);
            }

            // The rebuilt list is raised even when it is empty, before the form closes.
            OnAcao?.Invoke(this.ListaStatus);
            FecharTela();
        }

        private void FecharTela()
        {
            this.Close();
        }
    }
}
