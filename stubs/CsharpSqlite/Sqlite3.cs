// Stand-in for the C#-SQLite library (not served by NuGet): the smallest declarations of the types
// that the game's fragment Community/CsharpSqlite/Sqlite3.cs names, as empty classes nested in Sqlite3,
// and the fields its Sqlite3Config constructor assigns. Nothing here runs SQL.
namespace Community.CsharpSqlite
{
	public partial class Sqlite3
	{
		public partial class Sqlite3Config
		{
			public bool bMemstat;
			public bool bCoreMutex;
			public bool bFullMutex;
			public bool bOpenUri;
			public int mxStrlen;
			public int szLookaside;
			public int nLookaside;
			public sqlite3_mem_methods m;
			public sqlite3_mutex_methods mutex;
			public sqlite3_pcache_methods pcache;
			public byte[] pHeap;
			public int nHeap;
			public int mnReq;
			public int mxReq;
			public byte[][] pScratch;
			public int szScratch;
			public int nScratch;
			public MemPage pPage;
			public int szPage;
			public int nPage;
			public int mxParserStack;
			public bool sharedCacheEnabled;
			public int isInit;
			public int inProgress;
			public int isMutexInit;
			public int isMallocInit;
			public int isPCacheInit;
			public sqlite3_mutex pInitMutex;
			public int nRefInitMutex;
			public dxLog xLog;
			public object pLogArg;
			public bool bLocaltimeFault;
		}

		public class WherePlan
		{
			/// <summary>
			/// Clear does nothing in this stub, unlike C#-SQLite's WherePlan.Clear, which resets
			/// the plan's fields.
			/// </summary>
			public void Clear() { }
		}

		/// <summary>
		/// These classes are empty here, unlike in C#-SQLite, where they carry data and methods.
		/// </summary>
		public class sqlite3_mem_methods { }
		public class sqlite3_mutex_methods { }
		public class sqlite3_pcache_methods { }
		public class MemPage { }
		public class sqlite3_mutex { }
		public class Parse { }
		public class NameContext { }
		public class Table { }
		public class VTable { }
		public class Expr { }
		public class Token { }
		public class IdList { }
		public class sqlite3 { }
		public class sqlite3_vtab { }
		public class sqlite3_index_info { }
		public class sqlite3_vtab_cursor { }
		public class sqlite3_context { }
		public class Mem { }
		public class sqlite3_vfs { }
		public class sqlite3_file { }
		public class Vdbe { }
		public class PgHdr { }
		public class Schema { }
		public class Btree { }
		public class sqlite3_api_routines { }
		public class PCache1 { }
		public class Select { }
	}
}
