// Stand-in for SQL Server, not SQL Server itself: a plain TDS server on 127.0.0.1 that keeps each
// database in <folder>/<database>.txt and answers only the statements FenteDex.CleanDatabase sends.
// Sign-in is not rebuilt: user and password are not checked.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace SqlServerStandIn
{
    public class Program
    {
        private static string _folder;

        private static readonly object Gate = new object();

        static void Main(string[] args)
        {
            _folder = args[0];
            var listener = new TcpListener(IPAddress.Loopback, args.Length > 1 ? int.Parse(args[1]) : 1433);
            listener.Start();
            Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}");

            while (true)
            {
                var client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        /// <summary>
        /// Answers one connection's messages until the client closes it, at whatever point.
        /// </summary>
        private static void Serve(TcpClient client)
        {
            string database = null;
            try
            {
                using (client)
                {
                    client.NoDelay = true;
                    var stream = client.GetStream();
                    while (true)
                    {
                        var message = ReadMessage(stream, out var type);
                        var reply = new BinaryWriter(new MemoryStream());
                        try
                        {
                            if (type == 0x12)
                                // PRELOGIN: version 15.0, encryption not supported, no MARS.
                                reply.Write(new byte[] { 0, 0, 16, 0, 6, 1, 0, 22, 0, 1, 4, 0, 23, 0, 1, 0xFF, 15, 0, 7, 0xD0, 0, 0, 2, 0 });
                            else if (type == 0x10)
                                database = Login(reply, message);
                            else if (type == 0x01)
                                Execute(reply, database, Encoding.Unicode.GetString(message.AsSpan(BitConverter.ToInt32(message, 0))), null, 0xFD);
                            else if (type == 0x03)
                                Rpc(reply, database, message);
                            else
                                throw new SqlError(102, $"TDS message type {type} is not supported by the SQL Server stand-in.");
                        }
                        catch (SqlError error)
                        {
                            reply.BaseStream.SetLength(0);
                            var text = Encoding.Unicode.GetBytes(error.Message);
                            reply.Write((byte)0xAA);
                            reply.Write((ushort)(14 + text.Length));
                            reply.Write(error.Number);
                            reply.Write((byte)1);
                            reply.Write(error.Class);
                            reply.Write((ushort)error.Message.Length);
                            reply.Write(text);
                            reply.Write((short)0);
                            reply.Write(1);
                            Done(reply, 0xFD, 0x02, 0);
                        }
                        Send(stream, ((MemoryStream)reply.BaseStream).ToArray());
                    }
                }
            }
            catch (IOException)
            {
            }
        }

        private static byte[] ReadMessage(Stream stream, out byte type)
        {
            var message = new MemoryStream();
            var header = new byte[8];
            do
            {
                stream.ReadExactly(header);
                var body = new byte[(header[2] << 8 | header[3]) - 8];
                stream.ReadExactly(body);
                message.Write(body);
            } while ((header[1] & 0x01) == 0);

            type = header[0];
            return message.ToArray();
        }

        private static void Send(Stream stream, byte[] reply)
        {
            for (var offset = 0; ; offset += 4088)
            {
                var size = Math.Min(4088, reply.Length - offset);
                stream.Write(new byte[] { 0x04, (byte)(offset + size == reply.Length ? 1 : 0), (byte)((size + 8) >> 8), (byte)(size + 8), 0, 0, (byte)(offset / 4088 + 1), 0 });
                stream.Write(reply, offset, size);
                if (offset + size == reply.Length)
                    return;
            }
        }

        private static void Done(BinaryWriter reply, byte token, ushort status, long count)
        {
            reply.Write(token);
            reply.Write(status);
            reply.Write((ushort)0);
            reply.Write(count);
        }

        /// <summary>
        /// LOGIN7: takes the database named in it, refusing one without a file as error 4060.
        /// </summary>
        private static string Login(BinaryWriter reply, byte[] message)
        {
            var database = Encoding.Unicode.GetString(message, BitConverter.ToUInt16(message, 68), BitConverter.ToUInt16(message, 70) * 2);
            if (!File.Exists(DatabaseFile(database)))
                throw new SqlError(4060, $"Cannot open database \"{database}\" requested by the login. The login failed.", 11);

            // ENVCHANGE: SQL collation, LCID 1033 with code page 1252.
            reply.Write(new byte[] { 0xE3, 8, 0, 7, 5, 0x09, 0x04, 0xD0, 0x00, 0x34, 0 });
            // Unlike SQL Server, which at login also sends ENVCHANGE tokens for the database,
            // language and packet size, this stub sends only the collation change above and then
            // the LOGINACK built here.
            var name = Encoding.Unicode.GetBytes("SQL Server stand-in");
            reply.Write((byte)0xAD);
            reply.Write((ushort)(10 + name.Length));
            reply.Write(new byte[] { 1, 0x74, 0, 0, 4, (byte)(name.Length / 2) });
            reply.Write(name);
            reply.Write(new byte[] { 15, 0, 7, 0xD0 });
            Done(reply, 0xFD, 0, 0);
            return database;
        }

        /// <summary>
        /// RPC to sp_executesql: the first parameter is the statement, the others its arguments,
        /// NVARCHAR or VARCHAR (code page 1252) values after a 2-byte max length and a collation.
        /// </summary>
        private static void Rpc(BinaryWriter reply, string database, byte[] message)
        {
            var position = BitConverter.ToInt32(message, 0);
            var nameLength = BitConverter.ToUInt16(message, position);
            position += 2 + (nameLength == 0xFFFF ? 2 : nameLength * 2) + 2;

            var values = new List<KeyValuePair<string, string>>();
            while (position < message.Length)
            {
                var name = Encoding.Unicode.GetString(message, position + 1, message[position] * 2);
                position += 1 + message[position] * 2 + 1;
                var type = message[position];
                if (type != 0xE7 && type != 0xA7)
                    throw new SqlError(102, $"Parameter {name} of type {type} is not supported by the SQL Server stand-in.");

                var length = BitConverter.ToUInt16(message, position + 8);
                values.Add(new KeyValuePair<string, string>(name, (type == 0xE7 ? Encoding.Unicode : Encoding.Latin1).GetString(message, position + 10, length)));
                position += 10 + length;
            }

            Execute(reply, database, values[0].Value, values.Skip(2).ToDictionary(v => v.Key, v => v.Value), 0xFE);
        }

        private static string DatabaseFile(string database)
        {
            return Path.Combine(_folder, database + ".txt");
        }

        /// <summary>
        /// Runs one statement against the database file and writes it back: dropping, creating or
        /// calling the delete procedure, and disabling or enabling the triggers whose names match a LIKE.
        /// </summary>
        private static void Execute(BinaryWriter reply, string database, string sql, Dictionary<string, string> arguments, byte doneToken)
        {
            lock (Gate)
            {
                var objects = File.ReadAllLines(DatabaseFile(database)).Select(line => line.Split('\t')).ToList();
                Func<string, string, string[]> find = (kind, name) => objects.FirstOrDefault(o => o[0] == kind && string.Equals(o[1], name, StringComparison.OrdinalIgnoreCase));
                long? count = null;
                Match match;

                if ((match = Regex.Match(sql, @"^\s*CREATE PROCEDURE (?:dbo\.)?(\w+)")).Success)
                {
                    // This stub raises error 2714 only when another procedure has the name, unlike
                    // SQL Server, which raises it for any object of that name in the schema,
                    // tables included.
                    if (find("procedure", match.Groups[1].Value) != null)
                        throw new SqlError(2714, $"There is already an object named '{match.Groups[1].Value}' in the database.");
                    objects.Add(new[] { "procedure", match.Groups[1].Value });
                }
                else if ((match = Regex.Match(sql, @"DROP PROCEDURE (\w+)")).Success)
                    objects.RemoveAll(o => o == find("procedure", match.Groups[1].Value));
                else if ((match = Regex.Match(sql, @"(DIS|EN)ABLE TRIGGER[\s\S]*LIKE '([^']*)'")).Success)
                {
                    // Regex.Escape makes a bracket set such as [a-c] in the pattern match
                    // literally here, unlike SQL Server's LIKE, which reads it as any one
                    // character from the set.
                    var like = new Regex("^" + Regex.Escape(match.Groups[2].Value).Replace("%", ".*").Replace("_", ".") + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    foreach (var trigger in objects.Where(o => o[0] == "trigger" && like.IsMatch(o[1])))
                        trigger[3] = match.Groups[1].Value == "EN" ? "enabled" : "disabled";
                }
                else if (arguments != null && (match = Regex.Match(sql, @"^\s*EXEC (\w+) (@\w+), (@\w+)\s*$")).Success)
                {
                    // The procedure runs DELETE TOP(n) FROM <table>, or DELETE FROM <table> when n <= 0.
                    if (find("procedure", match.Groups[1].Value) == null)
                        throw new SqlError(2812, $"Could not find stored procedure '{match.Groups[1].Value}'.");

                    var tableName = arguments[match.Groups[2].Value].Trim().TrimStart('[').TrimEnd(']');
                    var table = find("table", tableName) ?? throw new SqlError(208, $"Invalid object name '{tableName}'.");
                    var rows = long.Parse(table[2]);
                    var top = long.Parse(arguments[match.Groups[3].Value]);
                    count = top > 0 ? Math.Min(top, rows) : rows;
                    table[2] = (rows - count).ToString();
                }
                else
                    throw new SqlError(102, $"Statement not supported by the SQL Server stand-in: {sql}");

                File.WriteAllLines(DatabaseFile(database), objects.Select(o => string.Join("\t", o)));
                Done(reply, doneToken, (ushort)(count.HasValue ? 0x10 : 0), count ?? 0);
            }
        }

        private class SqlError : Exception
        {
            public readonly int Number;

            public readonly byte Class;

            public SqlError(int number, string message, byte errorClass = 16) : base(message)
            {
                Number = number;
                Class = errorClass;
            }
        }
    }
}
