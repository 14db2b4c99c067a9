/*
 * Holds the data types and callback signatures used by the Sqlite3 partial class. Sqlite3Config
 * takes its global settings in one constructor, and Walker carries the callbacks and shared state
 * of a tree walk. WhereClause, WhereTerm, WhereMaskSet and WhereCost hold planning data, and their
 * CopyTo and Clear methods decide what is shared after a copy or reset. The delegate list gives
 * typed signatures for hooks, some of which are stored here, such as dxLog in Sqlite3Config and
 * dxExprCallback in Walker.
 */
using System;
using System.IO;
using System.Text;

namespace Community.CsharpSqlite
{
    public partial class Sqlite3
    {
        public partial class Sqlite3Config
        {
            /// <summary>
            /// Stores every argument unchanged except bMemstat and bCoreMutex. Those arrive as int
            /// and become bool by testing against zero, so 0 gives false while 1, 2 or -1 all give
            /// true. The arrays pHeap and pScratch are kept as references, so the config shares
            /// them with the caller and later writes through either side are seen by both.
            /// </summary>
            public Sqlite3Config(int bMemstat, int bCoreMutex, bool bFullMutex, bool bOpenUri, int mxStrlen, int szLookaside, int nLookaside,
                sqlite3_mem_methods m, sqlite3_mutex_methods mutex, sqlite3_pcache_methods pcache, byte[] pHeap, int nHeap, int mnReq, int mxReq,
                byte[][] pScratch, int szScratch, int nScratch, MemPage pPage, int szPage, int nPage, int mxParserStack, bool sharedCacheEnabled,
                int isInit, int inProgress, int isMutexInit, int isMallocInit, int isPCacheInit, sqlite3_mutex pInitMutex, int nRefInitMutex,
                dxLog xLog, object pLogArg, bool bLocaltimeFault)
            {
                this.bMemstat = bMemstat != 0;
                this.bCoreMutex = bCoreMutex != 0;
                this.bOpenUri = bOpenUri;
                this.bFullMutex = bFullMutex;
                this.mxStrlen = mxStrlen;
                this.szLookaside = szLookaside;
                this.nLookaside = nLookaside;
                this.m = m;
                this.mutex = mutex;
                this.pcache = pcache;
                this.pHeap = pHeap;
                this.nHeap = nHeap;
                this.mnReq = mnReq;
                this.mxReq = mxReq;
                this.pScratch = pScratch;
                this.szScratch = szScratch;
                this.nScratch = nScratch;
                this.pPage = pPage;
                this.szPage = szPage;
                this.nPage = nPage;
                this.mxParserStack = mxParserStack;
                this.sharedCacheEnabled = sharedCacheEnabled;
                this.isInit = isInit;
                this.inProgress = inProgress;
                this.isMutexInit = isMutexInit;
                this.isMallocInit = isMallocInit;
                this.isPCacheInit = isPCacheInit;
                this.pInitMutex = pInitMutex;
                this.nRefInitMutex = nRefInitMutex;
                this.xLog = xLog;
                this.pLogArg = pLogArg;
                this.bLocaltimeFault = bLocaltimeFault;
            }
        }

        /// <summary>
        /// Bundles the two walk callbacks with the Parse they run under and a small state slot u.
        /// Both dxExprCallback and dxSelectCallback receive the Walker as their first argument, so
        /// each callback reaches that shared state through it.
        /// </summary>
        public class Walker
        {
            public dxExprCallback xExprCallback;
            public dxSelectCallback xSelectCallback;
            public Parse pParse;
            /// <summary>
            /// Because uw is a struct held directly in this field, W.u.i = 5 updates the walker
            /// itself. Copying W.u into a local and editing the local leaves the walker unchanged.
            /// </summary>
            public uw u;

            public struct uw
            {
                public NameContext pNC;
                public int i;
            }
        }

        /// <summary>
        /// Two parallel arrays of ten counters, matched by index, so nowValue[3] and mxValue[3]
        /// belong together. Valid indexes are 0 to 9, any other index throws
        /// IndexOutOfRangeException, and each instance gets its own arrays.
        /// </summary>
        public class sqlite3StatType
        {
            public int[] nowValue = new int[10];
            public int[] mxValue = new int[10];
        }

        /// <summary>
        /// Forms a singly linked chain through pNext that ends at null. Each node pairs a Stream
        /// with a name.
        /// </summary>
        public class sqlite3_stream
        {
            public sqlite3_stream pNext;
            public Stream pIO;
            public string zName;
        }

        public class VtabCtx
        {
            public Table pTab;
            public VTable pVTable;
        }

        /// <summary>
        /// Each term creates its own _u when constructed, so a new term never starts with u null or
        /// shared with another term. Because _u is a class, leftColumn, pOrInfo and pAndInfo are
        /// separate fields and can all hold values at once.
        /// </summary>
        public class WhereTerm
        {
            public Expr pExpr;
            public int iParent;
            public int leftCursor;
            public ushort eOperator;
            public byte wtFlags;
            public byte nChild;
            public WhereClause pWC;
            public ulong prereqRight;
            public ulong prereqAll;
            public _u u = new _u();

            public class _u
            {
                public int leftColumn;
                public WhereOrInfo pOrInfo;
                public WhereAndInfo pAndInfo;
            }
        }

        /// <summary>
        /// A new clause starts with a and pMaskSet null and with aStatic as eight null slots. A
        /// clause made by new, such as the one inside WhereOrInfo or WhereAndInfo, therefore needs
        /// a and pMaskSet assigned before CopyTo is called on it.
        /// </summary>
        public class WhereClause
        {
            public Parse pParse;
            public WhereMaskSet pMaskSet;
            public ulong vmask;
            public byte op;
            public int nTerm;
            public int nSlot;
            public WhereTerm[] a;
            public WhereTerm[] aStatic = new WhereTerm[8];

            /// <summary>
            /// Copies into wc with mixed depth. pParse is shared between the two clauses, while the
            /// mask set is copied into a fresh object, so later edits to either mask set stay
            /// apart. a and aStatic go through Array.Clone, which copies only the array. Both
            /// clauses therefore hold the same WhereTerm objects: editing a term's fields shows
            /// through both, but putting a different term into a slot of one array does not affect
            /// the other. A null a or pMaskSet throws NullReferenceException.
            /// </summary>
            public void CopyTo(WhereClause wc)
            {
                wc.pParse = this.pParse;
                wc.pMaskSet = new WhereMaskSet();
                this.pMaskSet.CopyTo(wc.pMaskSet);
                wc.op = this.op;
                wc.nTerm = this.nTerm;
                wc.nSlot = this.nSlot;
                wc.a = (WhereTerm[])this.a.Clone();
                wc.aStatic = (WhereTerm[])this.aStatic.Clone();
            }
        }

        public class WhereOrInfo
        {
            public ulong indexable;
            public WhereClause wc = new WhereClause();
        }

        public class WhereAndInfo
        {
            public WhereClause wc = new WhereClause();
        }

        /// <summary>
        /// Every instance is created with 64 slots in ix. n is a separate count, and nothing here
        /// ties n to the array length or keeps it at or below 64.
        /// </summary>
        public class WhereMaskSet
        {
            public int n;
            public int[] ix = new int[64];

            /// <summary>
            /// Copies n and a clone of ix. The elements are ints, so the clone is a full copy:
            /// after the call, wms.ix[0] = 7 leaves this.ix[0] as it was. The array wms held before
            /// is replaced, not written into.
            /// </summary>
            public void CopyTo(WhereMaskSet wms)
            {
                wms.n = this.n;
                wms.ix = (int[])this.ix.Clone();
            }
        }

        public class WhereCost
        {
            public double rCost;
            public ulong used;
            public WherePlan plan = new WherePlan();

            /// <summary>
            /// Resets in place. plan stays the same WherePlan object and is reset by its own Clear,
            /// so code holding that plan sees the change, and rCost and used return to zero.
            /// </summary>
            public void Clear()
            {
                plan.Clear();
                rCost = 0;
                used = 0;
            }
        }

        public struct AttachKey
        {
            public int type;
            public Token key;
        }

        /// <summary>
        /// Splits one 64-bit value into two 32-bit halves, as in the Windows FILETIME layout. The
        /// whole value is ((ulong)dwHighDateTime &lt;&lt; 32) | dwLowDateTime, so high 1 and low 5
        /// give 4294967301.
        /// </summary>
        public struct FILETIME
        {
            public uint dwLowDateTime;
            public uint dwHighDateTime;
        }

        public struct LikeOp
        {
            public Token eOperator;
            public bool @not;
        }

        public struct LimitVal
        {
            public Expr pLimit;
            public Expr pOffset;
        }

        public struct TrigEvent
        {
            public int a;
            public IdList b;
        }

        public struct analysisInfo
        {
            public sqlite3 db;
            public string zDatabase;
        }

        public delegate int dmxBegin(sqlite3_vtab pVTab);
        public delegate int dmxBestIndex(sqlite3_vtab pVTab, ref sqlite3_index_info pIndexInfo);
        public delegate int dmxClose(sqlite3_vtab_cursor pCursor);
        public delegate int dmxColumn(sqlite3_vtab_cursor pCursor, sqlite3_context ctx, int i3);
        public delegate int dmxCommit(sqlite3_vtab pVTab);
        /// <summary>
        /// dmxConnect and dmxCreate have the same signature but are distinct delegate types. A
        /// method group converts to either, yet an instance of one cannot be stored in a variable
        /// of the other without wrapping it in a new delegate.
        /// </summary>
        public delegate int dmxConnect(sqlite3 db, object pAux, int argc, string p4, object argv, sqlite3_vtab ppVTab, char p7);
        public delegate int dmxCreate(sqlite3 db, object pAux, int argc, string p4, object argv, sqlite3_vtab ppVTab, char p7);
        public delegate int dmxDestroy(sqlite3_vtab pVTab);
        public delegate int dmxDisconnect(sqlite3_vtab pVTab);
        public delegate int dmxEof(sqlite3_vtab_cursor pCursor);
        public delegate int dmxFilter(sqlite3_vtab_cursor pCursor, int idmxNum, string idmxStr, int argc, Mem argv);
        public delegate int dmxFindFunction(sqlite3_vtab pVtab, int nArg, string zName);
        public delegate int dmxNext(sqlite3_vtab_cursor pCursor);
        public delegate int dmxOpen(sqlite3_vtab pVTab, sqlite3_vtab_cursor ppCursor);
        public delegate int dmxRename(sqlite3_vtab pVtab, string zNew);
        public delegate int dmxRollback(sqlite3_vtab pVTab);
        public delegate int dmxRowid(sqlite3_vtab_cursor pCursor, long pRowid);
        public delegate int dmxSync(sqlite3_vtab pVTab);
        public delegate int dmxUpdate(sqlite3_vtab pVTab, int i2, Mem sv3, long v4);
        /// <summary>
        /// The out parameter must be assigned on every return path of an implementation, so the
        /// caller receives pResOut whatever the int result is.
        /// </summary>
        public delegate int dxAccess(sqlite3_vfs vfs, string zName, int flags, out int pResOut);
        public delegate void dxAuth(object pAuthArg, int b, string c, string d, string e, string f);
        public delegate int dxBusy(object pBtShared, int iValue);
        public delegate int dxBusyHandler(object pBusyHandlerArg);
        public delegate int dxCallback(object pCallbackArg, long argc, object p2, object p3);
        public delegate int dxCheckReservedLock(sqlite3_file File_ID, ref int pRes);
        public delegate int dxClose(sqlite3_file File_ID);
        public delegate void dxCollNeeded(object pCollNeededArg, sqlite3 db, int eTextRep, string collationName);
        public delegate string dxColname(Mem pVal);
        public delegate object dxColumn(Vdbe pStmt, int i);
        public delegate int dxColumn_I(Vdbe pStmt, int i);
        public delegate int dxCommitCallback(object pCommitArg);
        /// <summary>
        /// dxCompare takes a context object, puts each size before its key and returns int.
        /// dxCompare4 puts each key before its size and returns bool, so one method cannot serve
        /// both without a wrapper.
        /// </summary>
        public delegate int dxCompare(object pCompareArg, int size1, string Key1, int size2, string Key2);
        public delegate bool dxCompare4(string Key1, int size1, string Key2, int size2);
        public delegate int dxCurrentTime(sqlite3_vfs vfs, ref double currenttime);
        public delegate int dxCurrentTimeInt64(sqlite3_vfs pVfs, ref long pTime);
        /// <summary>
        /// These release delegates, like dxFree, dxFreeInt, dxFreeMem and dxPC_Destroy below, take
        /// their argument by ref. The handler can therefore also replace the caller's variable, for
        /// example by setting it to null.
        /// </summary>
        public delegate void dxDel(ref string pDelArg);
        public delegate void dxDelCollSeq(ref object pDelArg);
        public delegate int dxDelete(sqlite3_vfs vfs, string zName, int syncDir);
        public delegate void dxDestroy(ref PgHdr pDestroyArg);
        public delegate void dxDestructor(PgHdr dbPage);
        public delegate int dxDeviceCharacteristics(sqlite3_file File_ID);
        public delegate int dxDlClose(sqlite3_vfs vfs, IntPtr data);
        public delegate int dxDlError(sqlite3_vfs vfs, int nByte, string zErrMsg);
        public delegate IntPtr dxDlOpen(sqlite3_vfs vfs, string zFilename);
        public delegate IntPtr dxDlSym(sqlite3_vfs vfs, IntPtr data, string zSymbol);
        public delegate int dxExprCallback(Walker W, ref Expr E);
        public delegate int dxExprTreeFunction(ref int pArg, Expr pExpr);
        public delegate int dxExprTreeFunction_NC(NameContext pArg, ref Expr pExpr);
        public delegate int dxExprTreeFunction_OBJ(object pArg, Expr pExpr);
        public delegate void dxFDestroy(object pArg);
        public delegate int dxFileControl(sqlite3_file File_ID, int op, ref long pArgs);
        public delegate int dxFileSize(sqlite3_file File_ID, ref long size);
        public delegate void dxFinal(sqlite3_context ctx);
        public delegate void dxFree(ref byte[] pOld);
        public delegate void dxFreeAux(object pAuxArg);
        public delegate void dxFreeInt(ref int[] pOld);
        public delegate void dxFreeMem(ref Mem pOld);
        public delegate void dxFreeSchema(Schema schema);
        /// <summary>
        /// zOut is a StringBuilder, so the implementation writes into the caller's own buffer and
        /// the caller reads the text from it after the call. nOut arrives as a separate int.
        /// </summary>
        public delegate int dxFullPathname(sqlite3_vfs vfs, string zName, int nOut, StringBuilder zOut);
        public delegate void dxFunc(sqlite3_context ctx, int intValue, Mem[] value);
        public delegate int dxFuncBtree(Btree p);
        public delegate int dxGetLastError(sqlite3_vfs pVfs, int nBuf, ref string zBuf);
        public delegate int dxGetSystemCall(sqlite3_vfs pVfs, string zName, long sqlite3_syscall_ptr);
        public delegate int dxInit(sqlite3 db, ref string zMessage, sqlite3_api_routines sar);
        public delegate void dxIter(PgHdr p);
        public delegate int dxLock(sqlite3_file File_ID, int locktype);
        public delegate void dxLog(object pLogArg, int i, string msg);
        public delegate void dxLogcallback(object pCallbackArg, int argc, string p2);
        public delegate byte[] dxMalloc(int nSize);
        public delegate int[] dxMallocInt(int nSize);
        public delegate Mem dxMallocMem(Mem pMem);
        public delegate int dxMemInit(object o);
        public delegate void dxMemShutdown(object o);
        public delegate sqlite3_mutex dxMutexAlloc(int iNumber);
        public delegate int dxMutexEnd();
        public delegate void dxMutexEnter(sqlite3_mutex sm);
        public delegate void dxMutexFree(sqlite3_mutex sm);
        public delegate bool dxMutexHeld(sqlite3_mutex sm);
        public delegate int dxMutexInit();
        public delegate void dxMutexLeave(sqlite3_mutex sm);
        public delegate bool dxMutexNotheld(sqlite3_mutex sm);
        public delegate int dxMutexTry(sqlite3_mutex sm);
        public delegate int dxNextSystemCall(sqlite3_vfs pVfs, string zName, long sqlite3_syscall_ptr);
        public delegate int dxOpen(sqlite3_vfs vfs, string zName, sqlite3_file db, int flags, out int pOutFlags);
        public delegate void dxPC_Cachesize(PCache1 pCache, int nCachesize);
        /// <summary>
        /// dxPC_Create builds a cache from a page size and a bool. The other cache delegates, apart
        /// from Init and Shutdown, take an existing PCache1 first, and dxPC_Fetch and dxPC_Rekey
        /// address pages by uint key.
        /// </summary>
        public delegate PCache1 dxPC_Create(int szPage, bool bPurgeable);
        public delegate void dxPC_Destroy(ref PCache1 pCache);
        public delegate PgHdr dxPC_Fetch(PCache1 pCache, uint key, int createFlag);
        public delegate int dxPC_Init(object NotUsed);
        public delegate int dxPC_Pagecount(PCache1 pCache);
        public delegate void dxPC_Rekey(PCache1 pCache, PgHdr p2, uint oldKey, uint newKey);
        public delegate void dxPC_Shutdown(object NotUsed);
        public delegate void dxPC_Truncate(PCache1 pCache, uint iLimit);
        public delegate void dxPC_Unpin(PCache1 pCache, PgHdr p2, bool discard);
        public delegate void dxProfile(object pProfileArg, string msg, long time);
        public delegate int dxProgress(object pProgressArg);
        public delegate int dxRandomness(sqlite3_vfs vfs, int nByte, byte[] buffer);
        /// <summary>
        /// amount is an int and offset is a long, so one call moves at most int.MaxValue bytes yet
        /// can address file positions beyond that range. dxWrite below takes the same three
        /// arguments.
        /// </summary>
        public delegate int dxRead(sqlite3_file File_ID, byte[] buffer, int amount, long offset);
        /// <summary>
        /// pOld arrives by value, so the resized buffer reaches the caller only through the return
        /// value, and callers keep that result.
        /// </summary>
        public delegate byte[] dxRealloc(byte[] pOld, int nSize);
        public delegate void dxReiniter(PgHdr dbPage);
        public delegate void dxRollbackCallback(object pRollbackArg);
        public delegate int dxRoundup(int nSize);
        public delegate int dxSectorSize(sqlite3_file File_ID);
        public delegate int dxSelectCallback(Walker W, Select S);
        public delegate int dxSetSystemCall(sqlite3_vfs pVfs, string zName, long sqlite3_syscall_ptr);
        public delegate void dxShmBarrier(sqlite3_file File_ID);
        public delegate int dxShmLock(sqlite3_file File_ID, int offset, int n, int flags);
        public delegate int dxShmMap(sqlite3_file File_ID, int iPg, int pgsz, int pInt, out object pvolatile);
        public delegate int dxShmUnmap(sqlite3_file File_ID, int deleteFlag);
        public delegate int dxSize(byte[] pArray);
        public delegate int dxSleep(sqlite3_vfs vfs, int microseconds);
        public delegate void dxStep(sqlite3_context ctx, int intValue, Mem[] value);
        public delegate int dxStress(object obj, PgHdr pPhHdr);
        public delegate int dxSync(sqlite3_file File_ID, int flags);
        public delegate void dxTrace(object pTraceArg, string msg);
        public delegate int dxTruncate(sqlite3_file File_ID, long size);
        public delegate int dxUnlock(sqlite3_file File_ID, int locktype);
        public delegate void dxUpdateCallback(object pUpdateArg, int b, string c, string d, long e);
        public delegate int dxWalCallback(object pWalArg, sqlite3 db, string zDb, int nEntry);
        public delegate int dxWrite(sqlite3_file File_ID, byte[] buffer, int amount, long offset);
        public delegate void dxalarmCallback(object pNotUsed, long iNotUsed, int size);
        /// <summary>
        /// From here on, the smdx delegates pass results back by out or ref where the dmx forms
        /// above mostly take plain values. smdxOpen, smdxRowid, smdxUpdate and smdxCreateConnect
        /// use out, which an implementation must assign before returning. smdxClose, smdxDestroy,
        /// smdxDisconnect and smdxFindFunction use ref, so the handler can change the caller's
        /// variables.
        /// </summary>
        public delegate int smdxBestIndex(sqlite3_vtab pVTab, ref sqlite3_index_info pIndex);
        public delegate int smdxClose(ref sqlite3_vtab_cursor pCursor);
        public delegate int smdxColumn(sqlite3_vtab_cursor pCursor, sqlite3_context p2, int p3);
        public delegate int smdxCreateConnect(sqlite3 db, object pAux, int argc, string[] constargv, out sqlite3_vtab ppVTab, out string pError);
        public delegate int smdxDestroy(ref object pVTab);
        public delegate int smdxDisconnect(ref object pVTab);
        public delegate int smdxEof(sqlite3_vtab_cursor pCursor);
        public delegate int smdxFilter(sqlite3_vtab_cursor pCursor, int idxNum, string idxStr, int argc, Mem[] argv);
        public delegate int smdxFindFunction(sqlite3_vtab pVtab, int nArg, string zName, ref dxFunc pxFunc, ref object ppArg);
        public delegate int smdxFunction(sqlite3_vtab pVTab);
        public delegate int smdxFunctionArg(sqlite3_vtab pVTab, int nArg);
        public delegate int smdxNext(sqlite3_vtab_cursor pCursor);
        public delegate int smdxOpen(sqlite3_vtab pVTab, out sqlite3_vtab_cursor ppCursor);
        public delegate int smdxRename(sqlite3_vtab pVtab, string zNew);
        public delegate int smdxRowid(sqlite3_vtab_cursor pCursor, out long pRowid);
        public delegate int smdxUpdate(sqlite3_vtab pVTab, int p1, Mem[] p2, out long p3);
        public delegate void void_function();
    }
}
