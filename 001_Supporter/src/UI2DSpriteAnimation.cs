/*
 * Advances a sprite index by elapsed time, looping or holding on the last frame.
 */
using UnityEngine;

/// <summary>
/// Steps the UI2DSprite on this object through frames at a fixed rate.
/// </summary>
public class UI2DSpriteAnimation : MonoBehaviour
{
	public int framerate = 20;
	public bool loop = true;
	public Sprite[] frames;

	private UI2DSprite _sprite;
	private int _iIndex = 0;
	private float _fUpdate = 0f;

	void Start()
	{
		_sprite = GetComponent<UI2DSprite>();
	}

	void Update()
	{
		if (frames == null || frames.Length == 0 || _sprite == null || framerate <= 0)
		{
			return;
		}
		_fUpdate += Time.deltaTime;
		float fStep = 1f / framerate;
		// At 20 fps the step is 0.05 s, so a 0.12 s frame advances two frames and keeps 0.02 s.
		while (_fUpdate >= fStep)
		{
			_fUpdate -= fStep;
			if (_iIndex + 1 < frames.Length)
			{
				_iIndex++;
			}
			else if (loop)
			{
				_iIndex = 0;
			}
		}
		// Keeps the index valid if frames was shortened.
		_iIndex = Mathf.Min(_iIndex, frames.Length - 1);
		_sprite.sprite2D = frames[_iIndex];
	}
}
