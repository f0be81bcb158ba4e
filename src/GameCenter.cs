/*
 * Static wrappers over three native functions linked into the iOS player through __Internal. Each
 * wrapper forwards its call only on RuntimePlatform.IPhonePlayer and does nothing elsewhere.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class GameCenter
{
	[DllImport("__Internal")]
    private static extern void _RetrieveAllScores();
    
    [DllImport("__Internal")]
    private static extern void _ReportScore( long score, long mytime);
    
    [DllImport("__Internal")]
    private static extern void _GCInit();
	
	public static void retrieveTopTenScores(){
		if(Application.platform == RuntimePlatform.IPhonePlayer) {
			_RetrieveAllScores();
		}
	}
	
	public static void reportScore(long score,long mytime){
		if(Application.platform == RuntimePlatform.IPhonePlayer) {
			_ReportScore(score,mytime);
		}
	}
	
	public static void gcInit() {
		if(Application.platform == RuntimePlatform.IPhonePlayer) {
			_GCInit();
		}
	}
}
