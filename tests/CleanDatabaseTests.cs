using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Xunit;

namespace FenteDex.CleanDatabase.Tests
{
    public class CleanDatabaseTests
    {
        private static Process Start(string program, string arguments)
        {
            return Process.Start(new ProcessStartInfo("dotnet", $"{Path.Combine(AppContext.BaseDirectory, program)} {arguments}")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            });
        }

        [Fact(Timeout = 120000)]
        public async Task CleansEveryGroupOfTheSampleDatabase()
        {
            var folder = Directory.CreateTempSubdirectory().FullName;
            var database = Path.Combine(folder, "DBSample.txt");
            File.Copy(Path.Combine(AppContext.BaseDirectory, "DBSample.txt"), database);
            // Left by an interrupted run: the program drops it before creating its own.
            File.AppendAllText(database, "procedure\tTEMP_DeleteTableContent\n");

            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            var server = Start("SqlServer.dll", $"{folder} {port}");
            try
            {
                server.StandardOutput.ReadLine();

                var program = Start("CleanDatabase.dll", "");
                // The server in host,port form, then the other answers one per line; closing the
                // input makes a further read see end of input instead of blocking.
                program.StandardInput.Write($"127.0.0.1,{port}\nsa\nse;n=ha\n\n");
                program.StandardInput.Close();
                var output = await program.StandardOutput.ReadToEndAsync();
                await program.WaitForExitAsync();

                Assert.Equal(0, program.ExitCode);
                Assert.Contains("Limpeza de banco de dados concluída com sucesso", output);
                Assert.Contains("Desabilitando triggers (gatilhos) de exclusão", output);
                Assert.Contains("Excluído 25000 registros da tabela [T005_DocumentosEmitidosNoECF]", output);
                Assert.Contains("A tabela [S014_ECF_ControleDeAlteracoes] não possui registros!", output);

                var objects = File.ReadAllLines(database).Select(line => line.Split('\t')).ToList();
                Assert.All(objects.Where(o => o[0] == "table"), table => Assert.Equal("0", table[2]));
                // The run disables the triggers while it deletes, and all three must be enabled
                // again at the end.
                Assert.Equal(new[] { "enabled", "enabled", "enabled" }, objects.Where(o => o[0] == "trigger").Select(o => o[3]));
                Assert.DoesNotContain(objects, o => o[0] == "procedure");
            }
            finally
            {
                server.Kill();
            }
        }
    }
}
