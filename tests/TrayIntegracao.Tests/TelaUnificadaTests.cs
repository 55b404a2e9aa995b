/*
 * Drives the unified screen FrmUnificado through its controls against the database named
 * testes_unificada and the LojaTray store server. Before each test, the constructor writes
 * Conexoes.json beside the test binaries with one connection whose connection string is encrypted,
 * so that the screen lists exactly that connection. ConfiguracaoSalva and SalvarConfiguracao read
 * and write that database's platform configuration directly. This lets a test seed settings, act
 * through the screen and then check what the screen stored. SalvarPelaTela registers its edit
 * before it clicks, because the configuration window opens during the click.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using TrayIntegracao.Modelo;
using TrayIntegracao.Modelo.DTO;
using TrayIntegracao.Repositorio;
using TrayIntegracao.Tests.Infra;
using TrayIntegracao.Unificada;
using Xunit;

namespace TrayIntegracao.Tests
{
    /// <summary>
    /// The unified screen over the Conexoes.json of the test run: one connection to the SQL Server
    /// stand-in's database, whose platform configuration points at the store stand-in.
    /// </summary>
    public class TelaUnificadaTests
    {
        /// <summary>
        /// Shared by the constructor, both configuration helpers and the final count query, so
        /// every step works on the same database.
        /// </summary>
        private readonly BancoSqlServer banco = new BancoSqlServer("testes_unificada");

        public TelaUnificadaTests()
        {
            var b = banco.Banco();
            // A SQL Server connection string built from the database's own fields and stored
            // TDES-encrypted, so the screen must decrypt it to fill its fields, as
            // SelectedConnectionIsShownDecrypted checks.
            string conexao = "Data Source=" + b.Servidor + ";Initial Catalog=" + b.BaseDados + ";User ID=" + b.Usuario + ";Password=" + b.Senha;
            // FrmUnificado reads BaseDirectory + "Conexoes.json".
            File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "Conexoes.json", new JObject
            {
                ["Conexoes"] = new JArray(new JObject
                {
                    ["NomeConexao"] = "ERP TESTES", ["IdEmpresa"] = 1, ["CodPlataforma"] = 1,
                    ["StringConnection"] = Utils.Criptografia.TDES.Encrypt(conexao, "CHAVE_TDES_PLACEHOLDER")
                })
            }.ToString());
        }

        private ConfiguracaoGeral ConfiguracaoSalva()
        {
            // Set to 1, the same platform code written for the connection in Conexoes.json, before
            // the repository is used.
            Configuracoes.CodPlataforma = 1;
            // The filter's Registro holds the configuration as XML; it is parsed back here, and
            // SalvarConfiguracao writes it with ToXmlString under Programa "1".
            return ConfiguracaoGeral.ObterConfiguracaoDoXml(new RepositorioFiltro(banco.Banco()).ObterFiltroConfiguracao().Registro);
        }

        private void SalvarConfiguracao(ConfiguracaoGeral config)
        {
            Configuracoes.CodPlataforma = 1;
            new RepositorioFiltro(banco.Banco()).SalvarFiltro(new Filtro { Programa = "1", Registro = config.ToXmlString() });
        }

        /// <summary>
        /// Opens the first connection's configuration from the unified screen, lets editar change
        /// it, saves and closes it; returns the messages shown meanwhile.
        /// </summary>
        private static string SalvarPelaTela(Action<FrmConfiguracoes> editar)
        {
            // The collector wraps the form, so it is disposed last and still catches messages
            // raised while the form closes.
            using (var caixas = new CaixasDeMensagem())
            using (var tela = new FrmUnificado())
            {
                tela.Show();
                Tela.Campo<ListBox>(tela, "LbxConexoes").SelectedIndex = 0;
                // Registered before the click at the end, because that click opens
                // FrmConfiguracoes; the callback edits, saves and closes that window.
                Tela.QuandoAbrir<FrmConfiguracoes>(configuracoes =>
                {
                    editar(configuracoes);
                    Tela.Campo<Button>(configuracoes, "BtnSalvar").PerformClick();
                    configuracoes.Close();
                });
                Tela.Campo<Button>(tela, "BtnVerConfig").PerformClick();
                // All shown message texts joined together; an empty string means that no message
                // appeared.
                return caixas.Todas;
            }
        }

        [Fact]
        public void SelectedConnectionIsShownDecrypted()
        {
            using (var caixas = new CaixasDeMensagem())
            using (var tela = new FrmUnificado())
            {
                tela.Show();
                Tela.Campo<ListBox>(tela, "LbxConexoes").SelectedIndex = 0;

                // Selecting the connection must show no message and must fill the fields from the
                // decrypted string.
                Assert.Equal("", caixas.Todas);
                Assert.Equal(banco.Banco().Servidor, Tela.Campo<TextBox>(tela, "TxtServidor").Text);
                Assert.Equal(banco.Arquivo, Tela.Campo<TextBox>(tela, "TxtBaseDados").Text);
                Assert.Equal("integracao", Tela.Campo<TextBox>(tela, "TxtSenha").Text);
            }
        }

        [Fact]
        public void ConfigurationIsOpenedAndSaved()
        {
            var config = ConfiguracaoSalva();
            config.Emails = "antes@loja.example";
            // With the key cleared and URLApi pointing at the store server, saving through the
            // screen has to obtain a fresh access key, which the non-empty Access_Token read back
            // afterwards confirms.
            config.ChaveAcesso = null;
            config.URLApi = LojaTray.Servidor.UrlApi;
            SalvarConfiguracao(config);

            Assert.Equal("", SalvarPelaTela(configuracoes =>
            {
                Assert.Equal("antes@loja.example", Tela.Campo<TextBox>(configuracoes, "TxtEmail").Text);
                Tela.Campo<TextBox>(configuracoes, "TxtEmail").Text = "depois@loja.example";
            }));

            var salva = ConfiguracaoSalva();
            Assert.Equal("depois@loja.example", salva.Emails);
            Assert.False(string.IsNullOrEmpty(salva.ChaveAcesso.Access_Token));

            // Saved again with its access expired while the store is out of reach: the key stays
            salva.ChaveAcesso.Date_Expiration_Access_Token = DateTime.Now.AddMinutes(-1);
            // Nothing listens on a free port, so the renewal forced by the expired token fails and
            // its error is shown. The refresh token read back equal to the saved one shows that
            // the failure left the stored key untouched.
            salva.URLApi = "http://127.0.0.1:" + LojaTray.PortaLivre() + "/web_api";
            SalvarConfiguracao(salva);
            Assert.Contains("Erro ao gerar Chave de Acesso da API", SalvarPelaTela(configuracoes => { }));
            Assert.Equal(salva.ChaveAcesso.Refresh_Token, ConfiguracaoSalva().ChaveAcesso.Refresh_Token);
        }

        [Fact]
        public void ExecutarIntegratesEachConnection()
        {
            // A copy of the first order in loja.json with id 9101 and status UNIFICADO is loaded
            // as the store's only order, so a run imports only that order.
            string arquivo = Path.GetTempFileName();
            var pedido = JObject.Parse(File.ReadAllText(Ambiente.Dados("loja.json")))["orders"][0];
            pedido["id"] = "9101";
            pedido["status"] = "UNIFICADO";
            File.WriteAllText(arquivo, new JObject { ["orders"] = new JArray(pedido) }.ToString());
            LojaTray.Servidor.Loja.Carregar(arquivo);
            var config = ConfiguracaoSalva();
            config.URLApi = LojaTray.Servidor.UrlApi;
            config.ImportarPedidos = true;
            config.ExportarProdutos = false;
            // Matches the order's status so that it is selected; with ExportarProdutos off, the
            // run only imports.
            config.ConfigPedido.StatusPedido = "UNIFICADO";
            SalvarConfiguracao(config);

            using (var tela = new FrmUnificado())
            {
                tela.Show();
                Tela.Campo<Button>(tela, "BtnExecutar").PerformClick();

                // The waiting text means the first run finished and the next one is scheduled;
                // Parar then stops that schedule.
                Assert.True(Tela.Esperar(() => Tela.Campo<Label>(tela, "LblProcessos").Text == "Aguardando próximo processamento..."));
                Tela.Campo<Button>(tela, "BtnParar").PerformClick();

                // Parar during a run: the run ends and the schedule stays off
                Tela.Campo<Button>(tela, "BtnExecutar").PerformClick();
                Tela.Campo<Button>(tela, "BtnParar").PerformClick();
                // Parar pressed mid-run must let the worker end, after which the timer must stay
                // disabled.
                Assert.True(Tela.Esperar(() => !Tela.Campo<System.ComponentModel.BackgroundWorker>(tela, "BgWorker").IsBusy));
                Tela.Processar();
                Assert.False(Tela.Campo<Timer>(tela, "temporizador").Enabled);
            }

            // Executar was clicked twice, yet exactly one row exists for 9101, and the store
            // order's status was changed to PEDIDO IMPORTADO.
            Assert.Equal(1, Convert.ToInt32(banco.Valor("Select Count(*) from IntegracaoPedido Where NumeroPedidoOrigem = '9101'")));
            Assert.Equal("PEDIDO IMPORTADO", (string)LojaTray.Servidor.Loja.Registros("orders").Single(o => (string)o["id"] == "9101")["status"]);
        }
    }
}
