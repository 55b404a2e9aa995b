using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace TrayIntegracao.Modelo.DTO
{
    /// <summary>
    /// Process-wide state of the integration: the platform being worked on, the errors of the
    /// current run and the last order JSON read. The connection list (Conexoes) is kept in
    /// Conexoes.xml beside the exe; callers encrypt and decrypt the Banco fields themselves.
    /// </summary>
    public static class Configuracoes
    {
        public static int CodPlataforma { get; set; }
        public static bool Fl_Debug { get; set; }
        public static List<string> RelacaoErros { get; set; } = new List<string>();
        public static string JsonPedido { get; set; }
        public static string JsonPedidoOriginal { get; set; }

        public static string ArquivoConexoes
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Conexoes.xml"); }
        }

        /// <summary>
        /// An absent file gives an empty list.
        /// </summary>
        public static Conexoes ObterConfiguracoes()
        {
            if (!File.Exists(ArquivoConexoes))
                return new Conexoes();

            using (var leitor = new StreamReader(ArquivoConexoes))
                return (Conexoes)new XmlSerializer(typeof(Conexoes)).Deserialize(leitor);
        }

        public static void SalvarConfiguracoes(Conexoes conexoes)
        {
            using (var escritor = new StreamWriter(ArquivoConexoes, false))
                new XmlSerializer(typeof(Conexoes)).Serialize(escritor, conexoes);
        }
    }
}
