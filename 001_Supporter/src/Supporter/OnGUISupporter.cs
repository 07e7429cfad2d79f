/*
 * Draws an IMGUI button at the screen position of a world point or transform, using PopupManager's
 * camera. The public overload passes the transform's position to the private one. That one offsets
 * the point, scales the size by the camera's lossy scale, projects both to screen space, and flips
 * y into GUI coordinates. Like any GUI.Button, it has to run inside OnGUI, and it returns true on
 * the frame the button is clicked.
 */
using UnityEngine;

#pragma warning disable 414

namespace Supporter
{
    public static class OnGUISupporter
    {
        /// <summary>
        /// UICamera에 월드스페이스에서 OnGUI 버튼 출력
        /// </summary>
        /// <param name="__trsGameObject">OnGUI 기준점(게임오브젝트)</param>
        /// <param name="__strButtonMsg">OnGUI 버튼 메세지</param>
        /// <param name="__fGUIButtonAddForceX">OnGUI 버튼 X축 강제위치</param>
        /// <param name="__fGUIButtonAddForceY">OnGUI 버튼 Y축 강제위치</param>
        /// <returns>버튼 눌림 유무</returns>
        public static bool DrawOnGUIButtonOnGameObject(Transform __trsGameObject,
                                                       string __strButtonMsg  = "",
                                                       float  __fGUIButtonAddForceX    = 0.0f, 
                                                       float  __fGUIButtonAddForceY    = 0.0f,
                                                       float  __fGUIButtonSizeWidth    = 50.0f,
                                                       float  __fGUIButtonSizeHeight   = 50.0f)
        {
            return DrawOnGUIButtonOnGameObject(__trsGameObject.position,
                                               __strButtonMsg, 
                                               __fGUIButtonAddForceX, 
                                               __fGUIButtonAddForceY, 
                                               __fGUIButtonSizeWidth, 
                                               __fGUIButtonSizeHeight);
        }
        
        static bool DrawOnGUIButtonOnGameObject(Vector3 __vec3Pos,
                                                string  __strButtonMsg        = "",
                                                float   __fGUIButtonAddForceX      = 0.0f, 
                                                float   __fGUIButtonAddForceY      = 0.0f,
                                                float   __fGUIButtonSizeWidth      = 50.0f,
                                                float   __fGUIButtonSizeHeight     = 50.0f)
        {
            var cam = PopupManager.Instance._objCamera;
            // Without a camera, nothing is drawn and false is returned.
            if (cam == null)
            {
                return false;
            }

            // Offsets and sizes are given in the camera's unscaled units and are multiplied by its
            // world scale before projection.
            __vec3Pos.x += __fGUIButtonAddForceX * cam.gameObject.transform.lossyScale.x;
            __vec3Pos.y += __fGUIButtonAddForceY * cam.gameObject.transform.lossyScale.y;
            
            __fGUIButtonSizeWidth  *= cam.gameObject.transform.lossyScale.x;
            __fGUIButtonSizeHeight *= cam.gameObject.transform.lossyScale.y;
            
            var _vec3ScenePos   = cam.WorldToScreenPoint(__vec3Pos);
            // The size is projected as if it were a point. Subtracting the screen center then
            // turns it into a pixel size, taking the world origin as the point that projects to
            // the screen center.
            var _vec3SceneScale = cam.WorldToScreenPoint(new Vector3(__fGUIButtonSizeWidth,__fGUIButtonSizeHeight,1));

            _vec3SceneScale.x -= UnityEngine.Screen.width * 0.5f;
            _vec3SceneScale.y -= UnityEngine.Screen.height * 0.5f;

            // Screen y grows upward and GUI y grows downward, so the top edge is Screen.height
            // minus the center y minus half the height. A center of (400,300) and a size of 50x40
            // on a 600-pixel-high screen give Rect(375, 280, 50, 40).
            if(GUI.Button(new Rect(_vec3ScenePos.x - _vec3SceneScale.x * 0.5f
                                    ,-_vec3ScenePos.y - _vec3SceneScale.y * 0.5f +Screen.height
                                    ,_vec3SceneScale.x
                                    ,_vec3SceneScale.y)
                                    ,__strButtonMsg))
            {                
                return true;
            }

            return false;
        }
    }
}
