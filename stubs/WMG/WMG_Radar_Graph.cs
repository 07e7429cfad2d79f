// Stand-in for WhereMyGames Graphing's WMG_Radar_Graph: keeps the values and colour it is given, draws nothing.
using System.Collections.Generic;
using UnityEngine;

namespace WhereMyGames.Graphing
{
    public class WMG_Radar_Graph : MonoBehaviour
    {
        public List<byte> datas;
        public Color32 color;

        public void InitData(List<byte> values, Color32 graphColor)
        {
            datas = values;
            color = graphColor;
        }

        public void StartDir()
        {
        }
    }
}
