/*
 * Exercises FtpManager against the FTP server started by scripts/ftp.sh: a round trip of upload,
 * remote date and download, and the failures for a file missing on the server or on disk.
 */
using System;
using System.IO;
using TrayIntegracao.Tests.Infra;
using WelneLin.Core;
using Xunit;

namespace TrayIntegracao.Tests
{
    /// <summary>The FTP server of scripts/ftp.sh, reached by the fixed name of FtpCredentials.</summary>
    public class ServidorFtp
    {
        /// <summary>
        /// xUnit builds this once for the test class; a non-zero exit of the script throws and
        /// fails every test of the class.
        /// </summary>
        public ServidorFtp()
        {
            Ambiente.Script("ftp.sh", "");
        }
    }

    public class FtpManagerTests : IClassFixture<ServidorFtp>
    {
        [Fact]
        public void FileIsUploadedDatedAndDownloadedEqual()
        {
            // A fresh name per run keeps files left by earlier runs from being mistaken for this
            // one.
            string nome = "envio_" + Guid.NewGuid().ToString("N") + ".txt";
            string original = Path.Combine(Path.GetTempPath(), nome);
            File.WriteAllText(original, "Integração " + DateTime.Now.Ticks);
            string destino = Path.Combine(Path.GetTempPath(), "baixados_" + Guid.NewGuid().ToString("N"));
            var ftp = new FtpManager("testes");

            Assert.True(ftp.UploadFile(original, "testes").IsSuccess);
            var data = ftp.GetFileDate(nome);
            Assert.True(data.IsSuccess, data.Message);
            // The server's date must lie within five minutes of the local clock, either way.
            Assert.InRange(data.Data, DateTime.Now.AddMinutes(-5), DateTime.Now.AddMinutes(5));
            Assert.True(ftp.DonwloadFile(nome, destino).IsSuccess);

            // The download lands in destino under the same name and must match the original byte
            // for byte.
            Assert.Equal(File.ReadAllBytes(original), File.ReadAllBytes(Path.Combine(destino, nome)));
        }

        [Fact]
        public void DateOfAFileMissingOnTheServerIsAFailure()
        {
            var resultado = new FtpManager("testes").GetFileDate("nao_existe.txt");

            Assert.False(resultado.IsSuccess);
            Assert.Equal("Arquivo não encontrado para verificar data.", resultado.Message);
        }

        [Fact]
        public void UploadOfAMissingLocalFileFailsWithItsName()
        {
            var arquivo = Path.Combine(Path.GetTempPath(), "nao_existe_" + Guid.NewGuid() + ".txt");
            var resultado = new FtpManager("testes").UploadFile(arquivo, "testes");
            Assert.False(resultado.IsSuccess);
            // The failure gives back the local path in Data.
            Assert.Equal(arquivo, resultado.Data);
        }
    }
}
