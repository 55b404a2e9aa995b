/*
 * Exercises the main program's single-instance lock and several configuration dialogs by setting
 * their controls and clicking their buttons as a user would. Outcomes are read from the messages
 * collected by CaixasDeMensagem, from control state and from saved files. The lock check lives on
 * a type looked up by name and, like the list's double-click handler, is invoked through
 * Tela.Chamar. Tests that depend on a file delete it first, so each one starts from a known state.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using TrayIntegracao.Apresentacao;
using TrayIntegracao.Modelo;
using TrayIntegracao.Modelo.DTO;
using TrayIntegracao.Tests.Infra;
using Xunit;

namespace TrayIntegracao.Tests
{
    /// <summary>The start of the main program and the validation of its dialogs, as a user trips it.</summary>
    public class TelasPrincipaisTests
    {
        /// <summary>
        /// Kept beside the test binaries and deleted both before and after the test, so that a
        /// leftover lock cannot affect this or other runs.
        /// </summary>
        private static readonly string ArquivoLock = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "TrayIntegracaoLock.lck");

        [Fact]
        public void StaleLockRefusesTheStartAndNolockStartsAnyway()
        {
            // The type is found by its full name in the assembly that holds FrmPrincipal1.
            var programa = typeof(FrmPrincipal1).Assembly.GetType("TrayIntegracao.Apresentacao.TrayIntegracao");
            File.Delete(ArquivoLock);
            try
            {
                using (var caixas = new CaixasDeMensagem())
                {
                    // With no lock the first call creates the file and returns false, which lets
                    // the program start. The second call finds the file, shows the message and
                    // returns true. With -nolock it returns false even though the file exists.
                    Assert.False((bool)Tela.Chamar(programa, "ChecarInstanciaAberta", (object)new string[0]));
                    Assert.True(File.Exists(ArquivoLock));

                    Assert.True((bool)Tela.Chamar(programa, "ChecarInstanciaAberta", (object)new string[0]));
                    Assert.Contains("Já existe uma instância aberta em", caixas.Todas);

                    Assert.False((bool)Tela.Chamar(programa, "ChecarInstanciaAberta", (object)new[] { "-nolock" }));
                }
            }
            finally
            {
                File.Delete(ArquivoLock);
            }
        }

        [Fact]
        public void ConnectionWithoutNameIsNotConfirmedAndASavedOneIsChangedWithPlainValues()
        {
            // Deleted so that the list starts empty and Assert.Single below counts only the
            // connection made here.
            File.Delete(Configuracoes.ArquivoConexoes);
            using (var caixas = new CaixasDeMensagem())
            using (var tela = new FrmConexoes())
            {
                tela.Show();
                Tela.Campo<Button>(tela, "BtnNovo").PerformClick();
                Tela.Campo<TextBox>(tela, "TxtServidor").Text = "127.0.0.1";
                // With only a server filled in, confirming must report both the missing name and
                // the missing database.
                Tela.Campo<Button>(tela, "BtnConfirmar").PerformClick();

                Assert.Contains("Informe um nome para a Conexão!", caixas.Todas);
                Assert.Contains("Informe o nome da Base de Dados!", caixas.Todas);

                Tela.Campo<TextBox>(tela, "TxtNome").Text = "ERP";
                Tela.Campo<TextBox>(tela, "TxtBaseDados").Text = "/var/lib/erp.fdb";
                Tela.Campo<TextBox>(tela, "TxtUsuario").Text = "INTEGRACAO";
                Tela.Campo<Button>(tela, "BtnConfirmar").PerformClick();
                // A new one begun and cancelled keeps the confirmed one pending
                Tela.Campo<Button>(tela, "BtnNovo").PerformClick();
                Tela.Campo<Button>(tela, "BtnCancelar").PerformClick();
                Assert.True(Tela.Campo<Button>(tela, "BtnSalvar").Enabled);
                Tela.Campo<Button>(tela, "BtnSalvar").PerformClick();
                // Alterar reloads the saved connection, and the database path must appear as plain
                // text rather than encrypted.
                Tela.Campo<Button>(tela, "BtnAlterar").PerformClick();
                Assert.Equal("/var/lib/erp.fdb", Tela.Campo<TextBox>(tela, "TxtBaseDados").Text);
                Tela.Campo<TextBox>(tela, "TxtSenha").Text = "nova";
                Tela.Campo<Button>(tela, "BtnConfirmar").PerformClick();
                Tela.Campo<Button>(tela, "BtnSalvar").PerformClick();
            }

            // The new password must not be written to the file in plain text; decrypting the
            // single saved connection gives back both the path and the password.
            Assert.DoesNotContain("nova", File.ReadAllText(Configuracoes.ArquivoConexoes));
            var salvo = Assert.Single(Configuracoes.ObterConfiguracoes().ListaBancos);
            salvo.Descriptografar();
            Assert.Equal("/var/lib/erp.fdb|nova", salvo.BaseDados + "|" + salvo.Senha);
        }

        [Fact]
        public void CarrierCodeOfLessThanSevenCharactersIsRefused()
        {
            using (var caixas = new CaixasDeMensagem())
            using (var tela = new FrmConfigAdd())
            {
                tela.SetarConfigAdd(new ConfiguracoesAdicionais());
                tela.Show();
                // The option is chosen by the enum's value used as an index. "T123" has 4
                // characters, fewer than the seven required, so the item is refused and the list
                // stays empty.
                Tela.Campo<ComboBox>(tela, "CbxOpcoes").SelectedIndex = (int)EnumTipoOpcoes.Transportadora;
                Tela.Campo<TextBox>(tela, "TxtCodigoTray").Text = "SEDEX";
                Tela.Campo<TextBox>(tela, "TxtCodigoIxvinia").Text = "T123";
                Tela.Campo<Button>(tela, "BtnAdicionar").PerformClick();

                Assert.Contains("Código da Transportadora deverá possuir 7 dígitos", caixas.Todas);
                Assert.Empty(Tela.Campo<ListBox>(tela, "LbxLista").Items);
            }
        }

        [Fact]
        public void CustomStatusIsChangedInPlaceOnItsOwnDay()
        {
            using (var caixas = new CaixasDeMensagem())
            using (var tela = new FrmConfigAdd())
            {
                // Starts with one status, "5=10". The double-click loads it for editing, 12 is
                // typed as the new code, and Adicionar replaces the entry in place, giving "5=12"
                // with no message instead of a second entry.
                tela.SetarConfigAdd(new ConfiguracoesAdicionais { StatusPersonalizados = new List<string> { "5=10" } });
                tela.Show();
                Tela.Campo<ComboBox>(tela, "CbxOpcoes").SelectedIndex = (int)EnumTipoOpcoes.StatusPersonalizados;
                var lista = Tela.Campo<ListBox>(tela, "LbxLista");
                lista.SelectedIndex = 0;
                // Called directly, because setting SelectedIndex does not raise a double-click.
                Tela.Chamar(tela, "ListBox_DoubleClick", lista, System.EventArgs.Empty);
                Tela.Campo<TextBox>(tela, "TxtCodigoIxvinia").Text = "12";
                Tela.Campo<Button>(tela, "BtnAdicionar").PerformClick();

                Assert.Empty(caixas.Textos);
                Assert.Equal("5=12", Assert.Single(lista.Items));
            }
        }

        [Fact]
        public void CustomerTypeMustBeALetter()
        {
            using (var caixas = new CaixasDeMensagem())
            using (var tela = new FrmConfigAddCli())
            {
                tela.SetarConfiguracoes(new ConfiguracoesAdicionaisCliente { TipoCli = "C" });
                tela.Show();
                // The digit "1" replaces the valid letter "C", so confirming must show the
                // invalid-type message.
                Tela.Campo<TextBox>(tela, "TxtTipoCli").Text = "1";
                Tela.Campo<Button>(tela, "BtnConfirmar").PerformClick();

                Assert.Contains("Tipo de Entidade inválido!", caixas.Todas);
            }
        }

        [Fact]
        public void StatusAlreadyInTheListIsNotAddedTwice()
        {
            using (var caixas = new CaixasDeMensagem())
            using (var tela = new FrmStatusAdd())
            {
                // The text typed is identical to the only listed status, so the add is refused and
                // the list keeps a single item.
                tela.SetarStatus(new List<string> { "AGUARDANDO PAGAMENTO" });
                tela.Show();
                Tela.Campo<TextBox>(tela, "TxtStatus").Text = "AGUARDANDO PAGAMENTO";
                Tela.Campo<Button>(tela, "BtnAddStatus").PerformClick();

                Assert.Contains("Status já informado na lista!", caixas.Todas);
                Assert.Single(Tela.Campo<ListBox>(tela, "LbxStatus").Items);
            }
        }

        [Fact]
        public void ExtraCompanyMustExistInTheErp()
        {
            // Company 1 is the main company; 99 is typed as an extra company and is not found in
            // the database of a default BancoSqlServer, which produces the message.
            var geral = new ConfiguracaoGeral { Empresa = new Empresa { Codigo = 1, Nome = "LOJA MATRIZ" } };
            using (var caixas = new CaixasDeMensagem())
            using (var tela = new FrmEmpresasAdd(new BancoSqlServer().Banco(), geral))
            {
                tela.Show();
                Tela.Campo<TextBox>(tela, "TxtEmpresa").Text = "99";
                Tela.Campo<Button>(tela, "BtnAddEmp").PerformClick();

                Assert.Contains("Empresa não cadastrada!", caixas.Todas);
            }
        }

        [Fact]
        public void DebugDialogDoesNotCloseWithFileModeAndNoFolder()
        {
            // Cleared so that file processing is requested with no folder; returning must show the
            // message and leave the form visible.
            ConfigDebug.PastaArquivosProcessar = null;
            using (var caixas = new CaixasDeMensagem())
            using (var tela = new FrmDebug())
            {
                tela.Show();
                Tela.Campo<CheckBox>(tela, "ChkDesenvolvimento").Checked = true;
                Tela.Campo<CheckBox>(tela, "ChkProcessarPedidos").Checked = true;
                Tela.Campo<Button>(tela, "BtnRetornar").PerformClick();

                Assert.Contains("Para processamento de arquivos marcado é necessário informar uma pasta!", caixas.Todas);
                Assert.True(tela.Visible);
                Tela.Campo<CheckBox>(tela, "ChkProcessarPedidos").Checked = false;
                Tela.Campo<CheckBox>(tela, "ChkDesenvolvimento").Checked = false;
            }
        }
    }
}
