/*
 * Declares one ClickAction method for lobby buttons to implement.
 */
using UnityEngine;

public interface ILobbyButtonAction
{
    void ClickAction();
}
