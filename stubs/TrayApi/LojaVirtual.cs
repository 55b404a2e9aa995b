// STAND-IN: replaces the online store's REST API, which can't be had here. It keeps in memory
// what the integration posts (products, images, brands, categories, variants, order status and
// notes, invoices) and serves it back with the envelopes, string values, "code" fields, paging
// and error bodies the client reads. Orders, statuses and products the store itself holds come
// from a JSON file (see README).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace TrayApi
{
    /// <summary>
    /// The store: its data and the answer to each request of the API. Thread-safe through one lock.
    /// </summary>
    public class LojaVirtual
    {
        private const int LimitePadrao = 30;
        private const int LimiteMaximo = 50;

        private readonly object trava = new object();
        private readonly Dictionary<string, DateTime> tokensAcesso = new Dictionary<string, DateTime>();
        private readonly Dictionary<string, DateTime> tokensRenovacao = new Dictionary<string, DateTime>();
        private readonly Dictionary<string, List<JObject>> tabelas = new Dictionary<string, List<JObject>>();
        private int ultimoId = 1000;

        public string CodigoAutorizacao { get; set; } = "codigo-autorizacao";
        public string IdLoja { get; set; } = "123";
        public TimeSpan ValidadeAcesso { get; set; } = TimeSpan.FromHours(3);
        public TimeSpan ValidadeRenovacao { get; set; } = TimeSpan.FromDays(30);

        public LojaVirtual()
        {
            foreach (var nome in new[] { "products", "brands", "categories", "variants", "orders", "statuses", "invoices", "images" })
                tabelas[nome] = new List<JObject>();
        }

        /// <summary>
        /// Loads the store's own data: {"code", "store_id", "orders": [...], "statuses": [...],
        /// "products": [...], "brands": [...], "categories": [...]}; each item as the API shows it,
        /// without its wrapper.
        /// </summary>
        public void Carregar(string arquivoJson)
        {
            var dados = JObject.Parse(File.ReadAllText(arquivoJson));
            lock (trava)
            {
                CodigoAutorizacao = (string)dados["code"] ?? CodigoAutorizacao;
                IdLoja = (string)dados["store_id"] ?? IdLoja;
                foreach (var tabela in new[] { "orders", "statuses", "products", "brands", "categories", "variants" })
                {
                    foreach (JObject item in (JArray)dados[tabela] ?? new JArray())
                    {
                        tabelas[tabela].Add(item);
                        if (int.TryParse((string)item["id"], out int id) && id > ultimoId)
                            ultimoId = id;
                    }
                }
            }
        }

        /// <summary>The records of a table (products, orders, invoices, …), for a test or a person.</summary>
        public List<JObject> Registros(string tabela)
        {
            lock (trava)
                return tabelas[tabela].Select(r => (JObject)r.DeepClone()).ToList();
        }

        /// <summary>Makes every access token issued so far expired.</summary>
        public void ExpirarTokens()
        {
            lock (trava)
                foreach (var token in tokensAcesso.Keys.ToList())
                    tokensAcesso[token] = DateTime.Now.AddSeconds(-1);
        }

        public Resposta Atender(string metodo, string caminho, NameValueCollection consulta, string corpo)
        {
            lock (trava)
            {
                try
                {
                    var partes = caminho.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                    if (partes.Count > 0 && partes[0] == "web_api")
                        partes.RemoveAt(0);
                    if (partes.Count == 0)
                        return Erro(404, "Not Found", "Recurso não encontrado");

                    if (partes[0] == "auth")
                        return metodo == "POST" ? GerarToken(HttpUtility.ParseQueryString(corpo ?? "")) : RenovarToken(consulta["refresh_token"]);

                    string token = consulta["access_token"];
                    if (string.IsNullOrEmpty(token) || !tokensAcesso.TryGetValue(token, out DateTime validade) || validade <= DateTime.Now)
                        return Erro(401, "Unauthorized", "Token de acesso inválido ou expirado", "access_token");

                    return Rotear(metodo, partes, consulta, corpo);
                }
                catch (JsonException ex)
                {
                    return Erro(400, "Bad Request", "Corpo da requisição não é um JSON válido", ex.Message);
                }
            }
        }

        private Resposta Rotear(string metodo, List<string> partes, NameValueCollection consulta, string corpo)
        {
            string recurso = string.Join("/", partes);
            switch (partes[0])
            {
                case "products":
                    if (partes.Count >= 2 && partes[1] == "brands")
                        return Colecao(metodo, partes.Skip(2).ToList(), consulta, corpo, "brands", "Brand", "Brands");
                    if (partes.Count >= 2 && partes[1] == "variants")
                    {
                        if (partes.Count == 4 && partes[3] == "images" && metodo == "POST")
                            return Imagens("variants", partes[2], corpo);
                        return Colecao(metodo, partes.Skip(2).ToList(), consulta, corpo, "variants", "Variant", "Variants");
                    }
                    if (partes.Count == 3 && partes[2] == "images" && metodo == "POST")
                        return Imagens("products", partes[1], corpo);
                    return Colecao(metodo, partes.Skip(1).ToList(), consulta, corpo, "products", "Product", "Products");
                case "categories":
                    return Colecao(metodo, partes.Skip(1).ToList(), consulta, corpo, "categories", "Category", "Categories");
                case "orders":
                    if (partes.Count >= 2 && partes[1] == "statuses")
                        return Colecao(metodo, partes.Skip(2).ToList(), consulta, corpo, "statuses", "OrderStatus", "OrderStatuses");
                    if (partes.Count == 3 && partes[2] == "complete" && metodo == "GET")
                        return Item("orders", partes[1], "Order");
                    if (partes.Count == 3 && partes[2] == "invoices")
                        return metodo == "POST" ? IncluirNota(partes[1], corpo) : ListarNotas(partes[1]);
                    if (partes.Count == 2 && metodo == "PUT")
                        return AlterarPedido(partes[1], corpo);
                    if (partes.Count == 1 && metodo == "GET")
                        return ListarPedidos(consulta);
                    break;
            }
            return Erro(404, "Not Found", "Recurso não encontrado: " + recurso);
        }

        #region Tokens

        private Resposta GerarToken(NameValueCollection form)
        {
            // Here consumer_key and consumer_secret only have to be non-empty, and any values
            // pass; the real store API checks them against the application's registered
            // credentials before issuing tokens.
            if (string.IsNullOrEmpty(form["consumer_key"]) || string.IsNullOrEmpty(form["consumer_secret"]))
                return Erro(400, "Bad Request", "Informe consumer_key e consumer_secret", "consumer_key");
            if (form["code"] != CodigoAutorizacao)
                return Erro(401, "Unauthorized", "Código de autorização inválido", "code");

            string renovacao = NovoToken();
            tokensRenovacao[renovacao] = DateTime.Now.Add(ValidadeRenovacao);
            return EmitirAcesso(renovacao, "Created tokens");
        }

        private Resposta RenovarToken(string renovacao)
        {
            if (string.IsNullOrEmpty(renovacao) || !tokensRenovacao.TryGetValue(renovacao, out DateTime validade) || validade <= DateTime.Now)
                return Erro(401, "Unauthorized", "Refresh token inválido ou expirado", "refresh_token");
            return EmitirAcesso(renovacao, "Updated tokens");
        }

        private Resposta EmitirAcesso(string renovacao, string mensagem)
        {
            string acesso = NovoToken();
            DateTime agora = DateTime.Now;
            tokensAcesso[acesso] = agora.Add(ValidadeAcesso);
            return Ok(200, new JObject
            {
                ["message"] = mensagem,
                ["code"] = 200,
                ["access_token"] = acesso,
                ["refresh_token"] = renovacao,
                ["date_expiration_access_token"] = Data(tokensAcesso[acesso]),
                ["date_expiration_refresh_token"] = Data(tokensRenovacao[renovacao]),
                ["date_activated"] = Data(agora),
                ["store_id"] = IdLoja
            });
        }

        private static string NovoToken()
        {
            return Guid.NewGuid().ToString("N") + Guid.NewGuid().ToString("N");
        }

        #endregion

        #region Products, brands, categories, variants, statuses

        /// <summary>
        /// GET list (paged, filtered by the query), GET one, POST (201), PUT (200) and DELETE (200)
        /// on one table of the store, each item wrapped under its singular name.
        /// </summary>
        private Resposta Colecao(string metodo, List<string> resto, NameValueCollection consulta, string corpo, string tabela, string singular, string plural)
        {
            string id = resto.Count > 0 ? resto[0] : null;
            switch (metodo)
            {
                case "GET":
                    if (id != null)
                        return Item(tabela, id, singular);
                    var itens = tabelas[tabela].Where(i => Filtrar(i, consulta)).ToList();
                    return Pagina(itens, consulta, plural, singular, consulta["attrs"]);
                case "POST":
                    if (id != null) break;
                    var novo = Desembrulhar(corpo, singular);
                    var faltando = ObrigatoriosAusentes(tabela, novo);
                    if (faltando != null)
                        return Erro(400, "Bad Request", "Dados inválidos", faltando, singular);
                    if (tabela == "brands" && tabelas[tabela].Any(b => (string)b["slug"] == (string)novo["slug"]))
                        return Erro(400, "Bad Request", "Slug already exist", "slug", singular);
                    // The store answers every product with is_kit; one posted without it is no kit.
                    if (tabela == "products" && novo["is_kit"] == null)
                        novo["is_kit"] = "0";
                    novo["id"] = (++ultimoId).ToString();
                    tabelas[tabela].Add(novo);
                    return Ok(201, new JObject { ["message"] = "Created", ["id"] = (string)novo["id"], ["code"] = 201 });
                case "PUT":
                    var existente = Buscar(tabela, id);
                    if (existente == null)
                        return Erro(404, "Not Found", singular + " não encontrado(a): " + id);
                    foreach (var campo in Desembrulhar(corpo, singular).Properties())
                        existente[campo.Name] = campo.Value;
                    return Ok(200, new JObject { ["message"] = "Saved", ["id"] = id, ["code"] = 200 });
                case "DELETE":
                    var removido = Buscar(tabela, id);
                    if (removido == null)
                        return Erro(404, "Not Found", singular + " não encontrado(a): " + id);
                    tabelas[tabela].Remove(removido);
                    return Ok(200, new JObject { ["message"] = "Deleted", ["id"] = id, ["code"] = 200 });
            }
            return Erro(405, "Method Not Allowed", metodo + " não permitido");
        }

        private static string ObrigatoriosAusentes(string tabela, JObject item)
        {
            string[] obrigatorios;
            switch (tabela)
            {
                case "products": obrigatorios = new[] { "name", "price", "category_id" }; break;
                case "brands": obrigatorios = new[] { "brand" }; break;
                case "categories": obrigatorios = new[] { "name" }; break;
                case "variants": obrigatorios = new[] { "product_id", "price" }; break;
                default: obrigatorios = new string[0]; break;
            }
            return obrigatorios.FirstOrDefault(c => string.IsNullOrEmpty((string)item[c]));
        }

        private bool Filtrar(JObject item, NameValueCollection consulta)
        {
            foreach (var campo in new[] { "reference", "product_id", "name" })
            {
                string valor = consulta[campo];
                if (!string.IsNullOrEmpty(valor) && !string.Equals((string)item[campo], valor, StringComparison.OrdinalIgnoreCase))
                    return false;
            }
            return true;
        }

        private Resposta Imagens(string tabela, string id, string corpo)
        {
            var dono = Buscar(tabela, id);
            if (dono == null)
                return Erro(404, "Not Found", "Registro não encontrado: " + id);
            var imagens = Desembrulhar(corpo, "Images");
            foreach (var imagem in imagens.Properties())
                tabelas["images"].Add(new JObject { ["owner"] = tabela, ["owner_id"] = id, ["field"] = imagem.Name, ["url"] = imagem.Value });
            return Ok(200, new JObject { ["message"] = "Created", ["id"] = id, ["code"] = 200 });
        }

        #endregion

        #region Orders and invoices

        private Resposta ListarPedidos(NameValueCollection consulta)
        {
            IEnumerable<JObject> pedidos = tabelas["orders"];
            if (!string.IsNullOrEmpty(consulta["status"]))
                pedidos = pedidos.Where(p => string.Equals((string)p["status"], consulta["status"], StringComparison.OrdinalIgnoreCase));
            if (!string.IsNullOrEmpty(consulta["modified"]))
            {
                var datas = consulta["modified"].Split(',').Select(d => DateTime.ParseExact(d.Trim(), "yyyy-MM-dd", CultureInfo.InvariantCulture)).ToArray();
                pedidos = pedidos.Where(p =>
                {
                    DateTime alterado = DataDoPedido(p);
                    return alterado >= datas[0] && (datas.Length < 2 || alterado <= datas[1]);
                });
            }
            var lista = pedidos.OrderBy(p => (int)p["id"]).ToList();
            if (consulta["sort"] == "id_desc")
                lista.Reverse();
            var escalares = lista.Select(p => new JObject(p.Properties().Where(c => c.Value is JValue))).ToList();
            return Pagina(escalares, consulta, "Orders", "Order", null);
        }

        private static DateTime DataDoPedido(JObject pedido)
        {
            string texto = (string)pedido["modified"] ?? (string)pedido["date"] ?? "2000-01-01";
            return DateTime.Parse(texto, CultureInfo.InvariantCulture);
        }

        private Resposta AlterarPedido(string id, string corpo)
        {
            var pedido = Buscar("orders", id);
            if (pedido == null)
                return Erro(404, "Not Found", "Pedido não encontrado: " + id);
            var alteracao = Desembrulhar(corpo, "Order");
            if (alteracao["status_id"] != null)
            {
                var status = Buscar("statuses", (string)alteracao["status_id"]);
                if (status == null)
                    return Erro(400, "Bad Request", "Status inválido", "status_id", "Order");
                pedido["status"] = status["status"];
                pedido["status_id"] = status["id"];
            }
            if (alteracao["customer_note"] != null)
                pedido["customer_note"] = alteracao["customer_note"];
            pedido["modified"] = Data(DateTime.Now);
            return Ok(200, new JObject { ["message"] = "Saved", ["id"] = id, ["code"] = 200 });
        }

        private Resposta ListarNotas(string idPedido)
        {
            if (Buscar("orders", idPedido) == null)
                return Erro(404, "Not Found", "Pedido não encontrado: " + idPedido);
            var notas = tabelas["invoices"].Where(n => (string)n["order_id"] == idPedido)
                .Select(n => new JObject { ["OrderInvoice"] = n }).ToList();
            return Ok(200, new JObject { ["paging"] = Paginacao(notas.Count, 1, LimitePadrao), ["OrderInvoices"] = new JArray(notas) });
        }

        private Resposta IncluirNota(string idPedido, string corpo)
        {
            var pedido = Buscar("orders", idPedido);
            if (pedido == null)
                return Erro(404, "Not Found", "Pedido não encontrado: " + idPedido);
            var nota = JObject.Parse(corpo);
            if (((string)pedido["status"] ?? "").IndexOf("CANCELADO", StringComparison.OrdinalIgnoreCase) >= 0)
                return Erro(400, "Bad Request", "Pedido com status cancelado", "Pedido com status cancelado");
            if (tabelas["invoices"].Any(n => (string)n["order_id"] == idPedido && (string)n["number"] == (string)nota["number"]))
                return Erro(400, "Bad Request", "Invoice already exist", "Invoice already exist");
            nota["id"] = (++ultimoId).ToString();
            nota["order_id"] = idPedido;
            tabelas["invoices"].Add(nota);
            return Ok(201, new JObject { ["message"] = "Created", ["id"] = (string)nota["id"], ["code"] = 201 });
        }

        #endregion

        #region Envelopes

        private Resposta Item(string tabela, string id, string singular)
        {
            var item = Buscar(tabela, id);
            if (item == null)
                return Erro(404, "Not Found", singular + " não encontrado(a): " + id);
            return Ok(200, new JObject { [singular] = Textos(item) });
        }

        private JObject Buscar(string tabela, string id)
        {
            return tabelas[tabela].FirstOrDefault(i => (string)i["id"] == id);
        }

        /// <summary>
        /// One page of a list, each item under its wrapper and with string values. attrs
        /// ("Product.description,Product.name") keeps the id and the attributes named.
        /// </summary>
        private static Resposta Pagina(List<JObject> itens, NameValueCollection consulta, string plural, string singular, string attrs)
        {
            int.TryParse(consulta["limit"], out int limite);
            if (limite <= 0) limite = LimitePadrao;
            limite = Math.Min(limite, LimiteMaximo);
            int.TryParse(consulta["page"], out int pagina);
            if (pagina <= 0) pagina = 1;

            var campos = string.IsNullOrEmpty(attrs) ? null
                : attrs.Split(',').Select(a => a.Trim().Split('.').Last()).Concat(new[] { "id" }).ToList();
            var pagItens = itens.Skip((pagina - 1) * limite).Take(limite).Select(i =>
            {
                var texto = Textos(i);
                if (campos != null)
                    texto = new JObject(texto.Properties().Where(p => campos.Contains(p.Name)));
                return new JObject { [singular] = texto };
            });
            return Ok(200, new JObject
            {
                ["paging"] = Paginacao(itens.Count, pagina, limite),
                ["sort"] = new JArray(),
                ["availableFilters"] = new JArray(),
                ["appliedFilters"] = new JArray(),
                [plural] = new JArray(pagItens)
            });
        }

        private static JObject Paginacao(int total, int pagina, int limite)
        {
            return new JObject
            {
                ["total"] = total,
                ["page"] = pagina,
                ["offset"] = (pagina - 1) * limite,
                ["limit"] = limite,
                ["maxLimit"] = LimiteMaximo
            };
        }

        /// <summary>A copy with every number and boolean written as a string, as the store answers.</summary>
        private static JObject Textos(JObject item)
        {
            var copia = (JObject)item.DeepClone();
            foreach (var valor in copia.Descendants().OfType<JValue>().ToList())
            {
                if (valor.Type == JTokenType.Integer || valor.Type == JTokenType.Float || valor.Type == JTokenType.Boolean)
                    valor.Replace(new JValue(Convert.ToString(valor.Value, CultureInfo.InvariantCulture)));
            }
            return copia;
        }

        private static JObject Desembrulhar(string corpo, string nome)
        {
            var objeto = JObject.Parse(corpo ?? "");
            return objeto[nome] as JObject ?? objeto;
        }

        private static string Data(DateTime data)
        {
            return data.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        private static Resposta Ok(int codigo, JObject corpo)
        {
            return new Resposta(codigo, corpo.ToString(Formatting.None));
        }

        /// <summary>The store's error body: code, name, message and causes.</summary>
        public static Resposta Erro(int codigo, string nome, string mensagem, string causa = null, string entidade = null)
        {
            JToken causas = causa == null ? new JArray()
                : entidade == null ? (JToken)new JArray(causa)
                : new JObject { [entidade] = new JObject { [causa] = new JArray(mensagem) } };
            var corpo = new JObject { ["code"] = codigo, ["name"] = nome, ["message"] = mensagem, ["causes"] = causas };
            return new Resposta(codigo, corpo.ToString(Formatting.None));
        }

        #endregion
    }

    public class Resposta
    {
        public Resposta(int status, string corpo)
        {
            Status = status;
            Corpo = corpo;
        }

        public int Status { get; }
        public string Corpo { get; }
    }
}
