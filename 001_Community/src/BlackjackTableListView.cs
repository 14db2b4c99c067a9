/*
 * Rebuilds the lobby's table grid from GameInfoManager's lobby data. Half a second after
 * CreateTableList shows the loading overlay, it replaces the grid's children with one button for
 * each table in the current bet group, then repositions the grid and hides the overlay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BlackjackTableListView : MonoBehaviour {

    public Baccarat.lobbyTableListType tableType;

    // Table Object
    public GameObject pTable;
    public UIGrid tableUIGrid;

    public void Clear()
    {
        foreach (Transform child in tableUIGrid.transform)
        {
            Destroy(child.gameObject);
        }

        // Destroy only takes effect at the end of the frame, so detaching the children keeps them
        // from being laid out with the new ones.
        tableUIGrid.transform.DetachChildren();
    }
    public void CreateTableList(bool showLoading = true)
    {
        BriredorDebug.Log("CreateTableList :: " +BlackjackLobbyUIController.Instance);
        BriredorDebug.Log("CreateTableList :: " + BlackjackLobbyUIController.Instance.miniLoading);
        BlackjackLobbyUIController.Instance.miniLoading.SetActive(showLoading);
        StartCoroutine (CreateTable ());
    }

    IEnumerator CreateTable()
    {
        yield return new WaitForSeconds(0.5f);
        BriredorDebug.Log ("## CreateTableList :: ");
        foreach (Transform child in tableUIGrid.transform) {
            Destroy (child.gameObject);
        }

        tableUIGrid.transform.DetachChildren ();

        foreach(BlackjackLobbyTable data in GameInfoManager.Instance.BlackJackLobbyTablesInfo.Datas.Values)
        {
            // Only tables whose betGroup matches the current global bet group get a button.
            if (data.betGroup == (int)GlobalVariables.curBlackJackBetGroup)
            {
                GameObject tableObj = NGUITools.AddChild(tableUIGrid.gameObject, pTable);
                BlackjackTableButtonView_Normal tableView = tableObj.GetComponent<BlackjackTableButtonView_Normal>();
                tableView.TableButtonSetup(data);
            }
        }

        tableUIGrid.Reposition ();

		BlackjackLobbyUIController.Instance.miniLoading.SetActive(false);
    }
}
