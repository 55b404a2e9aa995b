/*
 * Holds one database connection's settings for XML serialization and builds a connection string
 * from them. Criptografar and Descriptografar convert Servidor, BaseDados, Usuario and Senha in
 * place with TDES under a key given inline. The Criptografado flag records which form the fields
 * are in, so the pair only has an effect when called alternately. ConnectionString reads the
 * fields as they currently are, so it gives plain values only while Criptografado is false.
 */
using System.Text;
using System.Xml.Serialization;
using Utils.Criptografia;

namespace TrayIntegracao.Modelo
{
    [XmlRoot]
    public class Banco
    {
        [XmlElement]
        public string NomeConexao { get; set; }

        [XmlElement]
        public TipoBanco TipoServidor { get; set; }

        [XmlElement]
        public string Servidor { get; set; }

        [XmlElement]
        public string BaseDados { get; set; }

        [XmlElement]
        public string Usuario { get; set; }

        [XmlElement]
        public string Senha { get; set; }

        /// <summary>
        /// Serialized with the rest, so a saved file tells the loader whether its four text fields
        /// are still encrypted.
        /// </summary>
        [XmlElement]
        public bool Criptografado { get; set; }

        public override string ToString()
        {
            return NomeConexao;
        }

        public void Criptografar()
        {
            if (!this.Criptografado)
            {
                // Null or empty values are kept as they are, so they pass through both directions
                // unchanged.
                Servidor = !string.IsNullOrEmpty(Servidor) ? TDES.Encrypt(Servidor, "CHAVE_TDES_PLACEHOLDER") : Servidor;
                BaseDados = !string.IsNullOrEmpty(BaseDados) ? TDES.Encrypt(BaseDados, "CHAVE_TDES_PLACEHOLDER") : BaseDados;
                Usuario = !string.IsNullOrEmpty(Usuario) ? TDES.Encrypt(Usuario, "CHAVE_TDES_PLACEHOLDER") : Usuario;
                Senha = !string.IsNullOrEmpty(Senha) ? TDES.Encrypt(Senha, "CHAVE_TDES_PLACEHOLDER") : Senha;
                this.Criptografado = true;
            }
        }

        public void Descriptografar()
        {
            if (this.Criptografado)
            {
                Servidor = !string.IsNullOrEmpty(Servidor) ? TDES.Decrypt(Servidor, "CHAVE_TDES_PLACEHOLDER") : Servidor;
                BaseDados = !string.IsNullOrEmpty(BaseDados) ? TDES.Decrypt(BaseDados, "CHAVE_TDES_PLACEHOLDER") : BaseDados;
                Usuario = !string.IsNullOrEmpty(Usuario) ? TDES.Decrypt(Usuario, "CHAVE_TDES_PLACEHOLDER") : Usuario;
                Senha = !string.IsNullOrEmpty(Senha) ? TDES.Decrypt(Senha, "CHAVE_TDES_PLACEHOLDER") : Senha;
                this.Criptografado = false;
            }
        }

        /// <summary>
        /// Example for SqlServer with srv, db, u, p: Data Source=srv;Initial Catalog=db;Persist
        /// Security Info=True;User ID=u;Password=p;App=TrayIntegracao. Any other TipoServidor drops
        /// the Persist Security Info and App parts.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("Data Source=" + Servidor + ";");
                sb.Append("Initial Catalog=" + BaseDados + ";");

                if (TipoServidor == TipoBanco.SqlServer)
                    sb.Append("Persist Security Info=True;");

                sb.Append("User ID=" + Usuario + ";");
                sb.Append("Password=" + Senha);

                if (TipoServidor == TipoBanco.SqlServer)
                    sb.Append(";App=TrayIntegracao");
                return sb.ToString();
            }
        }
    }
}
