/*
 * Runs a one-shot cleanup over a single SqlConnection that every step shares, so GetServerData
 * must fill the static fields before StringCnn is read and the connection opened. Table names come
 * from semicolon-separated settings strings. Each table is emptied by calling the temporary
 * procedure again and again with a 10000-row limit until it reports zero rows. The finally block
 * in Main drops the procedure and re-enables the triggers even when a group throws. Slow steps
 * show progress dots from WaitTask, which the main thread stops through two volatile fields.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using FenteDex.CleanDatabase.Properties;

namespace FenteDex.CleanDatabase
{
    /// <summary>
    /// Interactive cleanup: reads connection data, creates the delete procedure, disables delete
    /// triggers, empties the three table groups in order, then drops the procedure and enables
    /// the delete triggers again.
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Filled from console input in GetServerData; an empty answer falls back to a fixed
        /// default for each one.
        /// </summary>
        private static string _servername, _username, _userpwd, _databasename;

        /// <summary>
        /// Set to true by the main thread to stop the dot loop in WaitTask; volatile so the
        /// background task sees the change.
        /// </summary>
        private static volatile bool taskFinished;

        /// <summary>
        /// Incremented on every WaitTask call; a dot loop keeps running only while its captured
        /// number matches, so starting a new wait ends the previous one.
        /// </summary>
        private static volatile int taskNumber;

        private static SqlConnection _sqlCnn;

        /// <summary>
        /// The typed values are set through SqlConnectionStringBuilder, so they reach the server as typed.
        /// </summary>
        public static String StringCnn
        {
            // A new builder is made on each read, so the string reflects the current field values;
            // Connect Timeout is in seconds.
            get { return new SqlConnectionStringBuilder("persist security info=True;MultipleActiveResultSets=True;App=FenteDex.CleanDB;Min Pool Size=5;Max Pool Size=250;Connect Timeout = 100000") { DataSource = _servername, UserID = _username, Password = _userpwd, InitialCatalog = _databasename }.ConnectionString; }
        }

        static void Main(string[] args)
        {
            Console.WriteLine("Assistente de limpeza de banco de dados...");
            Console.WriteLine();

            //Obtem os dados do servidor
            GetServerData();

            _sqlCnn = new SqlConnection(StringCnn);

            //Abre a conexão com o servidor
            Console.Write($"Iniciando a conexão com o servidor: {_servername}");

            // Dots start before Open because opening can block for up to the long connect timeout.
            WaitTask();

            _sqlCnn.Open();

            taskFinished = true;

            Console.Write("OK!");

            //Cria objetos auxiliares
            CreateAuxObjects();

            // Only the group cleanup is inside try; if a group fails, the finally still runs and
            // the exception then propagates past the success message.
            try
            {
                //Inicia a limpeza dos grupos
                CleanGroups("Grupo 1", Settings.Default.Group_1);
                // Groups run in this fixed order; a table listed again later, as some are, is
                // already empty by then and only gets the no-records message.
                CleanGroups("Grupo 2", Settings.Default.Group_2);
                CleanGroups("Grupo 3", Settings.Default.Group_3);
            }
            finally
            {
                //Exclui os objetos auxiliares
                DropAuxObjects();

                //Reabilita os triggers de exclusão
                EnableTriggers();
            }

            Console.WriteLine("Limpeza de banco de dados concluída com sucesso");
            Console.Write("Pressione qualquer tecla para finalizar.");
            Console.Read();
        }

        /// <summary>
        /// Prints a dot every second on a background task until the caller sets taskFinished to
        /// true or the next call starts its own dots; the last call must be followed by that
        /// assignment or the dots never stop.
        /// </summary>
        private static void WaitTask()
        {
            // Reset here because the previous step left it true, which would make the new loop
            // exit at once.
            taskFinished = false;
            var number = ++taskNumber;
            System.Threading.Tasks.Task.Run(() =>
            {
                // Stops on either the flag or a newer WaitTask call; both are checked only once
                // per second.
                while (!taskFinished && number == taskNumber)
                {
                    Console.Write(".");
                    System.Threading.Thread.Sleep(1000);
                }
            });
        }

        private static void CreateAuxObjects()
        {
            // The procedure is dropped first so CREATE PROCEDURE does not fail when an earlier run
            // left it behind.
            var cmd = _sqlCnn.CreateCommand();

            //Exclui a SP se já existir
            DropAuxObjects();

            Console.WriteLine("");
            Console.WriteLine("Executando comandos auxiliares:");

            #region SP_DELETE_TABLE

            Console.Write($"     - Stored Procedure de exclusão de registros....");

            WaitTask();

            // Creates TEMP_DeleteTableContent, which builds and runs DELETE TOP(n) FROM the given
            // table, or an unbounded DELETE when the count is not positive.
            cmd.CommandText = Settings.Default.CREATE_SP;
            cmd.ExecuteNonQuery();

            taskFinished = true;

            Console.WriteLine("OK!");

            #endregion

            #region DISABLE_TRIGGERS

            Console.Write("     - Desabilitando triggers (gatilhos) de exclusão....");

            WaitTask();

            // Disables table triggers whose name matches '%delete%', running one DISABLE TRIGGER
            // statement per cursor row so the batched deletes do not fire them.
            cmd.CommandText = Settings.Default.DISABLE_TRIGGERS;
            cmd.ExecuteNonQuery();

            taskFinished = true;

            Console.WriteLine("OK!");

            #endregion
        }

        private static void DropAuxObjects()
        {
            var cmd = _sqlCnn.CreateCommand();

            Console.WriteLine("");
            Console.WriteLine("Executando comandos auxiliares:");

            #region SP_DELETE_TABLE

            Console.Write($"     - Excluíndo SP de exclusão de registros....");

            // DROP_SP checks sys.objects first, so this succeeds whether or not the procedure
            // exists; that lets both CreateAuxObjects and the finally block call it.
            cmd.CommandText = Settings.Default.DROP_SP;
            cmd.ExecuteNonQuery();

            Console.WriteLine("OK!");

            #endregion
        }

        private static void EnableTriggers()
        {
            var cmd = _sqlCnn.CreateCommand();

            Console.Write("     - Habilitando triggers (gatilhos) de exclusão....");

            // Uses the same '%delete%' name filter as DISABLE_TRIGGERS and runs in Main's finally,
            // after the procedure is dropped.
            cmd.CommandText = Settings.Default.ENABLE_TRIGGERS;
            cmd.ExecuteNonQuery();

            Console.WriteLine("OK!");
        }

        private static void GetServerData()
        {
            
            Console.Write("Informe o endereço do servidor:");
            _servername = Console.ReadLine(); 
            // IsNullOrEmpty also covers a null from ReadLine when input has ended; answers made
            // only of spaces are kept as typed.
            if (string.IsNullOrEmpty(_servername))
                _servername = @"db-server.example\SQLEXPRESS";


            Console.Write("Informe o usuário:");
            _username = Console.ReadLine();
            if (string.IsNullOrEmpty(_username))
                _username = "SA";

            Console.Write("Informe a senha:");
            _userpwd = Console.ReadLine();
            if (string.IsNullOrEmpty(_userpwd))
                _userpwd = "<password>";

            Console.Write("Informe o nome do banco de dados:");
            _databasename = Console.ReadLine();
            if (string.IsNullOrEmpty(_databasename))
                _databasename = "DBSample";
        }


        private static void CleanGroups(string groupname, string groupvalue)
        {
            var table = 0;

            // Splitting on ';' gives the count shown in the progress text, e.g. "[A];[B]" gives 2;
            // names keep their brackets and go to the procedure unchanged.
            var totalTables = groupvalue.Split(';').Count();

            Console.WriteLine();
            Console.WriteLine();
            Console.WriteLine($"INCIANDO LIMPEZA DAS TABELAS DO {groupname} - Tabelas ({totalTables})");
            Console.WriteLine();
            Console.WriteLine();
            
            Console.WriteLine(@"Conexão com o servidor: " + _servername + " inciada com sucesso!");


            var tablesList = groupvalue.Split(';');

            foreach (var tableName in tablesList)
            {
                table++;

                using (var cmd = _sqlCnn.CreateCommand())
                {

                    var startTime = DateTime.Now;
                    Console.WriteLine($"Limpando tabela: {tableName} - Tabela {table} de {totalTables}");

                    int records = 0;
                    int recordsTotal = 0;

                    cmd.Parameters.Add("@table", SqlDbType.VarChar, 100).Value = tableName;
                    // Sent as a string because the procedure declares @recordsnumber as
                    // VARCHAR(10) and splices it into the DELETE TOP text; both parameters are
                    // reused by every batch.
                    cmd.Parameters.Add("@recordsnumber", SqlDbType.VarChar, 10).Value = "10000";

                    while (true)
                    {
                        cmd.CommandText = "EXEC TEMP_DeleteTableContent @table, @recordsnumber";

                        // Gets the row count of the batch's DELETE, at most 10000; the loop ends
                        // on the first batch that removes nothing.
                        records = cmd.ExecuteNonQuery();

                        var diffStartTime = DateTime.Now.Subtract(startTime);

                        if (records == 0)
                        {
                            // If recordsTotal is still zero, the very first batch found nothing,
                            // so the table was already empty.
                            if (recordsTotal == 0)
                                Console.Write("    A tabela " + tableName + " não possui registros!");
                            else
                                Console.Write("...OK");

                            break;
                        }
                        else
                        {
                            recordsTotal += records;
                            // Minutes are total minutes and not capped at 59: after 75 seconds
                            // this shows 01:15, after 2 h 5 min 10 s it shows 125:10;
                            // WriteInConsole rewrites the same line.
                            WriteInConsole($"    Excluído {recordsTotal} registros da tabela {tableName} - Tabela {table} de {totalTables} - Tempo decorrido: {(int)diffStartTime.TotalMinutes:00}:{diffStartTime:ss}");
                        }
                    }

                }

                Console.WriteLine();
            }

            Console.WriteLine($"LIMPEZA DAS TABELAS DO {groupname} FINALIZADA!");
            Console.WriteLine();
            Console.WriteLine();
        }

        private static void WriteInConsole(string value)
        {
            // The row is saved before blanking because writing a full window width of spaces can
            // move the cursor onto the next row.
            var currentLineCursor = Console.CursorTop;

            Console.SetCursorPosition(0, Console.CursorTop);

            // Clears what is left of a longer earlier message before the new one is written from
            // column 0.
            Console.Write(new String(' ', Console.WindowWidth));

            Console.SetCursorPosition(0, currentLineCursor);

            Console.Write(value);
        }

    }
}
