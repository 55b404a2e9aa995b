/*
 * One stock sync row for a product, stock company and platform, with a nullable DataCriacao and an
 * int FlagAtualizado.
 */
using System;

namespace TrayIntegracao.Modelo
{
    public class SincEstoque
    {
        public int CodProduto { get; set; }
        public int EmpresaEstoque { get; set; }
        public int CodPlataforma { get; set; }
        public DateTime? DataCriacao { get; set; }
        public int FlagAtualizado { get; set; }

    }
}
