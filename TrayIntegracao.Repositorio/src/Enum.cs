/*
 * Declares two enums with explicit values: weekdays numbered from Monday as 0 through Sunday as 6,
 * and list kinds.
 */
namespace TrayIntegracao.Repositorio
{
	public enum Semana
	{
		Segunda = 0,
		Terca = 1,
		Quarta = 2,
		Quinta = 3,
		Sexta = 4,
		Sabado = 5,
		Domingo = 6
	}

	public enum TipoLista
	{
		Cadastral = 0,
		Estoque = 1,
		ListaPreco = 2,
		Promocao = 3,
		Cliente = 4
	}
}
