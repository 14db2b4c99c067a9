/*
 * Loads the TableMessage table from the embedded btdtabletext SQLite asset into Datas, keyed by
 * row ID, with the USA column as the text. Rows are stored as PopupMessageData.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class TableMessageData
{
    public int ID;
    public string Text_USA;
}

public class Table_TableMessage
{
	public Dictionary<int, PopupMessageData> Datas = new Dictionary<int, PopupMessageData>();

	SQLiteDB Systemdb;

	public Table_TableMessage()
	{

	}

	public void LoadTable()
	{

        // Clearing first makes a reload replace the data instead of failing on keys already
        // present.
        if (Datas.Count > 0)
			Datas.Clear();

		Systemdb = new SQLiteDB();


		TextAsset binAsset = PrefabManager.Instance.btdtabletext;


		// The asset bytes are read through a memory stream, so each load opens a fresh in-memory
		// database.
		MemoryStream memsystemStream = new MemoryStream(binAsset.bytes);


		string result = string.Empty;

		Systemdb.OpenStream("btdtabletext", memsystemStream);

		result += "Database created! named stream: " + "memsystemStream";


		string stQuery = "SELECT * FROM TableMessage";

		SQLiteQuery qrsys = new SQLiteQuery(Systemdb, stQuery);



		while (qrsys.Step())
		{
            PopupMessageData newInfo = new PopupMessageData();
            // ID is truncated from double to int. A repeated ID makes Datas.Add throw and leaves
            // only the rows read before it.
            newInfo.ID = (int)qrsys.GetDouble("ID");
            newInfo.Text_USA = qrsys.GetString("USA");
            Datas.Add(newInfo.ID, newInfo);
        }
	}
}
