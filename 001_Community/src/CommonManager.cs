/*
 * Exposes the last instance to run Awake, giving other code access to the popup, top and under
 * views.
 */
using UnityEngine;

public class CommonManager : MonoBehaviour
{
	public static CommonManager Instance = null;
		public CommonPopupView m_PopupView;
		public CommonTopView m_TopView;
		public CommonUnderView m_UnderView;	
		
		void Awake()
		{
				Instance = this;
		}
}
