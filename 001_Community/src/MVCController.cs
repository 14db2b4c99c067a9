/*
 * Lazily created single controller holding one MVCModel and one MVCView. SetUserName and
 * SetUserMoney only forward to the model, so Model must be assigned first; MVCSample does so in
 * Awake and MVCView reads it back in Start.
 */
using UnityEngine;

public class MVCController
{
    private static MVCController instace;

    public static MVCController Instace
    {
        get
        {
            if (instace == null)
            {
                instace = new MVCController();
            }
            return instace;
        }
    }

    private MVCModel model;
    public MVCModel Model
    {
        get
        {
            return model;
        }
        set
        {
            model = value;
        }
    }

    private MVCView view;
    public MVCView View
    {
        get
        {
            return view;
        }
        set
        {
            view = value;
        }
    }

    public void SetUserName(string name)
    {
        model.SetUserName(name);
    }

    public void SetUserMoney(int money)
    {
        model.SetUserMoney(money);
    }
}
