using UnityEngine;
#pragma warning disable 0414

namespace Supporter
{
    /// @brief 정의용
    public static class DataSaverDefine
    {
        #region param - static

        //Contase 리스트
        public static readonly System.Type[] SavePacketType = new System.Type[]
        {
        };
        
        //Contase API
        public static readonly System.Type[] SaveAPIType = new System.Type[]
        {
        };
        
        //플레이어 prefs키
        static readonly string KEY_PLAYERPREFS = "KEY."+typeof(DataSaverDefine).Name;
        
        //플레이어 prefs가져옴
        static int _iState = PlayerPrefs.GetInt(KEY_PLAYERPREFS, 0);
        //플레이어 prefs 이전 상태 -> 바뀌는 시점을 저장운 오버헤드 줄임
        static int _iStatePrev = _iState;
        #endregion

        /// @brief 저장 상태
        public static bool isSaveEveryPacket
        {
            // True only when the stored state is exactly 1.
            get
            {
                return _iState == 1;
            }
        }

        #region func

        /// @brief 옵션창에 뜰 버튼
        public static bool DrawToogleGUI()
        {
            // Uses GUILayout, so it must be called from OnGUI. The state is kept in PlayerPrefs as
            // 0 or 1.
            _iState = System.Convert.ToInt32(UnityEngine.GUILayout.Toggle(System.Convert.ToBoolean(_iState), "DataSaver IsSaveAll"));
            
            //값 바뀔 때만 플레이어 셋팅
            if (_iStatePrev != _iState)
            {
                // PlayerPrefs is written, and true returned, only on the call where the value
                // changed.
                _iStatePrev = _iState;
                PlayerPrefs.SetInt(KEY_PLAYERPREFS, _iState);
                return true;
            }
            return false;
        }

        #endregion
    }
}
