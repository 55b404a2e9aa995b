using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IXVINIA.Framework.Helpers;
using Newtonsoft.Json.Linq;
using TrayIntegracao.Modelo;
using TrayIntegracao.Modelo.JSON;
using TrayIntegracao.Tests.Infra;
using TrayIntegracao.WebService;
using Xunit;

namespace TrayIntegracao.Tests
{
    /// <summary>
    /// xUnit gives all tests of this class one BancoFirebird; the database file is loaded once per
    /// run, so rows changed here are also seen by other classes using that fixture.
    /// </summary>
    public class ApiLojaTests : IClassFixture<BancoFirebird>
    {
        private readonly BancoFirebird banco;

        public ApiLojaTests(BancoFirebird banco)
        {
            this.banco = banco;
        }

        [Fact]
        public void TokenIsGeneratedFromTheCodeAndRefreshedFromTheRefreshToken()
        {
            var config = LojaTray.Configuracao();

            var chave = Geral.GerarChaveAcessoAPI(config);
            Assert.False(string.IsNullOrEmpty(chave.Access_Token));
            Assert.True(chave.Date_Expiration_Access_Token > DateTime.Now);

            config.ChaveAcesso = chave;
            var renovada = Geral.AtualizarChaveAcessoAPI(config);
            Assert.Equal(chave.Refresh_Token, renovada.Refresh_Token);
            Assert.NotEqual(chave.Access_Token, renovada.Access_Token);

            // With a wrong code the token request must fail and surface as an Exception whose
            // message contains "(401)".
            config.CodeAuth = "codigo-errado";
            Assert.Contains("(401)", Assert.Throws<Exception>(() => Geral.GerarChaveAcessoAPI(config)).Message);
        }

        [Fact]
        public void ValidityCheckRefreshesAnExpiredAccessTokenAndGeneratesWithoutOne()
        {
            var config = LojaTray.Configuracao();
            // The flag is static, so this value stays in force for the tests that run after this
            // one.
            Geral.fl_primeiraExecucao = false;

            Geral.ChecarValidadeChaveAcessoAPI(config);
            var gerada = config.ChaveAcesso;

            // Moving the expiry one minute into the past makes the next check refresh: same
            // refresh token, new access token.
            config.ChaveAcesso.Date_Expiration_Access_Token = DateTime.Now.AddMinutes(-1);
            Geral.ChecarValidadeChaveAcessoAPI(config);
            Assert.Equal(gerada.Refresh_Token, config.ChaveAcesso.Refresh_Token);
            Assert.NotEqual(gerada.Access_Token, config.ChaveAcesso.Access_Token);

            var valida = config.ChaveAcesso.Access_Token;
            // With a key still valid, the check yields a single item, the query parameter
            // "access_token=" followed by the token.
            Assert.Equal("access_token=" + valida, Geral.ChecarValidadeChaveAcessoAPI(config).Single());
        }

        [Fact]
        public void OrderListOfSeveralPagesIsReadPageByPage()
        {
            // Ids 20001 to 20035, all with the status queried below, so the store holds 35
            // matching orders.
            var pedidos = new JArray(Enumerable.Range(20001, 35).Select(id => new JObject
            {
                ["id"] = id.ToString(), ["status"] = "EM SEPARACAO", ["customer_id"] = "55", ["date"] = "2026-12-02"
            }));
            string arquivo = Path.GetTempFileName();
            File.WriteAllText(arquivo, new JObject { ["orders"] = pedidos }.ToString());
            LojaTray.Servidor.Loja.Carregar(arquivo);
            var comunicacao = new ComunicacaoWebServicePedidos(LojaTray.Configuracao(), banco.Banco());

            // Only two pages are read, so the id assertion holds only if a page carries at least
            // 18 orders, and page one must hold the highest ids, since the expected list runs from
            // 20035 down to 20001.
            ObjPedidos primeira = comunicacao.ObterPedidosNovo(1, "EM SEPARACAO");
            ObjPedidos segunda = comunicacao.ObterPedidosNovo(2, "EM SEPARACAO");

            Assert.Equal("35", primeira.paging.total);
            var ids = Geral.ToListObject<Order>(primeira.Orders.ToArray()).Concat(Geral.ToListObject<Order>(segunda.Orders.ToArray())).Select(p => p.id).ToList();
            Assert.Equal(Enumerable.Range(20001, 35).Reverse().Select(i => i.ToString()), ids);
        }

        [Fact]
        public void ProductIsCreatedThenUpdated()
        {
            var config = LojaTray.Configuracao();
            // Price updating is switched on so that the update below is expected to carry the new
            // price.
            config.ConfigProduto.AtualizarPreco = true;
            var comunicacao = new ComunicacaoWebServiceProduto(config, banco.Banco());
            var produto = new Produto
            {
                Codigo = 7001, Descricao = "MARTELO UNHA 27MM", DescricaoCurta = "Martelo", RefComercial = "Martelo de aço",
                PrecoVenda = 59.9m, PesoBruto = 1, QuantidadeEstoque = 12, DataCadastro = DateTime.Today,
                Marca = new Marca { Codigo = "1", Nome = "FERRAMENTAS OURO", IdSite = "1" },
                Grupo = new Grupo { Codigo = 10, Nome = "FERRAMENTAS", IdSite = "5" },
                IdsCategorias = new[] { 5 }, NumFabricante = "MU27", NCM = "8205.20.00", CodigoBarras = "7890000000017",
                PrazoGarantia = "90 dias", Disponivel = "imediata", UrlVideoAnuncio = "", IdSite = ""
            };

            // Creating must mark the product as updated and fill IdSite, which starts empty and is
            // used below to find the store's record.
            produto = comunicacao.CadastrarProdutoAPI(produto);
            Assert.True(produto.Atualizado);
            produto.PrecoVenda = 1234.5m;
            produto = comunicacao.AtualizarDadosProdutoAPI(produto);

            Assert.True(produto.Atualizado);
            // The store keeps the price with two decimals, so 1234.5 becomes "1234.50", and the
            // reference comes from Codigo.
            var naLoja = LojaTray.Servidor.Loja.Registros("products").Single(p => (string)p["id"] == produto.IdSite);
            Assert.Equal("MARTELO UNHA 27MM", (string)naLoja["name"]);
            Assert.Equal("1234.50", (string)naLoja["price"]);
            Assert.Equal("7001", (string)naLoja["reference"]);
        }

        [Fact]
        public void ErrorMailReachesTheMailApi()
        {
            var resposta = new GerenteEmailHelper().EnviaEmail(new EmailRequestIxvinia
            {
                NomeRemetente = "Integração Loja Virtual", Titulo = "Erros na Integração com a Loja Virtual",
                Mensagem = "Erro de teste", Destinatarios = "suporte@loja.example", Remetente = "suporte@integracao.example"
            }).Result;

            Assert.True(resposta.IsSucesso, resposta.Mensagem);
            Assert.Contains(LojaTray.Servidor.Email.Emails, e => (string)e["Mensagem"] == "Erro de teste" && (string)e["Destinatarios"] == "suporte@loja.example");
        }
    }
}
