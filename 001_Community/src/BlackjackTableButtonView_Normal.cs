/*
 * Turns one lobby table prefab into a clickable table button. Awake points a UIButtonMessage at
 * ClickAction on this object. TableButtonSetup fills the sprites, the bet labels and the seat
 * toggles from a BlackjackLobbyTable, and remembers its table number for the click.
 */
using System.Collections.Generic;
using UnityEngine;

public class BlackjackTableButtonView_Normal : MonoBehaviour
{
    UIButtonMessage uiButtonMessage;
    private string uiImageDefaultName;

    public UISprite modeIcon;
    public UISprite[] tableColorSprites;

    private TableSelectAction buttonAction = new TableSelectAction();

    public UISprite dealer;

    public List<UIToggle> listplayer = new List<UIToggle>();
    public List<GameObject> userProfiles = new List<GameObject>();
    public List<GameObject> joinButtons = new List<GameObject>();
    /// <summary>
    /// Gets or sets baccarat main table number.
    /// </summary>
    /// <value>The baccarat main table number.</value>
    public int tableNumber
    {
        get;
        set;
    }

    void Awake()
    {
        CreateButtonActionComponent();

    }

    protected void CreateButtonActionComponent()
    {
        uiButtonMessage = gameObject.transform.GetComponent<UIButtonMessage>();
        if (uiButtonMessage == null)
             uiButtonMessage = gameObject.AddComponent<UIButtonMessage>();

        // The button message calls ClickAction on this same GameObject when it is clicked.
        SetActionForUIButtonMessage("ClickAction", UIButtonMessage.Trigger.OnClick, gameObject);
    }

    public void ClickAction()
    {
        // Sets the selection; the action then joins that table.
        GlobalVariables.SelectedTableID = tableNumber;
        if (buttonAction != null)
        {
            BriredorDebug.Log("##### ClickAction");
            buttonAction.ClickAction();
        }
    }
    public void SetActionForUIButtonMessage(string functionName, UIButtonMessage.Trigger trigger, GameObject targetObj)
    {
        if (uiButtonMessage != null)
        {
            uiButtonMessage.functionName = functionName;
            uiButtonMessage.trigger = trigger;
            uiButtonMessage.target = targetObj;
        }
    }
    public void TableButtonSetup(BlackjackLobbyTable table)
    {
        tableNumber = table.tableNum;
        if (dealer!= null)
            dealer.spriteName = "Dealer_" + Random.Range(1, 4);

        UILabel[] labels = GetComponentsInChildren<UILabel>();

        foreach ( UISprite t in tableColorSprites)
        {
            t.spriteName = "Table"+ GlobalVariables.curBlackJackBetGroup.ToString();
        }

        for (int i = 0; i < labels.Length; ++i)
        {
            if (labels[i].name == "MinBetLabel")
            {
                labels[i].text = GetConvertChipValue(table.minBet);
                // Each table set up writes the global min and max bet, so after a whole list is
                // built these hold the last table's values.
                GlobalVariables.CurMinBet = table.minBet;
            }
            else if (labels[i].name == "MaxBetLabel")
            {
                labels[i].text = GetConvertChipValue(table.maxBet);
                GlobalVariables.CurMaxBet = table.maxBet;
            }
            else if (labels[i].name == "TableNumLabel")
            {
                labels[i].text = table.tableNum.ToString();
            }
        }

        // Needs at least five entries in both table.users and listplayer. A seat value of 1 turns
        // its toggle on, and any other value turns it off. An empty users array hides all five
        // profiles and leaves the toggles untouched.
        if (table.users.Length > 0)
        {
            for (int i = 0; i < 5; i++)
            {
                listplayer[i].value = table.users[i] == 1 ? true : false;
            }
        }
        else
        {
            for (int i = 0; i < 5; i++)
            {
                userProfiles[i].SetActive(false);
            }
        }
    }
    public static string GetConvertChipValue(double chips)
    {
        string chipValue = string.Empty;
        // "#,##0" rounds to whole units. For example, 1,600,000 gives "2M" and 1,234 gives "1K".
        // 999,999 fails the million test, so it becomes "1,000K". Negative amounts fall to the
        // last branch, so -5000 gives "-5,000".
        if ((chips / 1000000) >= 1)
        {
            chipValue = string.Format("{0:#,##0}", (chips / 1000000)) + "M";
        }
        else if ((chips / 1000) >= 1)
        {
            chipValue = string.Format("{0:#,##0}", (chips / 1000)) + "K";
        }
        else
        {
            chipValue = string.Format("{0:#,##0}", chips);
        }
        return chipValue;
    }
}
