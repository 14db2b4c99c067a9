/*
 * Finds every IInitializer under rootObject and runs their CheckInitialize coroutines one after
 * another, waiting for each. progressUISlider shows the fraction completed, and the loader then
 * deactivates its own GameObject.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TableLoading : MonoBehaviour {

	public GameObject rootObject;
	public UISlider progressUISlider;

	private List<IInitializer> initializeList = new List<IInitializer>();

	private int doneCount;

	public void Awake() 
	{
		StartCoroutine(Progess());
	}

	public IEnumerator Progess()
	{
		initializeList = CommonUtils<IInitializer>.FindAll (initializeList, rootObject.transform);

		if(initializeList!=null)
		{
			for(int i=0; i< initializeList.Count; i++)
			{
				IInitializer initializer = initializeList[i];
				yield return StartCoroutine(initializer.CheckInitialize());

				doneCount++;
				// The float casts prevent integer division. For example, three of four done gives
				// 0.75, not 0.
				progressUISlider.sliderValue = (float)doneCount/(float)initializeList.Count;
			}
		}
		gameObject.SetActive (false);
	}
}
