/*
 * Checks the ERP data layer against the shared Firebird fixture. It covers opening a connection,
 * saving the platform configuration as XML and reading it back, and the per-company transaction
 * marks on Grupos. MarcarParaPosicao is public and static, so the same check can run on any Banco
 * and fixture pair.
 */
using System;
using TrayIntegracao.Modelo;
using TrayIntegracao.Modelo.DTO;
using TrayIntegracao.Repositorio;
using TrayIntegracao.Repositorio.ExecutorSql;
using TrayIntegracao.Tests.Infra;
using Xunit;

namespace TrayIntegracao.Tests
{
    public class FirebirdTests : IClassFixture<BancoFirebird>
    {
        private readonly BancoFirebird banco;

        public FirebirdTests(BancoFirebird banco)
        {
            this.banco = banco;
        }

        [Fact]
        public void ConnectionTestOpensTheDatabaseAndRefusesAWrongPassword()
        {
            var config = banco.Banco();
            // Banco() builds a new object per call, so changing Senha below touches only this
            // test's copy.
            Assert.True(new Executor(config).TestaConexao(config.ConnectionString, TipoBanco.Firebird));

            config.Senha = "errada";
            var erro = Assert.Throws<ApplicationException>(() => new Executor(config).TestaConexao(config.ConnectionString, TipoBanco.Firebird));
            Assert.StartsWith("Erro ao abrir Conexao:", erro.Message);
        }

        [Fact]
        public void PlatformConfigurationIsSavedAndReadBack()
        {
            var repositorio = new RepositorioFiltro(banco.Banco());
            Configuracoes.CodPlataforma = 1;
            var config = new ConfiguracaoGeral { URLApi = "http://127.0.0.1:8085/web_api", IdLoja = "123", Emails = "ação@loja.example" };

            // Saving twice under the same Programa must leave the second XML as the one read back,
            // and the non-ASCII e-mail must survive the XML and the database.
            repositorio.SalvarFiltro(new Filtro { Programa = "1", Registro = config.ToXmlString() });
            config.URLApi = "http://127.0.0.1:9000/web_api";
            repositorio.SalvarFiltro(new Filtro { Programa = "1", Registro = config.ToXmlString() });

            var lida = ConfiguracaoGeral.ObterConfiguracaoDoXml(repositorio.ObterFiltroConfiguracao().Registro);
            Assert.Equal("http://127.0.0.1:9000/web_api", lida.URLApi);
            Assert.Equal("ação@loja.example", lida.Emails);
        }

        [Fact]
        public void SentRowIsMarkedForTheCompanyPositionOnly()
        {
            MarcarParaPosicao(banco.Banco(), banco);
        }

        /// <summary>
        /// The group of the data set is pending for every position; once sent by the company at
        /// position 3 it stays pending for position 1 only.
        /// </summary>
        public static void MarcarParaPosicao(Banco config, BancoFirebird dados)
        {
            var geral = new ConfiguracaoGeral { PosicaoTransacao = "3" };
            var repositorio = new RepositorioBase(config, geral, FabricaDataBaseManager.NovoDataBaseManager(config));
            // Resets group 10 to pending with no company marks, so the test does not depend on
            // marks left on that row by earlier tests.
            dados.Executar("Update Grupos Set StatusTransacao = 1, TransacaoEmpresas = '' Where Codigo = 10");
            string pendentes = "Select Count(*) from Grupos " + repositorio.ComandoCondicaoStatusTransacao("", false);

            Assert.Equal(1, Convert.ToInt32(repositorio.ExecutorSql.ExecuteScalar(pendentes)));
            repositorio.ExecutorSql.ExecuteNonQuery("Update Grupos " + repositorio.ComandoSetarStatusTransacao("") + " Where Codigo = 10");

            // Position 3 writes an x as the third character, padding with spaces: "  x".
            Assert.Equal("  x", dados.Valor("Select TransacaoEmpresas from Grupos Where Codigo = 10"));
            Assert.Equal(0, Convert.ToInt32(repositorio.ExecutorSql.ExecuteScalar(pendentes)));
            geral.PosicaoTransacao = "1";
            // The condition text is built again because the repository sees the changed
            // PosicaoTransacao only then; pendentes still holds the text for position 3.
            Assert.Equal(1, Convert.ToInt32(repositorio.ExecutorSql.ExecuteScalar("Select Count(*) from Grupos " + repositorio.ComandoCondicaoStatusTransacao("", false))));
        }
    }
}
