// STAND-IN: replaces the commercial DevExpress.DataAccess library, which can't be had here. Only
// the members the project calls (FrmPrincipal1.Processos.cs, ObterDataSource): a data source that
// reads a CSV file itself and an .xls/.xlsx worksheet through the ExcelDataReader package, and
// hands its rows to a grid as a list of named columns.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using ExcelDataReader;

namespace DevExpress.DataAccess.Excel
{
    public abstract class ExcelSettingsBase
    {
    }

    public class ExcelWorksheetSettings : ExcelSettingsBase
    {
        public ExcelWorksheetSettings(string worksheetName)
        {
            WorksheetName = worksheetName;
        }

        public string WorksheetName { get; set; }
    }

    public abstract class ExcelSourceOptionsBase
    {
        public bool SkipEmptyRows { get; set; }
        public bool UseFirstRowAsHeader { get; set; }
    }

    public class ExcelSourceOptions : ExcelSourceOptionsBase
    {
        public ExcelSourceOptions(ExcelSettingsBase importSettings)
        {
            ImportSettings = importSettings;
        }

        public ExcelSettingsBase ImportSettings { get; set; }
    }

    public class CsvSourceOptions : ExcelSourceOptionsBase
    {
        public bool DetectValueSeparator { get; set; }
        public char ValueSeparator { get; set; } = ',';
    }

    /// <summary>
    /// Fill reads FileName with SourceOptions into a table; bound to a grid it lists that table's
    /// rows. Columns are named by the header row, or Column1, Column2… without one.
    /// </summary>
    public class ExcelDataSource : IListSource
    {
        private DataTable tabela = new DataTable();

        public string FileName { get; set; }
        public ExcelSourceOptionsBase SourceOptions { get; set; }

        public bool ContainsListCollection => false;

        public IList GetList()
        {
            return tabela.DefaultView;
        }

        public void Fill()
        {
            if (!File.Exists(FileName))
                throw new FileNotFoundException("Arquivo não encontrado: " + FileName, FileName);

            var linhas = SourceOptions is CsvSourceOptions csv ? LerCsv(csv) : LerPlanilha((ExcelSourceOptions)SourceOptions);
            if (SourceOptions.SkipEmptyRows)
                linhas = linhas.Where(l => l.Any(c => !string.IsNullOrWhiteSpace(c))).ToList();

            var novaTabela = new DataTable();
            int colunas = linhas.Count == 0 ? 0 : linhas.Max(l => l.Count);
            List<string> cabecalho = SourceOptions.UseFirstRowAsHeader && linhas.Count > 0 ? linhas[0] : new List<string>();
            for (int i = 0; i < colunas; i++)
            {
                string nome = i < cabecalho.Count && !string.IsNullOrWhiteSpace(cabecalho[i]) ? cabecalho[i].Trim() : "Column" + (i + 1);
                while (novaTabela.Columns.Contains(nome))
                    nome += "_" + (i + 1);
                // Every column is typed string, and each worksheet cell goes through
                // Convert.ToString with the current culture, so a number 1.5 becomes "1,5" under
                // pt-BR. The DevExpress ExcelDataSource keeps typed number and date fields
                // instead.
                novaTabela.Columns.Add(nome, typeof(string));
            }

            foreach (var linha in linhas.Skip(SourceOptions.UseFirstRowAsHeader ? 1 : 0))
            {
                var registro = novaTabela.NewRow();
                for (int i = 0; i < linha.Count; i++)
                    registro[i] = linha[i];
                novaTabela.Rows.Add(registro);
            }
            tabela = novaTabela;
        }

        private List<List<string>> LerCsv(CsvSourceOptions opcoes)
        {
            string texto;
            using (var leitor = new StreamReader(FileName, Encoding.UTF8, true))
                texto = leitor.ReadToEnd();

            char separador = opcoes.ValueSeparator;
            if (opcoes.DetectValueSeparator)
            {
                string primeira = texto.Split('\n')[0];
                var candidatos = new[] { ';', ',', '\t', '|' };
                char maisFrequente = candidatos.OrderByDescending(c => primeira.Count(x => x == c)).First();
                if (primeira.Count(x => x == maisFrequente) > 0)
                    separador = maisFrequente;
            }

            var linhas = new List<List<string>>();
            var linha = new List<string>();
            var campo = new StringBuilder();
            bool entreAspas = false;
            for (int i = 0; i < texto.Length; i++)
            {
                char c = texto[i];
                if (entreAspas)
                {
                    if (c == '"' && i + 1 < texto.Length && texto[i + 1] == '"') { campo.Append('"'); i++; }
                    else if (c == '"') entreAspas = false;
                    else campo.Append(c);
                }
                else if (c == '"') entreAspas = true;
                else if (c == separador) { linha.Add(campo.ToString()); campo.Clear(); }
                else if (c == '\n')
                {
                    linha.Add(campo.ToString().TrimEnd('\r'));
                    campo.Clear();
                    linhas.Add(linha);
                    linha = new List<string>();
                }
                else campo.Append(c);
            }
            if (campo.Length > 0 || linha.Count > 0)
            {
                linha.Add(campo.ToString().TrimEnd('\r'));
                linhas.Add(linha);
            }
            return linhas;
        }

        private List<List<string>> LerPlanilha(ExcelSourceOptions opcoes)
        {
            string planilha = (opcoes.ImportSettings as ExcelWorksheetSettings)?.WorksheetName;
            using (var arquivo = File.Open(FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var leitor = ExcelReaderFactory.CreateReader(arquivo))
            {
                do
                {
                    if (!string.IsNullOrEmpty(planilha) && !string.Equals(leitor.Name, planilha, StringComparison.OrdinalIgnoreCase))
                        continue;

                    var linhas = new List<List<string>>();
                    while (leitor.Read())
                    {
                        var linha = new List<string>();
                        for (int i = 0; i < leitor.FieldCount; i++)
                            linha.Add(Convert.ToString(leitor.GetValue(i)) ?? string.Empty);
                        linhas.Add(linha);
                    }
                    return linhas;
                } while (leitor.NextResult());
            }
            throw new ArgumentException("Planilha não encontrada: " + planilha);
        }
    }
}
