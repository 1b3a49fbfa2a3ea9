// A stand-in that lets PostgreSQL answer the T-SQL forms of the given SQL, because SQL Server can't be had.
using System;
using System.Collections.Generic;
using System.Text;

namespace SqlServerOnPostgres
{
    /// <summary>
    /// Rewrites the T-SQL forms that PostgreSQL can't parse and no function can answer:
    /// WITH (NOLOCK) is dropped, SELECT TOP n becomes LIMIT n, CONVERT(type, x[, style]) becomes
    /// a CAST, ISNULL becomes COALESCE, the bare date part of DATEADD, DATEDIFF and DATEPART
    /// becomes a string and [name] becomes a PostgreSQL name. A statement with any of these is
    /// T-SQL, and there a cast to an integer type truncates as in T-SQL instead of rounding.
    /// In every statement LIKE becomes ILIKE: SQL Server's usual collation compares without case.
    /// Everything else, string literals and comments included, is left as written, so PostgreSQL
    /// SQL comes out unchanged but for LIKE.
    /// </summary>
    public static class TsqlRewriter
    {
        enum Kind { Space, Comment, Word, Quoted, Bracketed, Text, Number, Parameter, Symbol }

        struct Token
        {
            public Kind Kind;
            public string Text;

            public bool Is(string word)
            {
                return (Kind == Kind.Word || Kind == Kind.Symbol) && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Words after which "[" opens a T-SQL name rather than an array subscript.
        /// </summary>
        static readonly HashSet<string> clauseWords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "SELECT", "DISTINCT", "FROM", "JOIN", "ON", "WHERE", "AND", "OR", "NOT", "BY", "AS", "INTO", "UPDATE",
            "TABLE", "SET", "IN", "EXISTS", "HAVING", "UNION", "ALL", "CASE", "WHEN", "THEN", "ELSE", "INSERT",
            "DELETE", "VALUES", "OUTER", "INNER", "LEFT", "RIGHT", "CROSS", "FULL", "IS", "LIKE", "BETWEEN"
        };

        /// <summary>
        /// Types that CONVERT's first argument may name; DATETIME is a domain of tsql-functions.sql.
        /// </summary>
        static readonly HashSet<string> convertTypes = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "DATE", "DATETIME", "INT", "INTEGER", "BIGINT", "SMALLINT", "FLOAT", "REAL", "DECIMAL", "NUMERIC",
            "VARCHAR", "CHAR"
        };

        static readonly HashSet<string> integerTypes = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "INT", "INTEGER", "BIGINT", "SMALLINT"
        };

        static readonly HashSet<string> dateTypes = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "DATE", "DATETIME" };

        static readonly HashSet<string> datePartFunctions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "DATEADD", "DATEDIFF", "DATEPART"
        };

        /// <summary>
        /// The statement as PostgreSQL reads it; isTsql tells whether any T-SQL form was found.
        /// </summary>
        public static string Rewrite(string sql, out bool isTsql)
        {
            isTsql = false;
            if (string.IsNullOrEmpty(sql))
                return sql;
            var tokens = Tokenize(sql);
            var rewriter = new Rewriting(tokens, false);
            var text = rewriter.Emit(0, tokens.Count);
            isTsql = rewriter.Changed;
            if (!isTsql)
                return text;
            return new Rewriting(tokens, true).Emit(0, tokens.Count);
        }

        class Rewriting
        {
            public readonly List<Token> Tokens;
            public bool Changed;
            readonly bool isTsql;

            public Rewriting(List<Token> tokens, bool isTsql)
            {
                Tokens = tokens;
                this.isTsql = isTsql;
            }

            public string Emit(int from, int to)
            {
                var sb = new StringBuilder();
                // LIMIT clauses waiting for the end of the query level that opened them, by depth.
                var limits = new Dictionary<int, string>();
                int depth = 0;
                for (int i = from; i < to; i++)
                {
                    var token = Tokens[i];
                    int end;
                    if (token.Kind == Kind.Word)
                    {
                        // Under NOLOCK, SQL Server may read rows that other transactions have not
                        // committed. With the hint dropped, PostgreSQL reads only committed rows,
                        // so a query here never sees another transaction's unfinished writes.
                        if (token.Is("WITH") && IsNoLock(i, to, out end))
                        {
                            sb.Append(' ');
                            i = end;
                            Changed = true;
                            continue;
                        }
                        string count;
                        if (token.Is("TOP") && IsSelectHead(i, from) && IsTop(i, to, out count, out end))
                        {
                            limits[depth] = count;
                            i = end;
                            Changed = true;
                            continue;
                        }
                        string call;
                        if (token.Is("CONVERT") && IsConvert(i, to, out call, out end))
                        {
                            sb.Append(call);
                            i = end;
                            Changed = true;
                            continue;
                        }
                        // In SQL Server, case sensitivity follows the column's collation. Here
                        // every LIKE, NOT LIKE included, ignores case, even against a column whose
                        // collation is case-sensitive.
                        if (token.Is("LIKE"))
                        {
                            sb.Append("ILIKE");
                            continue;
                        }
                        // In a statement with no other T-SQL form, isTsql is false and a cast is
                        // left as written. There PostgreSQL rounds CAST(2.7 AS INT) to 3, where
                        // SQL Server gives 2.
                        if (isTsql && token.Is("CAST") && IsIntegerCast(i, to, out call, out end))
                        {
                            sb.Append(call);
                            i = end;
                            continue;
                        }
                        // SQL Server's ISNULL returns the type of its first argument and cuts a
                        // longer second value to fit. COALESCE returns the type of higher
                        // precedence, so ISNULL(shortColumn, longText) can return more characters
                        // here than on SQL Server.
                        if (token.Is("ISNULL") && Next(i, to) >= 0 && Tokens[Next(i, to)].Is("("))
                        {
                            sb.Append("COALESCE");
                            Changed = true;
                            continue;
                        }
                        if (datePartFunctions.Contains(token.Text) && IsDatePartCall(i, to, out end))
                        {
                            int part = Next(Next(i, to), to);
                            sb.Append(token.Text).Append("('").Append(Tokens[part].Text.ToLowerInvariant()).Append('\'');
                            i = part;
                            Changed = true;
                            continue;
                        }
                    }
                    else if (token.Kind == Kind.Bracketed)
                    {
                        var name = token.Text.Substring(1, token.Text.Length - 2);
                        // A plain name is left unquoted, and PostgreSQL folds it to lower case. A
                        // quoted name keeps its case, and PostgreSQL then matches it with case, so
                        // [Order Date] and [order date] name different columns here but can name
                        // the same column on SQL Server.
                        sb.Append(IsPlainName(name) ? name : "\"" + name.Replace("\"", "\"\"") + "\"");
                        Changed = true;
                        continue;
                    }
                    else if (token.Is("("))
                        depth++;
                    else if (token.Is(")") || token.Is(";"))
                    {
                        string limit;
                        if (limits.TryGetValue(depth, out limit))
                        {
                            sb.Append(" LIMIT ").Append(limit).Append(' ');
                            limits.Remove(depth);
                        }
                        if (token.Is(")"))
                            depth--;
                    }
                    sb.Append(token.Text);
                }
                string last;
                if (limits.TryGetValue(depth, out last))
                    sb.Append(" LIMIT ").Append(last);
                return sb.ToString();
            }

            /// <summary>
            /// Index of the next token after i that is not space or comment, or -1.
            /// </summary>
            int Next(int i, int to)
            {
                for (int j = i + 1; j < to; j++)
                    if (Tokens[j].Kind != Kind.Space && Tokens[j].Kind != Kind.Comment)
                        return j;
                return -1;
            }

            int Previous(int i, int from)
            {
                for (int j = i - 1; j >= from; j--)
                    if (Tokens[j].Kind != Kind.Space && Tokens[j].Kind != Kind.Comment)
                        return j;
                return -1;
            }

            /// <summary>
            /// Index of the ")" that closes the "(" at open, or -1.
            /// </summary>
            int Close(int open, int to)
            {
                int depth = 0;
                for (int j = open; j < to; j++)
                {
                    if (Tokens[j].Is("("))
                        depth++;
                    else if (Tokens[j].Is(")") && --depth == 0)
                        return j;
                }
                return -1;
            }

            bool IsNoLock(int i, int to, out int end)
            {
                end = -1;
                int open = Next(i, to);
                if (open < 0 || !Tokens[open].Is("("))
                    return false;
                int hint = Next(open, to);
                if (hint < 0 || !Tokens[hint].Is("NOLOCK"))
                    return false;
                end = Next(hint, to);
                return end >= 0 && Tokens[end].Is(")");
            }

            bool IsSelectHead(int i, int from)
            {
                int previous = Previous(i, from);
                if (previous < 0)
                    return false;
                if (Tokens[previous].Is("DISTINCT") || Tokens[previous].Is("ALL"))
                    previous = Previous(previous, from);
                return previous >= 0 && Tokens[previous].Is("SELECT");
            }

            /// <summary>
            /// TOP n or TOP (n); count is the row count as written.
            /// </summary>
            bool IsTop(int i, int to, out string count, out int end)
            {
                count = null;
                end = Next(i, to);
                if (end < 0)
                    return false;
                if (Tokens[end].Kind == Kind.Number || Tokens[end].Kind == Kind.Parameter)
                {
                    count = Tokens[end].Text;
                    return true;
                }
                if (!Tokens[end].Is("("))
                    return false;
                int close = Close(end, to);
                if (close < 0)
                    return false;
                count = "(" + Emit(end + 1, close) + ")";
                end = close;
                return true;
            }

            /// <summary>
            /// CONVERT(type, x) becomes CAST(x AS type). With a style, the date types read text
            /// through tsql_datetime(x, style).
            /// </summary>
            bool IsConvert(int i, int to, out string call, out int end)
            {
                call = null;
                end = -1;
                int open = Next(i, to);
                if (open < 0 || !Tokens[open].Is("("))
                    return false;
                end = Close(open, to);
                int type = Next(open, to);
                if (end < 0 || type < 0 || Tokens[type].Kind != Kind.Word || !convertTypes.Contains(Tokens[type].Text))
                    return false;
                int comma = Next(type, to);
                int typeEnd = comma;
                if (comma >= 0 && Tokens[comma].Is("("))
                {
                    comma = Next(Close(comma, to), to);
                }
                if (comma < 0 || !Tokens[comma].Is(","))
                    return false;
                var typeText = Emit(type, typeEnd) + (comma != typeEnd ? Emit(typeEnd, comma) : "");
                var arguments = Arguments(comma + 1, end);
                var value = Emit(arguments[0].Key, arguments[0].Value).Trim();
                if (arguments.Count == 1)
                {
                    if (integerTypes.Contains(Tokens[type].Text))
                        value = "tsql_truncate(" + value + ")";
                    // With no length, VARCHAR here is unbounded and CHAR is one character, so
                    // CONVERT(CHAR, 'abc') gives 'a'. SQL Server gives both types 30 characters in
                    // CONVERT and CAST, so there it keeps 'abc' but cuts longer text.
                    call = "CAST(" + value + " AS " + typeText.Trim() + ")";
                    return true;
                }
                if (arguments.Count != 2 || !dateTypes.Contains(Tokens[type].Text))
                    return false;
                var style = Emit(arguments[1].Key, arguments[1].Value).Trim();
                call = "CAST(tsql_datetime(" + value + ", " + style + ") AS " + typeText.Trim() + ")";
                return true;
            }

            /// <summary>
            /// CAST(x AS INT) and the other integer types become CAST(tsql_truncate(x) AS type).
            /// </summary>
            bool IsIntegerCast(int i, int to, out string call, out int end)
            {
                call = null;
                end = -1;
                int open = Next(i, to);
                if (open < 0 || !Tokens[open].Is("("))
                    return false;
                end = Close(open, to);
                if (end < 0)
                    return false;
                int depth = 0, asWord = -1;
                for (int j = open + 1; j < end; j++)
                {
                    if (Tokens[j].Is("("))
                        depth++;
                    else if (Tokens[j].Is(")"))
                        depth--;
                    else if (depth == 0 && Tokens[j].Is("AS"))
                        asWord = j;
                }
                if (asWord < 0)
                    return false;
                int type = Next(asWord, end);
                if (type < 0 || !integerTypes.Contains(Tokens[type].Text) || Next(type, end) >= 0)
                    return false;
                call = "CAST(tsql_truncate(" + Emit(open + 1, asWord).Trim() + ") AS " + Tokens[type].Text + ")";
                return true;
            }

            /// <summary>
            /// The ranges of the comma-separated arguments between from and to.
            /// </summary>
            List<KeyValuePair<int, int>> Arguments(int from, int to)
            {
                var arguments = new List<KeyValuePair<int, int>>();
                int depth = 0, start = from;
                for (int j = from; j < to; j++)
                {
                    if (Tokens[j].Is("("))
                        depth++;
                    else if (Tokens[j].Is(")"))
                        depth--;
                    else if (depth == 0 && Tokens[j].Is(","))
                    {
                        arguments.Add(new KeyValuePair<int, int>(start, j));
                        start = j + 1;
                    }
                }
                arguments.Add(new KeyValuePair<int, int>(start, to));
                return arguments;
            }

            /// <summary>
            /// DATEADD(part, ...) and the like with part as a bare word.
            /// </summary>
            bool IsDatePartCall(int i, int to, out int end)
            {
                end = -1;
                int open = Next(i, to);
                if (open < 0 || !Tokens[open].Is("("))
                    return false;
                int part = Next(open, to);
                if (part < 0 || Tokens[part].Kind != Kind.Word)
                    return false;
                end = Next(part, to);
                return end >= 0 && Tokens[end].Is(",");
            }
        }

        static bool IsPlainName(string name)
        {
            if (name.Length == 0 || !(char.IsLetter(name[0]) || name[0] == '_'))
                return false;
            foreach (var c in name)
                if (!(char.IsLetterOrDigit(c) || c == '_'))
                    return false;
            return true;
        }

        static List<Token> Tokenize(string sql)
        {
            var tokens = new List<Token>();
            int i = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                int start = i;
                Kind kind;
                if (char.IsWhiteSpace(c))
                {
                    while (i < sql.Length && char.IsWhiteSpace(sql[i]))
                        i++;
                    kind = Kind.Space;
                }
                else if (c == '-' && At(sql, i + 1) == '-')
                {
                    while (i < sql.Length && sql[i] != '\n')
                        i++;
                    kind = Kind.Comment;
                }
                else if (c == '/' && At(sql, i + 1) == '*')
                {
                    int close = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = close < 0 ? sql.Length : close + 2;
                    kind = Kind.Comment;
                }
                else if (c == '\'' || c == '"')
                {
                    // A doubled quote inside stands for one.
                    i++;
                    while (i < sql.Length && !(sql[i] == c && At(sql, i + 1) != c))
                        i += sql[i] == c ? 2 : 1;
                    i = Math.Min(i + 1, sql.Length);
                    kind = c == '\'' ? Kind.Text : Kind.Quoted;
                }
                else if (c == '[' && OpensName(tokens) && sql.IndexOf(']', i) > i + 1)
                {
                    i = sql.IndexOf(']', i) + 1;
                    kind = Kind.Bracketed;
                }
                else if (char.IsLetter(c) || c == '_')
                {
                    while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '$'))
                        i++;
                    kind = Kind.Word;
                }
                else if (char.IsDigit(c))
                {
                    while (i < sql.Length && (char.IsDigit(sql[i]) || sql[i] == '.'))
                        i++;
                    kind = Kind.Number;
                }
                else if ((c == ':' || c == '@') && (char.IsLetter(At(sql, i + 1)) || At(sql, i + 1) == '_'))
                {
                    i++;
                    while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_'))
                        i++;
                    kind = Kind.Parameter;
                }
                else if (c == ':' && At(sql, i + 1) == ':')
                {
                    i += 2;
                    kind = Kind.Symbol;
                }
                else
                {
                    i++;
                    kind = Kind.Symbol;
                }
                tokens.Add(new Token { Kind = kind, Text = sql.Substring(start, i - start) });
            }
            return tokens;
        }

        static char At(string sql, int i)
        {
            return i < sql.Length ? sql[i] : '\0';
        }

        /// <summary>
        /// "[" opens a T-SQL name unless it follows a value (a name, ")" or "]"), where PostgreSQL
        /// reads it as a subscript. The ")" of TOP (n) is no value, and a space after ")" makes
        /// what follows an alias, as in "(SELECT ...) [x]".
        /// </summary>
        static bool OpensName(List<Token> tokens)
        {
            int j = PreviousSignificant(tokens, tokens.Count);
            if (j < 0)
                return true;
            var token = tokens[j];
            if (token.Kind == Kind.Word)
                return clauseWords.Contains(token.Text);
            if (token.Is(")") && tokens[tokens.Count - 1].Kind == Kind.Space)
                return true;
            if (token.Is(")"))
            {
                int depth = 0;
                for (; j >= 0; j--)
                {
                    if (tokens[j].Is(")"))
                        depth++;
                    else if (tokens[j].Is("(") && --depth == 0)
                        break;
                }
                int before = PreviousSignificant(tokens, j);
                return before >= 0 && tokens[before].Is("TOP");
            }
            return !(token.Kind == Kind.Quoted || token.Kind == Kind.Bracketed || token.Is("]"));
        }

        static int PreviousSignificant(List<Token> tokens, int i)
        {
            for (int j = i - 1; j >= 0; j--)
                if (tokens[j].Kind != Kind.Space && tokens[j].Kind != Kind.Comment)
                    return j;
            return -1;
        }
    }
}
