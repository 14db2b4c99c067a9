/*
 * Shows the star-point gauge fill and keeps the latest point total.
 */
using UnityEngine;

public class Slot_StarPointInfo : MonoBehaviour
{
	public UISlider m_StarPointGauge;
	public double m_StarPoint;

	public void RecevStarPoint(int type, float gauge, double point)
	{
		m_StarPointGauge.value = gauge;
		m_StarPoint = point;
	}
}
