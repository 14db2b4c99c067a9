/*
 * Exposes the most recently awakened instance through the static Instance field.
 */
using UnityEngine;

public class Slot_PopupManager : MonoBehaviour
{
    public static Slot_PopupManager Instance = null;

    void Awake()
    {
        Instance = this;
    }
}
