/*
 * Takes an in-game photo as a coroutine. It suspends GUI control and the NGUI camera, shows a logo
 * before the main camera and captures a JPEG screenshot. It waits for the file to appear plus one
 * real-time second, then loads the image and passes it to GUI_Control.ShowPhotoshootResult.
 * ShareToWechat asks ChinaShare to share when WeChat is installed, and ExitPhotoshooter frees the
 * texture.
 */
using UnityEngine;
using System.IO;
using System.Collections;

[System.Serializable]
public class Photoshooter : MonoBehaviour  {
	
	public Texture2D photoshootTexture;
	
	void Start (){
	}
	
	void Update (){
	}
	
	public IEnumerator  Shoot (){
		Debug.Log("SHOOT!");
		GameObject.Find("UI Root").SendMessage("Uncontrol");
		
		GameObject velverexLogo = GameObject.Find("_Camera_Main").transform.Find("VelverexLogoParent").gameObject;
		
		// first set the z position to near clip, scale won't be applied when object it's on clipping range
		velverexLogo.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 6));
		
		// now apply scale
		velverexLogo.SetActive(true);
		
		GUI_Control.nGuiCam.enabled = false;
		
		SoundManager.PlaySFX(SoundManager.Load("camera"), 1, 1);
		
		// Take screenshot
		yield return new WaitForEndOfFrame();
		
		// Deleting the previous file first lets the existence wait below detect only the new
		// capture.
		if(File.Exists(Application.persistentDataPath + "/VelverexPhoto.jpg")) File.Delete(Application.persistentDataPath + "/VelverexPhoto.jpg");
		
		Destroy(photoshootTexture);
		photoshootTexture = null;
		photoshootTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		
		Application.CaptureScreenshot("/VelverexPhoto.jpg");
		
		// Wait for file to exist
		while(!(File.Exists(Application.persistentDataPath + "/VelverexPhoto.jpg"))) yield return null;
		
		// Counts RealTime.deltaTime, so the one-second wait does not depend on the game's time
		// scale.
		float timer = 0;
		while(timer < 1) {
			timer += RealTime.deltaTime;	
			yield return null;
		}
		
		
		// load screenshot from jpg
		string imagePath = (Application.persistentDataPath + "/VelverexPhoto.jpg");
		WWW www = new WWW("file://" + imagePath);
		Debug.Log(imagePath);
		yield return www;
		
		
		// Notify GUI scripts that screenshot is finished
		GameObject.Find("UI Root").SendMessage("DoControl");
		// DontRequireReceiver lets this send succeed even if ChinaShare has no SetPath handler.
		GameObject.Find("ChinaShare").SendMessage("SetPath", imagePath, SendMessageOptions.DontRequireReceiver);
		
		velverexLogo.SetActive(false);
		
		GUI_Control.nGuiCam.enabled = true;
		
		// Parametrize texture to drawtexture
		 StartCoroutine(((GUI_Control)GameObject.Find("UI Root").GetComponent(typeof(GUI_Control))).ShowPhotoshootResult(www.texture));
	}
	
	public void  ShareToWechat (){
		if(GUI_Control.wcInstalled) {
			// Marks a photo share as pending on GUI_Control before ChinaShare is asked to share
			// the screenshot.
			GUI_Control.doExpectPhotoshare = true;
			GameObject.Find("ChinaShare").SendMessage("ShareScshot");
		} else {
			GameObject.Find("UI Root").SendMessage("ShowNoWeChat");
		}
	}
	
	public void  ExitPhotoshooter (){
		DestroyObject(photoshootTexture);
	}

}
