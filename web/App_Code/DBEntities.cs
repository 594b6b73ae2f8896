/*
 * LINQ to SQL 实体类：DBClassesDataContext 的 18 张表，每个类只映射代码用到的列。
 * 主键是自增 int；其余列 UpdateCheck.Never，更新和删除只按主键找行。
 * 可为空的列用可空类型（int?、decimal?、DateTime?）。
 */
using System;
using System.Data.Linq.Mapping;

/// <summary>
/// Maps to dbo.xx_User; other tables and GlobalDB.tb refer to a member by the LoginID string rather
/// than by UserID.
/// </summary>
[Table(Name = "dbo.xx_User")]
public class xx_User
{
    /// <summary>
    /// Identity key: IsDbGenerated makes LINQ to SQL leave it out of the INSERT, and
    /// AutoSync.OnInsert copies the new value back into the object after SubmitChanges, so a value
    /// set before inserting is not written.
    /// </summary>
    [Column(IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY")]
    public int UserID { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public string LoginID { get; set; }
    /// <summary>
    /// Holds Get_MD5 output, 32 uppercase hex characters; CheckUserLogin hashes the entered
    /// password and compares it here, and AnQuanPass is checked the same way by CheckUserAnQuanMa.
    /// </summary>
    [Column(UpdateCheck = UpdateCheck.Never)] public string UserPass { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public string AnQuanPass { get; set; }
    /// <summary>
    /// Money, FBD and JiFen are also changed by tb's WriteUser methods with relative SQL updates;
    /// LINQ to SQL writes only changed columns, but a value set on a loaded object and submitted
    /// replaces whatever those updates stored after it was loaded.
    /// </summary>
    [Column(UpdateCheck = UpdateCheck.Never)] public decimal Money { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public decimal FBD { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public int JiFen { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public string Name { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public string XinBie { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public string QQ { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public string Email { get; set; }
    /// <summary>
    /// GetUserEmailCheck reads this as an int, giving 0 when no member matches.
    /// </summary>
    [Column(UpdateCheck = UpdateCheck.Never)] public int EmailCheck { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public string Mobile { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public int LoginNum { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public string MyTouXian { get; set; }
    /// <summary>
    /// The three city codes are nullable; GlobalDB.tb.GetCityName looks a name up by code as a
    /// string and gives an empty string when none matches.
    /// </summary>
    [Column(UpdateCheck = UpdateCheck.Never)] public int? City1Code { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public int? City2Code { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public int? City3Code { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public string MyAddr { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public string WenTi { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public string DaAn { get; set; }
    /// <summary>
    /// InDate and EditDate are DateTime, not DateTime?, so left unset on a new object they are sent
    /// as DateTime.MinValue.
    /// </summary>
    [Column(UpdateCheck = UpdateCheck.Never)] public DateTime InDate { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public DateTime EditDate { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public int Demo { get; set; }
}

/// <summary>
/// A member can have several VIP rows: GetUserVip counts any row whose EndDate is later than now,
/// and GetUserVipEndDate takes the latest EndDate.
/// </summary>
[Table(Name = "dbo.xx_UserVIP")]
public class xx_UserVIP
{
    [Column(IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY")]
    public int VIPID { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public string LoginID { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public DateTime StateDate { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public DateTime EndDate { get; set; }
}

/// <summary>
/// One row per balance movement, written by tb.WriteLog with InDate set to the web server's local
/// time.
/// </summary>
[Table(Name = "dbo.xx_Log")]
public class xx_Log
{
    [Column(IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY")]
    public int LogID { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public string LoginID { get; set; }
    /// <summary>
    /// RenWuCode ties the entry to a task in xx_RenWuList; RenWuAuto passes the task's code here.
    /// </summary>
    [Column(UpdateCheck = UpdateCheck.Never)] public int RenWuCode { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public string LogKind { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public string LogInfo { get; set; }
    /// <summary>
    /// Each Add/Del pair keeps gain and loss in separate columns; the net change is Add minus Del,
    /// matching WriteUserMoney and the others. A task cancelled by RenWuFa logs MoneyAdd and FBDAdd
    /// as the refunds and JiFenDel as FBD times 10.
    /// </summary>
    [Column(UpdateCheck = UpdateCheck.Never)] public decimal MoneyAdd { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public decimal MoneyDel { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public decimal FBDAdd { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public decimal FBDDel { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public int JiFenAdd { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public int JiFenDel { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public DateTime InDate { get; set; }
}

[Table(Name = "dbo.xx_UserBanDin")]
public class xx_UserBanDin
{
    [Column(IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY")]
    public int BanDinID { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public string LoginID { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public string Name { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public string TaoORPai { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public string BuyOrShop { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public DateTime InDate { get; set; }
}

[Table(Name = "dbo.xx_UserBlack")]
public class xx_UserBlack
{
    [Column(IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY")]
    public int BlackID { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public string LoginID { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public string BlackLoginID { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public int JieRenWu { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public string YuanYin { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public DateTime InDate { get; set; }
}

[Table(Name = "dbo.xx_UserTiXian")]
public class xx_UserTiXian
{
    [Column(IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY")]
    public int TiXianID { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public int TiXianCode { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public string LoginID { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public string TiXianKind { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public string TiXianZanHao { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public string TiXianZanHaoName { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public decimal TiXianMoney { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public string BankName { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public int TiXianState { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public DateTime InDate { get; set; }
    /// <summary>
    /// AdminTiXianMoney, AdminTiXianInfo and AdminDate are nullable, so a new request can be
    /// inserted without them and they read as null until set.
    /// </summary>
    [Column(UpdateCheck = UpdateCheck.Never)] public decimal? AdminTiXianMoney { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public string AdminTiXianInfo { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public DateTime? AdminDate { get; set; }
}

[Table(Name = "dbo.xx_HelpKind")]
public class xx_HelpKind
{
    [Column(IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY")]
    public int KindID { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public string KindName { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public int OrderBy { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public DateTime EditDate { get; set; }
}

/// <summary>
/// HelpKindID holds a KindID from xx_HelpKind; the mapping declares no association, so joins must
/// be written in the query.
/// </summary>
[Table(Name = "dbo.xx_HelpInfo")]
public class xx_HelpInfo
{
    [Column(IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY")]
    public int HelpID { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public string Title { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public int HelpKindID { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public string Detail { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public int Up { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public int Img { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public int New { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public int Hot { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public int Hits { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public DateTime InDate { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public DateTime EditDate { get; set; }
}

/// <summary>
/// Only the key is mapped, so queries through this class read just RenWuID and an insert through it
/// can set no other column.
/// </summary>
[Table(Name = "dbo.xx_RenWu")]
public class xx_RenWu
{
    [Column(IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY")]
    public int RenWuID { get; set; }
}

[Table(Name = "dbo.xx_UserChong")]
public class xx_UserChong
{
    [Column(IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY")]
    public int ChongID { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public int ChongCode { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public string LoginID { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public string ChongKind { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public string FlowingWater { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public DateTime InDate { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public int ChongState { get; set; }
    /// <summary>
    /// AddMoney, AdminInfo and AdminDate are nullable and read as null until set, unlike
    /// ChongState, which always has a value.
    /// </summary>
    [Column(UpdateCheck = UpdateCheck.Never)] public decimal? AddMoney { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public string AdminInfo { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public DateTime? AdminDate { get; set; }
}

/// <summary>
/// ReSendRegMail sends the code from the row with the highest MailCheckID for the member, so
/// inserting a newer row replaces the code that is mailed.
/// </summary>
[Table(Name = "dbo.xx_UserMailCheck")]
public class xx_UserMailCheck
{
    [Column(IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY")]
    public int MailCheckID { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public string LoginID { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public string MailCheckCode { get; set; }
}

/// <summary>
/// Login.aspx.cs checks admins with plain SQL against this table rather than through this class.
/// </summary>
[Table(Name = "dbo.xx_Admin")]
public class xx_Admin
{
    [Column(IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY")]
    public int AdminID { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public string AdminName { get; set; }
    /// <summary>
    /// Compared with Get_MD5 of the entered password, so it must hold that 32-character uppercase
    /// hex form.
    /// </summary>
    [Column(UpdateCheck = UpdateCheck.Never)] public string AdminPass { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public DateTime InDate { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public DateTime EditDate { get; set; }
}

/// <summary>
/// RenWuAuto.RenWuFa reads and changes this table with plain SQL, including FaBuDate, Money, FBD,
/// LoginID and JieLoginID, which this class does not map.
/// </summary>
[Table(Name = "dbo.xx_RenWuList")]
public class xx_RenWuList
{
    [Column(IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY")]
    public int ListID { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public int RenWuCode { get; set; }
    /// <summary>
    /// Visible is 1 while a task is listed; the automatic cancel sets it to 0.
    /// </summary>
    [Column(UpdateCheck = UpdateCheck.Never)] public int Visible { get; set; }
    /// <summary>
    /// RenWuFa treats 0 as not yet taken and 4 as received and rated but not confirmed, and moves 4
    /// to 5 with EndDate set.
    /// </summary>
    [Column(UpdateCheck = UpdateCheck.Never)] public int RenWuState { get; set; }
    /// <summary>
    /// The four dates are nullable and stay null until set; RenWuFa compares ShouHuoDate against
    /// its cutoff.
    /// </summary>
    [Column(UpdateCheck = UpdateCheck.Never)] public DateTime? BuyDate { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public DateTime? FaHuoDate { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public DateTime? ShouHuoDate { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public DateTime? EndDate { get; set; }
}

/// <summary>
/// SmsType and the two login columns are plain strings; no association ties them to xx_User.
/// </summary>
[Table(Name = "dbo.xx_SmsInfo")]
public class xx_SmsInfo
{
    [Column(IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY")]
    public int SmsID { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public string SmsType { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public string LoginID { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public string ToLoginID { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public string SmsInfo { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public DateTime InDate { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public int Look { get; set; }
}

[Table(Name = "dbo.xx_UserAnQuanMaCheck")]
public class xx_UserAnQuanMaCheck
{
    [Column(IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY")]
    public int CheckID { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public string LoginID { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public string AnQuanMaCheck { get; set; }
}

/// <summary>
/// Like xx_RenWu, only the key is mapped, so this class can read ids but carry no other data.
/// </summary>
[Table(Name = "dbo.xx_JiQiTempData")]
public class xx_JiQiTempData
{
    [Column(IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY")]
    public int JiQiID { get; set; }
}

/// <summary>
/// LastLoginDateTime is non-nullable, so each row carries a login time when inserted.
/// </summary>
[Table(Name = "dbo.xx_UserLoginInfo")]
public class xx_UserLoginInfo
{
    [Column(IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY")]
    public int LoginInfoID { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public string LoginID { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public DateTime LastLoginDateTime { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public string LastLoginIP { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public string LastLoginCity { get; set; }
}

/// <summary>
/// TuiJianLoginID and LoginID are both member login strings; InDate must be set on insert, as with
/// every non-nullable date here.
/// </summary>
[Table(Name = "dbo.xx_UserTuiJian")]
public class xx_UserTuiJian
{
    [Column(IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY")]
    public int TuiJianID { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public string LoginID { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public string TuiJianLoginID { get; set; }
    [Column(UpdateCheck = UpdateCheck.Never)] public DateTime InDate { get; set; }
}
