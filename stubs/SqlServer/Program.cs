// STAND-IN: replaces Microsoft SQL Server, the code's main ERP engine, which can't be had here.
// A small TDS 7.4 server on 127.0.0.1 that the unchanged System.Data.SqlClient connections of
// the program log into: the login's Initial Catalog, User ID and Password open that database on
// the local Firebird server, and each batch or RPC runs there, its T-SQL rewritten for Firebird
// (TradutorTsql.cs) and run statement by statement as SQL Server would (ExecutorLote.cs).
//   SqlServerStandIn.exe [--porta 1433] [--firebird 127.0.0.1]
using System;
using System.Threading;

namespace SqlServerStandIn
{
    static class Program
    {
        static void Main(string[] args)
        {
            int porta = 1433;
            string firebird = "127.0.0.1";
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--porta") porta = int.Parse(args[++i]);
                else if (args[i] == "--firebird") firebird = args[++i];
            }
            var servidor = new ServidorTds(porta, firebird);
            servidor.Iniciar();
            Console.WriteLine("Substituto do SQL Server em 127.0.0.1:" + porta + " (Firebird em " + firebird + ")");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
