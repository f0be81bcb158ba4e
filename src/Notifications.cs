/*
 * Schedules and cancels a local free-coin notification through native iOS functions or Android
 * plugins, and keeps a countdown in GameInfo.memberInfo through startTick and totalMinutes.
 * setCoins starts a countdown to 1200 minutes past the next midnight. Once the countdown has run
 * out, getCoins tops gold up to 200 and restarts a 1200-minute countdown.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System;
public class Notifications
{
	/// <summary>
	/// __Internal binds to functions linked into the iOS player itself.
	/// </summary>
	[DllImport("__Internal", EntryPoint = "_sendNotification")]
	public static extern void _sendNotification(string Sminutes,string Scoins);
	
	[DllImport("__Internal", EntryPoint = "_cancelNotification")]
	public static extern void _cancelNotification();
	
	[DllImport("__Internal", EntryPoint = "_cancelNotificationWithoutAlert")]
	public static extern void _cancelNotificationWithoutAlert();
	
	TimeSpan ts1;
	TimeSpan ts2;
	string coinValue;
	int coinValues;
	
	void SendNotification ( string minutes,string coins)
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
			_sendNotification( minutes, coins);
		if(Application.platform == RuntimePlatform.Android)
			DIY_Plugins.CreateNotification( minutes, coins);
		
		
	}
	
	void CancelNotification ()
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)	
			_cancelNotification();
		if(Application.platform == RuntimePlatform.Android)
			DIY_Plugins.KillNotification();

	}
	
	public static void CancelNotificationWithoutAlert()
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
			_cancelNotificationWithoutAlert();
		if(Application.platform == RuntimePlatform.Android)
			DIY_Plugins.KillNotification();
	}
	
	public void setCoins()
	{
		coinValues = 200;
		// Both tick counts become TimeSpans so that their difference gives the elapsed minutes.
		ts1 = new System.TimeSpan(GameInfo.memberInfo.startTick);
	    ts2 = new System.TimeSpan(System.DateTime.Now.Ticks);
		
		double elapsedMinutes=ts2.Subtract(ts1).TotalMinutes;
		// Once more than 80% of the current countdown has passed, the existing countdown is kept.
		if(elapsedMinutes>GameInfo.memberInfo.totalMinutes*0.8f )
			return;
		GameInfo.memberInfo.startTick = System.DateTime.Now.Ticks;
		
		int hour = System.DateTime.Now.Hour;
		int minute = System.DateTime.Now.Minute;
		if(hour != 24)
		{
			hour = 23- System.DateTime.Now.Hour;
			minute = 60- System.DateTime.Now.Minute;
		}
		else
		{
			hour = 24- System.DateTime.Now.Hour;
			minute = 0; 
		}
		
		// At 22:15, hour 1 and minute 45 give 105 minutes to midnight; adding 1200 gives 1305.
		minute+=hour*60+1200;	
		GameInfo.memberInfo.totalMinutes = minute;
		// The notification carries the coins still needed to reach 200, or 0.
		if(GameInfo.memberInfo.gold < 200)
			coinValue =(200- GameInfo.memberInfo.gold).ToString();
		else
			coinValue = "0";
		
		if(GameInfo.memberInfo.informState)
			SendNotification(minute.ToString(), coinValue);
	}
	
	
	
	public void getCoins()
	{
		coinValues = 200;
		ts1 = new System.TimeSpan(GameInfo.memberInfo.startTick);
	    ts2 = new System.TimeSpan(System.DateTime.Now.Ticks);
		
		double time=ts2.Subtract(ts1).TotalMinutes;
		if(time<GameInfo.memberInfo.totalMinutes)
			return;
		
		// Below 200, gold is raised to 200 and the cancel with an alert is used; otherwise the
		// alert is skipped.
		if(GameInfo.memberInfo.gold < coinValues)
		{
			GameInfo.memberInfo.gold = coinValues;
			if(GameInfo.memberInfo.informState)
				CancelNotification();
		}
		else
		{
			if(GameInfo.memberInfo.informState)
				CancelNotificationWithoutAlert();
		}
		
		GameInfo.memberInfo.startTick=System.DateTime.Now.Ticks;
		GameInfo.memberInfo.totalMinutes = 1200;
	}
	
}
