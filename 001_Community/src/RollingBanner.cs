/*
 * Fetches a list of banners, downloads each image and cross-fades the loaded ones in a loop. Start
 * asks DBManager for the banner rows and starts one loadBannerTexture coroutine per usable row.
 * Each finished download is put into texList in row order, and the first success calls
 * StartBannerEff, which starts the SetRollBanner → FadeIn → WaitForFadeOut cycle. The coroutines
 * only change alpha and prevAlpha; Update copies them onto the current and previous textures every
 * frame. link reports the location of the banner now on screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RollingImgData
{
    public string imgURL;
    public int imgLoc;

    public RollingImgData(string _imgURL, int _imgLoc)
    {
        imgURL = _imgURL;
        imgLoc = _imgLoc;
    }
};

public class RollingBanner : MonoBehaviour
{
    public static RollingBanner Instance;
    public List<RollingImgData> listRollingImgData = new List<RollingImgData>();
    public List<string> urlList = new List<string>();
    public List<int> locList = new List<int>();
    public GameObject[] bannerUItex;
    public GameObject Loading_Img;

    private List<UITexture> texList = new List<UITexture>();
    /// <summary>
    /// One-based location of the banner now shown; link sends it out, and location n is drawn by
    /// bannerUItex[n - 1].
    /// </summary>
    private int curLoc = 1;
    private int ListCurIndex = 0;
    private int ListPrevIndex = 0;
    /// <summary>
    /// Number of downloads that have failed so far; loadBannerTexture subtracts it to turn a row
    /// index into a locList and texList index.
    /// </summary>
    private int failedCount = 0;
    /// <summary>
    /// Turns true once the first texture is shown. It stops StartBannerEff from starting the cycle
    /// again and lets Update begin writing colors.
    /// </summary>
    private bool CoroutineFlag;
    /// <summary>
    /// Opacity of the incoming banner, which FadeIn raises from 0 while prevAlpha falls from 1 for
    /// the outgoing one.
    /// </summary>
    private float alpha;
    private float prevAlpha = 1.0f;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        alpha = 0;
        prevAlpha = 1;
        curLoc = 1;
        locList.Clear();
        texList.Clear();
        CoroutineFlag = false;
        Loading_Img.SetActive(true);
        DBManager.Instance.GetRollingBanner(banners =>
        {
            for (int i = 0; i < banners.Count; i++)
            {
                // A banner without an address is left out, so locList keeps texList's order.
                if (string.IsNullOrEmpty((string)banners[i]["img_url"]))
                    continue;
                urlList.Add((string)banners[i]["img_url"]);
                locList.Add((int)banners[i]["img_loc"]);
                StartCoroutine(loadBannerTexture(urlList.Count - 1));
            }
        });
    }

    void Update()
    {
        // While texList holds a single entry, both indexes are 0 and prevAlpha is written last, so
        // the lone banner shows at full opacity.
        if (CoroutineFlag && texList.Count - 1 >= ListCurIndex)
        {
            if( texList[ListCurIndex] != null)
                texList[ListCurIndex].color = new Color(1,1,1,alpha);

            if (texList[ListPrevIndex] != null)
                texList[ListPrevIndex].color = new Color(1, 1, 1, prevAlpha);
        }
    }

    public void link()
    {
        EventManager.InvokeEvent(EventManager.EVENTTYPE.RollingBannerLoc, new object[] { curLoc });
    }

    public IEnumerator loadBannerTexture(int i)
    {
		if (string.IsNullOrEmpty(urlList[i]))
			yield break;

		WWW www = new WWW(System.Uri.EscapeUriString(urlList[i]));
        yield return www;
        // texList follows locList's order whichever download ends first. A banner that failed
        // to download gives up its place in locList at its turn, and the ones after it move up.
        while (texList.Count + failedCount < i)
            yield return null;
        // Example with rows 0, 1 and 2 where row 1 fails: row 2 waits until texList.Count (1) plus
        // failedCount (1) reaches 2. Then i becomes 1 and reads locList[1], which holds row 2's
        // location after the removal.
        i -= failedCount;
        if (www.error != null)
        {
            locList.RemoveAt(i);
            failedCount++;
            yield break;
        }

        // Locations are one-based, so location 3 uses bannerUItex[2]. The texture starts
        // transparent and appears only through the fade.
        bannerUItex[locList[i]-1].SetActive(true);
        bannerUItex[locList[i]-1].GetComponent<UITexture>().mainTexture = www.texture;
        bannerUItex[locList[i]-1].GetComponent<UITexture>().alpha = 0;
        texList.Add(bannerUItex[locList[i]-1].GetComponent<UITexture>());
        // Called after every successful download, but only the first call has any effect.
        StartBannerEff();
    }

    public void StartBannerEff()
    {
        if (!CoroutineFlag)
        {
            Loading_Img.SetActive(false);
            SetRollBanner(locList[0]);
            // The first banner is shown at full opacity at once, so nothing waits for a fade while
            // only one image is loaded.
            bannerUItex[locList[0]-1].GetComponent<UITexture>().alpha = 1;

            CoroutineFlag = true;
        }
    }

    IEnumerator WaitForDLImage()
    {
        yield return new WaitForSeconds(0.5f);
        SetRollBanner(locList[0]);
    }

    void SetRollBanner(int loc)
    {
        // With one texture there is nothing to fade to, so WaitForDLImage calls back here every
        // 0.5 s until another download arrives.
        if (texList.Count == 1)
        {
            curLoc = locList[0];
            StartCoroutine(WaitForDLImage());
            return;
        }

        // Moves forward in a cycle and keeps the outgoing index. With 3 textures, current 2
        // becomes previous 2 and the new current is 0.
        if (texList.Count - 1 > ListCurIndex)
        {
            ListPrevIndex = ListCurIndex;
            ListCurIndex++;
        }
        else
        {
            ListPrevIndex = texList.Count - 1;
            ListCurIndex = 0;
        }

        curLoc = locList[ListCurIndex];
        // The banner being shown sits at z 0 and all the others at z -3.
        texList[ListCurIndex].transform.localPosition = new Vector3(0, 0, 0);

        for (int i = 0; i < texList.Count; i++)
        {
            if (i != ListCurIndex)
            {
                texList[i].transform.localPosition = new Vector3(0, 0, -3);
            }
        }
        StartCoroutine(FadeIn());
    }

    IEnumerator FadeIn( )
    {
        // Each step waits 0.05 s and moves both values by 0.05, so about 20 steps (roughly 1 s)
        // take alpha from 0 to 1 and prevAlpha from 1 to 0.
        yield return new WaitForSeconds(0.05f);
        if( alpha < 1 )
        {
            prevAlpha -= 0.05f;
            alpha +=  0.05f;
            StartCoroutine(FadeIn());
        }
        else
        {
            StartCoroutine(WaitForFadeOut());
        }
    }

    IEnumerator WaitForFadeOut()
    {
        StopCoroutine(FadeIn());
        // Holds the banner for 1.5 s, then resets the values before the next switch. The banner
        // that just faded in becomes the previous index at prevAlpha 1, so it stays fully visible
        // while the next one fades in.
        yield return new WaitForSeconds(1.5f);
        prevAlpha = 1;
        alpha = 0;
        SetRollBanner(locList[ListCurIndex]);
    }

    IEnumerator BannerFadeIn()
    {
        yield return new WaitForSeconds(0.5f);
        SetRollBanner(curLoc);
    }
}
