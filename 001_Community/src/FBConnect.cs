/*
 * Loads the scene named "LoginScene" when connect is called.
 */
using UnityEngine;
using Facebook;
using Facebook.Unity;

public class FBConnect : MonoBehaviour
{
    public void connect()
    {
        Application.LoadLevel("LoginScene");
    }
}
