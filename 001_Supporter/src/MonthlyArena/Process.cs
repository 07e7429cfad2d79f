/*
 * Tracks the monthly arena's countdowns and handles its enter button. StartTickTime reads the
 * arena info packet, stores the remaining start and end times, and starts a stopwatch under a
 * fixed key. The two getters subtract that stopwatch's elapsed time from the stored values, so
 * StartTickTime should run before them. OnClickEnterButton uses the start countdown to decide
 * between a toast and joining a table.
 */
using System;
using syviTia;

namespace MonthlyArena
{
	public class Process : ClassSingleton<Process>
	{
		public enum E_ENTER_BTN : int
		{
			DISABLE = 0,
			ENABLE,
			SHOP
		}

		/// <summary>
		/// SHOP opens the store on click; DISABLE and ENABLE both go through the countdown check.
		/// </summary>
		public E_ENTER_BTN _eEnterButton;

		private MonthlyArena.Data.PacketData packetData = DataHelper.Instance().FindOrCreateNew<MonthlyArena.Data.PacketData>();

		private string _strStopWatchKey = "MonthlyArena.Process.Tick";

		private TimeSpan _tsCureentRemainStartTime;
		private TimeSpan _tsCureentRemainEndTime;
		
		TimeSpan _tsZero = new TimeSpan(0);

		public void StartTickTime()
		{
			var info = packetData.PopPacket_ArenaInfoData();
			
			// Packet values are multiplied by ten million ticks, so they are read as seconds: 90
			// becomes 90 seconds.
			_tsCureentRemainStartTime = new System.TimeSpan(info.dwStartRemainTime * 10000000L);
			_tsCureentRemainEndTime = new System.TimeSpan(info.dwEndRemainTime * 10000000L);

			// If the stopwatch is already running, Start is called; otherwise StartNew is used.
			if( syviTia.Singleton<StopWatchManager>.Instance().IsRunning( _strStopWatchKey ) == true )			
				syviTia.Singleton<StopWatchManager>.Instance().Start( _strStopWatchKey );
			else
				syviTia.Singleton<StopWatchManager>.Instance().StartNew( _strStopWatchKey );
		}

		public System.TimeSpan GetCurrentRemainStartTime()
		{
			// The elapsed time is read as milliseconds and multiplied by 10,000 ticks. With 90 s
			// stored and 30,000 ms elapsed, the result is 60 s. Negative results are clamped to
			// zero.
			var result = new System.TimeSpan( _tsCureentRemainStartTime.Ticks - syviTia.Singleton<StopWatchManager>.Instance().GetTotalPlayedTime( _strStopWatchKey ) * 10000L );

			if( result.Ticks < 0L )
				return _tsZero;

			return result;
		}

		public System.TimeSpan GetCurrentRemainEndTime()
		{
			var result = new System.TimeSpan( _tsCureentRemainEndTime.Ticks - syviTia.Singleton<StopWatchManager>.Instance().GetTotalPlayedTime( _strStopWatchKey ) * 10000L );

			if( result.Ticks < 0L )
				return _tsZero;

			return result;
		}

		public void OnClickEnterButton()
		{
			if( _eEnterButton == E_ENTER_BTN.SHOP )
			{
				PopupManager.Instance.ShowStore();
			}
			else
			{
				// While the start countdown is still positive, the click shows a toast and joins
				// nothing.
				if( ClassSingleton<Process>.Instance.GetCurrentRemainStartTime().TotalSeconds > 0 )
				{
					Singleton<ToastPopup>.Instance.toastMessage(
						StringPack.GetString( "STRING_DEFORMED_HOLDEM_LOBBY_STR6" ),
						ToastPopup.ePos.ePos_Center,
						false );

					return;
				}

				var info = packetData.PopPacket_ArenaInfoData();

				LobbyManager.Instance.OnJoinRecommendTable( info.wTableOptionNo, false );
			}
		}

		public void RestoreData()
		{
			packetData.RestoreData();
		}

		public MonthlyArena.Data.PacketData GetDataPacket()
		{
			return packetData;
		}

		/// <summary>
		/// Drops the ranking kept from the last look, so the ranking view asks again.
		/// </summary>
		public void ClearRankBackupInfo()
		{
			packetData.RestoreData();
		}
	}
}
