/*
 * Loads scenes asynchronously behind a loading screen, copying progress onto ProgressBar, and
 * hides the table loading UI when a load finishes. Each public entry point starts a coroutine for
 * a fixed scene, and GameLoadStart takes the scene name and an additive flag from the caller.
 * async holds the operation of whichever load started last.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Baccarat;
using BlackJack;
using Newtonsoft.Json.Linq;


public class LobbyLoading : MonoBehaviour {

	public UISlider ProgressBar;
	
	public AsyncOperation async;

    void Start ()
    {        
    }

	void OnDestroy ()
	{
	}

    public void LobbyLoadingStart()        // 인트로 씬 -> 바카라 씬 이동
    {
        StartCoroutine(LoadScene("Table"));
    }    
    
    public void BlackJackLoadingStart() //블랙잭 씬 이동
    {
        StartCoroutine(BlackJackLoad());
    }

    public void BaccaratLobbyLoadingStart() //테이블 씬 -> 바카라 로비 이동
    {
        StartCoroutine(LoadScene("Lobby"));
    }

    public void BlackjackLobbyLoadingStart()//테이블 씬 -> 블랙잭 로비 이동
    {
        StartCoroutine(LoadScene("BlackjackLobby"));
    }

    public void SlotSelectLoadingStart()//테이블 씬 -> 게임 셀렉트 씬 이동
    {
        StartCoroutine(LoadScene("MainScene"));
    }

    public void GameLoadStart(string name, bool isAdditive = false) // 로비 -> 슬롯게임 이동
    {
        StartCoroutine(LoadScene(name, isAdditive));
    }

    /// <summary>
    /// Unlike LoadScene, it does not reset the bar to 0 first or set it to 1 at the end.
    /// </summary>
    private IEnumerator Load ()
	{
        async = Application.LoadLevelAsync("Table");

        while (!async.isDone) {
            
			ProgressBar.sliderValue = async.progress;
			// Progress is polled once per fixed-update step until the operation reports done.
			yield return new WaitForFixedUpdate ();
		}
        CloseLobbyLoading();
	}

    private IEnumerator BlackJackLoad()
    {
        ProgressBar.sliderValue = 0;

        async = Application.LoadLevelAsync("BlackjackTable");

        while (!async.isDone)
        {
            ProgressBar.sliderValue = async.progress;
            yield return new WaitForFixedUpdate();
        }
        ProgressBar.sliderValue = 1;
        CloseLobbyLoading();
    }

	private IEnumerator LoadScene(string name, bool isAdditive = false)
	{
        ProgressBar.sliderValue = 0;

		// Additive loading keeps the current scene loaded. This path is reached only when
		// GameLoadStart is passed true.
		if( isAdditive )
			async = Application.LoadLevelAdditiveAsync(name);
		else
			async = Application.LoadLevelAsync(name);

		while( !async.isDone )
		{
			ProgressBar.sliderValue = async.progress;
			yield return new WaitForFixedUpdate();
		}
        // The loop exits on isDone without a final update, so the bar is set to full here before
        // the loading UI hides.
        ProgressBar.sliderValue = 1;
        CloseLobbyLoading();
	}

    public void CloseLobbyLoading()
    {
        LoadingUIController.Instance.HideTableLoadingUI();
    }
}
