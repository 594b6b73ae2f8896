/*
 * 全站公用方法：随机码、模板文件读写、去除 HTML；
 * tb 用户数据（密码校验、余额/发布点/积分、流水记录、VIP、城市名、发送邮件），
 * CleanString 输入清理，SystemXuKe IP 来源城市，RenWuAuto 超时任务自动处理。
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

/// <summary>
/// Static helpers grouped by nested class; none holds state between calls, and each database call
/// opens and closes its own connection.
/// </summary>
public class GlobalDB
{
    /// <summary>
    /// 指定长度的随机字母数字串（邮件验证码等）。
    /// </summary>
    public static string GenerateRandomNumber(int length)
    {
        // 62 characters, so b % 62 maps byte values 0–247 evenly four times each and 248–255 onto
        // '0'–'7', which therefore come up 5 times in 256 rather than 4.
        const string chars = "0123456789abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";
        byte[] bytes = new byte[length];
        using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
        {
            // Bytes come from the cryptographic generator; a length of 0 gives an empty string.
            rng.GetBytes(bytes);
        }
        StringBuilder sb = new StringBuilder(length);
        foreach (byte b in bytes)
        {
            sb.Append(chars[b % chars.Length]);
        }
        return sb.ToString();
    }

    /// <summary>
    /// 读取站内文件（UTF-8），路径如 "/HtmlTemplate/Header.htm"。
    /// </summary>
    public static string GetFileHtml(string virtualPath)
    {
        // MapPath turns the site path into a disk path; a missing file makes ReadAllText throw,
        // and callers such as ReSendRegMail do not catch it.
        return File.ReadAllText(HttpContext.Current.Server.MapPath(virtualPath), Encoding.UTF8);
    }

    /// <summary>
    /// 以 UTF-8 写入文件，目录不存在时先建立。
    /// </summary>
    public static void WriteFile(string content, string physicalFolder, string fileName)
    {
        // CreateDirectory does nothing when the folder exists, and WriteAllText replaces any
        // existing file.
        Directory.CreateDirectory(physicalFolder);
        File.WriteAllText(Path.Combine(physicalFolder, fileName), content, Encoding.UTF8);
    }

    /// <summary>
    /// 去掉 HTML 标签和实体字符，只留文字。
    /// </summary>
    public static string NoHTML(string html)
    {
        // Tags go first, then entities are deleted rather than decoded: "<b>a&amp;b</b>" becomes
        // "a&amp;b" and then "ab".
        html = Regex.Replace(html, "<[^>]*>", "");
        return Regex.Replace(html, "&(#[0-9]+|[a-zA-Z]+);", "");
    }

    /// <summary>
    /// Member data through plain ADO.NET, except WriteLog, which uses DBClassesDataContext.
    /// </summary>
    public class tb
    {
        public static string SqlConnString
        {
            // Read from configuration on each access; the same DBConnectionString entry feeds
            // DBClassesDataContext's default constructor.
            get { return ConfigurationManager.ConnectionStrings["DBConnectionString"].ConnectionString; }
        }

        /// <summary>
        /// 32 位大写十六进制 MD5（UTF-8），所有密码和安全码都以此保存。
        /// </summary>
        public static string Get_MD5(string text)
        {
            // MD5 gives 16 bytes, and "X2" writes each as two uppercase hex digits, hence 32
            // characters.
            StringBuilder sb = new StringBuilder(32);
            using (MD5 md5 = MD5.Create())
            {
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(text)))
                {
                    sb.Append(b.ToString("X2"));
                }
            }
            return sb.ToString();
        }

        // 执行带 @LoginID 及其它参数的查询，返回第一行第一列（无行时为 null）
        private static object GetScalar(string sql, string loginID, string name, object value)
        {
            using (SqlConnection conn = new SqlConnection(SqlConnString))
            {
                SqlCommand cmd = new SqlCommand(sql, conn);
                cmd.Parameters.AddWithValue("@LoginID", loginID);
                if (name != null)
                {
                    cmd.Parameters.AddWithValue(name, value);
                }
                conn.Open();
                object rs = cmd.ExecuteScalar();
                return rs == DBNull.Value ? null : rs;
            }
        }

        private static void Execute(string sql, string loginID, object add, object del)
        {
            using (SqlConnection conn = new SqlConnection(SqlConnString))
            {
                SqlCommand cmd = new SqlCommand(sql, conn);
                cmd.Parameters.AddWithValue("@Add", add);
                cmd.Parameters.AddWithValue("@Del", del);
                cmd.Parameters.AddWithValue("@LoginID", loginID);
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 账号存在返回 1，否则 0。
        /// </summary>
        public static int CheckLoginID(string loginID)
        {
            int num = Convert.ToInt32(GetScalar("select count(*) from xx_user where loginid=@LoginID", loginID, null, null));
            // count(*) is never NULL, so num is the number of matching rows; any count above zero
            // gives 1.
            return num > 0 ? 1 : 0;
        }

        /// <summary>
        /// 登录密码正确返回 1，否则 0。
        /// </summary>
        public static int CheckUserLogin(string loginID, string pass)
        {
            // The entered password is hashed first, so only its MD5 form is sent to the database.
            int num = Convert.ToInt32(GetScalar("select count(*) from xx_user where loginid=@LoginID and userpass=@Pass", loginID, "@Pass", Get_MD5(pass)));
            return num > 0 ? 1 : 0;
        }

        /// <summary>
        /// 安全码正确返回 1，否则 0。
        /// </summary>
        public static int CheckUserAnQuanMa(string loginID, string anQuanMa)
        {
            // Same check as CheckUserLogin, against AnQuanPass.
            int num = Convert.ToInt32(GetScalar("select count(*) from xx_user where loginid=@LoginID and anquanpass=@Pass", loginID, "@Pass", Get_MD5(anQuanMa)));
            return num > 0 ? 1 : 0;
        }

        public static string GetUserEmail(string loginID)
        {
            // An unknown member or a NULL email gives an empty string, which ReSendRegMail treats
            // as no address.
            return Convert.ToString(GetScalar("select email from xx_user where loginid=@LoginID", loginID, null, null));
        }

        public static int GetUserEmailCheck(string loginID)
        {
            return Convert.ToInt32(GetScalar("select emailcheck from xx_user where loginid=@LoginID", loginID, null, null));
        }

        public static decimal GetUserMoney(string loginID)
        {
            // Like the neighbouring getters, an unknown member or NULL value gives 0 instead of an
            // error.
            return Convert.ToDecimal(GetScalar("select money from xx_user where loginid=@LoginID", loginID, null, null));
        }

        public static decimal GetUserFBD(string loginID)
        {
            return Convert.ToDecimal(GetScalar("select fbd from xx_user where loginid=@LoginID", loginID, null, null));
        }

        public static int GetUserJiFen(string loginID)
        {
            return Convert.ToInt32(GetScalar("select jifen from xx_user where loginid=@LoginID", loginID, null, null));
        }

        /// <summary>
        /// 余额 = 余额 + add - del。
        /// </summary>
        public static void WriteUserMoney(string loginID, decimal add, decimal del)
        {
            // Add and subtract happen in one UPDATE inside the database, so two requests changing
            // the same balance at once both take effect. Example: money 10, add 5, del 2 gives 13.
            Execute("update xx_user set money=money+@Add-@Del where loginid=@LoginID", loginID, add, del);
        }

        public static void WriteUserFBD(string loginID, decimal add, decimal del)
        {
            Execute("update xx_user set fbd=fbd+@Add-@Del where loginid=@LoginID", loginID, add, del);
        }

        public static void WriteUserJiFen(string loginID, int add, int del)
        {
            // Same pattern for points, with int amounts.
            Execute("update xx_user set jifen=jifen+@Add-@Del where loginid=@LoginID", loginID, add, del);
        }

        /// <summary>
        /// 写一条流水记录。
        /// </summary>
        public static void WriteLog(string loginID, int renWuCode, string kind, string info, decimal moneyAdd, decimal moneyDel, decimal fbdAdd, decimal fbdDel, int jiFenAdd, int jiFenDel)
        {
            // Uses its own context and commits at once, separate from the balance updates callers
            // run next to it.
            using (DBClassesDataContext db = new DBClassesDataContext())
            {
                xx_Log log = new xx_Log();
                log.LoginID = loginID;
                log.RenWuCode = renWuCode;
                log.LogKind = kind;
                log.LogInfo = info;
                log.MoneyAdd = moneyAdd;
                log.MoneyDel = moneyDel;
                log.FBDAdd = fbdAdd;
                log.FBDDel = fbdDel;
                log.JiFenAdd = jiFenAdd;
                log.JiFenDel = jiFenDel;
                log.InDate = DateTime.Now;
                db.xx_Log.InsertOnSubmit(log);
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// 统计语句的第一个值。
        /// </summary>
        public static int GetSqlCount(string sql)
        {
            // The SQL text runs as given with no parameters, so callers build it themselves; no
            // result row gives 0.
            using (SqlConnection conn = new SqlConnection(SqlConnString))
            {
                SqlCommand cmd = new SqlCommand(sql, conn);
                conn.Open();
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
        }

        /// <summary>
        /// VIP 未到期返回 "1"，否则 "0"。
        /// </summary>
        public static string GetUserVip(string loginID)
        {
            // EndDate must be strictly later than now, so a VIP that ends this instant already
            // reads "0"; any one current row is enough.
            int num = Convert.ToInt32(GetScalar("select count(*) from xx_uservip where loginid=@LoginID and enddate>@Now", loginID, "@Now", DateTime.Now));
            return num > 0 ? "1" : "0";
        }

        /// <summary>
        /// VIP 到期时间；没有 VIP 记录时为当前时间。
        /// </summary>
        public static DateTime GetUserVipEndDate(string loginID)
        {
            // Takes the latest EndDate even if it is in the past; with no row it returns now.
            object rs = GetScalar("select top 1 enddate from xx_uservip where loginid=@LoginID order by enddate desc", loginID, null, null);
            return rs == null ? DateTime.Now : Convert.ToDateTime(rs);
        }

        /// <summary>
        /// 按淘宝信用等级显示积分图标：4-250 心，251-10000 钻，10001 以上皇冠，每级 1-5 个。
        /// </summary>
        public static string GetUserJiFenDenJiHtml(string loginID)
        {
            int jiFen = GetUserJiFen(loginID);
            // level counts thresholds at or below jiFen, 0 to 15. Example: 300 passes 4, 11, 41,
            // 91, 151 and 251, so level 6, kind (6-1)/5 = 1 (钻) and num (6-1)%5+1 = 1: one
            // diamond. 250 gives level 5: five hearts.
            int[] bands = { 4, 11, 41, 91, 151, 251, 501, 1001, 2001, 5001, 10001, 20001, 50001, 100001, 200001 };
            int level = 0;
            foreach (int b in bands)
            {
                if (jiFen >= b) level++;
            }
            // Below 4 points, including negatives, nothing is shown.
            if (level == 0)
            {
                return "";
            }
            string[] files = { "xin", "zuan", "guan" };
            string[] names = { "心", "钻", "皇冠" };
            int kind = (level - 1) / 5;
            int num = (level - 1) % 5 + 1;
            string title = num.ToString() + names[kind];
            string html = "";
            for (int i = 0; i < num; i++)
            {
                // All three images sit in /images/xin/; the title, such as "5心", is both alt text
                // and tooltip.
                html += "<img src='/images/xin/" + files[kind] + ".gif' alt='" + title + "' title='" + title + "' />";
            }
            return html;
        }

        public static string GetCityName(string code)
        {
            using (SqlConnection conn = new SqlConnection(SqlConnString))
            {
                SqlCommand cmd = new SqlCommand("select name from xx_city where code=@Code", conn);
                cmd.Parameters.AddWithValue("@Code", code);
                conn.Open();
                // No matching code gives an empty string.
                return Convert.ToString(cmd.ExecuteScalar());
            }
        }

        /// <summary>
        /// 把最新的邮件验证码用 RegMail.htm 模板发到会员邮箱，成功返回 true。
        /// </summary>
        public static bool ReSendRegMail(string loginID)
        {
            string email = GetUserEmail(loginID);
            // The newest code is the one in the row with the highest MailCheckID.
            string code = Convert.ToString(GetScalar("select top 1 mailcheckcode from xx_usermailcheck where loginid=@LoginID order by mailcheckid desc", loginID, null, null));
            // Either missing value stops here with false before any template is read or mail sent.
            if (email == "" || code == "")
            {
                return false;
            }
            string webHttp = XmlClass.GetSystemSet("WebHttp");
            // A value ending in '/' loses that one character before it goes into the template.
            webHttp = webHttp.EndsWith("/") ? webHttp.Substring(0, webHttp.Length - 1) : webHttp;
            string html = GetFileHtml("/HtmlTemplate/mail/RegMail.htm");
            // Each placeholder is replaced everywhere it occurs; the login ID and code go in as
            // they are.
            html = html.Replace("<$LoginID$>", loginID);
            html = html.Replace("<$UserCheck$>", code);
            html = html.Replace("<$WebTitle$>", XmlClass.GetSystemSet("WebTitle"));
            html = html.Replace("<$WebHttp$>", webHttp);
            return SendMail(email, XmlClass.GetSystemSet("WebTitle") + " - 注册邮件验证", html);
        }

        /// <summary>
        /// 发送重置安全码邮件，成功返回 true。
        /// </summary>
        public static bool SendAnQuanMaCheckMail(string email, string html)
        {
            // html is sent as given; the caller builds it.
            return SendMail(email, XmlClass.GetSystemSet("WebTitle") + " - 重置安全码", html);
        }

        // 用系统设置中的注册邮件账号发送 HTML 邮件（UTF-8，端口 25）
        private static bool SendMail(string email, string subject, string html)
        {
            // Any failure, such as a bad address or an SMTP error, is caught and reported only as
            // false.
            try
            {
                string name = XmlClass.GetSystemSet("UserRegSendMail1Name");
                // The setting UserRegSendMail1Name is both the sender address and the SMTP user
                // name.
                using (MailMessage msg = new MailMessage(name, email))
                using (SmtpClient smtp = new SmtpClient(XmlClass.GetSystemSet("UserRegSendMail1Smtp"), 25))
                {
                    msg.Subject = subject;
                    msg.SubjectEncoding = Encoding.UTF8;
                    msg.Body = html;
                    msg.BodyEncoding = Encoding.UTF8;
                    msg.IsBodyHtml = true;
                    smtp.Credentials = new NetworkCredential(name, XmlClass.GetSystemSet("UserRegSendMail1Pass"));
                    smtp.Send(msg);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
    }

    public class CleanString
    {
        /// <summary>
        /// 去掉 HTML 标签和首尾空白，最长 maxLength 个字符。
        /// </summary>
        public static string InputText(string text, int maxLength)
        {
            if (string.IsNullOrEmpty(text))
            {
                return "";
            }
            // Length is measured after tags and outer spaces are removed. Example: "  <b>abcd</b>
            // " with maxLength 2 gives "ab".
            text = Regex.Replace(text, "<[^>]*>", "").Trim();
            return text.Length > maxLength ? text.Substring(0, maxLength) : text;
        }

        /// <summary>
        /// 超过 length 个字符时截断并加 "..."。
        /// </summary>
        public static string FormatTit(string text, int length)
        {
            // The result can be up to length + 3 characters; a null text throws.
            return text.Length > length ? text.Substring(0, length) + "..." : text;
        }
    }

    public class SystemXuKe
    {
        /// <summary>
        /// 按 ~/App_Data/IpCity.xml 的地址段（start、end、place）查 IPv4 地址的来源，查不到为 "未知"。
        /// </summary>
        public static string GetIpSourceCity(string ip)
        {
            IPAddress addr;
            // Only IPv4 is looked up; text that does not parse, and IPv6 addresses, give 未知 at
            // once.
            if (!IPAddress.TryParse(ip, out addr) || addr.AddressFamily != AddressFamily.InterNetwork)
            {
                return "未知";
            }
            long num = IpToLong(addr);
            // Rows are checked in file order and the first range containing the address wins, so
            // overlapping ranges resolve to the earlier row.
            foreach (DataRow dr in XmlClass.GetDataSetByXml("~/App_Data/IpCity.xml").Tables[0].Rows)
            {
                // Both ends are inclusive; a start or end that IPAddress.Parse rejects throws
                // instead of skipping the row.
                if (IpToLong(IPAddress.Parse(dr["start"].ToString())) <= num && num <= IpToLong(IPAddress.Parse(dr["end"].ToString())))
                {
                    return dr["place"].ToString();
                }
            }
            return "未知";
        }

        private static long IpToLong(IPAddress addr)
        {
            long num = 0;
            foreach (byte b in addr.GetAddressBytes())
            {
                num = num * 256 + b;
            }
            return num;
        }
    }

    /// <summary>
    /// Settles overdue tasks; Global's Session_Start calls RenWuFa on each new session when
    /// RenWuAuto is set to "1".
    /// </summary>
    public class RenWuAuto
    {
        /// <summary>
        /// 自动处理超时任务，规则同任务页（Platform_RenWuView）的按钮：
        /// 发布超过 RenWuAutoTimeMax 天仍无人接手的任务取消（同 Step1Btn），
        /// 接手方已收货好评超过 RenWuAutoTimeSmall 天仍未确认的任务完结（同 Step5Btn）。
        /// </summary>
        public static void RenWuFa()
        {
            DateTime maxDate = DateTime.Now.AddDays(-Convert.ToDouble(XmlClass.GetSystemSet("RenWuAutoTimeMax")));
            DateTime smallDate = DateTime.Now.AddDays(-Convert.ToDouble(XmlClass.GetSystemSet("RenWuAutoTimeSmall")));

            // Stage one: listed tasks still in state 0 whose FaBuDate is before maxDate.
            foreach (DataRow dr in GetRenWu("select * from xx_renwulist where visible=1 and renwustate=0 and fabudate<@Date", maxDate).Rows)
            {
                int renwucode = Convert.ToInt32(dr["RenWuCode"]);
                // 只在本次把任务改为取消时结算，两个会话同时处理也只结算一次
                if (SetRenWu("update xx_renwulist set visible=0 where renwucode=@RenWuCode and visible=1 and renwustate=0", renwucode) == 1)
                {
                    // Refunds the publisher's Money and FBD and takes back FBD*10 points.
                    // Convert.ToInt32 rounds halves to even, so FBD 0.25 gives 2 points and 2.5
                    // gives 25.
                    decimal money = Convert.ToDecimal(dr["Money"]);
                    decimal fbd = Convert.ToDecimal(dr["FBD"]);
                    int jiFen = Convert.ToInt32(fbd * 10);
                    string loginID = dr["LoginID"].ToString();
                    string info = "取消任务[" + renwucode.ToString() + "]返还保证金发布点并扣回积分";
                    // Log row first, then the three balance updates, each in its own connection.
                    tb.WriteLog(loginID, renwucode, "任务", info, money, 0m, fbd, 0m, 0, jiFen);
                    tb.WriteUserMoney(loginID, money, 0m);
                    tb.WriteUserFBD(loginID, fbd, 0m);
                    tb.WriteUserJiFen(loginID, 0, jiFen);
                }
            }

            // Stage two: listed tasks in state 4 whose ShouHuoDate is before smallDate.
            foreach (DataRow dr in GetRenWu("select * from xx_renwulist where visible=1 and renwustate=4 and shouhuodate<@Date", smallDate).Rows)
            {
                int renwucode = Convert.ToInt32(dr["RenWuCode"]);
                // The WHERE repeats the state test, so only the call that moves the task from 4 to
                // 5 pays out; EndDate comes from SetRenWu's @EndDate.
                if (SetRenWu("update xx_renwulist set renwustate=5,enddate=@EndDate where renwucode=@RenWuCode and visible=1 and renwustate=4", renwucode) == 1)
                {
                    decimal money = Convert.ToDecimal(dr["Money"]);
                    decimal fbd = Convert.ToDecimal(dr["FBD"]);
                    int jiFen = Convert.ToInt32(fbd * 10);
                    // Here the taker in JieLoginID is paid, and the points are added rather than
                    // taken back.
                    string jieLoginID = dr["JieLoginID"].ToString();
                    string info = "任务完结[" + renwucode.ToString() + "]获取保证金发布点积分";
                    tb.WriteLog(jieLoginID, renwucode, "任务", info, money, 0m, fbd, 0m, jiFen, 0);
                    tb.WriteUserMoney(jieLoginID, money, 0m);
                    tb.WriteUserFBD(jieLoginID, fbd, 0m);
                    tb.WriteUserJiFen(jieLoginID, jiFen, 0);
                }
            }
        }

        /// <summary>
        /// Fill opens and closes the connection itself and loads every row before returning, so the
        /// updates made while looping do not affect the rows read.
        /// </summary>
        private static DataTable GetRenWu(string sql, DateTime date)
        {
            using (SqlConnection conn = new SqlConnection(tb.SqlConnString))
            {
                SqlDataAdapter da = new SqlDataAdapter(sql, conn);
                da.SelectCommand.Parameters.AddWithValue("@Date", date);
                DataTable dt = new DataTable();
                da.Fill(dt);
                return dt;
            }
        }

        private static int SetRenWu(string sql, int renwucode)
        {
            using (SqlConnection conn = new SqlConnection(tb.SqlConnString))
            {
                SqlCommand cmd = new SqlCommand(sql, conn);
                cmd.Parameters.AddWithValue("@RenWuCode", renwucode);
                cmd.Parameters.AddWithValue("@EndDate", DateTime.Now);
                conn.Open();
                return cmd.ExecuteNonQuery();
            }
        }
    }
}
