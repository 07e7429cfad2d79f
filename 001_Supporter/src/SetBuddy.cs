/*
 * Fills one buddy row from a buddy info object and asks the lobby for that buddy's profile when
 * clicked. SetBuddyLabel must run first, so that iUserUSN holds the buddy's number.
 */
using UnityEngine;

public class SetBuddy : MonoBehaviour {

    public UITexture texMyProfile;
    public UILabel lblName;
    public UILabel lblState;
    public int iUserUSN;

    public void SetBuddyLabel(object obj)
    {
        // Any other object type leaves the row unchanged.
        if (obj is stAPI_BUDDY_INFO)
        {
            stAPI_BUDDY_INFO Buddy = obj as stAPI_BUDDY_INFO;
            // Drops the first and last character, so "[abc]" shows "abc". The nickname must have
            // at least two characters.
            lblName.text = Buddy.strNickName.Substring(1, Buddy.strNickName.Length - 2);
            iUserUSN = Buddy.iUsn;
            // A value of -2 shows Offline in grey; any other value shows Online in green.
            if (Buddy.iStateLogin == -2)
            {
                lblState.color = new Color(0.5f, 0.5f, 0.5f);
                lblState.text = "Offline";
            } else
            {
                lblState.color = new Color(0f, 0.69f, 0.313f);
                lblState.text = "Online";
            }

            Singleton<TextureManager>.Instance.WebDownloadCacheMemory(Buddy.strAvataURL, texMyProfile, null, true);
        }
    }

    public void OnClickProfile()
    {
        Debug.Log("OnClickProfile SendPacket Profile UserNO:" + iUserUSN );
        LMCS_UserProfileReq packet = new LMCS_UserProfileReq();
        packet.nUserNo = iUserUSN;
        packet.LWord = 24585;
        packet.HWord = 20485;
        NetworkManager.SendPacketToLobby(packet);
    }

}
