/*
 * Lazily created singleton holding the three text tables and a map from server ErrorCode to an int
 * value. The first Instance access builds it and loads all tables. ServerErrorCode is filled only
 * by InitServerError, reached through Awake. Awake is an ordinary method here because the class is
 * not a MonoBehaviour, so the map stays empty until one of them is called explicitly.
 */
using System.Collections.Generic;
using Baccarat;
using UnityEngine;

public class TableManager
{
    /// <summary>
    /// Filled by LoadTables. Each table clears its own Datas before reading, so calling LoadTables
    /// again reloads it.
    /// </summary>
    public Table_PopupMessage PopupTextTable = new Table_PopupMessage();
    public Table_TableMessage TableMessage = new Table_TableMessage();
    public Table_HelpText HelpText = new Table_HelpText();

    /// <summary>
    /// Several codes map to the same value, so this is many-to-one and cannot be reversed by value.
    /// </summary>
    public Dictionary<ErrorCode, int> ServerErrorCode = new Dictionary<ErrorCode, int>();
    /// <summary>
    /// The int is copied into each entry as it is added, so changing this field after
    /// InitServerError does not change entries already in the map.
    /// </summary>
    public int NullErrorMessage = 999999;//에러 메시지 없을 때 쓰는 기본값

    private static TableManager instance = null;
    public static TableManager Instance
    {
        get
        {
            // The null check means LoadTables runs automatically only on the first access.
            if(instance == null)
            {
                instance = new TableManager();
                instance.LoadTables();
            }
            return instance;
        } 
    }

    /// <summary>
    /// Unity does not call this, because TableManager is a plain class. Calling it twice re-adds
    /// every key, and Dictionary.Add throws ArgumentException on a key already present.
    /// </summary>
    public void Awake()
    {
        InitServerError();
    }

    public void LoadTables()
    {
        PopupTextTable.LoadTable();
        TableMessage.LoadTable();
        HelpText.LoadTable();
    }

	//에러 테이블에 코드 추가하면 이거에도 추가 
	public void InitServerError()
	{
        //기본공통
		ServerErrorCode.Add(ErrorCode.INSERT_TABLE, NullErrorMessage);
		// A code missing from this method has no entry at all, which is different from an entry
		// holding NullErrorMessage.
		ServerErrorCode.Add(ErrorCode.SELECT_TABLE, NullErrorMessage);
		ServerErrorCode.Add(ErrorCode.UPDATE_TABLE, NullErrorMessage);
		ServerErrorCode.Add(ErrorCode.DELETE_TABLE, NullErrorMessage);
		ServerErrorCode.Add(ErrorCode.PARAMETER_IS_MISSING, NullErrorMessage);
		ServerErrorCode.Add(ErrorCode.INVALID_ACCESS, NullErrorMessage);
		ServerErrorCode.Add(ErrorCode.CONTROL_FLAG_DISABLE, NullErrorMessage);
		ServerErrorCode.Add(ErrorCode.USER_INFORMATION_DOES_NOT_EXISTS, NullErrorMessage);

        //서비스공통
        ServerErrorCode.Add(ErrorCode.NOT_REGISTER_USER, 12);
        ServerErrorCode.Add(ErrorCode.FORTUNE_COOKIE_ALREADY_GET, NullErrorMessage);
        ServerErrorCode.Add(ErrorCode.MINI_GAME_IS_NOT_RUNNING, NullErrorMessage);
        ServerErrorCode.Add(ErrorCode.FREE_SPIN_IS_NOT_RUNNING, NullErrorMessage);
        ServerErrorCode.Add(ErrorCode.LEVEL_INFORMATION_DOES_NOT_EXISTS, NullErrorMessage);
        ServerErrorCode.Add(ErrorCode.ALREADY_COMPLETE_TUTORIAL, NullErrorMessage);
		ServerErrorCode.Add(ErrorCode.USER_LOGIN_IS_NOT_SUPPORTED, 12);
        ServerErrorCode.Add(ErrorCode.MARKETING_COMPANY_DOES_NOT_EXISTS, NullErrorMessage);

        //유저공통
        ServerErrorCode.Add(ErrorCode.USER_NOT_EXIST, 12);
		ServerErrorCode.Add(ErrorCode.USER_PASSWORD_NOT_MATCHED, 14);
		ServerErrorCode.Add(ErrorCode.NOT_AVAILABLE_TYPE_USER, 12);
		ServerErrorCode.Add(ErrorCode.STATUS_BLOCK_USER, 4);
		ServerErrorCode.Add(ErrorCode.SESSION_NOT_EXIST, NullErrorMessage);
		ServerErrorCode.Add(ErrorCode.NOT_ENOUGH_MONEY_FOR_TOP_UP, 5);
		ServerErrorCode.Add(ErrorCode.NOT_ENOUGH_USER_LEVEL, NullErrorMessage);
		ServerErrorCode.Add(ErrorCode.NOT_AVAILABLE_CLIENT_VERSION, NullErrorMessage);
		ServerErrorCode.Add(ErrorCode.NOT_ALLOWED_FILE_FORMAT, NullErrorMessage);
        ServerErrorCode.Add(ErrorCode.FREE_COINS_OVER_BALANCE, NullErrorMessage);
        ServerErrorCode.Add(ErrorCode.FREE_COINS_LESS_LEVEL, NullErrorMessage);
        ServerErrorCode.Add(ErrorCode.FREE_COINS_MAX_COUNT, NullErrorMessage);
        ServerErrorCode.Add(ErrorCode.FREE_COINS_INVALID_WORLD_ACCESS, NullErrorMessage);
        ServerErrorCode.Add(ErrorCode.FREE_COINS_BONUS_DOES_NOT_EXISTS, NullErrorMessage);
        ServerErrorCode.Add(ErrorCode.DAILY_BONUS_DATA_DOES_NOT_EXISTS, NullErrorMessage);

        ServerErrorCode.Add(ErrorCode.DAILY_BONUS_ALREADY_ACQUIRED, NullErrorMessage);

        //슬롯

        ServerErrorCode.Add(ErrorCode.SLOT_GAME_IS_NOT_RUNNING, NullErrorMessage);
        ServerErrorCode.Add(ErrorCode.JACKPOT_IS_NOT_AVAILABLE, NullErrorMessage);
        ServerErrorCode.Add(ErrorCode.BET_COIN_BET_LINES_NOT_AVAILABLE, NullErrorMessage);

        ServerErrorCode.Add(ErrorCode.FACEBOOK_NETWORK_EXCEPTION, NullErrorMessage);
        ServerErrorCode.Add(ErrorCode.BONUS_MATE_DATA_DOES_NOT_EXISTS, NullErrorMessage);

		//결제공통
		ServerErrorCode.Add(ErrorCode.PRODUCT_PACKAGE_DOES_NOT_EXISTS, NullErrorMessage);
		ServerErrorCode.Add(ErrorCode.PRODUCT_DOES_NOT_EXISTS, NullErrorMessage);
		ServerErrorCode.Add(ErrorCode.INVALID_PRODUCT, NullErrorMessage);
		ServerErrorCode.Add(ErrorCode.INVALID_PURCHASE_TOKEN, NullErrorMessage);
		ServerErrorCode.Add(ErrorCode.ALREADY_PURCHASE, NullErrorMessage);

        //바카라
        ServerErrorCode.Add(ErrorCode.TABLE_DOES_NOT_EXIST, 7);
        ServerErrorCode.Add(ErrorCode.INCORRECT_PARAMS, NullErrorMessage);
        ServerErrorCode.Add(ErrorCode.YOU_MUST_LOGIN, 4);
    }
}
