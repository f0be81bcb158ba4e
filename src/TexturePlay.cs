/*
 * Swaps the renderer's texture through a list of frames, advancing one frame every `frame`
 * rendered frames. When no textures are assigned, Awake loads them from testuresPath under
 * Resources.
 */
using UnityEngine;

public class TexturePlay : MonoBehaviour {
	public Texture2D[] textures;	//序列帧数组
	public string testuresPath;	//序列帧数组
	public bool ifplay = true;	//是否播放
	public bool ifloop = false;	//是否循环
	public GameObject bg;
	public int frame =30;	//每多少帧发生变化
	public int index = 0;	//循环播放动画序号

	void Awake(){
		if(textures.Length==0 && testuresPath != null){
			Object[] ot = Resources.LoadAll(testuresPath);
			textures = new Texture2D[ot.Length];
			for(int i=0;i<ot.Length;i++){
				textures[i] = (Texture2D)ot[i];
			}
		}
	}
	// Update is called once per frame
	void Update () {
		if(textures.Length > 0 && ifplay){
			if(Time.frameCount % frame == 0){
				index ++;
				// Without ifloop, playback stops after wrapping back to frame 0 and bg is
				// activated.
				if(index >= textures.Length){
					index = 0;
					if(!ifloop){
						ifplay = false;
						if(bg != null){
							bg.active = true;
						}
					}
				}
			}
			renderer.material.mainTexture = textures[index];
		}
	}
}
