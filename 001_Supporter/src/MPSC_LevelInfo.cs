/*
 * Reads the current blind level (27 body bytes: level, ante, small blind, big blind, remaining
 * seconds). It then stores this packet in DataHelperMultiple and notifies the MPSC_LevelInfo
 * observers. This happens during parsing, so every successful read updates shared state.
 */
using System;
using System.Collections;
using UnityEngine;


public class MPSC_LevelInfo : HS_PK_HEADER
{
		
	public byte bLevel;
	public long n64Ante;
	public long n64SBlind;
	public long n64BBlind;
	public ushort wRemainSec;

	public override int	ReadContent (byte[] buff, int index)
	{
		bLevel				= (byte)buff[index];					index++;
		// Ante comes before the blinds here, unlike MPSC_LobbyInfoRes, where it follows them.
		n64Ante				= BitConverter.ToInt64 (buff, index);	index += 8;
		n64SBlind			= BitConverter.ToInt64 (buff, index);	index += 8;
		n64BBlind			= BitConverter.ToInt64 (buff, index);	index += 8;
		wRemainSec			= BitConverter.ToUInt16 (buff, index);	index += 2;

		// The stored copy is replaced before observers run, so when Execute is called the store
		// already holds this packet.
		DataHelperMultiple.Instance().Overwrite<MPSC_LevelInfo>(this);//	여기서 안보내면 ClassSingle에서 DonotExist 일수 있음.

		ClassSingletonInDictionary<ObserverParam_MPSC_LevelInfo>.Instance().Execute(this);

		return index;  
	}

	public override void	WriteContent (ArrayList buffer)
	{ }

	public void Log()
	{
		Debug.Log("MPSC_LevelInfo " + "bLevel:" + bLevel + " n64Ante:" + n64Ante + " n64SBlind:" + n64SBlind + " n64BBlind:" + n64BBlind + " wRemainSec:" + wRemainSec);
	}
}
