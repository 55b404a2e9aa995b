using System;

namespace TrayIntegracao.Modelo
{
    /// <summary>
    /// Stock comparison row showing QuantIxvinia beside QuantTray for one product and platform.
    /// UltimaAtu is null when no time is recorded.
    /// </summary>
    public class ListaEstoque
    {
        #region PROPRIEDADES

        public int CodigoIxvinia { get; set; }
        public int IdTray { get; set; }
        public int EmpresaEstoque { get; set; }
        public int CodPlataforma { get; set; }
        public string Descricao { get; set; }
        public bool EhKitNaTray { get; set; }
        public string Status { get; set; }
        public int QuantIxvinia { get; set; }
        public int QuantTray { get; set; }
        public DateTime? UltimaAtu { get; set; }

        #endregion
    }
}
