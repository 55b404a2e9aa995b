using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using TrayApi;
using TrayIntegracao.Modelo;

namespace TrayIntegracao.Tests.Infra
{
    /// <summary>
    /// The store API and e-mail API stand-ins (stubs/TrayApi), one for the whole test run, with
    /// the tests' store data loaded. The e-mail API listens on port 80 behind the hosts entry of
    /// scripts/hosts.sh, where the code's fixed address points.
    /// </summary>
    public static class LojaTray
    {
        private static readonly Lazy<ServidorHttp> servidor = new Lazy<ServidorHttp>(() =>
        {
            Ambiente.Script("hosts.sh", "");
            var novo = new ServidorHttp(PortaLivre(), 80, Path.Combine(Path.GetTempPath(), "emails_" + Guid.NewGuid().ToString("N")));
            novo.Loja.Carregar(Ambiente.Dados("loja.json"));
            novo.Iniciar();
            return novo;
        });

        public static ServidorHttp Servidor
        {
            get { return servidor.Value; }
        }

        /// <summary>A configuration of the program pointed at the store stand-in.</summary>
        public static ConfiguracaoGeral Configuracao()
        {
            return new ConfiguracaoGeral
            {
                URLApi = Servidor.UrlApi,
                CodeAuth = Servidor.Loja.CodigoAutorizacao,
                IdLoja = Servidor.Loja.IdLoja,
                Empresa = new Empresa { Codigo = 1, Nome = "LOJA MATRIZ", Id = "TESTE" }
            };
        }

        public static int PortaLivre()
        {
            var ouvinte = new TcpListener(IPAddress.Loopback, 0);
            ouvinte.Start();
            int porta = ((IPEndPoint)ouvinte.LocalEndpoint).Port;
            ouvinte.Stop();
            return porta;
        }
    }
}
