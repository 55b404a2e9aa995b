/*
 * Runs Executor and the repositories over a SQL Server connection from BancoSqlServer.Banco(),
 * whose database is a Firebird one served as SQL Server. The class fixture gives every test in the
 * class the same database. Rows written by one test (filters, sequence numbers, integration
 * orders) stay there for the tests after it. Results are checked both through the repositories and
 * straight from the database with banco.Valor.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using TrayIntegracao.Modelo;
using TrayIntegracao.Modelo.DTO;
using TrayIntegracao.Repositorio;
using TrayIntegracao.Repositorio.ExecutorSql;
using TrayIntegracao.Repositorio.Repositorios;
using TrayIntegracao.Tests.Infra;
using Xunit;

namespace TrayIntegracao.Tests
{
    /// <summary>The repositories on a SQL Server connection, through the SQL Server stand-in.</summary>
    public class SqlServerTests : IClassFixture<BancoSqlServer>
    {
        private readonly BancoSqlServer banco;

        public SqlServerTests(BancoSqlServer banco)
        {
            this.banco = banco;
        }

        private ConfiguracaoGeral Configuracao()
        {
            // Besides the company and PosicaoTransacao "1", this helper sets the static
            // Configuracoes.CodPlataforma to 1. That value stays set after the test ends, which is
            // why tests that rely on it set it themselves.
            var config = new ConfiguracaoGeral { PosicaoTransacao = "1", Empresa = new Empresa { Codigo = 1, Id = "TESTE" } };
            config.ConfigPedido.ConfigAdicionais = new ConfiguracoesAdicionais { ZerarEstoqueVendaBloqueada = false, NaoConsiderarQtdPendente = false };
            Configuracoes.CodPlataforma = 1;
            return config;
        }

        [Fact]
        public void LoginOpensTheDatabaseAndAWrongPasswordIsRefused()
        {
            var config = banco.Banco();
            Assert.True(new Executor(config).TestaConexao(config.ConnectionString, TipoBanco.SqlServer));

            // Changing Senha on the same Banco makes the next ConnectionString read carry the
            // wrong password. The login error from the server reaches the caller as an
            // ApplicationException whose message holds the server's text.
            config.Senha = "errada";
            var erro = Assert.Throws<ApplicationException>(() => new Executor(config).TestaConexao(config.ConnectionString, TipoBanco.SqlServer));
            Assert.Contains("Login failed for user 'INTEGRACAO'", erro.Message);
        }

        [Fact]
        public void ParameterizedSelectAndUpdateReachTheDatabase()
        {
            Assert.Equal("LOJA FILIAL", new RepositorioEmpresa(banco.Banco()).ObterEmpresa(2).Nome);

            var repositorio = new RepositorioFiltro(banco.Banco());
            Configuracoes.CodPlataforma = 1;
            // Both saves are for platform 1 and Programa "1". Reading back gives the second URL,
            // so the later save is the one returned.
            repositorio.SalvarFiltro(new Filtro { Programa = "1", Registro = new ConfiguracaoGeral { URLApi = "http://loja.example/a" }.ToXmlString() });
            repositorio.SalvarFiltro(new Filtro { Programa = "1", Registro = new ConfiguracaoGeral { URLApi = "http://loja.example/b" }.ToXmlString() });

            Assert.Equal("http://loja.example/b", ConfiguracaoGeral.ObterConfiguracaoDoXml(repositorio.ObterFiltroConfiguracao().Registro).URLApi);
        }

        [Fact]
        public void TransactionRolledBackLeavesTheRowUnchanged()
        {
            var executor = new Executor(banco.Banco());
            executor.OpenConnectionWithTransaction();
            executor.ExecuteTransactionWithoutOpenConnection("Update Grupos Set Nome = @Nome Where Codigo = 10", new System.Collections.Generic.Dictionary<string, object> { { "@Nome", "OUTRO" } });
            // Passing false closes the transaction without keeping its work, so the Update never
            // shows. The Nome of group 10 reads back as FERRAMENTAS.
            executor.CloseConnectionWithTransaction(false);

            Assert.Equal("FERRAMENTAS", banco.Valor("Select Nome from Grupos Where Codigo = 10"));
        }

        [Fact]
        public void FirebirdErrorSurfacesAsSqlException()
        {
            // Firebird's "Table unknown" message is carried through unchanged inside a
            // SqlException.
            var erro = Assert.Throws<SqlException>(() => new Executor(banco.Banco()).GetDataTable("Select Nome from TabelaQueNaoExiste"));
            Assert.Contains("Table unknown", erro.Message);
        }

        [Fact]
        public void SentRowIsMarkedForTheCompanyPositionOnly()
        {
            // Runs the same check as the Firebird tests, here given the SQL Server connection and
            // this database.
            FirebirdTests.MarcarParaPosicao(banco.Banco(), banco);
        }

        [Fact]
        public void SequenceBatchNumbersEachCompanyFromOne()
        {
            var repositorio = new RepositorioBase(banco.Banco(), Configuracao(), FabricaDataBaseManager.NovoDataBaseManager(banco.Banco()));

            // Numbering is kept per company. Company 1 gets 1 and then 2, while company 2 still
            // starts at 1.
            Assert.Equal(1, repositorio.GetProximaSequencia("TesteSequencia", 1, true));
            Assert.Equal(2, repositorio.GetProximaSequencia("TesteSequencia", 1, true));
            Assert.Equal(1, repositorio.GetProximaSequencia("TesteSequencia", 2, true));
        }

        [Fact]
        public void IntegrationOrderInsertReturnsItsNewId()
        {
            var repositorio = new RepositorioIntegracaoPedido(banco.Banco(), Configuracao());
            IntegracaoPedido Novo(string numero) => new IntegracaoPedido
            {
                CodPlataforma = 1, NumeroPedidoOrigem = numero, DataColeta = DateTime.Now, EmpresaPedidoGerado = 1, CodPedidoGerado = 77,
                Observacoes = "", JsonPedido = "{}", CodCondPagto = "", CodRastreio = ""
            };

            int primeiro = repositorio.InserirIntegracaoPedido(Novo("7701"));
            int segundo = repositorio.InserirIntegracaoPedido(Novo("7702"));

            // Consecutive ids and the lookup by segundo that finds "7702" together show that
            // InserirIntegracaoPedido returns the new row's IdRegistro.
            Assert.Equal(primeiro + 1, segundo);
            Assert.Equal("7702", banco.Valor("Select NumeroPedidoOrigem from IntegracaoPedido Where IdRegistro = @p0", segundo));
        }

        [Fact]
        public void PendingSelectionTakesThePendingActiveAdOnly()
        {
            var pendentes = new RepositorioProduto(banco.Banco(), Configuracao()).ObterAnunciosPendentesAtualizacao();

            // Product 1001 must be in the pending list and product 1002 must not.
            Assert.Contains(pendentes, p => p.Codigo == 1001);
            Assert.DoesNotContain(pendentes, p => p.Codigo == 1002);
        }

        [Fact]
        public void KitStockIsWhatItsComponentsAllow()
        {
            var estoque = new RepositorioProduto(banco.Banco(), Configuracao()).ObterEstoqueVirtualNovo(1003, false);

            // The expected 5 for kit 1003 comes from its components, with the second argument
            // false.
            Assert.Equal(5, estoque.QtdEstoque);
        }
    }
}
