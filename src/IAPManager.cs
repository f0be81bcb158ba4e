/*
 * Forwards a coin purchase to a native function linked into the iPhone build. On every other
 * platform buyCoin does nothing.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class IAPManager{
	[DllImport ("__Internal")]
	private static extern void _BuyCoin (string type);
	public static void buyCoin(string type){
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			_BuyCoin(type);
		}
	}
}
