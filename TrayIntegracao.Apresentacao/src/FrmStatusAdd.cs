using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TrayIntegracao.Apresentacao
{
    /// <summary>
    /// Tela para gerenciar os status adicionais de importação de pedidos.
    /// </summary>
    public partial class FrmStatusAdd : Form
    {
        /// <summary>
        /// Holds the caller's list until Confirmar, which replaces it with a new list. The caller's
        /// own list is never changed here.
        /// </summary>
        private List<string> ListaStatus;
        /// <summary>
        /// True only while editing an item picked by double-click. It lets that item be saved under
        /// its current name without tripping the duplicate check.
        /// </summary>
        private bool fl_existe;
        /// <summary>
        /// Item picked by double-click that the update button replaces.
        /// </summary>
        private string itemEditado;

        public delegate void Acao(List<string> StatusAdicionais);
        /// <summary>
        /// Raised only from Confirmar. Subscribers get the list box items in display order, and the
        /// form closes after they return.
        /// </summary>
        public event Acao OnAcao;

        /// <summary>
        /// Construtor da tela para gerenciar os status adicionais de importação de pedidos.
        /// </summary>
        public FrmStatusAdd()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Método para setar a lista de status Adicionais selecionadas pelo usuário.
        /// </summary>
        public void SetarStatus(List<string> StatusAdicionais)
        {
            // A null list becomes empty so the Load loop can iterate it. SetarStatus must run
            // before the form loads.
            if (StatusAdicionais == null) StatusAdicionais = new List<string>();
            ListaStatus = StatusAdicionais;
        }

        #region Métodos

        /// <summary>
        /// Evento do Load do formulário.
        /// </summary>
        private void FrmStatusAdd_Load(object sender, EventArgs e)
        {
            foreach (string status in ListaStatus)
            {
                LbxStatus.Items.Add(status);
            }

            LimparDados();
        }

        /// <summary>
        /// Método para limpar os dados da tela
        /// </summary>
        private void LimparDados()
        {
            TxtStatus.Clear();
            fl_existe = false;

            TxtStatus.Focus();
            BtnAddStatus.Enabled = true;
            BtnAltStatus.Enabled = false;
        }

        /// <summary>
        /// Método para validar os campos.
        /// </summary>
        private bool ValidarCampo(string campo)
        {
            // An empty field name validates everything, as the buttons do. Otherwise only
            // TxtStatus is checked.
            if (campo.Equals(TxtStatus.Name) || string.IsNullOrEmpty(campo))
            {
                if ((string.IsNullOrEmpty(TxtStatus.Text) || string.IsNullOrWhiteSpace(TxtStatus.Text)))
                {
                    MessageBox.Show($"Informe o Nome do Status!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    TxtStatus.Focus();
                    return false;
                }

                // The duplicate check is skipped in edit mode.
                if (!fl_existe)
                {
                    foreach (var status in LbxStatus.Items)
                    {
                        // An exact, case-sensitive match, so "Novo" and "novo" can both be in the
                        // list.
                        if (status.Equals(TxtStatus.Text))
                        {
                            MessageBox.Show($"Status já informado na lista!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            TxtStatus.Focus();
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Método para pegar o status selecionado no ListBox.
        /// </summary>
        private string ObterItemSelecionado()
        {
            if (LbxStatus.SelectedItem == null) return string.Empty;

            return (string)LbxStatus.SelectedItem;
        }

        #endregion

        #region Trata Eventos

        /// <summary>
        /// Evento para capturar a tecla Enter nos campos. 
        /// Esse mesmo evento aciona a validação dos campos. 
        /// </summary>
        private void KeyPress_Object(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == Convert.ToChar(Keys.Return))
            {
                e.Handled = true;

                Control ctrl = sender as Control;

                // On failure focus stays in the field. Otherwise Enter acts as Tab.
                if (!ValidarCampo(ctrl.Name)) return;

                SendKeys.Send("{TAB}");
            }
        }

        /// <summary>
        /// Capturando a tecla DEL para apagar o item do ListBox
        /// </summary>
        private void KeyUp_Object(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                // Deletion happens at once, with no confirmation.
                if (sender is ListBox)
                {
                    if (LbxStatus.SelectedItem != null)
                        LbxStatus.Items.Remove(LbxStatus.SelectedItem);
                }
            }
        }

        /// <summary>
        /// Trata o doubleclick do listbox para selecionar o item 
        /// e passar para o campo apropriado
        /// </summary>
        private void LbxStatus_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            TxtStatus.Text = ObterItemSelecionado();

            // With nothing selected the text box is emptied and the form stays in add mode.
            if (string.IsNullOrEmpty(TxtStatus.Text)) return;

            BtnAddStatus.Enabled = false;
            BtnAltStatus.Enabled = true;
            fl_existe = true;
            itemEditado = TxtStatus.Text;
            TxtStatus.Focus();
        }

        /// <summary>
        /// Eventos de clique acionados pelos botões
        /// </summary>
        private void Click_Botoes(object sender, EventArgs e)
        {
            Button senderButton = sender as Button;

            // The Tag strings must match the designer's Tag values. A button without a Tag does
            // nothing.
            if (senderButton.Tag == null) return;

            switch (senderButton.Tag.ToString())
            {
                case "AddStatus":
                    AdicionarStatus();
                    break;

                case "AltStatus":
                    AtualizarStatus();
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
        /// Método para adicionar o status na lista
        /// </summary>
        private void AdicionarStatus()
        {
            if (!ValidarCampo(string.Empty)) return;
            LbxStatus.Items.Add(TxtStatus.Text);
            LimparDados();
        }

        /// <summary>
        /// Método para atualizar o status na lista
        /// </summary>
        private void AtualizarStatus()
        {
            if (!ValidarCampo(string.Empty)) return;
            // Replaces the item picked by double-click; if it was removed meanwhile, nothing is replaced.
            int indice = LbxStatus.Items.IndexOf(itemEditado);
            if (indice >= 0) LbxStatus.Items[indice] = TxtStatus.Text;
            LimparDados();
        }

        /// <summary>
        /// Método para salvar as informações da tela.
        /// </summary>
        private void SalvarInformacoes()
        {
            ListaStatus = new List<string>();

            foreach (string status in LbxStatus.Items)
            {
                ListaStatus.Add(status);
            }

            OnAcao?.Invoke(ListaStatus);
            FecharTela();
        }

        /// <summary>
        /// Método para fechar a tela.
        /// </summary>
        private void FecharTela()
        {
            Close();
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
