// Stand-in for Microsoft SQL Server: the T-SQL that BizCom and
// NHibernate's MsSql2008Dialect send, run on SQLite. Only that subset is handled: batches of statements,
// TOP, isnull/getdate/SCOPE_IDENTITY/CONVERT, "+" joining strings, DECLARE/SET/SELECT @v =, IF/BEGIN/END/ELSE,
// CREATE TABLE with IDENTITY, CREATE VIEW, CREATE PROCEDURE and running it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    public enum TokKind { Word, Ident, Str, Num, Var, Op }

    public sealed class Token
    {
        public TokKind Kind;
        public string Text;
        public int Pos;

        public bool Is(string word) => Kind == TokKind.Word && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase);
        public bool IsOp(string op) => Kind == TokKind.Op && Text == op;
    }

    /// <summary>A SQL error that goes back to the client as an ERROR token.</summary>
    public sealed class TSqlException : Exception
    {
        public TSqlException(string message) : base(message) { }
    }

    public enum ColType { Int, BigInt, Bit, Float, DateTime, NVarChar }

    public sealed class ResultSet
    {
        public string[] Names;
        public ColType[] Types;
        public List<object[]> Rows = new List<object[]>();
    }

    /// <summary>Receives what a batch produces, in order.</summary>
    public interface IResultSink
    {
        void Rows(ResultSet rs);
        /// <summary>One statement done; command is the TDS CurCmd (SELECT 0xC1, INSERT 0xC3, DELETE 0xC4, UPDATE 0xC5), count null when none.</summary>
        void Done(ushort command, long? count);
    }

    public sealed class Variable
    {
        public string Type;
        public object Value;
    }

    static class Lexer
    {
        public static List<Token> Lex(string s)
        {
            List<Token> list = new List<Token>();
            int i = 0, n = s.Length;
            while (i < n)
            {
                char c = s[i];
                int start = i;
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (c == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; continue; }
                if ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\'') { i++; c = '\''; }
                // Unlike SQL Server with QUOTED_IDENTIFIER on, a double-quoted name is not read as
                // an identifier here; each quote becomes an operator token.
                if (c == '\'' || c == '[')
                {
                    char close = c == '[' ? ']' : c;
                    StringBuilder sb = new StringBuilder();
                    i++;
                    while (true)
                    {
                        if (i >= n) throw new TSqlException("Unclosed quotation mark after the character string '" + sb + "'.");
                        if (s[i] == close)
                        {
                            if (i + 1 < n && s[i + 1] == close) { sb.Append(close); i += 2; continue; }
                            i++;
                            break;
                        }
                        sb.Append(s[i++]);
                    }
                    list.Add(new Token { Kind = c == '\'' ? TokKind.Str : TokKind.Ident, Text = sb.ToString(), Pos = start });
                    continue;
                }
                if (c == '@' || char.IsLetter(c) || c == '_')
                {
                    i++;
                    while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '@')) i++;
                    list.Add(new Token { Kind = c == '@' ? TokKind.Var : TokKind.Word, Text = s.Substring(start, i - start), Pos = start });
                    continue;
                }
                if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1])))
                {
                    while (i < n && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                    list.Add(new Token { Kind = TokKind.Num, Text = s.Substring(start, i - start), Pos = start });
                    continue;
                }
                string two = i + 1 < n ? s.Substring(i, 2) : "";
                if (two == "<=" || two == ">=" || two == "<>" || two == "!=")
                {
                    list.Add(new Token { Kind = TokKind.Op, Text = two, Pos = start });
                    i += 2;
                    continue;
                }
                list.Add(new Token { Kind = TokKind.Op, Text = c.ToString(), Pos = start });
                i++;
            }
            return list;
        }
    }

    abstract class Stmt { }

    sealed class SqlStmt : Stmt { public List<Token> T; public string Text; }

    sealed class IfStmt : Stmt { public List<Token> Cond; public Stmt Then, Else; }

    sealed class BlockStmt : Stmt { public List<Stmt> Body = new List<Stmt>(); }

    sealed class DeclareStmt : Stmt { public List<(string Name, string Type, List<Token> Init)> Vars = new List<(string, string, List<Token>)>(); }

    sealed class SetStmt : Stmt { public string Name; public List<Token> Expr; }

    /// <summary>Splits a batch into statements; semicolons are optional, as in T-SQL.</summary>
    sealed class Parser
    {
        static readonly HashSet<string> StartWords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "SELECT", "INSERT", "UPDATE", "DELETE", "DECLARE", "SET", "IF", "BEGIN", "END", "ELSE", "CREATE"
        };

        readonly List<Token> t;
        readonly string src;
        int p;

        Parser(List<Token> tokens, string source) { t = tokens; src = source; }

        Token Peek => p < t.Count ? t[p] : null;

        public static List<Stmt> Parse(string sql) => Parse(Lexer.Lex(sql), sql);

        public static List<Stmt> Parse(List<Token> tokens, string source)
        {
            Parser parser = new Parser(tokens, source);
            List<Stmt> list = new List<Stmt>();
            while (true)
            {
                parser.SkipSemicolons();
                if (parser.Peek == null) return list;
                Stmt s = parser.Statement();
                if (s == null) throw new TSqlException("Incorrect syntax near '" + parser.Peek.Text + "'.");
                list.Add(s);
            }
        }

        void SkipSemicolons()
        {
            while (Peek != null && Peek.IsOp(";")) p++;
        }

        Stmt Statement()
        {
            SkipSemicolons();
            Token k = Peek;
            if (k == null || k.Is("END") || k.Is("ELSE")) return null;
            if (k.Is("IF"))
            {
                p++;
                IfStmt s = new IfStmt { Cond = Expression(false) };
                s.Then = Statement() ?? throw new TSqlException("Incorrect syntax near 'IF'.");
                SkipSemicolons();
                if (Peek != null && Peek.Is("ELSE"))
                {
                    p++;
                    s.Else = Statement() ?? throw new TSqlException("Incorrect syntax near 'ELSE'.");
                }
                return s;
            }
            if (k.Is("BEGIN"))
            {
                p++;
                BlockStmt b = new BlockStmt();
                while (true)
                {
                    SkipSemicolons();
                    if (Peek == null) throw new TSqlException("Incorrect syntax: BEGIN without END.");
                    if (Peek.Is("END")) { p++; return b; }
                    b.Body.Add(Statement() ?? throw new TSqlException("Incorrect syntax near '" + Peek.Text + "'."));
                }
            }
            if (k.Is("DECLARE"))
            {
                p++;
                DeclareStmt d = new DeclareStmt();
                while (true)
                {
                    string name = t[p++].Text;
                    if (Peek != null && Peek.Is("AS")) p++;
                    string type = TypeName(t, ref p);
                    List<Token> init = null;
                    if (Peek != null && Peek.IsOp("=")) { p++; init = Expression(true); }
                    d.Vars.Add((name, type, init));
                    if (Peek == null || !Peek.IsOp(",")) return d;
                    p++;
                }
            }
            if (k.Is("SET"))
            {
                // The token after SET is always taken as a variable, so SET NOCOUNT ON, other SET
                // options and SET @n += 1, all accepted by SQL Server, fail here as syntax errors.
                p += 2;
                string name = t[p - 1].Text;
                if (Peek == null || !Peek.IsOp("=")) throw new TSqlException("Incorrect syntax near '" + name + "'.");
                p++;
                return new SetStmt { Name = name, Expr = Expression(false) };
            }
            // Only the full word PROCEDURE counts; CREATE PROC, which SQL Server accepts, goes to
            // Simple and is never stored as a procedure.
            if (k.Is("CREATE") && p + 1 < t.Count && (t[p + 1].Is("PROCEDURE") || t[p + 1].Is("VIEW")))
            {
                SqlStmt s = new SqlStmt { T = t.GetRange(p, t.Count - p), Text = src.Substring(k.Pos) };
                p = t.Count;
                return s;
            }
            return new SqlStmt { T = Simple() };
        }

        /// <summary>A type such as int, varchar(20) or decimal(10,2), as text; p moves past it.</summary>
        public static string TypeName(List<Token> t, ref int p)
        {
            StringBuilder sb = new StringBuilder(t[p++].Text);
            if (p < t.Count && t[p].IsOp("("))
            {
                while (!t[p].IsOp(")")) sb.Append(t[p++].Text);
                sb.Append(t[p++].Text);
            }
            return sb.ToString();
        }

        /// <summary>Tokens up to the end of an expression: a statement keyword, ';', END or ELSE at depth 0 (and ',' when asked).</summary>
        List<Token> Expression(bool stopAtComma)
        {
            List<Token> list = new List<Token>();
            int depth = 0;
            while (p < t.Count)
            {
                Token k = t[p];
                if (depth == 0)
                {
                    if (k.IsOp(";") || (stopAtComma && k.IsOp(","))) break;
                    if (list.Count > 0 && k.Kind == TokKind.Word && StartWords.Contains(k.Text)) break;
                }
                if (k.IsOp("(")) depth++;
                else if (k.IsOp(")")) depth--;
                list.Add(k);
                p++;
            }
            return list;
        }

        /// <summary>One SELECT/INSERT/UPDATE/DELETE/CREATE TABLE statement.</summary>
        List<Token> Simple()
        {
            List<Token> list = new List<Token>();
            int depth = 0;
            bool sawSet = false, sawSelect = false;
            Token first = Peek;
            while (p < t.Count)
            {
                Token k = t[p];
                if (depth == 0)
                {
                    if (k.IsOp(";")) { p++; break; }
                    if (k.Is("END") || k.Is("ELSE")) break;
                    if (list.Count > 0 && k.Kind == TokKind.Word && StartWords.Contains(k.Text))
                    {
                        bool continues =
                            (k.Is("SELECT") && first.Is("INSERT") && !sawSelect) ||
                            (k.Is("SET") && first.Is("UPDATE") && !sawSet);
                        if (!continues) break;
                        sawSet |= k.Is("SET");
                        sawSelect |= k.Is("SELECT");
                    }
                }
                if (k.IsOp("(")) depth++;
                else if (k.IsOp(")")) depth--;
                list.Add(k);
                p++;
            }
            return list;
        }
    }

    /// <summary>Turns T-SQL tokens into SQLite text.</summary>
    sealed class Translator
    {
        static readonly HashSet<string> CharTypes = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "varchar", "nvarchar" };
        static readonly HashSet<string> StringFunctions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "RIGHT", "REPLICATE", "REPLACE"
        };
        static readonly HashSet<string> Breaks = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "AND", "OR", "NOT", "WHERE", "FROM", "SELECT", "SET", "WHEN", "THEN", "ELSE", "END", "LIKE", "IN", "IS",
            "AS", "ON", "ORDER", "GROUP", "HAVING", "VALUES"
        };

        readonly List<Token> t;
        readonly Func<string, string> varType;

        Translator(List<Token> tokens, Func<string, string> varType) { t = tokens; this.varType = varType; }

        public static string Translate(List<Token> tokens, Func<string, string> varType)
        {
            return new Translator(tokens, varType).Level(0, tokens.Count);
        }

        public static bool IsCharType(string type)
        {
            int paren = type.IndexOf('(');
            return CharTypes.Contains(paren < 0 ? type : type.Substring(0, paren));
        }

        static int Match(List<Token> t, int open)
        {
            int depth = 0;
            for (int i = open; i < t.Count; i++)
            {
                if (t[i].IsOp("(")) depth++;
                else if (t[i].IsOp(")") && --depth == 0) return i;
            }
            throw new TSqlException("Incorrect syntax: missing ')'.");
        }

        public static string Quote(Token k)
        {
            switch (k.Kind)
            {
                case TokKind.Str: return "'" + k.Text.Replace("'", "''") + "'";
                case TokKind.Ident: return "\"" + k.Text.Replace("\"", "\"\"") + "\"";
                default: return k.Text;
            }
        }

        /// <summary>SQLite type for CONVERT's target type.</summary>
        static string Affinity(string type)
        {
            string b = type.ToLowerInvariant();
            if (b == "int" || b == "bit") return "INTEGER";
            if (b == "float") return "REAL";
            return "TEXT";
        }

        /// <summary>True when the tokens hold text: a string, a character type, a string function or a character variable.</summary>
        bool Stringy(int from, int to)
        {
            for (int i = from; i < to; i++)
            {
                Token k = t[i];
                if (k.Kind == TokKind.Str) return true;
                if (k.Kind == TokKind.Word && (CharTypes.Contains(k.Text) || (StringFunctions.Contains(k.Text) && i + 1 < to && t[i + 1].IsOp("(")))) return true;
                if (k.Kind == TokKind.Var && varType != null && IsCharType(varType(k.Text) ?? "")) return true;
            }
            return false;
        }

        int AtomEnd(int i)
        {
            if (i >= t.Count) return i;
            if (t[i].IsOp("(")) return Match(t, i) + 1;
            if (t[i].Kind == TokKind.Word && i + 1 < t.Count && t[i + 1].IsOp("(")) return Match(t, i + 1) + 1;
            return i + 1;
        }

        int AtomStart(int end)
        {
            int i = end - 1;
            if (i >= 0 && t[i].IsOp(")"))
            {
                int depth = 0;
                for (; i >= 0; i--)
                {
                    if (t[i].IsOp(")")) depth++;
                    else if (t[i].IsOp("(") && --depth == 0) break;
                }
                if (i > 0 && t[i - 1].Kind == TokKind.Word) i--;
            }
            return Math.Max(i, 0);
        }

        string Level(int from, int to)
        {
            StringBuilder sb = new StringBuilder();
            string limit = null;
            bool concat = false;
            bool deleteFrom = t.Count > from + 1 && t[from].Is("DELETE") && !t[from + 1].Is("FROM");
            for (int i = from; i < to; i++)
            {
                Token k = t[i];
                if (k.IsOp(",") || k.IsOp("=") || k.IsOp("<") || k.IsOp(">") || k.IsOp("<=") || k.IsOp(">=") || k.IsOp("<>") || k.IsOp("!=")
                    || (k.Kind == TokKind.Word && Breaks.Contains(k.Text)))
                    concat = false;
                if (k.IsOp("("))
                {
                    int close = Match(t, i);
                    Append(sb, "(" + Level(i + 1, close) + ")");
                    i = close;
                    continue;
                }
                // Only TOP straight after SELECT becomes LIMIT; TOP in UPDATE or DELETE, PERCENT
                // and WITH TIES are not handled as SQL Server handles them.
                if (k.Is("TOP") && i > from && t[i - 1].Is("SELECT"))
                {
                    if (t[i + 1].IsOp("("))
                    {
                        int close = Match(t, i + 1);
                        limit = Level(i + 2, close);
                        i = close;
                    }
                    else
                    {
                        limit = t[++i].Text;
                    }
                    continue;
                }
                if (deleteFrom && i == from + 1) Append(sb, "FROM");
                if (k.IsOp("+"))
                {
                    // Whether + joins text is judged only from nearby literals, character type
                    // names, RIGHT, REPLICATE, REPLACE and character variables, so two text
                    // columns added with + stay arithmetic in SQLite, where SQL Server joins them.
                    concat = concat || Stringy(AtomStart(i), i) || Stringy(i + 1, AtomEnd(i + 1));
                    Append(sb, concat ? "||" : "+");
                    continue;
                }
                if (k.Kind == TokKind.Word && i + 1 < to && t[i + 1].IsOp("("))
                {
                    int close = Match(t, i + 1);
                    if (k.Is("CONVERT"))
                    {
                        int comma = i + 2;
                        while (!t[comma].IsOp(",")) comma++;
                        int end = comma + 1, depth = 0;
                        for (; end < close; end++)
                        {
                            if (t[end].IsOp("(")) depth++;
                            else if (t[end].IsOp(")")) depth--;
                            else if (depth == 0 && t[end].IsOp(",")) break;
                        }
                        // CONVERT's style argument is dropped, and every target except int, bit
                        // and float, bigint and decimal included, is cast to text.
                        Append(sb, "CAST(" + Level(comma + 1, end) + " AS " + Affinity(t[i + 2].Text) + ")");
                        i = close;
                        continue;
                    }
                    if (k.Is("ISNULL")) { Append(sb, "ifnull"); continue; }
                    // SQLite's last_insert_rowid gives a rowid even after an insert into a table
                    // with no IDENTITY column, where SQL Server gives NULL, and for a non-key
                    // IDENTITY column it gives the rowid, not that column's value.
                    if (k.Is("SCOPE_IDENTITY")) { Append(sb, "last_insert_rowid()"); i = close; continue; }
                }
                Append(sb, Quote(k));
            }
            if (limit != null) Append(sb, "LIMIT " + limit);
            return sb.ToString();
        }

        static void Append(StringBuilder sb, string text)
        {
            if (sb.Length > 0 && sb[sb.Length - 1] != '.' && text != ".")
                sb.Append(' ');
            sb.Append(text);
        }
    }

    /// <summary>One client's database session: a SQLite connection, its transaction and the batches it runs.</summary>
    public sealed class Engine : IDisposable
    {
        const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";
        readonly SqliteConnection db;

        public Engine(string file)
        {
            db = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file, Pooling = false }.ToString());
            db.Open();
            // A session waits at most 30 seconds for a lock and then fails, where SQL Server by
            // default waits without limit.
            Run("PRAGMA journal_mode=WAL; PRAGMA busy_timeout=30000;");
            db.CreateFunction("getdate", () => DateTime.Now.ToString(DateFormat, CultureInfo.InvariantCulture), false);
            db.CreateFunction("replicate", (string s, long n) => s == null ? null : string.Concat(Enumerable.Repeat(s, (int)Math.Max(n, 0))));
            db.CreateFunction("right", (string s, long n) => s == null ? null : s.Substring(Math.Max(0, s.Length - (int)n)));
            // Dates compare as dates, so a datetime column equals '2026-12-01' at midnight, as in SQL Server.
            db.CreateCollation("DATETIME", (a, b) =>
                DateTime.TryParse(a, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime x) && DateTime.TryParse(b, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime y)
                    ? x.CompareTo(y) : string.Compare(a, b, StringComparison.OrdinalIgnoreCase));
            Run("CREATE TABLE IF NOT EXISTS __procs (name TEXT PRIMARY KEY COLLATE NOCASE, definition TEXT)");
        }

        public void Dispose() => db.Dispose();

        void Run(string sql)
        {
            using (SqliteCommand cmd = db.CreateCommand())
            {
                cmd.CommandText = sql;
                Execute(cmd);
            }
        }

        /// <summary>
        /// BEGIN IMMEDIATE takes the whole database's write lock at once, so other sessions cannot
        /// write until this transaction ends, unlike SQL Server's row and page locks.
        /// </summary>
        public void Begin() => Run("BEGIN IMMEDIATE");

        public void Commit() => Run("COMMIT");

        /// <summary>Rolls back unless SQLite has already ended the transaction.</summary>
        public void Rollback()
        {
            if (SQLitePCL.raw.sqlite3_get_autocommit(db.Handle) == 0) Run("ROLLBACK");
        }

        /// <summary>Runs a batch; variables (may be empty) are those bound by sp_executesql.</summary>
        public void RunBatch(string sql, Dictionary<string, Variable> vars, IResultSink sink)
        {
            Scope scope = new Scope { Vars = vars, Sink = sink };
            foreach (Stmt s in Parser.Parse(sql)) Exec(s, scope);
        }

        /// <summary>Runs a stored procedure; args by name; returns the final value of every parameter.</summary>
        public Dictionary<string, object> RunProc(string name, List<(string Name, object Value)> args, IResultSink sink)
        {
            string definition;
            using (SqliteCommand cmd = db.CreateCommand())
            {
                cmd.CommandText = "SELECT definition FROM __procs WHERE name = @n";
                cmd.Parameters.AddWithValue("@n", name);
                definition = cmd.ExecuteScalar() as string;
            }
            if (definition == null) throw new TSqlException("Could not find stored procedure '" + name + "'.");
            List<Token> t = Lexer.Lex(definition);
            Scope scope = new Scope { Vars = new Dictionary<string, Variable>(StringComparer.OrdinalIgnoreCase), Sink = sink };
            // Parameters are read from the fourth token on, so a schema-qualified name,
            // parentheses round the list or a default written as = value end the list and fail at
            // the AS check.
            int p = 3;
            while (t[p].Kind == TokKind.Var)
            {
                string param = t[p++].Text;
                string type = Parser.TypeName(t, ref p);
                if (t[p].Is("OUTPUT")) p++;
                // A parameter the caller leaves out is NULL here, where SQL Server rejects a call
                // that omits a parameter with no default.
                int found = args.FindIndex(a => string.Equals(a.Name, param, StringComparison.OrdinalIgnoreCase));
                scope.Vars[param] = new Variable { Type = type, Value = Coerce(type, found >= 0 ? args[found].Value : null) };
                if (t[p].IsOp(",")) p++;
            }
            if (!t[p].Is("AS")) throw new TSqlException("Incorrect syntax near '" + t[p].Text + "'.");
            foreach (Stmt s in Parser.Parse(t.GetRange(p + 1, t.Count - p - 1), definition)) Exec(s, scope);
            return scope.Vars.ToDictionary(v => v.Key, v => v.Value.Value, StringComparer.OrdinalIgnoreCase);
        }

        sealed class Scope
        {
            public Dictionary<string, Variable> Vars;
            public IResultSink Sink;

            public string TypeOf(string name) => Vars.TryGetValue(name, out Variable v) ? v.Type : null;
        }

        void Exec(Stmt s, Scope scope)
        {
            switch (s)
            {
                case BlockStmt b:
                    foreach (Stmt inner in b.Body) Exec(inner, scope);
                    break;
                case IfStmt i:
                    List<Token> test = Lexer.Lex("CASE WHEN");
                    test.AddRange(i.Cond);
                    test.AddRange(Lexer.Lex("THEN 1 ELSE 0 END"));
                    if (Convert.ToInt64(Scalar(test, scope)) == 1) Exec(i.Then, scope);
                    else if (i.Else != null) Exec(i.Else, scope);
                    break;
                case DeclareStmt d:
                    // A second DECLARE of the same name silently replaces the variable; SQL Server
                    // rejects it within one batch.
                    foreach ((string name, string type, List<Token> init) in d.Vars)
                        scope.Vars[name] = new Variable { Type = type, Value = init == null ? null : Coerce(type, Scalar(init, scope)) };
                    break;
                case SetStmt set:
                    Variable v = Lookup(scope, set.Name);
                    v.Value = Coerce(v.Type, Scalar(set.Expr, scope));
                    break;
                case SqlStmt q:
                    ExecSql(q, scope);
                    break;
            }
        }

        static Variable Lookup(Scope scope, string name)
        {
            if (!scope.Vars.TryGetValue(name, out Variable v)) throw new TSqlException("Must declare the scalar variable \"" + name + "\".");
            return v;
        }

        object Scalar(List<Token> expr, Scope scope)
        {
            List<Token> t = Lexer.Lex("SELECT");
            t.AddRange(expr);
            ResultSet rs = Query(Translator.Translate(t, scope.TypeOf), t, scope);
            return rs == null || rs.Rows.Count == 0 ? null : rs.Rows[0][0];
        }

        void ExecSql(SqlStmt q, Scope scope)
        {
            List<Token> t = q.T;
            if (t[0].Is("CREATE") && t[1].Is("PROCEDURE"))
            {
                using (SqliteCommand cmd = db.CreateCommand())
                {
                    cmd.CommandText = "INSERT INTO __procs (name, definition) VALUES (@n, @d)";
                    cmd.Parameters.AddWithValue("@n", t[2].Text);
                    cmd.Parameters.AddWithValue("@d", q.Text);
                    Execute(cmd);
                }
                scope.Sink.Done(0, null);
                return;
            }
            if (t[0].Is("CREATE") && t[1].Is("TABLE"))
            {
                CreateTable(t, scope);
                return;
            }
            if (t[0].Is("SELECT") && AssignSelect(t, scope)) return;
            string sql = Translator.Translate(t, scope.TypeOf);
            ResultSet rs = Query(sql, t, scope);
            ushort command = (ushort)(t[0].Is("INSERT") ? 0xC3 : t[0].Is("DELETE") ? 0xC4 : t[0].Is("UPDATE") ? 0xC5 : t[0].Is("SELECT") ? 0xC1 : 0);
            if (rs != null)
            {
                scope.Sink.Rows(rs);
                scope.Sink.Done(0xC1, rs.Rows.Count);
            }
            else
            {
                scope.Sink.Done(command, command == 0 ? (long?)null : lastChanges);
            }
        }

        long lastChanges;

        /// <summary>Runs one SQLite statement with the variables it names bound; returns its rows, or null when it returns none.</summary>
        ResultSet Query(string sql, List<Token> tokens, Scope scope)
        {
            using (SqliteCommand cmd = db.CreateCommand())
            {
                cmd.CommandText = sql;
                foreach (string name in tokens.Where(k => k.Kind == TokKind.Var).Select(k => k.Text).Distinct(StringComparer.OrdinalIgnoreCase))
                    cmd.Parameters.AddWithValue(name, Lookup(scope, name).Value ?? DBNull.Value);
                return Execute(cmd);
            }
        }

        ResultSet Execute(SqliteCommand cmd)
        {
            try
            {
                using (SqliteDataReader r = cmd.ExecuteReader())
                {
                    lastChanges = r.RecordsAffected;
                    if (r.FieldCount == 0) return null;
                    ResultSet rs = new ResultSet { Names = new string[r.FieldCount], Types = new ColType[r.FieldCount] };
                    string[] declared = new string[r.FieldCount];
                    for (int i = 0; i < r.FieldCount; i++)
                    {
                        rs.Names[i] = r.GetName(i);
                        try { declared[i] = r.GetDataTypeName(i); } catch (Exception) { declared[i] = null; }
                    }
                    while (r.Read())
                    {
                        object[] row = new object[r.FieldCount];
                        r.GetValues(row);
                        rs.Rows.Add(row);
                    }
                    for (int i = 0; i < rs.Types.Length; i++) rs.Types[i] = Decide(declared[i], rs.Rows.Select(row => row[i]));
                    return rs;
                }
            }
            catch (SqliteException e)
            {
                // Messages keep SQLite's wording with only its prefix stripped, so they match
                // neither SQL Server's text nor its error numbers.
                throw new TSqlException(Regex.Replace(e.Message, @"^SQLite Error \d+: '(.*)'\.$", "$1", RegexOptions.Singleline));
            }
            catch (InvalidOperationException e)
            {
                throw new TSqlException(e.Message);
            }
        }

        /// <summary>The column's wire type: from its declared type, else from its values.</summary>
        static ColType Decide(string declared, IEnumerable<object> values)
        {
            // Columns without a declared type, such as expressions, are typed from the rows
            // returned, so an empty result gives NVarChar and the same query can report different
            // types on different calls, unlike SQL Server.
            List<object> v = values.Where(x => x != null && !(x is DBNull)).ToList();
            bool allLong = v.All(x => x is long), allNumber = v.All(x => x is long || x is double);
            bool fitsInt = v.All(x => !(x is long l) || (l >= int.MinValue && l <= int.MaxValue));
            switch ((declared ?? "").ToLowerInvariant())
            {
                case "bit":
                    if (allLong) return ColType.Bit;
                    break;
                case "float":
                    if (allNumber) return ColType.Float;
                    break;
                case "datetime":
                    if (v.All(x => x is string s && DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out _))) return ColType.DateTime;
                    break;
                case "int": case "integer": case "":
                    break;
                // Declared types not listed above, bigint and decimal among them, go out as
                // NVarChar here.
                default:
                    return ColType.NVarChar;
            }
            if (v.Count == 0 && !string.IsNullOrEmpty(declared) && declared.ToLowerInvariant().Contains("int")) return ColType.Int;
            if (v.Count == 0) return ColType.NVarChar;
            if (allLong) return fitsInt ? ColType.Int : ColType.BigInt;
            if (allNumber) return ColType.Float;
            return ColType.NVarChar;
        }

        /// <summary>SELECT @a = x, @b = y FROM ...: assigns the last row's values; false when the select assigns nothing.</summary>
        bool AssignSelect(List<Token> t, Scope scope)
        {
            int start = 1;
            if (t.Count > 2 && t[1].Is("TOP")) start = t[2].IsOp("(") ? t.FindIndex(2, k => k.IsOp(")")) + 1 : 3;
            if (!(t.Count > start + 1 && t[start].Kind == TokKind.Var && t[start + 1].IsOp("="))) return false;
            List<string> targets = new List<string>();
            List<Token> select = t.GetRange(0, start);
            int depth = 0;
            for (int i = start; i < t.Count; i++)
            {
                Token k = t[i];
                if (depth == 0 && (i == start || t[i - 1].IsOp(",")) && k.Kind == TokKind.Var && i + 1 < t.Count && t[i + 1].IsOp("="))
                {
                    targets.Add(k.Text);
                    i++;
                    continue;
                }
                if (k.IsOp("(")) depth++;
                else if (k.IsOp(")")) depth--;
                select.Add(k);
            }
            ResultSet rs = Query(Translator.Translate(select, scope.TypeOf), select, scope);
            if (rs != null && rs.Rows.Count > 0)
            {
                object[] last = rs.Rows[rs.Rows.Count - 1];
                for (int i = 0; i < targets.Count; i++)
                {
                    Variable v = Lookup(scope, targets[i]);
                    v.Value = Coerce(v.Type, last[i]);
                }
            }
            scope.Sink.Done(0xC1, rs == null ? 0 : rs.Rows.Count);
            return true;
        }

        /// <summary>CREATE TABLE: IDENTITY primary keys become SQLite autoincrement keys, an IDENTITY column that is
        /// not the key is filled with max+1 by a trigger, text columns compare case-insensitively and dates as dates.</summary>
        void CreateTable(List<Token> t, Scope scope)
        {
            int open = t.FindIndex(k => k.IsOp("("));
            string table = Translator.Quote(t[open - 1]);
            StringBuilder sb = new StringBuilder("CREATE TABLE " + table + " (");
            List<string> identities = new List<string>();
            int i = open + 1;
            bool firstColumn = true;
            while (i < t.Count && !t[i].IsOp(")"))
            {
                int end = i, depth = 0;
                for (; end < t.Count; end++)
                {
                    if (t[end].IsOp("(")) depth++;
                    else if (t[end].IsOp(")") && depth-- == 0) break;
                    else if (t[end].IsOp(",") && depth == 0) break;
                }
                sb.Append(firstColumn ? "" : ", ").Append(ColumnDef(t.GetRange(i, end - i), identities));
                firstColumn = false;
                i = t[end].IsOp(",") ? end + 1 : end;
            }
            sb.Append(")");
            using (SqliteCommand cmd = db.CreateCommand())
            {
                cmd.CommandText = sb.ToString();
                Execute(cmd);
            }
            foreach (string column in identities)
            {
                using (SqliteCommand cmd = db.CreateCommand())
                {
                    // max+1 reuses the number of a deleted highest row, which SQL Server's
                    // identity does not, and an explicit value is kept without any IDENTITY_INSERT
                    // check.
                    cmd.CommandText = string.Format(
                        "CREATE TRIGGER \"{0}_{1}_identity\" AFTER INSERT ON {2} WHEN NEW.{3} IS NULL BEGIN " +
                        "UPDATE {2} SET {3} = (SELECT ifnull(max({3}), 0) + 1 FROM {2}) WHERE rowid = NEW.rowid; END",
                        table.Trim('"'), column.Trim('"'), table, column);
                    Execute(cmd);
                }
            }
            scope.Sink.Done(0, null);
        }

        string ColumnDef(List<Token> d, List<string> identities)
        {
            string column = Translator.Quote(d[0]);
            string type = d[1].Text;
            int i = 2;
            if (i < d.Count && d[i].IsOp("("))
            {
                int close = d.FindIndex(i, k => k.IsOp(")"));
                // SQLite ignores declared lengths, so text longer than n is stored where SQL
                // Server would fail the insert.
                if (!d[i + 1].Is("max")) type += "(" + string.Join("", d.GetRange(i + 1, close - i - 1).Select(k => k.Text)) + ")";
                i = close + 1;
            }
            bool identity = false, key = false;
            StringBuilder rest = new StringBuilder();
            // Only IDENTITY, PRIMARY KEY and DEFAULT are kept; NOT NULL, UNIQUE, CHECK and
            // REFERENCES are dropped, so none of them is enforced.
            for (; i < d.Count; i++)
            {
                if (d[i].Is("IDENTITY"))
                {
                    identity = true;
                    // IDENTITY's seed and increment are skipped; numbers always start at 1 and
                    // step by 1.
                    if (i + 1 < d.Count && d[i + 1].IsOp("(")) i = d.FindIndex(i, k => k.IsOp(")"));
                }
                else if (d[i].Is("PRIMARY")) { key = true; i++; }
                else if (d[i].Is("DEFAULT")) rest.Append(" DEFAULT " + Translator.Quote(d[++i]));
            }
            if (identity && key) return column + " INTEGER PRIMARY KEY AUTOINCREMENT" + rest;
            if (identity) identities.Add(column);
            // NOCASE folds only ASCII letters, so other text compares case-sensitively, unlike SQL
            // Server's case-insensitive collations.
            string collation = Translator.IsCharType(type) ? " COLLATE NOCASE" : type.Equals("datetime", StringComparison.OrdinalIgnoreCase) ? " COLLATE DATETIME" : "";
            return column + " " + type + (key ? " PRIMARY KEY" : "") + collation + rest;
        }

        /// <summary>A value converted to what a variable of the T-SQL type holds (numbers as long/double, dates as text).</summary>
        public static object Coerce(string type, object value)
        {
            if (value == null || value is DBNull) return null;
            string b = type.ToLowerInvariant();
            int paren = b.IndexOf('(');
            if (paren >= 0) b = b.Substring(0, paren);
            if (value is DateTime date) value = date.ToString(DateFormat, CultureInfo.InvariantCulture);
            switch (b)
            {
                case "int": case "bit":
                    // Fractions round to nearest with ties to even, where SQL Server truncates;
                    // values past the int range are kept instead of overflowing, and a bit keeps
                    // any non-zero value rather than becoming 1.
                    return Convert.ToInt64(value is string s ? decimal.Parse(s, CultureInfo.InvariantCulture) : value, CultureInfo.InvariantCulture);
                case "float":
                    return Convert.ToDouble(value, CultureInfo.InvariantCulture);
                default:
                    // A varchar(n) value is not cut to n characters on assignment, as SQL Server
                    // would cut it.
                    return Translator.IsCharType(b) ? Convert.ToString(value, CultureInfo.InvariantCulture) : value;
            }
        }
    }
}
