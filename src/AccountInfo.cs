/*
 * Plain data holder for an account's ID, VIP timing and level, area and push token.
 */
using UnityEngine;
using structDefine;

public class AccountInfo 
{
	public ulong numID;

	public ulong vipEndTime;

	public int vipExp;

	// vip曾今能达到的段位 既服务器VipLv
	public short tmpVipLv;

	// vip段位相关 既VipTimeOut
	public ulong tmpVipTime;

	public int areaId;

	public string remote_push_token;
}
