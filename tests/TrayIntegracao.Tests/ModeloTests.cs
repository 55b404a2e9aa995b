/*
 * Tests the model layer in two parts. A connection list saved with an encrypted Banco is written
 * to Configuracoes.ArquivoConexoes without the plain password, and it reads back still marked as
 * encrypted until Descriptografar runs. The first order in Dados/loja.json is parsed into an
 * Order, and its internal seller is then resolved from a configuration rule.
 */
using System.Collections.Generic;
using System.IO;
using TrayIntegracao.Modelo;
using TrayIntegracao.Modelo.DTO;
using TrayIntegracao.Modelo.JSON;
using Xunit;

namespace TrayIntegracao.Tests
{
    public class ModeloTests
    {
        [Fact]
        public void ConexoesAreSavedEncryptedAndReadBack()
        {
            var banco = new Banco { NomeConexao = "ERP", TipoServidor = TipoBanco.Firebird, Servidor = "127.0.0.1", BaseDados = "/var/lib/erp.fdb", Usuario = "INTEGRACAO", Senha = "segredo" };
            var conexoes = new Conexoes { UltimaConexao = "ERP", UltimaPlataforma = 1 };
            conexoes.ListaBancos.Add(banco);
            // Criptografar runs before the save, so the entry that is written, and later read
            // back, has Criptografado set.
            banco.Criptografar();
            Configuracoes.SalvarConfiguracoes(conexoes);

            Assert.DoesNotContain("segredo", File.ReadAllText(Configuracoes.ArquivoConexoes));

            var lidas = Configuracoes.ObterConfiguracoes();
            var lido = Assert.Single(lidas.ListaBancos);
            Assert.True(lido.Criptografado);
            lido.Descriptografar();
            // The connection string is only compared after Descriptografar. It joins Servidor,
            // BaseDados, Usuario and Senha as Data Source, Initial Catalog, User ID and Password.
            Assert.Equal("Data Source=127.0.0.1;Initial Catalog=/var/lib/erp.fdb;User ID=INTEGRACAO;Password=segredo", lido.ConnectionString);
            Assert.Equal(1, lidas.UltimaPlataforma);
        }

        [Fact]
        public void CompleteOrderIsReadIntoOrder()
        {
            var loja = Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(Path.Combine("Dados", "loja.json")));
            // The raw order is wrapped as {"Order": ...} so that it has the ObjDadosPedido shape
            // that ObterObjetoJSON is asked for.
            Order pedido = Geral.ObterObjetoJSON<ObjDadosPedido>("{\"Order\": " + loja["orders"][0] + "}").Order;

            // The address with type "1" is the second one in the list, and it is the one read as
            // the delivery address.
            Assert.Equal("1", pedido.Customer.CustomerAddresses[1].CustomerAddress.type);
            Shippings entrega = pedido.Customer.CustomerAddresses[1].CustomerAddress;
            Assert.Equal("Rua Funchal", entrega.address);
            Assert.Equal("2", pedido.ProductsSold[0].ProductsSold.quantity);
            Assert.Equal("Azul", pedido.ProductsSold[0].ProductsSold.Sku[0].value);
            Assert.Equal("110.00", pedido.Payment[0].Payment.value);

            var config = new ConfiguracaoGeral();
            config.ConfigPedido.ConfigAdicionais = new ConfiguracoesAdicionais { VendInterno = new List<string> { "ML77=12" } };
            // With the single VendInterno rule "ML77=12", ObterVendedorInterno gives seller 12 for
            // this order.
            Assert.Equal(12, Geral.ObterVendedorInterno(config, pedido));
        }
    }
}
