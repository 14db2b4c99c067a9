/*
 * Registers three scene buttons, found by object name, with one shared Mediator before BtnView
 * sends; each Receive skips its own name, so only BtnBook and BtnSearch log it.
 */
using UnityEngine;

public class MediatorSample : MonoBehaviour {

    Mediator mediator = new Mediator();
    void Start ()
    {
        BtnView btnView = GameObject.Find("BtnView").GetComponent<BtnView>();
        BtnBook btnBook = GameObject.Find("BtnBook").GetComponent<BtnBook>();
        BtnSearch btnSearch = GameObject.Find("BtnSearch").GetComponent<BtnSearch>();

        btnView.Register(mediator);
        btnBook.Register(mediator);
        btnSearch.Register(mediator);

        btnView.Send("뷰 입니다.");
    }
}
