/*
 * Keeps a shared count of open sessions in application state, starting at zero, adding one per new
 * session and subtracting one when it ends; each new session also gets empty login and return-URL
 * values.
 */
using System;
using System.Web;
using System.Web.SessionState;

public class Global : System.Web.HttpApplication
{
	private void Application_Start(Object sender, EventArgs e)
	{
		Application.Lock();
		Application["CurrentUsrs"] = 0;
		Application.UnLock();

	}

	private void Application_End(Object sender, EventArgs e)
	{
	}

	private void Application_Error(Object sender, EventArgs e) 
	{ 
	}
	
	private void Session_Start(Object sender, EventArgs e) 
	{
		//新規セッション変数設定 
		Session["LoginID"] = "";
		Session["ValiCode"] = "";
		Session["FromUrl"]="";
		
		Session["Admin"] = "";//系统管理员登录验证
		Session["AdminFromUrl"] ="";
		
		Session["HelpKindID"] = "";
		
		Application.Lock();
		// The lock keeps the read-parse-write atomic, so two sessions starting at once cannot both
		// read, say, 5 and both write 6.
		Application["CurrentUsrs"] =int.Parse(Application["CurrentUsrs"].ToString()) +1;//计算当前在线人数
		Application.UnLock();
		
		// Runs on every new session, not once at startup.
		if(XmlClass.GetSystemSet("RenWuAuto") == "1")//1自动2手动
		{
			GlobalDB.RenWuAuto.RenWuFa();
		}

	}

	private void Session_End(Object sender, EventArgs e) 
	{
		Application.Lock();
		Application["CurrentUsrs"] = int.Parse(Application["CurrentUsrs"].ToString()) - 1;
		Application.UnLock();
	}
}
