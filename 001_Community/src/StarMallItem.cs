/*
 * Holds a star mall entry's featured, popular, sold-out, used and refunded icons.
 */
using UnityEngine;

public class StarMallItem : MonoBehaviour
{
	public GameObject icon_featured;
	public GameObject icon_popuplar;
	public GameObject icon_soldout;
	public GameObject icon_used;
	public GameObject icon_refunded;
}
