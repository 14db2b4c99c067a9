/*
 * Toggles piping on a Piping card from the Space key or an on-screen button. Start applies the
 * initial pipingOn value and registers PipingFinish as the card-open callback; Update and OnGUI
 * both flip the same flag, push it through PipingOn and refresh pipingState, the button's label.
 */
using UnityEngine;

public class PipingTest : MonoBehaviour {

    public Piping testCard;

    bool pipingOn = true;
    string pipingState = string.Empty;

    void Start()
    {
        testCard.PipingOn(pipingOn);

        testCard.PipingCardOpenAction = PipingFinish;

        if (pipingOn)
        {
            pipingState = "Piping On";
        }
        else
        {
            pipingState = "Piping Off";
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            pipingOn = !pipingOn;
            testCard.PipingOn(pipingOn);

            if (pipingOn)
            {
                pipingState = "Piping On";
            }
            else
            {
                pipingState = "Piping Off";
            }
        }
    }

    void OnGUI()
    {
        // The label shows the state now in force, so pressing a button reading Piping On switches
        // piping off.
        if (GUI.Button(new Rect(10, 10, 100, 30), pipingState))
        {
            pipingOn = !pipingOn;
            testCard.PipingOn(pipingOn);

            if (pipingOn)
            {
                pipingState = "Piping On";
            }
            else
            {
                pipingState = "Piping Off";
            }
        }
    }

    public void PipingFinish()
    {
        BriredorDebug.Log("PipingFinish");
    }
}
