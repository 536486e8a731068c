using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using ICSharpCode.AvalonEdit.Rendering;

namespace OrderCheck
{
    /// <summary>A span of the editor's text that the database did not accept, with its message.</summary>
    public class SqlSyntaxError
    {
        public int StartOffset { get; set; }
        public int Length { get; set; }
        public string Message { get; set; }
    }

    /// <summary>Asks the database whether the editor's statements compile, without running them.</summary>
    public static class SqlSyntaxValidator
    {
        /// <summary>
        /// Each statement between the semicolons that SplitSqlStatements finds is compiled on its
        /// own: SQL CE prepares it, SQLite compiles it under EXPLAIN. GO lines are blanked, as the
        /// runner drops them. Offsets are in sql.
        /// </summary>
        public static async Task<List<SqlSyntaxError>> ValidateAsync(string sql, IDbConnection connection, bool sqlCe)
        {
            var errors = new List<SqlSyntaxError>();
            sql = Regex.Replace(sql ?? "", @"(?im)^\s*GO\s*$", m => new string(' ', m.Length));
            if (connection.State != ConnectionState.Open) connection.Open();
            int start = 0;
            foreach (string part in SplitSqlStatements(sql))
            {
                string statement = part.Trim();
                if (statement.Length > 0)
                {
                    try
                    {
                        using (var command = (DbCommand)connection.CreateCommand())
                        {
                            command.CommandText = sqlCe ? statement : "EXPLAIN " + statement;
                            if (sqlCe) command.Prepare();
                            else await command.ExecuteNonQueryAsync();
                        }
                    }
                    catch (DbException ex)
                    {
                        var error = ParseDatabaseError(ex.Message, statement);
                        error.StartOffset += start + part.Length - part.TrimStart().Length;
                        errors.Add(error);
                    }
                }
                start += part.Length + 1;
            }
            return errors;
        }

        /// <summary>
        /// The text between the semicolons that stand outside string literals, quoted identifiers and
        /// comments; empty pieces are kept, so the pieces joined with ';' give the text back.
        /// </summary>
        public static string[] SplitSqlStatements(string sql)
        {
            var parts = new List<string>();
            var current = new System.Text.StringBuilder();
            int i = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                int end;
                if (c == '\'' || c == '"' || c == '[')
                {
                    char close = c == '[' ? ']' : c;
                    end = sql.IndexOf(close, i + 1);
                    end = end < 0 ? sql.Length : end + 1;
                }
                else if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
                {
                    end = sql.IndexOf('\n', i + 2);
                    end = end < 0 ? sql.Length : end;
                }
                else if (c == '/' && i + 1 < sql.Length && sql[i + 1] == '*')
                {
                    end = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    end = end < 0 ? sql.Length : end + 2;
                }
                else if (c == ';')
                {
                    parts.Add(current.ToString());
                    current.Clear();
                    i++;
                    continue;
                }
                else
                {
                    end = i + 1;
                }
                current.Append(sql, i, end - i);
                i = end;
            }
            parts.Add(current.ToString());
            return parts.ToArray();
        }

        /// <summary>
        /// The span that the database's message names: SQL CE's token line and offset, else the first
        /// place of the token that SQLite quotes (near "x") or of the name after a colon or in
        /// brackets (no such table: x, [ x ]); the whole text when it names none.
        /// </summary>
        public static SqlSyntaxError ParseDatabaseError(string message, string sql)
        {
            var error = new SqlSyntaxError { StartOffset = 0, Length = sql.Length, Message = message };
            var token = Regex.Match(message, @"Token line number = (\d+),\s*Token line offset = (\d+),\s*Token in error = ([^\]]*?)\s*\]");
            if (token.Success)
            {
                int lineStart = sql.Split('\n').Take(int.Parse(token.Groups[1].Value) - 1).Sum(l => l.Length + 1);
                error.StartOffset = Math.Min(lineStart + int.Parse(token.Groups[2].Value) - 1, sql.Length);
                error.Length = Math.Max(token.Groups[3].Length, 1);
                return error;
            }
            var name = Regex.Match(message, @"near ""([^""]+)""|: ([\w.]+)\s*$|\[ ([^\]=,]+?) \]");
            string text = name.Groups[1].Value + name.Groups[2].Value + name.Groups[3].Value;
            int at = text.Length > 0 ? sql.IndexOf(text, StringComparison.OrdinalIgnoreCase) : -1;
            if (at >= 0)
            {
                error.StartOffset = at;
                error.Length = text.Length;
            }
            return error;
        }
    }

    /// <summary>
    /// Holds the error spans of the SQL editor. The editor's line transformer would paint them; the
    /// page shows their messages when the mouse rests on them.
    /// </summary>
    public class SqlErrorColorizer : DocumentColorizingTransformer
    {
        private List<SqlSyntaxError> errors = new List<SqlSyntaxError>();

        public void SetErrors(List<SqlSyntaxError> list) => errors = list;
        public void ClearErrors() => errors = new List<SqlSyntaxError>();
        public List<SqlSyntaxError> GetErrors() => errors;
    }
}
