// STAND-IN host of the store API and e-mail API stand-ins (LojaVirtual.cs, ServidorEmail.cs):
// one HttpListener on 127.0.0.1 for the store and one on the e-mail API's port.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace TrayApi
{
    public class ServidorHttp : IDisposable
    {
        public const string CaminhoEmail = "/Servicos/GestorEmail/Api/GerenteEmail";

        private readonly HttpListener ouvinteLoja = new HttpListener();
        private readonly HttpListener ouvinteEmail;

        public LojaVirtual Loja { get; } = new LojaVirtual();
        public ServidorEmail Email { get; }
        public int Porta { get; }

        /// <summary>The store at http://127.0.0.1:porta/web_api; the e-mail API on portaEmail (0: none).</summary>
        public ServidorHttp(int porta, int portaEmail, string pastaEmails)
        {
            Porta = porta;
            ouvinteLoja.Prefixes.Add("http://127.0.0.1:" + porta + "/");
            if (portaEmail > 0)
            {
                Email = new ServidorEmail(pastaEmails);
                ouvinteEmail = new HttpListener();
                ouvinteEmail.Prefixes.Add("http://*:" + portaEmail + "/Servicos/");
            }
        }

        public string UrlApi
        {
            get { return "http://127.0.0.1:" + Porta + "/web_api"; }
        }

        public void Iniciar()
        {
            ouvinteLoja.Start();
            new Thread(() => Ouvir(ouvinteLoja)) { IsBackground = true }.Start();
            if (ouvinteEmail != null)
            {
                ouvinteEmail.Start();
                new Thread(() => Ouvir(ouvinteEmail)) { IsBackground = true }.Start();
            }
        }

        private void Ouvir(HttpListener ouvinte)
        {
            while (ouvinte.IsListening)
            {
                HttpListenerContext contexto;
                try
                {
                    contexto = ouvinte.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Responder(contexto));
            }
        }

        private void Responder(HttpListenerContext contexto)
        {
            var pedido = contexto.Request;
            Resposta resposta;
            try
            {
                string corpo;
                using (var leitor = new StreamReader(pedido.InputStream, Encoding.UTF8))
                    corpo = leitor.ReadToEnd();

                string caminho = pedido.Url.AbsolutePath;
                while (caminho.Contains("//"))
                    caminho = caminho.Replace("//", "/");

                if (Email != null && caminho.TrimEnd('/').Equals(CaminhoEmail, StringComparison.OrdinalIgnoreCase))
                    resposta = pedido.HttpMethod == "POST" ? Email.Atender(pedido.QueryString["chave"], corpo) : LojaVirtual.Erro(405, "Method Not Allowed", "Use POST");
                else
                    resposta = Loja.Atender(pedido.HttpMethod, caminho, pedido.QueryString, corpo);
            }
            catch (Exception ex)
            {
                resposta = LojaVirtual.Erro(500, "Internal Server Error", ex.Message);
            }

            try
            {
                byte[] dados = Encoding.UTF8.GetBytes(resposta.Corpo);
                contexto.Response.StatusCode = resposta.Status;
                contexto.Response.ContentType = "application/json; charset=utf-8";
                contexto.Response.ContentLength64 = dados.Length;
                contexto.Response.OutputStream.Write(dados, 0, dados.Length);
                contexto.Response.Close();
            }
            catch (Exception)
            {
            }
        }

        public void Dispose()
        {
            ouvinteLoja.Close();
            ouvinteEmail?.Close();
        }
    }
}
