/*
 * Makes sure the integration tables used by the rest of the program exist in the connected
 * database, with one routine for Firebird and one for SQL Server, and can also run encryption or
 * decryption over every configured database entry. Each schema routine runs the same pattern once
 * per table: query the catalog, and if nothing comes back, issue the creation DDL. If the table is
 * already there, it probes for specific columns and adds any that are missing. All statements go
 * through the Executor passed in, one text at a time. The schema routines are static and keep no
 * state between calls, so they can be run again; objects that already exist are skipped.
 */
using Newtonsoft.Json;
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Text;
using System.Windows.Forms;
using TrayIntegracao.Modelo;
using TrayIntegracao.Processador;
using TrayIntegracao.Repositorio;
using TrayIntegracao.Repositorio.ExecutorSql;

namespace TrayIntegracao.Apresentacao
{
    public partial class FrmPrincipal1 : Form
    {
        /// <summary>
        /// Plain holder of an id, a name and an active flag; nothing else in this part of the class
        /// reads or writes it.
        /// </summary>
        private class ListaStatus
        {
            public int IdStatus { get; set; }
            public string Nome { get; set; }
            public bool Ativo { get; set; }
        }

        #region Validação

        /// <summary>
        /// Runs four table checks in a fixed order: stock log, orders, order items, integration
        /// log. After them come two column checks on INTEGRACAOPEDIDO and a conditional reset of
        /// its tracking columns. A null DataTable from the Executor is handled the same as an empty
        /// one, so either result counts as "missing" and triggers creation.
        /// </summary>
        internal static void VerificarFirebird(Executor exec)
        {
            // One builder is reused for every statement, so each new statement starts with
            // Sql.Clear(); without it the previous text would be prefixed and the database would
            // receive two statements glued together.
            StringBuilder Sql = new StringBuilder();
            // Set to true only when CODCONTROLE or CODRASTREIO had to be added to an existing
            // INTEGRACAOPEDIDO, so existing rows get those columns filled in at the end.
            bool AtualizarControle = false;

            try
            {
                // Verificar se a tabela existe
                Sql.AppendLine("SELECT RDB$RELATION_NAME FROM RDB$RELATIONS");
                // A flag of 0 limits the lookup to user relations, so a system relation can never
                // satisfy the check.
                Sql.AppendLine(" WHERE RDB$SYSTEM_FLAG = 0");
                // Firebird stores unquoted identifiers in upper case, which is why the literal is
                // written in capitals; a mixed-case literal here would never match and the CREATE
                // below would fail on a second run.
                Sql.AppendLine("   AND RDB$RELATION_NAME = 'SINCESTOQUEPRODUTOLOG'");

                // The query only tests for existence; zero rows means the table must be built.
                DataTable dt = exec.GetDataTable(Sql.ToString());

                if (dt == null || dt.Rows.Count == 0)
                {
                    // Atualiar as tabelas
                    Sql.Clear();
                    // The key column is created NOT NULL with no default, because its values come
                    // from the generator and trigger created right after.
                    Sql.AppendLine("CREATE TABLE SINCESTOQUEPRODUTOLOG (");
                    Sql.AppendLine("   SEQUENCIA INTEGER NOT NULL, ");
                    Sql.AppendLine("   CODPRODUTO INTEGER NOT NULL,");
                    Sql.AppendLine("   CODPLATAFORMA INTEGER NOT NULL,");
                    Sql.AppendLine("   EMPRESAESTOQUE INTEGER NOT NULL,");
                    Sql.AppendLine("   EHKIT INTEGER NOT NULL,");
                    Sql.AppendLine("   DATACRIACAO TIMESTAMP,");
                    Sql.AppendLine("   QUANTESTOQUE NUMERIC(10, 3) NOT NULL,");
                    Sql.AppendLine("   FLAGSITEATUALIZADO INTEGER NOT NULL);");

                    // Firebird DDL is sent as separate ExecuteNonQuery calls rather than one
                    // script, so every object is created in its own statement.
                    exec.ExecuteNonQuery(Sql.ToString());

                    Sql.Clear();
                    // The generator must exist before the trigger below, because the trigger body
                    // refers to it by name and creating the trigger first would fail.
                    Sql.AppendLine("CREATE GENERATOR GEN_SINCESTOQUEPRODUTOLOG_ID;");
                    exec.ExecuteNonQuery(Sql.ToString());

                    Sql.Clear();
                    // Starting the generator at 0 means GEN_ID(..., 1) returns 1 for the first
                    // insert, then 2, 3 and so on.
                    Sql.Append("SET GENERATOR GEN_SINCESTOQUEPRODUTOLOG_ID TO 0");
                    exec.ExecuteNonQuery(Sql.ToString());

                    Sql.Clear();
                    // A before-insert trigger fills SEQUENCIA only when the insert leaves it NULL.
                    // Example: an insert without SEQUENCIA right after creation gets 1; an insert
                    // that supplies 500 keeps 500 and does not advance the generator.
                    Sql.AppendLine("CREATE TRIGGER SINCESTOQUEPRODUTOLOG_ID FOR SINCESTOQUEPRODUTOLOG ");
                    Sql.AppendLine(" ACTIVE BEFORE INSERT POSITION 0 ");
                    Sql.AppendLine("AS");
                    Sql.AppendLine("BEGIN");
                    Sql.AppendLine(" if (NEW.SEQUENCIA is NULL) then NEW.SEQUENCIA = GEN_ID(GEN_SINCESTOQUEPRODUTOLOG_ID, 1); ");
                    Sql.AppendLine("END");

                    exec.ExecuteNonQuery(Sql.ToString());

                    Sql.Clear();
                    // The primary key is added last, once the column and its numbering are in
                    // place.
                    Sql.AppendLine("ALTER TABLE SINCESTOQUEPRODUTOLOG ");
                    Sql.AppendLine(" ADD CONSTRAINT PK_SINCESTOQUEPRODUTOLOG ");
                    Sql.AppendLine(" PRIMARY KEY (SEQUENCIA)");

                    exec.ExecuteNonQuery(Sql.ToString());
                }

                Sql.Clear();
                Sql.AppendLine("SELECT RDB$RELATION_NAME FROM RDB$RELATIONS");
                Sql.AppendLine(" WHERE RDB$SYSTEM_FLAG = 0");
                // Same existence test for the orders table; the else branch handles databases
                // where it already exists.
                Sql.AppendLine("   AND RDB$RELATION_NAME = 'INTEGRACAOPEDIDO'");

                dt = exec.GetDataTable(Sql.ToString());
                if (dt == null || dt.Rows.Count == 0)
                {
                    Sql.Clear();
                    Sql.AppendLine("CREATE TABLE INTEGRACAOPEDIDO (");
                    Sql.AppendLine("   IDREGISTRO INTEGER NOT NULL, ");
                    Sql.AppendLine("   CODPLATAFORMA INTEGER NOT NULL,");
                    // WIN_PTBR collation is applied to each text column of this table, so
                    // comparisons follow that collation.
                    Sql.AppendLine("   NUMEROPEDIDOORIGEM varchar(50) COLLATE WIN_PTBR,");
                    Sql.AppendLine("   DATACOLETA TIMESTAMP not null, ");
                    Sql.AppendLine("   EMPRESAPEDIDOGERADO INTEGER NOT NULL,");
                    Sql.AppendLine("   CODPEDIDOGERADO INTEGER,");
                    Sql.AppendLine("   TOTALPRODUTO NUMERIC(18, 2),");
                    Sql.AppendLine("   VALORFRETE NUMERIC(18, 2),");
                    Sql.AppendLine("   TOTALPEDIDO NUMERIC(18, 2),");
                    Sql.AppendLine("   OBSERVACOES VARCHAR(1000) DEFAULT '' COLLATE WIN_PTBR,");
                    Sql.AppendLine("   NUMEROITENS INTEGER,");
                    // The order JSON is capped at 8000 characters in this column; longer text
                    // cannot be stored here as is.
                    Sql.AppendLine("   JSONPEDIDO VARCHAR(8000) DEFAULT '' COLLATE WIN_PTBR,");
                    Sql.AppendLine("   CODCONDPAGTO VARCHAR(5) DEFAULT '' COLLATE WIN_PTBR, ");
                    // A freshly created table already has CODCONTROLE and CODRASTREIO, so the two
                    // column checks further down find them and AtualizarControle stays false for
                    // it.
                    Sql.AppendLine("   CODCONTROLE INTEGER DEFAULT 0,");
                    Sql.AppendLine("   CODRASTREIO VARCHAR(50) DEFAULT '' COLLATE WIN_PTBR); ");

                    exec.ExecuteNonQuery(Sql.ToString());

                    Sql.Clear();
                    Sql.AppendLine("CREATE GENERATOR GEN_INTEGRACAOPEDIDO_ID;");
                    exec.ExecuteNonQuery(Sql.ToString());

                    Sql.Clear();
                    Sql.Append("SET GENERATOR GEN_INTEGRACAOPEDIDO_ID TO 0");
                    exec.ExecuteNonQuery(Sql.ToString());

                    Sql.Clear();
                    Sql.AppendLine("CREATE TRIGGER INTEGRACAOPEDIDO_ID FOR INTEGRACAOPEDIDO ");
                    Sql.AppendLine(" ACTIVE BEFORE INSERT POSITION 0 ");
                    Sql.AppendLine("AS");
                    Sql.AppendLine("BEGIN");
                    Sql.AppendLine(" if (NEW.IDREGISTRO is NULL) then NEW.IDREGISTRO = GEN_ID(GEN_INTEGRACAOPEDIDO_ID, 1); ");
                    Sql.AppendLine("END");
                    exec.ExecuteNonQuery(Sql.ToString());

                    Sql.Clear();
                    Sql.AppendLine("ALTER TABLE INTEGRACAOPEDIDO ");
                    Sql.AppendLine(" ADD CONSTRAINT PK_INTEGRACAOPEDIDO ");
                    Sql.AppendLine(" PRIMARY KEY (IDREGISTRO)");

                    exec.ExecuteNonQuery(Sql.ToString());
                }
                else
                {
                    // For an existing orders table only CODCONDPAGTO is probed here. The control
                    // and tracking columns are probed later, outside this if/else, so that check
                    // also covers a table created just above.
                    Sql.Clear();
                    Sql.AppendLine("SELECT * FROM RDB$RELATION_FIELDS ");
                    Sql.AppendLine(" WHERE RDB$RELATION_FIELDS.rdb$relation_name = 'INTEGRACAOPEDIDO'");
                    Sql.AppendLine("  AND RDB$RELATION_FIELDS.RDB$FIELD_NAME = 'CODCONDPAGTO'");
                    dt = exec.GetDataTable(Sql.ToString());

                    if (dt == null || dt.Rows.Count == 0)
                    {
                        Sql.Clear();
                        // Added without a default, so rows that already exist hold NULL in
                        // CODCONDPAGTO.
                        Sql.AppendLine("ALTER TABLE INTEGRACAOPEDIDO ADD CODCONDPAGTO varchar(5) COLLATE WIN_PTBR");
                        exec.ExecuteNonQuery(Sql.ToString());
                    }
                }

                // Verificar se a tabela de itens existe
                Sql.Clear();
                Sql.AppendLine("SELECT RDB$RELATION_NAME FROM RDB$RELATIONS");
                Sql.AppendLine(" WHERE RDB$SYSTEM_FLAG = 0");
                // Order item table. It is built with the same table, generator, trigger and key
                // sequence as above. No foreign key to INTEGRACAOPEDIDO is declared.
                Sql.AppendLine("   AND RDB$RELATION_NAME = 'INTEGRACAOPEDIDOITEM'");

                dt = exec.GetDataTable(Sql.ToString());

                if (dt == null || dt.Rows.Count == 0)
                {
                    Sql.Clear();
                    Sql.AppendLine("CREATE TABLE INTEGRACAOPEDIDOITEM (");
                    Sql.AppendLine("   IDREGISTROITEM INTEGER NOT NULL, ");
                    Sql.AppendLine("   IDREGISTROPEDIDO INTEGER NOT NULL,");
                    Sql.AppendLine("   CODPRODUTORSYS INTEGER NOT NULL,");
                    Sql.AppendLine("   CODPRODUTOSITE varchar(50) COLLATE WIN_PTBR,");
                    Sql.AppendLine("   QUANTIDADE NUMERIC(18, 3),");
                    Sql.AppendLine("   VALORUNITARIO NUMERIC(18, 4),");
                    Sql.AppendLine("   VALORTOTAL NUMERIC(18, 2));");

                    exec.ExecuteNonQuery(Sql.ToString());

                    Sql.Clear();
                    Sql.AppendLine("CREATE GENERATOR GEN_INTEGRACAOPEDIDOITEM_ID;");
                    exec.ExecuteNonQuery(Sql.ToString());

                    Sql.Clear();
                    Sql.Append("SET GENERATOR GEN_INTEGRACAOPEDIDOITEM_ID TO 0");
                    exec.ExecuteNonQuery(Sql.ToString());

                    Sql.Clear();
                    Sql.AppendLine("CREATE TRIGGER INTEGRACAOPEDIDOITEM_ID FOR INTEGRACAOPEDIDOITEM ");
                    Sql.AppendLine(" ACTIVE BEFORE INSERT POSITION 0 ");
                    Sql.AppendLine("AS");
                    Sql.AppendLine("BEGIN");
                    // Unquoted names are folded to upper case by Firebird, so the mixed-case
                    // generator name here resolves to the generator created just above.
                    Sql.AppendLine(" if (NEW.IDREGISTROITEM is NULL) then NEW.IDREGISTROITEM = GEN_ID(GEN_INTEGRACAOPEDIDOiTEM_ID, 1); ");
                    Sql.AppendLine("END");
                    exec.ExecuteNonQuery(Sql.ToString());

                    Sql.Clear();
                    Sql.AppendLine("ALTER TABLE INTEGRACAOPEDIDOITEM ");
                    Sql.AppendLine(" ADD CONSTRAINT PK_INTEGRACAOPEDIDOITEM ");
                    Sql.AppendLine(" PRIMARY KEY (IDREGISTROITEM)");

                    exec.ExecuteNonQuery(Sql.ToString());
                }

                // Verificar o log de integração
                Sql.Clear();
                Sql.AppendLine("SELECT RDB$RELATION_NAME FROM RDB$RELATIONS");
                Sql.AppendLine(" WHERE RDB$SYSTEM_FLAG = 0");
                // Integration log table; if it already exists, only the CHAVE column is checked.
                Sql.AppendLine("   AND RDB$RELATION_NAME = 'LOGINTEGRACAOECOMMERCE'");

                dt = exec.GetDataTable(Sql.ToString());
                if (dt == null || dt.Rows.Count == 0)
                {
                    Sql.Clear();
                    Sql.AppendLine("CREATE TABLE LOGINTEGRACAOECOMMERCE(");
                    Sql.AppendLine("   IDLOG INTEGER NOT NULL,");
                    Sql.AppendLine("   CODPLATAFORMA INTEGER NOT NULL,");
                    Sql.AppendLine("   DATALOG TIMESTAMP NOT NULL,");
                    Sql.AppendLine("   TABELA VARCHAR(100) COLLATE WIN_PTBR,");
                    Sql.AppendLine("   OPERACAO INTEGER NOT NULL,");
                    Sql.AppendLine("   OBSERVACOES VARCHAR(1000) COLLATE WIN_PTBR,");
                    Sql.AppendLine("   CHAVE VARCHAR(20) COLLATE WIN_PTBR);");

                    exec.ExecuteNonQuery(Sql.ToString());

                    Sql.Clear();
                    Sql.AppendLine("CREATE GENERATOR GEN_LOGINTEGRACAOECOMMERCE_ID;");
                    exec.ExecuteNonQuery(Sql.ToString());

                    Sql.Clear();
                    Sql.AppendLine("SET GENERATOR GEN_LOGINTEGRACAOECOMMERCE_ID TO 0");
                    exec.ExecuteNonQuery(Sql.ToString());

                    Sql.Clear();
                    // Same auto-numbering pattern: the generator starts at 0 and the first log row
                    // gets IDLOG 1.
                    Sql.AppendLine("CREATE TRIGGER LOGINTEGRACAOECOMMERCE_BI FOR LOGINTEGRACAOECOMMERCE");
                    Sql.AppendLine("  ACTIVE BEFORE INSERT POSITION 0 ");
                    Sql.AppendLine("AS ");
                    Sql.AppendLine("BEGIN");
                    Sql.AppendLine("  IF (NEW.IDLOG IS NULL) THEN NEW.IDLOG = GEN_ID(GEN_LOGINTEGRACAOECOMMERCE_ID, 1); ");
                    Sql.AppendLine("END");

                    exec.ExecuteNonQuery(Sql.ToString());

                    Sql.Clear();
                    Sql.AppendLine("ALTER TABLE LOGINTEGRACAOECOMMERCE ");
                    Sql.AppendLine("  ADD CONSTRAINT PK_LOGINTEGRACAOECOMMERCE ");
                    Sql.AppendLine("  PRIMARY KEY (IDLOG)");

                    exec.ExecuteNonQuery(Sql.ToString());
                }
                else
                {
                    // Covers log tables created before CHAVE was part of the definition; the
                    // column is added with the same type and collation used at creation.
                    Sql.Clear();
                    Sql.AppendLine("SELECT * FROM RDB$RELATION_FIELDS ");
                    Sql.AppendLine(" WHERE RDB$RELATION_FIELDS.rdb$relation_name = 'LOGINTEGRACAOECOMMERCE'");
                    Sql.AppendLine("  AND RDB$RELATION_FIELDS.RDB$FIELD_NAME = 'CHAVE'");
                    dt = exec.GetDataTable(Sql.ToString());

                    if (dt == null || dt.Rows.Count == 0)
                    {
                        Sql.Clear();
                        Sql.AppendLine("ALTER TABLE LOGINTEGRACAOECOMMERCE ADD CHAVE VARCHAR(20) COLLATE WIN_PTBR");
                        exec.ExecuteNonQuery(Sql.ToString());
                    }

                }

                // Runs whether the orders table was just created or already existed. In the first
                // case the column is found and nothing changes.
                Sql.Clear();
                Sql.AppendLine("SELECT * FROM RDB$RELATION_FIELDS ");
                Sql.AppendLine(" WHERE RDB$RELATION_NAME = 'INTEGRACAOPEDIDO'");
                Sql.AppendLine("   AND RDB$FIELD_NAME = 'CODCONTROLE'");

                dt = exec.GetDataTable(Sql.ToString());
                if (dt == null || dt.Rows.Count == 0)
                {
                    Sql.Clear();
                    Sql.AppendLine("ALTER TABLE INTEGRACAOPEDIDO");
                    Sql.AppendLine("  ADD CODCONTROLE INTEGER");

                    exec.ExecuteNonQuery(Sql.ToString());
                    // Marks that existing rows now carry NULL in the new column and must be reset
                    // below.
                    AtualizarControle = true;
                }

                Sql.Clear();
                Sql.AppendLine("SELECT * FROM RDB$RELATION_FIELDS ");
                Sql.AppendLine(" WHERE RDB$RELATION_NAME = 'INTEGRACAOPEDIDO'");
                // Checked independently of CODCONTROLE, so either column alone can be added.
                // Either one added sets the same flag.
                Sql.AppendLine("   AND RDB$FIELD_NAME = 'CODRASTREIO'");

                dt = exec.GetDataTable(Sql.ToString());
                if (dt == null || dt.Rows.Count == 0)
                {
                    Sql.Clear();
                    Sql.AppendLine("ALTER TABLE INTEGRACAOPEDIDO");
                    // Added without COLLATE or DEFAULT, unlike the creation path, so existing rows
                    // start with NULL here until the update below.
                    Sql.AppendLine("  ADD CODRASTREIO VARCHAR(50)");

                    exec.ExecuteNonQuery(Sql.ToString());
                    AtualizarControle = true;
                }

                // Runs at most once per call even if both columns were added. Example: if
                // CODRASTREIO was missing and 40 orders exist, all 40 get CODCONTROLE 0 and
                // CODRASTREIO 'SEM RASTREIO'.
                if (AtualizarControle)
                {
                    // Irá rastrear novamente todo os pedidos já cadastrados.
                    Sql.Clear();
                    // The UPDATE has no WHERE clause, so it also overwrites rows whose CODCONTROLE
                    // was already set.
                    Sql.AppendLine("UPDATE INTEGRACAOPEDIDO SET CODCONTROLE = 0, CODRASTREIO = 'SEM RASTREIO'");

                    exec.ExecuteNonQuery(Sql.ToString());
                }
            }
            catch (Exception ex)
            {
                // Any failure stops the remaining steps and goes back to the caller; statements
                // already executed are not undone by this method.
                throw ex;
            }
        }

        /// <summary>
        /// Covers the same four tables as the Firebird routine, but uses SQL Server features.
        /// Identity columns replace generators and triggers. Each table's CREATE and primary key go
        /// in one batch. Column upgrades here happen only inside the else branch of the orders and
        /// log tables.
        /// </summary>
        internal static void VerificarSQLServer(Executor exec)
        {
            StringBuilder Sql = new StringBuilder();
            // Becomes true only when the control columns are added to an existing
            // IntegracaoPedido, which decides whether existing rows are reset.
            bool Atualizar = false;

            try
            {
                // Matches on table name only, in any schema. A table with this name in another
                // schema would count as present.
                Sql.Append("Select TABLE_NAME From Information_Schema.Tables where TABLE_NAME = 'SincEstoqueProdutoLog'");

                DataTable dt = exec.GetDataTable(Sql.ToString());
                if (dt == null || dt.Rows.Count == 0)
                {
                    //Criar a tabela de log de sinc. estoque
                    Sql.Clear();
                    Sql.AppendLine("CREATE TABLE SincEstoqueProdutoLog(");
                    // Identity(1,1) numbers rows from 1 upward on the server side, so inserts omit
                    // Sequencia.
                    Sql.AppendLine("   Sequencia int Identity(1,1),");
                    Sql.AppendLine("   CodProduto int not null,");
                    Sql.AppendLine("   CodPlataforma smallint not null,");
                    Sql.AppendLine("   EmpresaEstoque smallint not null,");
                    Sql.AppendLine("   EhKit bit,");
                    Sql.AppendLine("   DataCriacao DateTime,");
                    Sql.AppendLine("   QuantEstoque decimal(10, 3) not null,");
                    Sql.AppendLine("   FlagSiteAtualizado bit not null)");
                    Sql.AppendLine("");
                    // The OBJECT_ID guard skips the key if a constraint with that name already
                    // exists, which keeps a repeated batch from failing on it.
                    Sql.AppendLine("IF OBJECT_ID('dbo.PK_SincEstoqueProdutoLog') IS NULL");
                    Sql.AppendLine("   Alter TABLE SincEstoqueProdutoLog ");
                    Sql.AppendLine("         Add Constraint PK_SincEstoqueProdutoLog PRIMARY KEY  Clustered (Sequencia)");

                    // The CREATE TABLE and the guarded ALTER are sent together as one batch in a
                    // single call.
                    exec.ExecuteNonQuery(Sql.ToString());
                }

                Sql.Clear();
                Sql.Append("Select TABLE_NAME From Information_Schema.Tables where TABLE_NAME = 'IntegracaoPedido'");
                dt = exec.GetDataTable(Sql.ToString());
                if (dt == null || dt.Rows.Count == 0)
                {
                    Sql.Clear();
                    Sql.AppendLine("CREATE TABLE IntegracaoPedido");
                    Sql.AppendLine("(");
                    Sql.AppendLine("   IdRegistro int Identity(1,1),");
                    Sql.AppendLine("   CodPlataforma smallint not null,");
                    // In this schema NumeroPedidoOrigem and CodPedidoGerado are NOT NULL, while
                    // the Firebird table allows NULL in both. Inserts must supply them here.
                    Sql.AppendLine("   NumeroPedidoOrigem varchar(50) Collate Latin1_General_CI_AS not null,");
                    Sql.AppendLine("   DataColeta DateTime not null,");
                    Sql.AppendLine("   EmpresaPedidoGerado int not null,");
                    Sql.AppendLine("   CodPedidoGerado int not null,");
                    Sql.AppendLine("   TotalProduto decimal(18, 2), ");
                    Sql.AppendLine("   ValorFrete decimal(18, 2),");
                    Sql.AppendLine("   TotalPedido decimal(18, 2),");
                    Sql.AppendLine("   Observacoes varchar(max) Collate Latin1_General_CI_AS,");
                    Sql.AppendLine("   NumeroItens int,");
                    Sql.AppendLine("   JsonPedido varchar(max) Collate Latin1_General_CI_AS,");
                    Sql.AppendLine("   CodCondPagto varchar(5) Collate Latin1_General_CI_AS,");
                    // ValorDesconto and the three control columns are part of a new table. Older
                    // tables receive them through the else branch below.
                    Sql.AppendLine("    ValorDesconto decimal(18, 2),");
                    Sql.AppendLine("   EmpresaControle int Null,");
                    Sql.AppendLine("   CodControle int Null,");
                    Sql.AppendLine("   CodRastreio varchar(30) Null");
                    Sql.AppendLine(")");
                    Sql.AppendLine("");
                    Sql.AppendLine("IF OBJECT_ID('dbo.PK_IntegracaoPedido') IS NULL");
                    Sql.AppendLine("   Alter TABLE IntegracaoPedido ");
                    Sql.AppendLine("         Add Constraint PK_IntegracaoPedido PRIMARY KEY  Clustered (IdRegistro)");
                    exec.ExecuteNonQuery(Sql.ToString());
                }
                else
                {
                    // Upgrade path for an existing orders table; each missing column is probed and
                    // added on its own.
                    Sql.Clear();
                    Sql.AppendLine("Select 1 FROM INFORMATION_SCHEMA.COLUMNS ");
                    Sql.AppendLine("");
                    Sql.AppendLine("WHERE TABLE_NAME = 'IntegracaoPedido'");
                    Sql.AppendLine("  AND COLUMN_NAME = 'CodCondPagto'");
                    dt = exec.GetDataTable(Sql.ToString());
                    if (dt == null || dt.Rows.Count == 0)
                    {
                        Sql.Clear();
                        Sql.AppendLine("ALTER TABLE IntegracaoPedido Add CodCondPagto varchar(5) Collate Latin1_General_CI_AS");
                        exec.ExecuteNonQuery(Sql.ToString());
                    }

                    // Adding a nullable column with DEFAULT 0 but without WITH VALUES leaves
                    // existing rows NULL. Only later inserts that omit the column get 0.
                    Sql.Clear();
                    Sql.AppendLine("Select 1 From Information_Schema.Columns ");
                    Sql.AppendLine("WHERE TABLE_NAME = 'IntegracaoPedido'");
                    Sql.AppendLine("  AND COLUMN_NAME = 'ValorDesconto'");
                    dt = exec.GetDataTable(Sql.ToString());
                    if (dt == null || dt.Rows.Count == 0)
                    {
                        Sql.Clear();
                        Sql.AppendLine("ALTER TABLE IntegracaoPedido Add ValorDesconto decimal(18, 2) DEFAULT 0");
                        exec.ExecuteNonQuery(Sql.ToString());
                    }

                    // EmpresaControle alone is used as the marker for all three control columns,
                    // which are then added together in one ALTER.
                    Sql.Clear();
                    Sql.AppendLine("Select 1 from Information_Schema.Columns");
                    Sql.AppendLine(" Where TABLE_NAME = 'IntegracaoPedido'");
                    Sql.AppendLine("   and COLUMN_NAME = 'EmpresaControle'");
                    dt = exec.GetDataTable(Sql.ToString());
                    if (dt == null || dt.Rows.Count == 0)
                    {
                        Sql.Clear();
                        Sql.AppendLine("Alter Table IntegracaoPedido");
                        Sql.AppendLine("  Add EmpresaControle int Null, ");
                        Sql.AppendLine("      CodControle int Null,");
                        Sql.AppendLine("      CodRastreio varchar(30) Null");
                        exec.ExecuteNonQuery(Sql.ToString());

                        // The reset runs only on this path, so a freshly created IntegracaoPedido
                        // never goes through the update.
                        Atualizar = true;
                    }

                    if (Atualizar)
                    {
                        Sql.Clear();
                        // Example: with 25 existing orders, all 25 get EmpresaControle 0,
                        // CodControle 0 and CodRastreio 'NAO RASTREAR'. This text differs from the
                        // 'SEM RASTREIO' written by the Firebird routine.
                        Sql.AppendLine("Update IntegracaoPedido Set EmpresaControle = 0, CodControle = 0, CodRastreio = 'NAO RASTREAR'");
                        exec.ExecuteNonQuery(Sql.ToString());
                    }
                }

                Sql.Clear();
                // Item table, created with an identity key and a clustered primary key in one
                // batch; an existing item table is left as it is.
                Sql.Append("Select TABLE_NAME From Information_Schema.Tables where TABLE_NAME = 'IntegracaoPedidoItem'");
                dt = exec.GetDataTable(Sql.ToString());
                if (dt == null || dt.Rows.Count == 0)
                {
                    Sql.Clear();
                    Sql.AppendLine("CREATE TABLE IntegracaoPedidoItem(");
                    Sql.AppendLine("   IdRegistroItem int Identity(1,1),");
                    Sql.AppendLine("   IdRegistroPedido int not null,");
                    Sql.AppendLine("   CodProdutoIXVINIA int not null,");
                    Sql.AppendLine("   CodProdutoSite varchar(50) Collate Latin1_General_CI_AS,");
                    Sql.AppendLine("   Quantidade decimal(18, 3),");
                    Sql.AppendLine("   ValorUnitario decimal(18, 4),");
                    Sql.AppendLine("   ValorTotal decimal(18, 2))");
                    Sql.AppendLine("");
                    Sql.AppendLine("IF OBJECT_ID('dbo.PK_IntegracaoPedidoItem') IS NULL");
                    Sql.AppendLine("   Alter TABLE IntegracaoPedidoItem ");
                    Sql.AppendLine("         Add Constraint PK_IntegracaoPedidoItem PRIMARY KEY  Clustered (IdRegistroItem)");

                    exec.ExecuteNonQuery(Sql.ToString());
                }

                Sql.Clear();
                // Log table check; if it exists, only the Chave column is verified in the else
                // branch.
                Sql.AppendLine("Select TABLE_NAME from Information_Schema.Tables where TABLE_NAME = 'LogIntegracaoECommerce'");

                dt = exec.GetDataTable(Sql.ToString());

                if (dt == null || dt.Rows.Count == 0)
                {
                    Sql.Clear();
                    Sql.AppendLine("CREATE TABLE LogIntegracaoECommerce(");
                    Sql.AppendLine("  IdLog int Identity(1,1),");
                    Sql.AppendLine("  CodPlataforma smallint not null,");
                    Sql.AppendLine("  DataLog DateTime Not Null,");
                    Sql.AppendLine("  Tabela Varchar(100) Collate Latin1_General_CI_AS not null,");
                    Sql.AppendLine("  Operacao int not null,");
                    Sql.AppendLine("  Observacoes Varchar(max) Collate Latin1_General_CI_AS,");
                    Sql.AppendLine("  Chave Varchar(20) Collate Latin1_General_CI_AS)");
                    Sql.AppendLine("");
                    Sql.AppendLine("IF OBJECT_ID('dbo.PK_LogIntegracaoECommerce') IS NULL");
                    Sql.AppendLine("   Alter TABLE LogIntegracaoECommerce");
                    Sql.AppendLine("         Add Constraint PK_LogIntegracaoECommerce PRIMARY KEY Clustered (IdLog)");

                    exec.ExecuteNonQuery(Sql.ToString());
                }
                else
                {
                    // Adds Chave to log tables that lack it, with the same type and collation used
                    // when the table is created.
                    Sql.Clear();
                    Sql.AppendLine("Select 1 from Information_Schema.Columns ");
                    Sql.AppendLine("Where Table_Name = 'LogIntegracaoECommerce'");
                    Sql.AppendLine("  and Column_Name = 'Chave'");
                    dt = exec.GetDataTable(Sql.ToString());
                    if (dt == null || dt.Rows.Count == 0)
                    {
                        Sql.Clear();
                        Sql.AppendLine("Alter Table LogIntegracaoECommerce Add Chave varchar(20) Collate Latin1_General_CI_AS");

                        exec.ExecuteNonQuery(Sql.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                // Rethrown to the caller; tables or columns created before the failing statement
                // stay as they are, since this method does not undo them.
                throw ex;
            }
        }

        /// <summary>
        /// Passing true calls Criptografar on every entry of Con.ListaBancos in list order, and
        /// false calls Descriptografar on each; calling it twice with the same value applies the
        /// operation twice.
        /// </summary>
        private void AplicarCriptografia(bool _status)
        {
            // A null Con or an empty list makes the call do nothing, with no error.
            if (Con != null && Con.ListaBancos.Count > 0)
            {
                for (int ct = 0; ct < Con.ListaBancos.Count; ct++)
                {
                    // The direction is chosen per entry inside the loop, but _status never changes
                    // during the loop, so every entry gets the same operation.
                    if (_status)
                        Con.ListaBancos[ct].Criptografar();
                    else
                        Con.ListaBancos[ct].Descriptografar();
                }
            }
        }

        #endregion
    }
}
