/*
 * Clicking this collider toggles the linked card's peel orientation.
 */
using UnityEngine;

public class RotArea : MonoBehaviour
{
    public Piping piping;

    private void OnMouseDown()
    {
        piping.Rotation();
    }
}
