using System.Collections.Generic;

namespace TrayIntegracao.Unificada.Modelos
{
    /// <summary>
    /// Root of Conexoes.json, read beside the exe: {"Conexoes": [ {...}, ... ]}.
    /// </summary>
    public class Configuracoes
    {
        public List<Conexao> Conexoes { get; set; }
    }

    /// <summary>
    /// One ERP database of the unified run. StringConnection is the SQL Server connection string
    /// ("Data Source=…;Initial Catalog=…;User ID=…;Password=…") encrypted with the TDES key that
    /// Banco uses for its fields (see Utils.Descriptografar).
    /// </summary>
    public class Conexao
    {
        public string NomeConexao { get; set; }
        public int IdEmpresa { get; set; }
        public int CodPlataforma { get; set; }
        public string StringConnection { get; set; }
    }
}
