/*
 * Small math helpers: one interpolates along an arc between two points, and two convert between
 * Color32 and an 8-digit RGBA hex string. GetColorFromHex reads that string back and also accepts
 * 6 digits.
 */
using UnityEngine;
using System.Globalization;

#pragma warning disable 414

namespace Supporter
{
    public static class CalculateSupporter
    {
        public static Vector3 GetSlerp(Vector3 __vec3A, Vector3 __vec3B, float __time, bool __isClockwise = false)
        {
            Vector3 _vec3MidPos = (__vec3A + __vec3B) * 0.5f;
            // The clockwise flag raises the pivot by one unit on y. For A=(0,0,0) and B=(2,0,0)
            // the pivot becomes (1,1,0), and Slerp of (-1,-1,0) to (1,-1,0) at t=0.5 gives
            // (0,-1.414,0), so the result is (1,-0.414,0), below the straight line.
            _vec3MidPos -= new Vector3(0,( __isClockwise ? -1 : 0),0);

            Vector3 _vec3A = __vec3A - _vec3MidPos;
            Vector3 _vec3B = __vec3B - _vec3MidPos;
   
            return Vector3.Slerp(_vec3A,_vec3B, __time) + _vec3MidPos;
        }

        /// <summary>
        /// 색상을 16진수 id로 변환
        /// </summary>
        /// <param name="__color32"></param>
        /// <returns></returns>
        public static string GetHexFromColor(Color32 __color32)
        {
            // Each channel becomes two uppercase hex digits in R,G,B,A order, so
            // Color32(255,128,0,255) gives "FF8000FF".
            return __color32.r.ToString("X2")
                 + __color32.g.ToString("X2")
                 + __color32.b.ToString("X2")
                 + __color32.a.ToString("X2"); 
        }

        /// <summary>
        /// 16진수 id를 색상으로 변환
        /// </summary>
        /// <param name="__strHex"></param>
        /// <returns></returns>
        public static Color GetColorFromHex(string __strHex)
        {
            //1. 컬러 문자열 성분 분리
            byte cRed = byte.Parse(__strHex.Substring(0, 2), NumberStyles.HexNumber);
            byte cGreen = byte.Parse(__strHex.Substring(2, 2), NumberStyles.HexNumber);
            byte cBlue = byte.Parse(__strHex.Substring(4, 2), NumberStyles.HexNumber);
     
            //2. 분리된 컬러 반환
            byte cAlpha;
            // Only an exact length of 8 reads an alpha pair, so "FF8000" gets alpha 255. A string
            // shorter than 6 characters makes Substring throw.
            if (__strHex.Length == 8)
            {
                cAlpha = byte.Parse(__strHex.Substring(6, 2), NumberStyles.HexNumber);
            }
            else
            {
                cAlpha = 255; //알파 없는 16진수 처리
            }
   
            return new Color32(cRed, cGreen, cBlue,cAlpha);
        }
    }
}
