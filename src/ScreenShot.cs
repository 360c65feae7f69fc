/*
 * Captures the current screen to a PNG named HorseRider.png in persistentDataPath. It can also
 * pass that file to the Android gallery or read it back as a texture or raw bytes. hRpic starts as
 * a 2x2 texture, and LoadImage resizes it to the saved picture.
 */
using UnityEngine;

public class ScreenShot{
	Texture2D hRpic;

	public ScreenShot(){
		hRpic=new Texture2D(2,2,TextureFormat.RGB24,false);
	}

	public void TakeScreenShot(){
		string sdPath=SDpath();
		bool didSaveToGallery=EtceteraAndroid.saveImageToGallery(sdPath,"My image from Unity");
		Debug.Log("did save to gallery: "+didSaveToGallery);
		
	}


	public string SDpath(){ 
		Texture2D tex=new Texture2D(Screen.width,Screen.height,TextureFormat.RGB24,false); 
		// ReadPixels copies from the active render target, so the capture reflects whatever has
		// been rendered when this runs.
		tex.ReadPixels(new Rect(0,0,Screen.width,Screen.height),0,0,false); 
		hRpic=tex;
		byte[] pngShot=tex.EncodeToPNG(); 
		string filePath=System.IO.Path.Combine(Application.persistentDataPath,"HorseRider.png"); 
		System.IO.File.WriteAllBytes(filePath, pngShot);
		return filePath; 
	} 


	public Texture2D GetPic(){

		// Reads the same file SDpath writes, through a path built by string concatenation.
		// ReadAllBytes throws if the file does not exist yet.
		byte[] data=System.IO.File.ReadAllBytes(Application.persistentDataPath + "/HorseRider.png"); 
		if(data.Length==0){ Debug.Log("Empty Bytes"); return null; }
		hRpic.LoadImage(data);
		return hRpic;
	}

	public byte[] GetPicBytes(){
		byte[] data=System.IO.File.ReadAllBytes(Application.persistentDataPath + "/HorseRider.png"); 
		if(data.Length==0){ Debug.Log("Empty Bytes"); return null; }
		return data;
	}

}
