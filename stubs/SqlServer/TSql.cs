// 代替 SQL Server（stands in for SQL Server）：把 T-SQL 批拆成语句并改写成 SQLite 能执行的形式。
// 只改写网站代码、LINQ to SQL 和建库脚本里实际出现的写法。
using System.Text;
using System.Text.RegularExpressions;

static class TSql
{
    const RegexOptions I = RegexOptions.IgnoreCase;

    // 一个 T-SQL 批 -> 若干条 SQLite 语句（SET/USE/CREATE DATABASE 之类的会话语句不执行）
    public static List<string> Statements(string batch)
    {
        var literals = new List<string>();
        string masked = Mask(batch, literals);
        var list = new List<string>();
        foreach (string part in Split(masked))
        {
            string s = Translate(part.Trim());
            if (s != "")
                list.Add(Regex.Replace(s, "\u0001(\\d+)\u0002", m => literals[int.Parse(m.Groups[1].Value)]));
        }
        return list;
    }

    // 字符串常量换成占位符 \u0001n\u0002，注释去掉；以后的改写就不会碰到常量里的内容
    static string Mask(string sql, List<string> literals)
    {
        var sb = new StringBuilder();
        for (int i = 0; i < sql.Length; i++)
        {
            char c = sql[i];
            char next = i + 1 < sql.Length ? sql[i + 1] : '\0';
            if (c == '\'')
            {
                int j = i + 1;
                while (j < sql.Length && (sql[j] != '\'' || (j + 1 < sql.Length && sql[j + 1] == '\'')))
                    j += sql[j] == '\'' ? 2 : 1;
                literals.Add(sql.Substring(i, Math.Min(j + 1, sql.Length) - i));
                sb.Append('\u0001').Append(literals.Count - 1).Append('\u0002');
                i = j;
            }
            else if (c == '-' && next == '-')
            {
                while (i < sql.Length && sql[i] != '\n') i++;
                sb.Append('\n');
            }
            else if (c == '/' && next == '*')
            {
                int end = sql.IndexOf("*/", i + 2);
                i = end < 0 ? sql.Length : end + 1;
                sb.Append(' ');
            }
            else sb.Append(c);
        }
        return sb.ToString();
    }

    // 按分号拆；没有分号时，行首的 SELECT/INSERT/UPDATE/DELETE/CREATE 也开始一条新语句
    // （LINQ 的 INSERT 后面换行跟 SELECT CONVERT(Int,SCOPE_IDENTITY())，脚本里的 INSERT 一行一条）
    static List<string> Split(string sql)
    {
        var parts = new List<string>();
        int depth = 0, start = 0;
        for (int i = 0; i < sql.Length; i++)
        {
            char c = sql[i];
            if (c == '(') depth++;
            else if (c == ')') depth--;
            else if (c == ';' && depth == 0)
            {
                parts.Add(sql.Substring(start, i - start));
                start = i + 1;
            }
            else if (c == '\n' && depth == 0)
            {
                string cur = sql.Substring(start, i - start).Trim();
                Match next = Regex.Match(sql.Substring(i + 1), @"^\s*(select|insert|update|delete|create)\b", I);
                if (cur == "" || !next.Success) continue;
                string nextWord = next.Groups[1].Value.ToLowerInvariant();
                string lastWord = Regex.Match(cur, @"(\w+)\W*$").Groups[1].Value.ToLowerInvariant();
                if (lastWord == "union" || lastWord == "all" || lastWord == "as" || lastWord == "except" || lastWord == "intersect")
                    continue;
                if (nextWord == "select" && Regex.IsMatch(cur, @"^insert\b", I) && !Regex.IsMatch(cur, @"\bvalues\b", I))
                    continue; // INSERT INTO t SELECT ...
                parts.Add(sql.Substring(start, i - start));
                start = i + 1;
            }
        }
        parts.Add(sql.Substring(start));
        return parts;
    }

    static string Translate(string s)
    {
        if (s == "" || Regex.IsMatch(s, @"^(set|use)\b|^create\s+database\b", I)) return "";
        s = Regex.Replace(s, @"(\[dbo\]|\bdbo)\s*\.\s*", "", I);
        s = Regex.Replace(s, @"(?<![\w@#$])N(?=\u0001)", "", I);             // N'...'
        s = Regex.Replace(s, @"\(\s*max\s*\)", "", I);                       // nvarchar(max) -> nvarchar
        s = Regex.Replace(s, @"\bscope_identity\s*\(\s*\)|@@identity", "last_insert_rowid()", I);
        s = Regex.Replace(s, @"@\w+", m => m.Value.ToLowerInvariant());      // 参数名不分大小写
        s = Convert(s);
        s = Top(s);
        if (Regex.IsMatch(s, @"^create\s+table\b", I)) s = CreateTable(s);
        return s;
    }

    // CONVERT(type, expr[, style]) -> CAST(expr AS type)，从最后一个开始，嵌套的先处理
    static string Convert(string s)
    {
        MatchCollection ms = Regex.Matches(s, @"\bconvert\s*\(", I);
        for (int k = ms.Count - 1; k >= 0; k--)
        {
            int open = ms[k].Index + ms[k].Length - 1, depth = 0;
            var commas = new List<int>();
            int close = open;
            for (int i = open; i < s.Length; i++)
            {
                if (s[i] == '(') depth++;
                else if (s[i] == ')' && --depth == 0) { close = i; break; }
                else if (s[i] == ',' && depth == 1) commas.Add(i);
            }
            if (close == open || commas.Count == 0) continue;
            string type = s.Substring(open + 1, commas[0] - open - 1).Trim();
            // A third style argument is dropped, so CONVERT with a style becomes a plain CAST and
            // none of SQL Server's style-based formatting applies.
            int exprEnd = commas.Count > 1 ? commas[1] : close;
            string expr = s.Substring(commas[0] + 1, exprEnd - commas[0] - 1).Trim();
            s = s.Substring(0, ms[k].Index) + "CAST(" + expr + " AS " + type + ")" + s.Substring(close + 1);
        }
        return s;
    }

    // SELECT [DISTINCT] TOP n / TOP (n) / TOP (@p) ... -> SELECT ... LIMIT n（LIMIT 放在这条 SELECT 所在括号层的末尾）
    static string Top(string s)
    {
        var re = new Regex(@"\bselect\s+(distinct\s+)?(top\s*(?:\(\s*([^)]*?)\s*\)|(\d+))(\s+percent)?\s*)", I);
        while (true)
        {
            MatchCollection ms = re.Matches(s);
            if (ms.Count == 0) return s;
            Match m = ms[ms.Count - 1];
            Group top = m.Groups[2];
            string n = m.Groups[3].Success ? m.Groups[3].Value : m.Groups[4].Value;
            s = s.Substring(0, top.Index) + s.Substring(top.Index + top.Length);
            // Any TOP n PERCENT is removed with no LIMIT, so all rows come back, whereas SQL
            // Server returns only that percentage.
            if (m.Groups[5].Success) continue; // TOP 100 PERCENT：不限制
            int end = s.Length, depth = 0;
            for (int i = top.Index; i < s.Length; i++)
            {
                if (s[i] == '(') depth++;
                else if (s[i] == ')' && depth-- == 0) { end = i; break; }
            }
            s = s.Substring(0, end).TrimEnd() + " LIMIT " + n + s.Substring(end);
        }
    }

    // 建表：int IDENTITY(1,1) PRIMARY KEY -> INTEGER PRIMARY KEY AUTOINCREMENT；
    // decimal(p,s) 记成类型名 decimal_p_s（SQLite 读回声明类型时会丢掉括号，结果集要用精度和小数位）；
    // 文本列按 SQL Server 默认排序规则不分大小写比较：COLLATE NOCASE
    static string CreateTable(string s)
    {
        // Identity seed and increment are ignored, so IDENTITY(100,5) still numbers from 1 by 1,
        // and only int identity columns are rewritten, not bigint ones.
        s = Regex.Replace(s, @"\[?\bint\]?\s+identity\s*\(\s*\d+\s*,\s*\d+\s*\)(\s+not\s+null)?(\s+primary\s+key(\s+(non)?clustered)?)?",
            "INTEGER PRIMARY KEY AUTOINCREMENT", I);
        s = Regex.Replace(s, @"\[?\b(decimal|numeric)\]?\s*\(\s*(\d+)\s*(?:,\s*(\d+)\s*)?\)",
            m => m.Groups[1].Value + "_" + m.Groups[2].Value + "_" + (m.Groups[3].Success ? m.Groups[3].Value : "0"), I);
        // NOCASE folds only ASCII letters, so the case of non-ASCII letters and full- versus
        // half-width forms still count, unlike the case- and width-insensitive Chinese_PRC_CI_AS.
        s = Regex.Replace(s, @"(?<=[\]\w]\s+)\[?\b(n?varchar|n?char|n?text)\b\]?(\s*\(\s*\d+\s*\))?", "$0 COLLATE NOCASE", I);
        return s;
    }
}
