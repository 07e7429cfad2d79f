/*
 * Draws colored lines with Unity's immediate-mode GL API using one shared material built from
 * inline shader source. Begin applies the material and opens a GL.LINES batch in one color.
 * DrawLine and both DrawBox overloads only emit vertex pairs, so they must be called between Begin
 * and End. DrawRect applies the material and opens and closes its own batch. SetWorldMatrix sets
 * GL.modelview from Camera.current and an object matrix, so it needs a camera that is rendering.
 */
using UnityEngine;

namespace syviTia {
	public class GLHelper {

        /// <summary>
        /// Created on the first call that needs it and then shared by every drawing call.
        /// </summary>
        static Material _lineMtrl;
        /// <summary>
        /// GL로 선을 그리기 위한 셰이더를 만든다.
        /// </summary>
        static void CreateLineMtrl()
        {
            if (null != _lineMtrl)
            {
                return;
            }

            // The shader blends by source alpha and turns off depth writes, culling and fog, so
            // semi-transparent colors blend and lines show from either side without writing depth.
            _lineMtrl = new Material("Shader \"Lines/Colored Blended\" {SubShader { Pass {     Blend SrcAlpha OneMinusSrcAlpha     ZWrite Off Cull Off Fog { Mode Off }     BindChannels {      Bind \"vertex\", vertex Bind \"color\", color }} } }");
            // HideAndDontSave keeps the material and its shader out of the hierarchy and out of
            // saved scenes, and stops Unity from unloading them as unused.
            _lineMtrl.hideFlags = HideFlags.HideAndDontSave;
            _lineMtrl.shader.hideFlags = HideFlags.HideAndDontSave;

        }

        /// <summary>
        /// Drawing Line을 렌더링 하기 위해 초기화 한다.
        /// </summary>
        public static void Begin( Color color )
        {
            CreateLineMtrl();

            // set the current material
            _lineMtrl.SetPass(0);

            // In GL.LINES mode, each pair of vertices sent before End becomes one separate
            // segment.
            GL.Begin(GL.LINES);
            GL.Color(color);
        }

        public static void DrawLine( Vector3 p1, Vector3 p2 )
        {
            GL.Vertex(p1);
            GL.Vertex(p2);
        }

        /// <summary>
        /// Draws in the z = 0 plane under the current matrices; each corner is sent twice because
        /// GL.LINES needs both ends of every edge.
        /// </summary>
        public static void DrawRect(Rect rt, Color color)
        {
            CreateLineMtrl();

            // set the current material
            _lineMtrl.SetPass(0);

            GL.Begin(GL.LINES);
            GL.Color(color);
            GL.Vertex( new Vector3(rt.xMin, rt.yMin, 0));
            GL.Vertex( new Vector3(rt.xMax, rt.yMin, 0));

            GL.Vertex( new Vector3(rt.xMax, rt.yMin, 0));
            GL.Vertex( new Vector3(rt.xMax, rt.yMax, 0));

            GL.Vertex( new Vector3(rt.xMax, rt.yMax, 0));
            GL.Vertex( new Vector3(rt.xMin, rt.yMax, 0));

            GL.Vertex( new Vector3(rt.xMin, rt.yMax, 0));
            GL.Vertex( new Vector3(rt.xMin, rt.yMin, 0));
            GL.End();
        }


        /// <summary>
        /// size is a half-extent around the origin, since each corner sits at plus or minus size.
        /// So size (1, 2, 3) gives a box 2 wide, 4 high and 6 deep. The 24 vertices form the bottom
        /// ring at -size.y, four verticals, and the top ring at +size.y.
        /// </summary>
        public static void DrawBox(Vector3 size)
        {
            Vector3 lt = new Vector3(-size.x, -size.y, -size.z);
            Vector3 lb = new Vector3(-size.x, -size.y, size.z);
            Vector3 rb = new Vector3( size.x, -size.y, size.z);
            Vector3 rt = new Vector3( size.x, -size.y, -size.z);


            Vector3 Lt = new Vector3(-size.x, size.y, -size.z);
            Vector3 Lb = new Vector3(-size.x, size.y, size.z);
            Vector3 Rb = new Vector3( size.x, size.y, size.z);
            Vector3 Rt = new Vector3( size.x, size.y, -size.z);

            GL.Vertex(lt);  GL.Vertex(lb);
            GL.Vertex(lb);  GL.Vertex(rb);
            GL.Vertex(rb);  GL.Vertex(rt);
            GL.Vertex(rt);  GL.Vertex(lt);

            GL.Vertex(lt);  GL.Vertex(Lt);
            GL.Vertex(lb);  GL.Vertex(Lb);
            GL.Vertex(rb);  GL.Vertex(Rb);
            GL.Vertex(rt);  GL.Vertex(Rt);

            GL.Vertex(Lt);  GL.Vertex(Lb);
            GL.Vertex(Lb);  GL.Vertex(Rb);
            GL.Vertex(Rb);  GL.Vertex(Rt);
            GL.Vertex(Rt);  GL.Vertex(Lt);

        }


        /// <summary>
        /// Same twelve-edge box as DrawBox(size), shifted to center; size is again a half-extent.
        /// </summary>
        public static void DrawBox( Vector3 center, Vector3 size)
        {
            Vector3 lx = Vector3.right * size.x;
            Vector3 ly = Vector3.up * size.y;
            Vector3 lz = Vector3.forward * size.z;

            Vector3[] pts = { 
                center - lx - ly - lz, center - lx - ly + lz,
                center + lx - ly + lz, center + lx - ly - lz,//bottum

                center - lx + ly - lz, center - lx + ly + lz,
                center + lx + ly + lz, center + lx + ly - lz,//top
            };
           
            // Each pass emits bottom edge i, top edge i and the vertical at corner i. The (i + 1)
            // % 4 wraps the ring, so i = 3 links corner 3 back to corner 0.
            for( int i = 0; i < 4; i++ )
            {
                GL.Vertex(pts[i]);
                GL.Vertex(pts[(i + 1) % 4]);

                GL.Vertex(pts[4 + i]);
                GL.Vertex(pts[4 + (i + 1) % 4]);

                GL.Vertex(pts[i]);
                GL.Vertex(pts[i + 4]);
            }

        }

        public static void End()
        {
            GL.End();
        }


        /// <summary>
        /// Camera.current is only set while a camera renders; with tm's localToWorldMatrix, later
        /// box vertices are placed in that object's space.
        /// </summary>
        public static void SetWorldMatrix(Transform tm)
        {
            GL.modelview = Camera.current.worldToCameraMatrix * tm.localToWorldMatrix;
        }
        public static void SetWorldMatrix(Matrix4x4 mat)
        {
            GL.modelview = Camera.current.worldToCameraMatrix * mat;
        }
	}
}
