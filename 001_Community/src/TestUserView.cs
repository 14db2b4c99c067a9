/*
 * Offers an Action<string>-shaped handler for PropertyChanged that logs a fixed message.
 */
using UnityEngine;

public class TestUserView : MonoBehaviour
{
    private TestUserViewModel viewModel;

    void Awake()
    {
    }

    public void OnPropertyChanged(string propertyName)
    {
        BriredorDebug.Log("propertyName");
    }
}
