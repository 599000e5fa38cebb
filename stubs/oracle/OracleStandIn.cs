// Stand-in for an Oracle server: no Oracle can be had on these machines, so PostgreSQL (with the
// orafce extension and oracle.sql beside this file) runs the library's Oracle SQL instead. This
// factory hands out Npgsql's connection and a command that rewrites, before PostgreSQL sees it,
// only the Oracle syntax PostgreSQL lacks, and sends an empty string as NULL as Oracle stores it.
using System;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Npgsql;

namespace Stubs
{
    public sealed class OracleStandIn : DbProviderFactory
    {
        public static readonly OracleStandIn Instance = new OracleStandIn();

        public override DbConnection CreateConnection() => new NpgsqlConnection();

        public override DbCommand CreateCommand() => new OracleCommand();

        public override DbParameter CreateParameter() => new NpgsqlParameter();
    }

    public class OracleCommand : NpgsqlCommand
    {
        static readonly Regex Sysdate = new Regex(@"\bsysdate\b(?!\s*\()", RegexOptions.IgnoreCase);
        static readonly Regex Minus = new Regex(@"\bminus\b", RegexOptions.IgnoreCase);
        static readonly Regex DeleteWithoutFrom = new Regex(@"^\s*delete\s+(?!from\b)", RegexOptions.IgnoreCase);
        static readonly Regex OuterJoin = new Regex(@"(\w+\.\w+)\s*=\s*(\w+)\.(\w+)\s*\(\+\)");

        public override string CommandText
        {
            get => base.CommandText;
            set => base.CommandText = value == null ? null : Rewrite(value);
        }

        public override int ExecuteNonQuery()
        {
            EmptyStringsAsNull();
            return base.ExecuteNonQuery();
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            EmptyStringsAsNull();
            return base.ExecuteDbDataReader(behavior);
        }

        void EmptyStringsAsNull()
        {
            foreach (NpgsqlParameter parameter in Parameters)
                if ("".Equals(parameter.Value))
                    parameter.Value = DBNull.Value;
        }

        public static string Rewrite(string sql)
        {
            sql = Sysdate.Replace(sql, "sysdate()");
            sql = Minus.Replace(sql, "except");
            sql = DeleteWithoutFrom.Replace(sql, "delete from ");
            return RewriteOuterJoin(sql);
        }

        /// <summary>
        /// "from x a, y b where a.c = b.d(+)" becomes "from x a left join y b on a.c = b.d where
        /// true": the side marked (+) may have no row. Covers one such condition between the two
        /// items of the outermost from list.
        /// </summary>
        static string RewriteOuterJoin(string sql)
        {
            Match join = OuterJoin.Match(sql);
            if (!join.Success)
                return sql;
            string optional = join.Groups[2].Value;
            string condition = join.Groups[1].Value + " = " + optional + "." + join.Groups[3].Value;
            sql = sql.Substring(0, join.Index) + "true" + sql.Substring(join.Index + join.Length);

            int from = TopLevel(sql, @"\bfrom\b", 0);
            int where = TopLevel(sql, @"\bwhere\b", from);
            int comma = TopLevel(sql, ",", from);
            string first = sql.Substring(from + 4, comma - from - 4);
            string second = sql.Substring(comma + 1, where - comma - 1);
            string kind = Regex.Match(first, @"(\w+)\s*$").Groups[1].Value == optional ? " right join " : " left join ";
            return sql.Substring(0, from + 4) + first + kind + second + " on " + condition + " " + sql.Substring(where);
        }

        /// <summary>
        /// Index of the first match of pattern at or after start that lies outside parentheses and
        /// quotes.
        /// </summary>
        static int TopLevel(string sql, string pattern, int start)
        {
            Regex regex = new Regex(pattern, RegexOptions.IgnoreCase);
            int depth = 0;
            bool quoted = false;
            for (int i = start; i < sql.Length; i++)
            {
                char c = sql[i];
                if (c == '\'')
                    quoted = !quoted;
                else if (!quoted && c == '(')
                    depth++;
                else if (!quoted && c == ')')
                    depth--;
                else if (!quoted && depth == 0)
                {
                    Match match = regex.Match(sql, i);
                    if (match.Success && match.Index == i)
                        return i;
                }
            }
            throw new InvalidOperationException("no top-level " + pattern + " in: " + sql);
        }
    }
}
