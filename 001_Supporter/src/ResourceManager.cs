public static class ResourceManager
{
	// PopupManager.CreatePopup_Ok 의 세번째 인자(글자 크기, 기본 30)로 넘겨진다
	public static class PopupDepth
	{
		public const int TOP = 30;
	}
}
