using System.IO;
using WelneLin.Core;
using Xunit;

namespace TrayIntegracao.Tests
{
    public class FtpManagerTests
    {
        [Fact]
        public void UploadOfAMissingLocalFileFailsWithItsName()
        {
            var arquivo = Path.Combine(Path.GetTempPath(), "nao_existe_" + System.Guid.NewGuid() + ".txt");
            var resultado = new FtpManager("docs").UploadFile(arquivo, "in");
            Assert.False(resultado.IsSuccess);
            Assert.Equal(arquivo, resultado.Data);
        }
    }
}
