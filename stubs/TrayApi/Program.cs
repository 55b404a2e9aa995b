// STAND-IN console program for the store API and the e-mail API (see LojaVirtual.cs and
// ServidorEmail.cs):
//   TrayApi.exe [--porta 8085] [--porta-email 80] [--emails pasta] [dados-da-loja.json]
using System;
using System.Threading;

namespace TrayApi
{
    static class Program
    {
        static void Main(string[] args)
        {
            int porta = 8085, portaEmail = 80;
            string pastaEmails = "/tmp/trayintegracao-emails", dados = null;
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--porta": porta = int.Parse(args[++i]); break;
                    case "--porta-email": portaEmail = int.Parse(args[++i]); break;
                    case "--emails": pastaEmails = args[++i]; break;
                    default: dados = args[i]; break;
                }
            }

            var servidor = new ServidorHttp(porta, portaEmail, pastaEmails);
            if (dados != null)
                servidor.Loja.Carregar(dados);
            servidor.Iniciar();
            Console.WriteLine("Loja virtual em " + servidor.UrlApi + (portaEmail > 0 ? "; API de e-mail na porta " + portaEmail + ", e-mails em " + pastaEmails : ""));
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
