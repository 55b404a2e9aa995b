namespace TrayIntegracao.Modelo
{
    /// <summary>
    /// One note line of PedidoIxvinia.ListaObservacoes, ordered by Sequencia.
    /// </summary>
    public class ObsPedidos
    {
        #region PROPRIEDADES

        public int Sequencia { get; set; }
        public string Observacoes { get; set; }
        public int FlagImpPedido { get; set; }
        public int FlagImpNota { get; set; }
        public int Origem { get; set; }

        #endregion
    }
}
