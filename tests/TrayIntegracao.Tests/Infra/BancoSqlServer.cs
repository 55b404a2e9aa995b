using System;
using SqlServerStandIn;
using TrayIntegracao.Modelo;

namespace TrayIntegracao.Tests.Infra
{
    /// <summary>
    /// An ERP database reached as SQL Server: the SQL Server stand-in (stubs/SqlServer), one for
    /// the test run, in front of a Firebird database made as the stand-in serves it.
    /// </summary>
    public class BancoSqlServer : BancoFirebird
    {
        private static readonly Lazy<ServidorTds> servidor = new Lazy<ServidorTds>(() =>
        {
            var novo = new ServidorTds(LojaTray.PortaLivre());
            novo.Iniciar();
            return novo;
        });

        public BancoSqlServer() : base("testes_sqlserver", "--sqlserver")
        {
        }

        public static int Porta
        {
            get { return servidor.Value.Porta; }
        }

        public new Banco Banco()
        {
            return new Banco { NomeConexao = "SqlServer", TipoServidor = TipoBanco.SqlServer, Servidor = "127.0.0.1," + Porta, BaseDados = Arquivo, Usuario = Usuario, Senha = Senha };
        }
    }
}
