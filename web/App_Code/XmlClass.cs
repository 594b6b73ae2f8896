/*
 * 读取 ~/App_Data 下的 XML 数据文件（系统设置、注册协议、底部信息、IP 地址库）。
 * 每次调用都重新读文件，调用方可以随意修改、清空或写回得到的 DataSet。
 */
using System;
using System.Data;
using System.Web;

public class XmlClass
{
    /// <summary>
    /// 读取 XML 文件为 DataSet，路径如 "~/App_Data/SystemSet.xml"。
    /// </summary>
    public static DataSet GetDataSetByXml(string virtualPath)
    {
        DataSet ds = new DataSet();
        ds.ReadXml(HttpContext.Current.Server.MapPath(virtualPath));
        return ds;
    }

    /// <summary>
    /// 系统设置 SystemSet.xml 第一行中该列的值，没有该列时返回空字符串。
    /// </summary>
    public static string GetSystemSet(string name)
    {
        DataTable dt = GetDataSetByXml("~/App_Data/SystemSet.xml").Tables[0];
        if (!dt.Columns.Contains(name) || dt.Rows.Count == 0)
        {
            return "";
        }
        return dt.Rows[0][name].ToString();
    }
}
