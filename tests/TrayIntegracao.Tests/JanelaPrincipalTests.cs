/*
 * Drives the main window through its buttons and fields the way a user would, then reads the ERP
 * rows through the database helper and the store records through the store server to check what
 * each job left behind. Each test builds its own JanelaPrincipal, so each one starts from fresh
 * data and a fresh store, and the window is disposed at the end of the using block. Tests that
 * open modal dialogs register a Tela.QuandoAbrir or Tela.EscolherPasta timer before the click.
 * Message boxes are answered by the window's CaixasDeMensagem, and their texts are checked
 * afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using TrayIntegracao.Apresentacao;
using TrayIntegracao.Modelo;
using TrayIntegracao.Modelo.DTO;
using TrayIntegracao.Modelo.JSON;
using TrayIntegracao.Tests.Infra;
using Xunit;

namespace TrayIntegracao.Tests
{
    /// <summary>
    /// The main window's jobs, run from its buttons on a SQL Server connection against the store
    /// stand-in, each on a fresh copy of the tests' ERP and store data, asserting the ERP rows and
    /// store records the job leaves.
    /// </summary>
    public class JanelaPrincipalTests
    {
        /// <summary>
        /// Finds the one store record in the table whose field equals the value as a string. It
        /// returns null when nothing matches, and SingleOrDefault throws when more than one record
        /// matches, so a duplicated record fails the test here.
        /// </summary>
        private static JObject NaLoja(JanelaPrincipal janela, string tabela, string campo, string valor)
        {
            return janela.Loja.Loja.Registros(tabela).SingleOrDefault(r => (string)r[campo] == valor);
        }

        [Fact]
        public void ExecutarImportsTheCustomersOfTheStoreOrders()
        {
            // A new window per test gives a database and a store of its own, so rows written here
            // are not seen by other tests.
            using (var janela = new JanelaPrincipal())
            {
                // Marcar unticks every job box first, so only the customer job runs in this cycle.
                janela.Marcar("ChkClientes");
                janela.Executar();

                Assert.Equal("MARIA DA SILVA", janela.Banco.Valor("Select RazaoSocial from Entidades Where NumCnpj = '12345678909'"));
                // The delivery city, Londrina, is only in IBGECidades: it is created from there.
                Assert.Equal(4113700, Convert.ToInt32(janela.Banco.Valor("Select C.CodIBGE from Entidades E join Cidades C on C.Codigo = E.CodCidadeEntrega Where E.NumCnpj = '12345678909'")));
                // Her billing address is number 1500 of the street where she lives at 1000.
                Assert.Equal("1500", janela.Banco.Valor("Select NumeroEnderecoCob from Entidades Where NumCnpj = '12345678909'"));

                // An order of hers under an accented name updates her, written as a new customer is
                var pedido = JObject.Parse(File.ReadAllText(Ambiente.Dados("loja.json")))["orders"][0];
                // A new order id makes the store present this as an order not yet imported, while
                // the customer stays the same person as before.
                pedido["id"] = "9201";
                pedido["status"] = "CLIENTE ATUALIZADO";
                // The accented name is expected back in upper case without accents, the form the
                // first import used for her name.
                pedido["Customer"]["name"] = "Maria José da Silva";
                string arquivo = Path.GetTempFileName();
                File.WriteAllText(arquivo, new JObject { ["orders"] = new JArray(pedido) }.ToString());
                // Carregar swaps the store's data for a file holding just this one order.
                janela.Loja.Loja.Carregar(arquivo);
                // This switch is set on the window's in-memory settings. Without it, the order
                // import would leave the existing customer as it was.
                janela.Campo<ConfiguracoesAdicionaisCliente>("ConfigAddCli").AtualizarCliente = true;
                // Only orders whose status matches this text are fetched, so the order above is
                // given the same status.
                janela.Campo<TextBox>("TxtStatusPed").Text = "CLIENTE ATUALIZADO";
                janela.Marcar("ChkPedidos");
                janela.Executar();

                Assert.Equal("MARIA JOSE DA SILVA", janela.Banco.Valor("Select RazaoSocial from Entidades Where NumCnpj = '12345678909'"));
            }
        }

        [Fact]
        public void ExecutarImportsTheOrderAndSendsStatusNoteInvoiceAndTrackingBack()
        {
            using (var janela = new JanelaPrincipal())
            {
                janela.Marcar("ChkPedidos");
                janela.Executar();

                // IntegracaoPedido links the store order number to the ERP order that was
                // generated for it, and the next query uses that number.
                int pedido = Convert.ToInt32(janela.Banco.Valor("Select CodPedidoGerado from IntegracaoPedido Where NumeroPedidoOrigem = '9001'"));
                // @p0 takes the first extra argument, the generated order code. Two units of
                // product 1001 are expected across its stock movements.
                Assert.Equal(2m, Convert.ToDecimal(janela.Banco.Valor("Select Sum(QuantPedida) from MovEstoque Where CodPedido = @p0 and CodProduto = 1001", pedido)));
                var loja = NaLoja(janela, "orders", "id", "9001");
                // Once imported, the store order is sent back the imported status along with a
                // note that carries the ERP order code.
                Assert.Equal("PEDIDO IMPORTADO", (string)loja["status"]);
                Assert.Contains("Pedido IXVINIA " + pedido, (string)loja["customer_note"]);

                // The billed order 50 of store order 9002: its invoice and tracking code.
                var nota = Assert.Single(janela.Loja.Loja.Registros("invoices"));
                Assert.Equal("1234", (string)nota["number"]);
                Assert.Contains("nfeProc", (string)nota["xml_danfe"]);
                Assert.Equal("BR123456789BR", janela.Banco.Valor("Select NumRastreio from Pedidos Where CodPedido = 50"));
            }
        }

        [Fact]
        public void PlatformConfiguredFromScratchRunsOrdersWithTheirCustomersAndTheStockCheck()
        {
            // configurada: false deletes the saved filters and types nothing, so every field below
            // has to be filled before saving.
            using (var janela = new JanelaPrincipal(configurada: false))
            {
                janela.Marcar("ChkPedidos");
                var campos = new System.Collections.Generic.Dictionary<string, string>
                {
                    ["TxtPosicao"] = "1", ["TxtIntervalo"] = "5", ["TxtIdLoja"] = "123", ["TxtUrlApi"] = janela.Loja.UrlApi, ["TxtCodeAuth"] = "codigo-autorizacao",
                    ["TxtStatusPed"] = "A ENVIAR", ["TxtCodStatusPedImp"] = "5", ["TxtCodStatusPedIxvinia"] = "1", ["TxtCodOperacao"] = "1"
                };
                // Each text box is set by its field name, the way a user would type into it.
                foreach (var campo in campos)
                    janela.Campo<TextBox>(campo.Key).Text = campo.Value;
                janela.Campo<MaskedTextBox>("MskDtPedIni").Text = "01/11/2026";
                // Saving before Executar is needed, because the run reads the saved configuration.
                janela.Campo<Button>("BtnSalvar").PerformClick();
                janela.Executar();

                // The interval is typed in minutes and the timer keeps milliseconds: 5 minutes
                // times 60000 gives 300000.
                Assert.Equal(5 * 60000, janela.Campo<Timer>("TimerProcessos").Interval);
                Assert.Equal("MARIA DA SILVA", janela.Banco.Valor("Select RazaoSocial from Entidades Where NumCnpj = '12345678909'"));
                Assert.NotNull(janela.Banco.Valor("Select CodPedidoGerado from IntegracaoPedido Where NumeroPedidoOrigem = '9001'"));

                // A second job on the same window: the stock check together with product import,
                // run through the options button and not through Executar.
                janela.Marcar("ChkAtualizarEstoque");
                janela.Campo<CheckBox>("ChkImpProdutos").Checked = true;
                janela.Campo<RadioButton>("RbChecarEstoque").Checked = true;
                janela.Clicar("BtnProcOpcoes");
                // One product is expected to be listed as having pending stock.
                Assert.Equal(1, janela.Campo<DataGridView>("DgvEstoquePendente").Rows.Count);
            }
        }

        [Fact]
        public void ErpOrderStatusIsSentAsTheMappedStoreStatus()
        {
            using (var janela = new JanelaPrincipal())
            {
                // The entry pairs an ERP order status with a store status code. It is added to the
                // window's in-memory settings, so no save is needed.
                janela.Campo<ConfiguracoesAdicionais>("ConfigAdd").Status.Add("3=5");
                janela.Marcar("ChkPedidos");
                janela.Executar();

                // Store order 9002 belongs to ERP order 50, and its status is expected to arrive
                // in the store as the mapped status.
                Assert.Equal("ENVIADO", (string)NaLoja(janela, "orders", "id", "9002")["status"]);
                // A flag of 1 in SincPedidos marks the ERP order as sent.
                Assert.Equal(1, Convert.ToInt32(janela.Banco.Valor("Select FlagAtualizado from SincPedidos Where CodPedido = 50")));
            }
        }

        [Fact]
        public void ExecutarExportsProductsWithBrandCategoryPricesImagesVariationsAndLots()
        {
            using (var janela = new JanelaPrincipal())
            {
                // Export, prices, stock and images all run in one cycle, and the image URLs are
                // built from the base typed below.
                janela.Marcar("ChkExpProdutos", "ChkAtualizarPrecos", "ChkAtualizarEstoque", "ChkImagem");
                janela.Campo<TextBox>("TxtUrlImagens").Text = "http://imagens.example/fotos/";
                janela.Executar();

                var martelo = NaLoja(janela, "products", "reference", "1001");
                // The store keeps price and stock as strings, so they are compared as text: 100.00
                // and 10 for the hammer.
                Assert.Equal("100.00", (string)martelo["price"]);
                Assert.Equal("10", (string)martelo["stock"]);
                Assert.Equal("5", (string)martelo["category_id"]);
                Assert.Equal("FERRAMENTAS OURO", (string)martelo["brand"]);
                // The id the store assigned is written back to the ad as its site reference.
                Assert.Equal((string)martelo["id"], janela.Banco.Valor("Select RefProdutoSite from ProdutosAnuncio Where CodProduto = 1001"));

                var camiseta = NaLoja(janela, "products", "reference", "1004");
                var tamanhos = janela.Loja.Loja.Registros("variants").Where(v => (string)v["product_id"] == (string)camiseta["id"]).ToList();
                // The size variants come in the order P then M, each with its own stock (4 and 6).
                Assert.Equal(new[] { "P", "M" }, tamanhos.Select(v => (string)v["Sku"][0]["value"]));
                Assert.Equal(new[] { "4", "6" }, tamanhos.Select(v => (string)v["stock"]));
                var fotos = janela.Loja.Loja.Registros("images");
                // The space in the image file name is expected percent-encoded in the URL.
                Assert.Contains(fotos, f => (string)f["owner"] == "products" && (string)f["owner_id"] == (string)camiseta["id"] && (string)f["url"] == "http://imagens.example/fotos/camiseta%20p.jpg");
                Assert.Contains(fotos, f => (string)f["owner"] == "variants" && (string)f["owner_id"] == (string)tamanhos[0]["id"]);

                var arame = NaLoja(janela, "products", "reference", "1007");
                // The lot variants of product 1007 are named after their quantities.
                Assert.Equal(new[] { "10 UNIDADES", "20 UNIDADES" }, janela.Loja.Loja.Registros("variants").Where(v => (string)v["product_id"] == (string)arame["id"]).Select(v => (string)v["Sku"][0]["value"]));

                // No product is left with FlagAtualizado 0, meaning every one was sent.
                Assert.Equal(0, Convert.ToInt32(janela.Banco.Valor("Select Count(*) from SincProduto Where FlagAtualizado = 0")));
                // Every variant row of the ads has received the store's variant id.
                Assert.Equal(0, Convert.ToInt32(janela.Banco.Valor("Select Count(*) from ProdutosAnuncioGrade Where Coalesce(IdGradeSite, '') = ''")));
            }
        }

        [Fact]
        public void PromotionalPriceRunsFromTheConfiguredStartToTheItemsOwnEnd()
        {
            using (var janela = new JanelaPrincipal())
            {
                // Promotion needs prices to be sent and a price list, typed here as list 2, which
                // holds the promotional price.
                janela.Marcar("ChkExpProdutos", "ChkAtualizarPrecos");
                janela.Campo<CheckBox>("ChkPromocao").Checked = true;
                janela.Campo<TextBox>("TxtLista").Text = "2";
                janela.Campo<MaskedTextBox>("MskValIni").Text = "01/12/2026";
                janela.Campo<MaskedTextBox>("MskValFim").Text = "31/12/2026";
                janela.Executar();

                var martelo = NaLoja(janela, "products", "reference", "1001");
                // The hammer's promotional price of 90.00 comes from list 2.
                Assert.Equal("90.00", (string)martelo["promotional_price"]);
                // The promotion starts on the date typed in MskValIni, but its end is taken from
                // the item's own end date and not from MskValFim.
                Assert.Equal("2026-12-01", (string)martelo["start_promotion"]);
                Assert.Equal("2099-12-31", (string)martelo["end_promotion"]);
            }
        }

        [Fact]
        public void StockIsSummedOverTheExtraCompanies()
        {
            using (var janela = new JanelaPrincipal())
            {
                // Only the stock job runs, with stocks summed across companies.
                janela.Marcar("ChkAtualizarEstoque");
                janela.Campo<CheckBox>("ChkSomarEstoques").Checked = true;
                // The dialog opens modally on the test's thread, so the answering timer has to be
                // set up before the click that opens it and runs inside the dialog's loop.
                Tela.QuandoAbrir<FrmEmpresasAdd>(dialogo =>
                {
                    Tela.Campo<TextBox>(dialogo, "TxtEmpresa").Text = "2";
                    Tela.Campo<Button>(dialogo, "BtnAddEmp").PerformClick();
                    Tela.Campo<Button>(dialogo, "BtnConfirmar").PerformClick();
                });
                // This click blocks until the timer's action confirms the dialog with company 2
                // added.
                janela.Campo<Button>("BtnAddEmpEstoque").PerformClick();
                janela.Executar();

                // Product 1002 (store id 501) has 7 in company 1 and 3 in company 2, so 7 + 3 =
                // 10.
                Assert.Equal("10", (string)NaLoja(janela, "products", "id", "501")["stock"]);
                Assert.Equal(1, Convert.ToInt32(janela.Banco.Valor("Select FlagAtualizado from SincEstoqueProduto Where CodProduto = 1002")));
                // With the hammer as its similar, the hammer's 10 + 5 is added to its own 7 + 3
                janela.Banco.Executar("Update Produtos Set CodSimilaridade = 7 Where Codigo in (1001, 1002)");
                janela.Banco.Executar("Insert into ProdutosSimilares (CodSimilaridade, CodProduto) values (7, 1001)");
                janela.Banco.Executar("Insert into ProdutosSimilares (CodSimilaridade, CodProduto) values (7, 1002)");
                janela.Banco.Executar("Update SincEstoqueProduto Set FlagAtualizado = 0 Where CodProduto = 1002");
                janela.Executar();

                // Summed as the comment above says: 10 + 5 + 7 + 3 = 25.
                Assert.Equal("25", (string)NaLoja(janela, "products", "id", "501")["stock"]);
            }
        }

        [Fact]
        public void SchemaCheckOnChoosingTheConnectionRecreatesADroppedTableThatTheStockJobUses()
        {
            using (var janela = new JanelaPrincipal())
            {
                // The table is dropped behind the window's back, so the stock job would fail
                // without the schema check.
                janela.Banco.Executar("Drop table SincEstoqueProdutoLog");
                var conexoes = janela.Campo<ComboBox>("CbxConexoes");
                // Calling the combo's handler directly runs the check that choosing a connection
                // triggers.
                Tela.Chamar(janela.Tela, "SelectedIndexChanged_Objeto", conexoes, EventArgs.Empty);
                janela.Marcar("ChkAtualizarEstoque");
                janela.Executar();

                // No message box means no error was shown to the user.
                Assert.Empty(janela.Caixas.Textos);
                // The log table exists again, and it now records the stock sent for product 1002.
                Assert.Equal(1002, Convert.ToInt32(janela.Banco.Valor("Select CodProduto from SincEstoqueProdutoLog")));
            }
        }

        [Fact]
        public void StockAndPriceFollowTheUnitConversionOfTheAd()
        {
            using (var janela = new JanelaPrincipal())
            {
                // The enum's integer value is passed as @p0. The ad sells the product in a unit
                // with factor 2.
                janela.Banco.Executar("Update ProdutosAnuncio Set Unidade = 'PAR', TipoConversao = @p0, FatorConversao = 2 Where CodProduto = 1001", (int)EnumTipoConversao.Multiplicador);
                janela.Marcar("ChkExpProdutos", "ChkAtualizarPrecos", "ChkAtualizarEstoque");
                janela.Executar();

                var martelo = NaLoja(janela, "products", "reference", "1001");
                // With the multiplier factor 2, the hammer's stock of 10 is sent as 20 and its
                // price of 100.00 as 50.00.
                Assert.Equal("20", (string)martelo["stock"]);
                Assert.Equal("50.00", (string)martelo["price"]);
            }
        }

        [Fact]
        public void ErrorsOfTheRunAreMailedToTheConfiguredAddress()
        {
            // The mail server is shared for the whole run, so its count is taken before this test
            // to spot the new mail.
            var email = LojaTray.Servidor.Email;
            int antes = email.Emails.Count;
            using (var janela = new JanelaPrincipal())
            {
                janela.Campo<TextBox>("TxtEmail").Text = "suporte@loja.example";
                // Clearing both the ad's category and the product's group makes the export of 1001
                // fail.
                janela.Banco.Executar("Update ProdutosAnuncio Set IdCategoriaSite = '' Where CodProduto = 1001");
                janela.Banco.Executar("Update Produtos Set CodGrupo = null Where Codigo = 1001");
                janela.Marcar("ChkExpProdutos");
                janela.Executar();

                // The mail may arrive after the cycle has ended, so the test waits up to 20
                // seconds.
                Assert.True(Tela.Esperar(() => email.Emails.Count > antes, 20));
                var enviado = email.Emails.Last();
                Assert.Equal("suporte@loja.example", (string)enviado["Destinatarios"]);
                // The mail body names the product that failed.
                Assert.Contains("1001", enviado.ToString());
            }
        }

        [Fact]
        public void PararStopsTheRunAndItsTimer()
        {
            using (var janela = new JanelaPrincipal())
            {
                janela.Marcar("ChkExpProdutos", "ChkPedidos");
                // PerformClick alone does not wait for the worker, which leaves the run still
                // active when Parar is clicked.
                janela.Campo<Button>("BtnExecutar").PerformClick();
                Assert.True(janela.Campo<Timer>("TimerProcessos").Enabled);
                janela.Campo<Button>("BtnParar").PerformClick();

                // Parar turns off the cycle timer and enables Executar again.
                Assert.False(janela.Campo<Timer>("TimerProcessos").Enabled);
                Assert.True(janela.Campo<Button>("BtnExecutar").Enabled);
                // The worker thread is expected to end within 10 seconds of Parar.
                Assert.True(Tela.Esperar(() => !Tela.Campo<System.Threading.Thread>(janela.Processador, "ThreadPrincipal").IsAlive, 10));
            }
        }

        [Fact]
        public void EmptyOrderDatesPassTheChecks()
        {
            using (var janela = new JanelaPrincipal())
            {
                janela.Marcar("ChkPedidos");
                // Both date masks are left empty, which should pass the date checks without a
                // message.
                janela.Campo<MaskedTextBox>("MskDtPedIni").Clear();
                janela.Campo<MaskedTextBox>("MskDtPedFim").Clear();
                janela.Executar();

                // No message box text mentions a date.
                Assert.DoesNotContain("Data", janela.Caixas.Todas);
                // The last-run label is updated only when the cycle got past the checks.
                Assert.StartsWith("Última Execução às:", janela.Campo<Label>("LblUltimaExec").Text);
            }
        }

        /// <summary>The store's reference 1002 is read as the ERP field the chosen option names.</summary>
        [Theory]
        [InlineData("RbCodigo", "Codigo")]
        [InlineData("RbNumOri", "NumOriginal")]
        [InlineData("RbNumFab", "NumFabricante")]
        [InlineData("RbIdProdutoSite", "IdProdutoSite")]
        public void ProcessarOpcoesImportsTheStoreProductsIntoTheAds(string chave, string campo)
        {
            using (var janela = new JanelaPrincipal())
            {
                // The ad of 1002 is deleted, so the import has to create it again from the store
                // product.
                janela.Banco.Executar("Delete from ProdutosAnuncio Where CodProduto = 1002");
                // For the Num fields, the ERP field is given the store's reference so that it can
                // match. The other two options are tested without a change here.
                if (campo.StartsWith("Num"))
                    janela.Banco.Executar("Update Produtos Set " + campo + " = '1002' Where Codigo = 1002");
                // Marcar with no names unticks every job box.
                janela.Marcar();
                janela.Campo<CheckBox>("ChkImpProdutos").Checked = true;
                janela.Campo<RadioButton>(chave).Checked = true;
                janela.Clicar("BtnProcOpcoes");

                // The recreated ad carries the store id 501.
                Assert.Equal("501", janela.Banco.Valor("Select RefProdutoSite from ProdutosAnuncio Where CodProduto = 1002"));
                Assert.Contains("Total de Produtos importados da Loja Virtual: 1", janela.LogProdutos);
            }
        }

        [Fact]
        public void DivergentStockIsListedSavedAndAdjusted()
        {
            using (var janela = new JanelaPrincipal())
            {
                // The store shows 9 of product 1002 and the ERP has 7; its stock was never sent.
                // The run exports 1001 with its 10, then the ERP has 4 of it.
                janela.Marcar("ChkExpProdutos", "ChkAtualizarPrecos");
                // This first run sends the hammer with 10 units but not product 1002, which stays
                // at 9 in the store.
                janela.Executar();
                // The ERP now has 4 of the hammer against the store's 10, and clearing
                // SincEstoqueProduto leaves no stock marked as sent.
                janela.Banco.Executar("Update EstoqueProduto Set QuantEstoque = 4 Where Empresa = 1 and CodProduto = 1001");
                janela.Banco.Executar("Delete from SincEstoqueProduto");
                janela.Marcar("ChkAtualizarEstoque");
                janela.Campo<CheckBox>("ChkImpProdutos").Checked = true;
                janela.Campo<RadioButton>("RbChecarEstoque").Checked = true;
                janela.Clicar("BtnProcOpcoes");

                var grade = janela.Campo<DataGridView>("DgvEstoquePendente");
                // Both divergent products are listed, 1002 first and then 1001.
                Assert.Equal(new object[] { 1002, 1001 }, grade.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["ColCodIxvinia"].Value));

                string pasta = Path.Combine(Path.GetTempPath(), "divergente_" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(pasta);
                // The folder dialog is answered by a timer, so it is armed before the click that
                // opens it.
                Tela.EscolherPasta(pasta);
                janela.Clicar("BtnSalvarLista");
                var linhas = File.ReadAllLines(Path.Combine(pasta, "EstoqueDivergente.csv"));
                // linhas[1] is the first row after the header. Its ERP stock of 7 and store stock
                // of 9 match the comment above.
                Assert.Equal("1002;501;1;CHAVE DE FENDA 1/4;False;Ativo;7;9;", linhas[1]);

                // With product import unticked, the stock button sends ERP stock instead of
                // checking it.
                janela.Campo<CheckBox>("ChkImpProdutos").Checked = false;
                janela.Clicar("BtnAtuEstoque");
                // Parar stops the cycle timer that the stock button started.
                janela.Campo<Button>("BtnParar").PerformClick();

                // The store now shows the ERP's 7 for product 501, and the flag marks the stock of
                // 1002 as sent.
                Assert.Equal("7", (string)NaLoja(janela, "products", "id", "501")["stock"]);
                Assert.Equal(1, Convert.ToInt32(janela.Banco.Valor("Select FlagAtualizado from SincEstoqueProduto Where CodProduto = 1002")));
            }
        }

        [Fact]
        public void ProcessarOpcoesListsTheOrderStatusesAndTheBrands()
        {
            using (var janela = new JanelaPrincipal())
            {
                janela.Marcar();
                // Ticked while a process runs, an option is refused; unticked later, it is counted off
                janela.Processador.ProcessoAtivo = true;
                janela.Campo<CheckBox>("ChkMarcas").Checked = true;
                // With the process cleared again, the boxes below are accepted.
                janela.Processador.ProcessoAtivo = false;
                Assert.Contains("Interrompa a execução da tarefa atual", janela.Caixas.Todas);
                janela.Campo<CheckBox>("ChkMarcas").Checked = false;
                janela.Campo<CheckBox>("ChkStatusPed").Checked = true;
                janela.Campo<RadioButton>("RbListagemSta").Checked = true;
                janela.Campo<CheckBox>("ChkMarcas").Checked = true;
                janela.Clicar("BtnProcOpcoes");

                var status = janela.Campo<DataGridView>("DgvListaStatusPed");
                // The store has six order statuses, and CANCELADO is the last.
                Assert.Equal(6, status.Rows.Count);
                Assert.Equal("CANCELADO", status.Rows[5].Cells["ColStatus"].Value);
                // The brand list is shown in the DgvListaCli grid, which holds a single brand.
                Assert.Equal("FERRAMENTAS OURO", Assert.Single(janela.Campo<DataGridView>("DgvListaCli").Rows.Cast<DataGridViewRow>()).Cells["brand"].Value);
                janela.Campo<CheckBox>("ChkStatusPed").Checked = false;
                janela.Campo<CheckBox>("ChkMarcas").Checked = false;
                // Unticking the options brings back the state in which Executar can be used.
                Assert.True(janela.Campo<Button>("BtnExecutar").Enabled);
            }
        }

        [Theory]
        [InlineData("anuncios.csv", "RbArquivoCSV")]
        [InlineData("anuncios.xlsx", "RbExcel")]
        public void AdsAreImportedFromAnExcelOrCsvFile(string arquivo, string tipo)
        {
            using (var janela = new JanelaPrincipal())
            {
                // Both file types go through the same fields. TxtPastaExcel names the sheet, and
                // ChkCabecalho skips the header row.
                janela.Campo<RadioButton>(tipo).Checked = true;
                janela.Campo<TextBox>("TxtPastaExcel").Text = "Anuncios";
                janela.Campo<TextBox>("TxtArquivo").Text = Ambiente.Dados(arquivo);
                janela.Campo<CheckBox>("ChkCabecalho").Checked = true;
                // BtnCarregar reads the file into the window, and BtnProcArq writes it into the
                // ads.
                janela.Clicar("BtnCarregar");
                janela.Clicar("BtnProcArq");
                // A second import in the same session.
                janela.Banco.Executar("Update ProdutosAnuncio Set Descricao = 'OUTRA' Where CodProduto = 1003");
                janela.Clicar("BtnProcArq");

                // Description, active flag, unit and factor of 1003 are joined with the Firebird
                // || operator into one string.
                Assert.Equal("KIT MARTELOS|1|KIT|3.0000", janela.Banco.Valor("Select Descricao || '|' || StatusAtivoSite || '|' || Unidade || '|' || FatorConversao from ProdutosAnuncio Where CodProduto = 1003"));
                // After the import, the product is marked as not yet sent.
                Assert.Equal(0, Convert.ToInt32(janela.Banco.Valor("Select FlagAtualizado from SincProduto Where CodProduto = 1003")));
            }
        }

        [Fact]
        public void ImagesListedInACsvFileAreSentToTheStore()
        {
            using (var janela = new JanelaPrincipal())
            {
                string arquivo = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".csv");
                // A header line, followed by two images for store product 501 (ERP 1002).
                File.WriteAllLines(arquivo, new[] { "IdTray;CodProduto;URL", "501;1002;http://imagens.example/Imagem_1002_1.jpg", "501;1002;http://imagens.example/Imagem_1002_2.jpg" });
                janela.Campo<TextBox>("TxtImgArquivo").Text = arquivo;
                janela.Campo<CheckBox>("ChkImgCabec").Checked = true;
                janela.Clicar("BtnImgCarregar");
                janela.Clicar("BtnImgProcessar");

                // The images land in picture_source_1 and picture_source_2 in the order of the
                // file's lines.
                Assert.Equal(new[] { "picture_source_1=http://imagens.example/Imagem_1002_1.jpg", "picture_source_2=http://imagens.example/Imagem_1002_2.jpg" },
                    janela.Loja.Loja.Registros("images").Where(i => (string)i["owner_id"] == "501").Select(i => i["field"] + "=" + i["url"]));
                // Each grid row shows the success text as its result.
                Assert.All(janela.Campo<DataGridView>("DgvImagens").Rows.Cast<DataGridViewRow>(), r => Assert.Equal("Imagem enviada com sucesso!", r.Cells["ColResultado"].Value));
            }
        }

        [Fact]
        public void DebugSwitchesDecideTheJobsOfTheRun()
        {
            using (var janela = new JanelaPrincipal())
            {
                // The F12 handler opens the debug dialog modally, so the answering timer is set up
                // before the key is simulated.
                Tela.QuandoAbrir<FrmDebug>(dialogo =>
                {
                    Tela.Campo<CheckBox>(dialogo, "ChkDebug").Checked = true;
                    Tela.Campo<CheckBox>(dialogo, "ChkDesenvolvimento").Checked = true;
                    Tela.Campo<CheckBox>(dialogo, "ChkClientes").Checked = true;
                    Tela.Campo<Button>(dialogo, "BtnRetornar").PerformClick();
                });
                // The key handler is called directly with F12, as the form would get it.
                Tela.Chamar(janela.Tela, "KeyUp_Objeto", janela.Tela, new KeyEventArgs(Keys.F12));
                // The debug label shows that the debug switches are now on.
                Assert.True(janela.Campo<Label>("LblDebug").Visible);

                janela.Marcar("ChkPedidos");
                janela.Executar();

                // With the debug customer switch on, the order job imports the customer only.
                Assert.Equal(1, Convert.ToInt32(janela.Banco.Valor("Select Count(*) from Entidades Where NumCnpj = '12345678909'")));
                // No order is imported, because only the customer switch was turned on.
                Assert.Equal(0, Convert.ToInt32(janela.Banco.Valor("Select Count(*) from IntegracaoPedido Where NumeroPedidoOrigem = '9001'")));
            }
        }

        [Fact]
        public void SalvarKeepsTheStoredKeyWhenTheStoreIsOutOfReach()
        {
            using (var janela = new JanelaPrincipal())
            {
                var chave = janela.Campo<ConfiguracaoGeral>("Configuracao").ChaveAcesso;
                // The stored access key is made expired, which forces Salvar to request a new one.
                chave.Date_Expiration_Access_Token = DateTime.Now.AddMinutes(-1);
                // A port from PortaLivre is free when chosen, so nothing answers at this URL.
                janela.Campo<TextBox>("TxtUrlApi").Text = "http://127.0.0.1:" + LojaTray.PortaLivre() + "/web_api";
                janela.Campo<Button>("BtnSalvar").PerformClick();

                // The failed key request is written to the product log.
                Assert.Contains("Erro ao gerar Chave de Acesso da API", janela.LogProdutos);
                // This selects platform 1, the one the window saved its configuration under,
                // before the saved filter is read back.
                Configuracoes.CodPlataforma = 1;
                var salva = ConfiguracaoGeral.ObterConfiguracaoDoXml(new Repositorio.RepositorioFiltro(janela.Banco.Banco()).ObterFiltroConfiguracao().Registro);
                // The refresh token that was saved is still the old one.
                Assert.Equal(chave.Refresh_Token, salva.ChaveAcesso.Refresh_Token);
            }
        }

        [Fact]
        public void FecharSavesTheLastConnectionAndPlatformEncrypted()
        {
            using (var janela = new JanelaPrincipal())
            {
                // The file is deleted, so any file found afterwards can only have been written by
                // Fechar.
                File.Delete(Configuracoes.ArquivoConexoes);
                janela.Campo<Button>("BtnFechar").PerformClick();

                string salvo = File.ReadAllText(Configuracoes.ArquivoConexoes);
                // Neither the password nor the database file appears as plain text.
                Assert.DoesNotContain(BancoFirebird.Senha, salvo);
                Assert.DoesNotContain(janela.Banco.Arquivo, salvo);
                var conexoes = Configuracoes.ObterConfiguracoes();
                // Reading the file back yields the last connection name and platform.
                Assert.Equal("SqlServer", conexoes.UltimaConexao);
                Assert.Equal(1, conexoes.UltimaPlataforma);
            }
        }

        [Fact]
        public void MarketplaceOrdersPassOnlyForTheConfiguredSeller()
        {
            // Builds an order with a given point of sale and a single marketplace entry for the
            // given seller id.
            Order Pedido(string pontoVenda, string vendedor) => new Order
            {
                point_sale = pontoVenda,
                MarketplaceOrder = new[] { new MarketplaceOrderClass { MarketplaceOrder = new MarketplaceOrder { marketplace_seller_id = vendedor } } }
            };
            // Each rule has the form name=seller id;flag.
            var regras = new ConfiguracoesAdicionais { Marketplaces = new System.Collections.Generic.List<string> { "MERCADO LIVRE=987;true", "LOJA VIRTUAL=SEM ID;false" } };

            // A listed point of sale whose flag is true passes when the seller matches.
            Assert.True(Geral.ChecarMarketPlace(regras, Pedido("MERCADO LIVRE", "987")));
            // A different seller under the same rule fails.
            Assert.False(Geral.ChecarMarketPlace(regras, Pedido("MERCADO LIVRE", "555")));
            // An empty seller id passes under the same rule.
            Assert.True(Geral.ChecarMarketPlace(regras, Pedido("MERCADO LIVRE", "")));
            // A rule whose flag is false fails, whatever the seller.
            Assert.False(Geral.ChecarMarketPlace(regras, Pedido("LOJA VIRTUAL", "987")));
            // A point of sale with no rule fails once any rules are set.
            Assert.False(Geral.ChecarMarketPlace(regras, Pedido("AMAZON", "987")));
            // With no rules configured at all, every order passes.
            Assert.True(Geral.ChecarMarketPlace(new ConfiguracoesAdicionais(), Pedido("AMAZON", "987")));
        }
    }
}
