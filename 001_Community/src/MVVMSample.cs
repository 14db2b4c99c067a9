/*
 * Creates a TestUserViewModel and sets its name and money; no handler is attached to
 * PropertyChanged, so no notification runs.
 */
using UnityEngine;

public class MVVMSample : MonoBehaviour
{
    UILabel userName;
    UILabel userMoney;
	
	void Start ()
    {
        TestUserViewModel userViewModel = new TestUserViewModel();
        userViewModel.UserName = "Tester";
        userViewModel.UserMoney = 1000;
        
    }
	
	void Update ()
    {
	}
}
