/*
 * Edits a list of database connection entries held in configuration and writes it back. On load,
 * the server-type combo is filled from the TipoBanco names, the data panel is cleared and
 * disabled, and the stored list is read, decrypted, sorted by name and bound to the connection
 * combo. Every button goes through Click_Botoes by its Tag. Nova and Alterar open the panel,
 * Confirmar and Excluir change only the in-memory list and set fl_alteracoes, and only Salvar, or
 * answering yes when closing, encrypts the list and writes it. The handlers share Con, ban,
 * flExisteConexao and fl_alteracoes, so the order of those calls decides what gets saved.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using TrayIntegracao.Modelo;
using TrayIntegracao.Modelo.DTO;
using TrayIntegracao.Repositorio;

namespace TrayIntegracao.Apresentacao
{
    public partial class FrmConexoes : Form
    {
        public FrmConexoes()
        {
            this.InitializeComponent();
        }

        #region Variáveis

        /// <summary>
        /// Replaced by the loaded configuration in CarregarConexoes; its entries stay decrypted
        /// while the form is open, except during SalvarRegistros.
        /// </summary>
        private Conexoes Con = new Conexoes();

        /// <summary>
        /// Filled by each ValidarCampos call, which clears it first; TestarConexao and
        /// GravarRegistro read it to build their error dialog.
        /// </summary>
        private List<String> Mensagens = new List<string>();

        private ErrorProvider ProviderError = new ErrorProvider();

        /// <summary>
        /// Set by Confirmar and Excluir and cleared after a successful save; it enables BtnSalvar
        /// and triggers the prompt on closing.
        /// </summary>
        private Boolean fl_alteracoes;

        /// <summary>
        /// True only after MoverParaTela loads an existing entry and false after LimparCampos. It
        /// locks the name field, enables Excluir, skips name validation and makes GravarRegistro
        /// replace ban instead of creating one.
        /// </summary>
        private Boolean flExisteConexao;

        /// <summary>
        /// Lets a test pass validation when the typed name already exists in the list.
        /// </summary>
        private Boolean apenasTeste;

        /// <summary>
        /// The entry being edited: taken from the list by AlterarRegistro or created by
        /// GravarRegistro, and removed by ExcluirRegistro.
        /// </summary>
        private Banco ban;

        /// <summary>
        /// Copied from the loaded configuration and written back unchanged on save.
        /// </summary>
        private String UltimaConexao;

        private Int32 UltimaPlataforma;

        #endregion Variáveis

        #region Eventos

        private void FrmConexoes_Load(object sender, EventArgs e)
        {
            // Must run before LimparCampos, which sets SelectedIndex to 0 and needs at least one
            // item in the combo.
            this.CbxTipoServ.Items.AddRange(Enum.GetNames(typeof(TipoBanco)));
            this.LimparCampos();
            this.HabilitarCampos(false);
            this.CarregarConexoes();
        }

        private void FrmConexoes_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The close proceeds whether the user answers No or the save fails, because e.Cancel
            // is never set.
            if (this.fl_alteracoes)
            {
                if (MessageBox.Show("Existem alterações pendentes. Deseja salvá-las?", "Alterações Pendentes", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    this.SalvarRegistros();
            }
        }

        private void KeyPress_Objeto(object sender, KeyPressEventArgs e)
        {
            // Enter is swallowed and validates only the control that raised it, found by its Name.
            // Focus moves on with Tab only when that check passes; for the combos and TxtSenha no
            // validation branch matches, so Enter always advances.
            if (e.KeyChar == Convert.ToChar(Keys.Return))
            {
                e.Handled = true;

                Control Objeto = sender as Control;

                if (!this.ValidarCampos(Objeto.Name))
                    return;

                SendKeys.Send("{TAB}");
            }
        }

        private void Click_Botoes(object sender, EventArgs e)
        {
            Button Objeto = sender as Button;

            if (Objeto.Tag == null)
                return;

            // The switch reads Tag rather than Text, so the & accelerators in Text do not affect
            // it; a Tag with no matching case does nothing.
            switch (Objeto.Tag.ToString())
            {
                case "Nova":
                    this.PrepararNovo();
                    break;
                case "Alterar":
                    this.AlterarRegistro();
                    break;
                case "Testar":
                    this.TestarConexao();
                    break;
                case "Confirmar":
                    this.GravarRegistro();
                    break;
                case "Excluir":
                    this.ExcluirRegistro();
                    break;
                case "Cancelar":
                    this.CancelarOperacao();
                    break;
                case "Salvar":
                    this.SalvarRegistros();
                    break;
                case "Fechar":
                    this.FecharTela();
                    break;
            }
        }

        #endregion Eventos

        #region Métodos

        /// <summary>Limpa os campos da tela.</summary>
        private void LimparCampos()
        {
            this.TxtNome.Clear();
            this.CbxTipoServ.SelectedIndex = 0;
            this.TxtServidor.Clear();
            this.TxtBaseDados.Clear();
            this.TxtUsuario.Clear();
            this.TxtSenha.Clear();

            this.ProviderError.Clear();

            // Puts the form back into new-entry mode for HabilitarCampos and ValidarCampos.
            this.flExisteConexao = false;
        }

        /// <summary>Carrega as conexões configuradas.</summary>
        private void CarregarConexoes()
        {
            // Unbinds before reloading so the combo never shows a list that is being replaced.
            this.CbxConexoes.DataSource = null;

            try
            {
                this.Con = Configuracoes.ObterConfiguracoes();

                // Entries are stored encrypted, so they are decrypted right after loading to show
                // plain values in the fields.
                this.CriptografarLista(false);

                this.OrdenarListaBancos();
                                
                if (this.CbxConexoes.Items.Count > 0)
                    this.CbxConexoes.SelectedIndex = 0;

                this.BtnAlterar.Enabled = this.CbxConexoes.Items.Count > 0;

                this.UltimaConexao = this.Con.UltimaConexao;
                this.UltimaPlataforma = this.Con.UltimaPlataforma;
            }
            catch (Exception ex)
            {
                // On a load failure the user can still create a new entry but cannot pick or edit
                // one.
                this.BtnAlterar.Enabled = false;
                this.CbxConexoes.Enabled = false;

                MessageBox.Show(ex.Message, "ERRO", MessageBoxButtons.OK, MessageBoxIcon.Error);

                this.BtnNovo.Focus();
            }
        }

        /// <summary>Ordena a lista de bancos por ordem alfabética.</summary>
        private void OrdenarListaBancos()
        {
            // The sort builds a new list of the same Banco objects, so ban still refers to an
            // element of the list.
            if (this.Con.ListaBancos.Count > 0)
                this.Con.ListaBancos = this.Con.ListaBancos.OrderBy(x => x.NomeConexao).ToList();

            // Clearing DataSource first makes the combo rebind even when the same list instance is
            // assigned again. After this the combo index equals the list index, which
            // AlterarRegistro relies on.
            this.CbxConexoes.DataSource = null;
            this.CbxConexoes.DataSource = this.Con.ListaBancos;
            this.CbxConexoes.Refresh();
        }

        /// <summary>Criptografa/descriptografa a lista de bancos.</summary>
        /// <param name="_status">Se é para criptografar.</param>
        private void CriptografarLista(Boolean _status)
        {
            // Each entry is changed in place, so a second call in the same direction would
            // transform values that are already transformed.
            if (this.Con != null && this.Con.ListaBancos.Count > 0)
            {
                for (int i = 0; i < this.Con.ListaBancos.Count; i++)
                {
                    if (_status)
                        this.Con.ListaBancos[i].Criptografar();
                    else
                        this.Con.ListaBancos[i].Descriptografar();
                }
            }
        }

        /// <summary>Habilita e desabilita controles da tela.</summary>
        /// <param name="_status">Se é para habilitar.</param>
        private void HabilitarCampos(Boolean _status)
        {
            // Disabling the panel also disables every field and button inside it.
            this.PanDados.Enabled = _status;

            if (_status)
            {
                this.TxtNome.Enabled = !this.flExisteConexao;
                this.BtnExcluir.Enabled = this.flExisteConexao;
            }
            
            this.CbxConexoes.Enabled = !_status;
            this.BtnNovo.Enabled = !_status;
            
            // Alterar is touched only when there is something to edit, so it stays disabled on an
            // empty list.
            if (this.CbxConexoes.Items.Count > 0)
                this.BtnAlterar.Enabled = !_status;
                        
            // Follows the pending flag whatever _status is.
            this.BtnSalvar.Enabled = this.fl_alteracoes;
        }

        /// <summary>Valida o campo recebido ou todos os campos da tela.</summary>
        /// <param name="_campo">Campo a validar.</param>
        /// <returns>Se os campos validados estão corretos.</returns>
        private Boolean ValidarCampos(String _campo)
        {
            this.ProviderError.Clear();
            this.Mensagens.Clear();

            // An empty _campo checks every field; a control name checks only the matching block.
            // For example, ValidarCampos("TxtServidor") checks only the server.
            if (_campo.Equals(this.TxtNome.Name) || String.IsNullOrEmpty(_campo))
            {
                // The name is locked while editing, so it is checked only for new entries.
                if (!this.flExisteConexao)
                {
                    if (String.IsNullOrEmpty(this.TxtNome.Text) || String.IsNullOrWhiteSpace(this.TxtNome.Text))
                    {
                        this.ProviderError.SetError(this.TxtNome, "Informe um nome para a Conexão!");
                        this.Mensagens.Add(this.ProviderError.GetError(this.TxtNome));
                    }
                    else
                    {
                        if (this.Con != null && this.Con.ListaBancos.Count > 0)
                        {
                            // The match is exact and case-sensitive against the trimmed text;
                            // TxtNome upper-cases typed letters. Typing "ERP" when "ERP" exists
                            // fails unless apenasTeste is set.
                            Banco bancoVer = this.Con.ListaBancos.Find(x => x.NomeConexao.Equals(this.TxtNome.Text.Trim()));

                            if (bancoVer != null && !this.apenasTeste)
                            {
                                this.ProviderError.SetError(this.TxtNome, "Já existe uma conexão com este nome!");
                                this.Mensagens.Add(this.ProviderError.GetError(this.TxtNome));
                            }
                        }
                    }
                }
            }

            if (_campo.Equals(this.TxtServidor.Name) || String.IsNullOrEmpty(_campo))
            {
                if (String.IsNullOrEmpty(this.TxtServidor.Text) || String.IsNullOrWhiteSpace(this.TxtServidor.Text))
                {
                    this.ProviderError.SetError(this.TxtServidor, "Informe o nome ou IP do Servidor!");
                    this.Mensagens.Add(this.ProviderError.GetError(this.TxtServidor));
                }
            }

            if (_campo.Equals(this.TxtBaseDados.Name) || String.IsNullOrEmpty(_campo))
            {
                if (String.IsNullOrEmpty(this.TxtBaseDados.Text) || String.IsNullOrWhiteSpace(this.TxtBaseDados.Text))
                {
                    this.ProviderError.SetError(this.TxtBaseDados, "Informe o nome da Base de Dados!");
                    this.Mensagens.Add(this.ProviderError.GetError(this.TxtBaseDados));
                }
            }

            if (_campo.Equals(this.TxtUsuario.Name) || String.IsNullOrEmpty(_campo))
            {
                if (String.IsNullOrEmpty(this.TxtUsuario.Text) || String.IsNullOrWhiteSpace(this.TxtUsuario.Text))
                {
                    this.ProviderError.SetError(this.TxtUsuario, "Informe o nome do Usuário para acesso à Base de Dados!");
                    this.Mensagens.Add(this.ProviderError.GetError(this.TxtUsuario));
                }
            }

            if (this.Mensagens.Count > 0)
                return false;
            else
                return true;
        }

        /// <summary>Move dados do banco para a tela.</summary>
        private void MoverParaTela()
        {
            this.TxtNome.Text = this.ban.NomeConexao;
            // The enum value is used directly as the combo index.
            this.CbxTipoServ.SelectedIndex = (Int32)this.ban.TipoServidor;
            this.TxtServidor.Text = this.ban.Servidor;
            this.TxtBaseDados.Text = this.ban.BaseDados;
            this.TxtUsuario.Text = this.ban.Usuario;
            this.TxtSenha.Text = this.ban.Senha;
            this.flExisteConexao = true;
        }

        /// <summary>Prepara a tela para nova conexão.</summary>
        private void PrepararNovo()
        {
            this.LimparCampos();
            this.HabilitarCampos(true);
            this.TxtNome.Focus();
        }

        /// <summary>Prepara a tela para alterar a conexão.</summary>
        private void AlterarRegistro()
        {
            if (this.CbxConexoes.SelectedItem == null)
                return;

            // Works because the combo is bound to this same sorted list.
            this.ban = this.Con.ListaBancos[this.CbxConexoes.SelectedIndex];
            this.MoverParaTela();
            this.HabilitarCampos(true);
            // Focus skips the name, which HabilitarCampos has just locked for an existing entry.
            this.CbxTipoServ.Focus();
        }

        /// <summary>Testa a conexão configurada.</summary>
        private void TestarConexao()
        {
            this.apenasTeste = true;

            if (!this.ValidarCampos(String.Empty))
            {
                StringBuilder sb = new StringBuilder();

                // Picks a singular or plural header from the number of collected messages.
                if (this.Mensagens.Count > 1)
                    sb.AppendLine("Foram encontrados os seguintes erros: ");
                else
                    sb.AppendLine("Foi encontrado o seguinte erro: ");

                foreach (String msg in this.Mensagens)
                {
                    sb.AppendLine(msg);
                }

                MessageBox.Show(sb.ToString(), "Erro", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                try
                {
                    TipoBanco tpbanco = (TipoBanco)Enum.Parse(typeof(TipoBanco), this.CbxTipoServ.Text);

                    Banco banAtual = new Banco
                    {
                        NomeConexao = this.TxtNome.Text.Trim(),
                        TipoServidor = (TipoBanco)Enum.Parse(typeof(TipoBanco), this.CbxTipoServ.Text, true),
                        Servidor = this.TxtServidor.Text.Trim(),
                        BaseDados = this.TxtBaseDados.Text.Trim(),
                        Usuario = this.TxtUsuario.Text.Trim(),
                        Senha = this.TxtSenha.Text.Trim(),
                    };

                    // Tests the values on screen in a temporary Banco; nothing is added to the
                    // list. A false result shows no message here.
                    Repositorio.ExecutorSql.Executor exec = new Repositorio.ExecutorSql.Executor(banAtual);
                                        
                    if (exec.TestaConexao(banAtual.ConnectionString, tpbanco))
                        MessageBox.Show("Conexão Efetuada com Sucesso!", "Sucesso!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "ERRO", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>Grava o registro no objeto de conexões.</summary>
        private void GravarRegistro()
        {
            // Cleared so that a duplicate name blocks the save.
            this.apenasTeste = false;

            if (!this.ValidarCampos(String.Empty))
            {
                StringBuilder sb = new StringBuilder();

                if (this.Mensagens.Count > 1)
                    sb.AppendLine("Foram encontrados os seguintes erros: ");
                else
                    sb.AppendLine("Foi encontrado o seguinte erro: ");

                foreach (String msg in this.Mensagens)
                {
                    sb.AppendLine(msg);
                }

                MessageBox.Show(sb.ToString(), "Erro", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                // On edit, the same object is removed and re-added with the new values; otherwise
                // a fresh Banco is created.
                if (this.flExisteConexao)
                    this.Con.ListaBancos.Remove(this.ban);
                else
                    this.ban = new Banco();

                this.ban.NomeConexao = this.TxtNome.Text.Trim();
                this.ban.TipoServidor = (TipoBanco)Enum.Parse(typeof(TipoBanco), this.CbxTipoServ.Text, true);
                this.ban.Servidor = this.TxtServidor.Text.Trim();
                this.ban.BaseDados = this.TxtBaseDados.Text.Trim();
                this.ban.Usuario = this.TxtUsuario.Text.Trim();
                this.ban.Senha = this.TxtSenha.Text.Trim();

                // Adding and then re-sorting keeps the combo alphabetical, so a renamed or new
                // entry lands in its sorted position.
                this.Con.ListaBancos.Add(this.ban);
                
                this.OrdenarListaBancos();

                // The change lives only in memory until SalvarRegistros runs.
                this.fl_alteracoes = true;

                this.LimparCampos();
                this.HabilitarCampos(false);

                this.CbxConexoes.Focus();
            }
        }

        /// <summary>Exclui a conexão selecionada.</summary>
        private void ExcluirRegistro()
        {
            // Answering No leaves the entry and the panel as they were.
            if (MessageBox.Show("Deseja realmente excluir esta Conexão?", "Exclusão", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;

            // ban is the entry loaded by AlterarRegistro, since Excluir is enabled only for an
            // existing connection.
            this.Con.ListaBancos.Remove(this.ban);

            this.OrdenarListaBancos();

            this.fl_alteracoes = true;

            this.LimparCampos();
            this.HabilitarCampos(false);
        }

        /// <summary>Cancela a operação de nova/alterar.</summary>
        private void CancelarOperacao()
        {
            this.LimparCampos();
            this.HabilitarCampos(false);

            this.CbxConexoes.Focus();
        }

        /// <summary>Salva os registros configurados.</summary>
        private void SalvarRegistros()
        {
            try
            {
                // The in-memory entries are encrypted in place for the file and decrypted again
                // after it is written (or fails), so the fields go on showing plain values.
                this.CriptografarLista(true);

                // Writes back the values captured at load time.
                this.Con.UltimaConexao = this.UltimaConexao;
                this.Con.UltimaPlataforma = this.UltimaPlataforma;

                // If this throws, the catch still decrypts the list.
                Configuracoes.SalvarConfiguracoes(this.Con);
                this.CriptografarLista(false);

                MessageBox.Show("Conexões salvas com sucesso!", "Sucesso!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                // Clears and disables the panel.
                this.CancelarOperacao();

                // Cleared after the write, so closing no longer prompts.
                this.fl_alteracoes = false;

                this.CbxConexoes.Focus();
            }
            catch (Exception ex)
            {
                // A failed write leaves the entries decrypted too.
                this.CriptografarLista(false);
                MessageBox.Show(ex.Message, "ERRO", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>Fecha a tela.</summary>
        private void FecharTela()
        {
            // Close raises FormClosing, which offers to save pending changes.
            this.Close();
        }
        #endregion Métodos
    }
}
