/*
 * Reads the HelpText table from the SQLite database embedded in PrefabManager's btdtabletext asset
 * and stores each row's ID and USA text in Datas. Rows are kept as PopupMessageData.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class HelpTextData
{
    public int ID;
    public string Text_USA;
}

public class Table_HelpText
{
    public Dictionary<int, PopupMessageData> Datas = new Dictionary<int, PopupMessageData>();

    SQLiteDB Systemdb;

    public Table_HelpText()
    {

    }

    public void LoadTable()
    {

        // Clearing first lets a second LoadTable replace the data instead of hitting duplicate
        // keys.
        if (Datas.Count > 0)
            Datas.Clear();

        Systemdb = new SQLiteDB();


        TextAsset binAsset = PrefabManager.Instance.btdtabletext;


        // The database is opened from the asset's bytes in memory, so no file is written to disk.
        MemoryStream memsystemStream = new MemoryStream(binAsset.bytes);


        string result = string.Empty;

        Systemdb.OpenStream("btdtabletext", memsystemStream);

        result += "Database created! named stream: " + "memsystemStream";


        string stQuery = "SELECT * FROM HelpText";

        SQLiteQuery qrsys = new SQLiteQuery(Systemdb, stQuery);



        while (qrsys.Step())
        {
            PopupMessageData newInfo = new PopupMessageData();

            // ID is read as a double and truncated to int. Two rows with the same ID make
            // Datas.Add throw and stop the load partway.
            newInfo.ID = (int)qrsys.GetDouble("ID");
            newInfo.Text_USA = qrsys.GetString("USA");
            Datas.Add(newInfo.ID, newInfo);
        }
    }
}
