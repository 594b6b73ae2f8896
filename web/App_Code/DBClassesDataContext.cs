	/*
	 * Opens the site's database through LINQ to SQL and exposes one queryable table per entity
	 * class. Callers create a DBClassesDataContext, query or change rows through its table
	 * properties, and write changes back with SubmitChanges. All contexts built by the first three
	 * constructors share one attribute-based mapping, so each entity class's mapping attributes
	 * decide its table and columns.
	 */
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
    using System.Configuration;

	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="TaoBaoDB")]
	public class DBClassesDataContext : System.Data.Linq.DataContext {
		
		/// <summary>
		/// Static, so every context reuses one mapping source and the attribute scan for each
		/// entity type is done once per process instead of once per context.
		/// </summary>
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();
		
		/// <summary>
		/// Takes the connection string named DBConnectionString from the configuration file; if
		/// that entry is absent, the indexer yields null and reading ConnectionString throws before
		/// any database work starts.
		/// </summary>
		public DBClassesDataContext() : 
				base(System.Configuration.ConfigurationManager.ConnectionStrings["DBConnectionString"].ConnectionString, mappingSource) {
		}
		
		public DBClassesDataContext(string connection) : 
				base(connection, mappingSource) {
		}
		
		/// <summary>
		/// Runs over a connection the caller already holds, for example to share it with other
		/// ADO.NET work.
		/// </summary>
		public DBClassesDataContext(System.Data.IDbConnection connection) : 
				base(connection, mappingSource) {
		}
		
		/// <summary>
		/// A caller-supplied mapping source here replaces the shared static one for this context
		/// only.
		/// </summary>
		public DBClassesDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource) {
		}
		
		public DBClassesDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource) {
		}

		/// <summary>
		/// GetTable returns the context's table for the type; no SQL runs until a query over it is
		/// enumerated.
		/// </summary>
		public System.Data.Linq.Table<xx_UserTuiJian> xx_UserTuiJian {
			get {
				return this.GetTable<xx_UserTuiJian>();
			}
		}
		
		public System.Data.Linq.Table<xx_UserVIP> xx_UserVIP {
			get {
				return this.GetTable<xx_UserVIP>();
			}
		}
		
		public System.Data.Linq.Table<xx_Log> xx_Log {
			get {
				return this.GetTable<xx_Log>();
			}
		}
		
		public System.Data.Linq.Table<xx_UserBanDin> xx_UserBanDin {
			get {
				return this.GetTable<xx_UserBanDin>();
			}
		}
		
		public System.Data.Linq.Table<xx_UserBlack> xx_UserBlack {
			get {
				return this.GetTable<xx_UserBlack>();
			}
		}
		
		public System.Data.Linq.Table<xx_UserTiXian> xx_UserTiXian {
			get {
				return this.GetTable<xx_UserTiXian>();
			}
		}
		
		public System.Data.Linq.Table<xx_HelpKind> xx_HelpKind {
			get {
				return this.GetTable<xx_HelpKind>();
			}
		}
		
		public System.Data.Linq.Table<xx_HelpInfo> xx_HelpInfo {
			get {
				return this.GetTable<xx_HelpInfo>();
			}
		}
		
		public System.Data.Linq.Table<xx_RenWu> xx_RenWu {
			get {
				return this.GetTable<xx_RenWu>();
			}
		}
		
		public System.Data.Linq.Table<xx_UserChong> xx_UserChong {
			get {
				return this.GetTable<xx_UserChong>();
			}
		}
		
		public System.Data.Linq.Table<xx_UserMailCheck> xx_UserMailCheck {
			get {
				return this.GetTable<xx_UserMailCheck>();
			}
		}
		
		public System.Data.Linq.Table<xx_Admin> xx_Admin {
			get {
				return this.GetTable<xx_Admin>();
			}
		}
		
		public System.Data.Linq.Table<xx_RenWuList> xx_RenWuList {
			get {
				return this.GetTable<xx_RenWuList>();
			}
		}
		
		public System.Data.Linq.Table<xx_SmsInfo> xx_SmsInfo {
			get {
				return this.GetTable<xx_SmsInfo>();
			}
		}

        public System.Data.Linq.Table<xx_User> xx_User
        {
			get {
				return this.GetTable<xx_User>();
			}
		}
		
		public System.Data.Linq.Table<xx_UserAnQuanMaCheck> xx_UserAnQuanMaCheck {
			get {
				return this.GetTable<xx_UserAnQuanMaCheck>();
			}
		}
		
		public System.Data.Linq.Table<xx_JiQiTempData> xx_JiQiTempData {
			get {
				return this.GetTable<xx_JiQiTempData>();
			}
		}
		
		/// <summary>
		/// Like every table property, repeated reads on one context return the same tracked table,
		/// so changes made through it are saved by one SubmitChanges.
		/// </summary>
		public System.Data.Linq.Table<xx_UserLoginInfo> xx_UserLoginInfo {
			get {
				return this.GetTable<xx_UserLoginInfo>();
			}
		}
	}
