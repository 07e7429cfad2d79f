/*
 * Plays the tLogo textures on a UITexture forward and then backward, one frame every 0.1 seconds.
 */
using UnityEngine;
using System.Collections;

public class LogoAnimation : MonoBehaviour {

    public Texture[] tLogo;

    public bool bLoop = false;

    public UITexture myTexture;
    Transform myTrans;

    private int iLoop = 0;

    void Awake()
    {
        myTrans = this.transform;
    }
	// Use this for initialization
	void Start () {
        myTexture = myTrans.GetComponent<UITexture>();

        StartCoroutine("AniLogo");
	}

    /// <summary>
    /// Each pass shows one frame and restarts itself. With 4 textures the order is 0,1,2,3, a
    /// pause, 3,2, a pause, then 1,2,3 and so on; frame 0 appears only in the first run.
    /// </summary>
    IEnumerator AniLogo()
    {
        yield return YieldCache.WaitForSeconds(0.1f);
        if (bLoop == true)
        {
            if (iLoop > 1)
            {
                Debug.Log("Length : " + iLoop);
                myTexture.mainTexture = tLogo[iLoop];
                iLoop--;
            }
            else
            {
                bLoop = false;
            }
        }
        else
        {
            if (iLoop < tLogo.Length)
            {
                myTexture.mainTexture = tLogo[iLoop];
                iLoop++;
            }
            else
            {
                bLoop = true;
                iLoop--;
            }
        }

        StartCoroutine("AniLogo");
    }
    // Update is called once per frame
    void Update () {
	
	}
}
