using System.Drawing;
using System.Windows.Forms;
using TrayIntegracao.Apresentacao;
using TrayIntegracao.Modelo;
using TrayIntegracao.Unificada.Utilitarios;
using Utils.Criptografia;

namespace TrayIntegracao.Unificada
{
    /// <summary>
    /// Helpers of the unified screen. The connection strings of Conexoes.json are encrypted with
    /// the same TDES key as the connection fields of Banco.
    /// </summary>
    public static class Utils
    {
        private const string Chave = "CHAVE_TDES_PLACEHOLDER";

        public static string Descriptografar(string texto)
        {
            return TDES.Decrypt(texto, Chave);
        }

        public static void DesenharGroupBox(GroupBox box, Graphics g, Color textColor, Color borderColor, Color backgroundColor)
        {
            UtilsApresentacao.DesenharGroupBox(box, g, textColor, borderColor, backgroundColor);
        }

        public static bool ValidarEmail(string email)
        {
            return Geral.ValidarEmail(email);
        }

        /// <summary>
        /// The location that places filho over pai as posicao asks.
        /// </summary>
        public static Point PosicionarTela(Form pai, Form filho, PosicaoEnum posicao)
        {
            return new Point(pai.Left + (pai.Width - filho.Width) / 2, pai.Top + (pai.Height - filho.Height) / 2);
        }
    }
}
