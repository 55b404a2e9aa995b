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

        public BancoSqlServer() : this("testes_sqlserver")
        {
        }

        /// <summary>A database of its own, made new with the data set at its first use in the run.</summary>
        internal BancoSqlServer(string nome) : base(nome, "--sqlserver")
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
