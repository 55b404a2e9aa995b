/*
 * Part of the main form that loads a CSV of product images into a grid and hands its rows to the
 * processor for import, starts the adjustment of divergent stock, writes that divergent list to a
 * semicolon-separated CSV, and releases form components. Loading and importing both refuse to run
 * while the processor reports an active process. The import step reads the rows back from
 * DgvImagens by column name, so it depends on the grid having been filled by the load step first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TrayIntegracao.Modelo;
using TrayIntegracao.Processador;
using TrayIntegracao.Repositorio.ExecutorSql;

namespace TrayIntegracao.Apresentacao
{
    public partial class FrmPrincipal1 : Form
    {
        #region V2 - Importação Arquivo CSV Imagens
        private void CarregarArquivoImagens()
        {
            if (processador.ProcessoAtivo)
            {
                MessageBox.Show("Processo de integração em execução. Interrompa-o para poder executar este processo!", "Atenção!",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            if (!ValidarAbaImagem(String.Empty)) { return; }

            // The grid is cleared before loading, so a load that throws leaves it empty rather
            // than showing the previous file's rows.
            DgvImagens.DataSource = null;

            try
            {
                DgvImagens.DataSource = ObterDataTable();
                DgvImagens.Refresh();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro ao carregar arquivo " + TxtImgArquivo.Text + ": " + ex.Message, "ERRO",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ProcessarArquivoImagem()
        {
            if (processador.ProcessoAtivo)
            {
                MessageBox.Show("Processo de integração em execução. Interrompa-o para poder executar este processo!", "Atenção!",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            if (DgvImagens.Rows.Count == 0)
            {
                MessageBox.Show("Nenhum registro a ser importado!", "Atenção!",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            try
            {
                var listaImagem = new List<ImagemCSV>();

                foreach (DataGridViewRow gridRow in DgvImagens.Rows)
                {
                    // A failed TryParse leaves the value at 0, so a blank, null or non-numeric
                    // cell becomes IdTray or CodProduto 0 instead of stopping the import; for
                    // example, a cell holding "abc" yields 0.
                    int.TryParse(gridRow.Cells["ColImgIdTray"].Value?.ToString(), out int idTray);
                    int.TryParse(gridRow.Cells["ColImgProduto"].Value?.ToString(), out int codProduto);
                    // A null cell becomes an empty URL rather than null.
                    string url = gridRow.Cells["ColImgUrl"].Value?.ToString() ?? string.Empty;

                    ImagemCSV item = new ImagemCSV()
                    {
                        IdTray = idTray,
                        CodProduto = codProduto,
                        UrlImagem = url,
                        Resultado = string.Empty
                    };
                    listaImagem.Add(item);
                }

                Banco conexaoIxvinia = CbxConexoes.SelectedItem as Banco;
                Executor ex = new Executor(conexaoIxvinia);
                // The steps run in order: test the selected connection, apply the configuration,
                // then start the import. The UI switches to its running state only if none of
                // these throws; an exception instead ends in the error box below.
                ex.TestaConexao(conexaoIxvinia.ConnectionString, conexaoIxvinia.TipoServidor);
                processador.Aplicarconfiguracoes(Configuracao, conexaoIxvinia);
                processador.ImportarImagensProduto(listaImagem);
                // While running, Executar and the file-processing button are disabled and Parar is
                // enabled.
                ExibirProcesso(true);
                GbxDadosExec.Visible = true;
                BtnExecutar.Enabled = false;
                BtnParar.Enabled = true;
                BtnProcArq.Enabled = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "ERRO",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region V3 - Ajuste estoque divergente
        private void PrepararAjusteEstoque()
        {
            try
            {
                // The processor receives the current EstoqueDivergentes list before
                // ExecutarProcessos runs.
                processador.ProcessarAjusteEstoque(EstoqueDivergentes);
                ExecutarProcessos();
            }
            catch (Exception e)
            {
                // When there is no inner exception, the message ends with ": " followed by
                // nothing.
                MessageBox.Show(e.Message + ": " + e.InnerException?.Message);
            }
        }

        private void SalvarLista()
        {
            FolderBrowserDialog folderBrowser = new FolderBrowserDialog()
            {
                Description = "Selecione a pasta para salvar o arquivo"
            };

            if (folderBrowser.ShowDialog() == DialogResult.Cancel) { return; }

            // The file name is fixed, and File.WriteAllLines replaces any existing file of that
            // name in the chosen folder.
            string csv = Path.Combine(folderBrowser.SelectedPath, "EstoqueDivergente.csv");

            try
            {
                string header = "CodigoIxvinia;IdTray;EmpresaEstoque;Descricao;EhKitNaTray;Status;QuantIxvinia;QuantTray;UltimaData";
                var linhasCsv = EstoqueDivergentes.Select(item =>
                    $"{item.CodigoIxvinia};" +
                    $"{item.IdTray};" +
                    $"{item.EmpresaEstoque};" +
                    $"{item.Descricao.Replace(";", ",")};" +
                    $"{item.EhKitNaTray};" +
                    $"{item.Status};" +
                    $"{item.QuantIxvinia};" +
                    $"{item.QuantTray};" +
                    $"{item.UltimaAtu:dd/MM/yyyy}");

                // The header is written as the first line, followed by one line per divergent
                // item.
                File.WriteAllLines(csv, new[] { header }.Concat(linhasCsv));
            }
            catch (Exception e)
            {
                MessageBox.Show("Erro ao salvar arquivo: " + csv + ": " + e.Message, "Erro",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                // After the message is shown, the exception is rethrown so the caller also sees
                // the failure.
                throw;
            }

        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // The components are disposed only on an explicit dispose, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
