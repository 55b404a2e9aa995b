// STAND-IN (see Program.cs): the TCP listener of the SQL Server stand-in, one thread per client.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServerStandIn
{
    /// <summary>
    /// Accepts TCP clients on the loopback address only, unlike SQL Server, which can listen on any
    /// interface, and serves each on its own background thread.
    /// </summary>
    public class ServidorTds : IDisposable
    {
        private readonly TcpListener ouvinte;
        private readonly string servidorFirebird;

        /// <summary>Listens on 127.0.0.1:porta; logins open databases of the Firebird server given.</summary>
        public ServidorTds(int porta, string servidorFirebird = "127.0.0.1")
        {
            ouvinte = new TcpListener(IPAddress.Loopback, porta);
            this.servidorFirebird = servidorFirebird;
        }

        public int Porta
        {
            get { return ((IPEndPoint)ouvinte.LocalEndpoint).Port; }
        }

        public void Iniciar()
        {
            ouvinte.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient cliente;
                    try
                    {
                        cliente = ouvinte.AcceptTcpClient();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    cliente.NoDelay = true;
                    new Thread(() => new SessaoTds(cliente, servidorFirebird).Atender()) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            ouvinte.Stop();
        }
    }
}
