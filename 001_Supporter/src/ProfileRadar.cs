/*
 * Classifies a player's style from raise and fold rates into five trends, from cold to hot. It
 * then shows the matching icon, sprite, graph colour and particle effect. InitData must run first
 * to set the rate list and colours. UpdateProfileRadar then moves the radar, picks the trend
 * through UpdateUI, and rebuilds the effect. UpdateEffectSort later only changes the effect's draw
 * order.
 */
using UnityEngine;
using System.Collections.Generic;
using WhereMyGames.Graphing;

public class ProfileRadar : MonoBehaviour {
	/// <summary>
	/// Indexed by eTREND, so the order must match COLD to HOT.
	/// </summary>
	readonly string[] sprNames = { "Profile_radar_icon_cold","Profile_radar_icon_cool","Profile_radar_icon_balance","Profile_radar_icon_warm","Profile_radar_icon_hot"};
	private Color32[] _ArrColors;
	/// <summary>
	/// Rates in the order raise, call, fold, check, as filled by the four-byte InitData.
	/// </summary>
	List<byte> _listDatas;

	/// <summary>
	/// Indexed by trend value, so it needs at least five entries.
	/// </summary>
	public IconBottom[] _IconBottom;
    public int _indexType;

	public UISprite _SpriteIcon;

	/// <summary>
	/// Bounds on raise minus fold: -10, -4, 4 and 10 split it into five trends.
	/// </summary>
	Vector4 range = new Vector4(-10,-4,4,10);

	public enum eTREND {
		COLD = 0,
		COOL,
		BALANCE,
		WARM,
		HOT
		
	}

	void OnDisable()
	{
	}
	void InitIconOff()
	{
		for (int i = 0; i < _IconBottom.Length; i++) {
			_IconBottom[i].OnOFF(false);
            _IconBottom[i].OnOFFLabel(false);
        }
	}

	int UpdateType()
	{
        InitIconOff();
        int i = (int)GetTrend();
		
		_IconBottom[i].OnOFF(true);
        _IconBottom[i].OnOFFLabel(true);

        _SpriteIcon.spriteName = sprNames[i];
		return i;
	}

	/// <summary>
	/// Example: a raise rate of 30 and a fold rate of 25 give 5, which is WARM (4 ≤ 5 &lt; 10). A
	/// score of -10 is COOL, and 10 or more is HOT.
	/// </summary>
	eTREND GetTrend()
	{
		//찬 것 - 따듯한 것 수치
		int score = _listDatas[0] - _listDatas[2];
		
		if(score < range.x)
			return eTREND.COLD;
		else if(score >= range.x && score < range.y)
			return eTREND.COOL;
		else if(score >= range.y && score < range.z)
			return eTREND.BALANCE;
		else if(score >= range.z && score < range.w)
			return eTREND.WARM;
		
		return eTREND.HOT;
	}

	int GetColorIndex()
	{
		return (int)GetTrend();
	}

	/// <summary>
	/// Keeps a reference to the caller's list rather than copying it.
	/// </summary>
	public void InitData(List<byte> _listDatas)
	{
		this._listDatas=_listDatas;
        InitColors();
	}

    public void InitData(byte bTotalRaiseRate, byte bTotalCallRate, byte bTotalFoldRate, byte bTotalCheckRate)
    {
        if (_listDatas == null)
            _listDatas = new List<byte>();
        else
            _listDatas.Clear();

        _listDatas.Add(bTotalRaiseRate);
        _listDatas.Add(bTotalCallRate);
        _listDatas.Add(bTotalFoldRate);
        _listDatas.Add(bTotalCheckRate);
        InitColors();
	}

    /// <summary>
    /// Fills the trend colours (indexed by eTREND) once, for either InitData.
    /// </summary>
    void InitColors()
    {
        if (_ArrColors == null)
        {
            _ArrColors = new Color32[5];
            _ArrColors[0] = (new Color32((byte)104, (byte)84, (byte)229, (byte)255)); // COLD
            _ArrColors[1] = (new Color32((byte)10, (byte)139, (byte)162, (byte)255)); // COOL
            _ArrColors[2] = (new Color32((byte)09, (byte)155, (byte)15, (byte)255)); // BALANCE
            _ArrColors[3] = (new Color32((byte)174, (byte)103, (byte)19, (byte)255)); // WARM
            _ArrColors[4] = (new Color32((byte)191, (byte)37, (byte)160, (byte)255)); // HOT
        }
    }

    public UnityEngine.GameObject[] _refEffects;
    UnityEngine.GameObject _Effect;
    public void UpdateProfileRadar(float posX = 0, float posY = 0, float scale = 1f, int sortingOrder = 163, int renderQueue = 0)
    {
        // 전달인자로 주어진 위치값에 Profile_Radar 를 위치시켜 준다.
        transform.localPosition = new Vector3(posX, posY, 0);
        transform.localScale = Vector3.one * scale;

		UpdateUI(sortingOrder, renderQueue);
	
	}// public void UpdateProfileRadar(float posX = 0, float posY = 0)
	
    /// <summary>
    /// Creates the effect once, from the prefab of the current trend, if that index exists in
    /// _refEffects. After that it only re-applies the sort order.
    /// </summary>
    public void UpdateEffectSort(int sortingOrder, int renderQueue = 0)
    {
        if (null == _Effect && _indexType < _refEffects.Length)
        {
            _Effect = GameObject.Instantiate(_refEffects[_indexType]) as GameObject;
            _Effect.transform.parent = transform;
            _Effect.transform.localPosition = Vector2.one * -5;
            _Effect.transform.localScale = Vector3.one;

            _Effect.AddComponent<ParticleRenderSetting>().SetSort(sortingOrder, renderQueue);
        }


        if (_Effect)
        {
            _Effect.GetComponent<ParticleRenderSetting>().SetSort(sortingOrder, renderQueue);
        }
    }
    /// <summary>
    /// Recomputes the trend and colours the graph. It then destroys the old effect so that
    /// UpdateEffectSort builds the one for the new trend.
    /// </summary>
    void UpdateUI(int sortingOrder, int renderQueue = 0)
    {
        _indexType = UpdateType();
        WMG_Radar_Graph radarGraph = GetComponent<WMG_Radar_Graph>();
        if (null != radarGraph)
        {
            radarGraph.InitData(_listDatas, _ArrColors[_indexType]);
        }

        if (null != _Effect)
        {
            Destroy(_Effect);
            _Effect = null;
        }
        UpdateEffectSort(sortingOrder, renderQueue);
    }
    public void StartDirRadar() {
		WMG_Radar_Graph radarGraph = GetComponent<WMG_Radar_Graph>();
		if(null != radarGraph)
			radarGraph.StartDir();
	}

}// public class ProfileRadar : MonoBehaviour
