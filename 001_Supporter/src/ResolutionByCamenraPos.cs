/*
 * Each frame, if the target camera is active and its aspect ratio differs from the last value
 * seen, moves the camera's local z to a distance chosen by aspect band. Narrower ratios get a more
 * negative z.
 */
using UnityEngine;

public class ResolutionByCamenraPos : MonoBehaviour {

    const float RATIO_19Point5_CLONE_9 = 2.08533f;
    const float RATIO_2_CLONE_1 = 2f;
    const float RATIO_16_CLONE_9 = 1.77f;
    const float RATIO_16_CLONE_10 = 1.6f;
    const float RATIO_3_CLONE_2 = 1.5f;
    const float RATIO_4_CLONE_3 = 1.3333333f;
    public float curRatio = 0f;
    public Camera camera_target = null;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (camera_target == null || !camera_target.gameObject.activeSelf)
            return;

        // curRatio starts at 0, so the first active frame always positions the camera; after that
        // it reacts only when the aspect changes, compared exactly.
        if ( curRatio != camera_target.aspect )
        {
            curRatio = camera_target.aspect;
            // screen width, height 보정.
            int width = Screen.width;

            // This width is derived from the height times the aspect and is used only in the log.
            width = (int)(Screen.height * curRatio);
            

            Debug.Log("cur ratio : " + camera_target.aspect);
            Debug.Log("Screen Width : " + width);
            Vector3 localPos = camera_target.transform.localPosition;

            // Example: 1920×1080 gives about 1.778, which falls in the 16:9 band (at least 1.77,
            // below 2), so z is -3161. 2560×1600 gives exactly 1.6, the 16:10 band, so z is -3510.
            // The three widest bands share -3161.
            if (curRatio >= RATIO_19Point5_CLONE_9)
            {
                Debug.Log("19.5:9");
                localPos.z = -3161;

                camera_target.transform.localPosition = localPos;
            }
            else if (curRatio < RATIO_19Point5_CLONE_9 && curRatio >= RATIO_2_CLONE_1)
            {
                Debug.Log("2:1");
                localPos.z = -3161;

                camera_target.transform.localPosition = localPos;
            }
            else if (curRatio < RATIO_2_CLONE_1 && curRatio >= RATIO_16_CLONE_9)
            {
                Debug.Log("16:9");
                localPos.z = -3161;

                camera_target.transform.localPosition = localPos;
            }
            else if (curRatio < RATIO_16_CLONE_9 && curRatio >= RATIO_16_CLONE_10)
            {
                Debug.Log("16:10");
                localPos.z = -3510;

                camera_target.transform.localPosition = localPos;
            }
            else if (curRatio < RATIO_16_CLONE_10 && curRatio >= RATIO_3_CLONE_2)
            {
                Debug.Log("3:2");
                localPos.z = -3745;

                camera_target.transform.localPosition = localPos;
            }
            else
            {
                Debug.Log("4:3");
                localPos.z = -4215;
                
                camera_target.transform.localPosition = localPos;
            }
        }

    }
}
