/*
 * Has no members of its own beyond those of MonoBehaviour.
 */
using UnityEngine;

public class BlackjackUserCard : MonoBehaviour
{
}
