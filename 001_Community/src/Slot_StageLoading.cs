/*
 * Runs a stage loading screen. Start empties the bar and plays the loading music that matches
 * m_SceneName, and the first Update starts LoadingUpdate once. After 1.5 seconds that coroutine
 * either hands the scene name to AssetBundleLoader's download coroutine or loads the scene
 * asynchronously, copying its progress into m_LoadingBar at each fixed step. RecevSceneData must
 * set the name before Start for the music choice to see it; the load reads the name later.
 */
using UnityEngine;
using System.Collections;

public class Slot_StageLoading : MonoBehaviour
{
    public static Slot_StageLoading Instance = null;

    public GameObject m_BarAni;
    public UISlider m_LoadingBar;

    public string m_SceneName = null;
    bool m_bNextScene = false;

    /// <summary>
    /// One-shot gate so LoadingUpdate starts only once per Start.
    /// </summary>
    bool m_bUpdate = true;
    /// <summary>
    /// Chooses between the asset bundle download path and a direct async scene load.
    /// </summary>
    public bool m_bAssetDownLoad = true;

    void Awake()
    {
        Instance = this;
    }

	// Use this for initialization
	void Start ()
    {
        m_bUpdate = true;
        m_LoadingBar.value = 0.0f;

        // Names other than SlotGame01 to SlotGame09 play no loading music.
        if (m_SceneName == "SlotGame01")
            SoundManager.PlayCappedSFX("Slot_Loading_Stage_1_BGM", "Slot_Stage", float.MaxValue, float.MaxValue, Vector3.zero);
        else if (m_SceneName == "SlotGame02")
            SoundManager.PlayCappedSFX("Slot_Loading_Stage_2_BGM", "Slot_Stage", float.MaxValue, float.MaxValue, Vector3.zero);
        else if (m_SceneName == "SlotGame03")
            SoundManager.PlayCappedSFX("Slot_Loading_Stage_3_BGM", "Slot_Stage", float.MaxValue, float.MaxValue, Vector3.zero);
        else if (m_SceneName == "SlotGame04")
            SoundManager.PlayCappedSFX("Slot_Loading_Stage_4_BGM", "Slot_Stage", float.MaxValue, float.MaxValue, Vector3.zero);
        else if (m_SceneName == "SlotGame05")
            SoundManager.PlayCappedSFX("Slot_Loading_Stage_5_BGM", "Slot_Stage", float.MaxValue, float.MaxValue, Vector3.zero);
        else if (m_SceneName == "SlotGame06")
            SoundManager.PlayCappedSFX("Slot_Loading_Stage_6_BGM", "Slot_Stage", float.MaxValue, float.MaxValue, Vector3.zero);
        else if (m_SceneName == "SlotGame07")
            SoundManager.PlayCappedSFX("Slot_Loading_Stage_7_BGM", "Slot_Stage", float.MaxValue, float.MaxValue, Vector3.zero);
        else if (m_SceneName == "SlotGame08")
            SoundManager.PlayCappedSFX("Slot_Loading_Stage_8_BGM", "Slot_Stage", float.MaxValue, float.MaxValue, Vector3.zero);
        else if (m_SceneName == "SlotGame09")
            SoundManager.PlayCappedSFX("Slot_Loading_Stage_9_BGM", "Slot_Stage", float.MaxValue, float.MaxValue, Vector3.zero);

    }

	// Update is called once per frame
	void Update ()
    {
        if (m_bUpdate == true)
        {
            // Clearing the gate right after the start keeps later frames from launching more
            // copies of the coroutine.
            StartCoroutine(LoadingUpdate());
            m_bUpdate = false;
        }
        else if(m_bNextScene == true)
        {
            m_bNextScene = false;
        }
	}

    public void RecevSceneData(string name)
    {
        m_SceneName = name;
    }

    IEnumerator LoadingUpdate()
    {
        m_LoadingBar.value = 0.0f;
        yield return new WaitForSeconds(1.5f);

        if (m_bAssetDownLoad)
        {
            // On this path the bar is not advanced here; the bundle loader's coroutine runs on
            // this component.
            StartCoroutine(AssetBundleLoader.Instance.GameAssetBundleDownload(m_SceneName));
        }
        else
        {
            AsyncOperation async = Application.LoadLevelAsync(m_SceneName);

            while (!async.isDone)
            {
                // progress is copied once per fixed update until the operation reports done.
                m_LoadingBar.value = async.progress;

                yield return new WaitForFixedUpdate();
            }
        }
    }
}
