/*
 * Persists entity records in the Entidades table and resolves city codes through the Cidades and
 * IBGECidades tables, writing SQL text that switches between Firebird syntax and a T-SQL dialect
 * (with(nolock), Top, dbo. functions) according to the server type kept from the constructor. New
 * entity codes come from BuscaSequencia, which combines the TipoEntidade counters with the highest
 * stored code and then checks candidate codes through GetEntidadePorCodigo. After a successful
 * InserirEntidade, AtualizarSequencia raises the stored counter so the next lookup starts past it.
 * City resolution tries a name match in Cidades, then the IBGECidades table, and finally inserts a
 * new Cidades row. Failed entity writes are logged through RegistrarLog and rethrown, the city
 * inserts log and return false or 0, and several lookups catch their errors and return 0 or null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using TrayIntegracao.Modelo;
using TrayIntegracao.Modelo.DTO;
using TrayIntegracao.Repositorio.ExecutorSql;

namespace TrayIntegracao.Repositorio.Repositorios
{
    /// <summary>
    /// Repository over the Entidades and Cidades tables. It issues its statements through the
    /// inherited ExecutorSql and reads the client settings (TipoCli,
    /// SomenteEntidadeDoTipoEspecificado) from the inherited ConfiguracaoGeral.
    /// </summary>
    public class RepositorioEntidades : RepositorioBase
    {
        #region Inicialização
        /// <summary>
        /// Holds the Banco passed to the constructor. Its TipoServidor picks the Firebird or T-SQL
        /// variant in every query that branches on it, and RegistrarLog reuses it to build the log
        /// repository.
        /// </summary>
        private readonly Banco configBanco;

        //Construtor
        public RepositorioEntidades(Banco config, ConfiguracaoGeral configuracaoGeral) 
            : base(config, configuracaoGeral, FabricaDataBaseManager.NovoDataBaseManager(config))
        {
            //Guardar a configuracao na variavel
            configBanco = config;
        }
        #endregion

        #region Entidades Edicao
        /// <summary>
        /// Inserts one full entity row and returns true when at least one row was affected. On
        /// success it calls AtualizarSequencia, so the caller must already have put a code of the
        /// form type letter plus digits in ent.Codigo. The usual source of that code is the number
        /// from GetProximoCodigoEntidade.
        /// </summary>
        public bool InserirEntidade(Entidades ent)
        {
            try
            {
                StringBuilder sql = new StringBuilder();
                var parametros = new Dictionary<string, object>();

                #region O Comando
                // The column list and the values list each hold 41 entries and are paired by
                // position, not by name. For example, Logradouro receives @Endereco,
                // CodVendInterno receives @Vendedor and DataRevisaoCadastro receives @DtRevCad.
                // Adding or moving a column means editing both lists at the same position and
                // adding the matching key below.
                sql.AppendLine("Insert into Entidades(Codigo, RazaoSocial, TipoPessoa, NumCNPJ,");
                sql.AppendLine(" NumInscricao, Logradouro, NumeroEndereco, Complemento, Bairro,");
                sql.AppendLine("  Cep, CodCidade, DataNascimento, DataCadastro, Telefone1, Fax,");
                sql.AppendLine(" Telefone2, Email, Observacao, FlagBloquearParcelaST, NumPasta,");
                sql.AppendLine("                 LimiteCredito, CodVendInterno, CodVendExterno,");
                sql.AppendLine("         Banco, DataRevisaoCadastro, CodOperacao, CodAtividade,");
                sql.AppendLine("  LogradouroCob, NumeroEnderecoCob, ComplementoCobranca,");
                sql.AppendLine("  BairroCob, CodCidadeCob, CepCob, ");
                sql.AppendLine("  LogradouroEntrega, NumeroEnderecoEntrega, ComplementoEntrega,");
                sql.AppendLine(" BairroEntrega, CodCidadeEntrega, CepEntrega, ");
                sql.AppendLine("  CodSituacao, TipoIndicadorIE)");
                sql.AppendLine("          values (@Codigo, @RazaoSocial, @TipoPessoa, @NumCNPJ,");
                sql.AppendLine("      @NumInscricao, @Endereco, @Numero, @Complemento, @Bairro,");
                sql.AppendLine("      @CEP, @CodCidade, @DataNascto, @DataCadastro, @Telefone1,");
                sql.AppendLine("     @Fax, @Telefone2, @Email, @Observacao, @FlagBloqParcelaST,");
                sql.AppendLine("        @NumPasta, @LimiteCredito, @Vendedor, @VendExt, @Banco,");
                sql.AppendLine(" @DtRevCad, @Operacao, @Atividade, ");
                sql.AppendLine(" @LogCob, @NumEndCob, @ComplCob, @BaiCob, @CidCob, @CepCob,");
                sql.AppendLine(" @LogEnt, @NumEndEnt, @ComplEnt, @BaiEnt, @CidEnt, @CepEnt,");
                sql.AppendLine(" @Situacao, @IndicadorIE)");
                #endregion

                #region Parâmetros
                // Keys must match the placeholders in the SQL text exactly. Dictionary.Add throws
                // ArgumentException on a repeated key, so each placeholder is added once.
                parametros.Add("@Codigo", ent.Codigo);
                parametros.Add("@RazaoSocial", ent.RazaoSocial);
                parametros.Add("@TipoPessoa", ent.TipoPessoa);
                parametros.Add("@NumCNPJ", ent.NumCnpj);
                parametros.Add("@NumInscricao", ent.NumInscricao);
                parametros.Add("@Endereco", ent.Logradouro);
                parametros.Add("@Numero", ent.NumeroEndereco);
                parametros.Add("@Complemento", ent.Complemento);
                parametros.Add("@Bairro", ent.Bairro);
                parametros.Add("@CEP", ent.Cep);
                parametros.Add("@CodCidade", ent.CodCidade);
                // DateTime.MinValue is the marker for "no birth date" and is stored as NULL.
                // GetDadosEntidade turns a NULL back into MinValue, so a record read and written
                // again keeps the column NULL.
                if (ent.DataNascimento != DateTime.MinValue)
                    parametros.Add("@DataNascto", ent.DataNascimento);
                else
                    parametros.Add("@DataNascto", DBNull.Value);
                parametros.Add("@DataCadastro", ent.DataCadastro);
                parametros.Add("@Telefone1", ent.Telefone1);
                parametros.Add("@Fax", ent.Fax);
                parametros.Add("@Telefone2", ent.Telefone2);
                parametros.Add("@Email", ent.Email);
                parametros.Add("@Observacao", ent.Observacao);
                parametros.Add("@FlagBloqParcelaST", ent.FlagBloqParcSt);
                parametros.Add("@NumPasta", ent.NumPasta);
                parametros.Add("@LimiteCredito", ent.LimiteCredito);
                parametros.Add("@Banco", ent.Banco);
                parametros.Add("@DtRevCad", ent.DataRevisaoCadastro);
                parametros.Add("@Vendedor", ent.CodVendInterno);
                parametros.Add("@VendExt", ent.CodVendExterno);
                parametros.Add("@Operacao", ent.CodOperacao);
                parametros.Add("@Atividade", ent.CodAtividade);
                // The billing and delivery text fields are trimmed before storage, while the main
                // address fields are passed as they are. A null in any trimmed property throws
                // NullReferenceException, which the catch below logs and rethrows, so these
                // properties must be at least empty strings.
                parametros.Add("@LogCob", ent.LogradouroCob.Trim());
                parametros.Add("@NumEndCob", ent.NumeroEnderecoCob.Trim());
                parametros.Add("@ComplCob", ent.ComplementoCobranca.Trim());
                parametros.Add("@BaiCob", ent.BairroCob.Trim());
                parametros.Add("@CidCob", ent.CodCidadeCob);
                parametros.Add("@CepCob", ent.CepCob);
                parametros.Add("@LogEnt", ent.LogradouroEntrega.Trim());
                parametros.Add("@NumEndEnt", ent.NumeroEnderecoEntrega.Trim());
                parametros.Add("@ComplEnt", ent.ComplementoEntrega.Trim());
                parametros.Add("@BaiEnt", ent.BairroEntrega.Trim());
                parametros.Add("@CidEnt", ent.CodCidadeEntrega);
                parametros.Add("@CepEnt", ent.CepEntrega);
                parametros.Add("@Situacao", ent.CodSituacao);
                parametros.Add("@IndicadorIE", ent.TipoIndicadorIE);
                #endregion

                // ExecuteNonQuery returns the affected row count. Only a count above zero counts
                // as an insert and triggers the sequence update.
                bool retorno = ExecutorSql.ExecuteNonQuery(sql.ToString(), parametros) > 0;

                //Se inseriu o Cliente, atualizar a Sequencia para que o próximo já fique no número correto.
                if (retorno)
                    AtualizarSequencia(ent);

                return retorno;
            }
            catch (Exception ex)
            {

                //Log
                var msg = "Tentativa de incluir Entidade: Código " + ent.Codigo + " - " + ent.RazaoSocial.Trim() + " - Id Tray: " + ent.NumPasta + ": " + ex.Message;
                // The log entry uses the entity code as its key and the composed message as its
                // text. RegistrarLog stamps the date and platform before saving it.
                var log = new LogIntegracao
                {
                    Operacao = EnumTipoOperacao.Exclusao,
                    Tabela = "Entidades",
                    Chave = ent.Codigo,
                    Observacoes = msg
                };
                RegistrarLog(log);
                // The caller receives a new Exception whose message is the composed text, which
                // already ends with the original error message. The original exception object is
                // not attached as an inner exception.
                throw new Exception(msg);
            }
        }

        /// <summary>
        /// Updates the address, contact, billing, delivery and site-id columns of the row whose
        /// Codigo matches. It leaves TipoPessoa, NumCNPJ, DataCadastro, Fax, Observacao, the
        /// credit, seller, situation and IE indicator columns untouched. Returns false when no row
        /// has that code.
        /// </summary>
        public bool AtualizarEntidade(Entidades ent)
        {
            try
            {
                StringBuilder sql = new StringBuilder();
                var parametros = new Dictionary<string, object>();

                #region O Comando
                // Placeholder names are shared with InserirEntidade (for example @Endereco for
                // Logradouro, @LogCob for LogradouroCob). That lets both methods fill parameters
                // from the same properties.
                sql.AppendLine("Update Entidades Set RazaoSocial = @RazaoSocial, NumInscricao = @NumInscricao, ");
                sql.AppendLine("  Logradouro = @Endereco, NumeroEndereco = @Numero, Complemento = @Complemento,");
                sql.AppendLine("                          Bairro = @Bairro, Cep = @CEP, CodCidade = @CodCidade,");
                sql.AppendLine("  DataNascimento = @DataNascto, Telefone1 = @Telefone1, Telefone2 = @Telefone2,");
                sql.AppendLine("       Email = @Email, LogradouroCob = @LogCob, NumeroEnderecoCob = @NumEndCob,");
                sql.AppendLine("  ComplementoCobranca = @ComplCob, BairroCob = @BaiCob, CodCidadeCob = @CidCob,");
                sql.AppendLine("           NumPasta = @NumPasta, CepCob = @CepCob, LogradouroEntrega = @LogEnt,");
                sql.AppendLine("            NumeroEnderecoEntrega = @NumEndEnt, ComplementoEntrega = @ComplEnt,");
                sql.AppendLine("     BairroEntrega = @BaiEnt, CodCidadeEntrega = @CidEnt, CepEntrega = @CepEnt ");
                sql.AppendLine("Where Codigo = @Codigo");
                #endregion

                #region Parâmetros
                // As in the insert, the billing and delivery strings are trimmed, so null values
                // there throw and end in the catch below.
                parametros.Add("@Codigo", ent.Codigo);
                parametros.Add("@RazaoSocial", ent.RazaoSocial);
                parametros.Add("@NumInscricao", ent.NumInscricao);
                parametros.Add("@Endereco", ent.Logradouro);
                parametros.Add("@Numero", ent.NumeroEndereco);
                parametros.Add("@Complemento", ent.Complemento);
                parametros.Add("@Bairro", ent.Bairro);
                parametros.Add("@CEP", ent.Cep);
                parametros.Add("@CodCidade", ent.CodCidade);
                if (ent.DataNascimento != DateTime.MinValue)
                    parametros.Add("@DataNascto", ent.DataNascimento);
                else
                    parametros.Add("@DataNascto", DBNull.Value);
                parametros.Add("@Telefone1", ent.Telefone1);
                parametros.Add("@Telefone2", ent.Telefone2);
                parametros.Add("@Email", ent.Email);
                parametros.Add("@LogCob", ent.LogradouroCob.Trim());
                parametros.Add("@NumEndCob", ent.NumeroEnderecoCob.Trim());
                parametros.Add("@ComplCob", ent.ComplementoCobranca.Trim());
                parametros.Add("@BaiCob", ent.BairroCob.Trim());
                parametros.Add("@CidCob", ent.CodCidadeCob);
                parametros.Add("@CepCob", ent.CepCob);
                parametros.Add("@LogEnt", ent.LogradouroEntrega.Trim());
                parametros.Add("@NumEndEnt", ent.NumeroEnderecoEntrega.Trim());
                parametros.Add("@ComplEnt", ent.ComplementoEntrega.Trim());
                parametros.Add("@BaiEnt", ent.BairroEntrega.Trim());
                parametros.Add("@CidEnt", ent.CodCidadeEntrega);
                parametros.Add("@CepEnt", ent.CepEntrega);
                // NumPasta is trimmed in this method but not in InserirEntidade or
                // AlterarEntidade. A null NumPasta throws here.
                parametros.Add("@NumPasta", ent.NumPasta.Trim());
                #endregion

                // Parameters are matched by name, so the order of the Add calls does not need to
                // follow the SET list.
                var retorno = ExecutorSql.ExecuteNonQuery(sql.ToString(), parametros) > 0;

                return retorno;
            }
            catch (Exception ex)
            {

                //Log
                var msg = "Tentativa de atualizar Entidade: Código " + ent.Codigo + " - " + ent.RazaoSocial.Trim() + " - Id Tray: " + ent.NumPasta + ": " + ex.Message;
                // Builds the same kind of log entry as the insert, keyed by the entity code,
                // before the exception is rethrown as ApplicationException.
                LogIntegracao log = new LogIntegracao
                {
                    Operacao = EnumTipoOperacao.Exclusao,
                    Tabela = "Entidades",
                    Chave = ent.Codigo,
                    Observacoes = msg
                };
                RegistrarLog(log);
                throw new ApplicationException(msg);
            }
        }

        /// <summary>
        /// Updates the identity, main address, contact, commercial and status columns of the row
        /// with the given code. It does not touch the billing or delivery address columns, Fax,
        /// TipoPessoa, FlagBloquearParcelaST or Banco. CodCidade changes only when atualizarCidade
        /// is true.
        /// </summary>
        public bool AlterarEntidade(Entidades ent, bool atualizarCidade)
        {
            StringBuilder sql = new StringBuilder();

            var parametros = new Dictionary<string, object>();

            #region O Comando
            // Unlike AtualizarEntidade, this statement also rewrites NumCNPJ, DataCadastro,
            // Observacao, LimiteCredito, the seller codes, CodOperacao, CodAtividade, CodSituacao
            // and TipoIndicadorIE.
            sql.AppendLine("Update Entidades Set RazaoSocial = @RazaoSocial, NumCNPJ = @NumCNPJ,");
            sql.AppendLine("               NumInscricao = @NumInscricao, Logradouro = @Endereco,");
            sql.AppendLine("               NumeroEndereco = @Numero, Complemento = @Complemento,");
            sql.AppendLine("         Bairro = @Bairro, Cep = @CEP, DataNascimento = @DataNascto,");
            sql.AppendLine("               DataCadastro = @DataCadastro, Telefone1 = @Telefone1,");
            sql.AppendLine("   Email = @Email, Telefone2 = @Telefone2, Observacao = @Observacao,");
            sql.AppendLine("               NumPasta = @NumPasta, LimiteCredito = @LimiteCredito,");
            sql.AppendLine("           DataRevisaoCadastro = @DtRevCad, CodOperacao = @Operacao,");
            sql.AppendLine("                 CodAtividade = @Atividade, CodSituacao = @Situacao,");
            sql.AppendLine("              CodVendInterno = @Vendedor, CodVendExterno = @VendExt,");
            sql.AppendLine(" TipoIndicadorIE = @IndicadorIE ");

            // The extra clause starts with a comma so it continues the SET list after
            // TipoIndicadorIE. It must be appended before the where line. With atualizarCidade
            // true the statement ends "TipoIndicadorIE = @IndicadorIE , CodCidade = @Cidade where
            // Codigo = @Codigo".
            if (atualizarCidade)
            {
                sql.AppendLine(", CodCidade = @Cidade ");
                parametros.Add("@Cidade", ent.CodCidade);
            }
            sql.AppendLine("where Codigo = @Codigo");
            #endregion

            #region Parâmetros
            // Parameters are built outside the try block. An exception while filling them reaches
            // the caller directly, without the log entry written by the catch below.
            parametros.Add("@RazaoSocial", ent.RazaoSocial);
            parametros.Add("@NumCNPJ", ent.NumCnpj);
            parametros.Add("@NumInscricao", ent.NumInscricao);
            parametros.Add("@Endereco", ent.Logradouro);
            parametros.Add("@Numero", ent.NumeroEndereco);
            parametros.Add("@Bairro", ent.Bairro);
            parametros.Add("@Complemento", ent.Complemento);
            parametros.Add("@CEP", ent.Cep);
            // Same MinValue-to-NULL rule for the birth date as in the other write methods.
            if (ent.DataNascimento != DateTime.MinValue)
                parametros.Add("@DataNascto", ent.DataNascimento);
            else
                parametros.Add("@DataNascto", DBNull.Value);
            parametros.Add("@DataCadastro", ent.DataCadastro);
            parametros.Add("@Telefone1", ent.Telefone1);
            parametros.Add("@Email", ent.Email);
            parametros.Add("@Telefone2", ent.Telefone2);
            parametros.Add("@Observacao", ent.Observacao);
            parametros.Add("@NumPasta", ent.NumPasta);
            parametros.Add("@LimiteCredito", ent.LimiteCredito);
            parametros.Add("@DtRevCad", ent.DataRevisaoCadastro);
            parametros.Add("@Operacao", ent.CodOperacao);
            parametros.Add("@Atividade", ent.CodAtividade);
            parametros.Add("@Situacao", ent.CodSituacao);
            parametros.Add("@Vendedor", ent.CodVendInterno);
            parametros.Add("@VendExt", ent.CodVendExterno);
            parametros.Add("@IndicadorIE", ent.TipoIndicadorIE);
            parametros.Add("@Codigo", ent.Codigo);
            #endregion

            try
            {
                // Only the execution is guarded. Any database error is logged and rethrown as
                // ApplicationException.
                return ExecutorSql.ExecuteNonQuery(sql.ToString(), parametros) > 0;
            }
            catch (Exception ex)
            {
                //Log
                var msg = "Tentativa de Alterar Entidade: Código " + ent.Codigo + " - " + ent.RazaoSocial.Trim() + " - Id Tray: " + ent.NumPasta + ": " + ex.Message;
                LogIntegracao log = new LogIntegracao
                {
                    Operacao = EnumTipoOperacao.Exclusao,
                    Tabela = "Entidades",
                    Chave = ent.Codigo,
                    Observacoes = msg
                };
                RegistrarLog(log);
                throw new ApplicationException(msg);
            }

        }

        /// <summary>
        /// Overwrites the whole Observacao column of the matching row with ent.Observacao; it does
        /// not append. Returns false when no row has that code.
        /// </summary>
        public bool InserirInformacoesPagamento(Entidades ent)
        {
            try
            {
                string sql = "Update Entidades Set Observacao = @InfoPagto where Codigo = @Codigo";
                Dictionary<string, object> parametros = new Dictionary<string, object>
                {
                    { "@InfoPagto", ent.Observacao },
                    { "@Codigo", ent.Codigo }
                };
                return ExecutorSql.ExecuteNonQuery(sql, parametros) > 0;
            }
            catch (Exception ex)
            {
                // The message here puts "- " directly after the code, without the leading space
                // used by the other write methods.
                var msg = "Tentativa de Inserir informação de Pagamento na Entidade: Código " + ent.Codigo + "- " + ent.RazaoSocial.Trim() + " - Id Tray: " + ent.NumPasta + ": " + ex.Message;
                var log = new LogIntegracao
                {
                    Tabela = "Entidades",
                    Chave = ent.Codigo,
                    Operacao = EnumTipoOperacao.Exclusao,
                    Observacoes = msg
                };

                //Inserir o Log
                RegistrarLog(log);

                // The composed msg already ends with ex.Message, so the rethrown text carries the
                // original error message twice, prefixed with "Erro na ".
                throw new ApplicationException("Erro na " + msg + ": " + ex.Message);
            }
        }
        #endregion

        #region Métodos
        //Obter o próximo código da Entidade
        public int GetProximoCodigoEntidade()
        {
            // Public entry to BuscaSequencia. Any failure reaches the caller as the
            // ApplicationException that BuscaSequencia raises.
            try
            {
                return BuscaSequencia();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns only the numeric part of the next free entity code for the configured TipoCli;
        /// callers combine it with the type letter. The number is the larger of the TipoEntidade
        /// counter and the number inside the highest existing code, plus one. It is checked against
        /// the type's limit and moved past up to three codes already in use.
        /// </summary>
        private int BuscaSequencia()
        {
            try
            {
                StringBuilder sql = new StringBuilder();
                // @Tipo holds the configured type letter. It both selects the TipoEntidade row and
                // filters entity codes by their first character.
                Dictionary<string, object> parametros = new Dictionary<string, object>
                {
                    { "@Tipo", ConfiguracaoGeral.ConfigCliente.ConfigAdicionais.TipoCli }
                };

                #region Query
                // Max(E.Codigo) is a string maximum, which agrees with the numeric maximum only
                // while all codes of the type share the same length. The six-digit padding used
                // below keeps that true. Because of the aggregates the query returns one row even
                // when no entity matches. In that case the coalesced values are '' and 0, since
                // the where filter leaves nothing to aggregate, including the TipoEntidade
                // columns.
                sql.AppendLine("Select Coalesce(Max(E.Codigo), '')  as UltimoCodigo,");
                sql.AppendLine("  Coalesce(Max(T.NrSequencia), 0) as Sequencia,");
                sql.AppendLine("  Coalesce(Max(T.NrSequenciaFinal), 0) as SequenciaFinal ");
                // The two branches differ only in dialect. Firebird uses RS_SUBSTRING and no table
                // hints, while the other branch uses SUBSTRING and with(nolock) on both tables.
                if (configBanco.TipoServidor == TipoBanco.Firebird)
                {
                    sql.AppendLine("from Entidades E ");
                    sql.AppendLine("left join TipoEntidade T on T.Tipo = @Tipo ");
                    sql.AppendLine("where RS_SUBSTRING(E.Codigo, 1, 1) = @Tipo");
                }
                else
                {
                    sql.AppendLine("from Entidades E with(nolock) ");
                    sql.AppendLine("left join TipoEntidade T with(nolock) on T.Tipo = @Tipo ");
                    sql.AppendLine("where SUBSTRING(E.Codigo, 1, 1) = @Tipo");
                }
                #endregion

                int seqAtual;
                // The DataTable is read in the block below. A null or empty result leads straight
                // to sequence 1.
                DataTable dtbl = ExecutorSql.GetDataTable(sql.ToString(), parametros);

                #region Validar se existe o tipo no sistema
                //Pegar o Limite de Cadastro do Tipo de Entidade
                //Não atulizado o DB junto em função de ser uma tabela estática.
                //Poderiam ter diversos ambientes diferentes e somente 
                //um atualizado, criando problemas.

                if (dtbl != null && dtbl.Rows.Count > 0)
                {
                    // NULL counters are read as 0 here, but a NULL or zero final sequence becomes
                    // 999999, which acts as the "no configured limit" value.
                    var dr = dtbl.Rows[0];
                    seqAtual = (dr["Sequencia"] != DBNull.Value) ? Convert.ToInt32(dr["Sequencia"]) : 0; //Pega a Sequencia atual
                    var seqFim = (dr["SequenciaFinal"] != DBNull.Value) ? Convert.ToInt32(dr["SequenciaFinal"]) : 999999; //Checar limite do Cadastro
                    if (seqFim == 0)
                        seqFim = 999999;

                    //Pegar o valor do ULtimo Código(caso o Tipo não esteja atualizado)
                    var ultCod = (dr["UltimoCodigo"] != DBNull.Value) ? dr["UltimoCodigo"].ToString() : string.Empty;
                    // Drops the type letter and parses the rest. A non-numeric remainder makes
                    // Convert.ToInt32 throw FormatException, which the outer catch wraps. Example:
                    // UltimoCodigo "C000120" and NrSequencia 100 give seqPeloUltimoCod 120; since
                    // 100 < 120 the code number wins and the result becomes 121.
                    int seqPeloUltimoCod = 0;
                    if (!string.IsNullOrEmpty(ultCod))
                        seqPeloUltimoCod = Convert.ToInt32(ultCod.Substring(1, ultCod.Length - 1));

                    //Se a Sequencia for menor que o ultimo código, então usar o ultimo código criado como referencia
                    if (seqAtual < seqPeloUltimoCod && seqPeloUltimoCod > 0 && seqPeloUltimoCod < 999999)
                        seqAtual = seqPeloUltimoCod;

                    // When the counter sits at 999999 and a smaller limit exists, the counter is
                    // pulled down to the limit so the check below fails. Example: seqAtual 999999
                    // and seqFim 5000 give 5000, then 5001, which exceeds 5000 and raises the
                    // limit error.
                    if (seqAtual == 999999 && seqFim > 0 && seqFim < seqAtual)
                        seqAtual = seqFim;

                    // Moves from the last used number to the candidate number.
                    seqAtual++;

                    // The limit error is raised inside the try block, so the caller sees it
                    // wrapped as "Erro ao obter próximo código de Entidade: Atingido o limite...".
                    if (seqFim > 0 && seqAtual > seqFim)
                        throw new ApplicationException("Atingido o limite de cadastro para o Tipo " + ConfiguracaoGeral.ConfigCliente.ConfigAdicionais.TipoCli);
                }
                else
                    seqAtual = 1;
                #endregion

                #region Localizar o Codigo Válido
                //Localizar o código válido para retorno
                bool validaCodigoInvalido = true; //Set Default
                // Counts how many candidate codes were found already taken. At most four
                // candidates are checked before giving up.
                short cont = 0;
                // Each candidate is TipoCli followed by the number padded to six digits, e.g. "C"
                // and 121 give "C000121". PadLeft never truncates, so numbers above 999999 produce
                // seven digits. Any candidate whose row exists moves the number up by one.
                while (validaCodigoInvalido && cont < 4)
                {
                    //Sequencia + Código 
                    string codFinal = ConfiguracaoGeral.ConfigCliente.ConfigAdicionais.TipoCli + seqAtual.ToString().PadLeft(6, '0');

                    //Busca se este código já existe na base.
                    var ent = GetEntidadePorCodigo(codFinal);
                    //Se encontrou a Entidade, é porque este código já está em uso, usar o próximo código!
                    if (ent != null)
                    {
                        // After this increment the new value is only checked if cont is still
                        // below 4. The limit test above is not repeated for these bumped values.
                        seqAtual++;
                        cont++;
                    }
                    else
                        validaCodigoInvalido = false; //Este código não existe na base e pode ser usado.
                }
                #endregion

                // Example: if C000121 to C000124 all exist, cont reaches 4 after the fourth check
                // and the method throws. If C000123 is free, cont is 2 and 123 is returned.
                if (cont < 4)
                    return seqAtual;
                else
                    throw new Exception("Não foi possível obter próximo código da entidade.");
            }
            catch (Exception ex)
            {
                // Wraps every failure, including the limit and exhaustion errors, with the same
                // prefix, keeping only the inner message text.
                throw new ApplicationException("Erro ao obter próximo código de Entidade: " + ex.Message);
            }
        }

        //Atualizar a sequencia na tabela de Controle
        private void AtualizarSequencia(Entidades ent)
        {
            // Raises TipoEntidade.NrSequencia to the numeric part of the code just inserted.
            // Example: "C000121" gives Tipo "C" and Seq 121. A non-numeric remainder leaves seq at
            // 0 through TryParse, and the update then changes nothing.
            try
            {
                //Se o código foi inserido, atualizar o NrSequencia para depois no último cadastro local.

                int.TryParse(ent.Codigo.Substring(1, ent.Codigo.Length - 1), out int seq);
                StringBuilder sql = new StringBuilder();
                Dictionary<string, object> parametros = new Dictionary<string, object>
                {
                    { "@Seq", seq },
                    { "@Tipo", ent.Codigo.Substring(0, 1) }
                };

                // The "NrSequencia < @Seq" condition means the counter only ever moves up.
                // Inserting an older, lower code leaves it as it is, and a missing TipoEntidade
                // row for the letter leaves nothing to update.
                sql.AppendLine("Update TipoEntidade Set NrSequencia = @Seq ");
                sql.AppendLine("where Tipo = @Tipo");
                sql.AppendLine("  and NrSequencia < @Seq");
                ExecutorSql.ExecuteNonQuery(sql.ToString(), parametros);
            }
            catch (Exception ex)
            {
                // Any exception, including Substring on a code shorter than one character, is
                // caught and dropped. A successful insert therefore still returns true even if the
                // counter was not updated.
                string erro = ex.Message;
            }
        }

        //Obter uma Entidade pelo Código
        public Entidades GetEntidadePorCodigo(string codigo)
        {
            // Looks up one entity by its exact code after trimming the argument. Returns null when
            // no row exists. BuscaSequencia uses this to test whether a candidate code is free.
            try
            {
                String sql = string.Empty;
                // Select * feeds GetDadosEntidade, which reads columns by name, so the table must
                // contain every column that method reads.
                if (configBanco.TipoServidor == TipoBanco.Firebird)
                    sql = "Select * from Entidades where Codigo = @Codigo";
                else
                    sql = "Select * from Entidades with(nolock) where Codigo = @Codigo";
                var parametros = new Dictionary<string, object>
                {
                    { "@Codigo", codigo.Trim() }
                };
                var dtbl = ExecutorSql.GetDataTable(sql, parametros);

                // Codigo is treated as unique; only the first row is mapped.
                if (dtbl != null && dtbl.Rows.Count > 0)
                    return GetDadosEntidade(dtbl.Rows[0]);
                else
                    return null;
            }
            catch (Exception ex)
            {
                // A null codigo fails at Trim and also ends here, wrapped as ApplicationException.
                throw new ApplicationException("Erro ao obter dados da Entidade: " + ex.Message);
            }
        }
        #endregion

        #region ChecarExistencia
        /// <summary>
        /// Finds the entity whose NumPasta equals the given site id and returns the first matching
        /// row, or null when none exists. A null id is searched as the empty string.
        /// </summary>
        public Entidades GetEntidadePorIdSite(string idSite)
        {
            var sql = new StringBuilder();
            var parametros = new Dictionary<string, object>
            {
                { "@IdSite", idSite ?? string.Empty }
            };
            if (configBanco.TipoServidor == TipoBanco.Firebird)
                sql.AppendLine("Select * from Entidades ");
            else
                sql.AppendLine("Select * from Entidades with(nolock) ");
            // The type filter is added only when SomenteEntidadeDoTipoEspecificado is set.
            // Otherwise an entity of any type with this NumPasta can be returned.
            sql.AppendLine("Where NumPasta = @IdSite ");

            //Verificar o Tipo das antidades.
            //Só será utilizado se estiver indicado as Configurações Adicionais do tipo.
            if (ConfiguracaoGeral.ConfigCliente.ConfigAdicionais.SomenteEntidadeDoTipoEspecificado)
            {
                // The configured type letter is uppercased before comparison, while the first
                // character of Codigo is compared as stored.
                sql.AppendLine(" and Substring(Codigo, 1, 1) = @Tipo");
                parametros.Add("@Tipo", ConfiguracaoGeral.ConfigCliente.ConfigAdicionais.TipoCli.ToUpper());
            }

            try
            {
                // Only the query runs inside the try block; building the SQL text and parameters
                // happens before it.
                var dtbl = ExecutorSql.GetDataTable(sql.ToString(), parametros);

                //Se encontrar o Codigo, é porque já foi cadastrado no Tray
                if (dtbl != null)
                {
                    if (dtbl.Rows.Count > 0)
                        return GetDadosEntidade(dtbl.Rows[0]);
                    else //Não foi encontrado o código
                        return null; //'Não está cadastrado
                }
                else
                    return null;
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Erro ao checar existência da Entidade: " + ex.Message);
            }
        }

        /// <summary>
        /// Same lookup pattern as GetEntidadePorIdSite, but keyed on NumCNPJ. It returns the first
        /// matching row, or null, and applies the same optional type filter.
        /// </summary>
        public Entidades GetEntidadePorCNPJ(string numCNPJ)
        {
            var sql = new StringBuilder();
            var parametros = new Dictionary<string, object>
            {
                { "@NumCNPJ", numCNPJ ?? string.Empty }
            };
            if (configBanco.TipoServidor == TipoBanco.Firebird)
                sql.AppendLine("Select * from Entidades ");
            else
                sql.AppendLine("Select * from Entidades with(nolock) ");
            sql.AppendLine("where NumCNPJ = @NumCNPJ ");

            //Verificar o Tipo das antidades.
            //Só será utilizado se estiver indicado as Configurações Adicionais do tipo.
            if (ConfiguracaoGeral.ConfigCliente.ConfigAdicionais.SomenteEntidadeDoTipoEspecificado)
            {
                // With the filter off, a CNPJ shared by entities of different types returns
                // whichever row the database lists first.
                sql.AppendLine("  and Substring(Codigo, 1, 1) = @Tipo");
                parametros.Add("@Tipo", ConfiguracaoGeral.ConfigCliente.ConfigAdicionais.TipoCli.ToUpper());
            }

            try
            {
                var dtbl = ExecutorSql.GetDataTable(sql.ToString(), parametros);

                //Se encontrar o Codigo, é porque já foi cadastrado no Tray
                if (dtbl != null)
                {
                    if (dtbl.Rows.Count > 0)
                        return GetDadosEntidade(dtbl.Rows[0]);
                    else //Não foi encontrado o código
                        return null; //'Não está cadastrado
                }
                else
                    return null;

            }
            catch (Exception ex)
            {
                throw new ApplicationException("Erro ao checar existência da Entidade: " + ex.Message);
            }
        }
        #endregion

        #region Região Cidades
        //Obter o Código da cidade
        public int GetCodigoCidade(string _nome, string _uf)
        {
            // Returns the Cidades code for a name and state, creating the city when it is not
            // found. Every failure yields 0, so callers must treat 0 as "no city".
            StringBuilder sql = new StringBuilder();
            var parametros = new Dictionary<string, object>();
            int codigo = 0;

            // The name is normalized in C# before GetCidade compares it with the database-side
            // normalization of stored names, so both must produce the same form for a match.
            try
            {
                //Limpar os Caracteres Especiais, para Comparar
                _nome = Geral.ConverterCaracteres(_nome, false);
                //Localizar a cidade na tabela de Cidades
                codigo = GetCidade(_nome, _uf);

                //Checar se o Local não foi encontrado no ERP
                if (codigo == 0)
                {
                    //Buscar no IBGE pelo código
                    IBGECidade retIBGE = GetIBGECidade(_nome, _uf);
                    // When the IBGECidades table has no match, the city is still inserted, with
                    // CodIBGE 0. It is then read back by name through GetCidade, since
                    // InserirCidade returns only success or failure.
                    int codigoMun = (retIBGE != null) ? retIBGE.CodigoIBGE : 0;

                    //Inserir a Cidade no ERP = IBGE
                    var saveResult = InserirCidade(CriarCidade(codigoMun, _nome, _uf));

                    //Tentar Obter o Codigo através do IBGE
                    if (saveResult)
                        codigo = GetCidade(_nome, _uf);
                }

                // Stays 0 when the insert failed or the re-read found nothing.
                return codigo;
            }
            catch (Exception ex)
            {
                // The exception message is captured but not used; any error in the chain becomes a
                // return value of 0.
                string erro = ex.Message;
                return 0;
            }
        }

        //Método para Obter o Código IBGE da cidade
        public IBGECidade GetIBGECidade(string _nomeMunicipio, string _ufMunicipio)
        {
            // Finds the IBGECidades row whose name matches after removing special characters and
            // uppercasing on both sides, restricted to the given state. Returns null when there is
            // no match or on any error.
            try
            {
                StringBuilder sql = new StringBuilder();
                var parametros = new Dictionary<string, object>();

                // On Firebird RetiraCaracteresEspeciais is queried as a selectable procedure
                // through subselects; on the other server it is a scalar dbo function.
                if (configBanco.TipoServidor == TipoBanco.Firebird)
                {
                    sql.AppendLine("Select CodigoIBGE, NomeMunicipio, UFMunicipio ");
                    sql.AppendLine("from IBGECidades ");
                    sql.AppendLine("where UPPER((select * from RetiraCaracteresEspeciais(NomeMunicipio))) = ");
                    sql.AppendLine("  UPPER((Select * from RetiracaracteresEspeciais(@Nome)))");
                }
                else
                {
                    sql.AppendLine("Select CodigoIBGE, NomeMunicipio, UFMunicipio ");
                    sql.AppendLine("from IBGECidades with(nolock) ");
                    sql.AppendLine("where UPPER(dbo.RetiraCaracteresEspeciais(NomeMunicipio)) = UPPER(dbo.RetiraCaracteresEspeciais(@Nome)) ");
                }
                // The state column is uppercased in SQL and the parameter in C#, so "sp" and "SP"
                // match.
                sql.AppendLine("  and UPPER(UFMunicipio) = @UF");
                // A null name or state throws at ToUpper, which the catch turns into null.
                parametros.Add("@Nome", _nomeMunicipio.ToUpper());
                parametros.Add("@UF", _ufMunicipio.ToUpper());

                var dtbl = ExecutorSql.GetDataTable(sql.ToString(), parametros);

                // The call with a DataRow resolves to the static overload that maps the row.
                return (dtbl != null && dtbl.Rows.Count > 0) ? GetIBGECidade(dtbl.Rows[0]) : null;
            }
            catch
            {
                // Every failure, including a missing RetiraCaracteresEspeciais routine, results in
                // null rather than an exception.
                return null;
            }

        }

        //Obter o Código da Cidade nas tabelas Cidade, pelo Código IBGE.
        public int GetCidadePeloIBGE(int codIbge, int tipoConsulta = 0)
        {
            // Picks, among the Cidades rows that share the given IBGE code, the one that the most
            // entities reference in the chosen column. Returns 0 when no row has that code or on
            // error.
            try
            {
                StringBuilder sql = new StringBuilder();
                var parametros = new Dictionary<string, object>
                {
                    { "@codIbge", codIbge }
                };

                string campo = string.Empty;
                // 1 counts billing city references, 2 counts delivery city references, and any
                // other value counts the main address city. campo is built only from these three
                // fixed strings before being joined into the SQL text.
                switch (tipoConsulta)
                {
                    case 1: // Cobrança
                        campo = "E.CodCidadeCob";
                        break;
                    case 2:
                        campo = "E.CodCidadeEntrega"; // Entrega
                        break;
                    default:
                        campo = "E.CodCidade"; //Endereço
                        break;
                }

                // First 1 on Firebird and Top 1 elsewhere both limit the result to the top-ranked
                // city.
                if (configBanco.TipoServidor == TipoBanco.Firebird)
                    sql.AppendLine("Select First 1 Cid.Codigo, ");
                else
                    sql.AppendLine("Select Top 1 Cid.Codigo, ");
                // Correlated count of entities pointing at each candidate city through the chosen
                // column.
                sql.AppendLine("(Select count(1) from Entidades E");
                sql.AppendLine("  where " + campo + " = Cid.Codigo) as Quantidade ");
                sql.AppendLine("from Cidades Cid ");
                sql.AppendLine("Where Cid.CodIbge = @codIbge ");
                // Sorts by the second select column, the count, highest first. Example: codes 10
                // and 45 with the same IBGE code, referenced 3 and 7 times, return 45. The query
                // gives no order between cities with equal counts.
                sql.AppendLine("order by 2 desc");

                var dtbl = ExecutorSql.GetDataTable(sql.ToString(), parametros);

                // The first column of the first row is the city code.
                if (dtbl != null && dtbl.Rows.Count > 0)
                    return Convert.ToInt32(dtbl.Rows[0][0]);
                else
                    return 0;                
            }
            catch (Exception ex)
            {
                string erro = ex.Message;
                // Errors are reduced to 0, the same value used for "not found".
                return 0;
            }
        }

        //Método para Criar a Cidade
        public Cidades CriarCidade(int _codIbge, string _nome, string _uf)
        {
            // Builds an unsaved Cidades model with name and state uppercased, the given IBGE code
            // and zero or empty values in every other field. Codigo 0 is a placeholder; both
            // insert methods compute the real code.
            return new Cidades
            {
                Codigo = 0,
                Nome = _nome.ToUpper(),
                CodEstado = _uf.ToUpper(),
                CodIBGE = _codIbge,
                DDD = string.Empty,
                Regiao = 0,
                CepInicial = 0,
                CepFinal = 0,
                Latitude = 0,
                Longitude = 0,
                StatusTransacao = 0,
                AliqISS = 0,
                TransacaoEmpresas = string.Empty,
                Distancia = 0,
                ValorPedagio = 0,
                TempoPadraoEntrega = 0,
                ValorFrete = 0,
                CodPais = 0,
                SubRegiao = string.Empty,
                DDI = string.Empty,
                ValorMinimoRetencaoISS = 0,
                Regional = string.Empty
            };
        }

        //Método para Incluir uma Cidade
        public int IncluirCidade(Cidades _cid)
        {
            // Inserts a city and returns the code it was given, or 0 when the insert affected no
            // rows or failed. GetCodCidade uses it when it needs the new code directly.
            try
            {
                StringBuilder sql = new StringBuilder();
                var parametros = new Dictionary<string, object>();
                int codCidade = 0;

                // The new code is read in a separate query before the insert. On an empty Cidades
                // table Max is NULL, Convert.ToInt32 throws on DBNull, and the catch below logs
                // and returns 0.
                sql.AppendLine("Select Max(Codigo) + 1 from Cidades");
                var dtbl = ExecutorSql.GetDataTable(sql.ToString());
                if (dtbl == null || dtbl.Rows.Count == 0)
                    return 0;
                else
                    codCidade = Convert.ToInt32(dtbl.Rows[0][0]);
                // The same StringBuilder is reused for the insert, so it must be cleared after the
                // first query.
                sql.Clear();

                sql.AppendLine("Insert into Cidades(Codigo, Nome, CodEstado, DDD,");
                sql.AppendLine("          Regiao, CepInicial, CepFinal, Latitude,");
                sql.AppendLine("    Longitude, StatusTransacao, AliqISS, CodIBGE,");
                sql.AppendLine("      TransacaoEmpresas, Distancia, ValorPedagio,");
                sql.AppendLine("    TempoPadraoEntrega, ValorFrete, CodPais, DDI,");
                sql.AppendLine("     SubRegiao, ValorMinimoRetencaoISS, Regional)");
                sql.AppendLine("    values(@Codigo,");
                sql.AppendLine(" @Nome, @Estado, @DDD, @Regiao, @CepIni, @CepFim, ");
                sql.AppendLine("          @Lat, @Long, @StTransacao, @ISS, @IBGE, ");
                sql.AppendLine("   @Transacao, @Dist, @Pedagio, @Entr, @VlrFrete, ");
                sql.AppendLine("  @Pais, @DDI, @SubReg, @RetIss, @Reg) ");

                // The precomputed code goes in as a parameter so the method can return it on
                // success.
                parametros.Add("@Codigo", codCidade);

                //Inserir dos Parametros
                parametros.Add("@Nome", _cid.Nome.ToUpper());
                parametros.Add("@Estado", _cid.CodEstado.ToUpper());
                parametros.Add("@DDD", _cid.DDD);
                parametros.Add("@Regiao", _cid.Regiao);
                parametros.Add("@CepIni", _cid.CepInicial);
                parametros.Add("@CepFim", _cid.CepFinal);
                parametros.Add("@Lat", _cid.Latitude);
                parametros.Add("@Long", _cid.Longitude);
                parametros.Add("@StTransacao", _cid.StatusTransacao);
                parametros.Add("@ISS", _cid.AliqISS);
                parametros.Add("@IBGE", _cid.CodIBGE);
                parametros.Add("@Transacao", _cid.TransacaoEmpresas);
                parametros.Add("@Dist", _cid.Distancia);
                parametros.Add("@Pedagio", _cid.ValorPedagio);
                parametros.Add("@Entr", _cid.TempoPadraoEntrega);
                parametros.Add("@VlrFrete", _cid.ValorFrete);
                parametros.Add("@Pais", _cid.CodPais);
                parametros.Add("@DDI", _cid.DDI);
                parametros.Add("@SubReg", _cid.SubRegiao);
                parametros.Add("@RetIss", _cid.ValorMinimoRetencaoISS);
                parametros.Add("@Reg", _cid.Regional);
          
                // The code is returned only when the insert reports at least one affected row.
                if (ExecutorSql.ExecuteNonQuery(sql.ToString(), parametros) > 0)
                    return codCidade;
                else
                    return 0;
            }
            catch (Exception ex)
            {
                // The log entry is keyed by the IBGE code as text and records name, state and
                // error. The method then returns 0 instead of rethrowing.
                LogIntegracao log = new LogIntegracao
                {
                    Operacao = EnumTipoOperacao.Exclusao,
                    Tabela = "Cidades",
                    Observacoes = string.Format("Inclusão da Cidade {0} - {1} - Ibge: {2}: {3}", _cid.Nome, _cid.CodEstado, _cid.CodIBGE, ex.Message),
                    Chave = _cid.CodIBGE.ToString()
                };
                RegistrarLog(log);
                return 0;
            }
        }

        //Metodo para Obter o DDD da Cidade
        public string GetDDD(int codigo)
        {
            // Returns the DDD column of the city with the given code, or an empty string when the
            // city is missing or its DDD is NULL.
            string ddd = string.Empty;

            try
            {
                StringBuilder sql = new StringBuilder();
                Dictionary<string, object> parametros = new Dictionary<string, object>
                {
                    { "@Codigo", codigo }
                };

                sql.AppendLine("Select DDD ");
                // Only the FROM clause differs by server type; the non-Firebird branch adds the
                // nolock hint.
                if (configBanco.TipoServidor == TipoBanco.Firebird)
                    sql.AppendLine("from Cidades ");
                else
                    sql.AppendLine("from Cidades with(nolock) ");
                sql.AppendLine("Where Codigo = @Codigo");

                var dtbl = ExecutorSql.GetDataTable(sql.ToString(), parametros);
                if (dtbl != null && dtbl.Rows.Count > 0)
                {
                    var linha = dtbl.Rows[0];
                    // A row with NULL DDD and a missing row both give the empty string.
                    ddd = (linha["DDD"] != DBNull.Value) ? linha["DDD"].ToString() : string.Empty;
                }

                return ddd;
            }
            catch (Exception ex)
            {
                // Unlike the other city lookups, failures here propagate, wrapped in an Exception
                // that names the code.
                throw new Exception(string.Format("Erro ao obter Cidade com código {0}: {1}", codigo, ex.Message));
            }
        }

        //Método 'privado' para Localizar a cidade na tabela de Cidades
        private int GetCidade(string _nome, string _uf)
        {
            // Returns the code of the first Cidades row whose normalized, uppercased name equals
            // @Nome within the given state, or 0 when there is none or on any error. The left join
            // adds no columns to the result.
            try
            {
                StringBuilder sql = new StringBuilder();
                Dictionary<string, object> parametros = new Dictionary<string, object>();
                int codigo = 0;

                sql.AppendLine("Select Coalesce(C.Codigo, 0) as Codigo, ");
                sql.AppendLine(" Coalesce(C.Nome, '') as Nome, ");
                sql.AppendLine(" Coalesce(C.CodEstado, '') as CodEstado, ");
                sql.AppendLine(" Coalesce(C.CodIBGE, 0) as CodIBGE ");

                if (configBanco.TipoServidor == TipoBanco.Firebird)
                {
                    sql.AppendLine("from Cidades C ");
                    sql.AppendLine("left join IBGECidades IB on IB.CodigoIBGE = C.CodIBGE ");
                    // The Firebird branch calls the procedure with the bare column nome and reads
                    // its retorno output. The other branch calls the dbo function on C.Nome.
                    sql.AppendLine("where UPPER((select retorno from retiracaracteresespeciais(nome))) = @Nome ");
                }
                else
                {
                    sql.AppendLine("from Cidades C with(nolock)");
                    sql.AppendLine("left join IBGECidades IB with(nolock) on IB.CodigoIBGE = C.CodIBGE ");
                    sql.AppendLine("where UPPER(dbo.RetiraCaracteresEspeciais(C.Nome)) = @Nome ");
                }

                // The state comparison is not uppercased on the column side, so it relies on
                // states being stored in uppercase, as CriarCidade and both insert methods do.
                sql.AppendLine("  and C.CodEstado = @Estado");

                // Only uppercasing is applied to the argument here. Removing special characters
                // from the name is left to the caller, as GetCodigoCidade does.
                parametros.Add("@Nome", _nome.ToUpper());
                parametros.Add("@Estado", _uf.ToUpper());

                //Buscar o registro na tabela de cidades
                var dtbl = ExecutorSql.GetDataTable(sql.ToString(), parametros);
                if (dtbl != null)
                {
                    if (dtbl.Rows.Count > 0)
                    {
                        DataRow linha = dtbl.Rows[0];
                        // Column 0 is the coalesced Codigo, so a row always gives an integer.
                        codigo = Convert.ToInt32(linha[0]);
                    }
                }

                return codigo;
            }
            catch (Exception ex)
            {
                string erro = ex.Message;
                // Errors are reduced to 0, so GetCodigoCidade then goes on to try the IBGE lookup
                // and insert.
                return 0;
            }
        }

        //Método privado para Inserir a Cidade
        private bool InserirCidade(Cidades _cid)
        {
            // Inserts a city whose code the database computes as Max(Codigo) + 1 inside the
            // statement itself. Returns only whether a row was inserted, so callers re-read the
            // code by name.
            try
            {
                StringBuilder sql = new StringBuilder();
                var parametros = new Dictionary<string, object>();

                sql.AppendLine("Insert into Cidades(Codigo, Nome, CodEstado, DDD,");
                sql.AppendLine("          Regiao, CepInicial, CepFinal, Latitude,");
                sql.AppendLine("    Longitude, StatusTransacao, AliqISS, CodIBGE,");
                sql.AppendLine("      TransacaoEmpresas, Distancia, ValorPedagio,");
                sql.AppendLine("    TempoPadraoEntrega, ValorFrete, CodPais, DDI,");
                sql.AppendLine("     SubRegiao, ValorMinimoRetencaoISS, Regional)");
                // The subselect computes the code in the same statement as the insert. On an empty
                // Cidades table it yields NULL.
                sql.AppendLine("    values((Select Max(Codigo) + 1 from Cidades),");
                sql.AppendLine(" @Nome, @Estado, @DDD, @Regiao, @CepIni, @CepFim, ");
                sql.AppendLine("          @Lat, @Long, @StTransacao, @ISS, @IBGE, ");
                sql.AppendLine("   @Transacao, @Dist, @Pedagio, @Entr, @VlrFrete, ");
                sql.AppendLine("  @Pais, @DDI, @SubReg, @RetIss, @Reg) ");

                //Inserir dos Parametros
                parametros.Add("@Nome", _cid.Nome.ToUpper());
                parametros.Add("@Estado", _cid.CodEstado.ToUpper());
                parametros.Add("@DDD", _cid.DDD);
                parametros.Add("@Regiao", _cid.Regiao);
                parametros.Add("@CepIni", _cid.CepInicial);
                parametros.Add("@CepFim", _cid.CepFinal);
                parametros.Add("@Lat", _cid.Latitude);
                parametros.Add("@Long", _cid.Longitude);
                parametros.Add("@StTransacao", _cid.StatusTransacao);
                parametros.Add("@ISS", _cid.AliqISS);
                parametros.Add("@IBGE", _cid.CodIBGE);
                parametros.Add("@Transacao", _cid.TransacaoEmpresas);
                parametros.Add("@Dist", _cid.Distancia);
                parametros.Add("@Pedagio", _cid.ValorPedagio);
                parametros.Add("@Entr", _cid.TempoPadraoEntrega);
                parametros.Add("@VlrFrete", _cid.ValorFrete);
                parametros.Add("@Pais", _cid.CodPais);
                parametros.Add("@DDI", _cid.DDI);
                parametros.Add("@SubReg", _cid.SubRegiao);
                parametros.Add("@RetIss", _cid.ValorMinimoRetencaoISS);
                parametros.Add("@Reg", _cid.Regional);

                // True when at least one row was inserted.
                return ExecutorSql.ExecuteNonQuery(sql.ToString(), parametros) > 0;
            }
            catch (Exception ex)
            {
                LogIntegracao log = new LogIntegracao
                {
                    Operacao = EnumTipoOperacao.Exclusao,
                    Tabela = "Cidades",
                    Observacoes = string.Format("Inclusão da Cidade {0} - {1} - Ibge: {2}: {3}", _cid.Nome, _cid.CodEstado, _cid.CodIBGE, ex.Message),
                    Chave = _cid.CodIBGE.ToString()
                };
                RegistrarLog(log);
                // Failures are logged with the IBGE code as key and reported as false, never
                // rethrown.
                return false;
            }
        }
        #endregion
        
        #region Métodos para Repositório
        //Converter um Registro em um Modelo
        private Entidades GetDadosEntidade(DataRow row)
        {
            // Maps an Entidades row to the model, replacing NULLs with defaults: empty strings, 0,
            // 'J' for TipoPessoa, 9 for TipoIndicadorIE, MinValue for the birth and revision
            // dates, and the current time for DataCadastro. CodListaPreco,
            // CodListaPrecoPromocional and TabelaPreco are converted without a NULL check, so
            // those columns must hold values or Convert throws InvalidCastException.
            return new Entidades
            {
                Codigo = (row["Codigo"] != DBNull.Value) ? row["Codigo"].ToString() : string.Empty,
                RazaoSocial = (row["RazaoSocial"] != DBNull.Value) ? row["RazaoSocial"].ToString() : string.Empty,
                TipoPessoa = (row["TipoPessoa"] != DBNull.Value) ? Convert.ToChar(row["TipoPessoa"]) : 'J',
                NumCnpj = (row["NumCNPJ"] != DBNull.Value) ? row["NumCNPJ"].ToString() : string.Empty,
                NumInscricao = (row["NumInscricao"] != DBNull.Value) ? row["NumInscricao"].ToString() : string.Empty,
                DataNascimento = (row["DataNascimento"] != DBNull.Value) ? Convert.ToDateTime(row["DataNascimento"]) : DateTime.MinValue,
                DataCadastro = (row["DataCadastro"] != DBNull.Value) ? Convert.ToDateTime(row["DataCadastro"]) : DateTime.Now,
                Email = (row["Email"] != DBNull.Value) ? row["Email"].ToString() : string.Empty,
                Observacao = (row["Observacao"] != DBNull.Value) ? row["Observacao"].ToString() : string.Empty,
                Logradouro = (row["Logradouro"] != DBNull.Value) ? row["Logradouro"].ToString() : string.Empty,
                NumeroEndereco = (row["NumeroEndereco"] != DBNull.Value) ? row["NumeroEndereco"].ToString() : string.Empty,
                Complemento = (row["Complemento"] != DBNull.Value) ? row["Complemento"].ToString() : string.Empty,
                Bairro = (row["Bairro"] != DBNull.Value) ? row["Bairro"].ToString() : string.Empty,
                CodCidade = (row["CodCidade"] != DBNull.Value) ? Convert.ToInt32(row["CodCidade"]) : 0,
                Cep = (row["Cep"] != DBNull.Value) ? Convert.ToInt32(row["Cep"]) : 0,
                NumPasta = (row["NumPasta"] != DBNull.Value) ? row["NumPasta"].ToString() : string.Empty,
                Telefone1 = (row["Telefone1"] != DBNull.Value) ? row["Telefone1"].ToString() : string.Empty,
                Telefone2 = (row["Telefone2"] != DBNull.Value) ? row["Telefone2"].ToString() : string.Empty,
                Fax = (row["Fax"] != DBNull.Value) ? row["Fax"].ToString() : string.Empty,
                FlagBloqParcSt = (row["FlagBloquearParcelaST"] != DBNull.Value) ? Convert.ToBoolean(row["FlagBloquearParcelaST"]) : false,
                DataRevisaoCadastro = (row["DataRevisaoCadastro"] != DBNull.Value) ? Convert.ToDateTime(row["DataRevisaoCadastro"]) : DateTime.MinValue,
                CodVendInterno = (row["CodVendInterno"] != DBNull.Value) ? Convert.ToInt32(row["CodVendInterno"]) : 0,
                CodOperacao = (row["CodOperacao"] != DBNull.Value) ? Convert.ToInt32(row["CodOperacao"]) : 0,
                CodSituacao = (row["CodSituacao"] != DBNull.Value) ? Convert.ToInt32(row["CodSituacao"]) : 0,
                CodAtividade = (row["CodAtividade"] != DBNull.Value) ? Convert.ToInt32(row["CodAtividade"]) : 0,
                TipoIndicadorIE = (row["TipoIndicadorIE"] != DBNull.Value) ? Convert.ToInt32(row["TipoIndicadorIE"]) : 9,
                CodListaPreco = Convert.ToInt32(row["CodListaPreco"]),
                CodListaPrecoPromocional = Convert.ToInt32(row["CodListaPrecoPromocional"]),
                TabelaPreco = Convert.ToInt16(row["TabelaPreco"]),
                CodVendExterno = (row["CodVendExterno"] != DBNull.Value) ? Convert.ToInt32(row["CodVendExterno"]) : 0,
                LogradouroCob = (row["LogradouroCob"] != DBNull.Value) ? row["LogradouroCob"].ToString() : string.Empty,
                NumeroEnderecoCob = (row["NumeroEnderecoCob"] != DBNull.Value) ? row["NumeroEnderecoCob"].ToString() : string.Empty,
                ComplementoCobranca = (row["ComplementoCobranca"] != DBNull.Value) ? row["ComplementoCobranca"].ToString() : string.Empty,
                BairroCob = (row["BairroCob"] != DBNull.Value) ? row["BairroCob"].ToString() : string.Empty,
                CodCidadeCob = (row["CodCidadeCob"] != DBNull.Value) ? Convert.ToInt32(row["CodCidadeCob"]) : 0,
                CepCob = (row["CepCob"] != DBNull.Value) ? Convert.ToInt32(row["CepCob"]) : 0,
                LogradouroEntrega = (row["LogradouroEntrega"] != DBNull.Value) ? row["LogradouroEntrega"].ToString() : string.Empty,
                NumeroEnderecoEntrega = (row["NumeroEnderecoEntrega"] != DBNull.Value) ? row["NumeroEnderecoEntrega"].ToString() : string.Empty,
                BairroEntrega = (row["BairroEntrega"] != DBNull.Value) ? row["BairroEntrega"].ToString() : string.Empty,
                ComplementoEntrega = (row["ComplementoEntrega"] != DBNull.Value) ? row["ComplementoEntrega"].ToString() : string.Empty,
                CodCidadeEntrega = (row["CodCidadeEntrega"] != DBNull.Value) ? Convert.ToInt32(row["CodCidadeEntrega"]) : 0,
                CepEntrega = (row["CepEntrega"] != DBNull.Value) ? Convert.ToInt32(row["CepEntrega"]) : 0
            };
        }

        /// <summary>
        /// Resolves a city code by name and state, preferring the matching city most used in the
        /// chosen entity column, then falling back as described below. Unlike GetCodigoCidade, it
        /// rethrows errors after logging them.
        /// </summary>
        public int GetCodCidade(string nomeCid, string ufCid, int tipoConsulta = 0)
        {
            int codigo = 0;

            try
            {
                StringBuilder sql = new StringBuilder();
                // Name and state are trimmed but not uppercased, so the state must match the
                // stored case exactly.
                var parametros = new Dictionary<string, object>
                {
                    { "@Nome", nomeCid.Trim() },
                    { "@UF", ufCid.Trim() }
                };
                string campo = string.Empty;
                // Same mapping as in GetCidadePeloIBGE: 1 is billing, 2 is delivery, anything else
                // is the main address city.
                switch (tipoConsulta)
                {
                    case 1: // Cobrança
                        campo = "E.CodCidadeCob";
                        break;
                    case 2:
                        campo = "E.CodCidadeEntrega"; // Entrega
                        break;
                    default:
                        campo = "E.CodCidade"; //Endereço
                        break;
                }

                // The first four columns identify the city, and the fifth is the usage count that
                // drives the ordering.
                if (configBanco.TipoServidor == TipoBanco.Firebird)
                    sql.AppendLine("Select First 1 Cid.Codigo, Cid.Nome, Cid.CodEstado, Cid.CodIbge, ");
                else
                    sql.AppendLine("Select Top 1 Cid.Codigo, Cid.Nome, Cid.CodEstado, Cid.CodIbge, ");
                sql.AppendLine("(Select count(1) from Entidades E");
                sql.AppendLine("  where " + campo + " = Cid.Codigo) as Quantidade ");
                sql.AppendLine("from Cidades Cid ");
                // Names are compared after removing special characters on both sides, with no
                // uppercasing, so the comparison's case rules are those of the database collation.
                if (configBanco.TipoServidor == TipoBanco.Firebird)
                {
                    sql.AppendLine("where (Select retorno from RetiraCaracteresEspeciais(Cid.Nome)) = ");
                    sql.AppendLine(" (Select retorno from RetiraCaracteresEspeciais(@Nome))");
                }
                else
                    sql.AppendLine("where dbo.RetiraCaracteresEspeciais(Cid.Nome) = dbo.RetiraCaracteresEspeciais(@Nome)");
                sql.AppendLine("  and Cid.CodEstado = @UF ");
                // Orders by the fifth column, the count, highest first, so among same-named cities
                // in a state the most referenced one wins.
                sql.AppendLine("order by 5 desc");

                var dtbl = ExecutorSql.GetDataTable(sql.ToString(), parametros);
                if (dtbl != null && dtbl.Rows.Count > 0)
                {
                    var dr = dtbl.Rows[0];
                    // A NULL code is read as 0, which triggers the fallback below.
                    codigo = (dr["Codigo"] != DBNull.Value) ? Convert.ToInt32(dr["Codigo"]) : 0;
                }

                // When no city is found, this falls back first to the IBGE match and then to
                // creating the city from the official name and state.
                if (codigo == 0)
                {
                    // Reuses the caller's original name and state. GetIBGECidade returns null on
                    // no match or error, and then no city is created.
                    IBGECidade ibgeCid = GetIBGECidade(nomeCid, ufCid);
                    if (ibgeCid != null)
                        codigo = GetCidadePeloIBGE(ibgeCid.CodigoIBGE, tipoConsulta);

                    // The created city takes the official name and state from the IBGECidades row,
                    // not the caller's spelling. IncluirCidade returns 0 on failure, and that 0 is
                    // returned here.
                    if (codigo == 0 && ibgeCid != null)
                        codigo = IncluirCidade(CriarCidade(ibgeCid.CodigoIBGE, ibgeCid.NomeMunicipio, ibgeCid.UFMunicipio));
                }

                return codigo;
            }
            catch (Exception ex)
            {
                // The key combines name and state, for example "Campinas-SP". The inner fallbacks
                // catch their own errors and return null or 0, so this catch is mostly reached by
                // failures of the first query.
                LogIntegracao log = new LogIntegracao
                {
                    Chave = nomeCid + "-" + ufCid,
                    Tabela = "Cidades",
                    Operacao = EnumTipoOperacao.Alteracao,
                    Observacoes = "Erro ao buscar código da cidade: " + ex.Message
                };
                RegistrarLog(log);
                // Rethrows with the same text that was logged, without the original exception
                // attached.
                throw new Exception(log.Observacoes);
            }

        }

        //Registrar o Log
        private void RegistrarLog(LogIntegracao log)
        {
            // Creates a new log repository on every call from the same Banco and settings. Its
            // construction sits outside the try block, so an error there reaches the caller.
            var repLOG = new RepositorioLogIntegracao(configBanco, ConfiguracaoGeral);
            try
            {
                //Registrar os dados da operação.
                log.DataLog = DateTime.Now;
                // Stamps every entry with the current time and the platform code, overwriting any
                // values the caller set.
                log.CodPlataforma = (short)Configuracoes.CodPlataforma;
                // Any failure while saving the log is swallowed, so logging never replaces the
                // exception the calling method is about to throw.
                repLOG.Incluir(log);
            }
            catch
            {
            }
        }

        //Converter um Registro em um Modelo de Cidade do IBGE
        internal static IBGECidade GetIBGECidade(DataRow row)
        {
            // Static mapper used by the instance GetIBGECidade. NULL columns become 0 or empty
            // strings, so a result with CodigoIBGE 0 means the column was NULL.
            return new IBGECidade
            {
                CodigoIBGE = (row["CodigoIBGE"] != DBNull.Value) ? Convert.ToInt32(row["CodigoIBGE"]) : 0,
                NomeMunicipio = (row["NomeMunicipio"] != DBNull.Value) ? row["NomeMunicipio"].ToString() : string.Empty,
                UFMunicipio = (row["UFMunicipio"] != DBNull.Value) ? row["UFMunicipio"].ToString() : string.Empty
            };
        }
        #endregion
    }
}
