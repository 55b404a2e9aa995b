using System;
using System.IO;
using WelneLin.Core;

// Sends a file to the folder "exemplo" of the FTP server, shows its date there and downloads it
// again into a folder "baixados": FtpExemplo.exe <file>
class Program
{
    static int Main(string[] args)
    {
        var ftp = new FtpManager("exemplo");

        var envio = ftp.UploadFile(Path.GetFullPath(args[0]), "exemplo");
        Console.WriteLine(envio.Message);

        var data = ftp.GetFileDate(Path.GetFileName(args[0]));
        Console.WriteLine(data.IsSuccess ? "Data no servidor: " + data.Data : data.Message);

        var baixa = ftp.DonwloadFile(Path.GetFileName(args[0]), "baixados");
        Console.WriteLine(baixa.Message);

        return envio.IsSuccess && data.IsSuccess && baixa.IsSuccess ? 0 : 1;
    }
}
