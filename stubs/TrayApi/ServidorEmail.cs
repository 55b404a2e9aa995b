// STAND-IN: replaces the company's e-mail API (http://sendmail.example/Servicos/GestorEmail/...),
// which can't be had here. It accepts the JSON mail that GerenteEmailHelper posts, keeps each
// mail as a file in a folder (and in memory) where a test or a person reads it, and answers as
// the helper expects. The fixed host name reaches it through the hosts entry of scripts/hosts.sh.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace TrayApi
{
    public class ServidorEmail
    {
        private readonly object trava = new object();
        private readonly List<JObject> emails = new List<JObject>();

        public string Pasta { get; }

        public ServidorEmail(string pasta)
        {
            Pasta = pasta;
            Directory.CreateDirectory(pasta);
        }

        public List<JObject> Emails
        {
            get { lock (trava) return new List<JObject>(emails); }
        }

        public Resposta Atender(string chave, string corpo)
        {
            JObject email;
            try
            {
                email = JObject.Parse(corpo);
            }
            catch (JsonException ex)
            {
                return Resultado(400, 0, "400", "Requisição inválida: " + ex.Message, false);
            }
            if (string.IsNullOrEmpty(chave))
                return Resultado(401, 0, "401", "Chave de acesso não informada", false);
            if (string.IsNullOrEmpty((string)email["Destinatarios"]))
                return Resultado(500, 0, "500", "Nenhum destinatário informado", false);

            lock (trava)
            {
                emails.Add(email);
                int id = emails.Count;
                File.WriteAllText(Path.Combine(Pasta, string.Format("email_{0:yyyyMMdd_HHmmss}_{1}.json", DateTime.Now, id)), email.ToString());
                return Resultado(200, id, "200", "E-mail recebido para envio", true);
            }
        }

        private static Resposta Resultado(int status, int id, string codigo, string mensagem, bool sucesso)
        {
            var corpo = new JObject { ["IdEmail"] = id, ["Codigo"] = codigo, ["Mensagem"] = mensagem, ["IsSucesso"] = sucesso };
            return new Resposta(status, corpo.ToString(Formatting.None));
        }
    }
}
